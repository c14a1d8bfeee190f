/*
 * Renders a HybridWebView as a native Android web view. On each element change it first drops the
 * "jsBridge" interface if an old element is being left. For a new element it creates the native
 * view once, with JavaScript on, then registers a fresh JSBridge for this renderer and loads the
 * element's source when that source is a URL.
 */
using Android.Content;
using CalriNor.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(HybridWebView), typeof(HybridWebViewRenderer))]
namespace CalriNor.Droid
{
    /// <summary>
    /// Shows a HybridWebView in a native web view with script on, and gives its page the "jsBridge" object that
    /// reaches HybridWebView.InvokeAction.
    /// </summary>
    [Android.Runtime.Preserve(AllMembers = true)]
    public class HybridWebViewRenderer : ViewRenderer<HybridWebView, Android.Webkit.WebView>
    {
        public HybridWebViewRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<HybridWebView> e)
        {
            base.OnElementChanged(e);
            if (e.OldElement != null)
            {
                Control.RemoveJavascriptInterface("jsBridge");
            }
            if (e.NewElement != null)
            {
                // The native view is only created for the first element; later elements reuse it
                // and keep its settings.
                if (Control == null)
                {
                    var webView = new Android.Webkit.WebView(Context);
                    webView.Settings.JavaScriptEnabled = true;
                    SetNativeControl(webView);
                }
                Control.AddJavascriptInterface(new JSBridge(this), "jsBridge");
                // Only a UrlWebViewSource is loaded here; any other source, such as HTML, leaves
                // the current page in place.
                if (Element.Source is UrlWebViewSource source)
                {
                    Control.LoadUrl(source.Url);
                }
            }
        }
    }
}
