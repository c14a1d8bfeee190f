// Stands in for the Android device/OS (Mono.Android): the modifier keys held during an event. It is not the real
// thing.
using System;

namespace Android.Views
{
    [Flags]
    public enum MetaKeyStates
    {
        None = 0,
    }
}
