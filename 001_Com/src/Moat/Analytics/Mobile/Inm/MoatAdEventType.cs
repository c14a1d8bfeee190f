/*
 * Exposes a Java enum of ad event kinds to managed code. Each constant is a static property that
 * reads the Java static field, and FromString, ValueOf and Values call the Java static methods of
 * the same names. The class handle and each field or method ID are resolved on first use and
 * cached in static fields, with zero marking an ID that is not resolved yet. Instances come from
 * Java references returned by these calls, because the only constructor is internal and takes an
 * existing handle.
 */
using System;
using Android.Runtime;
using Java.Lang;

namespace Com.Moat.Analytics.Mobile.Inm {
    // Metadata.xml XPath class reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatAdEventType']"
    [global::Android.Runtime.Register("com/moat/analytics/mobile/inm/MoatAdEventType", DoNotGenerateAcw=true)]
    public sealed class MoatAdEventType : global::Java.Lang.Enum {
        
        /// <summary>
        /// Zero until class_ref first resolves the Java enum class; every static member here
        /// depends on it.
        /// </summary>
        internal static IntPtr java_class_handle;
        /// <summary>
        /// Looked up once, then reused by every field and method access below.
        /// </summary>
        internal static IntPtr class_ref {
            get {
                return JNIEnv.FindClass ("com/moat/analytics/mobile/inm/MoatAdEventType", ref java_class_handle);
            }
        }
        
        
        /// <summary>
        /// The class is sealed, so GetType() always equals ThresholdType, and no member here needs
        /// a non-virtual Java call.
        /// </summary>
        protected override IntPtr ThresholdClass => class_ref; 
        protected override global::System.Type ThresholdType => typeof (MoatAdEventType);     

