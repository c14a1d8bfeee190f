/*
 * Shows one web address inside a page framed by the app's header and footer bars, with a spinner
 * and an offline banner layered over the same grid cell. The constructor builds the layout once
 * and stores the title, url and tracking name. The first OnAppearing fills the header and footer
 * and calls CardBinding, which creates the web view lazily and points it at the url when online.
 * While the page is visible it listens for connectivity changes, so a connection that returns
 * after an offline start creates and loads the web view then. Footer taps push other pages,
 * guarded by a flag that each OnAppearing resets.
 */
using System;
using CalriNor.Common;
using CalriNor.Controls;
using Xamarin.Forms;

namespace CalriNor.Pages
{
    /// <summary>
    /// A web page (a custom menu item or the E-Paper) with the app's header and footer.
    /// </summary>
    public class WebViewPage : ContentPage
    {
        #region "Variables"
        /// <summary>
        /// True until the first OnDisappearing. The first appearance builds the header, footer and
        /// content; later ones, such as returning from a pushed page, only reveal the existing
        /// content, so the bars are never added twice.
        /// </summary>
        bool _OnAppearing = true;
        CardsLibrary objCardsLibrary = new CardsLibrary();
        /// <summary>
        /// Passed to the shared header builder as the calling page's name.
        /// </summary>
        string pageName = "WebViewPage";
        string _title;
        string _url;
        /// <summary>
        /// Name sent to page tracking on every appearance, built once in the constructor.
        /// </summary>
        string _GASource;
        /// <summary>
        /// True for the footer's E-Paper page, whose footer tab is then the active one.
        /// </summary>
        bool isEPaper = false;
        /// <summary>
        /// True when the page was pushed, so the header shows a back arrow instead of the menu.
        /// </summary>
        bool _isBack = false;
        /// <summary>
        /// Set by the first footer tap so repeated taps push only one page. Each OnAppearing clears
        /// it, so the footer works again after coming back.
        /// </summary>
        bool isFooterClick = false;
        /// <summary>
        /// Created once, on the first connected CardBinding. Null means the page has not yet been
        /// bound while online.
        /// </summary>
        ExtendedWebView web;
        ExtendedLabel txtNoInternet;
        #endregion "Variables"

        #region "Objects"
        StackLayout stkHeader;
        StackLayout stkBottomBar;
        StackLayout stkNoInternet;
        /// <summary>
        /// Spinner shown from construction until CardBinding runs or the page reappears.
        /// </summary>
        StackLayout prgHomeSlider;
        /// <summary>
        /// Holds the web view and stays hidden until CardBinding finishes, whether or not the url
        /// could be loaded.
        /// </summary>
        StackLayout stkMainView = new StackLayout
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand,
            IsVisible = false
        };
        #endregion "Objects"

        /// <summary>
        /// Chains to the single-string overload, so the parameterless page is the E-Paper with an
        /// empty tracking prefix.
        /// </summary>
        public WebViewPage() : this("")
        {
        }

        /// <summary>
        /// The E-Paper, served under the API server's host.
        /// </summary>
        public WebViewPage(string GASource) : this("E-PAPER", ServerAPIConfig.APIServer + "epaper", GASource)
        {
            // Runs after the three-argument constructor body; that order is harmless because
            // isEPaper is first read in OnAppearing.
            isEPaper = true;
        }

        public WebViewPage(string title, string url, string GASource)
        {
            // The page draws its own header, so the navigation bar and its back button are turned
            // off.
            NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetBackButtonTitle(this, "");
            NavigationPage.SetHasBackButton(this, false);
            this.BackgroundColor = Color.White;
            // pageContent must run before the next line, because it is what assigns txtNoInternet
            // and the other layout fields.
            this.Content = pageContent();
            txtNoInternet.Text = ServerAPIConfig.Message_no_internet;

            // Title and url are only stored here; the header and the load happen at the first
            // appearance.
            _title = title;
            _url = url;
            // For the E-Paper built with an empty prefix, "" + "E-PAPER" lowercases to "e-paper";
            // a null prefix concatenates as empty in C#.
            try
            {
                // The tracking name is the caller's prefix plus the title, lowercased.
                _GASource = (GASource + title).ToLower();
            }
            catch { }
        }

