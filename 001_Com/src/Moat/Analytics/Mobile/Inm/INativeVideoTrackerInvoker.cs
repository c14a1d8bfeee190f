using System;

using Java.Interop;
using Android.Runtime;
using System.Collections.Generic;
using Java.Lang;
using Android.Views;
using Android.Media;

namespace Com.Moat.Analytics.Mobile.Inm
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/interface[@name='NativeVideoTracker']"
	[Register ("com/moat/analytics/mobile/inm/NativeVideoTracker", "", "Com.Moat.Analytics.Mobile.Inm.INativeVideoTrackerInvoker")]
	public interface INativeVideoTracker : IJavaObject, IDisposable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/interface[@name='NativeVideoTracker']/method[@name='changeTargetView' and count(parameter)=1 and parameter[1][@type='android.view.View']]"
		[Register ("changeTargetView", "(Landroid/view/View;)V", "GetChangeTargetView_Landroid_view_View_Handler:Com.Moat.Analytics.Mobile.Inm.INativeVideoTrackerInvoker, InMobidll")]
		void ChangeTargetView (global::Android.Views.View p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/interface[@name='NativeVideoTracker']/method[@name='dispatchEvent' and count(parameter)=1 and parameter[1][@type='com.moat.analytics.mobile.inm.MoatAdEvent']]"
		[Register ("dispatchEvent", "(Lcom/moat/analytics/mobile/inm/MoatAdEvent;)V", "GetDispatchEvent_Lcom_moat_analytics_mobile_inm_MoatAdEvent_Handler:Com.Moat.Analytics.Mobile.Inm.INativeVideoTrackerInvoker, InMobidll")]
		void DispatchEvent (global::Com.Moat.Analytics.Mobile.Inm.MoatAdEvent p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/interface[@name='NativeVideoTracker']/method[@name='dispatchEvent' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.Object&gt;']]"
		[Register ("dispatchEvent", "(Ljava/util/Map;)V", "GetDispatchEvent_Ljava_util_Map_Handler:Com.Moat.Analytics.Mobile.Inm.INativeVideoTrackerInvoker, InMobidll")]
		[global::System.Obsolete("deprecated")]
		void DispatchEvent (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object> p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/interface[@name='NativeVideoTracker']/method[@name='setDebug' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setDebug", "(Z)V", "GetSetDebug_ZHandler:Com.Moat.Analytics.Mobile.Inm.INativeVideoTrackerInvoker, InMobidll")]
		void SetDebug (bool p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/interface[@name='NativeVideoTracker']/method[@name='trackVideoAd' and count(parameter)=3 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;'] and parameter[2][@type='android.media.MediaPlayer'] and parameter[3][@type='android.view.View']]"
		[Register ("trackVideoAd", "(Ljava/util/Map;Landroid/media/MediaPlayer;Landroid/view/View;)Z", "GetTrackVideoAd_Ljava_util_Map_Landroid_media_MediaPlayer_Landroid_view_View_Handler:Com.Moat.Analytics.Mobile.Inm.INativeVideoTrackerInvoker, InMobidll")]
		bool TrackVideoAd (global::System.Collections.Generic.IDictionary<string, string> p0, global::Android.Media.MediaPlayer p1, global::Android.Views.View p2);

	}

}
