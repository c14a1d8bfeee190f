// Stands in for the Android device/OS (Mono.Android): a token made by this device. It is not the real thing.
namespace Android.OS
{
    /// <summary>
    /// A token made on this device, such as a window's.
    /// </summary>
    public class Binder : Java.Lang.Object, IBinder
    {
    }
}