        /// <summary>
        /// Internal and taking an existing handle: wrappers are built from Java references, not by
        /// creating new Java enum constants.
        /// </summary>
        internal MoatAdEventType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }
        /// <summary>
        /// Cached static method ID of fromString, zero until FromString is first called.
        /// </summary>
        static IntPtr id_fromString_Ljava_lang_String_;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatAdEventType']/method[@name='fromString' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("fromString", "(Ljava/lang/String;)Lcom/moat/analytics/mobile/inm/MoatAdEventType;", "")]
        public static unsafe MoatAdEventType FromString (string p0) {
            if (id_fromString_Ljava_lang_String_ == IntPtr.Zero)
                id_fromString_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "fromString", "(Ljava/lang/String;)Lcom/moat/analytics/mobile/inm/MoatAdEventType;");
            // The managed string is copied into a new Java string whose local reference must be
            // released; the finally block releases it even if the call throws.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (native_p0);
                // The result's local reference passes to the wrapper through TransferLocalRef; a
                // null Java result gives null.
                var __rm = JNIEnv.CallStaticObjectMethod (class_ref, id_fromString_Ljava_lang_String_, __args);
                return global::Java.Lang.Object.GetObject<global::Com.Moat.Analytics.Mobile.Inm.MoatAdEventType> (__rm, JniHandleOwnership.TransferLocalRef);
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Cached static method ID of the enum's valueOf.
        /// </summary>
        static IntPtr id_valueOf_Ljava_lang_String_;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatAdEventType']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("valueOf", "(Ljava/lang/String;)Lcom/moat/analytics/mobile/inm/MoatAdEventType;", "")]
        public static unsafe MoatAdEventType ValueOf (string p0) {
            // Java's enum valueOf matches the constant name exactly and throws for an unknown or
            // null name. How fromString matches is decided in the Java class.
            if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
                id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/moat/analytics/mobile/inm/MoatAdEventType;");
            // Same lifetime rule as FromString: this Java string is deleted in finally.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (native_p0);
                // The result is a Java enum constant, wrapped while taking over its local
                // reference.
                var __rm = JNIEnv.CallStaticObjectMethod (class_ref, id_valueOf_Ljava_lang_String_, __args);
                return global::Java.Lang.Object.GetObject<global::Com.Moat.Analytics.Mobile.Inm.MoatAdEventType> (__rm, JniHandleOwnership.TransferLocalRef);
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Cached static method ID of values().
        /// </summary>
        static IntPtr id_values;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatAdEventType']/method[@name='values' and count(parameter)=0]"
        [Register ("values", "()[Lcom/moat/analytics/mobile/inm/MoatAdEventType;", "")]
        public static MoatAdEventType[] Values ()
        {
            if (id_values == IntPtr.Zero)
                id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/moat/analytics/mobile/inm/MoatAdEventType;");
            // Java's values() returns a new array on each call. GetArray turns it into a managed
            // array of wrappers and takes over the array's local reference.
            return (MoatAdEventType[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (MoatAdEventType));
        }

        /// <summary>
        /// Field ID for AD_EVT_COMPLETE, zero until AdEvtComplete is first read.
        /// </summary>
        static IntPtr id_AD_EVT_COMPLETE;
        // Metadata.xml XPath field reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatAdEventType']/field[@name='AD_EVT_COMPLETE']"
        [Register ("AD_EVT_COMPLETE")]
        public static global::Com.Moat.Analytics.Mobile.Inm.MoatAdEventType AdEvtComplete {
            get {
                if (id_AD_EVT_COMPLETE == IntPtr.Zero)
                    id_AD_EVT_COMPLETE = JNIEnv.GetStaticFieldID (class_ref, "AD_EVT_COMPLETE", "Lcom/moat/analytics/mobile/inm/MoatAdEventType;");
                // Each read fetches the static field again and wraps the returned local reference.
                // A Java enum constant is a single object, so every read refers to the same Java
                // instance.
                return global::Java.Lang.Object.GetObject<global::Com.Moat.Analytics.Mobile.Inm.MoatAdEventType> (JNIEnv.GetStaticObjectField (class_ref, id_AD_EVT_COMPLETE), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Field ID for AD_EVT_ENTER_FULLSCREEN, resolved lazily like the others.
        /// </summary>
        static IntPtr id_AD_EVT_ENTER_FULLSCREEN;
        // Metadata.xml XPath field reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatAdEventType']/field[@name='AD_EVT_ENTER_FULLSCREEN']"
        [Register ("AD_EVT_ENTER_FULLSCREEN")]
        public static global::Com.Moat.Analytics.Mobile.Inm.MoatAdEventType AdEvtEnterFullscreen {
            get {
                if (id_AD_EVT_ENTER_FULLSCREEN == IntPtr.Zero)
                    id_AD_EVT_ENTER_FULLSCREEN = JNIEnv.GetStaticFieldID (class_ref, "AD_EVT_ENTER_FULLSCREEN", "Lcom/moat/analytics/mobile/inm/MoatAdEventType;");
                // No setter: Java enum constants are final static fields.
                return global::Java.Lang.Object.GetObject<global::Com.Moat.Analytics.Mobile.Inm.MoatAdEventType> (JNIEnv.GetStaticObjectField (class_ref, id_AD_EVT_ENTER_FULLSCREEN), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Field ID for AD_EVT_EXIT_FULLSCREEN, resolved on first read.
        /// </summary>
        static IntPtr id_AD_EVT_EXIT_FULLSCREEN;
        // Metadata.xml XPath field reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatAdEventType']/field[@name='AD_EVT_EXIT_FULLSCREEN']"
        [Register ("AD_EVT_EXIT_FULLSCREEN")]
        public static global::Com.Moat.Analytics.Mobile.Inm.MoatAdEventType AdEvtExitFullscreen {
            get {
                if (id_AD_EVT_EXIT_FULLSCREEN == IntPtr.Zero)
                    id_AD_EVT_EXIT_FULLSCREEN = JNIEnv.GetStaticFieldID (class_ref, "AD_EVT_EXIT_FULLSCREEN", "Lcom/moat/analytics/mobile/inm/MoatAdEventType;");
                // Reads through the class reference; no instance handle is involved.
                return global::Java.Lang.Object.GetObject<global::Com.Moat.Analytics.Mobile.Inm.MoatAdEventType> (JNIEnv.GetStaticObjectField (class_ref, id_AD_EVT_EXIT_FULLSCREEN), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Field ID for AD_EVT_FIRST_QUARTILE, cached after the first lookup.
        /// </summary>
        static IntPtr id_AD_EVT_FIRST_QUARTILE;
        // Metadata.xml XPath field reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatAdEventType']/field[@name='AD_EVT_FIRST_QUARTILE']"
        [Register ("AD_EVT_FIRST_QUARTILE")]
        public static global::Com.Moat.Analytics.Mobile.Inm.MoatAdEventType AdEvtFirstQuartile {
            get {
                if (id_AD_EVT_FIRST_QUARTILE == IntPtr.Zero)
                    id_AD_EVT_FIRST_QUARTILE = JNIEnv.GetStaticFieldID (class_ref, "AD_EVT_FIRST_QUARTILE", "Lcom/moat/analytics/mobile/inm/MoatAdEventType;");
                // The wrapper takes over the local reference that GetStaticObjectField returns.
                return global::Java.Lang.Object.GetObject<global::Com.Moat.Analytics.Mobile.Inm.MoatAdEventType> (JNIEnv.GetStaticObjectField (class_ref, id_AD_EVT_FIRST_QUARTILE), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Field ID for AD_EVT_MID_POINT; zero marks it as not yet resolved.
        /// </summary>
        static IntPtr id_AD_EVT_MID_POINT;
        // Metadata.xml XPath field reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatAdEventType']/field[@name='AD_EVT_MID_POINT']"
        [Register ("AD_EVT_MID_POINT")]
        public static global::Com.Moat.Analytics.Mobile.Inm.MoatAdEventType AdEvtMidPoint {
            get {
                if (id_AD_EVT_MID_POINT == IntPtr.Zero)
                    id_AD_EVT_MID_POINT = JNIEnv.GetStaticFieldID (class_ref, "AD_EVT_MID_POINT", "Lcom/moat/analytics/mobile/inm/MoatAdEventType;");
                // Same read-and-wrap step as the other constants.
                return global::Java.Lang.Object.GetObject<global::Com.Moat.Analytics.Mobile.Inm.MoatAdEventType> (JNIEnv.GetStaticObjectField (class_ref, id_AD_EVT_MID_POINT), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Field ID for AD_EVT_PAUSED, looked up once.
        /// </summary>
        static IntPtr id_AD_EVT_PAUSED;
        // Metadata.xml XPath field reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatAdEventType']/field[@name='AD_EVT_PAUSED']"
        [Register ("AD_EVT_PAUSED")]
        public static global::Com.Moat.Analytics.Mobile.Inm.MoatAdEventType AdEvtPaused {
            get {
                if (id_AD_EVT_PAUSED == IntPtr.Zero)
                    id_AD_EVT_PAUSED = JNIEnv.GetStaticFieldID (class_ref, "AD_EVT_PAUSED", "Lcom/moat/analytics/mobile/inm/MoatAdEventType;");
                // Every access costs a JNI field read, because only the ID is cached, not the
                // wrapper.
                return global::Java.Lang.Object.GetObject<global::Com.Moat.Analytics.Mobile.Inm.MoatAdEventType> (JNIEnv.GetStaticObjectField (class_ref, id_AD_EVT_PAUSED), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Field ID for AD_EVT_PLAYING, resolved on first use.
        /// </summary>
        static IntPtr id_AD_EVT_PLAYING;
        // Metadata.xml XPath field reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatAdEventType']/field[@name='AD_EVT_PLAYING']"
        [Register ("AD_EVT_PLAYING")]
        public static global::Com.Moat.Analytics.Mobile.Inm.MoatAdEventType AdEvtPlaying {
            get {
                if (id_AD_EVT_PLAYING == IntPtr.Zero)
                    id_AD_EVT_PLAYING = JNIEnv.GetStaticFieldID (class_ref, "AD_EVT_PLAYING", "Lcom/moat/analytics/mobile/inm/MoatAdEventType;");
                // Wraps the Java constant held in AD_EVT_PLAYING.
                return global::Java.Lang.Object.GetObject<global::Com.Moat.Analytics.Mobile.Inm.MoatAdEventType> (JNIEnv.GetStaticObjectField (class_ref, id_AD_EVT_PLAYING), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Field ID for AD_EVT_SKIPPED, cached in this static field.
        /// </summary>
        static IntPtr id_AD_EVT_SKIPPED;
        // Metadata.xml XPath field reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatAdEventType']/field[@name='AD_EVT_SKIPPED']"
        [Register ("AD_EVT_SKIPPED")]
        public static global::Com.Moat.Analytics.Mobile.Inm.MoatAdEventType AdEvtSkipped {
            get {
                if (id_AD_EVT_SKIPPED == IntPtr.Zero)
                    id_AD_EVT_SKIPPED = JNIEnv.GetStaticFieldID (class_ref, "AD_EVT_SKIPPED", "Lcom/moat/analytics/mobile/inm/MoatAdEventType;");
                // The field's JNI type string must match the enum class, or GetStaticFieldID fails
                // to resolve it.
                return global::Java.Lang.Object.GetObject<global::Com.Moat.Analytics.Mobile.Inm.MoatAdEventType> (JNIEnv.GetStaticObjectField (class_ref, id_AD_EVT_SKIPPED), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Field ID for AD_EVT_START, zero until AdEvtStart is first read.
        /// </summary>
        static IntPtr id_AD_EVT_START;
        // Metadata.xml XPath field reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatAdEventType']/field[@name='AD_EVT_START']"
        [Register ("AD_EVT_START")]
        public static global::Com.Moat.Analytics.Mobile.Inm.MoatAdEventType AdEvtStart {
            get {
                if (id_AD_EVT_START == IntPtr.Zero)
                    id_AD_EVT_START = JNIEnv.GetStaticFieldID (class_ref, "AD_EVT_START", "Lcom/moat/analytics/mobile/inm/MoatAdEventType;");
                // Returns a wrapper around the Java constant and takes over the local reference.
                return global::Java.Lang.Object.GetObject<global::Com.Moat.Analytics.Mobile.Inm.MoatAdEventType> (JNIEnv.GetStaticObjectField (class_ref, id_AD_EVT_START), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Field ID for AD_EVT_STOPPED, resolved lazily.
        /// </summary>
        static IntPtr id_AD_EVT_STOPPED;
        // Metadata.xml XPath field reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatAdEventType']/field[@name='AD_EVT_STOPPED']"
        [Register ("AD_EVT_STOPPED")]
        public static global::Com.Moat.Analytics.Mobile.Inm.MoatAdEventType AdEvtStopped {
            get {
                if (id_AD_EVT_STOPPED == IntPtr.Zero)
                    id_AD_EVT_STOPPED = JNIEnv.GetStaticFieldID (class_ref, "AD_EVT_STOPPED", "Lcom/moat/analytics/mobile/inm/MoatAdEventType;");
                // Reads the static field and wraps the result, like the other constants.
                return global::Java.Lang.Object.GetObject<global::Com.Moat.Analytics.Mobile.Inm.MoatAdEventType> (JNIEnv.GetStaticObjectField (class_ref, id_AD_EVT_STOPPED), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Field ID for AD_EVT_THIRD_QUARTILE, cached after the first lookup.
        /// </summary>
        static IntPtr id_AD_EVT_THIRD_QUARTILE;
        // Metadata.xml XPath field reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatAdEventType']/field[@name='AD_EVT_THIRD_QUARTILE']"
        [Register ("AD_EVT_THIRD_QUARTILE")]
        public static global::Com.Moat.Analytics.Mobile.Inm.MoatAdEventType AdEvtThirdQuartile {
            get {
                if (id_AD_EVT_THIRD_QUARTILE == IntPtr.Zero)
                    id_AD_EVT_THIRD_QUARTILE = JNIEnv.GetStaticFieldID (class_ref, "AD_EVT_THIRD_QUARTILE", "Lcom/moat/analytics/mobile/inm/MoatAdEventType;");
                // Same read-and-wrap step; no setter is exposed.
                return global::Java.Lang.Object.GetObject<global::Com.Moat.Analytics.Mobile.Inm.MoatAdEventType> (JNIEnv.GetStaticObjectField (class_ref, id_AD_EVT_THIRD_QUARTILE), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Field ID for AD_EVT_VOLUME_CHANGE, resolved on first read.
        /// </summary>
        static IntPtr id_AD_EVT_VOLUME_CHANGE;
        // Metadata.xml XPath field reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatAdEventType']/field[@name='AD_EVT_VOLUME_CHANGE']"
        [Register ("AD_EVT_VOLUME_CHANGE")]
        public static global::Com.Moat.Analytics.Mobile.Inm.MoatAdEventType AdEvtVolumeChange {
            get {
                if (id_AD_EVT_VOLUME_CHANGE == IntPtr.Zero)
                    id_AD_EVT_VOLUME_CHANGE = JNIEnv.GetStaticFieldID (class_ref, "AD_EVT_VOLUME_CHANGE", "Lcom/moat/analytics/mobile/inm/MoatAdEventType;");
                // Last constant; it is read the same way, through the class reference, with the
                // wrapper taking over the local reference.
                return global::Java.Lang.Object.GetObject<global::Com.Moat.Analytics.Mobile.Inm.MoatAdEventType> (JNIEnv.GetStaticObjectField (class_ref, id_AD_EVT_VOLUME_CHANGE), JniHandleOwnership.TransferLocalRef);
            }
        }
    }
}
