// Stands in for the Android device's Java runtime (Mono.Android/JNI): java.lang.System.
using System;
using Android.Runtime;

namespace Java.Lang
{
    /// <summary>
    /// java.lang.System.
    /// </summary>
    [Register("java/lang/System", DoNotGenerateAcw = true)]
    public sealed class JavaSystem : Object
    {
        JavaSystem(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Milliseconds since 1970-01-01 UTC.
        /// </summary>
        public static long CurrentTimeMillis() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }
}
