// Stands in for the Android device/OS (Mono.Android): a short message popped up over the screen. It is not the real
// thing.
using System.Collections.Generic;
using Android.Content;

namespace Android.Widget
{
    /// <summary>
    /// A short message; each one shown is recorded in Shown.
    /// </summary>
    public class Toast : Java.Lang.Object
    {
        readonly string text;

        Toast(string text, ToastLength duration)
        {
            this.text = text;
            Duration = duration;
        }

        /// <summary>
        /// The text of every toast shown, in order.
        /// </summary>
        public static IList<string> Shown { get; } = new List<string>();

        public ToastLength Duration { get; }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text, duration);

        public void Show()
        {
            lock (Shown)
                Shown.Add(text);
        }
    }
}
