/*
 * Shows a static "about" page. The constructor builds a layered grid holding a hidden content
 * area, a loading spinner, a header bar and a footer. On the first appearance the page asks
 * StaticPagesViewModel for the "about" content, and when the view model's event delivers it, the
 * HTML is placed in a web view inside a scroll view. The _OnAppearing flag, cleared in
 * OnDisappearing, and the stkAll field decide whether a later appearance reveals content already
 * built or requests it again. Scrolling slides the header and footer out of view and back,
 * connectivity changes toggle a dismissible no-internet strip, and header and footer taps log an
 * analytics event before pushing another page.
 */
using FFImageLoading.Forms;
using Plugin.Connectivity;
using CalriNor.Common;
using CalriNor.Controls;
using CalriNor.Interface;
using CalriNor.Model;
using CalriNor.ViewModel;
using System;
using Xamarin.Forms;

namespace CalriNor.Pages
{
    /// <summary>
    /// A page whose layout is built once in the constructor, while its content arrives later
    /// through the view model's GetStaticAboutHandle event.
    /// </summary>
    public class AboutUs : ContentPage
    {
        #region Global Variables
        /// <summary>
        /// Stays true until the first OnDisappearing, and while true OnAppearing builds the header
        /// and footer and requests the content.
        /// </summary>
        bool _OnAppearing = true;
        /// <summary>
        /// Supplies the header and footer views, which receive their click handlers from this page.
        /// </summary>
        CardsLibrary objCardsLibrary = new CardsLibrary();
        StaticPagesViewModel objStaticPagesViewModel = new StaticPagesViewModel();
        /// <summary>
        /// Stays null until CardBinding first runs, so OnAppearing uses it to tell whether content
        /// has ever arrived.
        /// </summary>
        StackLayout stkAll;
        /// <summary>
        /// A single scroll view that every binding reuses; its Scrolled event drives the sliding of
        /// the header and footer.
        /// </summary>
        ScrollView scrPage = new ScrollView();
        /// <summary>
        /// The offset from the previous Scrolled event, which scrPage_Scrolled compares with
        /// CurrentScrollPosition to find the scroll direction.
        /// </summary>
        double PrvScrollPosition = 0;
        double CurrentScrollPosition = 0;
        /// <summary>
        /// Resolved in the constructor; if the lookup throws, it stays null, and every tracking
        /// call through it sits in its own try/catch.
        /// </summary>
        readonly IGTManager _GTManager;
        string pageName = "AboutUs";
        /// <summary>
        /// Reset on every appearance and set by the first footer tap, so any further footer taps
        /// are ignored until the page appears again.
        /// </summary>
        bool isFooterClick;
        /// <summary>
        /// Its text comes from ServerAPIConfig.Message_no_internet in the constructor.
        /// </summary>
        ExtendedLabel txtNoInternet = new ExtendedLabel
        {
            HorizontalOptions = LayoutOptions.StartAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand,
            HorizontalTextAlignment = TextAlignment.Center,
            FontFamily = "Montserrat-Regular",
            FontSize = 12,
            TextColor = Color.FromHex("FFF")
        };
        #endregion

        #region Global Controls
        StackLayout stkHeader;
        StackLayout stkBottomBar;
        StackLayout stkfooterBar;
        StackLayout stkNoInternet;
        /// <summary>
        /// Holds the running activity indicator, which sits over the content area until the content
        /// is bound.
        /// </summary>
        StackLayout prgHomeSlider;
        StackLayout stkHeaderMain;
        /// <summary>
        /// Starts hidden and is shown only once content is bound or already exists, at which point
        /// the spinner is hidden.
        /// </summary>
        StackLayout stkMainView = new StackLayout
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand,
            IsVisible = false
        };
        #endregion

        #region Constructor
        public AboutUs()
        {
            //hides navigation bar
            NavigationPage.SetHasNavigationBar(this, false);

            //hides Back Button - appear only in Master Controller
            NavigationPage.SetBackButtonTitle(this, "");
            NavigationPage.SetHasBackButton(this, false);

            // The field initializer has already created the label, so only its text needs setting
            // here.
            txtNoInternet.Text = ServerAPIConfig.Message_no_internet;

            //page background
            BackgroundColor = Color.White;

            //set page design
            this.Content = pageContent();

            //add google analytics implementation
            try
            {
                // An exception here is swallowed and leaves _GTManager null.
                _GTManager = DependencyService.Get<IGTManager>();
            }
            catch { }

            //Set Header
            CommonFunctions.Android_HeadBanner_ListingUnitId = string.Empty;
            // These shared static ad unit ids are emptied during construction, so any code that
            // reads them afterwards sees empty strings.
            CommonFunctions.IOS_HeadBanner_ListingUnitId = string.Empty;

            //Set Interstitial
            CommonFunctions.Android_InterstitialUnitId = string.Empty;
            CommonFunctions.IOS_InterstitialUnitId = string.Empty;
        }

