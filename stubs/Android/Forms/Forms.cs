// Stands in for the Xamarin.Forms Android platform (Xamarin.Forms.Platform.Android.dll); it is not the real thing.
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    /// <summary>
    /// Gives Xamarin.Forms its Android platform: main-thread services, device info and the registered renderers.
    /// </summary>
    public static class Forms
    {
        /// <summary>
        /// The activity passed to Init; renderers made without a context use it.
        /// </summary>
        [Obsolete("Context is obsolete as of version 2.5. Please use a local context instead.")]
        public static Context Context { get; private set; }

        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// Sets Device.PlatformServices and Device.Info, and registers the [ExportRenderer] and [Dependency]
        /// attributes of the loaded assemblies.
        /// </summary>
        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity;
            ResourceManager.Init(activity.GetType().Assembly);
            Device.PlatformServices = new AndroidPlatformServices(activity);
            Device.Info = new AndroidDeviceInfo(activity);
            Device.SetIdiom(TargetIdiom.Phone);
            // Also runs DependencyService.Initialize over the same assemblies, platform assembly first.
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            IsInitialized = true;
        }

        /// <summary>
        /// Never hides the activity's title bar (its window goes full screen); Default shows it.
        /// </summary>
        [Obsolete("SetTitleBarVisibility(AndroidTitleBarVisibility) is obsolete as of version 2.5. Please use SetTitleBarVisibility(Activity, AndroidTitleBarVisibility) instead.")]
        public static void SetTitleBarVisibility(AndroidTitleBarVisibility visibility)
        {
            if (!(Context is Activity activity))
                throw new NullReferenceException("Must be called after Xamarin.Forms.Forms.Init() method");
            if (visibility == AndroidTitleBarVisibility.Never)
                activity.Window.AddFlags(WindowManagerFlags.Fullscreen);
            else
                activity.Window.ClearFlags(WindowManagerFlags.Fullscreen);
        }
    }
}
