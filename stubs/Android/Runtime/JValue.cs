// Stands in for the Android device's Java runtime (Mono.Android/JNI): one JNI call argument.
using System;

namespace Android.Runtime
{
    /// <summary>
    /// One argument slot of a JNI call; unmanaged, so argument lists can be stack-allocated.
    /// </summary>
    public struct JValue
    {
        IntPtr l;

        public JValue(IntPtr value)
        {
            l = value;
        }

        /// <summary>
        /// Passes a peer as its Java handle; null passes a null reference.
        /// </summary>
        public JValue(IJavaObject value)
        {
            l = value == null ? IntPtr.Zero : value.Handle;
        }
    }
}
