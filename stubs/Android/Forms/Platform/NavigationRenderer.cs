// Stands in for the Xamarin.Forms Android platform (Xamarin.Forms.Platform.Android.dll); it is not the real thing.
using System;
using Android.Content;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// The native view of a navigation page; it holds the renderers of the pages on its stack.
    /// </summary>
    public class NavigationRenderer : VisualElementRenderer<NavigationPage>
    {
        public NavigationRenderer(Context context) : base(context)
        {
        }

        [Obsolete("This constructor is obsolete as of version 2.5. Please use NavigationRenderer(Context) instead.")]
        public NavigationRenderer()
        {
        }
    }
}
