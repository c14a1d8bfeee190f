/*
 * Launcher splash activity that starts MainActivity as soon as it is created.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using CalriNor.Common;
using Android.Net;
using Plugin.CurrentActivity;

namespace CalriNor.Droid
{
    /// <summary>
    /// NoHistory drops this activity from the back stack once MainActivity is up, so pressing back
    /// never returns to the splash.
    /// </summary>
    [Activity(Label = "Bridelin", MainLauncher = true, Theme = "@style/Theme.Splash", NoHistory = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, ScreenOrientation = ScreenOrientation.Portrait)]
    public class StartActivity : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            StartActivity(typeof(MainActivity));
        }      
    }
}
