// Stands in for the Android device's Java runtime (Mono.Android/JNI): java.lang.CharSequence.
using Android.Runtime;

namespace Java.Lang
{
    /// <summary>
    /// A Java character sequence.
    /// </summary>
    [Register("java/lang/CharSequence", "", "Java.Lang.ICharSequenceInvoker")]
    public interface ICharSequence : IJavaObject
    {
    }
}
