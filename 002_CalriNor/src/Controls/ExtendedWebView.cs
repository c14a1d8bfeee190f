/*
 * WebView subclass with no members of its own; behaves as WebView.
 */
using Xamarin.Forms;

namespace CalriNor.Controls
{
    public class ExtendedWebView : WebView
    {
    }
}
