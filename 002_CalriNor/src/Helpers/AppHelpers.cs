using CalriNor.Common;
using Plugin.Connectivity;
using Xamarin.Forms;

namespace CalriNor.Helpers
{
    public static class AppHelpers
    {
        /// <summary>
        /// Whether the device is online. With showAlert set, being offline is also told to the user.
        /// </summary>
        public static bool CheckConnectivity(bool showAlert)
        {
            bool isConnected = CrossConnectivity.Current.IsConnected;
            if (!isConnected && showAlert)
            {
                DisplayAlert("Connectivity", ServerAPIConfig.Message_no_internet);
            }
            return isConnected;
        }

        /// <summary>
        /// Shows a message with an OK button over the current page, on the UI thread.
        /// </summary>
        public static void DisplayAlert(string title, string message)
        {
            Device.BeginInvokeOnMainThread(() => Application.Current.MainPage.DisplayAlert(title, message, "OK"));
        }
    }
}
