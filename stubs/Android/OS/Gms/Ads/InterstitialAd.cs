// Stands in for Google Play services (the Mobile Ads SDK) on the device. It is not the real thing.
using Android.Content;

namespace Android.Gms.Ads
{
    /// <summary>
    /// A full-screen ad. No ad network is reached from this device: loading never finishes, so the listener hears
    /// nothing and Show has no ad to show.
    /// </summary>
    public class InterstitialAd : Java.Lang.Object
    {
        public InterstitialAd(Context context)
        {
        }

        public AdListener AdListener { get; set; }

        public string AdUnitId { get; set; }

        public void LoadAd(AdRequest adRequest)
        {
        }

        /// <summary>
        /// Shows the ad if it has loaded, which never happens here.
        /// </summary>
        public void Show()
        {
        }
    }
}
