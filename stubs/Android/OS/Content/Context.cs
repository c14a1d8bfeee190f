// Stands in for the Android device/OS (Mono.Android): an app's access to the system. It is not the real thing.
using System;
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Content
{
    /// <summary>
    /// What an app reaches the device through: its resources and packages, system services, and starting activities
    /// and services. An intent that no activity of the app takes is handed to another app on the device, which is
    /// recorded in StartedIntents.
    /// </summary>
    public abstract class Context : Java.Lang.Object
    {
        public const string WindowService = "window";
        public const string InputMethodService = "input_method";

        static readonly IWindowManager windowManager = new WindowManager();
        static readonly InputMethodManager inputMethodManager = new InputMethodManager();

        /// <summary>
        /// The intents the device handed to other apps (browser, store, mail, share targets, the chooser), in order.
        /// </summary>
        public static IList<Intent> StartedIntents { get; } = new List<Intent>();

        public virtual Resources Resources => Resources.Device;

        public virtual AssetManager Assets => AssetManager.Device;

        public virtual PackageManager PackageManager => PackageManager.Device;

        public virtual Context ApplicationContext => Application.Context;

        /// <summary>
        /// The system service of that name (WindowService, InputMethodService), or null for one this device lacks.
        /// </summary>
        public virtual Java.Lang.Object GetSystemService(string name)
        {
            if (name == WindowService)
                return (Java.Lang.Object)windowManager;
            if (name == InputMethodService)
                return inputMethodManager;
            return null;
        }

        public void StartActivity(Type type) => StartActivity(new Intent(this, type));

        /// <summary>
        /// Starts one of the app's activities, or hands the intent to another app that takes it. As on a device,
        /// handing it over from outside an activity needs NewTask, and an intent no app takes throws. (The app's own
        /// activities all run in the one task the launcher started.)
        /// </summary>
        public virtual void StartActivity(Intent intent)
        {
            if (intent.ComponentType != null && typeof(Activity).IsAssignableFrom(intent.ComponentType)) {
                Activity.Launch(intent);
                return;
            }
            if (!(this is Activity) && (intent.Flags & ActivityFlags.NewTask) == 0)
                throw new AndroidRuntimeException("Calling startActivity() from outside of an Activity context requires the FLAG_ACTIVITY_NEW_TASK flag. Is this really what you want?");
            if (!PackageManager.Device.CanStart(intent))
                throw new ActivityNotFoundException("No Activity found to handle " + intent);
            lock (StartedIntents)
                StartedIntents.Add(intent);
        }

        /// <summary>
        /// Starts one of the app's services; null when the intent names none.
        /// </summary>
        public virtual ComponentName StartService(Intent service)
        {
            if (service.ComponentType == null || !typeof(Service).IsAssignableFrom(service.ComponentType))
                return null;
            Service.Start(service);
            return service.Component;
        }

        /// <summary>
        /// The app's cache folder on the device's shared storage (here under the temporary folder), made when missing.
        /// </summary>
        public Java.IO.File[] GetExternalCacheDirs()
        {
            string path = Path.Combine(Path.GetTempPath(), "sdcard", "Android", "data", GetType().Assembly.GetName().Name.ToLowerInvariant(), "cache");
            Directory.CreateDirectory(path);
            return new[] { new Java.IO.File(path) };
        }
    }
}
