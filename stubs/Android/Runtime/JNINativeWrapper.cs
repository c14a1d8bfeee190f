// Stands in for the Android device's Java runtime (Mono.Android/JNI): wraps the callbacks Java makes into managed code.
using System;

namespace Android.Runtime
{
    /// <summary>
    /// Prepares a managed method to be called from Java.
    /// </summary>
    public static class JNINativeWrapper
    {
        /// <summary>
        /// Returns the delegate Java calls; with no Java VM to marshal exceptions into, it is the method itself.
        /// </summary>
        public static Delegate CreateDelegate(Delegate dlg)
        {
            if (dlg == null)
                throw new ArgumentNullException(nameof(dlg));
            return dlg;
        }
    }
}
