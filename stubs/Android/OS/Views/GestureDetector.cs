// Stands in for the Android device/OS (Mono.Android): fling and tap detection. It is not the real thing.
namespace Android.Views
{
    /// <summary>
    /// Finds taps and flings in a view's touches.
    /// </summary>
    public class GestureDetector : Java.Lang.Object
    {
        /// <summary>
        /// A listener that ignores every gesture; subclasses override what they need.
        /// </summary>
        public class SimpleOnGestureListener : Java.Lang.Object
        {
            public virtual bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY) => false;
        }
    }
}
