// Stands in for the Android device/OS (Mono.Android): options of package queries. It is not the real thing.
using System;

namespace Android.Content.PM
{
    /// <summary>
    /// Options of package queries; the app passes none.
    /// </summary>
    [Flags]
    public enum PackageInfoFlags
    {
    }
}
