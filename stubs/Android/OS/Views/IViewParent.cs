// Stands in for the Android device/OS (Mono.Android): the parent of a view. It is not the real thing.
using Android.Runtime;

namespace Android.Views
{
    /// <summary>
    /// What a view is inside.
    /// </summary>
    public interface IViewParent : IJavaObject
    {
        /// <summary>
        /// Asks the parent, and those above it, to leave (true) or no longer leave (false) the gesture to the child.
        /// </summary>
        void RequestDisallowInterceptTouchEvent(bool disallowIntercept);
    }
}
