using System;
using System.Runtime.CompilerServices;

using Android.Runtime;
using Android.Views;
using Android.Webkit;

namespace Com.Moat.Analytics.Mobile.Inm {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatFactory']"
	[global::Android.Runtime.Register ("com/moat/analytics/mobile/inm/MoatFactory", DoNotGenerateAcw=true)]
	public abstract class MoatFactory : global::Java.Lang.Object {

		/// <summary>
		/// FindClass fills in this class reference on first use; the invoker looks its method IDs
		/// up against it.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/moat/analytics/mobile/inm/MoatFactory", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (MoatFactory); }
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java factory; the class is abstract, so such
		/// objects are wrapped by MoatFactoryInvoker.
		/// </summary>
		protected MoatFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_create;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatFactory']/method[@name='create' and count(parameter)=0]"
		[Register ("create", "()Lcom/moat/analytics/mobile/inm/MoatFactory;", "")]
		public static global::Com.Moat.Analytics.Mobile.Inm.MoatFactory Create ()
		{
			// The SDK's entry point: Java picks the concrete factory, and GetObject wraps the
			// returned local reference, taking it over. A null result yields null.
			if (id_create == IntPtr.Zero)
				id_create = JNIEnv.GetStaticMethodID (class_ref, "create", "()Lcom/moat/analytics/mobile/inm/MoatFactory;");
			return global::Java.Lang.Object.GetObject<global::Com.Moat.Analytics.Mobile.Inm.MoatFactory> (JNIEnv.CallStaticObjectMethod  (class_ref, id_create), JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatFactory']/method[@name='createNativeDisplayTracker' and count(parameter)=2 and parameter[1][@type='android.view.View'] and parameter[2][@type='java.lang.String']]"
		[Register ("createNativeDisplayTracker", "(Landroid/view/View;Ljava/lang/String;)Lcom/moat/analytics/mobile/inm/NativeDisplayTracker;", "GetCreateNativeDisplayTracker_Landroid_view_View_Ljava_lang_String_Handler")]
		public abstract INativeDisplayTracker CreateNativeDisplayTracker (Android.Views.View p0, string p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatFactory']/method[@name='createNativeVideoTracker' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("createNativeVideoTracker", "(Ljava/lang/String;)Lcom/moat/analytics/mobile/inm/NativeVideoTracker;", "GetCreateNativeVideoTracker_Ljava_lang_String_Handler")]
		public abstract INativeVideoTracker CreateNativeVideoTracker (string p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatFactory']/method[@name='createWebAdTracker' and count(parameter)=1 and parameter[1][@type='android.view.ViewGroup']]"
		[Register ("createWebAdTracker", "(Landroid/view/ViewGroup;)Lcom/moat/analytics/mobile/inm/WebAdTracker;", "GetCreateWebAdTracker_Landroid_view_ViewGroup_Handler")]
		public abstract IWebAdTracker CreateWebAdTracker (Android.Views.ViewGroup p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatFactory']/method[@name='createWebAdTracker' and count(parameter)=1 and parameter[1][@type='android.webkit.WebView']]"
		[Register ("createWebAdTracker", "(Landroid/webkit/WebView;)Lcom/moat/analytics/mobile/inm/WebAdTracker;", "GetCreateWebAdTracker_Landroid_webkit_WebView_Handler")]
		public abstract IWebAdTracker CreateWebAdTracker (Android.Webkit.WebView p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatFactory']/method[@name='createWebDisplayTracker' and count(parameter)=1 and parameter[1][@type='android.view.ViewGroup']]"
		[Register ("createWebDisplayTracker", "(Landroid/view/ViewGroup;)Lcom/moat/analytics/mobile/inm/WebAdTracker;", "GetCreateWebDisplayTracker_Landroid_view_ViewGroup_Handler")]
		[global::System.Obsolete("deprecated")]
		public abstract IWebAdTracker CreateWebDisplayTracker (Android.Views.ViewGroup p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/class[@name='MoatFactory']/method[@name='createWebDisplayTracker' and count(parameter)=1 and parameter[1][@type='android.webkit.WebView']]"
		[Register ("createWebDisplayTracker", "(Landroid/webkit/WebView;)Lcom/moat/analytics/mobile/inm/WebAdTracker;", "GetCreateWebDisplayTracker_Landroid_webkit_WebView_Handler")]
		[global::System.Obsolete("deprecated")]
		public abstract IWebAdTracker CreateWebDisplayTracker (Android.Webkit.WebView p0);

	}
}
