/*
 * Exposes the constants of a Java enum to C# through JNI. Each static constant property looks up
 * its Java static field ID on first use, caches it in its own static IntPtr, reads the field and
 * wraps the returned reference as a managed VastErrorCode. Id calls the instance getter getId,
 * while ValueOf and Values call the enum's static methods. Every lookup goes through class_ref,
 * which resolves the Java class once and keeps it in java_class_handle. Instances come only from
 * existing Java references through the internal constructor, so C# code cannot create new enum
 * values.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;

namespace Com.Jalralia.Ads {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.jalralia.ads']/class[@name='VastErrorCode']"
	[global::Android.Runtime.Register ("com/jalralia/ads/VastErrorCode", DoNotGenerateAcw=true)]
	public sealed class VastErrorCode : global::Java.Lang.Enum {


		/// <summary>
		/// Returns a boxed java.lang.Integer rather than an int, so a null from the Java getter
		/// reaches C# as null and callers must check before converting it to a number.
		/// </summary>
		public global::Java.Lang.Integer Id {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.jalralia.ads']/class[@name='VastErrorCode']/method[@name='getId' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getId", "()Ljava/lang/Integer;", "GetGetIdHandler")]
			get {
				// IntPtr.Zero marks an ID that has not been looked up yet. Two threads may both
				// see zero and both do the lookup, but JNI gives the same method ID for the same
				// class, name and signature, so the second write is harmless.
				if (id_getId == IntPtr.Zero)
					id_getId = JNIEnv.GetMethodID (class_ref, "getId", "()Ljava/lang/Integer;");
				// TransferLocalRef hands the local reference returned by CallObjectMethod to the
				// wrapper, which releases it. Without that, each read would hold a JNI local
				// reference until control goes back to Java.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (JNIEnv.CallObjectMethod  (Handle, id_getId), JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.jalralia.ads']/class[@name='VastErrorCode']/field[@name='COMPANION_RESOURCE_NOT_ACCESSIBLE']"
		[Register ("COMPANION_RESOURCE_NOT_ACCESSIBLE")]
		public static global::Com.Jalralia.Ads.VastErrorCode CompanionResourceNotAccessible {
			// Every constant getter below follows the same three steps: resolve and cache the
			// field ID, read the static field, and wrap the result. Only the field name and the
			// cache variable differ.
			get {
				// The field descriptor must match the Java field's type exactly. A wrong name or
				// descriptor is only found at run time, when GetStaticFieldID throws a
				// NoSuchFieldError on the first access.
				if (COMPANION_RESOURCE_NOT_ACCESSIBLE_jfieldId == IntPtr.Zero)
					COMPANION_RESOURCE_NOT_ACCESSIBLE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "COMPANION_RESOURCE_NOT_ACCESSIBLE", "Lcom/jalralia/ads/VastErrorCode;");
				// Only the field ID is cached, not the value, so each get crosses JNI again and
				// returns a new local reference to the same Java constant.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, COMPANION_RESOURCE_NOT_ACCESSIBLE_jfieldId);
				// The local reference from GetStaticObjectField is consumed here, so there is no
				// separate DeleteLocalRef as there is in ValueOf.
				return global::Java.Lang.Object.GetObject<global::Com.Jalralia.Ads.VastErrorCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.jalralia.ads']/class[@name='VastErrorCode']/field[@name='GENERAL_COMPANION_ERROR']"
		[Register ("GENERAL_COMPANION_ERROR")]
		public static global::Com.Jalralia.Ads.VastErrorCode GeneralCompanionError {
			get {
				// The Java field name is a plain string that the compiler does not check. Renaming
				// the Java constant breaks this property only when it is first read.
				if (GENERAL_COMPANION_ERROR_jfieldId == IntPtr.Zero)
					GENERAL_COMPANION_ERROR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "GENERAL_COMPANION_ERROR", "Lcom/jalralia/ads/VastErrorCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, GENERAL_COMPANION_ERROR_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Jalralia.Ads.VastErrorCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.jalralia.ads']/class[@name='VastErrorCode']/field[@name='GENERAL_LINEAR_ERROR']"
		[Register ("GENERAL_LINEAR_ERROR")]
		public static global::Com.Jalralia.Ads.VastErrorCode GeneralLinearError {
			get {
				// Each constant needs its own jfieldId cache. If two properties shared one, the
				// second property would reuse the first ID and return the wrong constant.
				if (GENERAL_LINEAR_ERROR_jfieldId == IntPtr.Zero)
					GENERAL_LINEAR_ERROR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "GENERAL_LINEAR_ERROR", "Lcom/jalralia/ads/VastErrorCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, GENERAL_LINEAR_ERROR_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Jalralia.Ads.VastErrorCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.jalralia.ads']/class[@name='VastErrorCode']/field[@name='GENERAL_WRAPPER_ERROR']"
		[Register ("GENERAL_WRAPPER_ERROR")]
		public static global::Com.Jalralia.Ads.VastErrorCode GeneralWrapperError {
			get {
				if (GENERAL_WRAPPER_ERROR_jfieldId == IntPtr.Zero)
					GENERAL_WRAPPER_ERROR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "GENERAL_WRAPPER_ERROR", "Lcom/jalralia/ads/VastErrorCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, GENERAL_WRAPPER_ERROR_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Jalralia.Ads.VastErrorCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.jalralia.ads']/class[@name='VastErrorCode']/field[@name='LINEAR_MEDIA_FILE_NOT_FOUND']"
		[Register ("LINEAR_MEDIA_FILE_NOT_FOUND")]
		public static global::Com.Jalralia.Ads.VastErrorCode LinearMediaFileNotFound {
			get {
				if (LINEAR_MEDIA_FILE_NOT_FOUND_jfieldId == IntPtr.Zero)
					LINEAR_MEDIA_FILE_NOT_FOUND_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "LINEAR_MEDIA_FILE_NOT_FOUND", "Lcom/jalralia/ads/VastErrorCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, LINEAR_MEDIA_FILE_NOT_FOUND_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Jalralia.Ads.VastErrorCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.jalralia.ads']/class[@name='VastErrorCode']/field[@name='MEDIA_FILE_TIMEOUT']"
		[Register ("MEDIA_FILE_TIMEOUT")]
		public static global::Com.Jalralia.Ads.VastErrorCode MediaFileTimeout {
			get {
				// The cache is written only while it is zero. After the first successful lookup,
				// later reads skip GetStaticFieldID completely.
				if (MEDIA_FILE_TIMEOUT_jfieldId == IntPtr.Zero)
					MEDIA_FILE_TIMEOUT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MEDIA_FILE_TIMEOUT", "Lcom/jalralia/ads/VastErrorCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, MEDIA_FILE_TIMEOUT_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Jalralia.Ads.VastErrorCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.jalralia.ads']/class[@name='VastErrorCode']/field[@name='MEDIA_PLAY_ERROR']"
		[Register ("MEDIA_PLAY_ERROR")]
		public static global::Com.Jalralia.Ads.VastErrorCode MediaPlayError {
			get {
				if (MEDIA_PLAY_ERROR_jfieldId == IntPtr.Zero)
					MEDIA_PLAY_ERROR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MEDIA_PLAY_ERROR", "Lcom/jalralia/ads/VastErrorCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, MEDIA_PLAY_ERROR_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Jalralia.Ads.VastErrorCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.jalralia.ads']/class[@name='VastErrorCode']/field[@name='MISSING_SUPPORTED_TYPE_COMPANION']"
		[Register ("MISSING_SUPPORTED_TYPE_COMPANION")]
		public static global::Com.Jalralia.Ads.VastErrorCode MissingSupportedTypeCompanion {
			get {
				if (MISSING_SUPPORTED_TYPE_COMPANION_jfieldId == IntPtr.Zero)
					MISSING_SUPPORTED_TYPE_COMPANION_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MISSING_SUPPORTED_TYPE_COMPANION", "Lcom/jalralia/ads/VastErrorCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, MISSING_SUPPORTED_TYPE_COMPANION_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Jalralia.Ads.VastErrorCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.jalralia.ads']/class[@name='VastErrorCode']/field[@name='NO_BEST_FIT_COMPANION']"
		[Register ("NO_BEST_FIT_COMPANION")]
		public static global::Com.Jalralia.Ads.VastErrorCode NoBestFitCompanion {
			get {
				if (NO_BEST_FIT_COMPANION_jfieldId == IntPtr.Zero)
					NO_BEST_FIT_COMPANION_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NO_BEST_FIT_COMPANION", "Lcom/jalralia/ads/VastErrorCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, NO_BEST_FIT_COMPANION_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Jalralia.Ads.VastErrorCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.jalralia.ads']/class[@name='VastErrorCode']/field[@name='NO_ERROR']"
		[Register ("NO_ERROR")]
		public static global::Com.Jalralia.Ads.VastErrorCode NoError {
			get {
				// A constant whose name says no error is read the same way as the others. It is
				// still a non-null enum instance, not a null result.
				if (NO_ERROR_jfieldId == IntPtr.Zero)
					NO_ERROR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NO_ERROR", "Lcom/jalralia/ads/VastErrorCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, NO_ERROR_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Jalralia.Ads.VastErrorCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.jalralia.ads']/class[@name='VastErrorCode']/field[@name='NO_SUPPORTED_MEDIA']"
		[Register ("NO_SUPPORTED_MEDIA")]
		public static global::Com.Jalralia.Ads.VastErrorCode NoSupportedMedia {
			get {
				if (NO_SUPPORTED_MEDIA_jfieldId == IntPtr.Zero)
					NO_SUPPORTED_MEDIA_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NO_SUPPORTED_MEDIA", "Lcom/jalralia/ads/VastErrorCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, NO_SUPPORTED_MEDIA_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Jalralia.Ads.VastErrorCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.jalralia.ads']/class[@name='VastErrorCode']/field[@name='SCHEMA_VALIDATION_ERROR']"
		[Register ("SCHEMA_VALIDATION_ERROR")]
		public static global::Com.Jalralia.Ads.VastErrorCode SchemaValidationError {
			get {
				if (SCHEMA_VALIDATION_ERROR_jfieldId == IntPtr.Zero)
					SCHEMA_VALIDATION_ERROR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SCHEMA_VALIDATION_ERROR", "Lcom/jalralia/ads/VastErrorCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SCHEMA_VALIDATION_ERROR_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Jalralia.Ads.VastErrorCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.jalralia.ads']/class[@name='VastErrorCode']/field[@name='UNDEFINED_ERROR']"
		[Register ("UNDEFINED_ERROR")]
		public static global::Com.Jalralia.Ads.VastErrorCode UndefinedError {
			get {
				if (UNDEFINED_ERROR_jfieldId == IntPtr.Zero)
					UNDEFINED_ERROR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "UNDEFINED_ERROR", "Lcom/jalralia/ads/VastErrorCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, UNDEFINED_ERROR_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Jalralia.Ads.VastErrorCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.jalralia.ads']/class[@name='VastErrorCode']/field[@name='UNSUPPORTED_AD_TYPE']"
		[Register ("UNSUPPORTED_AD_TYPE")]
		public static global::Com.Jalralia.Ads.VastErrorCode UnsupportedAdType {
			get {
				if (UNSUPPORTED_AD_TYPE_jfieldId == IntPtr.Zero)
					UNSUPPORTED_AD_TYPE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "UNSUPPORTED_AD_TYPE", "Lcom/jalralia/ads/VastErrorCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, UNSUPPORTED_AD_TYPE_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Jalralia.Ads.VastErrorCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.jalralia.ads']/class[@name='VastErrorCode']/field[@name='VAST_URI_NETWORK_ERROR']"
		[Register ("VAST_URI_NETWORK_ERROR")]
		public static global::Com.Jalralia.Ads.VastErrorCode VastUriNetworkError {
			get {
				if (VAST_URI_NETWORK_ERROR_jfieldId == IntPtr.Zero)
					VAST_URI_NETWORK_ERROR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "VAST_URI_NETWORK_ERROR", "Lcom/jalralia/ads/VastErrorCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, VAST_URI_NETWORK_ERROR_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Jalralia.Ads.VastErrorCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.jalralia.ads']/class[@name='VastErrorCode']/field[@name='WRAPPER_MAX_LIMIT_EXCEEDED']"
		[Register ("WRAPPER_MAX_LIMIT_EXCEEDED")]
		public static global::Com.Jalralia.Ads.VastErrorCode WrapperMaxLimitExceeded {
			get {
				if (WRAPPER_MAX_LIMIT_EXCEEDED_jfieldId == IntPtr.Zero)
					WRAPPER_MAX_LIMIT_EXCEEDED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "WRAPPER_MAX_LIMIT_EXCEEDED", "Lcom/jalralia/ads/VastErrorCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, WRAPPER_MAX_LIMIT_EXCEEDED_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Jalralia.Ads.VastErrorCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.jalralia.ads']/class[@name='VastErrorCode']/field[@name='WRAPPER_NO_AD']"
		[Register ("WRAPPER_NO_AD")]
		public static global::Com.Jalralia.Ads.VastErrorCode WrapperNoAd {
			get {
				if (WRAPPER_NO_AD_jfieldId == IntPtr.Zero)
					WRAPPER_NO_AD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "WRAPPER_NO_AD", "Lcom/jalralia/ads/VastErrorCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, WRAPPER_NO_AD_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Jalralia.Ads.VastErrorCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.jalralia.ads']/class[@name='VastErrorCode']/field[@name='XML_PARSING_ERROR']"
		[Register ("XML_PARSING_ERROR")]
		public static global::Com.Jalralia.Ads.VastErrorCode XmlParsingError {
			get {
				if (XML_PARSING_ERROR_jfieldId == IntPtr.Zero)
					XML_PARSING_ERROR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "XML_PARSING_ERROR", "Lcom/jalralia/ads/VastErrorCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, XML_PARSING_ERROR_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Jalralia.Ads.VastErrorCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalralia.ads']/class[@name='VastErrorCode']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/jalralia/ads/VastErrorCode;", "")]
		public static unsafe global::Com.Jalralia.Ads.VastErrorCode ValueOf (string p0)
		{
			// Resolves the static valueOf(String) method once, using the same
			// zero-means-unresolved cache as the property getters.
			if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
				id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/jalralia/ads/VastErrorCode;");
			// The managed string is copied into a new Java string local reference. The finally
			// block below releases it whether or not the call succeeds.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// A single JValue holds the one argument. Because it is stackalloc'd, it needs no
				// heap allocation and is valid only for the length of this call.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// Java's Enum.valueOf throws IllegalArgumentException when no constant has exactly
				// that name (the match is case-sensitive) and NullPointerException for a null
				// name. That exception comes back to C# as a Java exception rather than as a null
				// result. For example, "NO_ERROR" returns the NoError constant, but "NoError"
				// throws.
				global::Com.Jalralia.Ads.VastErrorCode __ret = global::Java.Lang.Object.GetObject<global::Com.Jalralia.Ads.VastErrorCode> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				// Only the argument string is deleted here. The result's reference was already
				// handed to its wrapper through TransferLocalRef.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalralia.ads']/class[@name='VastErrorCode']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/jalralia/ads/VastErrorCode;", "")]
		public static global::Com.Jalralia.Ads.VastErrorCode[] Values ()
		{
			// The method ID is cached like the others. The array itself is fetched again on each
			// call.
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/jalralia/ads/VastErrorCode;");
			// Java's values() returns a new array in declaration order on each call, and GetArray
			// turns it into a managed array of wrappers. Changing the returned array therefore
			// does not affect later calls.
			return (global::Com.Jalralia.Ads.VastErrorCode[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::Com.Jalralia.Ads.VastErrorCode));
		}
		
		/// <summary>
		/// One cached JNI field ID per enum constant, each zero until its property is first read.
		/// Each one is set once and then only read.
		/// </summary>
		static IntPtr COMPANION_RESOURCE_NOT_ACCESSIBLE_jfieldId;
		static IntPtr GENERAL_COMPANION_ERROR_jfieldId;
		static IntPtr GENERAL_LINEAR_ERROR_jfieldId;
		static IntPtr GENERAL_WRAPPER_ERROR_jfieldId;
		static IntPtr LINEAR_MEDIA_FILE_NOT_FOUND_jfieldId;
		static IntPtr MEDIA_FILE_TIMEOUT_jfieldId;
		static IntPtr MEDIA_PLAY_ERROR_jfieldId;
		static IntPtr MISSING_SUPPORTED_TYPE_COMPANION_jfieldId;
		static IntPtr NO_BEST_FIT_COMPANION_jfieldId;
		static IntPtr NO_ERROR_jfieldId;
		static IntPtr NO_SUPPORTED_MEDIA_jfieldId;
		static IntPtr SCHEMA_VALIDATION_ERROR_jfieldId;
		static IntPtr UNDEFINED_ERROR_jfieldId;
		static IntPtr UNSUPPORTED_AD_TYPE_jfieldId;
		static IntPtr VAST_URI_NETWORK_ERROR_jfieldId;
		static IntPtr WRAPPER_MAX_LIMIT_EXCEEDED_jfieldId;
		static IntPtr WRAPPER_NO_AD_jfieldId;
		static IntPtr XML_PARSING_ERROR_jfieldId;

		/// <summary>
		/// Holds the class reference once it has been found. FindClass fills it in through the ref
		/// parameter on the first call and returns the stored value after that.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Every field and method lookup in this type goes through this property, so the Java class
		/// is searched for only once per process.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/jalralia/ads/VastErrorCode", ref java_class_handle);				
			}
		}
		
		/// <summary>
		/// The base Java.Lang.Object type uses this class, together with ThresholdType, to decide
		/// how calls reach Java.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Because the class is sealed, the runtime type always equals ThresholdType.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (VastErrorCode); }
		}
		
		/// <summary>
		/// Method ID caches for getId, valueOf and values. They follow the same lazy,
		/// zero-until-resolved rule as the field ID caches.
		/// </summary>
		static IntPtr id_getId;
		static IntPtr id_valueOf_Ljava_lang_String_;
		static IntPtr id_values;
		/// <summary>
		/// Wraps a Java reference that already exists. The transfer argument says whether the
		/// wrapper takes ownership of that reference and so releases it later.
		/// </summary>
		internal VastErrorCode (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
