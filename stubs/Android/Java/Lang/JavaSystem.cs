// Stands in for the Android device's Java runtime (Mono.Android/JNI): java.lang.System.
using System;

namespace Java.Lang
{
    /// <summary>
    /// java.lang.System.
    /// </summary>
    public static class JavaSystem
    {
        /// <summary>
        /// Milliseconds since 1970-01-01 UTC.
        /// </summary>
        public static long CurrentTimeMillis() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }
}
