/*
 * Wraps a Java ad-event object so managed code can create it, read its timestamp, turn it into a
 * map, and read or write its playhead and volume fields, all through JNI calls. The class
 * reference and each member ID are looked up on first use and kept in static fields shared by all
 * instances; zero means the ID has not been looked up yet. Constructors create the Java object and
 * bind its handle to this managed wrapper. Virtual members make a virtual or a non-virtual Java
 * call depending on whether the instance is a managed subclass. The static handler methods let
 * Java call back into managed overrides.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Lang;

namespace Com.Moat.Analytics.Mobile.Inm
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatAdEvent']"
    [global::Android.Runtime.Register("com/moat/analytics/mobile/inm/MoatAdEvent", DoNotGenerateAcw=true)]
    public class MoatAdEvent : global::Java.Lang.Object
    {       
        /// <summary>
        /// Holds the Java class reference after class_ref first resolves it, and stays zero until
        /// then.
        /// </summary>
        internal static IntPtr java_class_handle;
        /// <summary>
        /// Every member lookup below goes through this property, and later reads reuse the handle
        /// stored in java_class_handle.
        /// </summary>
        internal static IntPtr class_ref
        {
            get { return JNIEnv.FindClass("com/moat/analytics/mobile/inm/MoatAdEvent", ref java_class_handle); }
        }
        
        /// <summary>
        /// ThresholdClass and ThresholdType mark the boundary between this type and a managed
        /// subclass. Members compare GetType() with ThresholdType to choose between a virtual and a
        /// non-virtual Java call.
        /// </summary>
        protected override IntPtr ThresholdClass => class_ref; 
    
        protected override global::System.Type ThresholdType => typeof (MoatAdEvent);     

        /// <summary>
        /// Wraps a Java reference that already exists instead of creating a new Java object;
        /// transfer says whether this wrapper takes over that reference.
        /// </summary>
        protected MoatAdEvent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

        
        /// <summary>
        /// Cached JNI ID of the one-argument Java constructor; it stays zero until an exact
        /// MoatAdEvent is first constructed.
        /// </summary>
        static IntPtr id_ctor_Lcom_moat_analytics_mobile_inm_MoatAdEventType_;
        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatAdEvent']/constructor[@name='MoatAdEvent' and count(parameter)=1 and parameter[1][@type='com.moat.analytics.mobile.inm.MoatAdEventType']]"
        [Register (".ctor", "(Lcom/moat/analytics/mobile/inm/MoatAdEventType;)V", "")]
        public unsafe MoatAdEvent (global::Com.Moat.Analytics.Mobile.Inm.MoatAdEventType p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // The base call passes a zero handle, so a handle here means the wrapper is already
            // bound to a Java object, and creating a second Java object must be skipped.
            if (Handle != IntPtr.Zero)
                return;

            // The argument block lives on the stack only for this constructor call.
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            // For a managed subclass, the Java object is created from GetType() and the signature
            // string, so the Java type matches the subclass and not the base class; this path
            // skips the cached constructor ID.
            if (GetType () != typeof (MoatAdEvent)) {
                SetHandle (
                        global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Lcom/moat/analytics/mobile/inm/MoatAdEventType;)V", __args),
                        JniHandleOwnership.TransferLocalRef);
                // StartCreateInstance only allocates, and FinishCreateInstance runs the Java
                // constructor with the same arguments. The handle is set between the two steps, so
                // the object is already bound to this wrapper when its constructor runs.
                global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Lcom/moat/analytics/mobile/inm/MoatAdEventType;)V", __args);
                return;
            }

            // The constructor ID is looked up once and reused by later exact-type constructions.
            if (id_ctor_Lcom_moat_analytics_mobile_inm_MoatAdEventType_ == IntPtr.Zero)
                id_ctor_Lcom_moat_analytics_mobile_inm_MoatAdEventType_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/moat/analytics/mobile/inm/MoatAdEventType;)V");
            // TransferLocalRef gives the wrapper ownership of the local reference that
            // StartCreateInstance returns, so it is not deleted here.
            SetHandle (
                    global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_moat_analytics_mobile_inm_MoatAdEventType_, __args),
                    JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_moat_analytics_mobile_inm_MoatAdEventType_, __args);
        }

        /// <summary>
        /// Same scheme as the one-argument constructor, with its own cached ID because the JNI
        /// signature adds a java.lang.Integer.
        /// </summary>
        static IntPtr id_ctor_Lcom_moat_analytics_mobile_inm_MoatAdEventType_Ljava_lang_Integer_;
        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatAdEvent']/constructor[@name='MoatAdEvent' and count(parameter)=2 and parameter[1][@type='com.moat.analytics.mobile.inm.MoatAdEventType'] and parameter[2][@type='java.lang.Integer']]"
        [Register (".ctor", "(Lcom/moat/analytics/mobile/inm/MoatAdEventType;Ljava/lang/Integer;)V", "")]
        public unsafe MoatAdEvent (global::Com.Moat.Analytics.Mobile.Inm.MoatAdEventType p0, Java.Lang.Integer p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Skip creation if the wrapper is already bound to a Java object.
            if (Handle != IntPtr.Zero)
                return;

            JValue* __args = stackalloc JValue [2];
            // The slot order must follow the signature: event type first, then the Integer.
            __args [0] = new JValue (p0);
            __args [1] = new JValue (p1);
            // A subclass builds its matching Java type from the signature string; the exact type
            // uses the cached ID below.
            if (GetType () != typeof (MoatAdEvent)) {
                SetHandle (
                        global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Lcom/moat/analytics/mobile/inm/MoatAdEventType;Ljava/lang/Integer;)V", __args),
                        JniHandleOwnership.TransferLocalRef);
                global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Lcom/moat/analytics/mobile/inm/MoatAdEventType;Ljava/lang/Integer;)V", __args);
                return;
            }

            if (id_ctor_Lcom_moat_analytics_mobile_inm_MoatAdEventType_Ljava_lang_Integer_ == IntPtr.Zero)
                id_ctor_Lcom_moat_analytics_mobile_inm_MoatAdEventType_Ljava_lang_Integer_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/moat/analytics/mobile/inm/MoatAdEventType;Ljava/lang/Integer;)V");
            SetHandle (
                    global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_moat_analytics_mobile_inm_MoatAdEventType_Ljava_lang_Integer_, __args),
                    JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_moat_analytics_mobile_inm_MoatAdEventType_Ljava_lang_Integer_, __args);
        }

        /// <summary>
        /// Cached ID for the three-argument constructor, whose third parameter is a
        /// java.lang.Double.
        /// </summary>
        static IntPtr id_ctor_Lcom_moat_analytics_mobile_inm_MoatAdEventType_Ljava_lang_Integer_Ljava_lang_Double_;
        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatAdEvent']/constructor[@name='MoatAdEvent' and count(parameter)=3 and parameter[1][@type='com.moat.analytics.mobile.inm.MoatAdEventType'] and parameter[2][@type='java.lang.Integer'] and parameter[3][@type='java.lang.Double']]"
        [Register (".ctor", "(Lcom/moat/analytics/mobile/inm/MoatAdEventType;Ljava/lang/Integer;Ljava/lang/Double;)V", "")]
        public unsafe MoatAdEvent (global::Com.Moat.Analytics.Mobile.Inm.MoatAdEventType p0, Java.Lang.Integer p1, Java.Lang.Double p2) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
                return;

            JValue* __args = stackalloc JValue [3];
            // The three slots must follow the signature string in order: type, Integer, Double.
            __args [0] = new JValue (p0);
            __args [1] = new JValue (p1);
            __args [2] = new JValue (p2);
            if (GetType () != typeof (MoatAdEvent)) {
                SetHandle (
                        global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Lcom/moat/analytics/mobile/inm/MoatAdEventType;Ljava/lang/Integer;Ljava/lang/Double;)V", __args),
                        JniHandleOwnership.TransferLocalRef);
                global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Lcom/moat/analytics/mobile/inm/MoatAdEventType;Ljava/lang/Integer;Ljava/lang/Double;)V", __args);
                return;
            }

            if (id_ctor_Lcom_moat_analytics_mobile_inm_MoatAdEventType_Ljava_lang_Integer_Ljava_lang_Double_ == IntPtr.Zero)
                id_ctor_Lcom_moat_analytics_mobile_inm_MoatAdEventType_Ljava_lang_Integer_Ljava_lang_Double_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/moat/analytics/mobile/inm/MoatAdEventType;Ljava/lang/Integer;Ljava/lang/Double;)V");
            SetHandle (
                    global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_moat_analytics_mobile_inm_MoatAdEventType_Ljava_lang_Integer_Ljava_lang_Double_, __args),
                    JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_moat_analytics_mobile_inm_MoatAdEventType_Ljava_lang_Integer_Ljava_lang_Double_, __args);
        }


        /// <summary>
        /// Cached ID of getTimeStamp, used only on the exact-type path.
        /// </summary>
        static IntPtr id_getTimeStamp;
        public virtual long TimeStamp {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatAdEvent']/method[@name='getTimeStamp' and count(parameter)=0]"
            [Register ("getTimeStamp", "()J", "GetGetTimeStampHandler")]
            get {
                if (id_getTimeStamp == IntPtr.Zero)
                    id_getTimeStamp = JNIEnv.GetMethodID (class_ref, "getTimeStamp", "()J");
                // An exact MoatAdEvent can use a virtual call. For a managed subclass, a virtual
                // call would reach its override through n_GetTimeStamp again, so the Java base
                // method is called non-virtually, and its ID is looked up on every such call.
                if (GetType () == ThresholdType)
                    return JNIEnv.CallLongMethod (Handle, id_getTimeStamp);
                else
                    return JNIEnv.CallNonvirtualLongMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getTimeStamp", "()J"));
            }
        }

        static Delegate cb_getTimeStamp;
        /// <summary>
        /// The Register attribute names this method as the handler for getTimeStamp. The delegate
        /// that routes Java calls to n_GetTimeStamp is made once, and kept in a static field so it
        /// stays reachable.
        /// </summary>
        static Delegate GetGetTimeStampHandler ()
        {
            if (cb_getTimeStamp == null)
                cb_getTimeStamp = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetTimeStamp);
            return cb_getTimeStamp;
        }

        /// <summary>
        /// Entry point from Java. It finds the managed wrapper for the Java object without taking
        /// over the reference, then reads the virtual property so a subclass override supplies the
        /// value.
        /// </summary>
        static long n_GetTimeStamp (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Moat.Analytics.Mobile.Inm.MoatAdEvent __this = global::Java.Lang.Object.GetObject<global::Com.Moat.Analytics.Mobile.Inm.MoatAdEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.TimeStamp;
        }

        static IntPtr id_toMap;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatAdEvent']/method[@name='toMap' and count(parameter)=0]"
        [Register ("toMap", "()Ljava/util/Map;", "GetToMapHandler")]
        public virtual global::System.Collections.Generic.IDictionary<string, Java.Lang.Object> ToMap ()
        {
            // Look up toMap once for the exact-type path.
            if (id_toMap == IntPtr.Zero)
                id_toMap = JNIEnv.GetMethodID (class_ref, "toMap", "()Ljava/util/Map;");
            // The returned java.util.Map is wrapped in a JavaDictionary that takes over the local
            // reference. The else branch calls the Java base method non-virtually, for the same
            // reason as TimeStamp.
            if (GetType () == ThresholdType)
                return global::Android.Runtime.JavaDictionary<string, Java.Lang.Object>.FromJniHandle (JNIEnv.CallObjectMethod (Handle, id_toMap), JniHandleOwnership.TransferLocalRef);
            else
                return global::Android.Runtime.JavaDictionary<string, Java.Lang.Object>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "toMap", "()Ljava/util/Map;")), JniHandleOwnership.TransferLocalRef);
        }

        static Delegate cb_toMap;
        /// <summary>
        /// Made once and cached, this delegate routes Java toMap calls to n_ToMap when a managed
        /// subclass is registered.
        /// </summary>
        static Delegate GetToMapHandler ()
        {
            if (cb_toMap == null)
                cb_toMap = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_ToMap);
            return cb_toMap;
        }

        /// <summary>
        /// Calls the managed ToMap, which may be a subclass override, and hands the result back to
        /// Java as a new local reference.
        /// </summary>
        static IntPtr n_ToMap (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Moat.Analytics.Mobile.Inm.MoatAdEvent __this = global::Java.Lang.Object.GetObject<global::Com.Moat.Analytics.Mobile.Inm.MoatAdEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (__this.ToMap ());
        }

        /// <summary>
        /// Cached field ID of adPlayhead, shared by the getter and the setter.
        /// </summary>
        static IntPtr id_adPlayhead;
        // Metadata.xml XPath field reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatAdEvent']/field[@name='adPlayhead']"
        [Register ("adPlayhead")]
        public global::Java.Lang.Integer AdPlayhead {
            get {
                if (id_adPlayhead == IntPtr.Zero)
                    id_adPlayhead = JNIEnv.GetFieldID (class_ref, "adPlayhead", "Ljava/lang/Integer;");
                // Reads the Java field on every access, and the returned wrapper takes over the
                // new local reference; a Java null gives null.
                return global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (JNIEnv.GetObjectField (Handle, id_adPlayhead), JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (id_adPlayhead == IntPtr.Zero)
                    id_adPlayhead = JNIEnv.GetFieldID (class_ref, "adPlayhead", "Ljava/lang/Integer;");
                // The setter makes its own local reference for the value and deletes it in
                // finally, so a failing SetField does not leak entries in the limited
                // local-reference table.
                IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
                try {
                    JNIEnv.SetField (Handle, id_adPlayhead, local_value);
                } finally {
                    JNIEnv.DeleteLocalRef (local_value);
                }
            }
        }

        /// <summary>
        /// Cached field ID of adVolume; same scheme as adPlayhead, with a java.lang.Double field.
        /// </summary>
        static IntPtr id_adVolume;
        // Metadata.xml XPath field reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatAdEvent']/field[@name='adVolume']"
        [Register ("adVolume")]
        public global::Java.Lang.Double AdVolume {
            get {
                if (id_adVolume == IntPtr.Zero)
                    id_adVolume = JNIEnv.GetFieldID (class_ref, "adVolume", "Ljava/lang/Double;");
                // Each read goes to the Java field, so a change made on the Java side is seen at
                // once.
                return global::Java.Lang.Object.GetObject<global::Java.Lang.Double> (JNIEnv.GetObjectField (Handle, id_adVolume), JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (id_adVolume == IntPtr.Zero)
                    id_adVolume = JNIEnv.GetFieldID (class_ref, "adVolume", "Ljava/lang/Double;");
                // The local reference is released in finally whether or not SetField succeeds.
                IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
                try {
                    JNIEnv.SetField (Handle, id_adVolume, local_value);
                } finally {
                    JNIEnv.DeleteLocalRef (local_value);
                }
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatAdEvent']/field[@name='EVENT_AD_VOLUME']"
        [Register ("EVENT_AD_VOLUME")]
        public const string EventAdVolume = (string) "adVolume";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatAdEvent']/field[@name='EVENT_PLAY_HEAD']"
        [Register ("EVENT_PLAY_HEAD")]
        public const string EventPlayHead = (string) "playhead";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatAdEvent']/field[@name='EVENT_TS']"
        [Register ("EVENT_TS")]
        public const string EventTs = (string) "aTimeStamp";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatAdEvent']/field[@name='EVENT_TYPE']"
        [Register ("EVENT_TYPE")]
        public const string EventType = (string) "type";

        /// <summary>
        /// TimeUnavailable reads the Java static field on every access. It has no setter, so
        /// managed code cannot change the value; only its field ID is cached.
        /// </summary>
        static IntPtr id_TIME_UNAVAILABLE;
        // Metadata.xml XPath field reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatAdEvent']/field[@name='TIME_UNAVAILABLE']"
        [Register ("TIME_UNAVAILABLE")]
        public static global::Java.Lang.Integer TimeUnavailable {
            get {
                if (id_TIME_UNAVAILABLE == IntPtr.Zero)
                    id_TIME_UNAVAILABLE = JNIEnv.GetStaticFieldID (class_ref, "TIME_UNAVAILABLE", "Ljava/lang/Integer;");
                // A static field is read through the class reference, not through an instance
                // handle.
                return global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (JNIEnv.GetStaticObjectField (class_ref, id_TIME_UNAVAILABLE), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Cached static field ID for VolumeUnavailable, resolved on first read.
        /// </summary>
        static IntPtr id_VOLUME_UNAVAILABLE;
        // Metadata.xml XPath field reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatAdEvent']/field[@name='VOLUME_UNAVAILABLE']"
        [Register ("VOLUME_UNAVAILABLE")]
        public static global::Java.Lang.Double VolumeUnavailable {
            get {
                if (id_VOLUME_UNAVAILABLE == IntPtr.Zero)
                    id_VOLUME_UNAVAILABLE = JNIEnv.GetStaticFieldID (class_ref, "VOLUME_UNAVAILABLE", "Ljava/lang/Double;");
                // Wraps the Double held in the Java static field, taking over the local reference.
                return global::Java.Lang.Object.GetObject<global::Java.Lang.Double> (JNIEnv.GetStaticObjectField (class_ref, id_VOLUME_UNAVAILABLE), JniHandleOwnership.TransferLocalRef);
            }
        }

    }
}
