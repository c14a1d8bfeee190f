// Stands in for Google Play services (the Mobile Ads SDK) on the device. It is not the real thing.
using Android.Content;

namespace Android.Gms.Ads
{
    /// <summary>
    /// Starts the ads SDK for the app.
    /// </summary>
    public static class MobileAds
    {
        /// <summary>
        /// No ad network is reached from this device, so there is nothing to start.
        /// </summary>
        public static void Initialize(Context context, string applicationCode)
        {
        }
    }
}
