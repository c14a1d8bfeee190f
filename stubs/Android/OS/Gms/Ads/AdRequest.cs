// Stands in for Google Play services (the Mobile Ads SDK) on the device. It is not the real thing.
namespace Android.Gms.Ads
{
    /// <summary>
    /// A request for an ad.
    /// </summary>
    public class AdRequest : Java.Lang.Object
    {
        AdRequest()
        {
        }

        public class Builder : Java.Lang.Object
        {
            public AdRequest Build() => new AdRequest();
        }
    }
}
