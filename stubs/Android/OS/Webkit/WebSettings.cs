// Stands in for the Android device/OS (Mono.Android): the settings of a web view. It is not the real thing.
namespace Android.Webkit
{
    public class WebSettings : Java.Lang.Object
    {
        internal WebSettings()
        {
        }

        public bool JavaScriptEnabled { get; set; }
    }
}
