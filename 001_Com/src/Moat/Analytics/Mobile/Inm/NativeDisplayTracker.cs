using Android.Runtime;
using Android.Views;
using System;
using System.Collections.Generic;

namespace Com.Moat.Analytics.Mobile.Inm
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/interface[@name='NativeDisplayTracker']"
	[Register("com/moat/analytics/mobile/inm/NativeDisplayTracker", "", "Com.Moat.Analytics.Mobile.Inm.INativeDisplayTrackerInvoker")]
	public interface INativeDisplayTracker : IJavaObject, IDisposable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/interface[@name='NativeDisplayTracker']/method[@name='stopTracking' and count(parameter)=0]"
		[Register("stopTracking", "()V", "GetStopTrackingHandler:Com.Moat.Analytics.Mobile.Inm.INativeDisplayTrackerInvoker, InMobidll")]
		void StopTracking();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/interface[@name='NativeDisplayTracker']/method[@name='track' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register("track", "(Ljava/util/Map;)Z", "GetTrack_Ljava_util_Map_Handler:Com.Moat.Analytics.Mobile.Inm.INativeDisplayTrackerInvoker, InMobidll")]
		bool Track(global::System.Collections.Generic.IDictionary<string, string> @p0);

	}

}
