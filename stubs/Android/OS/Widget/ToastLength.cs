// Stands in for the Android device/OS (Mono.Android): how long a toast stays. It is not the real thing.
namespace Android.Widget
{
    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }
}
