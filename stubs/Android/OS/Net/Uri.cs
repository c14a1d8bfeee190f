// Stands in for the Android device/OS (Mono.Android): android.net.Uri. It is not the real thing.
namespace Android.Net
{
    /// <summary>
    /// A URI, kept as the text it was parsed from.
    /// </summary>
    public class Uri : Java.Lang.Object
    {
        readonly string text;

        Uri(string text)
        {
            this.text = text;
        }

        public static Uri Parse(string uriString) => new Uri(uriString ?? throw new System.ArgumentNullException(nameof(uriString)));

        /// <summary>
        /// The part before the first ':', or null when there is none.
        /// </summary>
        public string Scheme
        {
            get
            {
                int colon = text.IndexOf(':');
                int slash = text.IndexOf('/');
                return colon > 0 && (slash < 0 || colon < slash) ? text.Substring(0, colon) : null;
            }
        }

        public override string ToString() => text;
    }
}
