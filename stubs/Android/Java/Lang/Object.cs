// Stands in for the Android device's Java runtime (Mono.Android/JNI): java.lang.Object, the base of every managed peer.
using System;
using Android.Runtime;

namespace Java.Lang
{
    /// <summary>
    /// A managed peer of a Java object, tied to it by its JNI handle.
    /// </summary>
    [Register("java/lang/Object", DoNotGenerateAcw = true)]
    public class Object : IJavaObject, IDisposable
    {
        static IntPtr java_class_handle;
        IntPtr handle;

        /// <summary>
        /// Creates a new Java object for this peer.
        /// </summary>
        public Object()
        {
            if (Handle != IntPtr.Zero)
                return;
            SetHandle(JNIEnv.StartCreateInstance(GetType(), "()V"), JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance(Handle, "()V");
        }

        /// <summary>
        /// Wraps an existing Java object; a zero handle leaves the peer unbound until SetHandle.
        /// </summary>
        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            if (this.handle != IntPtr.Zero)
                return;
            SetHandle(handle, transfer);
        }

        public IntPtr Handle => handle;

        /// <summary>
        /// Binds this peer to a Java object, so that later lookups of that handle find this peer.
        /// </summary>
        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            handle = value;
            if (value != IntPtr.Zero)
                JNIEnv.RegisterPeer(value, this);
        }

        protected virtual IntPtr ThresholdClass => JNIEnv.FindClass("java/lang/Object", ref java_class_handle);

        protected virtual Type ThresholdType => typeof(Object);

        /// <summary>
        /// Returns the peer of a Java object: the one already bound to the handle, else a new one; null for a null
        /// reference.
        /// </summary>
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            if (handle == IntPtr.Zero)
                return null;
            if (JNIEnv.GetPeer(handle) is T peer)
                return peer;
            return JNIEnv.CreatePeer<T>(handle, transfer);
        }

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
            => GetObject<T>(handle, transfer);

        /// <summary>
        /// Unbinds this peer from its Java object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            if (handle != IntPtr.Zero)
                JNIEnv.UnregisterPeer(handle, this);
            handle = IntPtr.Zero;
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
