// Stands in for the Android device/OS (Mono.Android): how far the screen is turned. It is not the real thing.
namespace Android.Views
{
    public enum SurfaceOrientation
    {
        Rotation0 = 0,
        Rotation90 = 1,
        Rotation180 = 2,
        Rotation270 = 3,
    }
}
