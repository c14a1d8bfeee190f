// Stands in for Google Play services on the device. It is not the real thing.
namespace Android.Gms.Common.Apis
{
    /// <summary>
    /// A connection to Google Play services.
    /// </summary>
    public abstract class GoogleApiClient : Java.Lang.Object
    {
    }
}
