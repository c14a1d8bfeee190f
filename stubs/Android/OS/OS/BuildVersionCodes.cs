// Stands in for the Android device/OS (Mono.Android): API levels. It is not the real thing.
namespace Android.OS
{
    /// <summary>
    /// Android API levels.
    /// </summary>
    public enum BuildVersionCodes
    {
        Lollipop = 21,
        P = 28,
    }
}
