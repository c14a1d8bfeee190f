/*
 * MoatFactoryInvoker is a managed proxy for a Java MoatFactory object, with each override
 * forwarding one call across JNI. Every method follows the same path: it looks up a JNI method ID
 * once and caches it in a static field, packs the arguments into a stack-allocated JValue array,
 * and invokes the Java method on Handle with CallObjectMethod. It then wraps the returned local
 * reference as a managed tracker interface. String arguments are first copied into Java strings,
 * and their local references are released in a finally block. DoNotGenerateAcw=true means no
 * Java-side wrapper class is generated for this type.
 */
using System;
using System.Runtime.CompilerServices;

using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Webkit;

using Java.Interop;

namespace Com.Moat.Analytics.Mobile.Inm {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatFactory']"
	[global::Android.Runtime.Register ("com/moat/analytics/mobile/inm/MoatFactory", DoNotGenerateAcw=true)]
	internal class MoatFactoryInvoker : Com.Moat.Analytics.Mobile.Inm.MoatFactory {

		/// <summary>
		/// Wraps an existing Java object handle; transfer says whether this proxy takes over the
		/// JNI reference or only borrows it.
		/// </summary>
		public MoatFactoryInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{}

		/// <summary>
		/// Reporting the invoker's own type tells the binding runtime that instances are plain
		/// proxies with no managed subclass overrides.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (MoatFactoryInvoker); }
		}

