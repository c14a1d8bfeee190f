// Stands in for the Android device/OS (Mono.Android): the configuration changes an activity handles itself. It is not
// the real thing.
using System;

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400,
    }
}