        /// <summary>
        /// All four children are added to the grid without a row or column, so they share one cell
        /// and overlap, with later children drawn above earlier ones.
        /// </summary>
        private Grid pageContent()
        {
            Grid grdAll = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0)
            };

            #region :::::::::::::  Header  :::::::::::::::::
            StackLayout stkMain = new StackLayout
            {
                Padding = new Thickness(0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // Adds the hidden main view, which CardBinding later fills with the scroll view.
            stkMain.Children.Add(stkMainView);
            prgHomeSlider = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                BackgroundColor = Color.FromHex("eeeeee")
            };
            ActivityIndicator actInd = new ActivityIndicator
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                IsVisible = true,
                IsRunning = true,
                Color = Color.FromHex("132437")
            };
            prgHomeSlider.Children.Add(actInd);


            //Header
            stkHeaderMain = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Spacing = 0
            };

            // Stays empty at 55 high until OnAppearing adds the header from CardsLibrary;
            // scrPage_Scrolled moves it vertically.
            stkHeader = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                HeightRequest = 55,
                BackgroundColor = Color.FromHex("132437")
            };
            stkHeaderMain.Children.Add(stkHeader);
            #endregion

            #region : : : : : : :  Bottom Bar : : : : : : : : :
            // Stacks the filler strip, the no-internet strip and the bottom bar, so the scroll
            // handler can slide all three with one translation.
            stkfooterBar = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                Spacing = 0,
            };

            var stkEmpty = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = Color.FromHex("eeeeee")
            };

            // Hidden until Current_ConnectivityChanged reports a lost connection.
            stkNoInternet = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                Orientation = StackOrientation.Horizontal,
                BackgroundColor = Color.FromHex("000000"),
                IsVisible = false,
                Padding = new Thickness(10, 0, 10, 0)
            };

            StackLayout sl = new StackLayout
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            sl.Children.Add(txtNoInternet);

            ExtendedButton btnDismissNoInternet = new ExtendedButton
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Text = "Dismiss",
                BackgroundColor = Color.Transparent,
                TextColor = Color.FromHex("FFF"),
                FontFamily = "Montserrat-Regular"
            };
            btnDismissNoInternet.Clicked += btn_DismissNoInternet;

            stkNoInternet.Children.Add(sl);
            stkNoInternet.Children.Add(btnDismissNoInternet);

            // Left empty here and filled with the footer menu on the first appearance.
            stkBottomBar = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = Color.FromHex("132437"),
                HeightRequest = 45
            };

            #endregion

            stkfooterBar.Children.Add(stkEmpty);
            stkfooterBar.Children.Add(stkNoInternet);
            stkfooterBar.Children.Add(stkBottomBar);

            // The order sets the drawing order: content at the bottom, then the spinner, then the
            // header and footer on top.
            grdAll.Children.Add(stkMain);
            grdAll.Children.Add(prgHomeSlider);
            grdAll.Children.Add(stkHeaderMain);
            grdAll.Children.Add(stkfooterBar);
            return grdAll;
        }
        #endregion
        /// <summary>
        /// Subscribes to connectivity changes on every appearance, matching the unsubscribe in
        /// OnDisappearing, so only one subscription is live while the page is shown.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            isFooterClick = false;
            //check Connectivity
            CrossConnectivity.Current.ConnectivityChanged += Current_ConnectivityChanged;
            //track app screen
            try
            {
                // Tracks the fixed name "About", not the pageName field.
                _GTManager.Track_App_Page("About");
            }
            catch { }


            //Open Gesture
            ((MasterDetailPage)Application.Current.MainPage).IsGestureEnabled = true;

            // The header, footer and data request are built only on the first appearance. After
            // OnDisappearing clears the flag, later appearances reveal the content already built,
            // or request the data again if it never arrived.
            if (_OnAppearing)
            {
                try
                {
                    // The header receives LeftMenu_Click and Search_Click, and the footer receives
                    // the five footer handlers below.
                    stkHeader.Children.Add(objCardsLibrary.Header("", pageName, false,
                        LeftMenu_Click, null, Search_Click, null, false));
                    stkBottomBar.Children.Add(objCardsLibrary.FooterMenu1(StkHome_Click, StkTrending_Click, AddPost_Click, UserProfile_Click, Notification_Click));
                    // Subscribing before the request means a result raised during GetStaticPages
                    // reaches the handler.
                    objStaticPagesViewModel.GetStaticAboutHandle += objStaticPagesViewModel_GetStaticAboutHandle;
                    objStaticPagesViewModel.GetStaticPages("about");
                    NavigationPage.SetHasBackButton(this, false);
                }
                catch { }
            }
            else if (stkAll == null)
            {
                // The handler must be added again because OnDisappearing removed it.
                objStaticPagesViewModel.GetStaticAboutHandle += objStaticPagesViewModel_GetStaticAboutHandle;
                objStaticPagesViewModel.GetStaticPages("about");
            }
            else
            {
                // The content already exists, so the spinner is hidden and the built content shown
                // without a new request.
                prgHomeSlider.IsVisible = false;
                stkMainView.IsVisible = true;
            }
        }

        /// <summary>
        /// The view model raises this event with the result as the event args. The UI update is
        /// posted to the main thread, while the interstitial check below runs right away on the
        /// calling thread. If the args are not a StaticPagesModel or Data is null or empty, nothing
        /// is bound and the spinner stays visible.
        /// </summary>
        void objStaticPagesViewModel_GetStaticAboutHandle(object sender, EventArgs e)
        {
            try
            {
                Device.BeginInvokeOnMainThread(() => {
                    StaticPagesModel staticPages = e as StaticPagesModel;
                    if (staticPages != null)
                    {
                        if (!string.IsNullOrEmpty(staticPages.Data))
                        {
                            CardBinding(staticPages.Data);
                            prgHomeSlider.IsVisible = false;
                            stkMainView.IsVisible = true;
                        }
                    }
                });
                #region :::: Interstitial :::::::
                try
                {
                    // IAdInterstitial is resolved only when the two shared counters are equal.
                    if (CommonFunctions.interstitialCount == CommonFunctions.interstitialAPICount)
                    {
                        DependencyService.Get<IAdInterstitial>();
                    }
                }
                catch { }
                #endregion
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Wraps the HTML in a web view between a 70-high top spacer, which clears the 55-high
        /// header, and a 30-high bottom spacer. The replacements run in order. For example,
        /// "&amp;lt;p&amp;gt;A&amp;lt;br/&amp;gt;B\n&amp;lt;/p&amp;gt;" becomes
        /// "&lt;p&gt;A&lt;br/&gt;B\n&lt;/p&gt;" after the entities are decoded, then
        /// "&lt;p&gt;AB&lt;/p&gt;" once breaks and newlines are removed. Because decoding comes
        /// before break removal, encoded breaks are stripped as well.
        /// </summary>
        private void CardBinding(string _data)
        {
            scrPage.Scrolled += scrPage_Scrolled;
            StackLayout stklayout = new StackLayout
            {
                Padding = new Thickness(10,0,0,0),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children =
                                {
                                    new StackLayout
                                    {
                                        HeightRequest = 70
                                    },
                                     new ExtendedWebView
                                    {
                                        Source = new HtmlWebViewSource
                                        {
                                            Html = _data.Replace("\\","").Replace("&lt;","<").Replace("&gt;",">").Replace("<br/>","").Replace("<br>","").Replace("\n","")
                                        },
                                        VerticalOptions = LayoutOptions.FillAndExpand,
                                        HorizontalOptions = LayoutOptions.FillAndExpand
                                    },
                                       new StackLayout
                                    {
                                        HeightRequest = 30,
                                    }
                                }
            };
            // stkAll is created on the first binding and reused after that, which also marks the
            // content as arrived for OnAppearing.
            if (stkAll == null)
            {
                stkAll = new StackLayout
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
            }
            // Removing stkAll's children prevents the scroll view from being added to it twice
            // when content is bound again.
            stkAll.Children.Clear();

            scrPage.Content = stklayout;
            stkAll.Children.Add(scrPage);
            // Places the content in the hidden main view, which the calling handler then shows.
            stkMainView.Children.Add(stkAll);
        }

        /// <summary>
        /// Removing both handlers stops view-model and connectivity events from reaching the page
        /// while it is not shown.
        /// </summary>
        protected override void OnDisappearing()
        {
            try
            {
                objStaticPagesViewModel.GetStaticAboutHandle -= objStaticPagesViewModel_GetStaticAboutHandle;
                CrossConnectivity.Current.ConnectivityChanged -= Current_ConnectivityChanged;
                // Clearing the flag means that later appearances skip rebuilding the header and
                // footer, and request the data again only if it never arrived.
                _OnAppearing = false;
                this.BindingContext = null;

                base.OnDisappearing();
                GC.Collect();
            }
            catch { }
        }

        /// <summary>
        /// The strip's visibility follows IsConnected on each change, so after Dismiss it comes
        /// back only when a later change reports a lost connection.
        /// </summary>
        private void Current_ConnectivityChanged(object sender, Plugin.Connectivity.Abstractions.ConnectivityChangedEventArgs e)
        {
            if (e.IsConnected)
            {
                stkNoInternet.IsVisible = false;
            }
            else
            {
                stkNoInternet.IsVisible = true;
            }
        }

        /// <summary>
        /// Hides the strip until the next change to disconnected.
        /// </summary>
        private void btn_DismissNoInternet(object sender, EventArgs e)
        {
            stkNoInternet.IsVisible = false;
        }

        /// <summary>
        /// Opens the master menu by setting IsPresented on the main MasterDetailPage.
        /// </summary>
        private void LeftMenu_Click(object sender, EventArgs e)
        {
            //track GA
            try
            {
                _GTManager.Track_App_Event("App_Header_List", "Left Navigation");
            }
            catch { }

            //navigate
            try
            {
                ((MasterDetailPage)Application.Current.MainPage).IsPresented = true;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Pushes a new SearchPage onto the navigation stack after tracking the tap.
        /// </summary>
        private void Search_Click(object sender, EventArgs e)
        {
            //track GA
            try
            {
                _GTManager.Track_App_Event("App_Header_List", "search");
            }
            catch { }

            //navigate
            try
            {
                Navigation.PushAsync(new SearchPage());
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// At or above the top, both bars return to rest. Scrolling down moves the header up 50 and
        /// the footer down 50, leaving 5 of the 55-high header visible. Scrolling up keeps them
        /// hidden while within 600 of the content's end: with a content height of 2000 and ScrollY
        /// at 1500, 2000 &lt; 2100, so they stay hidden. Scrolling up elsewhere shows them again,
        /// and an unchanged offset moves nothing. The animations run one after another at 70 ms
        /// each, and the previous offset is stored only after they finish.
        /// </summary>
        private async void scrPage_Scrolled(object sender, ScrolledEventArgs e)
        {
            CurrentScrollPosition = e.ScrollY;
            if (e.ScrollY < 0 || e.ScrollY == 0)
            {
                await stkHeader.TranslateTo(0, 0, 70);

                await stkfooterBar.TranslateTo(0, 0, 70);

            }
            else
            {
                if (CurrentScrollPosition > PrvScrollPosition)
                {
                    await stkHeader.TranslateTo(0, -50, 70);

                    await stkfooterBar.TranslateTo(0, 50, 70);
                }
                else if (((ScrollView)sender).ContentSize.Height < e.ScrollY + 600)
                {
                    await stkHeader.TranslateTo(0, -50, 70);
                    await stkfooterBar.TranslateTo(0, 50, 70);
                }
                else
                {
                    if (PrvScrollPosition > CurrentScrollPosition)
                    {
                        await stkHeader.TranslateTo(0, 0, 70);

                        await stkfooterBar.TranslateTo(0, 0, 70);
                    }
                }
            }
            PrvScrollPosition = CurrentScrollPosition;
        }

        #region Menu Controls Click
        /// <summary>
        /// Each footer handler checks and sets the shared isFooterClick flag before tracking and
        /// navigating. This one logs "Home" and pushes a HomePage.
        /// </summary>
        void StkHome_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;

                try
                {
                    _GTManager.Track_App_Event("App Footer", "Home");
                }
                catch { }
                try
                {
                    Navigation.PushAsync(new HomePage(""));
                }
                catch (Exception ex)
                {
                }
            }
        }

        /// <summary>
        /// Resolves IGTManager afresh instead of using _GTManager, logs "Videos", and awaits the
        /// push of a Videos page.
        /// </summary>
        private async void StkTrending_Click(object sender, EventArgs e)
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
                catch (Exception ex)
                {
                }
            }
        }

        /// <summary>
        /// Logs "States" and pushes a CategoryPage with fixed arguments.
        /// </summary>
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
                catch (Exception ex)
                {
                }
            }
        }

        /// <summary>
        /// Logs "E-Paper" and pushes a WebViewPage given an empty string.
        /// </summary>
        private void Notification_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;

                try
                {
                    _GTManager.Track_App_Event("App Footer", "E-Paper");
                }
                catch { }
                try
                {
                    Navigation.PushAsync(new WebViewPage(""));
                }
                catch (Exception ex)
                {
                }
            }
        }

        /// <summary>
        /// Logs "Live TV" and pushes a LiveTV page.
        /// </summary>
        void UserProfile_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;
                try
                {
                    _GTManager.Track_App_Event("App Footer", "Live TV");
                }
                catch { }
                try
                {
                    Navigation.PushAsync(new LiveTV());
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion
    }
}
