// Stands in for the Xamarin.Forms Android platform (Xamarin.Forms.Platform.Android.dll); it is not the real thing.
using Android.Content;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// The renderer of an element whose type has none registered: layouts, images, indicators.
    /// </summary>
    internal class DefaultRenderer : VisualElementRenderer<VisualElement>
    {
        public DefaultRenderer(Context context) : base(context)
        {
        }
    }
}
