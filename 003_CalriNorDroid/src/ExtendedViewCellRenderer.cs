/*
 * Registered for every ViewCell but adds nothing, so cells render exactly as the base
 * ViewCellRenderer draws them.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using CalriNor.Controls;
using CalriNor.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
[assembly: ExportRenderer(typeof(ViewCell), typeof(ExtendedViewCellRenderer))]
namespace CalriNor.Droid
{
    [Android.Runtime.Preserve(AllMembers = true)]
    public class ExtendedViewCellRenderer : ViewCellRenderer
    {
        public ExtendedViewCellRenderer()
        { }
    }
}
