// Stands in for the Android device's Java runtime (Mono.Android/JNI): java.lang.Double, a boxed Java double.
using System;
using Android.Runtime;

namespace Java.Lang
{
    /// <summary>
    /// A peer of a boxed Java double.
    /// </summary>
    [Register("java/lang/Double", DoNotGenerateAcw = true)]
    public sealed class Double : Object
    {
        internal Double(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
