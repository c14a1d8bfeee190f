// Stands in for the Android device/OS (Mono.Android): an activity's window. It is not the real thing.
using Android.Graphics;
using Android.OS;

namespace Android.Views
{
    /// <summary>
    /// An activity's window: its flags, keyboard mode and status bar colour.
    /// </summary>
    public class Window : Java.Lang.Object
    {
        readonly WindowManagerLayoutParams attributes = new WindowManagerLayoutParams();

        internal Window()
        {
        }

        internal IBinder Token { get; } = new Binder();

        /// <summary>
        /// The window's live settings; setting copies the given ones into them.
        /// </summary>
        public WindowManagerLayoutParams Attributes
        {
            get => attributes;
            set
            {
                attributes.Flags = value.Flags;
                attributes.SoftInputMode = value.SoftInputMode;
            }
        }

        public Color StatusBarColor { get; private set; }

        public void SetSoftInputMode(SoftInput mode)
        {
            attributes.SoftInputMode = mode;
        }

        public void AddFlags(WindowManagerFlags flags)
        {
            attributes.Flags |= flags;
        }

        public void ClearFlags(WindowManagerFlags flags)
        {
            attributes.Flags &= ~flags;
        }

        public void SetStatusBarColor(Color color)
        {
            StatusBarColor = color;
        }
    }
}
