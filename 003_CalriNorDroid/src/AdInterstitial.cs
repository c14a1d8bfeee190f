/*
 * Provides the Android interstitial ad for the shared IAdInterstitial interface through the
 * Xamarin.Forms dependency attribute. The constructor builds the ad on the Forms context, attaches
 * a listener, sets the unit id, then starts loading.
 */
using Android.Content;

using Android.OS;

using Android.Gms.Ads;
using CalriNor.Interface;
using CalriNor.Common;

[assembly: Xamarin.Forms.Dependency(typeof(CalriNor.Droid.AdInterstitial))]
namespace CalriNor.Droid
{
    public class AdInterstitial : IAdInterstitial
    {
        public AdView adView;
        InterstitialAd interstitialAd;
        public AdInterstitial()
        {
            interstitialAd = new InterstitialAd(Xamarin.Forms.Forms.Context); //your activity
            interstitialAd.AdListener = new InterstitialAdlistener(interstitialAd);

            // The unit id must be set before LoadAd, which the constructor calls last.
            interstitialAd.AdUnitId = CommonFunctions.Android_InterstitialUnitId; //your unit id
            adView = new AdView(Xamarin.Forms.Forms.Context);
            LoadAd();
        }

        void LoadAd()
        {
            // The builder adds no options, so the request is a default one.
            var requestbuilder = new AdRequest.Builder();

            interstitialAd.LoadAd(requestbuilder.Build());
        }


    }
}
