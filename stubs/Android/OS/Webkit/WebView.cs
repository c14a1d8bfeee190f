// Stands in for the Android device/OS (Mono.Android): a view showing web pages. It is not the real thing.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Views;

namespace Android.Webkit
{
    /// <summary>
    /// A web page view: the address it was told to load, its settings and the objects given to the page's script.
    /// The device has no web engine, so no page is fetched and no script runs.
    /// </summary>
    public class WebView : ViewGroup
    {
        readonly Dictionary<string, Java.Lang.Object> javascriptInterfaces = new Dictionary<string, Java.Lang.Object>();

        public WebView(Context context) : base(context)
        {
        }

        protected WebView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public WebSettings Settings { get; } = new WebSettings();

        public string Url { get; private set; }

        public void LoadUrl(string url)
        {
            Url = url;
        }

        /// <summary>
        /// Gives the page's script the object under that name.
        /// </summary>
        public void AddJavascriptInterface(Java.Lang.Object obj, string interfaceName)
        {
            javascriptInterfaces[interfaceName] = obj;
        }

        public void RemoveJavascriptInterface(string interfaceName)
        {
            javascriptInterfaces.Remove(interfaceName);
        }
    }
}
