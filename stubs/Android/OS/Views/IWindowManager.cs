// Stands in for the Android device/OS (Mono.Android): the window system service. It is not the real thing.
using Android.Runtime;

namespace Android.Views
{
    /// <summary>
    /// The window service: it knows the display.
    /// </summary>
    public interface IWindowManager : IJavaObject
    {
        Display DefaultDisplay { get; }
    }
}
