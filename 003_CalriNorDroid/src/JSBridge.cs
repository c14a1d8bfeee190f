/*
 * Exposes invokeAction to the page's JavaScript and passes its string on to the renderer's
 * Element.
 */
using Android.Webkit;
using Java.Interop;
using Java.Lang;
using System;
using Xamarin.Forms.Platform.Android;

namespace CalriNor.Droid
{
	public class JSBridge : Java.Lang.Object
	{
		readonly WeakReference<HybridWebViewRenderer> hybridWebViewRenderer;

		public JSBridge(HybridWebViewRenderer hybridRenderer)
		{
			// The weak reference does not keep the renderer alive; once it is collected,
			// TryGetTarget fails and calls are dropped.
			hybridWebViewRenderer = new WeakReference<HybridWebViewRenderer>(hybridRenderer);
		}


		[JavascriptInterface]
		[Export("invokeAction")]
		public void InvokeAction(string data)
		{
			HybridWebViewRenderer hybridRenderer;

			if (hybridWebViewRenderer != null && hybridWebViewRenderer.TryGetTarget(out hybridRenderer))
			{
				hybridRenderer.Element.InvokeAction(data);
			}
		}
	}
}
