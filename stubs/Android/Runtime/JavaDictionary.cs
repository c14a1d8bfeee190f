// Stands in for the Android device's Java runtime (Mono.Android/JNI): passes dictionaries to and from Java as
// java.util.Map objects.
using System;
using System.Collections.Generic;

namespace Android.Runtime
{
    /// <summary>
    /// Converts between java.util.Map handles and managed dictionaries.
    /// </summary>
    public class JavaDictionary<K, V>
    {
        /// <summary>
        /// The dictionary a Java map holds; null for a null reference. A transferred reference is released.
        /// </summary>
        public static IDictionary<K, V> FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            if (handle == IntPtr.Zero)
                return null;
            var map = (IDictionary<K, V>)JNIEnv.GetValue(handle);
            if (transfer != JniHandleOwnership.DoNotTransfer)
                JNIEnv.DeleteLocalRef(handle);
            return map;
        }

        /// <summary>
        /// A new java.util.Map holding a copy of the dictionary; zero for null.
        /// </summary>
        public static IntPtr ToLocalJniHandle(IDictionary<K, V> dictionary)
        {
            if (dictionary == null)
                return IntPtr.Zero;
            return JNIEnv.NewObject("java/util/HashMap", new Dictionary<K, V>(dictionary));
        }
    }
}
