using Xamarin.Forms;

namespace CalriNor.Controls
{
    /// <summary>
    /// A scroll view whose renderer reports the native scroll offset back through UpdateBounds.
    /// </summary>
    public class ExtendedScrollView : ScrollView
    {
        /// <summary>Takes the native scroll offset as the position and raises Scrolled.</summary>
        public void UpdateBounds(Rectangle bounds)
        {
            ((IScrollViewController)this).SetScrolledPosition(bounds.X, bounds.Y);
        }
    }
}
