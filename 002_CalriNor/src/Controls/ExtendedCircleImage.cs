using Xamarin.Forms;

namespace CalriNor.Controls
{
    /// <summary>An image drawn in a circle, used for author photos.</summary>
    public class ExtendedCircleImage : Image
    {
    }
}
