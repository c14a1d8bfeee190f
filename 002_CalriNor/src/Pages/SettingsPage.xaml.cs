/*
 * Shows a settings screen of per-category notification switches, plus a sound switch on Android,
 * and sends each change back through CategoryPageViewModel. On first appearance it builds the
 * header and footer, hooks the sound switch and calls CardBinding, which subscribes to the view
 * model's settings event and requests the current settings. The reply handler runs on the main
 * thread, rebuilds one labelled switch per category and hides the spinner. A category toggle
 * unsubscribes that handler before sending its change, so later replies no longer rebuild the
 * list. Footer taps share the isFooterClick flag, so only one footer navigation starts per
 * appearance.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CalriNor.Model;
using CalriNor.ViewModel;
using CalriNor.Common;
using CalriNor.Interface;
using Newtonsoft.Json;
using CalriNor.Controls;
using FFImageLoading.Forms;

namespace CalriNor.Pages {
    public partial class SettingsPage : ContentPage  {
        /// <summary>
        /// The system navigation bar and back button are hidden because the header built in
        /// OnAppearing supplies the menu button instead.
        /// </summary>
        public SettingsPage()  {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetBackButtonTitle(this, "");
            NavigationPage.SetHasBackButton(this, false);
        }
        /// <summary>
        /// Set by the first footer tap so that repeated taps don't push several pages; OnAppearing
        /// clears it.
        /// </summary>
        bool isFooterClick = false;
        protected override void OnAppearing() {
            base.OnAppearing();
            // Cleared here so the footer works again when the user comes back to this page.
            isFooterClick = false;
            try
            {
                // Analytics is wrapped in its own try so that a tracking failure can't stop the
                // rest of OnAppearing.
                DependencyService.Get<IGTManager>().Track_App_Page("Settings");
            }
            catch { }
            ((MasterDetailPage)Application.Current.MainPage).IsGestureEnabled = true;
            try {
                if (CommonFunctions.interstitialCount == CommonFunctions.interstitialAPICount) {
                    var _temp = DependencyService.Get<IAdInterstitial>();
                }
            } catch { }
            // _OnAppearing starts true and OnDisappearing sets it false, so the header, footer,
            // sound hook and first load happen on the first appearance; later appearances hook
            // the sound switch again, hide the spinner and show the content already built.
            if(_OnAppearing) {
                try {
                    // Built only on the first appearance, because adding to Children again would
                    // stack a second header and footer.
                    stkHeader.Children.Add(objCardsLibrary.Header("Settings", pageName, false, LeftMenu_Click, null));
                    stkBottomBar.Children.Add(objCardsLibrary.FooterMenu1(StkHome_Click, StkTrending_Click, AddPost_Click, UserProfile_Click, Notification_Click));
                    if (Device.OS == TargetPlatform.Android) {
                        // The sound row is shown only on Android and stays hidden elsewhere.
                        stkSound.IsVisible = true;
                        soundSwitch.Toggled += _SwitchSound_Toggled;
                    }
                    CardBinding();
                } catch {
                }
            }
            else {
                if (Device.OS == TargetPlatform.Android) {
                    soundSwitch.Toggled += _SwitchSound_Toggled;
                }
                prgHomeSlider.IsVisible = false;
                stkMainView.IsVisible = true;
            }
        }
        protected override void OnDisappearing() {
            try {
                // Unhooked here and hooked again when the page reappears; without this the handler
                // would stay attached after the page leaves.
                soundSwitch.Toggled -= _SwitchSound_Toggled;
                // With the flag false, the next OnAppearing skips the header, footer and load, and
                // just shows the existing content.
                _OnAppearing = false;
                this.BindingContext = null;
                base.OnDisappearing();
                GC.Collect();
            }
            catch {
            }
        }
        bool _OnAppearing = true;
        /// <summary>
        /// Builds the header and footer views used in OnAppearing.
        /// </summary>
        CardsLibrary objCardsLibrary = new CardsLibrary();
        /// <summary>
        /// One instance serves both the initial load and later saves, so its settings event reaches
        /// the handler subscribed in CardBinding.
        /// </summary>
        CategoryPageViewModel objCategoryPageViewModel = new CategoryPageViewModel();
        string pageName = "SettingsPage";
        /// <summary>
        /// Subscribes before calling GetappSetting so the reply can't arrive unobserved. It passes
        /// the device token with empty category id, flag and sound. If either step throws, the
        /// spinner is hidden anyway so the page doesn't stay blank.
        /// </summary>
        private void CardBinding() {
            try {
                objCategoryPageViewModel.GetCategoriesModelSettingHandle += objCategoryPageViewModel_GetCategoriesModelSettingHandle;
                objCategoryPageViewModel.GetappSetting(CommonFunctions.FCMDeviceToken, "", "", "");
            } catch {
                prgHomeSlider.IsVisible = false;
                stkMainView.IsVisible = true;
            }
        }
        /// <summary>
        /// The reply arrives as the event args. Anything that isn't a CategoriesModel skips
        /// straight to hiding the spinner.
        /// </summary>
        private void objCategoryPageViewModel_GetCategoriesModelSettingHandle(object sender, EventArgs e) {
            try {
                Device.BeginInvokeOnMainThread(() => {
                    var _response = e as CategoriesModel;
                    if (_response != null) {
                        // An error reply still goes on to hide the spinner, and sets the sound
                        // switch only if it carries a sound value, so the page never stays on
                        // the loading indicator.
                        if(_response.status == "error") {
                            txtNoInternet.Text = _response.msg;
                            stkNoInternet.IsVisible = true;
                        }
                        if (_response.status != "error" || _response.sound != null) {
                            // Only "0" turns sound off; any other value, null included, turns it
                            // on. On Android the switch is already hooked, so a change here raises
                            // _SwitchSound_Toggled, which sends the value back.
                            soundSwitch.IsToggled = _response.sound == "0" ? false : true;
                        }
                        // Old rows are replaced only when the reply has at least one category; a
                        // null or empty list leaves the current rows in place.
                        if(_response.categoryDetails != null && _response.categoryDetails.Count > 0) {
                            stkSetting.Children.Clear();
                            var outerStkLayout = new StackLayout() { HorizontalOptions = LayoutOptions.FillAndExpand, Spacing = 10 };
                            foreach (var item in _response.categoryDetails) {
                                // Each row carries its CategoryDetails as BindingContext, and the
                                // switch inherits it, which is how _Switch_Toggled finds the
                                // category from the sender.
                                var _stkMain = new StackLayout { BindingContext = item, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, Orientation = StackOrientation.Horizontal, };
                                var lbl = new ExtendedLabel {
                                    HorizontalOptions = LayoutOptions.StartAndExpand,
                                    VerticalOptions = LayoutOptions.CenterAndExpand,
                                    Text = item.name,
                                    FontSize = Device.GetNamedSize(NamedSize.Small, typeof(ExtendedLabel)),
                                    FontFamily = "Montserrat-Regular",
                                    TextColor = Color.FromHex("#000")
                                };
                                var switchControl = new ExtendedSwitch {
                                    HorizontalOptions = LayoutOptions.End,
                                    IsToggled = item.flag == "1" ? true : false
                                };
                                switchControl.Toggled += _Switch_Toggled;
                                _stkMain.Children.Add(lbl);
                                _stkMain.Children.Add(switchControl);
                                outerStkLayout.Children.Add(_stkMain);
                            }
                            stkSetting.Children.Add(outerStkLayout);
                        }
                    }
                    prgHomeSlider.IsVisible = false;
                    stkMainView.IsVisible = true;
                });
            } catch (Exception) {

            }
        }
        private void _Switch_Toggled(object sender, ToggledEventArgs e) {
            try {
                // A sender without a CategoryDetails context is ignored and sends nothing.
                var _tag = (sender as ExtendedSwitch).BindingContext as CategoryDetails;
                if (_tag != null) {
                    try {
                        if (e.Value == true) {
                            DependencyService.Get<IGTManager>().Track_App_Event("Settings", "Notification " + _tag.name + " ON ");
                        }
                        else {
                            DependencyService.Get<IGTManager>().Track_App_Event("Settings", "Notification " + _tag.name + " OFF ");
                        }
                    }
                    catch { }
                    string value = e.Value == true ? "1" : "0";
                    // The current sound state is sent with every category change, so the server
                    // receives both values together. For example, turning a category on with sound
                    // on sends value "1" and sound "1".
                    var _sound = soundSwitch.IsToggled == true ? "1" : "0";
                    // Unsubscribed first so the reply to this save doesn't clear and rebuild the
                    // switch list while the user is still toggling.
                    objCategoryPageViewModel.GetCategoriesModelSettingHandle -= objCategoryPageViewModel_GetCategoriesModelSettingHandle;
                    objCategoryPageViewModel.GetappSetting(CommonFunctions.FCMDeviceToken, _tag.id, value, _sound);
                }
            } catch (Exception) {

            }
        }
        private void _SwitchSound_Toggled(object sender, ToggledEventArgs e) {
            try{
                try {
                    if (e.Value == true) {
                        DependencyService.Get<IGTManager>().Track_App_Event("Settings", "Notification sound ON");
                    }
                    else {
                        DependencyService.Get<IGTManager>().Track_App_Event("Settings", "Notification sound OFF");
                    }
                }
                catch { }
                string value = e.Value == true ? "1" : "0";
                // Sends only the sound value, with empty category id and flag.
                objCategoryPageViewModel.GetappSetting(CommonFunctions.FCMDeviceToken, "", "", value);
            }
            catch (Exception) {

            }
        }
        private void btn_DismissNoInternet(object sender, EventArgs e) {
            // Only hides the message; nothing is reloaded.
            stkNoInternet.IsVisible = false;
        }
        #region header tap event
        /// <summary>
        /// Opens the side menu by setting IsPresented on the MasterDetailPage; the cast throws, and
        /// is caught, if MainPage is another page type.
        /// </summary>
        void LeftMenu_Click(object sender, EventArgs e) {
            try {
                DependencyService.Get<IGTManager>().Track_App_Event("App_Header_List", "Left Navigation");
            }
            catch { }
            try{
                ((MasterDetailPage)Application.Current.MainPage).IsPresented = true;
            }
            catch (Exception) {

            }
        }
        #endregion
        #region bottom bar event

        /// <summary>
        /// The first footer tap sets the flag, and every later tap on any guarded footer item is
        /// ignored until OnAppearing runs again.
        /// </summary>
        void StkHome_Click(object sender, EventArgs e) {
            if (!isFooterClick) {
                isFooterClick = true;
                try {
                    DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "Home");
                }
                catch { }
                try {
                    Navigation.PushAsync(new HomePage(""));
                }
                catch (Exception) {

                }
            }
        }
        async void StkTrending_Click(object sender, EventArgs e) {
            if (!isFooterClick) {
                isFooterClick = true;
                try {
                    DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "Videos");
                }
                catch { }
                try{
                    // Awaited, so an exception thrown while pushing the page lands in this catch.
                    await Navigation.PushAsync(new Videos("footer_"));
                }
                catch (Exception) {

                }
            }
        }
        void AddPost_Click(object sender, EventArgs e) {
            if (!isFooterClick) {
                isFooterClick = true;
                try {
                    DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "States");
                }
                catch { }
                try {
                    // Opens a CategoryPage with fixed arguments; the analytics label for this
                    // button is "States".
                    Navigation.PushAsync(new CategoryPage("राज्य", false, "119", "state-news", "footer_"));
                }
                catch (Exception) {

                }
            }
        }
        void Notification_Click(object sender, EventArgs e) {
            if (!isFooterClick) {
                isFooterClick = true;
                try {
                    DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "E-Paper");
                }
                catch { }
                try {
                    // The analytics label for this button is "E-Paper", and it opens WebViewPage
                    // with an empty argument.
                    Navigation.PushAsync(new WebViewPage(""));
                }
                catch (Exception) {

                }
            }
        }
        /// <summary>
        /// Only logs an analytics event: it doesn't navigate or set isFooterClick.
        /// </summary>
        void UserProfile_Click(object sender, EventArgs e) {
            try {
                DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "Live TV");
            }
            catch { }
        }
        #endregion
    }
}
