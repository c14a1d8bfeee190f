// Stands in for the Android device/OS (Mono.Android): what a touch event reports. It is not the real thing.
namespace Android.Views
{
    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3,
        PointerDown = 5,
        PointerUp = 6,
    }
}
