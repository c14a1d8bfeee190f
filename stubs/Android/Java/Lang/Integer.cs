// Stands in for the Android device's Java runtime (Mono.Android/JNI): java.lang.Integer, a boxed Java int.
using System;
using Android.Runtime;

namespace Java.Lang
{
    /// <summary>
    /// A peer of a boxed Java int.
    /// </summary>
    [Register("java/lang/Integer", DoNotGenerateAcw = true)]
    public sealed class Integer : Object
    {
        internal Integer(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
