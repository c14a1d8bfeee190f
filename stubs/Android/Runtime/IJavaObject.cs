// Stands in for the Android device's Java runtime (Mono.Android/JNI): the interface of every managed peer of a Java object.
using System;

namespace Android.Runtime
{
    /// <summary>
    /// A managed object that wraps a Java object through its JNI handle.
    /// </summary>
    public interface IJavaObject : IDisposable
    {
        /// <summary>
        /// The JNI handle of the wrapped Java object; zero once disposed.
        /// </summary>
        IntPtr Handle { get; }
    }
}
