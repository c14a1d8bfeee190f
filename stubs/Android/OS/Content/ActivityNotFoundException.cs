// Stands in for the Android device/OS (Mono.Android): the error for an intent no app takes. It is not the real thing.
using Android.Util;

namespace Android.Content
{
    /// <summary>
    /// No app on the device takes the intent that was started.
    /// </summary>
    public class ActivityNotFoundException : AndroidRuntimeException
    {
        public ActivityNotFoundException(string message) : base(message)
        {
        }
    }
}
