using Xamarin.Forms;

namespace CalriNor.Controls
{
    /// <summary>
    /// A label that shows one glyph of the icon font; callers set FontFamily "fontello" and a glyph of Icon.
    /// </summary>
    public class FontAwesomeLabel : Label
    {
    }
}
