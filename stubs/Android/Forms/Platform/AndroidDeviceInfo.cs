// Stands in for the Xamarin.Forms Android platform (Xamarin.Forms.Platform.Android.dll); it is not the real thing.
using Android.Content;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// Device.Info from the device's display metrics.
    /// </summary>
    internal class AndroidDeviceInfo : DeviceInfo
    {
        readonly Context _context;

        public AndroidDeviceInfo(Context context)
        {
            _context = context;
            CurrentOrientation = DeviceOrientation.Portrait;
        }

        public override Size PixelScreenSize
        {
            get
            {
                var metrics = _context.Resources.DisplayMetrics;
                return new Size(metrics.WidthPixels, metrics.HeightPixels);
            }
        }

        public override Size ScaledScreenSize
        {
            get
            {
                var pixels = PixelScreenSize;
                return new Size(pixels.Width / ScalingFactor, pixels.Height / ScalingFactor);
            }
        }

        public override double ScalingFactor => _context.Resources.DisplayMetrics.Density;
    }
}
