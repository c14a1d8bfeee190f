using Xamarin.Forms;

namespace CalriNor.Controls
{
    /// <summary>An image that its renderer lets the user pinch, pan and fling.</summary>
    public class ExtendedImageZoom : Image
    {
    }
}
