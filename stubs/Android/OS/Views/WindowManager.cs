// Stands in for the Android device/OS (Mono.Android): the window system service. It is not the real thing.
namespace Android.Views
{
    /// <summary>
    /// The device's window service, as Context.GetSystemService(WindowService) returns it.
    /// </summary>
    internal sealed class WindowManager : Java.Lang.Object, IWindowManager
    {
        public Display DefaultDisplay => Display.Default;
    }
}
