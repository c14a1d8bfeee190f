// Stands in for the Android device/OS (Mono.Android): a scrolling list of rows. It is not the real thing.
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;

namespace Android.Widget
{
    /// <summary>
    /// Rows one under another, with a divider of DividerHeight pixels between them.
    /// </summary>
    public class ListView : ViewGroup
    {
        public ListView(Context context) : base(context)
        {
            VerticalScrollBarEnabled = true;
        }

        protected ListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int DividerHeight { get; set; } = 1;
    }
}
