// Stands in for the Android device/OS (Mono.Android): the apps installed on the device. It is not the real thing.
using System.Collections.Generic;
using System.Linq;

namespace Android.Content.PM
{
    /// <summary>
    /// The activities of the apps installed on the device and the intents they take. The device comes with a
    /// browser (http, https), an app store (market), a mail app (mailto, and sharing text) and a messaging app
    /// (sharing text).
    /// </summary>
    public class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Device = new PackageManager();

        readonly List<ResolveInfo> installed = new List<ResolveInfo>();

        PackageManager()
        {
            Add("com.android.browser", "com.android.browser.BrowserActivity", Intent.ActionView, "http");
            Add("com.android.browser", "com.android.browser.BrowserActivity", Intent.ActionView, "https");
            Add("com.android.store", "com.android.store.DetailsActivity", Intent.ActionView, "market");
            Add("com.android.email", "com.android.email.ComposeActivity", Intent.ActionView, "mailto");
            Add("com.android.email", "com.android.email.ComposeActivity", Intent.ActionSend, "text/plain");
            Add("com.android.mms", "com.android.mms.ComposeMessageActivity", Intent.ActionSend, "text/plain");
        }

        void Add(string packageName, string activityName, string action, string schemeOrMimeType)
        {
            bool mime = schemeOrMimeType.Contains('/');
            lock (installed)
                installed.Add(new ResolveInfo(new ActivityInfo(packageName, activityName), action, mime ? null : schemeOrMimeType, mime ? schemeOrMimeType : null));
        }

        /// <summary>
        /// The installed activities that take the intent: same action, package if one is set, and the data URI's
        /// scheme or else the MIME type.
        /// </summary>
        public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags)
        {
            lock (installed)
                return installed.Where(info => info.Action == intent.Action
                    && (intent.Package == null || info.ActivityInfo.PackageName == intent.Package)
                    && (intent.Data != null ? info.Scheme == intent.Data.Scheme : info.MimeType != null && info.MimeType == intent.Type)).ToList();
        }

        /// <summary>
        /// Whether some app takes the intent: the system's chooser takes a chooser, an installed activity takes an
        /// intent naming it, and otherwise the query decides.
        /// </summary>
        internal bool CanStart(Intent intent)
        {
            if (intent.Action == Intent.ActionChooser)
                return true;
            if (intent.Component != null)
                lock (installed)
                    return installed.Any(info => info.ActivityInfo.PackageName == intent.Component.PackageName && info.ActivityInfo.Name == intent.Component.ClassName);
            return QueryIntentActivities(intent, 0).Count > 0;
        }
    }
}
