/*
 * Shows one author's profile block and story list, loading the first page through AuthorViewModel
 * (from an offline cache when one is read) and appending more pages as the user nears the bottom
 * of the scroll. The first appearance adds the header and footer, hooks the scroll handler and
 * starts GetData. The view model's network-feed event builds the whole content in CardBinding, and
 * its paging event appends cards to the same list. The paging offsets, the isloading gate,
 * isPagingEnable and isData are shared by the scroll handler, both event handlers and the
 * connectivity handler, which reloads from scratch when nothing is on screen. Card taps open a
 * detail page chosen by content type, and the guarded footer buttons push other sections.
 */
using CalriNor.Common;
using CalriNor.Controls;
using CalriNor.Interface;
using CalriNor.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using CalriNor.ViewModel;
using FFImageLoading.Forms;

namespace CalriNor.Pages
{
   public class Auther : ContentPage
    {
        #region Global Variables
        bool _OnAppearing = true;
        /// <summary>
        /// Builds the header, footer bar, author block and story cards. The handlers of this page
        /// are passed in as their tap callbacks.
        /// </summary>
        CardsLibrary objCardsLibrary = new CardsLibrary();
        DateTime lastSavedDateTime = DateTime.Now.ToLocalTime().AddDays(-1);

        /// <summary>
        /// Author id. It is sent with every load and paging request, and it is also the key of the
        /// offline JSON cache read in GetData.
        /// </summary>
        private string _sId;
        private string _sName;
        /// <summary>
        /// folderName names the cache folder and goes with the first load. pageName is the header
        /// title and the paging source. authorFeedsType goes with each paging request.
        /// </summary>
        string folderName = "AutherFolder", pageName = "Author", authorType = "author", authorFeedsType= "authorFeeds";
        /// <summary>
        /// Set to 1 after a non-empty load while online, and to 0 when data arrived offline.
        /// Current_ConnectivityChanged acts on a reconnect only while it is 0, which includes the
        /// case where nothing has loaded yet.
        /// </summary>
        int isData;
        #endregion

        #region ViewModel
        /// <summary>
        /// Raises GetNetworkFeedHandle for the first load and GetStorylistPagingByAuthorHandle for
        /// each later page. Both pass an AutherDetailsModel as the event args.
        /// </summary>
        AuthorViewModel AutherVm = new AuthorViewModel();
        #endregion
        #region Global Controls
        /// <summary>
        /// Created on first use in CardBinding. It wraps scrPage and is placed in stkMainView.
        /// </summary>
        StackLayout stkAll;
        ScrollView scrPage = new ScrollView();
        double PrvScrollPosition = 0;
        double CurrentScrollPosition = 0;
        /// <summary>
        /// Holds stkLatestMain. CardBinding adds it to stkContents after the author block.
        /// </summary>
        StackLayout stkLatestPaging = new StackLayout
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
            HorizontalOptions = LayoutOptions.FillAndExpand
        };

