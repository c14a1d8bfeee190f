/*
 * Defines a help page that, when constructed, opens the device mail client with a prefilled
 * feedback message, and reports each appearance to an analytics tracker. The constructor sets the
 * title and an empty back-button title, then builds the message from device, network and
 * minimum-version values and hands it to the platform as a mailto URI.
 */
using System;
using CalriNor.Common;
using Xamarin.Forms;



namespace CalriNor.Pages
{
    public class Help : ContentPage
    {
        public Help()
        {
            Title = "HELP";
            NavigationPage.SetBackButtonTitle(this, "");
            sendMail();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            try
            {
                // Tracking errors are swallowed, so a missing or failing service never stops the
                // page from appearing.
                DependencyService.Get<IGTManager>().Track_App_Page("Help");
            }
            catch
            {
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

		private void sendMail(){
			// Stays empty on platforms other than iOS and Android, so the App Version line then
			// has no value.
			var version = "";
			if (Device.OS == TargetPlatform.iOS)
			{
				version = ServerAPIConfig.ios_minimum;
			}
			else if (Device.OS == TargetPlatform.Android)
			{
				version = ServerAPIConfig.android_minimum;
			}
			var body = "Please share your feedback or questions with us below (e.g. tell us what you like, dislike, etc):" + Environment.NewLine + Environment.NewLine + Environment.NewLine + Environment.NewLine;
			
			body += "---------------" + Environment.NewLine + "Please don't mind this part--it's for us!" + Environment.NewLine;
			body += "Device Type : " + CommonFunctions.DeviceType + Environment.NewLine;
			body += "Network Type : " + CommonFunctions.NetworkNameType + Environment.NewLine;
			body += "Device OS : " + CommonFunctions.SystemVersion + Environment.NewLine;
			body += "App Version : " + version + Environment.NewLine;

			// The network name line is added only when the name is not blank.
			if (!string.IsNullOrWhiteSpace(CommonFunctions.NetworkName))
			{
				body += "Network Name : " + CommonFunctions.NetworkName + Environment.NewLine;
			}

			body += "-----" + Environment.NewLine;
			body += "Sent via Bridelin " + CommonFunctions.DeviceType;
			body += " App" + Environment.NewLine + "-----";

			var fullVersion = "(v2.0)";
			try
			{
				fullVersion = "(v" + version.Substring(0,3) + ")";
			}
			catch{}
            fullVersion = "";
			var subject = "Bridelin " + CommonFunctions.DeviceType + " App " + fullVersion;
            
			Device.OpenUri(new System.Uri("mailto:feedback@newsapp.example?subject=" + subject + "&body=" + body));
		}
    }
}