		/// <summary>
		/// Cached JNI method ID, zero until the first call; it is static because method IDs belong
		/// to the Java class and not to one instance.
		/// </summary>
		static IntPtr id_createNativeDisplayTracker_Landroid_view_View_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatFactory']/method[@name='createNativeDisplayTracker' and count(parameter)=2 and parameter[1][@type='android.view.View'] and parameter[2][@type='java.lang.String']]"
		[Register ("createNativeDisplayTracker", "(Landroid/view/View;Ljava/lang/String;)Lcom/moat/analytics/mobile/inm/NativeDisplayTracker;", "GetCreateNativeDisplayTracker_Landroid_view_View_Ljava_lang_String_Handler")]
		public override unsafe INativeDisplayTracker CreateNativeDisplayTracker (Android.Views.View p0, string p1)
		{
			// The lookup runs only while the cache is zero, and the signature string must match
			// the Java method exactly, since it selects the overload by parameter types.
			if (id_createNativeDisplayTracker_Landroid_view_View_Ljava_lang_String_ == IntPtr.Zero)
				id_createNativeDisplayTracker_Landroid_view_View_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "createNativeDisplayTracker", "(Landroid/view/View;Ljava/lang/String;)Lcom/moat/analytics/mobile/inm/NativeDisplayTracker;");
			// The Java string is a new local reference that must be freed. The finally block frees
			// it even if the Java call throws, so repeated calls do not fill the local reference
			// table.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				// Two slots in Java parameter order: slot 0 holds the view's handle and slot 1
				// holds the string's handle.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				// The returned local reference is handed to GetObject with TransferLocalRef, so
				// the wrapper owns and releases it; a null Java result gives a null tracker.
				var __rm = global::Java.Lang.Object.GetObject<global::Com.Moat.Analytics.Mobile.Inm.INativeDisplayTracker> (JNIEnv.CallObjectMethod  (Handle, id_createNativeDisplayTracker_Landroid_view_View_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __rm;
			} finally {
				// Only the argument string's reference is deleted here; the returned tracker's
				// reference now belongs to its wrapper.
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Separate cache for this signature, filled on first use just like the one above.
		/// </summary>
		static IntPtr id_createNativeVideoTracker_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatFactory']/method[@name='createNativeVideoTracker' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("createNativeVideoTracker", "(Ljava/lang/String;)Lcom/moat/analytics/mobile/inm/NativeVideoTracker;", "GetCreateNativeVideoTracker_Ljava_lang_String_Handler")]
		public override unsafe INativeVideoTracker CreateNativeVideoTracker (string p0)
		{
			if (id_createNativeVideoTracker_Ljava_lang_String_ == IntPtr.Zero)
				id_createNativeVideoTracker_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "createNativeVideoTracker", "(Ljava/lang/String;)Lcom/moat/analytics/mobile/inm/NativeVideoTracker;");
			// The single string argument goes through the same convert, call and release path as
			// in CreateNativeDisplayTracker.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				var __rm = global::Java.Lang.Object.GetObject<global::Com.Moat.Analytics.Mobile.Inm.INativeVideoTracker> (JNIEnv.CallObjectMethod  (Handle, id_createNativeVideoTracker_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Each overload needs its own cached ID because the ViewGroup and WebView signatures
		/// resolve to different Java methods.
		/// </summary>
		static IntPtr id_createWebAdTracker_Landroid_view_ViewGroup_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatFactory']/method[@name='createWebAdTracker' and count(parameter)=1 and parameter[1][@type='android.view.ViewGroup']]"
		[Register ("createWebAdTracker", "(Landroid/view/ViewGroup;)Lcom/moat/analytics/mobile/inm/WebAdTracker;", "GetCreateWebAdTracker_Landroid_view_ViewGroup_Handler")]
		public override unsafe IWebAdTracker CreateWebAdTracker (Android.Views.ViewGroup p0)
		{
			if (id_createWebAdTracker_Landroid_view_ViewGroup_ == IntPtr.Zero)
				id_createWebAdTracker_Landroid_view_ViewGroup_ = JNIEnv.GetMethodID (class_ref, "createWebAdTracker", "(Landroid/view/ViewGroup;)Lcom/moat/analytics/mobile/inm/WebAdTracker;");
			// No try/finally is needed, because the view is already a Java object and no temporary
			// reference is created.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Ownership of the returned reference passes to the wrapper, the same as in the
			// string-taking methods.
			var __rm = global::Java.Lang.Object.GetObject<global::Com.Moat.Analytics.Mobile.Inm.IWebAdTracker> (JNIEnv.CallObjectMethod  (Handle, id_createWebAdTracker_Landroid_view_ViewGroup_, __args), JniHandleOwnership.TransferLocalRef);
			return __rm;
		}

		/// <summary>
		/// Cache for the WebView overload of createWebAdTracker; reusing the ViewGroup field would
		/// invoke the wrong overload.
		/// </summary>
		static IntPtr id_createWebAdTracker_Landroid_webkit_WebView_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatFactory']/method[@name='createWebAdTracker' and count(parameter)=1 and parameter[1][@type='android.webkit.WebView']]"
		[Register ("createWebAdTracker", "(Landroid/webkit/WebView;)Lcom/moat/analytics/mobile/inm/WebAdTracker;", "GetCreateWebAdTracker_Landroid_webkit_WebView_Handler")]
		public override unsafe IWebAdTracker CreateWebAdTracker (Android.Webkit.WebView p0)
		{
			if (id_createWebAdTracker_Landroid_webkit_WebView_ == IntPtr.Zero)
				id_createWebAdTracker_Landroid_webkit_WebView_ = JNIEnv.GetMethodID (class_ref, "createWebAdTracker", "(Landroid/webkit/WebView;)Lcom/moat/analytics/mobile/inm/WebAdTracker;");
			// The WebView's own handle is passed directly, with nothing to release afterwards.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			var __rm = global::Java.Lang.Object.GetObject<global::Com.Moat.Analytics.Mobile.Inm.IWebAdTracker> (JNIEnv.CallObjectMethod  (Handle, id_createWebAdTracker_Landroid_webkit_WebView_, __args), JniHandleOwnership.TransferLocalRef);
			return __rm;
		}

		/// <summary>
		/// Cache for the deprecated createWebDisplayTracker taking a ViewGroup; it returns the same
		/// WebAdTracker type as createWebAdTracker.
		/// </summary>
		static IntPtr id_createWebDisplayTracker_Landroid_view_ViewGroup_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatFactory']/method[@name='createWebDisplayTracker' and count(parameter)=1 and parameter[1][@type='android.view.ViewGroup']]"
		[Register ("createWebDisplayTracker", "(Landroid/view/ViewGroup;)Lcom/moat/analytics/mobile/inm/WebAdTracker;", "GetCreateWebDisplayTracker_Landroid_view_ViewGroup_Handler")]
		[global::System.Obsolete("deprecated")]
		public override unsafe IWebAdTracker CreateWebDisplayTracker (Android.Views.ViewGroup p0)
		{
			// The Java method name differs from createWebAdTracker, so this ID is looked up
			// separately even though the signature text is identical.
			if (id_createWebDisplayTracker_Landroid_view_ViewGroup_ == IntPtr.Zero)
				id_createWebDisplayTracker_Landroid_view_ViewGroup_ = JNIEnv.GetMethodID (class_ref, "createWebDisplayTracker", "(Landroid/view/ViewGroup;)Lcom/moat/analytics/mobile/inm/WebAdTracker;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			var __rm = global::Java.Lang.Object.GetObject<global::Com.Moat.Analytics.Mobile.Inm.IWebAdTracker> (JNIEnv.CallObjectMethod  (Handle, id_createWebDisplayTracker_Landroid_view_ViewGroup_, __args), JniHandleOwnership.TransferLocalRef);
			return __rm;
		}

		/// <summary>
		/// Cache for the deprecated WebView overload of createWebDisplayTracker.
		/// </summary>
		static IntPtr id_createWebDisplayTracker_Landroid_webkit_WebView_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatFactory']/method[@name='createWebDisplayTracker' and count(parameter)=1 and parameter[1][@type='android.webkit.WebView']]"
		[Register ("createWebDisplayTracker", "(Landroid/webkit/WebView;)Lcom/moat/analytics/mobile/inm/WebAdTracker;", "GetCreateWebDisplayTracker_Landroid_webkit_WebView_Handler")]
		[global::System.Obsolete("deprecated")]
		public override unsafe IWebAdTracker CreateWebDisplayTracker (Android.Webkit.WebView p0)
		{
			if (id_createWebDisplayTracker_Landroid_webkit_WebView_ == IntPtr.Zero)
				id_createWebDisplayTracker_Landroid_webkit_WebView_ = JNIEnv.GetMethodID (class_ref, "createWebDisplayTracker", "(Landroid/webkit/WebView;)Lcom/moat/analytics/mobile/inm/WebAdTracker;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Returns a WebAdTracker wrapper that owns the reference, as the other factory methods
			// do.
			var __rm = global::Java.Lang.Object.GetObject<global::Com.Moat.Analytics.Mobile.Inm.IWebAdTracker> (JNIEnv.CallObjectMethod  (Handle, id_createWebDisplayTracker_Landroid_webkit_WebView_, __args), JniHandleOwnership.TransferLocalRef);
			return __rm;
		}

	}
}
