/*
 * Exposes a Java FrameLayout subclass and its nested enum to C# by forwarding constructors, a
 * property and static enum members through JNI. Each member looks up its Java method or field ID
 * on first use, keeps it in a static field and reuses it afterwards. Constructors create the Java
 * object and bind its handle to this wrapper. Getters call into Java and wrap the returned local
 * reference in a managed object that takes ownership of it. The class_ref property finds the Java
 * class for each lookup and keeps it cached.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Com.Jalralia.Ads
{
    [global::Android.Runtime.Register("com/jalralia/ads/NativeV2ScrollableContainer", DoNotGenerateAcw = true)]
    public abstract partial class NativeV2ScrollableContainer : FrameLayout
    {
        /// <summary>
        /// These IDs start at zero, which means "not yet looked up"; each is filled on first use
        /// and then shared by every later call.
        /// </summary>
        static IntPtr id_ctor_Landroid_content_Context_;
        static IntPtr id_ctor_Landroid_content_Context_Lcom_jalralia_ads_NativeV2ScrollableContainer_TYPE_;
        static IntPtr id_getType;

        [Register(".ctor", "(Landroid/content/Context;)V", "")]
        public NativeV2ScrollableContainer(Context p0)
            : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // The base constructor received a zero handle, so a nonzero Handle here means a Java
            // object is already bound and no second one is created.
            if (Handle != IntPtr.Zero)
                return;

            // The Context goes to Java as a JValue holding its Java reference.
            var __args = new JValue[1];
            __args[0] = new JValue(p0);
            // For a managed subclass the Java object is created from the subclass's own type by
            // signature, so the Java class that stands for that subclass is instantiated rather
            // than this one.
            if (GetType() != typeof(NativeV2ScrollableContainer))
            {
                // SetHandle stores the new local reference, and takes ownership of it, before
                // FinishCreateInstance runs the Java constructor, so the wrapper is already bound
                // while that constructor executes.
                SetHandle(JNIEnv.StartCreateInstance(GetType(), "(Landroid/content/Context;)V", __args), JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance(Handle, "(Landroid/content/Context;)V", __args);
                return;
            }

            // The constructor ID is looked up once on class_ref and then reused.
            if (id_ctor_Landroid_content_Context_ == IntPtr.Zero)
                id_ctor_Landroid_content_Context_ = JNIEnv.GetMethodID(class_ref, "<init>", "(Landroid/content/Context;)V");
            SetHandle(JNIEnv.StartCreateInstance(class_ref, id_ctor_Landroid_content_Context_, __args), JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance(Handle, class_ref, id_ctor_Landroid_content_Context_, __args);
        }

        [Register(".ctor", "(Landroid/content/Context;Lcom/jalralia/ads/NativeV2ScrollableContainer$TYPE;)V", "")]
        public NativeV2ScrollableContainer(Context p0, NativeV2ScrollableContainer.TYPE p1)
            : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Same steps as the single-argument constructor, with the mode passed as a second
            // argument.
            if (Handle != IntPtr.Zero)
                return;

            var __args = new JValue[2];
            __args[0] = new JValue(p0);
            // The enum is passed as the Java reference held by its own wrapper.
            __args[1] = new JValue(p1);
            if (GetType() != typeof(NativeV2ScrollableContainer))
            {
                SetHandle(JNIEnv.StartCreateInstance(GetType(), "(Landroid/content/Context;Lcom/jalralia/ads/NativeV2ScrollableContainer$TYPE;)V", __args), JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance(Handle, "(Landroid/content/Context;Lcom/jalralia/ads/NativeV2ScrollableContainer$TYPE;)V", __args);
                return;
            }

            if (id_ctor_Landroid_content_Context_Lcom_jalralia_ads_NativeV2ScrollableContainer_TYPE_ == IntPtr.Zero)
                id_ctor_Landroid_content_Context_Lcom_jalralia_ads_NativeV2ScrollableContainer_TYPE_ = JNIEnv.GetMethodID(class_ref, "<init>", "(Landroid/content/Context;Lcom/jalralia/ads/NativeV2ScrollableContainer$TYPE;)V");
            SetHandle(JNIEnv.StartCreateInstance(class_ref, id_ctor_Landroid_content_Context_Lcom_jalralia_ads_NativeV2ScrollableContainer_TYPE_, __args), JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance(Handle, class_ref, id_ctor_Landroid_content_Context_Lcom_jalralia_ads_NativeV2ScrollableContainer_TYPE_, __args);
        }

        /// <summary>
        /// Reads the mode from the Java object on every access; nothing is cached on the managed
        /// side.
        /// </summary>
        public NativeV2ScrollableContainer.TYPE Type
        {
            [Register("getType", "()Lcom/jalralia/ads/NativeV2ScrollableContainer$TYPE;", "GetGetTypeHandler")]
            get
            {
                if (id_getType == IntPtr.Zero)
                    id_getType = JNIEnv.GetMethodID(class_ref, "getType", "()Lcom/jalralia/ads/NativeV2ScrollableContainer$TYPE;");
                // The local reference returned by getType is handed to the wrapper, which takes
                // ownership of it.
                return Java.Lang.Object.GetObject<NativeV2ScrollableContainer.TYPE>(JNIEnv.CallObjectMethod(Handle, id_getType), JniHandleOwnership.TransferLocalRef);
            }
        }

        [global::Android.Runtime.Register("com/jalralia/ads/NativeV2ScrollableContainer$TYPE", DoNotGenerateAcw = true)]
        public sealed partial class TYPE : global::Java.Lang.Enum
        {
            /// <summary>
            /// Field and method IDs for the enum's static members, filled lazily like the
            /// container's IDs.
            /// </summary>
            static IntPtr TYPE_FREE_jfieldId;
            static IntPtr TYPE_PAGED_jfieldId;
            static IntPtr id_valueOf_Ljava_lang_String_;
            static IntPtr id_values;

            [Register("TYPE_FREE")]
            public static NativeV2ScrollableContainer.TYPE TypeFree
            {
                get
                {
                    if (TYPE_FREE_jfieldId == IntPtr.Zero)
                        TYPE_FREE_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "TYPE_FREE", "Lcom/jalralia/ads/NativeV2ScrollableContainer$TYPE;");
                    // The static field is read from Java on every access, so each read yields a
                    // fresh local reference for GetObject to own.
                    IntPtr __ret = JNIEnv.GetStaticObjectField(class_ref, TYPE_FREE_jfieldId);
                    return Java.Lang.Object.GetObject<NativeV2ScrollableContainer.TYPE>(__ret, JniHandleOwnership.TransferLocalRef);
                }
            }
            [Register("TYPE_PAGED")]
            public static NativeV2ScrollableContainer.TYPE TypePaged
            {
                get
                {
                    if (TYPE_PAGED_jfieldId == IntPtr.Zero)
                        TYPE_PAGED_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "TYPE_PAGED", "Lcom/jalralia/ads/NativeV2ScrollableContainer$TYPE;");
                    IntPtr __ret = JNIEnv.GetStaticObjectField(class_ref, TYPE_PAGED_jfieldId);
                    return Java.Lang.Object.GetObject<NativeV2ScrollableContainer.TYPE>(__ret, JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// Converts a constant name to the matching enum value through Java's valueOf, which
            /// throws when no constant has that name.
            /// </summary>
            [Register("valueOf", "(Ljava/lang/String;)Lcom/jalralia/ads/NativeV2ScrollableContainer$TYPE;", "")]
            public static unsafe NativeV2ScrollableContainer.TYPE ValueOf(string p0)
            {
                if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
                    id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID(class_ref, "valueOf", "(Ljava/lang/String;)Lcom/jalralia/ads/NativeV2ScrollableContainer$TYPE;");
                // NewString makes a Java copy of p0 as a local reference that must be freed after
                // the call.
                IntPtr native_p0 = JNIEnv.NewString(p0);
                try
                {
                    // The one-argument buffer is stack-allocated, so no heap allocation is made
                    // per call.
                    JValue* __args = stackalloc JValue[1];
                    __args[0] = new JValue(native_p0);
                    NativeV2ScrollableContainer.TYPE __ret = Java.Lang.Object.GetObject<NativeV2ScrollableContainer.TYPE>(JNIEnv.CallStaticObjectMethod(class_ref, id_valueOf_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
                finally
                {
                    // Freed in finally so the string reference is released even when valueOf
                    // throws.
                    JNIEnv.DeleteLocalRef(native_p0);
                }
            }

            [Register("values", "()[Lcom/jalralia/ads/NativeV2ScrollableContainer$TYPE;", "")]
            public static NativeV2ScrollableContainer.TYPE[] Values()
            {
                if (id_values == IntPtr.Zero)
                    id_values = JNIEnv.GetStaticMethodID(class_ref, "values", "()[Lcom/jalralia/ads/NativeV2ScrollableContainer$TYPE;");
                // The Java array is converted to a managed TYPE array, keeping Java's declaration
                // order, and the array's local reference is released by GetArray.
                return (NativeV2ScrollableContainer.TYPE[])JNIEnv.GetArray(JNIEnv.CallStaticObjectMethod(class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof(NativeV2ScrollableContainer.TYPE));
            }
        }
    }
}
