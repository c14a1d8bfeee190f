using Android.Runtime;
using Android.Webkit;
using Android.Views;
using System;

namespace Com.Moat.Analytics.Mobile.Inm
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/interface[@name='WebAdTracker']"
	[Register("com/moat/analytics/mobile/inm/WebAdTracker", "", "Com.Moat.Analytics.Mobile.Inm.IWebAdTrackerInvoker")]
	public interface IWebAdTracker : IJavaObject, IDisposable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.moat.analytics.mobile.inm']/interface[@name='WebAdTracker']/method[@name='track' and count(parameter)=0]"
		[Register("track", "()Z", "GetTrackHandler:Com.Moat.Analytics.Mobile.Inm.IWebAdTrackerInvoker, InMobidll")]
		bool Track();

	}

}
