// Stands in for the Android device/OS (Mono.Android): an app's screen, on the device's activity stack. It is not the
// real thing.
using System;
using System.Collections.Generic;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    /// <summary>
    /// One screen of the app. Started activities go on top of the device's activity stack and are created on the UI
    /// thread; the top one decides how the screen is turned.
    /// </summary>
    public class Activity : Context
    {
        static readonly List<Activity> stack = new List<Activity>();
        ScreenOrientation requestedOrientation;

        public Activity()
        {
            requestedOrientation = Declaration?.ScreenOrientation ?? ScreenOrientation.Unspecified;
        }

        ActivityAttribute Declaration => GetType().GetCustomAttribute<ActivityAttribute>();

        /// <summary>
        /// The activity on top of the stack; null when the app has left the screen.
        /// </summary>
        internal static Activity Top
        {
            get
            {
                lock (stack)
                    return stack.Count > 0 ? stack[stack.Count - 1] : null;
            }
        }

        public Window Window { get; } = new Window();

        public ActionBar ActionBar { get; } = new ActionBar();

        public bool IsFinishing { get; private set; }

        /// <summary>
        /// The orientation the activity asks for; while it is on top the screen turns to it.
        /// </summary>
        public ScreenOrientation RequestedOrientation
        {
            get => requestedOrientation;
            set
            {
                requestedOrientation = value;
                if (Top == this)
                    Turn(true);
            }
        }

        /// <summary>
        /// Turns the screen as this activity asks: a landscape request to 90 degrees, any other upright, as the
        /// device is held. An activity that handles orientation changes itself then hears of it on the UI thread.
        /// </summary>
        void Turn(bool tell)
        {
            var rotation = requestedOrientation == ScreenOrientation.Landscape || requestedOrientation == ScreenOrientation.SensorLandscape
                ? SurfaceOrientation.Rotation90 : SurfaceOrientation.Rotation0;
            if (Display.Default.Rotation == rotation)
                return;
            Display.Default.Rotation = rotation;
            if (tell && ((Declaration?.ConfigurationChanges ?? 0) & ConfigChanges.Orientation) != 0)
                new Handler().Post(() => OnConfigurationChanged(new Configuration()));
        }

        /// <summary>
        /// Creates the activity an intent names on the UI thread and puts it on top; the one below goes when it is
        /// declared NoHistory. An activity the app does not declare with [Activity] cannot be started.
        /// </summary>
        internal static void Launch(Intent intent)
        {
            if (intent.ComponentType.GetCustomAttribute<ActivityAttribute>() == null)
                throw new ActivityNotFoundException("Unable to find explicit activity class {" + intent.Component + "}; have you declared this activity in your AndroidManifest.xml?");
            new Handler().Post(() =>
            {
                var activity = (Activity)Activator.CreateInstance(intent.ComponentType);
                Activity below;
                lock (stack) {
                    below = stack.Count > 0 ? stack[stack.Count - 1] : null;
                    stack.Add(activity);
                }
                activity.Turn(false);
                activity.OnCreate(null);
                if (below != null && below.Declaration?.NoHistory == true)
                    below.Finish();
            });
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        public virtual void OnConfigurationChanged(Configuration newConfig)
        {
        }

        /// <summary>
        /// Back leaves the activity.
        /// </summary>
        public virtual void OnBackPressed()
        {
            Finish();
        }

        public virtual void OnLowMemory()
        {
        }

        public virtual void OnTrimMemory([GeneratedEnum] TrimMemory level)
        {
        }

        /// <summary>
        /// Runs the action at once on the UI thread, else posts it there.
        /// </summary>
        public void RunOnUiThread(Action action)
        {
            if (Looper.MyLooper() != null)
                action();
            else
                new Handler().Post(action);
        }

        /// <summary>
        /// Takes the activity off the stack.
        /// </summary>
        public virtual void Finish()
        {
            lock (stack) {
                if (!stack.Remove(this))
                    return;
            }
            IsFinishing = true;
        }
    }
}
