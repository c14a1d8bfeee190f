// Stands in for Google Play services on the device. It is not the real thing.
namespace Android.Gms.Common
{
    /// <summary>
    /// Result codes of Google Play services.
    /// </summary>
    public sealed class ConnectionResult : Java.Lang.Object
    {
        ConnectionResult()
        {
        }

        public const int Success = 0;
        public const int ServiceMissing = 1;
        public const int ServiceVersionUpdateRequired = 2;
        public const int ServiceDisabled = 3;
        public const int ServiceInvalid = 9;
    }
}
