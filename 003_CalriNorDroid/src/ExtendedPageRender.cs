using Android.Content;
using Android.OS;
using Android.Views;
using CalriNor.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(Page), typeof(ExtendedPageRender))]
namespace CalriNor.Droid
{
    /// <summary>
    /// Registered for every Page: each page keeps the orientation its activity asks for while its
    /// window is visible and restores that orientation once it is gone.
    /// </summary>
    [Android.Runtime.Preserve(AllMembers = true)]
    public class ExtendedPageRender : PageRenderer
    {
        /// <summary>
        /// Unspecified marks that no orientation has been captured yet.
        /// </summary>
        Android.Content.PM.ScreenOrientation _previousOrientation = Android.Content.PM.ScreenOrientation.Unspecified;
        protected override void OnWindowVisibilityChanged(ViewStates visibility)
        {
            base.OnWindowVisibilityChanged(visibility);

            var activity = (Android.App.Activity)Context;

            if (visibility == Android.Views.ViewStates.Gone)
            {
                //restore orientation
                activity.RequestedOrientation = _previousOrientation == Android.Content.PM.ScreenOrientation.Unspecified ? Android.Content.PM.ScreenOrientation.Portrait : _previousOrientation;
            }
            else if (visibility == Android.Views.ViewStates.Visible)
            {
                // Captured only once, so repeated visibility changes keep the first orientation.
                if (_previousOrientation == Android.Content.PM.ScreenOrientation.Unspecified)
                    _previousOrientation = activity.RequestedOrientation;

            }
        }
    }
}
