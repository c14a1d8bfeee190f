// Stands in for the Android device/OS (Mono.Android): the settings of a window. It is not the real thing.
namespace Android.Views
{
    /// <summary>
    /// A window's flags and keyboard mode.
    /// </summary>
    public class WindowManagerLayoutParams : Java.Lang.Object
    {
        public WindowManagerFlags Flags { get; set; }

        public SoftInput SoftInputMode { get; set; }
    }
}
