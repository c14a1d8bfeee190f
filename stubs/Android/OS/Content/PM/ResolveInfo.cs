// Stands in for the Android device/OS (Mono.Android): an installed activity that takes an intent. It is not the real
// thing.
namespace Android.Content.PM
{
    /// <summary>
    /// An installed activity with the intent it takes: an action on a URI scheme or on a MIME type.
    /// </summary>
    public class ResolveInfo : Java.Lang.Object
    {
        internal ResolveInfo(ActivityInfo activityInfo, string action, string scheme, string mimeType)
        {
            ActivityInfo = activityInfo;
            Action = action;
            Scheme = scheme;
            MimeType = mimeType;
        }

        public ActivityInfo ActivityInfo { get; }

        internal string Action { get; }

        internal string Scheme { get; }

        internal string MimeType { get; }
    }
}
