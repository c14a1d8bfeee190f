// Stands in for the Android device/OS (Mono.Android): a push button. It is not the real thing.
using System;
using Android.Content;
using Android.Runtime;

namespace Android.Widget
{
    /// <summary>
    /// A text view the user presses.
    /// </summary>
    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
            Clickable = true;
        }

        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
