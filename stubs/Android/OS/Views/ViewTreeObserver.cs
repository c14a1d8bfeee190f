// Stands in for the Android device/OS (Mono.Android): events of a tree of views. It is not the real thing.
using System;

namespace Android.Views
{
    /// <summary>
    /// Tells listeners when the content of the view scrolls.
    /// </summary>
    public sealed class ViewTreeObserver : Java.Lang.Object
    {
        internal ViewTreeObserver()
        {
        }

        public event EventHandler ScrollChanged;

        internal void DispatchOnScrollChanged()
        {
            ScrollChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
