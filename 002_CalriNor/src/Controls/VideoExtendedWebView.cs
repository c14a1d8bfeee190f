using Xamarin.Forms;

namespace CalriNor.Controls
{
    /// <summary>The web view that plays a story's featured video.</summary>
    public class VideoExtendedWebView : WebView
    {
    }
}
