using Android.App;
using Android.Content;
using Android.Util;
using CalriNor.Common;
using Firebase.Iid;

namespace CalriNor.Droid
{
    /// <summary>
    /// Registers the device for push messages and keeps the token where the app reads it. While no token has been
    /// issued the one held stays as it is.
    /// </summary>
    [Service]
    public class RegistrationIntentService : IntentService
    {
        const string Tag = "RegistrationIntentService";

        public RegistrationIntentService() : base(Tag)
        {
        }

        protected override void OnHandleIntent(Intent intent)
        {
            string token = FirebaseInstanceId.Instance.Token;
            Log.Info(Tag, "FCM token: " + token);
            if (!string.IsNullOrWhiteSpace(token))
            {
                CommonFunctions.FCMDeviceToken = token;
                ServerAPIConfig.FCMDeviceToken = token;
            }
        }
    }
}
