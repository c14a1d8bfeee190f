/*
 * Serves the shared IDeviceOrientation service on Android by setting the requested orientation of
 * the current activity, taken from Xamarin.Forms.Forms.Context, and by toggling the window's
 * Fullscreen flag. HideStatusBar saves the window flags in a field and ShowStatusBar writes them
 * back, so the two work as a pair, as SetLandscapeOrientation and SetPortraitOrientation use them.
 */
using System;
using Android.Views;
using CalriNor.Common.DeviceOrientation;

[assembly: Xamarin.Forms.Dependency(typeof(CalriNor.Droid.DeviceOrientationImplementation))]
namespace CalriNor.Droid
{
    public class DeviceOrientationImplementation : IDeviceOrientation
    {
        /// <summary>
        /// Window flags saved by HideStatusBar. They hold zero flags until HideStatusBar first
        /// runs, and two HideStatusBar calls in a row save flags that already include Fullscreen.
        /// </summary>
        WindowManagerFlags _originalFlags;
        public DeviceOrientationImplementation()
        {

        }
        public static void Init()
        {
        }
        /// <summary>
        /// Returns nothing; it applies App.DeviceScreenOrientation, where true lets the sensor
        /// rotate the screen and false locks portrait.
        /// </summary>
        public void GetOrientation()
        {
            var activity = (MainActivity)Xamarin.Forms.Forms.Context;
            if (App.DeviceScreenOrientation)
                activity.RequestedOrientation = Android.Content.PM.ScreenOrientation.Sensor;
            else
                activity.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
        }
        public void SetPortraitOrientation()
        {
            var activity = (MainActivity)Xamarin.Forms.Forms.Context;
            activity.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            ShowStatusBar();
        }
        public void SetLandscapeOrientation()
        {
            HideStatusBar();
            var activity = (MainActivity)Xamarin.Forms.Forms.Context;
            activity.RequestedOrientation = Android.Content.PM.ScreenOrientation.SensorLandscape;
        }
        public void HideStatusBar()
        {
            var activity = (Android.App.Activity)Xamarin.Forms.Forms.Context;
            var attrs = activity.Window.Attributes;

            _originalFlags = attrs.Flags;
            attrs.Flags |= WindowManagerFlags.Fullscreen;
            activity.Window.Attributes = attrs;
        }
        public void ShowStatusBar()
        {
            var activity = (Android.App.Activity)Xamarin.Forms.Forms.Context;
            var attrs = activity.Window.Attributes;
            attrs.Flags = _originalFlags;
            activity.Window.Attributes = attrs;
        }
    }
}
