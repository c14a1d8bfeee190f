// Stands in for the Android device/OS (Mono.Android): an app's background component. It is not the real thing.
using System;
using System.Collections.Generic;
using System.Reflection;
using Android.Content;
using Android.OS;
using Android.Util;

namespace Android.App
{
    /// <summary>
    /// Work an app runs without a screen. The device keeps one instance per service class while it runs, and calls
    /// it on the UI thread: OnCreate once, OnStartCommand for each start, OnDestroy when it stops.
    /// </summary>
    public abstract class Service : Context
    {
        static readonly Dictionary<Type, Service> running = new Dictionary<Type, Service>();
        int lastStartId;

        /// <summary>
        /// Starts the service an intent names; false when the app does not declare it with [Service].
        /// </summary>
        internal static bool Start(Intent intent)
        {
            var type = intent.ComponentType;
            if (type.GetCustomAttribute<ServiceAttribute>() == null) {
                Log.Warn("ActivityManager", "Unable to start service " + intent + ": not found");
                return false;
            }
            new Handler().Post(() =>
            {
                Service service;
                bool created = false;
                lock (running) {
                    if (!running.TryGetValue(type, out service)) {
                        running[type] = service = (Service)Activator.CreateInstance(type);
                        created = true;
                    }
                }
                if (created)
                    service.OnCreate();
                service.OnStartCommand(intent, 0, ++service.lastStartId);
            });
            return true;
        }

        public virtual void OnCreate()
        {
        }

        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            return StartCommandResult.Sticky;
        }

        public abstract IBinder OnBind(Intent intent);

        public virtual void OnDestroy()
        {
        }

        /// <summary>
        /// Stops the service; OnDestroy follows on the UI thread.
        /// </summary>
        public void StopSelf()
        {
            lock (running) {
                if (!running.TryGetValue(GetType(), out var service) || service != this)
                    return;
                running.Remove(GetType());
            }
            new Handler().Post(OnDestroy);
        }
    }
}
