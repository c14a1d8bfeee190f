// Stands in for the Droid part of the Plugin.CurrentActivity package. It is not the real thing.
using System;
using Android.App;

namespace Plugin.CurrentActivity
{
    /// <summary>
    /// The activity the user sees.
    /// </summary>
    public static class CrossCurrentActivity
    {
        static readonly Lazy<ICurrentActivity> current = new Lazy<ICurrentActivity>(() => new CurrentActivityImplementation());

        public static ICurrentActivity Current => current.Value;

        sealed class CurrentActivityImplementation : ICurrentActivity
        {
            public Activity Activity => Activity.Top;
        }
    }
}
