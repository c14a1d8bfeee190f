// Stands in for the Xamarin.Forms Android platform (Xamarin.Forms.Platform.Android.dll); it is not the real thing.
using Android.Content;
using AView = Android.Views.View;
using AViewGroup = Android.Views.ViewGroup;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// The row of a view cell is the renderer of the cell's view.
    /// </summary>
    public class ViewCellRenderer : CellRenderer
    {
        protected override AView GetCellCore(Cell item, AView convertView, AViewGroup parent, Context context)
        {
            View view = ((ViewCell)item).View;
            if (view == null)
                return base.GetCellCore(item, convertView, parent, context);
            return (Platform.GetRenderer(view) ?? Platform.CreateRenderer(view, context)).View;
        }
    }
}
