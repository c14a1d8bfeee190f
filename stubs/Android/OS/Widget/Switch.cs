// Stands in for the Android device/OS (Mono.Android): an on/off switch. It is not the real thing.
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;

namespace Android.Widget
{
    /// <summary>
    /// A switch: the drawables of its thumb and track.
    /// </summary>
    public class Switch : Button
    {
        public Switch(Context context) : base(context)
        {
        }

        protected Switch(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Drawable ThumbDrawable { get; set; } = new GradientDrawable();

        public Drawable TrackDrawable { get; set; } = new GradientDrawable();
    }
}
