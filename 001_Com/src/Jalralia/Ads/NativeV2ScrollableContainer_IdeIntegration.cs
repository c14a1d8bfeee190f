/*
 * Supplies the cached Java class lookup and the threshold hooks for the container and its nested
 * enum, plus the constructor that wraps an existing Java reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Jalralia.Ads
{
    public abstract partial class NativeV2ScrollableContainer
    {
        /// <summary>
        /// Holds the cached Java class reference that FindClass fills on its first call and reuses
        /// afterwards.
        /// </summary>
        internal static IntPtr java_class_handle;
        internal static IntPtr class_ref
        {
            get { return JNIEnv.FindClass("com/jalralia/ads/NativeV2ScrollableContainer", ref java_class_handle); }
        }
        /// <summary>
        /// Tells the Java.Lang.Object base which Java class this binding covers.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get { return class_ref; }
        }
        protected override global::System.Type ThresholdType
        {
            get { return typeof(NativeV2ScrollableContainer); }
        }
        /// <summary>
        /// Wraps an existing Java object instead of creating one; the invoker uses this path.
        /// </summary>
        protected NativeV2ScrollableContainer(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public sealed partial class TYPE : global::Java.Lang.Enum {
            /// <summary>
            /// The enum has its own cached class handle, separate from the container's.
            /// </summary>
            internal static IntPtr java_class_handle;
            internal static IntPtr class_ref {
                get {
                    return JNIEnv.FindClass("com/jalralia/ads/NativeV2ScrollableContainer$TYPE", ref java_class_handle);
                }
            }
            protected override IntPtr ThresholdClass {
                get { return class_ref; }
            }
            protected override global::System.Type ThresholdType {
                get { return typeof(NativeV2ScrollableContainer.TYPE); }
            }
        }
    }
}
