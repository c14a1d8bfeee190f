// Stands in for the Android device/OS (Mono.Android): the bar at the top of an activity. It is not the real thing.
using Android.Graphics.Drawables;

namespace Android.App
{
    /// <summary>
    /// An activity's title bar.
    /// </summary>
    public class ActionBar : Java.Lang.Object
    {
        Drawable icon;

        internal ActionBar()
        {
        }

        public void SetIcon(Drawable icon)
        {
            this.icon = icon;
        }
    }
}
