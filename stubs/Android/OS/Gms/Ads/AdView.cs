// Stands in for Google Play services (the Mobile Ads SDK) on the device. It is not the real thing.
using Android.Content;
using Android.Views;

namespace Android.Gms.Ads
{
    /// <summary>
    /// A banner ad view. No ad network is reached from this device, so it stays empty.
    /// </summary>
    public class AdView : ViewGroup
    {
        public AdView(Context context) : base(context)
        {
        }
    }
}
