using Xamarin.Forms;

namespace CalriNor.Controls
{
    /// <summary>
    /// Adds no members; as its own type it can have its own renderer.
    /// </summary>
    public class ZoomScrollView : ScrollView
    {
    }
}
