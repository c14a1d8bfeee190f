// Stands in for the Xamarin.Forms Android platform (Xamarin.Forms.Platform.Android.dll); it is not the real thing.
using Android.Content;
using Android.Widget;
using AView = Android.Views.View;
using AViewGroup = Android.Views.ViewGroup;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// Makes the native row of a list cell; a text cell's row shows its text and detail.
    /// </summary>
    public class CellRenderer : IRegisterable
    {
        public AView GetCell(Cell item, AView convertView, AViewGroup parent, Context context)
        {
            return GetCellCore(item, convertView, parent, context);
        }

        protected virtual AView GetCellCore(Cell item, AView convertView, AViewGroup parent, Context context)
        {
            var row = new TextView(context);
            if (item is TextCell textCell)
                row.Text = string.IsNullOrEmpty(textCell.Detail) ? textCell.Text : textCell.Text + "\n" + textCell.Detail;
            return row;
        }
    }
}
