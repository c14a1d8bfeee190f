// Stands in for Google Play services (Firebase instance ids, for push messages) on the device. It is not the real
// thing.
namespace Firebase.Iid
{
    /// <summary>
    /// The app's push registration. The token comes from Google's servers, which this device cannot reach, so none
    /// is ever issued.
    /// </summary>
    public class FirebaseInstanceId : Java.Lang.Object
    {
        FirebaseInstanceId()
        {
        }

        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();

        /// <summary>
        /// The push token, or null while none has been issued.
        /// </summary>
        public string Token => null;
    }
}
