// Stands in for Google Play services on the device. It is not the real thing.
using Android.Content;

namespace Android.Gms.Common
{
    /// <summary>
    /// Whether Google Play services are installed and usable. On this device they are.
    /// </summary>
    public class GoogleApiAvailability : Java.Lang.Object
    {
        GoogleApiAvailability()
        {
        }

        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

        public int IsGooglePlayServicesAvailable(Context context) => ConnectionResult.Success;

        /// <summary>
        /// Whether the user can fix the error: missing, outdated, disabled or invalid services.
        /// </summary>
        public bool IsUserResolvableError(int errorCode)
        {
            return errorCode == ConnectionResult.ServiceMissing || errorCode == ConnectionResult.ServiceVersionUpdateRequired
                || errorCode == ConnectionResult.ServiceDisabled || errorCode == ConnectionResult.ServiceInvalid;
        }
    }
}
