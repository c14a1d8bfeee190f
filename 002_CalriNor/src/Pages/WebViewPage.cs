using Xamarin.Forms;

namespace CalriNor.Pages
{
    /// <summary>
    /// A web page (a custom menu item or the E-Paper) with the app's header and footer.
    /// </summary>
    public class WebViewPage : ContentPage
    {
        public WebViewPage() : this("")
        {
        }

        public WebViewPage(string GASource) : this("", "", GASource)
        {
        }

        public WebViewPage(string title, string url, string GASource)
        {
        }
    }
}
