// Stands in for the Android device/OS (Mono.Android): a handle on an object in another process, such as a window's
// token. It is not the real thing.
using Android.Runtime;

namespace Android.OS
{
    /// <summary>
    /// A token the system hands out, such as the one of a window.
    /// </summary>
    public interface IBinder : IJavaObject
    {
    }
}
