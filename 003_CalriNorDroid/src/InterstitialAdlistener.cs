/*
 * Google Mobile Ads listener that shows the interstitial it was built with as soon as that ad
 * finishes loading. The other callbacks only forward to the base listener, so closing, opening or
 * a failed load has no further effect here.
 */
using Android.Gms.Ads;
namespace CalriNor.Droid
{
    class InterstitialAdlistener : AdListener
    {
        private InterstitialAd _interstitialAd;
        public InterstitialAdlistener(InterstitialAd interstitialAd)
        {
            _interstitialAd = interstitialAd;
        }
        public override void OnAdLoaded()
        {
            base.OnAdLoaded();
            _interstitialAd.Show();
        }
        public override void OnAdClosed()
        {
            base.OnAdClosed();
        }
        public override void OnAdOpened()
        {
            base.OnAdOpened();
        }
        public override void OnAdFailedToLoad(int errorCode)
        {
            base.OnAdFailedToLoad(errorCode);
        }
        public override void OnAdLeftApplication()
        {
            base.OnAdLeftApplication();
        }
    }
}
