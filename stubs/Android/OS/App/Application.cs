// Stands in for the Android device/OS (Mono.Android): the running app as a whole. It is not the real thing.
using System;
using Android.Content;

namespace Android.App
{
    /// <summary>
    /// The app's process-wide context.
    /// </summary>
    public class Application : Context
    {
        static readonly Lazy<Application> app = new Lazy<Application>(() => new Application());

        /// <summary>
        /// The app's context, alive as long as the app.
        /// </summary>
        public static Context Context => app.Value;
    }
}
