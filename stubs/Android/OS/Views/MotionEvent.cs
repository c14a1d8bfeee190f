// Stands in for the Android device/OS (Mono.Android): a touch on the screen. It is not the real thing.
using Android.Runtime;

namespace Android.Views
{
    /// <summary>
    /// One touch event of one finger: what happened and where, in the view's and in screen coordinates.
    /// </summary>
    public sealed class MotionEvent : Java.Lang.Object
    {
        readonly float x, y;

        MotionEvent(MotionEventActions action, float x, float y)
        {
            Action = action;
            this.x = x;
            this.y = y;
        }

        public MotionEventActions Action { get; }

        public float RawX => x;

        public float RawY => y;

        public float GetX() => x;

        public float GetY() => y;
    }
}
