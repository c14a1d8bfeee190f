// Stands in for the Xamarin.Forms Android platform (Xamarin.Forms.Platform.Android.dll); it is not the real thing.
using System;
using Android.Content;
using Android.Views;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// The native view of a page; it holds the renderers of the page's content.
    /// </summary>
    public class PageRenderer : VisualElementRenderer<Page>
    {
        public PageRenderer(Context context) : base(context)
        {
        }

        [Obsolete("This constructor is obsolete as of version 2.5. Please use PageRenderer(Context) instead.")]
        public PageRenderer()
        {
        }

        /// <summary>
        /// The window this view is in became visible or gone.
        /// </summary>
        internal void DispatchWindowVisibility(bool visible)
        {
            OnWindowVisibilityChanged(visible ? ViewStates.Visible : ViewStates.Gone);
        }
    }
}
