/*
 * Registered for every ImageCell. Each time a cell view is built, it hides the parent list's
 * dividers by setting their height to zero, then defers to the base renderer; the parent must be
 * an Android ListView.
 */
using Android.Widget;
using Xamarin.Forms;using Xamarin.Forms.Platform.Android;
using CalriNor.Droid;

[assembly: ExportRenderer(typeof(ImageCell), typeof(ExtendedImageCellRenderer))]
namespace CalriNor.Droid
{
    [Android.Runtime.Preserve(AllMembers = true)]
    public class ExtendedImageCellRenderer : ImageCellRenderer
    {
        protected override Android.Views.View GetCellCore(Cell item, Android.Views.View convertView, Android.Views.ViewGroup parent, Android.Content.Context context)
        {
            ((Android.Widget.ListView)parent).DividerHeight = 0;
            return base.GetCellCore(item, convertView, parent, context);
        }
    }
}
