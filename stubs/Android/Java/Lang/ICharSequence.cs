// Stands in for the Android device's Java runtime (Mono.Android/JNI): java.lang.CharSequence.
using Android.Runtime;

namespace Java.Lang
{
    /// <summary>
    /// A Java character sequence.
    /// </summary>
    public interface ICharSequence : IJavaObject
    {
    }
}
