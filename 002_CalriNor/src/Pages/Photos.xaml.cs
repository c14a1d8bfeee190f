/*
 * Builds a scrolling photo feed page whose sections come from HomePageViewModel and whose header
 * and footer bars slide with scrolling. OnAppearing subscribes to connectivity and view-model
 * events and, on the first appearance only, builds the header, footer and loader and calls
 * GetData, which requests the first group of section keys. GetNetworkFeedHandle responses are
 * turned into card blocks on the main thread and appended to stkContents. Scrolling near the
 * bottom advances _i from 0 to 4, requesting one more key group per step, and the first step also
 * fetches popular videos into stkVideoGallery. Pull-to-refresh resets _i, key and the contents and
 * calls GetData again, while _IsVisible and isPullToRefresh keep paging and refreshing from
 * overlapping.
 */
using Plugin.Connectivity;
using CalriNor.Common;
using CalriNor.Controls;
using CalriNor.Interface;
using CalriNor.Model;
using CalriNor.ViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalriNor.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Photos : ContentPage,INotifyPropertyChanged
	{

        /// <summary>
        /// True until the first OnDisappearing. It makes the header, footer, loader indicator and
        /// first fetch happen once, so returning to the page does not add a second header or
        /// footer.
        /// </summary>
        bool _OnAppearing = true;

        DateTime lastSavedDateTime = DateTime.Now.ToLocalTime().AddDays(-1);

        private CardsLibrary objCardsLibrary = new CardsLibrary();

        /// <summary>
        /// Scroll positions compared in scrPage_Scrolled. At the end of each scroll event
        /// PrvScrollPosition is set to the current Y plus 100, so a move counts as downward only
        /// when it passes that margin.
        /// </summary>
        double PrvScrollPosition = 0;
        double CurrentScrollPosition = 0;

        string pageName = "Photos";

        /// <summary>
        /// One view model serves every request on this page. Its GetNetworkFeedHandle event
        /// delivers section data and its GetMostReadStoriesHandle event delivers the popular
        /// videos.
        /// </summary>
        HomePageViewModel objHomePageViewModel = new HomePageViewModel();
        /// <summary>
        /// Root of the scroll view's content. It holds, in order of arrival, the head-ad spacer and
        /// banner, one block per feed response, the video gallery and the shared loader, and it is
        /// cleared by GetData.
        /// </summary>
        StackLayout stkContents = new StackLayout { Padding = new Thickness(10, 0, 0, 0), VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
        /// <summary>
        /// Comma-separated section keys for the request GetData sends. scrPage_Scrolled overwrites
        /// it for each paging step, and ExecuteRefreshCommand restores this first-page value before
        /// refetching.
        /// </summary>
        string key = "eod_photo,photo_gallery_photo,follow_celebrities_horizontal_photo";
        string _photoVideoKey = "video_gallery_cat";

        /// <summary>
        /// Holds the popular-videos card. It is rebuilt by the video gallery handler and added to
        /// stkContents once, at paging step 0.
        /// </summary>
        StackLayout stkVideoGallery = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
        /// <summary>
        /// Searched by VideoGalleryCategory_Selected. The null-conditional there turns an unset
        /// list into a null match, so nothing is redrawn.
        /// </summary>
        List<CalriNor.Model.Data> objVideoGalleryModel = null;
        string photovideotype = "PhotoVideo";
        string photoFeedType = "photosFeed";

        /// <summary>
        /// Label captured by VideoGalleryCategory_Click. VideoGalleryCategory_Selected writes the
        /// chosen category name into it, so that tap must come first.
        /// </summary>
        private Label stkVideoCatpopupLbl = null;

        int haveData = 0;
        /// <summary>
        /// True while a pull-to-refresh fetch is pending. GetData then skips the cached JSON when
        /// online, and scroll paging is blocked. The feed handler clears it when the response has
        /// been handled.
        /// </summary>
        bool isPullToRefresh = false;
        CalriNor.Model.Data objPhotoGalleryModel = null;

        /// <summary>
        /// Analytics page name, also passed on as a prefix to detail pages. The category handlers
        /// overwrite it, so later events and pages carry the last category tapped.
        /// </summary>
        string _GASource;
        /// <summary>
        /// Paging gate. Each scroll paging step clears it before sending a request, and the feed
        /// handler sets it again, so only one page request is pending at a time.
        /// </summary>
        bool _IsVisible = true;
        /// <summary>
        /// Paging step, from 0 to 4. A feed response arriving while it is 0 also gets the head ad,
        /// and once it passes 3 no loader is shown.
        /// </summary>
        int _i = 0;
        /// <summary>
        /// Folder and file names under which the session service stores and returns offline JSON
        /// for this feed. The popular-videos request uses popularFolder instead.
        /// </summary>
        string folderName = "PhotosFolder";
        string popularFolder = "PopularFolder";
        string fileName = "Photos";
        /// <summary>
        /// A single loader instance shared by all pages of the feed. Contains checks remove it
        /// before new sections and re-append it last, so it never appears twice.
        /// </summary>
        StackLayout stkLoader = new StackLayout { HeightRequest = 60, Padding = new Thickness(0, 20, 0, 20), VerticalOptions = LayoutOptions.Fill, HorizontalOptions = LayoutOptions.Center };
        /// <summary>
        /// Query fragment sent with every feed request. Only the first fetch in GetData appends
        /// "&amp;pageno=1".
        /// </summary>
        string pageid = "&page_id=5";

        /// <summary>
        /// GASource is a prefix for analytics names. The ad unit ids cleared here are static fields
        /// on CommonFunctions and are read later, when the head banner is built in the feed
        /// handler.
        /// </summary>
        public Photos(string GASource)
		{
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetBackButtonTitle(this, "");
            NavigationPage.SetHasBackButton(this, false);
            // Giving the refresh control its own binding context lets IsBusy and RefreshCommand
            // resolve against this page. That explicit context stays in place when OnDisappearing
            // clears the page's BindingContext.
            pullToRefresh.BindingContext = this;

            txtNoInternet.Text = ServerAPIConfig.Message_no_internet;

            // For example, a GASource of "footer_" gives "footer_photos", and EodListItem_Click
            // turns that into detail-page prefixes such as "art_footer_photos_".
            _GASource = GASource + "photos";

            CommonFunctions.Android_HeadBanner_ListingUnitId = string.Empty;
            CommonFunctions.IOS_HeadBanner_ListingUnitId = string.Empty;

            CommonFunctions.Android_InterstitialUnitId = string.Empty;
            CommonFunctions.IOS_InterstitialUnitId = string.Empty;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Every footer handler sets this flag before navigating and ignores taps while it is
            // set. Resetting it here re-enables the footer each time the page comes back into
            // view.
            isFooterClick = false;

            try
            {
                // Update Google Analytics
                if (!string.IsNullOrWhiteSpace(_GASource))
                {
                    DependencyService.Get<IGTManager>().Track_App_Page(_GASource);
                }
            }
            catch { }

            // The cast throws if the main page is not a MasterDetailPage. The outer catch then
            // skips every subscription and fetch below.
            try
            {
                ((MasterDetailPage)Application.Current.MainPage).IsGestureEnabled = true;
                // Connectivity is added on every appearance and removed in OnDisappearing. The
                // view-model handlers stay while the page is hidden, so responses still arrive; each
                // is removed before it is added, so it runs once per response.
                CrossConnectivity.Current.ConnectivityChanged += Current_ConnectivityChanged;
                objHomePageViewModel.GetNetworkFeedHandle -= objHomePageViewModel_GetNetworkFeedHandle;
                objHomePageViewModel.GetNetworkFeedHandle += objHomePageViewModel_GetNetworkFeedHandle;

                objHomePageViewModel.GetMostReadStoriesHandle -= objHomePageViewModel_GetVideoPhotoGalleryHandle;
                objHomePageViewModel.GetMostReadStoriesHandle += objHomePageViewModel_GetVideoPhotoGalleryHandle;
                // After the first appearance the existing contents are kept. Only the progress
                // view is hidden and the main view shown, with no new request.
                if (_OnAppearing)
                {
                    try
                    {
                        // The indicator is added only here, inside the first-appearance branch, so
                        // the shared stkLoader holds exactly one.
                        stkLoader.Children.Add(new ActivityIndicator { Color = Color.FromHex("#132437"), IsRunning = true });

                        // Only the left-menu and search handlers are wired into the header, and
                        // those two taps do nothing else on this page.
                        stkHeader.Children.Add(objCardsLibrary.Header("Photos", pageName, false, LeftMenu_Click, null, Search_Click, null, false));

                        // Arguments map footer positions to handlers by position. Where each one
                        // goes is set in its body: UserProfile_Click opens LiveTV and
                        // Notification_Click opens WebViewPage.
                        stkBottomBar.Children.Add(objCardsLibrary.FooterMenu1(StkHome_Click, StkTrending_Click, AddPost_Click, UserProfile_Click, Notification_Click));

                        // Call Function
                        GetData();
                    }
                    catch { }
                }
                else
                {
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
                // Removing the handler stops connectivity changes from refetching while the page
                // is hidden. OnAppearing adds it again.
                CrossConnectivity.Current.ConnectivityChanged -= Current_ConnectivityChanged;

                // The next OnAppearing takes the lighter branch and reuses the contents already
                // built.
                _OnAppearing = false;

                BindingContext = null;
                base.OnDisappearing();
                GC.Collect();
            }
            catch { }
        }

        // Get list items
        private void GetData()
        {
            try
            {
                // Clearing first lets the response handler append a fresh set. It also means the
                // connectivity handler sees an empty list until a response arrives.
                stkContents.Children.Clear();
                string jsonData = string.Empty;
                // Cached JSON is read when offline, or when RefreshDBTime is positive and this is
                // not a pull-to-refresh. For example, online with RefreshDBTime 0, or during a
                // refresh, jsonData stays empty.
                if (!CrossConnectivity.Current.IsConnected || (ServerAPIConfig.RefreshDBTime > 0 && !isPullToRefresh))
                {
                    jsonData = DependencyService.Get<ISessionService>().GetOfflineJsonData(folderName, fileName);
                }
                // Sends the current key group with "&page_id=5&pageno=1". This call passes true
                // for the flag where the paging calls in scrPage_Scrolled pass false.
                objHomePageViewModel.GetHomeNewsData(key, "", "", "", "photo", folderName, fileName, true, jsonData, pageid + "&pageno=1");
                // The request is sent first even when offline. The banner and the hidden progress
                // view then tell the user the network is down.
                if (!CrossConnectivity.Current.IsConnected)
                {
                    txtNoInternet.Text = ServerAPIConfig.Message_no_internet;
                    stkNoInternet.IsVisible = true;
                    prgHomeSlider.IsVisible = false;
                }
            }
            catch { }
        }

        private void Current_ConnectivityChanged(object sender, Plugin.Connectivity.Abstractions.ConnectivityChangedEventArgs e)
        {
            try
            {
                // On reconnect the feed is fetched again only if nothing has been rendered, for
                // example when GetData cleared the contents and no response has arrived since.
                // Existing contents are left as they are.
                if (e.IsConnected)
                {
                    // Page Action
                    isPullToRefresh = false;

                    stkNoInternet.IsVisible = false;

                    if (stkContents.Children.Count <= 0)
                    {
                        prgHomeSlider.IsVisible = true;
                        stkMainView.IsVisible = false;

                        // Call Function
                        GetData();
                    }
                }
                else
                {
                    // Losing the connection hides the refresh progress and shows the banner but
                    // keeps whatever is already rendered.
                    prg.IsVisible = false;
                    stkNoInternet.IsVisible = true;
                }
            }
            catch { }
        }


        private void btn_DismissNoInternet(object sender, EventArgs e)
        {
            stkNoInternet.IsVisible = false;
        }

        // Send key and get handle data
        private void objHomePageViewModel_GetNetworkFeedHandle(object sender, EventArgs e)
        {
            // All view changes are queued on the main thread. The interstitial check after this
            // block runs on the raising thread and can finish before the queued work.
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
            {
                // Collects every section of this one response, so a whole page of results is
                // appended to stkContents as a single block.
                StackLayout stk = new StackLayout { Padding = new Thickness(0, 0, 0, 0), VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, Spacing = 15 };
                // Any argument that is not a HomePageModel gives null, which skips straight to the
                // state reset at the end of the block.
                HomePageModel objHomePage = e as HomePageModel;

                try
                {
                    #region
                    if (objHomePage != null)
                    {
                        if (CrossConnectivity.Current.IsConnected)
                        {
                            // The loader is taken out before new sections go in, so that the end
                            // of this block can re-append it as the last child.
                            if (stkContents.Children.Contains(stkLoader))
                            {
                                stkContents.Children.Remove(stkLoader);
                            }
                        }

                        // An empty result counts as an error only when online. Offline, an empty
                        // section list passes this test and adds only the head ad, if due, and an
                        // empty block.
                        if (CrossConnectivity.Current.IsConnected && (objHomePage.sectionsModel == null || objHomePage.sectionsModel.Count == 0))
                        {
                            txtNoInternet.Text = CalriNor.Common.CommonFunctions.ErrorMessage;
                            stkNoInternet.IsVisible = true;
                        }
                        else if (objHomePage.status == "error")
                        {
                            txtNoInternet.Text = objHomePage.msg;
                            stkNoInternet.IsVisible = true;
                        }
                        else
                        {
                            #region Head Ad
                            // The head ad goes in only while _i is 0, which is true for the first
                            // response after GetData, including after a refresh. A 60-unit spacer
                            // comes before it.
                            if (_i == 0)
                            {
                                stkContents.Children.Add(new StackLayout { HeightRequest = 60 });

                                try
                                {
                                    StackLayout stkFirstAdRec1 = new StackLayout { VerticalOptions = LayoutOptions.Start };

                                    AdBanner rad350 = new AdBanner();

                                    // The size is picked by substring. For example, "300x250"
                                    // gives MediumRectangle. A value matching neither leaves the
                                    // banner's size unchanged.
                                    if (CommonFunctions.HeadBanner_adSize.Contains("320x50"))
                                    {
                                        rad350.Size = AdBanner.Sizes.Standardbanner;
                                    }
                                    else if (CommonFunctions.HeadBanner_adSize.Contains("300x250"))
                                    {
                                        rad350.Size = AdBanner.Sizes.MediumRectangle;
                                    }

                                    // Android centres the banner with no padding. Other platforms
                                    // left-align it and offset it with negative padding.
                                    if (Xamarin.Forms.Device.OS == TargetPlatform.Android)
                                    {
                                        stkFirstAdRec1.HorizontalOptions = LayoutOptions.CenterAndExpand;
                                        stkFirstAdRec1.Padding = new Thickness(0);
                                        rad350.unitId = CommonFunctions.Android_HeadBanner_ListingUnitId;
                                    }
                                    else
                                    {
                                        stkFirstAdRec1.HorizontalOptions = LayoutOptions.StartAndExpand;
                                        stkFirstAdRec1.Padding = new Thickness(-10, -11, 0, -6);
                                        rad350.unitId = CommonFunctions.IOS_HeadBanner_ListingUnitId;
                                    }

                                    stkFirstAdRec1.Children.Add(rad350);
                                    // The banner gets a reference to its container, and the
                                    // container starts hidden.
                                    rad350.ParentControl = stkFirstAdRec1;
                                    stkFirstAdRec1.IsVisible = false;
                                    stkContents.Children.Add(stkFirstAdRec1);
                                }
                                catch { }
                            }

                            #endregion

                            // Each section becomes one card. An "eod" card_type is chosen by
                            // eodtype. A type containing "vertical" or "5_stories" gets
                            // VerticalCard, one containing "2_stories" gets ParentingBind, and any
                            // other gets HorizontalCard. Sections with no data render only if
                            // their key contains "adsNode".
                            foreach (var child in objHomePage.sectionsModel)
                            {
                                haveData = 1;
                                // A missing visibility flag defaults to "yes". Any other value is
                                // lowercased before it is passed to the card builders.
                                string isVisible_OnFront = string.IsNullOrEmpty(child.is_visible_on_front) ? "yes" : child.is_visible_on_front.ToLower();
                                if (!CrossConnectivity.Current.IsConnected)
                                {
                                    haveData = 0;
                                }

                                // The per-section try means one malformed section, for example a
                                // null card_type or key, drops only that card and not the rest of
                                // the response.
                                try
                                {
                                    if (child.data != null && child.data.Count > 0)
                                    {
                                        if (child.card_type.Trim().ToLower() == "eod")
                                        {
                                            // OnPlatform gets the same thickness for every
                                            // platform, so all EOD blocks share a right padding of
                                            // 10.
                                            Thickness paddingVal_eodStacks = Xamarin.Forms.Device.OnPlatform<Thickness>(new Thickness(0, 0, 10, 0), new Thickness(0, 0, 10, 0), new Thickness(0, 0, 10, 0));
                                            // eod1 and eod3 both use the EODType3 layout. An
                                            // eodtype other than eod1 to eod5 adds nothing for
                                            // that section.
                                            if (child.eodtype == "eod1" || child.eodtype == "eod3")
                                            {
                                                StackLayout eodStacks = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, Padding = paddingVal_eodStacks };
                                                eodStacks.Children.Add(objCardsLibrary.EODType3(child.data, null, EodShareIcon_Click, EodListItem_Click, ""));
                                                stk.Children.Add(eodStacks);
                                            }
                                            else if (child.eodtype == "eod2")
                                            {
                                                StackLayout eodStacks = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, Padding = paddingVal_eodStacks };
                                                eodStacks.Children.Add(objCardsLibrary.EODType2(child.data, null, EodShareIcon_Click, EodListItem_Click, ""));
                                                stk.Children.Add(eodStacks);
                                            }
                                            else if (child.eodtype == "eod4")
                                            {
                                                StackLayout eodStacks = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, Padding = paddingVal_eodStacks };
                                                // eod4 gets no click or share handlers, only the
                                                // analytics prefix, for example "footer_photos_".
                                                eodStacks.Children.Add(objCardsLibrary.EODType1and4(child.data, "", _GASource + "_"));
                                                stk.Children.Add(eodStacks);
                                            }
                                            else if (child.eodtype == "eod5")
                                            {
                                                StackLayout eodStacks = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, Padding = paddingVal_eodStacks };
                                                eodStacks.Children.Add(objCardsLibrary.EODType5(child.data, EodListItem_Click, ""));
                                                stk.Children.Add(eodStacks);
                                            }

                                        }
                                        else if (child.card_type.Trim().ToLower().Contains("vertical") || child.card_type.Trim().ToLower().Contains("5_stories"))
                                        {
                                            StackLayout stkSec = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, Padding = new Thickness(0, 0, 10, 0) };

                                            stkSec.Children.Add(objCardsLibrary.VerticalCard(child.display_name.ToUpper(), Header_Click, VerticalShareIcon_Click, EodListItem_Click, child.data, child.display_name_url, child.url_type, child.id, isVisible_OnFront));

                                            stk.Children.Add(stkSec);
                                        }
                                        else if (child.card_type.Trim().ToLower().Contains("2_stories"))
                                        {
                                            StackLayout stkSec = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, Padding = new Thickness(0, 0, 0, 0) };

                                            stkSec.Children.Add(objCardsLibrary.ParentingBind(child.display_name.ToUpper(), Header_Click, EodListItem_Click, child.data, child.display_name_url, child.url_type, child.id, isVisible_OnFront));
                                            stk.Children.Add(stkSec);
                                        }

                                        else
                                        {
                                            StackLayout stkSec = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, Padding = new Thickness(0, 0, 0, 0) };

                                            stkSec.Children.Add(objCardsLibrary.HorizontalCard(child.display_name.ToUpper(), Header_Click, EodListItem_Click, More_Click, child.data, child.display_name_url, child.url_type, child.id, isVisible_OnFront));

                                            stk.Children.Add(stkSec);
                                        }
                                    }
                                    else
                                    {
                                        if (child.key.Trim().Contains("adsNode"))
                                        {
                                            stk.Children.Add(CommonFunctions.AdType(child.adTypeSize, child.android_UnitId, child.iOS_UnitId));
                                        }
                                    }
                                }
                                catch { }
                            };

                            // The response block is appended after any earlier blocks. Setting
                            // scrPage.Content again hands it the same stkContents each time.
                            stkContents.Children.Add(stk);
                            scrPage.Content = stkContents;
                        }

                        // Reached on the error branches too, so the progress view is hidden
                        // whenever a non-null model arrives.
                        prgHomeSlider.IsVisible = false;
                        stkMainView.IsVisible = true;
                    }
                    #endregion
                }
                catch
                {
                    // Even when rendering fails, the main view is revealed so the page does not
                    // stay on the progress view.
                    prgHomeSlider.IsVisible = false;
                    stkMainView.IsVisible = true;
                }

                // On every path, a null model or an error included, clearing IsBusy ends the
                // refresh indicator and clearing isPullToRefresh lets scroll paging resume.
                prg.IsVisible = false;
                IsBusy = false;
                isPullToRefresh = false;
                // Re-opens the paging gate that scrPage_Scrolled closed when it sent its request.
                _IsVisible = true;

                // Past step 3 no more key groups are left. For example, the response to the
                // "5_stories_photo" request arrives with _i already 4, so a 40-unit bottom spacer
                // replaces the loader.
                if (_i > 3)
                {
                    stkContents.Children.Add(new StackLayout { HeightRequest = 40 });
                    return;
                }
                else
                {
                    // With pages left and a connection, the loader goes back as the last child,
                    // which signals that scrolling further loads more.
                    if (CrossConnectivity.Current.IsConnected && !stkContents.Children.Contains(stkLoader))
                    {
                        stkContents.Children.Add(stkLoader);
                    }
                    return;
                }
            });

            try
            {
                if (CommonFunctions.interstitialCount == CommonFunctions.interstitialAPICount)
                {
                    DependencyService.Get<IAdInterstitial>();
                }
            }
            catch { }
        }

        //Get VideoPhoto Gallery
        private void objHomePageViewModel_GetVideoPhotoGalleryHandle(object sender, EventArgs e)
        {

            StackLayout stk = new StackLayout { Padding = new Thickness(10, 0, 0, 0), VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };

            try
            {
                // A response that is not a MostReadStoriesModel, or that has no data, leaves the
                // gallery as it was.
                MostReadStoriesModel objModel = e as MostReadStoriesModel;
                if (objModel != null)
                {
                    if (stkContents.Children.Contains(stkLoader))
                    {
                    }
                    if (objModel.data != null && objModel.data.Count > 0)
                    {
                        haveData = 1;
                        if (CrossConnectivity.Current.IsConnected)
                        {
                            // A successful video response online also hides the no-internet
                            // banner.
                            stkNoInternet.IsVisible = false;
                        }
                        if (!CrossConnectivity.Current.IsConnected)
                        {
                            haveData = 0;
                        }
                        if (stkVideoGallery == null)
                        {
                            stkVideoGallery = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
                        }
                        // Clearing first means each response replaces the popular-videos card
                        // rather than adding a second one.
                        if (stkVideoGallery.Children.Count > 0)
                        {
                            stkVideoGallery.Children.Clear();
                        }
                        // No category tap handler and an empty label are passed, so this first
                        // gallery card has no category selector wired up.
                        stkVideoGallery.Children.Add(objCardsLibrary.Video_Horizontal("POPULAR VIDEOS", null, EodListItem_Click, null, null, objModel.data, ""));
                    }
                }
            }
            catch { }
        }

        private void PopupGallery_Close(object sender, EventArgs e)
        {
        }

        private void VideoGalleryCategory_Click(object sender, EventArgs e)
        {
            try
            {
                // Stores the tapped stack's first child label so VideoGalleryCategory_Selected can
                // show the chosen name in it. A sender that is not a StackLayout throws into the
                // catch.
                StackLayout objSender = sender as StackLayout;
                stkVideoCatpopupLbl = objSender.Children[0] as Label;
            }
            catch { }
        }

        private void VideoGalleryCategory_Selected(object sender, EventArgs e)
        {
            StackLayout objSender = sender as StackLayout;
            // The tapped stack's binding context supplies the category. This handler has no outer
            // try, so a wrong sender or an unset stkVideoCatpopupLbl throws.
            CategoryDetails catdetails = (objSender as BindableObject).BindingContext as CategoryDetails;
            Label lbl = objSender.Children[0] as Label;
            string selectedTopline = lbl.Text.ToLower();

            stkVideoCatpopupLbl.Text = lbl.Text;

            #region Google Analystics
            try
            {
                // For example, a category named "Sports" gives the page name
                // "photos_videoGallery_list_sports", which is also forwarded unchanged to the
                // category page below.
                _GASource = "photos_videoGallery_list_" + catdetails.name.ToLower();
                DependencyService.Get<IGTManager>().Track_App_Page(_GASource);
            }
            catch { }

            #endregion

            // An id of "#" marks a category shown in place. Its items are looked up by a
            // case-insensitive key match and the gallery card is rebuilt. Any other id opens
            // PhotoVideobycatlocPage.
            if (catdetails != null && catdetails.id == "#")
            {
                var eod_top = objVideoGalleryModel?.Where(x => x.key.ToLower() == catdetails.name.ToLower()).FirstOrDefault();
                if (eod_top != null)
                {
                    stkVideoGallery.Children.Clear();
                    // This rebuild passes the category tap handler and the selected label text,
                    // unlike the first gallery card.
                    stkVideoGallery.Children.Add(objCardsLibrary.Video_Horizontal("POPULAR VIDEOS", null, EodListItem_Click, null, VideoGalleryCategory_Click, eod_top.item, lbl.Text));
                }

            }
            else
            {
                Navigation.PushAsync(new PhotoVideobycatlocPage(catdetails.slug, catdetails.name, catdetails.id, "videos", _GASource));
            }
        }

        public void EodListItem_Click(object sender, EventArgs e)
        {
            try
            {
                string contentTypeID = "";
                string slug = "";
                string id = "";
                // The sender is read dynamically. Its binding context is tried as a HomeModel,
                // then as a NewsDetailsModel. If neither matches, the content type and slug stay
                // empty and the else branch opens StoryDetails with an empty slug.
                var selectedItem = ((dynamic)sender).BindingContext as HomeModel;

                if (selectedItem != null)
                {

                    contentTypeID = selectedItem.content_type_id;
                    slug = selectedItem.Slug;
                    id = selectedItem.ID;
                }
                else
                {
                    NewsDetailsModel nselectedItem = ((dynamic)sender).BindingContext as NewsDetailsModel;
                    if (nselectedItem != null)
                    {
                        contentTypeID = nselectedItem.content_type_id;
                        slug = nselectedItem.slug;
                        id = nselectedItem.id;
                    }
                }


                #region Google Analystics

                try
                {
                    DependencyService.Get<IGTManager>().Track_App_Event("Story_list", "Story Detail");
                }
                catch { }

                #endregion

                // Routes by content_type_id: "41" to StoryDetails, "42" to PhotoDetails, "43" to
                // PhotoSlider, "44" to VideoDetails. For example, slug "abc" with "42" and
                // _GASource "footer_photos" logs "art_footer_photos_abc_Photo".
                if (contentTypeID == "41")
                {
                    #region Google Analystics
                    try
                    {
                        DependencyService.Get<IGTManager>().Track_App_Page("art_" + _GASource + "_" + slug + "_Story");
                    }
                    catch { }

                    #endregion
                    Navigation.PushAsync(new StoryDetails(slug, "art_" + _GASource + "_"));
                }
                else if (contentTypeID == "42")
                {
                    #region Google Analystics
                    try
                    {
                        DependencyService.Get<IGTManager>().Track_App_Page("art_" + _GASource + "_" + slug + "_Photo");
                    }
                    catch { }

                    #endregion

                    Navigation.PushAsync(new PhotoDetails(slug, "art_" + _GASource + "_"));
                }
                else if (contentTypeID == "43")
                {
                    #region Google Analystics
                    try
                    {
                        DependencyService.Get<IGTManager>().Track_App_Page("art_" + _GASource + "_" + slug + "_PhotoSlider");
                    }
                    catch { }

                    #endregion

                    Navigation.PushAsync(new PhotoSlider(slug, "art_" + _GASource + "_"));
                }
                else if (contentTypeID == "44")
                {
                    #region Google Analystics

                    try
                    {
                        DependencyService.Get<IGTManager>().Track_App_Page("art_" + _GASource + "_" + slug + "_Video");
                    }
                    catch { }

                    #endregion
                    Navigation.PushAsync(new VideoDetails("", "Video", slug, "art_" + _GASource + "_"));
                }
                else
                {
                    #region Google Analystics

                    try
                    {
                        // Any unrecognised content type is handled like "41", with the same
                        // "_Story" page name and StoryDetails page.
                        DependencyService.Get<IGTManager>().Track_App_Page("art_" + _GASource + "_" + slug + "_Story");
                    }
                    catch { }

                    #endregion

                    Navigation.PushAsync(new StoryDetails(slug, "art_" + _GASource + "_"));
                }


            }
            catch { }
        }


        public void EodShareIcon_Click(object sender, EventArgs e)
        {
            try
            {
                string url = "";
                string url2 = "";
                string url3 = "";
                string url4 = "";

                // Share URLs and title come from a HomeModel binding context, or else from a
                // NewsDetailsModel. With neither, four empty strings are passed to the share call.
                var eodItem = (sender as BindableObject).BindingContext as HomeModel;

                if (eodItem != null)
                {

                    url = eodItem.shorten_url;
                    url2 = eodItem.share_twitter_url;
                    url3 = eodItem.share_facebook_url;
                    url4 = eodItem.Title;
                }
                else
                {
                    NewsDetailsModel eodItemin = (sender as BindableObject).BindingContext as NewsDetailsModel;
                    if (eodItemin != null)
                    {

                        url = eodItemin.shorten_url;
                        url2 = eodItemin.share_twitter_url;
                        url3 = eodItemin.share_facebook_url;
                        url4 = eodItemin.title;
                    }
                }

                DependencyService.Get<ISessionService>().ShareThisApp(url, url2, url3, url4, "Bridelin");
            }
            catch { }
        }

        public void VerticalShareIcon_Click(object sender, EventArgs e)
        {
            try
            {

                string url = "";
                string url2 = "";
                string url3 = "";
                string url4 = "";

                // Same lookup as EodShareIcon_Click. It is kept as a separate handler because
                // VerticalCard is given this one while the EOD cards get the other.
                var eodItem = (sender as BindableObject).BindingContext as HomeModel;

                if (eodItem != null)
                {
                    url = eodItem.shorten_url;
                    url2 = eodItem.share_twitter_url;
                    url3 = eodItem.share_facebook_url;
                    url4 = eodItem.Title;

                }
                else
                {
                    NewsDetailsModel eodItemin = (sender as BindableObject).BindingContext as NewsDetailsModel;
                    if (eodItemin != null)
                    {

                        url = eodItemin.shorten_url;
                        url2 = eodItemin.share_twitter_url;
                        url3 = eodItemin.share_facebook_url;
                        url4 = eodItemin.title;
                    }
                }

                DependencyService.Get<ISessionService>().ShareThisApp(url, url2, url3, url4, "Bridelin");
            }
            catch { }
        }

        #region Button Click Evemts

        private void LeftMenu_Click(object sender, EventArgs e)
        {
            #region Google Analystics

            try
            {
                DependencyService.Get<IGTManager>().Track_App_Event("App_Header_List", "Left Navigation");
            }
            catch { }

            #endregion
            try
            {
                (Application.Current.MainPage as MasterDetailPage).IsPresented = true;
            }
            catch (Exception)
            {
            }
        }

        private void Search_Click(object sender, EventArgs e)
        {
            #region Google Analystics

            try
            {
                DependencyService.Get<IGTManager>().Track_App_Event("App_Header_List", "search");
            }
            catch { }

            #endregion

            try
            {
                // Navigation is fire-and-forget here. Exceptions raised later, after the push
                // starts, are not caught by this try.
                Navigation.PushAsync(new SearchPage());

            }
            catch (Exception)
            {
            }
        }


        #region Footer Tabs

        private void StkHome_Click(object sender, EventArgs e)
        {
            // After one footer tap sets the flag, every other footer tap is ignored until
            // OnAppearing clears it, which stops double navigation.
            if (!isFooterClick)
            {
                isFooterClick = true;
                #region Google Analystics

                try
                {
                    DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "Home");
                }
                catch { }

                #endregion

                try
                {
                    Navigation.PushAsync(new HomePage(""));
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// The only footer handler that awaits its push. A failed push is then caught here, but the
        /// flag stays set until the next appearance.
        /// </summary>
        private async void StkTrending_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;
                #region Google Analystics

                try
                {
                    DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "Videos");
                }
                catch { }

                #endregion

                try
                {
                    await this.Navigation.PushAsync(new Videos("footer_"));

                }
                catch (Exception)
                {
                }
            }
        }

        private void AddPost_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;

                #region Google Analystics

                try
                {
                    DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "States");
                }
                catch { }

                #endregion

                try
                {
                    // Opens a fixed category. The analytics label "States" is logged for this
                    // button, and the id "119" and slug "state-news" are passed to CategoryPage.
                    Navigation.PushAsync(new CategoryPage("राज्य", false, "119", "state-news","footer_"));

                }
                catch (Exception)
                {
                }
            }
        }

        private void Notification_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;
                #region Google Analystics

                try
                {
                    DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "E-Paper");
                }
                catch { }

                #endregion

                try
                {
                    // The analytics label is "E-Paper", and the page opened is WebViewPage with an
                    // empty argument.
                    Navigation.PushAsync(new WebViewPage(""));
                }
                catch (Exception)
                {
                }
            }
        }

        private void UserProfile_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;
                #region Google Analystics

                try
                {
                    DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "Live TV");
                }
                catch { }

                #endregion

                try
                {
                    // The analytics label is "Live TV", and this handler opens LiveTV despite its
                    // name.
                    Navigation.PushAsync(new LiveTV());
                }
                catch (Exception)
                {
                }
            }
        }

        #endregion

        public void Header_Click(object sender, EventArgs e)
        {

            try
            {
                // The sender's first child label holds the category name and its second the slug
                // text. The tap parameter is read only from TappedEventArgs, so any other argument
                // type leaves it empty.
                StackLayout sl = sender as StackLayout;
                string catName = string.Empty;
                string slug = string.Empty;
                string parameter = string.Empty;
                try
                {
                    #region  get data
                    catName = (sl.Children[0] as Label).Text;
                    Label _slug = (sl.Children[1] as Label);

                    slug = _slug.Text;
                    try
                    {
                        parameter = (e as Xamarin.Forms.TappedEventArgs).Parameter.ToString();
                    }
                    catch { }
                    var obj_BindingContext = (sl as BindableObject).BindingContext;
                    #endregion

                    #region  Google Analystics

                    try
                    {
                        _GASource = "photos_" + catName.ToLower();
                        DependencyService.Get<IGTManager>().Track_App_Page(_GASource);
                        // Keeps only the last path segment. For example, "photos/wedding" gives
                        // "wedding", and "photos/wedding/" gives an empty tail, so the trailing
                        // slash is dropped and "wedding" is taken. This shares a try with
                        // tracking, so if tracking throws the full text is passed on.
                        if (slug.Contains("/"))
                        {
                            slug = slug.Substring(slug.LastIndexOf("/") + 1);
                            if (string.IsNullOrWhiteSpace(slug))
                            {
                                slug = _slug.Text.Substring(0, _slug.Text.Length - 1);
                                if (slug.Contains("/"))
                                {
                                    slug = slug.Substring(slug.LastIndexOf("/") + 1);
                                }
                            }
                        }
                    }
                    catch { }

                    #endregion
                    // The page name gets a trailing "_" here. The category event below still runs
                    // if navigation setup fails, because it has its own try.
                    Navigation.PushAsync(new PhotoVideobycatlocPage(slug, catName, parameter, "photos", _GASource + "_"));
                }
                catch { }
                #region Google Analystics

                try
                {
                    DependencyService.Get<IGTManager>().Track_App_Event("Story_list", "header_" + catName.ToLower());
                }
                catch { }

                #endregion
            }
            catch { }
        }


        private void More_Click(object sender, EventArgs e)
        {
            StackLayout sl = sender as StackLayout;
            string catName = string.Empty;
            string slug = string.Empty;
            string parameter = string.Empty;
            try
            {
                #region  getData            

                // Expects the sender's first child to be a Grid whose children at index 1 and 2
                // are the name and slug labels. Any other layout throws into the catch, skipping
                // navigation.
                Grid plusSec = sl.Children[0] as Grid;
                catName = ((plusSec.Children as IList<View>)[1] as Label).Text;
                Label _slug = ((plusSec.Children as IList<View>)[2] as Label);

                slug = _slug.Text;
                try
                {
                    parameter = (e as Xamarin.Forms.TappedEventArgs).Parameter.ToString();
                }
                catch { }

                #endregion

                #region  Google Analystics
                try
                {
                    _GASource = "photos_" + catName.ToLower();
                    DependencyService.Get<IGTManager>().Track_App_Page(_GASource);

                    // Same trailing-slash handling as Header_Click. For example, "gallery/bridal/"
                    // gives "bridal".
                    if (slug.Contains("/"))
                    {
                        slug = slug.Substring(slug.LastIndexOf("/") + 1);
                        if (string.IsNullOrWhiteSpace(slug))
                        {
                            slug = _slug.Text.Substring(0, _slug.Text.Length - 1);
                            if (slug.Contains("/"))
                            {
                                slug = slug.Substring(slug.LastIndexOf("/") + 1);
                            }
                        }
                    }
                }
                catch { }
                #endregion
                Navigation.PushAsync(new PhotoVideobycatlocPage(slug, catName, parameter, "photos", _GASource + "_"));
            }
            catch { }

            #region Google Analystics

            try
            {
                // Runs after the navigation try even if it failed. catName is then still empty or
                // holds whatever was read before the failure.
                DependencyService.Get<IGTManager>().Track_App_Event("Story_list", "list_" + catName.ToLower());
            }
            catch { }

            #endregion
        }


        #endregion

        /// <summary>
        /// Each event slides the header up and the footer down by 50 over 70 ms, or back to zero. A
        /// scroll near the bottom may also send the next page request.
        /// </summary>
        private async void scrPage_Scrolled(object sender, ScrolledEventArgs e)
        {
            try
            {
                CurrentScrollPosition = e.ScrollY;
                // Distance from the bottom that triggers paging. For example, with content height
                // 5000 on a phone, ScrollY 3900 gives 3900 + 1200 = 5100, which is more than 5000,
                // so the next step is requested.
                int extraHeight = 1200;
                if (Xamarin.Forms.Device.Idiom == TargetIdiom.Tablet)
                {
                    extraHeight = 950;
                }

                // At or above the top, including negative overscroll, both bars are shown again.
                if (e.ScrollY < 0 || e.ScrollY == 0)
                {

                    await stkHeaderMain.TranslateTo(0, 0, 70);
                    await stkfooterBar.TranslateTo(0, 0, 70);


                }
                else if (CurrentScrollPosition > PrvScrollPosition)
                {

                    await stkHeaderMain.TranslateTo(0, -50, 70);
                    await stkfooterBar.TranslateTo(0, 50, 70);


                }
                else if ((sender as ScrollView).ContentSize.Height < (e.ScrollY + extraHeight))
                {

                    await stkHeaderMain.TranslateTo(0, -50, 70);
                    await stkfooterBar.TranslateTo(0, 50, 70);


                    #region KeepAdding
                    // Paging needs no refresh pending, a connection and the _IsVisible gate open.
                    // The gate is closed here and reopened by the feed handler, so at most one
                    // step is pending.
                    if (!isPullToRefresh)
                    {
                        if (CrossConnectivity.Current.IsConnected)
                        {
                            if (_IsVisible)
                            {
                                if (_i == 0)
                                {
                                    // Sections
                                    _i++;
                                    _IsVisible = false;

                                    string jsonData = string.Empty;
                                    if (ServerAPIConfig.RefreshDBTime > 0)
                                    {
                                        // Popular videos use their own cache under popularFolder
                                        // and are read from it only when RefreshDBTime is
                                        // positive.
                                        jsonData = DependencyService.Get<ISessionService>().GetOfflineJsonData(popularFolder, "videos");
                                    }
                                    objHomePageViewModel.GetMostReadStoriesData("videos", "", popularFolder, "videos", jsonData, true);

                                    #region add
                                    // The gallery container is queued for adding now and filled
                                    // when its own response arrives, so it sits before the
                                    // sections of this step's response.
                                    Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                                    {

                                        stkContents.Children.Add(stkVideoGallery);

                                    });
                                    #endregion

                                    // key keeps the last step's value after paging.
                                    // ExecuteRefreshCommand resets it before calling GetData
                                    // again.
                                    key = "image_of_the_day_gallery_photo,large_vertical_engage_photo_1,large_vertical_engage_photo_2";

                                    // Paging requests pass no cached JSON, pass false for the
                                    // flag, and send pageid without a page number.
                                    objHomePageViewModel.GetHomeNewsData(key, "", "", "","photo",folderName,fileName, false, "", pageid);
                                }
                                else if (_i == 1)
                                {
                                    // medium desktop
                                    _i++;
                                    _IsVisible = false;

                                    key = "small_horizontal_photo,large_vertical_engage_photo_3,large_vertical_engage_photo_4";
                                    objHomePageViewModel.GetHomeNewsData(key, "", "", "","photo",folderName,fileName, false, "", pageid);

                                }
                                else if (_i == 2)
                                {

                                    _i++;
                                    _IsVisible = false;

                                    key = "small_vertical_photo_1,small_vertical_photo_2,small_vertical_photo_3";
                                    objHomePageViewModel.GetHomeNewsData(key, "", "", "","photo",folderName,fileName, false, "", pageid);

                                }
                                else if (_i == 3)
                                {
                                    _i++;
                                    _IsVisible = false;

                                    key = "5_stories_photo,single_story_scroll_photo,2_stories_photo";
                                    objHomePageViewModel.GetHomeNewsData(key, "", "", "","photo",folderName,fileName, false, "", pageid);
                                }
                            }
                        }
                    }
                    #endregion
                }
                else if (PrvScrollPosition > CurrentScrollPosition)
                {

                    await stkHeaderMain.TranslateTo(0, 0, 70);
                    await stkfooterBar.TranslateTo(0, 0, 70);


                }

                // The 100-unit margin makes small downward movements count as upward on the next
                // event, which shows the bars again.
                PrvScrollPosition = CurrentScrollPosition + 100;
            }
            catch { }

        }

        private bool isBusy;
        public bool IsBusy
        {
            get { return isBusy; }
            // Returning on an equal value avoids repeated notifications. Android paths set true
            // then false in a row, raising two notifications and leaving it false.
            set
            {
                if (isBusy == value)
                    return;

                isBusy = value;
                OnPropertyChanged("IsBusy");
            }
        }

        private ICommand refreshCommand;

        public ICommand RefreshCommand
        {
            get
            {
                // Created on first access and cached, so the refresh control always gets the same
                // Command instance.
                return refreshCommand ?? (refreshCommand = new Command(async () => await ExecuteRefreshCommand()));
            }
        }

        bool isFooterClick = false;

        /// <summary>
        /// Offline it only hides progress. Online and busy it returns. If no refresh is pending it
        /// resets paging and refetches. If one is pending on Android it toggles IsBusy.
        /// </summary>
        async Task ExecuteRefreshCommand()
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    // On non-Android platforms IsBusy stays true until the feed handler clears it,
                    // so this blocks a second refresh while one is pending.
                    if (IsBusy)
                        return;

                    if (!isPullToRefresh)
                    {
                        IsBusy = true;
                        // On Android IsBusy ends false straight away, so there the isPullToRefresh
                        // flag is what marks a pending refresh.
                        if (Xamarin.Forms.Device.OS == TargetPlatform.Android)
                        {
                            IsBusy = false;
                        }
                        //page action                
                        _i = 0;
                        prg.IsVisible = true;
                        isPullToRefresh = true;
                        _IsVisible = true;
                        stkContents.Children.Clear();
                        stkVideoGallery.Children.Clear();
                        stkNoInternet.IsVisible = false;
                        key = "eod_photo,photo_gallery_photo,follow_celebrities_horizontal_photo";

                        GetData();
                    }
                    else if (Xamarin.Forms.Device.OS == TargetPlatform.Android)
                    {
                        IsBusy = true;
                        IsBusy = false;
                    }
                }
                else
                {
                    prg.IsVisible = false;
                    if (Xamarin.Forms.Device.OS == TargetPlatform.Android)
                    {
                        IsBusy = true;
                        IsBusy = false;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Because the class lists INotifyPropertyChanged again, the interface event maps to this
        /// new event. Bindings that subscribe through the interface therefore receive what
        /// OnPropertyChanged raises.
        /// </summary>
        public new event PropertyChangedEventHandler PropertyChanged;

        public new void OnPropertyChanged(string propertyName)
        {
            // With no subscribers nothing is raised, so early calls before binding are harmless.
            if (PropertyChanged == null)
                return;

            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
