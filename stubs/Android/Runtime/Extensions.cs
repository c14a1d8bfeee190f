// Stands in for the Android device's Java runtime (Mono.Android/JNI): casts a peer to another bound type.
using System;

namespace Android.Runtime
{
    /// <summary>
    /// Casts between bound Java types.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Returns the peer as T, or a T peer wrapping the same Java object; null stays null.
        /// </summary>
        public static T JavaCast<T>(this IJavaObject instance) where T : class, IJavaObject
        {
            if (instance == null)
                return null;
            if (instance is T same)
                return same;
            return JNIEnv.CreatePeer<T>(instance.Handle, JniHandleOwnership.DoNotTransfer);
        }
    }
}
