// Stands in for the Android device/OS (Mono.Android): how a window makes room for the keyboard. It is not the real
// thing.
using System;

namespace Android.Views
{
    [Flags]
    public enum SoftInput
    {
        AdjustUnspecified = 0,
        AdjustResize = 0x10,
        AdjustPan = 0x20,
    }
}
