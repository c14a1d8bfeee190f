// Stands in for the Android device/OS (Mono.Android): a text field the user types in. It is not the real thing.
using System;
using Android.Content;
using Android.Runtime;

namespace Android.Widget
{
    /// <summary>
    /// Text the user can edit.
    /// </summary>
    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }

        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
