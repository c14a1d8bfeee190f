// Stands in for the Android device/OS (Mono.Android): options of hiding the keyboard. It is not the real thing.
using System;

namespace Android.Views.InputMethods
{
    [Flags]
    public enum HideSoftInputFlags
    {
        None = 0,
        ImplicitOnly = 1,
    }
}
