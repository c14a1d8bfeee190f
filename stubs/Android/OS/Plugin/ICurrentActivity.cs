// Stands in for the Droid part of the Plugin.CurrentActivity package. It is not the real thing.
using Android.App;

namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity
    {
        /// <summary>
        /// The activity on top of the stack; null when the app has left the screen.
        /// </summary>
        Activity Activity { get; }
    }
}
