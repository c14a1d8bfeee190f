// Stands in for the Android device/OS (Mono.Android): the on-screen keyboard service. It is not the real thing.
using Android.OS;

namespace Android.Views.InputMethods
{
    /// <summary>
    /// The keyboard service, as Context.GetSystemService(InputMethodService) returns it.
    /// </summary>
    public class InputMethodManager : Java.Lang.Object
    {
        internal InputMethodManager()
        {
        }

        /// <summary>
        /// Hides the keyboard from the window with that token; false when there is no window.
        /// </summary>
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) => windowToken != null;
    }
}
