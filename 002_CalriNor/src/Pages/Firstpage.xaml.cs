/*
 * Shows a splash screen with the logo, then picks the app's first real page. On appearing it loads
 * the saved server settings and any saved home content. If saved content exists it opens
 * MasterPage at once. Otherwise it asks HomePageViewModel for the home feed and opens MasterPage
 * from the event raised with the reply. On both paths CommonFunctions.objcHomePageModel is set
 * before MasterPage is created.
 */
using CalriNor.Common;
using CalriNor.Controls;
using CalriNor.Interface;
using CalriNor.Model;
using CalriNor.ViewModel;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace CalriNor.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public class Firstpage : ContentPage
    {
        public Firstpage()
        {
            // No navigation bar, back title or back button, so the splash shows only the logo on
            // its background.
            NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetBackButtonTitle(this, "");
            NavigationPage.SetHasBackButton(this, false);
            
            this.BackgroundColor = Color.FromRgb(19, 36, 55);
            StackLayout sl = new StackLayout
            {
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // The logo is a glyph in a font label. Device.OnPlatform sizes it 54 on iOS and 60 on
            // Android, and gives 0 on any other platform.
            sl.Children.Add(new FontAwesomeLabel
            {
                Text = Controls.Icon.logo_with_text,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = Device.OnPlatform(54, 60, 0),
                TextColor = Color.White
            });

            this.Content = sl;
        }

        protected override void OnAppearing()
        {
            // Task.Run lets OnAppearing return at once. After 100 ms the work is posted back to
            // the main thread, because it creates pages and sets MainPage.
            Task.Run(async () =>
            {
                await Task.Delay(100);
                Device.BeginInvokeOnMainThread(() =>
                {
                    HomePageViewModel objHomePageViewModel = new HomePageViewModel();
                    // The handler is attached before any request, so the reply event has a
                    // listener. On the cached path it is attached but no request is made.
                    objHomePageViewModel.GetNetworkFeedHandle += objHomePageViewModel_GetNetworkFeedHandle;
                    // Saved home content lets the app open without the network. Null means nothing
                    // is cached.
                    // The saved server settings apply before the first request.
                    DependencyService.Get<ISessionService>().LoadServerSettings();
                    CommonFunctions.objcHomePageModel = DependencyService.Get<ISessionService>().GetSaveHomeoffData();

                    if (CommonFunctions.objcHomePageModel != null)
                    {
                        Application.Current.MainPage = new MasterPage();
                    }
                    else
                    {

                        // Asks for four section keys, joined by commas into one string, and passes
                        // query text for the first page as the last argument. The result comes
                        // back through GetNetworkFeedHandle, not as a return value.
                        objHomePageViewModel.GetHomeFirstNewsData("breaking_news,eod_home,recommeded_for_you_home,small_vertical_engage_home_1", "", "", "", "", "HomeFolder", "Home", true, "", "&page_id=1&pageno=1");

                    }
                });
            });
        }

        /// <summary>
        /// Takes the home data from the event arguments. The as cast gives null for any other
        /// argument type, and MasterPage still opens.
        /// </summary>
        void objHomePageViewModel_GetNetworkFeedHandle(object sender, EventArgs e)
        {

            CommonFunctions.objcHomePageModel = e as HomePageModel;
            Application.Current.MainPage = new MasterPage();
        }

        
    }
}
