// Stands in for the Android device/OS (Mono.Android): how a service start came about. It is not the real thing.
using System;

namespace Android.App
{
    [Flags]
    public enum StartCommandFlags
    {
        Redelivery = 1,
        Retry = 2,
    }
}