        #region "Override function"
        protected override void OnAppearing()
        {
            base.OnAppearing();
            isFooterClick = false;
            try
            {
                // Reports the page view on every appearance, including returns from pages pushed
                // from here.
                DependencyService.Get<IGTManager>().Track_App_Page(_GASource);
            }
            catch { }
            // Re-enables the side-menu swipe; the cast throws when the main page is not a
            // MasterDetailPage, and the catch ignores that.
            try
            {
                ((MasterDetailPage)Application.Current.MainPage).IsGestureEnabled = true;
            }
            catch { }
            try
            {
                // Subscribed on each appearance and removed in OnDisappearing, so the handler is
                // attached only once and never while the page is hidden.
                Plugin.Connectivity.CrossConnectivity.Current.ConnectivityChanged += Current_ConnectivityChanged;
                if (_OnAppearing)
                {
                    // A menu item makes this page the root of the detail stack; the footer
                    // pushes it.
                    _isBack = Navigation.NavigationStack.Count > 1;
                    // LeftMenu_Click serves both header modes by reading _isBack when tapped.
                    stkHeader.Children.Add(objCardsLibrary.Header(_title, pageName, _isBack, LeftMenu_Click, null, null, null, false));
                    // The E-Paper page passes null instead of Notification_Click, so tapping that
                    // tab cannot push another E-Paper on top of itself.
                    stkBottomBar.Children.Add(objCardsLibrary.FooterMenu1(StkHome_Click, StkTrending_Click, AddPost_Click, UserProfile_Click, isEPaper ? null : (EventHandler)Notification_Click));
                    CardBinding();
                }
                else
                {
                    // The web view or the offline banner is already in place, so only the spinner
                    // needs hiding again.
                    prgHomeSlider.IsVisible = false;
                    stkMainView.IsVisible = true;
                }
            }
            catch { }
        }

        protected override void OnDisappearing()
        {
            try
            {
                Plugin.Connectivity.CrossConnectivity.Current.ConnectivityChanged -= Current_ConnectivityChanged;
                // Marks the first-appearance setup as done; from now on OnAppearing skips it.
                _OnAppearing = false;
                base.OnDisappearing();
            }
            catch { }
        }
        #endregion "Override function"

        #region "Functions"
        /// <summary>
        /// Puts the web view on the url between the header and the footer. Offline, only the
        /// banner shows; the page loads when the connection comes back.
        /// </summary>
        void CardBinding()
        {
            try
            {
                // Connectivity is checked once here; if offline, Current_ConnectivityChanged
                // repeats the binding when the connection returns.
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    stkNoInternet.IsVisible = false;
                    // Reusing the existing web view keeps a second one from being added to
                    // stkMainView on repeat calls.
                    if (web == null)
                    {
                        web = new ExtendedWebView { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
                        stkMainView.Children.Add(web);
                    }
                    web.Source = _url;
                }
                else
                {
                    stkNoInternet.IsVisible = true;
                }
            }
            catch { }
            // These run outside the try, so the spinner is hidden and the content shown even when
            // offline or when binding throws.
            prgHomeSlider.IsVisible = false;
            stkMainView.IsVisible = true;
        }

