// Stands in for the Android device/OS (Mono.Android): saved activity state. It is not the real thing.
namespace Android.OS
{
    /// <summary>
    /// Saved state handed to OnCreate; the device here never saves any, so activities start with none.
    /// </summary>
    public sealed class Bundle : Java.Lang.Object
    {
    }
}
