/*
 * Wraps a Java class and exposes its no-argument method b as the virtual method B, which returns a
 * string. A C# subclass can override B, and Java calls reach that override through the handler
 * returned by GetBHandler and the static n_B callback. As in the enum wrapper, the class and
 * method IDs are looked up once and cached in static fields.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;

namespace Com.Jalralia.Commons.Core.Network {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.jalralia.commons.core.network']/class[@name='NetworkError']"
	[global::Android.Runtime.Register ("com/jalralia/commons/core/network/NetworkError", DoNotGenerateAcw=true)]
	public class NetworkError : global::Java.Lang.Object {


		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalralia.commons.core.network']/class[@name='NetworkError']/method[@name='b' and count(parameter)=0]"
		[global::Android.Runtime.Register ("b", "()Ljava/lang/String;", "GetBHandler")]
		public virtual string B ()
		{
					if (id_b == IntPtr.Zero)
						id_b = JNIEnv.GetMethodID (class_ref, "b", "()Ljava/lang/String;");

				// For a plain NetworkError the call is virtual. For a C# subclass it is made
				// non-virtually against the Java class, so that a base.B() call from an override
				// runs Java's b instead of coming back into the override and recursing.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_b), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "b", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_b;
		static IntPtr id_b;
		#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate only once and caches it in cb_b.
		/// </summary>
		static Delegate GetBHandler ()
		{
			if (cb_b == null)
				cb_b = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_B);
			return cb_b;
		}

		/// <summary>
		/// Java calls this when a C# subclass overrides b. It finds the existing managed object
		/// without taking ownership of the reference, runs B, and returns the result as a new Java
		/// string.
		/// </summary>
		static IntPtr n_B (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Jalralia.Commons.Core.Network.NetworkError __this = global::Java.Lang.Object.GetObject<global::Com.Jalralia.Commons.Core.Network.NetworkError> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.B ());
		}
		#pragma warning restore 0169

		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/jalralia/commons/core/network/NetworkError", ref java_class_handle);				
			}
		}
		
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (NetworkError); }
		}
		
		protected NetworkError (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
