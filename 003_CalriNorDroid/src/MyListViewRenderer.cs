/*
 * Registered for every ListView but adds nothing, so lists render exactly as the base
 * ListViewRenderer draws them.
 */
using CalriNor;
using CalriNor.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(ListView), typeof(MyListViewRenderer))]
namespace CalriNor.Droid
{
    [Android.Runtime.Preserve(AllMembers = true)]
    public class MyListViewRenderer : ListViewRenderer
    {
        public MyListViewRenderer()
        {
        }
    }
}
