// Stands in for the Android device/OS (Mono.Android): flags of an intent. It is not the real thing.
using System;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 0x1,
        NewTask = 0x10000000,
    }
}
