// Stands in for the Xamarin.Forms Android platform (Xamarin.Forms.Platform.Android.dll); it is not the real thing.
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// Drives Forms animations with a frame every 16 ms on the UI thread while any animation runs.
    /// </summary>
    internal class AndroidTicker : Ticker
    {
        static readonly Handler s_handler = new Handler();
        bool _enabled;

        protected override void EnableTimer()
        {
            if (_enabled)
                return;
            _enabled = true;
            s_handler.PostDelayed(Frame, 16);
        }

        protected override void DisableTimer()
        {
            _enabled = false;
        }

        void Frame()
        {
            if (!_enabled)
                return;
            SendSignals();
            if (_enabled)
                s_handler.PostDelayed(Frame, 16);
        }
    }
}