        /// <summary>
        /// Receives every batch of story cards, first load and pages alike. New pages therefore
        /// appear below the cards already shown.
        /// </summary>
        StackLayout stkLatestMain = new StackLayout
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            BackgroundColor = Color.White,
            Padding = new Thickness(0, -10, 0, 0)

        };

        /// <summary>
        /// Root of the scrolled content, filled in order: spacer, hidden banner, author block,
        /// story list, then either the loader or the footer spacer.
        /// </summary>
        StackLayout stkContents = new StackLayout
        {
            Padding = new Thickness(10, 10, 10, 0),
            VerticalOptions = LayoutOptions.FillAndExpand,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Spacing = 0

        };
        /// <summary>
        /// Paging window. _start begins at 1 and grows by _limit for each page request (1, 11,
        /// 21…). A reconnect that reloads resets it to 1.
        /// </summary>
        int _start = 1;
        int _limit = 10;
        /// <summary>
        /// Item count of the last non-empty response.
        /// </summary>
        int _isData = 0;
        /// <summary>
        /// Paging gate. It turns false when a page request is sent and true again only when a
        /// non-empty page arrives. An empty page therefore stops any further requests.
        /// </summary>
        private new bool isloading = true;
        #endregion
        #region Global Controls
        /// <summary>
        /// stkLoader stays null until CardBinding creates it. stkFooterSpacing takes the loader's
        /// place at the end of the list while no page is loading.
        /// </summary>
        StackLayout stkLoader, stkFooterSpacing = new StackLayout { HeightRequest = 40 };
        /// <summary>
        /// False after an offline load, so scrolling requests no pages. GetData and a reconnect
        /// turn it back on.
        /// </summary>
        bool isPagingEnable;
        string _GASource;
        /// <summary>
        /// Message label inside the black no-internet bar. It shows offline notices and server
        /// error messages alike.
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
        bool IsErrorVisible;
        /// <summary>
        /// Hidden until CardBinding has built the content. The prgHomeSlider spinner is shown in
        /// its place until then.
        /// </summary>
        RelativeLayout stkMainView = new RelativeLayout
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand,
            IsVisible = false,
        };
        /// <summary>
        /// These are assigned once in pageContent, which the constructor runs, so they exist before
        /// OnAppearing uses them.
        /// </summary>
        StackLayout stkHeader, stkBottomBar, stkfooterBar, stkNoInternet,
          prgHomeSlider, stkHeaderMain;
        #endregion
        #region Constructor
        /// <summary>
        /// The author id drives all loading. The page builds its layout here but loads nothing
        /// until OnAppearing.
        /// </summary>
        public Auther(string sId, string sName)
        {
            NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetBackButtonTitle(this, "");
            NavigationPage.SetHasBackButton(this, false);
            txtNoInternet.Text = ServerAPIConfig.Message_no_internet;
            _sName = sName;
            _sId = sId;
            BackgroundColor = Color.White;
            // Must run before OnAppearing, which adds the header and footer into stkHeader and
            // stkBottomBar created here.
            Content = pageContent();
            // Clears the shared static ad unit ids. The banner built in CardBinding reads its unit
            // id from these values.
            Common.CommonFunctions.Android_HeadBanner_ListingUnitId = string.Empty;
            Common.CommonFunctions.IOS_HeadBanner_ListingUnitId = string.Empty;
            Common.CommonFunctions.Android_InterstitialUnitId = string.Empty;
            Common.CommonFunctions.IOS_InterstitialUnitId = string.Empty;
        }
        #endregion
        #region Override Methods
        /// <summary>
        /// The paging handler is removed and attached again on each appearance, and the view-model
        /// handlers stay while the page is hidden, so they are never subscribed twice. The header, footer, scroll handler and first load run only on
        /// the first appearance. After that the existing content is simply shown again.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Lets the footer buttons react again after the user comes back from a page one of
            // them pushed.
            isFooterClick = false;
            try
            {
                _GASource = "Author";
                DependencyService.Get<IGTManager>().Track_App_Page("Author");
            }
            catch { }

            // Paired with the unsubscribe in OnDisappearing, so only the visible page reacts to
            // network changes.
            CrossConnectivity.Current.ConnectivityChanged += Current_ConnectivityChanged;
            ((MasterDetailPage)Application.Current.MainPage).IsGestureEnabled = true;

            AutherVm.GetStorylistPagingByAuthorHandle -= AutherVm_GetStorylistPagingByAuthorHandle;
            AutherVm.GetStorylistPagingByAuthorHandle += AutherVm_GetStorylistPagingByAuthorHandle;
            if (_OnAppearing)
            {
                try
                {
                    // Scroll handler, header, footer and the feed subscription are added only
                    // here, on the first appearance. A later appearance would otherwise stack
                    // duplicates.
                    scrPage.Scrolled += scrPage_Scrolled;
                    stkHeader.Children.Add(objCardsLibrary.Header(pageName, pageName, true, LeftMenu_Click, null, Search_Click, null,false));
                    stkBottomBar.Children.Add(objCardsLibrary.FooterMenu1(StkHome_Click, StkTrending_Click, AddPost_Click, UserProfile_Click, Notification_Click));
                    // Subscribed before GetData so the result of the first load has a handler when
                    // it arrives.
                    AutherVm.GetNetworkFeedHandle += AutherVm_GetNetworkFeedHandle;
                    GetData();

                }
                catch (Exception ex)
                {

                }
            }
            else
            {
                // A later appearance reuses the content already built and only swaps the spinner
                // for it.
                prgHomeSlider.IsVisible = false;
                stkMainView.IsVisible = true;
            }
        }

        protected override void OnDisappearing()
        {
            try
            {
                CrossConnectivity.Current.ConnectivityChanged -= Current_ConnectivityChanged;
                // Marks the page as set up, so the next OnAppearing skips the one-time wiring and
                // load.
                _OnAppearing = false;
                BindingContext = null;
                base.OnDisappearing();
                GC.Collect();
            }
            catch (Exception ex)
            {
            }
        }
        private void Current_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            try
            {
                // On reconnect, the reload runs only when isData is 0 and stkContents is empty.
                // Example: a cached list loaded offline sets isData to 0 but fills stkContents, so
                // reconnecting only turns paging on. If nothing was shown, the page restarts at
                // _start 1 behind the spinner.
                if (e.IsConnected)
                {
                    stkNoInternet.IsVisible = false;
                    if (isData == 0)
                    {
                        isPagingEnable = true;
                        if (stkContents.Children.Count <= 0)
                        {
                            _start = 1;
                            _limit = 10;
                            _isData = 0;
                            prgHomeSlider.IsVisible = true;
                            stkMainView.IsVisible = false;
                            GetData();
                        }
                    }
                }
                else
                {
                    stkNoInternet.IsVisible = true;
                }
            }
            catch(Exception ex)
            {

            }
        }
        /// <summary>
        /// Wired to the Dismiss button of the no-internet bar. It only hides the bar and changes no
        /// loading state.
        /// </summary>
        void btn_DismissNoInternet(object sender, EventArgs e)
        {
            stkNoInternet.IsVisible = false;
        }
        #endregion
        #region Methods
        /// <summary>
        /// Starts the first load of the author's stories. Results are not returned here; they are
        /// rendered only in the view-model event handlers.
        /// </summary>
        private void GetData()
        {
           try
            {
                string sCacheString = string.Empty;
                // Clears earlier content so a reload after reconnecting does not add a second
                // author block and list.
                stkContents.Children.Clear();
                isPagingEnable = true;

                // The offline cache is read when cache refresh is configured or the device is
                // offline. Otherwise an empty string is passed, and the view model gets no cached
                // data.
                if (ServerAPIConfig.RefreshDBTime > 0 || !CrossConnectivity.Current.IsConnected)
                {
                    sCacheString = DependencyService.Get<ISessionService>().GetOfflineJsonData(folderName, _sId);
                }
                AutherVm.GetStorylistByAuthorData(_sId, _start, _limit, folderName, _sId, sCacheString);
                // Offline, paging is turned off so scrolling sends no requests. The bar is shown
                // and the spinner hidden, but stkMainView stays hidden until a response is bound.
                if (!CrossConnectivity.Current.IsConnected)
                {
                    isPagingEnable = false;
                    txtNoInternet.Text = ServerAPIConfig.Message_no_internet;
                    stkNoInternet.IsVisible = true;
                    prgHomeSlider.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Handles each page after the first. The UI work is marshalled to the main thread because
        /// the event may be raised off it.
        /// </summary>
        private void AutherVm_GetStorylistPagingByAuthorHandle(object sender, EventArgs e)
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    AutherDetailsModel objAutherDetailsModel = e as AutherDetailsModel;
                    if (objAutherDetailsModel != null)
                    {
                        if (stkLatestPaging == null) { stkLatestPaging = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand }; }
                        // Any response, even an empty one, ends the loading state. The loader
                        // leaves the list end and the 40-high spacer returns.
                        if (stkContents.Children.Contains(stkLoader)) { stkContents.Children.Remove(stkLoader); stkContents.Children.Add(stkFooterSpacing); }

                        // A non-empty page adds a new card group to stkLatestMain and sets
                        // isloading to true. That lets the next near-bottom scroll request the
                        // following page.
                        if (objAutherDetailsModel.data != null && objAutherDetailsModel.data.Count > 0)
                        {
                            stkNoInternet.IsVisible = false;
                            isData = 1;
                            if (!CrossConnectivity.Current.IsConnected)
                            {
                                isData = 0;
                            }
                            _isData = objAutherDetailsModel.data.Count;
                            stkLatestMain.Children.Add(objCardsLibrary.VerticalCard("",
                                null, null, EodListItem_Click, objAutherDetailsModel.data, "", "", "", ""));
                            stkLatestPaging.Children.Add(stkLatestMain);
                            isloading = true;
                        }
                        else
                        {
                            // An empty page means no more stories. isloading stays false, so
                            // scrPage_Scrolled stops asking for pages.
                            stkLoader.IsVisible = false;
                        }
                    }
                });
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Handles the first load, whether it came from the network or from the cache string. The
        /// work runs on the main thread because it builds views.
        /// </summary>
        private void AutherVm_GetNetworkFeedHandle(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    AutherDetailsModel objAutherDetailsModel = e as AutherDetailsModel;
                    if (objAutherDetailsModel != null)
                    {
                        // An error status shows the server message, but the data check below still
                        // runs. If the data is also empty, the generic error message replaces the
                        // server message.
                        if (objAutherDetailsModel.status == "error")
                        {
                            txtNoInternet.Text = objAutherDetailsModel.msg;
                            stkNoInternet.IsVisible = true;
                            prgHomeSlider.IsVisible = false;
                        }
                        // Data while offline leaves isData at 0, so a later reconnect can still
                        // restart loading if the list is empty.
                        if (objAutherDetailsModel.data != null && objAutherDetailsModel.data.Count > 0)
                        {
                            isData = 1;
                            if (!CrossConnectivity.Current.IsConnected)
                            {
                                isData = 0;
                            }
                            _isData = objAutherDetailsModel.data.Count;

                            CardBinding(objAutherDetailsModel);
                            isloading = true;
                        }
                        else
                        {
                            txtNoInternet.Text = CommonFunctions.ErrorMessage;
                            stkNoInternet.IsVisible = true;
                            prgHomeSlider.IsVisible = false;
                        }
                    }

                    //Interstitial 
                    try
                    {
                        if (CommonFunctions.interstitialCount == CommonFunctions.interstitialAPICount) { DependencyService.Get<CalriNor.Interface.IAdInterstitial>(); }
                    }
                    catch { }


                }
                catch (Exception ex)
                {

                }
            });
        }
        /// <summary>
        /// Opens the story behind a tapped card. The sender's BindingContext is read first as
        /// HomeModel, then as NewsDetailsModel, and the content type and slug come from whichever
        /// matches.
        /// </summary>
        public void EodListItem_Click(object sender, EventArgs e)
        {
            try
            {

                string is_type = "";
                string url = "";
                // dynamic is used because the sender can be any tapped view. A sender without a
                // BindingContext throws at run time, and the outer catch swallows it.
                HomeModel objHomeModel = ((dynamic)sender).BindingContext as HomeModel;
                if (objHomeModel != null)
                {
                    is_type = objHomeModel.content_type_id;
                    url = objHomeModel.Slug;
                    var id = objHomeModel.ID;
                }
                else
                {
                    var objStoryDetailsModel = ((dynamic)sender).BindingContext as NewsDetailsModel;
                    if (objStoryDetailsModel != null)
                    {
                        is_type = objStoryDetailsModel.content_type_id;
                        url = objStoryDetailsModel.slug;
                        var id = objStoryDetailsModel.id;

                    }
                }

                try
                {
                    DependencyService.Get<IGTManager>().Track_App_Event("Story_list", "Story Detail");
                }
                catch { }
                // Content type picks the page: "41" story, "42" photo, "43" slider, "44" video,
                // anything else story. Example: type "42" with slug "abc" tracks
                // "art_author_abc_Photo" and pushes PhotoDetails("abc", "art_author_").
                if (is_type == "41")
                {
                    try
                    {
                        DependencyService.Get<IGTManager>().Track_App_Page("art_author_" + url + "_Story");
                    }
                    catch { }
                    Navigation.PushAsync(new StoryDetails(url, "art_author_"));
                }
                else if (is_type == "42")
                {
                    try
                    {
                        DependencyService.Get<IGTManager>().Track_App_Page("art_author_" + url + "_Photo");
                    }
                    catch { }
                    Navigation.PushAsync(new PhotoDetails(url, "art_author_"));
                }
                else if (is_type == "43")
                {
                    try
                    {
                        DependencyService.Get<IGTManager>().Track_App_Page("art_author_" + url + "_PhotoSlider");
                    }
                    catch { }
                    Navigation.PushAsync(new PhotoSlider(url, "art_author_"));
                }
                else if (is_type == "44")
                {
                    try
                    {
                        DependencyService.Get<IGTManager>().Track_App_Page("art_author_" + url + "_Video");
                    }
                    catch { }
                    Navigation.PushAsync(new VideoDetails("", "Video", url, "art_author_"));
                }
                else
                {
                    try
                    {
                        DependencyService.Get<IGTManager>().Track_App_Page("art_author_" + url + "_Story");
                    }
                    catch { }
                    Navigation.PushAsync(new StoryDetails(url, "art_author_"));
                }


            }
            catch (Exception ex)
            {

            }

        }
        /// <summary>
        /// Share tap on a story card. It takes the short, Twitter and Facebook links and the title
        /// from the same two model types as EodListItem_Click. It passes empty strings when neither
        /// model matches.
        /// </summary>
        public void VerticalShareIcon_Click(object sender, EventArgs e)
        {
            try
            {
                string shorturl = "";
                string tweeturl = "";
                string fbshareurl = "";
                string title = "";
                HomeModel objHomeModel = ((dynamic)sender).BindingContext as HomeModel;
                if (objHomeModel != null)
                {
                    shorturl = objHomeModel.shorten_url;
                    tweeturl = objHomeModel.share_twitter_url;
                    fbshareurl = objHomeModel.share_facebook_url;
                    title = objHomeModel.Title;
                }
                else
                {
                    var objStoryDetailsModel = ((dynamic)sender).BindingContext as NewsDetailsModel;
                    if (objStoryDetailsModel != null)
                    {
                        shorturl = objStoryDetailsModel.shorten_url;
                        tweeturl = objStoryDetailsModel.share_twitter_url;
                        fbshareurl = objStoryDetailsModel.share_facebook_url;
                        title = objStoryDetailsModel.title;
                    }

                }

                DependencyService.Get<ISessionService>().ShareThisApp(shorturl, tweeturl, fbshareurl, title, "Bridelin");
            }
            catch (Exception ex)
            {
            }

        }
        /// <summary>
        /// Builds the page content once from the first response and then shows it in place of the
        /// spinner.
        /// </summary>
        private void CardBinding(AutherDetailsModel objAutherDetailsModel)
        {
            try
            {
                // This is the same collection as stkContents.Children, so Adds through either name
                // keep one order.
                IList<View> parentContainer = stkContents.Children;
                parentContainer.Add(new StackLayout { HeightRequest = 35 });
                #region Ad_Banner Code with Dummy Container So if it is failed then itll not shift to placeholder (+,0) as list is bind vertically.

              
                try
                {
                    #region Ad_Banner Code with Dummy Container
                    StackLayout stkBanner = new StackLayout
                    {
                        VerticalOptions = LayoutOptions.Start
                    };
                    AdBanner adBanner = new AdBanner();
                    // The ad size is chosen by substring: "320x50" gives a standard banner,
                    // "300x250" a medium rectangle. Any other value leaves the AdBanner default.
                    if (CommonFunctions.HeadBanner_adSize.Contains("320x50"))
                    {
                        adBanner.Size = AdBanner.Sizes.Standardbanner;
                    }
                    else if (CommonFunctions.HeadBanner_adSize.Contains("300x250"))
                    {
                        adBanner.Size = AdBanner.Sizes.MediumRectangle;
                    }
                    // Android centres the banner. Other platforms align it to the start with
                    // negative padding that pulls it to the edges.
                    if (Device.OS == TargetPlatform.Android)
                    {
                        stkBanner.HorizontalOptions = LayoutOptions.CenterAndExpand;
                        stkBanner.Padding = new Thickness(0);
                        adBanner.unitId = CommonFunctions.Android_HeadBanner_ListingUnitId;
                    }
                    else
                    {
                        stkBanner.HorizontalOptions = LayoutOptions.StartAndExpand;
                        stkBanner.Padding = new Thickness(-10, -10, 0, -10);
                        adBanner.unitId = CommonFunctions.IOS_HeadBanner_ListingUnitId;
                    }
                    stkBanner.Children.Add(adBanner);
                    adBanner.ParentControl = stkBanner;
                    // The banner container is added hidden, after the spacer and before the author
                    // block, and the banner gets it as ParentControl.
                    stkBanner.IsVisible = false;
                    stkContents.Children.Add(stkBanner);
                    #endregion
                }
                catch { }
                #endregion
                // The author block comes first, then the story list. Later pages go into
                // stkLatestMain, so they appear after these cards.
                parentContainer.Add((objCardsLibrary.Author_Vertical(EodListItem_Click, objAutherDetailsModel)));
                stkLatestMain.Children.Add(objCardsLibrary.VerticalCard("",
                               null, VerticalShareIcon_Click, EodListItem_Click, objAutherDetailsModel.data, "", "", "", ""));
                stkLatestPaging.Children.Add(stkLatestMain);
                stkContents.Children.Add(stkLatestPaging);
                // The loader is created with the first build, online or offline, so the paging
                // that a reconnect turns back on has one to show.
                if (stkLoader == null)
                {
                    stkLoader = new StackLayout
                    {
                        Padding = new Thickness(0, 20, 0, 20),
                        VerticalOptions = LayoutOptions.Fill,
                        HorizontalOptions = LayoutOptions.Center,
                        Children =
                    {
                        new ActivityIndicator
                        {
                            // This loader is added to the end of stkContents by scrPage_Scrolled
                            // when a page request starts, and removed when the page arrives.
                            Color=Color.FromHex("#132437"),
                            IsRunning=true

                        }
                    }
                    };
                }
                // stkAll is reused across calls and cleared first, so scrPage is never its child
                // twice.
                if (stkAll == null) { stkAll = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand }; }
                if (stkAll.Children.Count > 0) { stkAll.Children.Clear(); }

                scrPage.Content = stkContents;
                stkAll.Children.Add(scrPage);
                // Places the scroll area 15 below the top of stkMainView, sized to the full screen
                // width and height stored in App.
                stkMainView.Children.Add(stkAll, Constraint.Constant(0), Constraint.RelativeToParent((parent) => { return 15; }),
        Constraint.RelativeToParent((parent) => { return App.ScreenWidth; }),
        Constraint.RelativeToParent((parent) => { return App.ScreenHeight; }));
                prgHomeSlider.IsVisible = false;
                stkMainView.IsVisible = true;


            }
            catch (Exception ex)
            {
                // Even if building fails, the spinner is hidden so the page does not stay stuck on
                // loading.
                prgHomeSlider.IsVisible = false;
                stkMainView.IsVisible = true;
            }
        }

        private void LeftMenu_Click(object sender, EventArgs e)
        {
            try
            {
                DependencyService.Get<IGTManager>().Track_App_Event("App_Header_List", "Left Navigation");
            }
            catch { }
            try
            {
                // The header's left button pops this page instead of opening a menu.
                Navigation.PopAsync().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
            }
        }

        private void Search_Click(object sender, EventArgs e)
        {
            try
            {
                DependencyService.Get<IGTManager>().Track_App_Event("App_Header_List", "search");
            }
            catch { }
            try
            {
                Navigation.PushAsync(new SearchPage());
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Lets only the first footer tap take effect, so quick double taps push one page.
        /// OnAppearing clears it again.
        /// </summary>
        bool isFooterClick = false;
        private void StkHome_Click(object sender, EventArgs e)
        {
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
                catch (Exception ex)
                {

                }
            }
        }
        /// <summary>
        /// The only footer handler that awaits its push. It opens Videos.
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
        /// Opens the category page for id "119" with the "state-news" slug.
        /// </summary>
        private void AddPost_Click(object sender, EventArgs e)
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
        /// Opens WebViewPage, tracked as the E-Paper event.
        /// </summary>
        private void Notification_Click(object sender, EventArgs e)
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
                    Navigation.PushAsync(new WebViewPage());
                }
                catch (Exception ex)
                {

                }
            }
        }

        /// <summary>
        /// Opens LiveTV, tracked as the Live TV event.
        /// </summary>
        private void UserProfile_Click(object sender, EventArgs e)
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
                catch (Exception ex)
                {

                }
            }
        }
        /// <summary>
        /// Scroll handler that hides the header and footer bar and loads the next page. Scrolling
        /// down slides the header up 50 and the footer down 50 over 70 ms. Scrolling up, or
        /// reaching the top, brings both back. The branches are checked in order, so the paging
        /// branch only runs when the scroll is neither at the top nor moving down by more than 100. Each TranslateTo
        /// is awaited, so the footer starts moving only after the header animation ends.
        /// </summary>
        private async void scrPage_Scrolled(object sender, ScrolledEventArgs e)
        {
            try
            {
                CurrentScrollPosition = e.ScrollY;

                if (e.ScrollY < 0 || e.ScrollY == 0)
                {
                    await stkHeader.TranslateTo(0, 0, 70);
                    await stkfooterBar.TranslateTo(0, 0, 70);
                }
                else if (CurrentScrollPosition > PrvScrollPosition)
                {
                    await stkHeader.TranslateTo(0, -50, 70);
                    await stkfooterBar.TranslateTo(0, 50, 70);

                }
                else if (((ScrollView)sender).ContentSize.Height < (e.ScrollY + 760))
                {
                    await stkHeader.TranslateTo(0, -50, 70);
                    await stkfooterBar.TranslateTo(0, 50, 70);
                    // isloading keeps more scroll events from firing duplicate requests until the
                    // current page returns. isPagingEnable and the connectivity check block
                    // requests offline.
                    if (isloading && CrossConnectivity.Current.IsConnected && isPagingEnable)
                    {
                        isloading = false;
                        // Advances before the request. Example: with _limit 10, a first page at 1
                        // makes this request start at 11.
                        _start = _start + _limit;
                        if (!stkContents.Children.Contains(stkLoader))
                        {
                            stkContents.Children.Add(stkLoader);
                            stkContents.Children.Remove(stkFooterSpacing);
                        }
                        AutherVm.GetStorylistPagingByAuthor(_sId, _start, _limit, pageName, authorFeedsType);

                    }
                }
                else if ((int)PrvScrollPosition > CurrentScrollPosition)
                {
                    await stkHeader.TranslateTo(0, 0, 70);
                    await stkfooterBar.TranslateTo(0, 0, 70);
                }
                // This must run after the branches, because each branch compares against the
                // previous offset. It is stored 100 ahead, so only a move of more than 100 past
                // the last event counts as scrolling down; smaller moves reach the paging check.
                PrvScrollPosition = CurrentScrollPosition + 100;
            }
            catch { }
        }
        #endregion
        #region Page Content
        /// <summary>
        /// Builds the fixed layout. Each child of the grid shares its single cell, and later
        /// children draw on top: content, spinner, header, then footer bar.
        /// </summary>
        private Grid pageContent()
        {
            Grid grd = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0),
            };
            // stkMainView is the only child. CardBinding fills it later.
            StackLayout stkMain = new StackLayout()
            {
                Padding = new Thickness(0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children = 
                {   stkMainView
                }
            };

            // Full-area spinner shown until the first response is bound or hidden on error or
            // offline.
            prgHomeSlider = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                BackgroundColor = Color.FromHex("eeeeee"),
                Children =
                        {
                            new ActivityIndicator
                            {
                                HorizontalOptions = LayoutOptions.CenterAndExpand,
                                VerticalOptions = LayoutOptions.CenterAndExpand,
                                IsVisible = true,
                                IsRunning = true,
                                Color = Color.FromHex("132437")
                            }
                        }
            };

            // stkHeader is 55 high and gets the header only in OnAppearing. The scroll handler
            // slides it up by 50.
            stkHeaderMain = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
              
                VerticalOptions = LayoutOptions.Start,
                Spacing=0,
                Children =
                {
                    (stkHeader = new StackLayout
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.Start,
                        HeightRequest=55,
                        BackgroundColor = Color.FromHex("132437")
                    }), 
                }
            };
            ExtendedButton btnDismiss = new ExtendedButton
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Text = "Dismiss",
                BackgroundColor = Color.Transparent,
                TextColor = Color.FromHex("FFF"),
                FontFamily = "Montserrat-Regular",
            };
            btnDismiss.Clicked += btn_DismissNoInternet;
            // The footer bar stacks a grey strip, the hidden no-internet bar and the 45-high
            // bottom menu. The scroll handler slides all three down by 50 together.
            stkfooterBar = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                Spacing = 0,
                Children =
                {
                    new StackLayout()
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.End,
                        BackgroundColor = Color.FromHex("eeeeee"),
                    },
                    (stkNoInternet = new StackLayout
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.End,
                        Orientation = StackOrientation.Horizontal,
                        BackgroundColor = Color.FromHex("000000"),
                        IsVisible = false,
                        Padding = new Thickness(10, 0, 10, 0),
                        Children=
                        {
                            (new StackLayout
                            {
                                HorizontalOptions=LayoutOptions.StartAndExpand,
                                VerticalOptions=LayoutOptions.CenterAndExpand,
                                Children=
                                {
                                    txtNoInternet,
                                }
                            }),
                            btnDismiss
                        }
                    }), 
                    (stkBottomBar = new StackLayout
                        {
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            VerticalOptions = LayoutOptions.End,
                            BackgroundColor = Color.FromHex("132437"),
                            HeightRequest=45,
                        }),


                }
            };
            // The order of these Adds sets the z-order, keeping header and footer above the
            // scrolling content and the spinner.
            grd.Children.Add(stkMain);
            grd.Children.Add(prgHomeSlider);
            grd.Children.Add(stkHeaderMain);
            grd.Children.Add(stkfooterBar);

            return grd;

        }
        #endregion
    }
}
