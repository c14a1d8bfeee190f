/*
 * Sets the app up by recording a platform label in the shared CommonFunctions state and showing
 * Firstpage as the root page. On iOS, OnStart asks a platform location service for a fix and
 * copies the reported coordinates and address into that same shared state. Two static helpers show
 * or hide the header and footer of the LiveTV page at the top of the shared navigation stack.
 */
using System;
using System.Linq;

using Xamarin.Forms;

using CalriNor.Pages;
using CalriNor.Common;
using CalriNor.Controls;
using CalriNor.Interface;

namespace CalriNor
{
	public class App : Application
	{
		public static int ScreenWidth = 360;
		public static int ScreenHeight = 600;
		public static bool DeviceScreenOrientation = true;
		public static bool DeviceScreenOrientationIOS = false;
		public static Size ScreenSize;
		public static string AppName = "Bridelin";

		/// <summary>
		/// Kept in a field so the service instance that raises locationObtained stays referenced
		/// after OnStart returns.
		/// </summary>
		IMyLocation loc;
		public App()
		{
			// On platforms other than iOS and Android, DeviceType keeps whatever value it already
			// had.
			if (Device.OS == TargetPlatform.iOS)
			{
				CommonFunctions.DeviceType = "iPhone";
			}

			if (Device.OS == TargetPlatform.Android)
			{
				CommonFunctions.DeviceType = "android";
			}

			// The root page of your application
			MainPage = new Firstpage();
		}

		protected override void OnStart()
		{
			try
			{
				if (Device.OS == TargetPlatform.iOS)
				{
					loc = DependencyService.Get<IMyLocation>();
					loc.ObtainMyLocation();
					loc.locationObtained += async (object sender, ILocationEventArgs e) =>
					{
						// Only the first fix is stored: once Latitude or Longitude is non-null,
						// later events leave the shared values alone.
						if ((CommonFunctions.Latitude == null) && (CommonFunctions.Longitude == null))
						{
							double latitude = e.lat;
							double longitude = e.lng;
							var address = e.address;
							var addressMain = e.addressMain;

							CommonFunctions.Latitude = latitude.ToString();
							CommonFunctions.Longitude = longitude.ToString();

							// A null address is stored as an empty string, so readers get ""
							// rather than null.
							CommonFunctions.DCAddress = address == null ? "" : address.ToString();
							CommonFunctions.DCAddressMain = addressMain == null ? "" : addressMain.ToString();
						}
					};
				}
			}
			catch
			{

			}
		}

		#region Sleep - Resume
		protected override void OnSleep()
		{
		}

		protected override void OnResume()
		{
		}
		#endregion

		public static void HideLiveTVHeaderFooter()
		{
			try
			{
				if (CommonFunctions._Navigation != null)
				{
					var pageStack = CommonFunctions._Navigation.NavigationStack;

					// The last entry of NavigationStack is the page on top; if it is not a LiveTV
					// page, the cast throws and the catch turns the call into a no-op.
					LiveTV liveTVPage = (LiveTV)pageStack[pageStack.Count() - 1];
					liveTVPage.HideHeaderFooter();
				}
			}catch(Exception ex){}
		}

		public static void ShowLiveTVHeaderFooter()
		{
			try
			{
				if (CommonFunctions._Navigation != null)
				{
					var pageStack = CommonFunctions._Navigation.NavigationStack;

					LiveTV liveTVPage = (LiveTV)pageStack[pageStack.Count() - 1];
					liveTVPage.ShowHeaderFooter();
				}
			}catch(Exception ex){}

		}
	}
}
