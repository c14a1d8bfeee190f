/*
 * Hosts the Xamarin.Forms app on Android. OnCreate starts Forms and loads App, while platform
 * setup for renderers, ads, screen size, status bar, push registration and analytics runs on a
 * thread-pool thread that posts window changes back to the UI thread. The activity handles
 * rotation itself to show or hide the live TV header and footer. It overrides back navigation to
 * return to the home page and to require a second press within two seconds to exit. Under critical
 * memory pressure it clears image and external cache files, and it re-raises activity results as
 * two events for pages to subscribe to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Ads;
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using FFImageLoading.Forms.Droid;
using Plugin.Connectivity;
using CalriNor.AppSpecificClass;
using CalriNor.Common;
using CalriNor.Droid;
using CalriNor.Model;
using Refractored.XamForms.PullToRefresh.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace CalriNor.Droid
{
    /// <summary>
    /// Declaring orientation and screen size changes keeps the activity from being recreated on
    /// rotation, so OnConfigurationChanged receives them instead.
    /// </summary>
    [Activity(Label = "Bridelin", Icon = "@drawable/app", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation)]
    [IntentFilter(new[] { Android.Content.Intent.ActionView }, AutoVerify = true, Categories = new[] { Android.Content.Intent.CategoryDefault, Android.Content.Intent.CategoryBrowsable }, DataScheme = "https", DataPathPrefix = "/political-news/", DataHost = "bridelin.example")]
    public class MainActivity : FormsApplicationActivity
    {
        GoogleApiClient mClient;
        string url;
        string title, description;
        private long mBackPressed;
        string schema = "";
        public string currentTask = string.Empty;
        public MainActivity()
        {
        }
        static readonly string Tag = typeof(MainActivity).Name;
        // Window, in milliseconds, within which a second back press on the home page exits.
        static int TIME_INTERVAL = 2000;

        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);
                Forms.Init(this, bundle);
                Forms.SetTitleBarVisibility(AndroidTitleBarVisibility.Never);

                // Background setup is queued before LoadApplication, so it may still be running
                // when the first page appears; anything touching the Window is posted with
                // RunOnUiThread.
                ThreadPool.QueueUserWorkItem(o => InitializeInBackground(bundle));
                LoadApplication(new App());
            }
            catch
            {

            }
        }

        private void InitializeInBackground(Bundle bundle)
        {
            RunOnUiThread(() =>
            {
                // do work on ui thread
                Window.SetSoftInputMode(SoftInput.AdjustPan);
            });

            PullToRefreshLayoutRenderer.Init();
            CachedImageRenderer.Init();

            MobileAds.Initialize(ApplicationContext, CalriNor.Common.ServerAPIConfig.Android_AdUnitID);

            // Converts pixels to density-independent units; for example, 1080 px at density 2.75
            // gives 392.
            App.ScreenWidth = (int)(Resources.DisplayMetrics.WidthPixels / Resources.DisplayMetrics.Density);
            App.ScreenHeight = (int)(Resources.DisplayMetrics.HeightPixels / Resources.DisplayMetrics.Density);

            // Status bar colouring needs API 21 or later.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                RunOnUiThread(() =>
                {
                    // do work on ui thread
                    Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
                });
                RunOnUiThread(() =>
                {
                    // do work on ui thread
                    Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
                });
                RunOnUiThread(() =>
                {
                    // do work on ui thread
                    Window.SetStatusBarColor(Android.Graphics.Color.Argb(255, 19, 36, 55));
                });
            }

            try
            {
                CommonFunctions.SystemVersion = Android.OS.Build.VERSION.Release;
            }
            catch
            {

            }
            // The Play Services check, the start of the push registration service and analytics
            // setup run on a separate task, and failures there are swallowed.
            Task.Run(() =>
            {
                try
                {
                    if (IsPlayServicesAvailable())
                    {
                        Intent intent = new Intent(this, typeof(RegistrationIntentService));
                        StartService(intent);
                    }
                    GTManager.GetGASInstance().Initialize_NativeGAS(this);
                }
                catch
                {

                }
            });

        }



        // Returns false whenever Play Services isn't ready; if the user can't resolve the problem,
        // the activity is also finished.
        public bool IsPlayServicesAvailable()
        {
            int resultCode = Android.Gms.Common.GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);
            if (resultCode != Android.Gms.Common.ConnectionResult.Success)
            {
                if (!Android.Gms.Common.GoogleApiAvailability.Instance.IsUserResolvableError(resultCode))
                    this.Finish();
                return false;
            }
            return true;
        }



        public event System.Action<int, Result, Intent> ActivityResult;
        public event System.Action<int, Result, Intent> ActivityPhotoFullViewResult;
        // Each result goes to both events in turn. Both run inside one try, so an exception in the
        // first handler keeps the second from running.
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            try
            {
                if (this.ActivityResult != null)
                    this.ActivityResult(requestCode, resultCode, data);
                if (this.ActivityPhotoFullViewResult != null)
                    this.ActivityPhotoFullViewResult(requestCode, resultCode, data);
            }
            catch (Exception ex)
            {
            }
        }

        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            try
            {
                base.OnConfigurationChanged(newConfig);
                // Landscape rotations hide the live TV header and footer, and portrait rotations
                // show them.
                var rotation = global::Android.App.Application.Context.GetSystemService(Context.WindowService).JavaCast<IWindowManager>().DefaultDisplay.Rotation;
                if (rotation == SurfaceOrientation.Rotation90 || rotation == SurfaceOrientation.Rotation270)
                {
                    App.HideLiveTVHeaderFooter();
                }
                else
                {
                    App.ShowLiveTVHeaderFooter();
                }
            }
            catch
            {

            }
        }

        // Checks run in order: a landscape live TV page is turned back to portrait; at the root of
        // the navigation stack a non-home page is replaced by the home page, while the home page
        // needs two presses to exit; deeper stacks pop normally.
        public override void OnBackPressed()
        {
            try
            {
                MasterDetailPage mainPage = Xamarin.Forms.Application.Current.MainPage as MasterDetailPage;
                int count = (mainPage.Detail as NavigationPage).Navigation.NavigationStack.Count;
                string currentPage = ((NavigationPage)mainPage.Detail).CurrentPage.ToString();
                // Pages are matched by the text of their ToString, so any page whose name contains
                // LiveTV takes this path.
                if (currentPage.Contains("LiveTV"))
                {
                    var rotation = global::Android.App.Application.Context.GetSystemService(Context.WindowService).JavaCast<IWindowManager>().DefaultDisplay.Rotation;
                    if (rotation == SurfaceOrientation.Rotation90 || rotation == SurfaceOrientation.Rotation270)
                    {
                        (Xamarin.Forms.Forms.Context as Activity).RequestedOrientation = ScreenOrientation.Portrait;
                        // Consumes the press, so rotating back to portrait is its only effect.
                        return;
                    }
                }
                if (mainPage != null)
                {
                    if (count == 1)
                    {
                        if (!currentPage.Contains("HomePage"))
                        {
                            mainPage.Detail = new NavigationPage(new Pages.HomePage(""));
                        }
                        else
                        {
                            // Example: a press at 10,000 ms stores that time. A second press at
                            // 11,500 ms is within 10,000 + 2,000 and exits, but one at 12,500 ms
                            // only shows the toast again. While mBackPressed is still 0, a press
                            // never exits.
                            if (mBackPressed + TIME_INTERVAL > Java.Lang.JavaSystem.CurrentTimeMillis())
                            {
                                base.OnBackPressed();
                                return;
                            }
                            // Analytics failures are ignored so the exit prompt still shows.
                            try
                            {
                                var gtManager = DependencyService.Get<IGTManager>(DependencyFetchTarget.GlobalInstance);
                                try
                                {
                                    gtManager.Track_App_Event("Exit", "Exit");
                                }
                                catch
                                {

                                }
                            }
                            catch
                            {

                            }
                            Toast.MakeText(Forms.Context, "Click again to exit", ToastLength.Short).Show();
                            mBackPressed = Java.Lang.JavaSystem.CurrentTimeMillis();
                        }
                    }
                    else
                    {
                        base.OnBackPressed();
                    }
                }
                else
                {
                    base.OnBackPressed();
                }
            }
            catch (Exception ex)
            {
                // Any exception above, including a main page that isn't a MasterDetailPage with a
                // NavigationPage detail, falls back to the default back handling.
                base.OnBackPressed();
            }
        }

        public override void OnLowMemory()
        {
        }

        public override void OnTrimMemory([GeneratedEnum] TrimMemory level)
        {
            try
            {
                // Caches are cleared only at RunningCritical, while base handling and a forced
                // garbage collection run at every level.
                if (level == Android.Content.TrimMemory.RunningCritical)
                {
                    ClearImageCache();
                    deleteCache(this);
                }
                base.OnTrimMemory(level);
                System.GC.Collect();
            }
            catch
            {

            }
        }

        // Walks each external cache directory; an exception stops the remaining directories from
        // being processed.
        public void deleteCache(Context context)
        {
            try
            {
                Java.IO.File[] externalCacheDirs = context.GetExternalCacheDirs();
                for (int i = 0; i < externalCacheDirs.Length; i++)
                {
                    deleteDir(externalCacheDirs[i]);
                }
            }
            catch (Exception e)
            {

            }
        }

        // Deletes depth-first, since a directory can only be removed once it is empty. Stops and
        // returns false at the first child that fails, and returns false for null or for a path
        // that is neither a file nor a directory.
        public bool deleteDir(Java.IO.File dir)
        {
            if (dir != null && dir.IsDirectory)
            {
                string[] children = dir.List();
                for (int i = 0; i < children.Length; i++)
                {
                    bool success = deleteDir(new Java.IO.File(dir, children[i]));
                    if (!success)
                    {
                        return false;
                    }
                }
                return dir.Delete();
            }
            else if (dir != null && dir.IsFile)
            {
                return dir.Delete();
            }
            else
            {
                return false;
            }
        }


        // Deletes only the files directly inside the image loader cache folder under the personal
        // folder; subfolders are left, and a missing folder throws and is ignored.
        public void ClearImageCache()
        {
            try
            {
                string[] filePaths = System.IO.Directory.GetFiles(System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), ".config", ".isolated-storage", "ImageLoaderCache"));
                foreach (string filePath in filePaths) System.IO.File.Delete(filePath);
            }
            catch { }
        }
    }
}
