// Stands in for the Android device/OS (Mono.Android): a view showing web pages. It is not the real thing.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Runtime;
using Android.Views;

namespace Android.Webkit
{
    /// <summary>
    /// A web page view: the address it was told to load, its settings and the objects given to the page's script.
    /// The device has no web engine: a page is fetched over the device's connection as a phone fetches it, with the
    /// documents of its frames, and kept as HTML; no script runs.
    /// </summary>
    public class WebView : ViewGroup
    {
        static readonly HttpClient Web = new HttpClient();
        static readonly Regex Frame = new Regex("<iframe[^>]*?\\ssrc\\s*=\\s*[\"']([^\"']+)[\"'][^>]*>.*?</iframe>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        readonly Dictionary<string, Java.Lang.Object> javascriptInterfaces = new Dictionary<string, Java.Lang.Object>();
        int loads;

        public WebView(Context context) : base(context)
        {
        }

        protected WebView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public WebSettings Settings { get; } = new WebSettings();

        public string Url { get; private set; }

        /// <summary>
        /// The page as it shows: its HTML with each frame's document in the frame's place, or the error page when
        /// it could not be loaded; null while it loads. The stand-in screen reads it.
        /// </summary>
        public string Html { get; private set; }

        public void LoadUrl(string url)
        {
            Url = url;
            Load(url, Web.GetStringAsync(url));
        }

        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl)
        {
            Url = baseUrl;
            Load(baseUrl, Task.FromResult(data));
        }

        /// <summary>
        /// Shows the document once it and its frames are loaded; a later load takes the place of an earlier one.
        /// </summary>
        async void Load(string url, Task<string> document)
        {
            int load = Interlocked.Increment(ref loads);
            Html = null;
            string html;
            try
            {
                html = await document.ConfigureAwait(false);
                foreach (Match frame in Frame.Matches(html))
                {
                    string source = new Uri(new Uri(url), frame.Groups[1].Value).AbsoluteUri;
                    html = html.Replace(frame.Value, await Web.GetStringAsync(source).ConfigureAwait(false));
                }
            }
            catch (Exception e) when (e is HttpRequestException || e is UriFormatException || e is InvalidOperationException || e is TaskCanceledException)
            {
                html = "<h2>Webpage not available</h2><p>The webpage at " + url + " could not be loaded: " + e.Message + "</p>";
            }
            if (load == loads)
                Html = html;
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