        void Current_ConnectivityChanged(object sender, Plugin.Connectivity.Abstractions.ConnectivityChangedEventArgs e)
        {
            // The event may arrive off the UI thread, so every view change is marshalled to the
            // main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    if (e.IsConnected)
                    {
                        stkNoInternet.IsVisible = false;
                        // Only a page that has never been bound online gets bound here; an
                        // existing web view is left as it is, not reloaded.
                        if (web == null)
                        {
                            CardBinding();
                        }
                    }
                    else
                    {
                        stkNoInternet.IsVisible = true;
                    }
                }
                catch { }
            });
        }

        /// <summary>
        /// Hides the banner until the next connectivity change or binding shows it again.
        /// </summary>
        void btn_DismissNoInternet(object sender, EventArgs e)
        {
            stkNoInternet.IsVisible = false;
        }
        #endregion "Functions"

        #region "Click Events"
        void LeftMenu_Click(object sender, EventArgs e)
        {
            try
            {
                DependencyService.Get<IGTManager>().Track_App_Event("App_Header_List", "Left Navigation");
            }
            catch { }
            try
            {
                // A root page opens the side menu; a pushed page goes back one step.
                if (!_isBack)
                    ((MasterDetailPage)Application.Current.MainPage).IsPresented = true;
                else
                    Navigation.PopAsync().ConfigureAwait(false);
            }
            catch { }
        }

        void StkHome_Click(object sender, EventArgs e)
        {
            // The flag is shared with the other footer handlers: after any one of them pushes, all
            // are ignored until OnAppearing clears it.
            if (!isFooterClick)
            {
                isFooterClick = true;
                try
                {
                    DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "Home");
                }
                catch { }
                try
                {
                    Navigation.PushAsync(new HomePage(""));
                }
                catch { }
            }
        }

        /// <summary>
        /// This handler awaits the push, so errors from the navigation task reach its catch; the
        /// sibling handlers start the push without waiting.
        /// </summary>
        async void StkTrending_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;
                try
                {
                    DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "Videos");
                }
                catch { }
                try
                {
                    await Navigation.PushAsync(new Videos("footer_"));
                }
                catch { }
            }
        }

        void AddPost_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;
                try
                {
                    DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "States");
                }
                catch { }
                try
                {
                    Navigation.PushAsync(new CategoryPage("राज्य", false, "119", "state-news", "footer_"));
                }
                catch { }
            }
        }

        void UserProfile_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;
                try
                {
                    DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "Live TV");
                }
                catch { }
                try
                {
                    Navigation.PushAsync(new LiveTV());
                }
                catch { }
            }
        }

        void Notification_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;
                try
                {
                    DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "E-Paper");
                }
                catch { }
                try
                {
                    // The single-string constructor makes this the E-Paper with an empty tracking
                    // prefix, tracked as "e-paper".
                    Navigation.PushAsync(new WebViewPage(""));
                }
                catch { }
            }
        }
        #endregion "Click Events"

        /// <summary>
        /// The web view sits between the header (55 high) and the footer (45 high); the spinner
        /// and the offline banner are laid over it in the same grid cell.
        /// </summary>
        Grid pageContent()
        {
            ExtendedButton btnDismiss;
            // No rows or columns are set, so every child fills the one cell, and later children
            // draw over earlier ones: content, then spinner, then header, then footer.
            Grid mainGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0),
                Children = {
                    new StackLayout {
                        // These insets must match the HeightRequest of stkHeader and stkBottomBar
                        // below; changing one without the other covers or exposes part of the web
                        // view.
                        Padding = new Thickness(0, 55, 0, 45),
                        Spacing = 0,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        Children = {
                            stkMainView
                        }
                    },
                    //for buffering
                    (prgHomeSlider = new StackLayout {
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        Children = {
                            new ActivityIndicator {
                                // Always running; whether the spinner shows is decided through the
                                // outer prgHomeSlider.
                                HorizontalOptions = LayoutOptions.CenterAndExpand,
                                VerticalOptions = LayoutOptions.CenterAndExpand,
                                IsVisible = true,
                                IsRunning = true,
                                Color = Color.FromHex("132437")
                            }
                        }
                    }),
                    //for header
                    (stkHeader = new StackLayout {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.Start,
                        HeightRequest = 55,
                        BackgroundColor = Color.FromHex("132437")
                    }),
                    //for bottombar and footerbar
                    new StackLayout {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.End,
                        Spacing = 0,
                        Children = {
                            (stkNoInternet = new StackLayout {
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                VerticalOptions = LayoutOptions.End,
                                Orientation = StackOrientation.Horizontal,
                                IsVisible = false,
                                BackgroundColor = Color.FromHex("000000"),
                                Padding = new Thickness(10, 0, 10, 0),
                                Children = {
                                    new StackLayout {
                                        // StartAndExpand lets the message take the free width,
                                        // which keeps the Dismiss button at the right edge.
                                        HorizontalOptions = LayoutOptions.StartAndExpand,
                                        VerticalOptions = LayoutOptions.CenterAndExpand,
                                        Children = {
                                            (txtNoInternet = new ExtendedLabel {
                                                HorizontalOptions = LayoutOptions.StartAndExpand,
                                                VerticalOptions = LayoutOptions.FillAndExpand,
                                                HorizontalTextAlignment = TextAlignment.Center,
                                                FontFamily = "Montserrat-Regular",
                                                FontSize = 12,
                                                TextColor = Color.FromHex("FFF")
                                            })
                                        }
                                    },
                                    (btnDismiss = new ExtendedButton {
                                        HorizontalOptions = LayoutOptions.End,
                                        VerticalOptions = LayoutOptions.FillAndExpand,
                                        Text = "Dismiss",
                                        BackgroundColor = Color.Transparent,
                                        TextColor = Color.FromHex("FFF"),
                                        FontFamily = "Montserrat-Regular"
                                    })
                                }
                            }),
                            (stkBottomBar = new StackLayout {
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                VerticalOptions = LayoutOptions.End,
                                BackgroundColor = Color.FromHex("132437"),
                                HeightRequest = 45
                            })
                        }
                    }
                }
            };
            // Wired here because btnDismiss is only reachable through the local assigned inside
            // the initializer.
            btnDismiss.Clicked += btn_DismissNoInternet;
            return mainGrid;
        }
    }
}
