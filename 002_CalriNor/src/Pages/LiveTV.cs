/*
 * Hosts a live TV stream in a full-page web view, with a header, a footer menu, a no-internet
 * banner and a button that rotates the screen between portrait and landscape. The constructor
 * builds the layout through pageContent and subscribes to connectivity changes. On the first
 * appearance OnAppearing fills the header and footer and calls CardBinding, which places the video
 * and the rotate button in stkMainView. OnDisappearing clears the stream source and forces
 * portrait. OnSizeAllocated treats a wider size as landscape and hides the header and footer.
 */
using System;
using Xamarin.Forms;
using FFImageLoading.Forms;
using CalriNor.Common;
using static CalriNor.Common.CommonFunctions;
using Refractored.XamForms.PullToRefresh;
using CalriNor.Controls;

namespace CalriNor.Pages
{
    public class LiveTV : ContentPage
    {
        /// <summary>
        /// True until the page first disappears other than by the back button; while true,
        /// OnAppearing builds header, footer and video, and afterwards it only reloads the stream
        /// so those views are not added a second time.
        /// </summary>
        bool _OnAppearing = true;
        /// <summary>
        /// Builds the header and footer menu views that OnAppearing and the connectivity handler
        /// insert.
        /// </summary>
        CardsLibrary objCardsLibrary = new CardsLibrary();
        public string pageName = "LiveTV";
        /// <summary>
        /// Set by OnBackButtonPressed before it pops, so OnDisappearing can tell a back press from
        /// leaving for another page.
        /// </summary>
        bool IsBackButtonPressed = false;
        /// <summary>
        /// Created once by loadVideoData and reused, so reloading or rebuilding the layout keeps
        /// the same web view.
        /// </summary>
        ExtendedWebView web;
        /// <summary>
        /// Overlay control whose icon shows the rotate direction; the constructor attaches the tap
        /// handler that switches orientation.
        /// </summary>
        FontAwesomeLabel btnExpandAndCollapse = new FontAwesomeLabel()
        {
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.CenterAndExpand,
            TextColor = Color.White,
            FontSize = 20,
            Opacity = 1,
        };
        /// <summary>
        /// Screen size copied from App at construction; OnDisappearing writes it back, undoing the
        /// values OnSizeAllocated stores while this page rotates.
        /// </summary>
        public int ScreenWidth;
        public int ScreenHeight;
        /// <summary>
        /// pageContent replaces this instance with a new label, and the new one is the label placed
        /// in the banner.
        /// </summary>
        ExtendedLabel txtNoInternet = new ExtendedLabel()
        {
            HorizontalOptions = LayoutOptions.StartAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand,
            HorizontalTextAlignment = TextAlignment.Center,
            FontFamily = "Montserrat-Regular",
            FontSize = 12,
            TextColor = Color.FromHex("FFF")
        };
        /// <summary>
        /// Assigned only inside pageContent, so they stay null until the constructor has called it.
        /// </summary>
        StackLayout stkHeader, stkBottomBar, stkfooterBar, stkNoInternet, prgHomeSlider, stkHeaderMain;
        /// <summary>
        /// Grid that holds the web view and the rotate button in the same cell, so the button is
        /// drawn over the video.
        /// </summary>
        Grid stkMainView = new Grid()
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand,
            BackgroundColor = Color.Black
        };

        public LiveTV()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetBackButtonTitle(this, "");
            NavigationPage.SetHasBackButton(this, false);
            this.BackgroundColor = Color.Black;
            this.Content = pageContent();
            Plugin.Connectivity.CrossConnectivity.Current.ConnectivityChanged += Current_ConnectivityChanged;
            // Runs after pageContent, so the text lands on the label that pageContent put into the
            // banner rather than on the field initializer's label.
            txtNoInternet.Text = ServerAPIConfig.Message_no_internet;
            // Stores this page's navigation in the shared _Navigation; OnDisappearing sets it back
            // to null.
            _Navigation = this.Navigation;

            // Captures the size before any rotation on this page so it can be restored when the
            // page leaves.
            ScreenWidth = App.ScreenWidth;
            ScreenHeight = App.ScreenHeight;
           
            TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += btnExpandAndCollapse_Clicked;
            btnExpandAndCollapse.GestureRecognizers.Add(tapGestureRecognizer);
        }
        bool isFooterClick = false;
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Removing before adding keeps a single handler attached, even though the constructor
            // has already subscribed once.
            Plugin.Connectivity.CrossConnectivity.Current.ConnectivityChanged -= Current_ConnectivityChanged;
            Plugin.Connectivity.CrossConnectivity.Current.ConnectivityChanged += Current_ConnectivityChanged;
            // Re-enables the footer buttons, whose guard stays set after the first tap until the
            // page appears again.
            isFooterClick = false;
            try { DependencyService.Get<IGTManager>().Track_App_Page("LiveTV"); } catch { }
            (Application.Current.MainPage as MasterDetailPage).IsGestureEnabled = true;
            btnExpandAndCollapse.Text = Controls.Icon.collapsing;
            // The first appearance builds the header, footer and video; later ones only reload the
            // stream, because OnDisappearing set the web view source to an empty string.
            if (_OnAppearing)
            {
                try
                {
                    stkHeader.Children.Add(objCardsLibrary.Header("Live TV", pageName, false, LeftMenu_Click));
                    stkBottomBar.Children.Add(objCardsLibrary.FooterMenu1(StkHome_Click, StkTrending_Click, AddPost_Click, null, Notification_Click));
                    CardBinding();                    
                }
                catch { }
            }
            else
            {
                if (web != null)
                {
                    loadVideoData();
                }
                prgHomeSlider.IsVisible = false;
                stkMainView.IsVisible = true;
            }

            // Resets the toggle so the next tap of the rotate button switches to landscape.
            App.DeviceScreenOrientation = true;
        }

        protected override void OnDisappearing()
        {
            try
            {
                // Only leaving for another page marks the page as built; after a back press the
                // flag stays as it was.
                if (!IsBackButtonPressed)
                {
                    _OnAppearing = false;
                }

                IsBackButtonPressed = false;
                // Unsubscribing here pairs with the constructor's subscription. OnAppearing
                // subscribes again, so connectivity changes reach this page whenever it is shown.
                Plugin.Connectivity.CrossConnectivity.Current.ConnectivityChanged -= Current_ConnectivityChanged;
                _Navigation = null;
                if (web != null)
                {
                    // Clearing the source stops the stream while the page is hidden; OnAppearing
                    // loads it again through loadVideoData.
                    web.Source = "";
                }
                this.BindingContext = null;
                // Restores the size captured in the constructor so the next OnSizeAllocated
                // compares against the portrait values.
                App.ScreenWidth = ScreenWidth;
                App.ScreenHeight = ScreenHeight;

                // Forces portrait so the next page never opens in the landscape set by the rotate
                // button.
                DependencyService.Get<Common.DeviceOrientation.IDeviceOrientation>().SetPortraitOrientation();
                base.OnDisappearing();
                GC.Collect();
            }
            catch { }
        }
        protected override bool OnBackButtonPressed()
        {
            base.OnBackButtonPressed();
            // Set before popping so the OnDisappearing triggered by the pop sees it.
            IsBackButtonPressed = true;
            // Goes straight to the root page without animation; returning true stops the
            // platform's default back handling.
            Navigation.PopToRootAsync(false);
            return true;
        }
        /// <summary>
        /// Places the video and rotate button when connected, otherwise shows the banner; every
        /// path, including the catch, hides the loading spinner and shows the main view.
        /// </summary>
        void CardBinding()
        {
            try
            {
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    stkNoInternet.IsVisible = false;
                  
                    // Added first so the button stack added below is drawn on top of the video in
                    // the same grid cell.
                    stkMainView.Children.Add(loadVideoData());
                    StackLayout btnexpand = new StackLayout()
                    {
                        HorizontalOptions = LayoutOptions.End,
                        VerticalOptions = LayoutOptions.Start,
                        Padding = new Thickness(0, 10, 0, 0)
                    };

                    // A 30 by 30 half-transparent black square behind the icon, kept at the top
                    // right by the outer stack's End and Start options.
                    StackLayout stkexpand = new StackLayout()
                    {
                        HorizontalOptions = LayoutOptions.End,
                        VerticalOptions = LayoutOptions.Start,
                        BackgroundColor = Color.FromHex("#000"),
                        WidthRequest = 30,
                        HeightRequest = 30,
                        Opacity = .5
                    };
                    stkexpand.Children.Add(btnExpandAndCollapse);
                    btnexpand.Children.Add(stkexpand);
                    stkMainView.Children.Add(btnexpand);
                }
                else
                {
                    stkNoInternet.IsVisible = true;
                }
                prgHomeSlider.IsVisible = false;
                stkMainView.IsVisible = true;
            }
            catch { prgHomeSlider.IsVisible = false; stkMainView.IsVisible = true; }

        }
        /// <summary>
        /// On reconnect, header, footer and main view are cleared and built again, so repeated
        /// reconnections do not stack duplicate views; on disconnect only the banner is shown and
        /// the video is left in place.
        /// </summary>
        void Current_ConnectivityChanged(object sender, Plugin.Connectivity.Abstractions.ConnectivityChangedEventArgs e)
        {
            try
            {
                if (e.IsConnected)
                {
                    stkNoInternet.IsVisible = false;
                    try
                    {
                        stkMainView.Children.Clear();
                        stkHeader.Children.Clear();
                        stkBottomBar.Children.Clear();
                        stkHeader.Children.Add(objCardsLibrary.Header("Live TV", pageName, false, LeftMenu_Click));
                        stkBottomBar.Children.Add(objCardsLibrary.FooterMenu1(StkHome_Click, StkTrending_Click, AddPost_Click, null, Notification_Click));
                        // CardBinding reuses the existing web view from loadVideoData, so only one
                        // video instance exists across rebuilds.
                        CardBinding();
                    }

                    catch { }
                }
                else
                {
                    stkNoInternet.IsVisible = true;
                }
            }
            catch { }
        }


        /// <summary>
        /// Hides the banner only; it shows again on the next disconnect event or CardBinding
        /// without a connection.
        /// </summary>
        void btn_DismissNoInternet(object sender, System.EventArgs e)
        {
            stkNoInternet.IsVisible = false;
        }

        /// <summary>
        /// Creates the web view on first call and on every call sets the stream address for Android
        /// or iOS; on other platforms the previous source is kept. Always returns the same
        /// instance.
        /// </summary>
        public ExtendedWebView loadVideoData()
        {
            if (web == null)
            {
                web = new ExtendedWebView() { BackgroundColor = Color.Black };
            }
            if (Device.OS == TargetPlatform.Android)
            {
                web.Source = ServerAPIConfig.LivetvAndroid;
            }
            else if (Device.OS == TargetPlatform.iOS)
            {
                web.Source = ServerAPIConfig.LivetviOS;
            }
            return web;
        }
        #region "Click Events"
        /// <summary>
        /// Records the event, then opens the side menu of the application's master-detail page.
        /// </summary>
        void LeftMenu_Click(object sender, EventArgs e)
        {
            try { DependencyService.Get<IGTManager>().Track_App_Event("App_Header_List", "Left Navigation"); } catch { }
            try
            {
                (Application.Current.MainPage as MasterDetailPage).IsPresented = true;
            }
            catch (Exception ex) { }
        }


        /// <summary>
        /// Each footer handler checks and sets isFooterClick first, so a second tap cannot push
        /// another page before OnAppearing resets the flag.
        /// </summary>
        void StkHome_Click(object sender, System.EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;
                try { DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "Home"); } catch { }
                try
                {
                    Navigation.PushAsync(new HomePage(""));
                }
                catch (Exception ex) { }
            }
        }
        /// <summary>
        /// The only footer handler that awaits its push.
        /// </summary>
        async void StkTrending_Click(object sender, System.EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;
                try { DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "Videos"); } catch { }
                try
                {

                    await this.Navigation.PushAsync(new Videos("footer_"));
                }
                catch (Exception ex) { }
            }
        }
        /// <summary>
        /// Tracked as "States"; pushes the category page with the fixed arguments shown.
        /// </summary>
        void AddPost_Click(object sender, System.EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;

                try { DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "States"); } catch { }
                try
                {
                    Navigation.PushAsync(new CategoryPage("राज्य", false, "119", "state-news", "footer_"));
                }
                catch (Exception ex) { }
            }
        }
        /// <summary>
        /// Tracked as "E-Paper"; pushes the web view page.
        /// </summary>
        void Notification_Click(object sender, System.EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;

                try { DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "E-Paper"); } catch { }
                try
                {
                    Navigation.PushAsync(new WebViewPage());
                }
                catch (Exception ex) { }
            }
        }
        /// <summary>
        /// Sets the guard and records the event but pushes no page.
        /// </summary>
        void UserProfile_Click(object sender, System.EventArgs e)
        {
           
            if (!isFooterClick)
            {
                isFooterClick = true;
                try { DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "Live TV"); } catch { }
            }
        }
        #endregion

        /// <summary>
        /// Called by OnSizeAllocated for landscape so the video fills the screen.
        /// </summary>
        public void HideHeaderFooter()
        {
            stkHeader.IsVisible = false;
            stkBottomBar.IsVisible = false;
        }

        public void ShowHeaderFooter()
        {
            stkHeader.IsVisible = true;
            stkBottomBar.IsVisible = true;
        }
        /// <summary>
        /// Forms reports -1 before layout, so those calls are skipped. A change is acted on only
        /// when width and height both differ from App's stored values, so a change in one dimension
        /// alone is ignored. Example: stored 360 by 640, new 640 by 360; 640 is wider, so
        /// landscape: header and footer hidden. Back to 360 by 640: 360 is narrower, so they show
        /// again with the expand icon.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // Casting to int drops the fraction, so the comparison with the stored integer size
            // works on whole units.
            int w = (int)width;
            int h = (int)height;

            if (w != -1)
            {
                if (App.ScreenWidth != w && App.ScreenHeight != h)
                {
                    if (w > App.ScreenWidth)
                    {
                        App.ScreenWidth = w;
                        App.ScreenHeight = h;
                        btnExpandAndCollapse.Text = Controls.Icon.collapsing;
                        HideHeaderFooter();
                    }
                    else
                    {
                        App.ScreenWidth = w;
                        App.ScreenHeight = h;
                        btnExpandAndCollapse.Text = Controls.Icon.expand;
                        ShowHeaderFooter();
                    }
                }
            }
        }
        /// <summary>
        /// The flag is true when the next tap should go to landscape; it is flipped after each
        /// call, so taps alternate between landscape and portrait.
        /// </summary>
        void btnExpandAndCollapse_Clicked(object sender, EventArgs e)
        {
            if (App.DeviceScreenOrientation)
            {
                DependencyService.Get<Common.DeviceOrientation.IDeviceOrientation>().SetLandscapeOrientation();
            }
            else
            {
                DependencyService.Get<Common.DeviceOrientation.IDeviceOrientation>().SetPortraitOrientation();
            }
            App.DeviceScreenOrientation = !App.DeviceScreenOrientation;
        }

        /// <summary>
        /// Lays out the page in an outer grid whose three children share one cell: the header and
        /// main view stacked vertically, the loading spinner over them, and the footer bar at the
        /// bottom, with later children drawn on top.
        /// </summary>
        Grid pageContent()
        {
            Grid grid = new Grid()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0),
            };

            StackLayout mainPage = new StackLayout()
            {
                Padding = new Thickness(0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };
            // Loading spinner shown over the content until CardBinding or OnAppearing hides it.
            prgHomeSlider = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                BackgroundColor = Color.FromHex("eeeeee"),
            };
            var actInd = new ActivityIndicator
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                IsVisible = true,
                IsRunning = true,
                Color = Color.FromHex("132437")
            };
            prgHomeSlider.Children.Add(actInd);

            stkHeaderMain = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Spacing = 0
            };

            // Filled with the header view by OnAppearing or the connectivity handler, and hidden
            // in landscape.
            stkHeader = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                HeightRequest = 55,
                BackgroundColor = Color.FromHex("132437"),
            };
            stkHeaderMain.Children.Add(stkHeader);

            // Holds the extra strip, the no-internet banner and the footer menu, in that order
            // from top to bottom.
            stkfooterBar = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                Spacing = 0
            };
            StackLayout stkMoreApps = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = Color.FromHex("eeeeee")
            };
            // Hidden by default; shown by CardBinding or the connectivity handler when offline,
            // and hidden by the Dismiss button.
            stkNoInternet = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                Orientation = StackOrientation.Horizontal,
                BackgroundColor = Color.FromHex("000000"),
                IsVisible = false,
                Padding = new Thickness(10, 0, 10, 0)
            };
            StackLayout stkMsg = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };
            txtNoInternet = new ExtendedLabel()
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                FontFamily = "Montserrat-Regular",
                FontSize = 12,
                TextColor = Color.FromHex("FFF")
            };
            stkMsg.Children.Add(txtNoInternet);

            ExtendedButton btn_Dismiss = new ExtendedButton()
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Text = "Dismiss",
                BackgroundColor = Color.Transparent,
                TextColor = Color.FromHex("FFF"),
                FontFamily = "Montserrat-Regular",
            };
            btn_Dismiss.Clicked += btn_DismissNoInternet;
            stkNoInternet.Children.Add(stkMsg);
            stkNoInternet.Children.Add(btn_Dismiss);

            // Filled with the footer menu by OnAppearing or the connectivity handler, and hidden
            // in landscape.
            stkBottomBar = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = Color.FromHex("132437"),
                HeightRequest = 45

            };

            stkfooterBar.Children.Add(stkMoreApps);
            stkfooterBar.Children.Add(stkNoInternet);
            stkfooterBar.Children.Add(stkBottomBar);

            mainPage.Children.Add(stkHeaderMain);
            // The main view sits below the header in the vertical stack, so the video starts under
            // the 55-unit header.
            mainPage.Children.Add(stkMainView);
            grid.Children.Add(mainPage);
            // Added after the content so the spinner draws above it.
            grid.Children.Add(prgHomeSlider);
            grid.Children.Add(stkfooterBar);
            return grid;
        }

    }
}
