/*
 * Replaces the renderer for every NavigationPage so that, after the standard setup, the activity's
 * action bar shows a transparent icon instead of the app icon. Any exception during that setup is
 * swallowed.
 */
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Widget;
using CalriNor.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(NavigationPage), typeof(CustomNavigationRenderer))]
namespace CalriNor.Droid
{
    [Android.Runtime.Preserve(AllMembers = true)]
    public class CustomNavigationRenderer : NavigationRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<NavigationPage> e)
        {
            try
            {
                base.OnElementChanged(e);
                RemoveAppIconFromActionBar();

            }
            catch
            {
            }
        }


        private void RemoveAppIconFromActionBar()
        {
            var actionBar = ((Activity)Context).ActionBar;
            // The action bar is null when the activity has none, and then nothing is changed.
            if (actionBar != null)
                actionBar.SetIcon(new ColorDrawable(Color.Transparent.ToAndroid()));
        }
    }
}
