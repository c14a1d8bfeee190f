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
        bool _enabled;

        protected override void EnableTimer()
        {
            if (_enabled)
                return;
            _enabled = true;
            new Handler().PostDelayed(Frame, 16);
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
                new Handler().PostDelayed(Frame, 16);
        }
    }
}
