// Stands in for Google Play services (the Mobile Ads SDK) on the device. It is not the real thing.
namespace Android.Gms.Ads
{
    /// <summary>
    /// Hears what happens to an ad. No ad ever loads on this device, so none of these is called.
    /// </summary>
    public abstract class AdListener : Java.Lang.Object
    {
        public virtual void OnAdLoaded()
        {
        }

        public virtual void OnAdClosed()
        {
        }

        public virtual void OnAdOpened()
        {
        }

        public virtual void OnAdFailedToLoad(int errorCode)
        {
        }

        public virtual void OnAdLeftApplication()
        {
        }
    }
}
