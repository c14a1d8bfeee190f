// Stands in for the Android device/OS (Mono.Android): posting work to the main (UI) thread. It is not the real thing.
using System;

namespace Android.OS
{
    /// <summary>
    /// Posts actions to the main (UI) thread's looper, where they run one at a time in order.
    /// </summary>
    public class Handler : Java.Lang.Object
    {
        readonly Looper looper = Looper.MainLooper;

        public bool Post(Action action) => PostDelayed(action, 0);

        /// <summary>
        /// Runs the action on the UI thread once delayMillis milliseconds have passed.
        /// </summary>
        public bool PostDelayed(Action action, long delayMillis)
        {
            looper.Enqueue(action, delayMillis);
            return true;
        }
    }
}
