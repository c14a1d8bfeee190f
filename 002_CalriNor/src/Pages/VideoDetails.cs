/*
 * Shows one video story as the middle page of a swipeable carousel, with the previous and next
 * stories as neighbouring pages. The constructor builds a placeholder page holding a spinner, a
 * header and a footer. On first appearance, GetData asks the view-models for the story and for the
 * popular videos, and results come back later through event handlers. The story handler stores the
 * story's fields and calls CardBinding, which rebuilds every carousel page; GetDetails then starts
 * paging "latest news", and the scroll handler requests further pages. The handlers share _start,
 * _limit, isloading, _slugPagging, permalink_type and _photoVideoKey, and swiping to a neighbour
 * runs GetData again for that story.
 */
using FFImageLoading.Forms;
using Plugin.Connectivity;
using CalriNor.Common;
using CalriNor.Common.DeviceOrientation;
using CalriNor.Controls;
using CalriNor.Interface;
using CalriNor.Model;
using CalriNor.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace CalriNor.Pages
{
    public class VideoDetails : CarouselPage
    {
        #region Variable Decleration
        /// <summary>
        /// True until the first OnDisappearing, so only the first OnAppearing calls GetData; later
        /// appearances only put back the saved web view sources.
        /// </summary>
        bool _OnAppearing = true;
        /// <summary>
        /// Web view sources saved by OnDisappearing while the views are blanked, and assigned back
        /// to the same views in OnAppearing.
        /// </summary>
        WebViewSource _webviewSource;
        WebViewSource _webviewSourcehtml;
        private CardsLibrary objCardsLibrary = new CardsLibrary();
        /// <summary>
        /// _slug is the story passed to the constructor; _lbl, _img and _videohtml are filled by
        /// the story handler and read by CardBinding and GetDetails when the page is built.
        /// </summary>
        string _slug, _lbl, _img, _videohtml;
        /// <summary>
        /// Previous and current vertical scroll offsets compared in scrPage_Scrolled; the previous
        /// one is stored with 100 added, see there.
        /// </summary>
        private double PrvScrollPosition;
        private double CurrentScrollPosition;
        private StoryDetailsViewModel objStoryDetailsViewModel = new StoryDetailsViewModel();
        private CategoryPageViewModel objCategoryPageViewModel = new CategoryPageViewModel();
        /// <summary>
        /// The current story from the last successful details response; Share_Click,
        /// BtnBookMarkImage_Click and GetDetails read it.
        /// </summary>
        public NewsDetailsModel _objMOdel;
        string pageName = "VideoDetails";
        /// <summary>
        /// stkLatestPaging holds the popular sections followed by each appended page of latest
        /// items; stkLoader is the spinner appended to it while a further page is being fetched.
        /// </summary>
        StackLayout stkContents, stkLatest, stkLatestPaging, stkLoader;
        ObservableCollection<NewsDetailsModel> lstNewsDetailsModel;
        RelativeLayout prgHomeSlider;
        /// <summary>
        /// _id is the current story id passed to the paging requests; permalink_type picks the
        /// location or the category paging request, and while it is empty GetLatestNewsData sends
        /// nothing.
        /// </summary>
        string _id = "", permalink_type = string.Empty;
        /// <summary>
        /// _start is the one-based offset of the next page and grows by _limit per scroll-triggered
        /// page, e.g. 1, 6, 11; _isData records how many items the last page held.
        /// </summary>
        private int _start = 1, _limit = 5, _isData;
        /// <summary>
        /// Gate for scroll paging: set false when a page request is sent and back to true only when
        /// a non-empty page arrives, so an empty page stops further requests.
        /// </summary>
        private bool isloading = true;
        private ScrollView scrPage;
        private StackLayout stkBottomBar;
        private StackLayout stkNoInternet;
        private StackLayout stkHeader;
        VideoExtendedWebView browser;
        public int ScreenWidth { get; set; }
        public int ScreenHeight { get; set; }
        ExtendedWebView browserBody;
        private DateTime lastSavedDateTime = DateTime.Now.ToLocalTime().AddDays(-1);
        StackLayout stkContentsInnerData, stkHeaderSpacing;

        private HomePageViewModel objHomePageViewModel;
        /// <summary>
        /// Routes GetMostReadStoriesHandle responses: "videos" sends the next response to the
        /// popular-video section, "photos" to the popular-photo section.
        /// </summary>
        string _photoVideoKey = "videos";
        private StackLayout stkPopularVideo;
        private StackLayout stkPopularPhoto;
        /// <summary>
        /// Prefix for tracking names; pages opened from here get it with "_" appended.
        /// </summary>
        string _GAsource = string.Empty;
        /// <summary>
        /// Folder names under which offline JSON is read through ISessionService, keyed by slug or
        /// by "videos"/"photos".
        /// </summary>
        string folderName = "VideoDetailsFolder";
        string popularFolder = "PopularFolder";
        /// <summary>
        /// Set by the first footer tap so repeated taps push only one page; OnAppearing clears it
        /// again.
        /// </summary>
        Boolean isFooterClick = false;
        /// <summary>
        /// Primary category URL of the current story; paging requests use it and it forms the
        /// "latestNews_" cache key.
        /// </summary>
        string _slugPagging;
        #endregion
        #region Constructor
        /// <summary>
        /// Builds a single placeholder carousel page with a spinner, the header and the bottom bar;
        /// the real story pages replace it once CardBinding runs.
        /// </summary>
        public VideoDetails(string Img, string stitle, string slug, string GASource = "")
        {
            try
            {
                BackgroundColor = Color.FromRgb(238, 238, 238);

                NavigationPage.SetHasNavigationBar(this, false);
                NavigationPage.SetBackButtonTitle(this, "");
                NavigationPage.SetHasBackButton(this, false);

                _slug = slug;
                // CommonFunctions.sStorySlug is shared state that always holds the slug of the
                // story on screen; swiping updates it too.
                CommonFunctions.sStorySlug = _slug;
                CommonFunctions.isTerminatedAds = false;

                // The selected story's scroll view is added to stkContents later; while
                // stkContents is empty, Current_ConnectivityChanged treats the story as not
                // loaded.
                stkContents = new StackLayout { Padding = new Thickness(0, 0, 0, 0), VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, BackgroundColor = Color.FromHex("eeeeee"), Spacing = 0 };
                stkLatest = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, Padding = new Thickness(10, 0, 0, 0) };
                lstNewsDetailsModel = new ObservableCollection<NewsDetailsModel>();
                stkLatestPaging = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, Padding = new Thickness(0, 0, 0, 10), Spacing = 15 };

                prgHomeSlider = new RelativeLayout { VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.CenterAndExpand };

                stkLoader = new StackLayout { Padding = new Thickness(0, 10, 0, 10), VerticalOptions = LayoutOptions.Fill, HorizontalOptions = LayoutOptions.Center };

                stkContentsInnerData = new StackLayout { Padding = new Thickness(0, 0, 0, 0), VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, Spacing = 0 };

                objHomePageViewModel = new HomePageViewModel();

                stkPopularVideo = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
                stkPopularPhoto = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };

                // A Grid with no row or column definitions puts every child in the same cell, so
                // the header and bottom bar lie over the content and are placed by their Start/End
                // options.
                var parentStory = new Grid
                {
                    Padding = new Thickness(0, 0, 0, 0),
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                prgHomeSlider = new RelativeLayout
                {
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.CenterAndExpand
                };
                // Spinner at the layout's origin with no width or height constraints; the handlers
                // hide it by hiding prgHomeSlider when loading fails or the device is offline.
                prgHomeSlider.Children.Add(
               new ActivityIndicator
               {
                   IsVisible = true,
                   IsRunning = true,
                   Color = Color.FromHex("#132437"),
                   VerticalOptions = LayoutOptions.CenterAndExpand,
                   HorizontalOptions = LayoutOptions.CenterAndExpand,
                   MinimumWidthRequest = prgHomeSlider.Width
               },
               Constraint.Constant(0),
               Constraint.Constant(0),
               null,
               null);
                parentStory.Children.Add(prgHomeSlider);


                stkHeader = new StackLayout { VerticalOptions = LayoutOptions.Start, HorizontalOptions = LayoutOptions.FillAndExpand, HeightRequest = 60, BackgroundColor = Color.FromHex("#132437"), };
                stkHeader.Children.Add(objCardsLibrary.Header("StoryDetails", pageName, true, LeftMenu_Click));
                parentStory.Children.Add(stkHeader);

                stkBottomBar = new StackLayout { Orientation = StackOrientation.Vertical, VerticalOptions = LayoutOptions.End, HorizontalOptions = LayoutOptions.FillAndExpand, HeightRequest = 50, BackgroundColor = Color.FromHex("#132437") };

                // Hidden strip shown when offline or when the server reports an error. The
                // handlers reach its label through Children[0].Children[0], so the message stack
                // must stay its first child, with the label first inside it.
                stkNoInternet = new StackLayout { VerticalOptions = LayoutOptions.End, HorizontalOptions = LayoutOptions.FillAndExpand, Orientation = StackOrientation.Horizontal, BackgroundColor = Color.FromHex("000000"), IsVisible = false };
                var stkMessage = new StackLayout { Padding = new Thickness(10, 0, 0, 0), VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.StartAndExpand, Orientation = StackOrientation.Horizontal };
                stkMessage.Children.Add(new ExtendedLabel { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.StartAndExpand, HorizontalTextAlignment = TextAlignment.Center, Text = ServerAPIConfig.Message_no_internet, FontFamily = "Montserrat-Regular", FontSize = 12, TextColor = Color.FromHex("FFFFFF") });
                stkNoInternet.Children.Add(stkMessage);
                var button = new ExtendedButton { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.End, Text = "Dismiss", BackgroundColor = Color.Transparent, TextColor = Color.FromHex("FFFFFF"), FontFamily = "Montserrat-Regular" };
                // Dismiss only hides the strip; it changes no loading state.
                button.Clicked += btn_DismissNoInternet;

                stkNoInternet.Children.Add(button);
                stkBottomBar.Children.Add(stkNoInternet);
                // Footer callbacks, in order: home, videos list, category, live TV and e-paper,
                // which match the tracked names in each handler.
                stkBottomBar.Children.Add(objCardsLibrary.FooterMenu1(StkHome_Click, StkTrending_Click, AddPost_Click, UserProfile_Click, Notification_Click));
                parentStory.Children.Add(stkBottomBar);
                _GAsource = GASource;

                // The carousel starts with this one page; CardBinding clears it and adds one page
                // per story.
                Children.Add(new ContentPage { Content = parentStory });
                // Clears the shared head-banner and interstitial unit ids; the banner built in
                // CardBinding reads the head-banner ids for its platform.
                CommonFunctions.Android_HeadBanner_ListingUnitId = string.Empty;
                CommonFunctions.IOS_HeadBanner_ListingUnitId = string.Empty;
                CommonFunctions.Android_InterstitialUnitId = string.Empty;
                CommonFunctions.IOS_InterstitialUnitId = string.Empty;

            }
            catch { }
        }
        #endregion
        #region Override Method
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Footer taps work again after returning to this page; the cast of
            // Application.Current.MainPage assumes it is a MasterDetailPage and throws otherwise,
            // since OnAppearing has no catch here.
            isFooterClick = false;

            ((MasterDetailPage)Application.Current.MainPage).IsGestureEnabled = true;

            // Connectivity is removed in OnDisappearing. The view-model handlers stay while the page
            // is hidden, so responses still arrive; each is removed before it is added, so
            // appearing again adds no second copy.
            CrossConnectivity.Current.ConnectivityChanged += Current_ConnectivityChanged;
            objStoryDetailsViewModel.GetNetworkFeedHandle -= objStoryDetailsViewModel_GetNetworkFeedHandle;
            objStoryDetailsViewModel.GetNetworkFeedHandle += objStoryDetailsViewModel_GetNetworkFeedHandle;
            objStoryDetailsViewModel.GetSubCategoryLatestPagingHandle -= objCategoryViewModel_GetSubCategoryLatestPagingHandle;
            objStoryDetailsViewModel.GetSubCategoryLatestPagingHandle += objCategoryViewModel_GetSubCategoryLatestPagingHandle;
            objCategoryPageViewModel.GetphotovideobycatlocHandle -= objCategoryPageViewModel_GetphotovideobycatlocHandle;
            objCategoryPageViewModel.GetphotovideobycatlocHandle += objCategoryPageViewModel_GetphotovideobycatlocHandle;

            // The same event carries both popular videos and popular photos; the handler tells
            // them apart through _photoVideoKey.
            objHomePageViewModel.GetMostReadStoriesHandle -= objHomePageViewModel_GetVideoPhotoGalleryHandle;
            objHomePageViewModel.GetMostReadStoriesHandle += objHomePageViewModel_GetVideoPhotoGalleryHandle;


            // True means chrome is shown (portrait); CardBinding reads this flag to choose
            // ShowContent or HideContent.
            App.DeviceScreenOrientation = true;
            // Puts back the sources blanked in OnDisappearing so the video and the body reload
            // after returning from another page.
            if (browser != null)
            {
                browser.Source = _webviewSource;
            }

            if (browserBody != null)
            {
                browserBody.Source = _webviewSourcehtml;
            }

            // Only on the first appearance: a spinner is added to stkLoader for later paging, and
            // the story is loaded.
            if (_OnAppearing)
            {
                try
                {
                    stkLoader.Children.Add(new ActivityIndicator
                    {
                        Color = Color.FromHex("#132437"),
                        IsRunning = true
                    });

                    GetData(_slug);

                }
                catch { }
            }

            // Asks the platform orientation service to read the current orientation; what it does
            // is up to that implementation.
            DependencyService.Get<IDeviceOrientation>().GetOrientation();
        }

        /// <summary>
        /// Unhooks connectivity, saves and blanks both web views, and asks the platform for
        /// portrait orientation, because the next page expects portrait.
        /// </summary>
        protected override void OnDisappearing()
        {
            try
            {
                base.OnDisappearing();
                CrossConnectivity.Current.ConnectivityChanged -= Current_ConnectivityChanged;


                // From now on OnAppearing restores the page instead of loading it again.
                _OnAppearing = false;
                if (browser != null)
                {
                    _webviewSource = browser.Source;
                    // Replaces the loaded HTML with an empty URL source while the page is hidden;
                    // the saved source is assigned back in OnAppearing.
                    browser.Source = "";
                }

                if (browserBody != null)
                {
                    _webviewSourcehtml = browserBody.Source;
                    browserBody.Source = "";
                }


                // Clears the shown-chrome flag before forcing portrait, so
                // App.DeviceScreenOrientation never stays true for a page that is not on screen.
                App.DeviceScreenOrientation = false;
                DependencyService.Get<IDeviceOrientation>().GetOrientation();
                DependencyService.Get<IDeviceOrientation>().SetPortraitOrientation();
            }
            catch { }
        }

        #endregion
        #region GetData for Detail View
        /// <summary>
        /// Starts two independent requests for the given slug, popular videos and the story
        /// details, whose results arrive through the subscribed events. When
        /// ServerAPIConfig.RefreshDBTime is above zero or the device is offline, cached JSON is
        /// read and passed along; otherwise an empty string is passed. Clearing stkContents first
        /// marks the story as not loaded until CardBinding adds its scroll view.
        /// </summary>
        void GetData(string _slug)
        {
            try
            {
                stkContents.Children.Clear();

                string api_url = string.Empty;
                string offlineApiJsondata = string.Empty;

                // Every load restarts the popular chain at videos; the handler moves on to photos
                // after the video response.
                _photoVideoKey = "videos";
                // The key "videos" is both the cache key inside popularFolder and the content kind
                // requested.
                objHomePageViewModel.GetMostReadStoriesData(_photoVideoKey, "", popularFolder, _photoVideoKey, ServerAPIConfig.RefreshDBTime > 0 || !CrossConnectivity.Current.IsConnected ? DependencyService.Get<ISessionService>().GetOfflineJsonData(popularFolder, _photoVideoKey) : "", true);
                if (ServerAPIConfig.RefreshDBTime > 0 || (!CrossConnectivity.Current.IsConnected))
                {
                    offlineApiJsondata = DependencyService.Get<ISessionService>().GetOfflineJsonData(folderName, _slug);
                }
                objStoryDetailsViewModel.GetStoryDetailsData(_slug, folderName, _slug, offlineApiJsondata);


                // Offline: the strip is shown with the standard message and the constructor's
                // spinner is hidden; a cached response may still fill the page through the
                // handlers.
                if (!CrossConnectivity.Current.IsConnected)
                {
                    ((ExtendedLabel)(((StackLayout)(stkNoInternet.Children[0])).Children[0])).Text = ServerAPIConfig.Message_no_internet;
                    stkNoInternet.IsVisible = true;
                    prgHomeSlider.IsVisible = false;
                }
            }
            catch
            {

            }
        }
        #endregion
        #region GetData for LatestNews Pagging
        /// <summary>
        /// Requests the first page of latest items for the story's category or location from the
        /// current _start. The argument only forms the cache key "latestNews_" + slugging; the
        /// request itself reads _slugPagging, and both callers pass _slugPagging.
        /// </summary>
        void GetLatestNewsData(string slugging)
        {
            try
            {
                string _post_api = "latestNews_" + slugging;
                string offlinedataPost = string.Empty;

                // Nothing is requested until a details response has set permalink_type.
                if (!string.IsNullOrWhiteSpace(permalink_type))
                {
                    if (ServerAPIConfig.RefreshDBTime > 0 || (!CrossConnectivity.Current.IsConnected))
                    {
                        offlinedataPost = DependencyService.Get<ISessionService>().GetOfflineJsonData(folderName, _post_api);
                    }

                    // Comparison ignores case; "location" uses the photo/video-by-location
                    // request, any other type uses the latest-stories request, both with _start
                    // and _limit.
                    if (permalink_type.ToLower() == "location")
                    {
                        objCategoryPageViewModel.GetphotovideobycatlocData(_slugPagging, "", "location", "", _id, _start, _limit, folderName, _post_api, offlinedataPost);
                    }
                    else
                    {
                        objStoryDetailsViewModel.GetLatestStoriesforDetailsData(_slugPagging, _start, _limit, _id, folderName, _post_api, offlinedataPost);
                    }
                }

                // Only reveals the offline strip; it does not cancel the request made above from
                // cached data.
                if (!CrossConnectivity.Current.IsConnected)
                {
                    stkNoInternet.IsVisible = true;
                    prgHomeSlider.IsVisible = false;
                }
            }
            catch
            {
            }
        }
        #endregion
        #region HandlePart
        /// <summary>
        /// Fills the popular-videos section, then chains one request for popular photos. A null or
        /// empty response does nothing, so an empty video list leaves _photoVideoKey at "videos"
        /// and photos are never requested.
        /// </summary>
        void objHomePageViewModel_GetVideoPhotoGalleryHandle(object sender, EventArgs e)
        {
            var parentLocation = new StackLayout
            {
                Padding = new Thickness(10, 0, 0, 0),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            try
            {
                var data = e as MostReadStoriesModel;

                if (data != null && data.data != null && data.data.Count > 0)
                {
                    // The key says which request this response belongs to, because both kinds
                    // arrive on the same event.
                    if (_photoVideoKey == "videos")
                    {

                        // Cleared first so a reload after swiping replaces the section instead of
                        // adding a second one.
                        if (stkPopularVideo.Children.Count > 0)
                        {
                            stkPopularVideo.Children.Clear();
                        }
                        stkPopularVideo.Children.Add(objCardsLibrary.Video_Horizontal("POPULAR VIDEOS", null, EodListItem_Click, null, null, data.data, ""));

                        // The key is switched before the photo request is sent so that its
                        // response takes the photo branch.
                        _photoVideoKey = "photos";

                        string offlineApiJsondata = string.Empty;

                        if (ServerAPIConfig.RefreshDBTime > 0 || (!CrossConnectivity.Current.IsConnected))
                        {
                            // Same cache rule as in GetData: cached JSON only when RefreshDBTime
                            // is above zero or the device is offline.
                            offlineApiJsondata = DependencyService.Get<ISessionService>().GetOfflineJsonData(popularFolder, _photoVideoKey);
                        }

                        objHomePageViewModel.GetMostReadStoriesData(_photoVideoKey, "", popularFolder, _photoVideoKey, offlineApiJsondata, true);
                    }
                    else
                    {
                        if (stkPopularPhoto.Children.Count > 0)
                        {
                            stkPopularPhoto.Children.Clear();
                        }
                        // Photos close the chain; the key stays "photos" until the next GetData
                        // sets it back to "videos".
                        stkPopularPhoto.Children.Add(objCardsLibrary.PhotoGallery_Horizontal("POPULAR PHOTOS", null, null, EodListItem_Click, null, null, data.data, ""));
                    }

                }



            }
            catch
            {
            }

        }

        /// <summary>
        /// Handles the story-details response. Errors and empty data show a message in the strip. A
        /// story with an id is stored in the page fields, and CardBinding then builds the carousel
        /// around it. A null response, because event data was not a StoryDetalsModel, only attaches
        /// the page-change handler again.
        /// </summary>
        void objStoryDetailsViewModel_GetNetworkFeedHandle(object sender, EventArgs e)
        {

            var data = e as StoryDetalsModel;


            if (data != null)
            {
                // A server "error" status shows the server's own message; a connected response
                // without data shows the common error message.
                if (data.status == "error")
                {
                    ((ExtendedLabel)(((StackLayout)(stkNoInternet.Children[0])).Children[0])).Text = data.msg;
                    stkNoInternet.IsVisible = true;
                    prgHomeSlider.IsVisible = false;
                }
                else if (CrossConnectivity.Current.IsConnected && data.data == null)
                {
                    ((ExtendedLabel)(((StackLayout)(stkNoInternet.Children[0])).Children[0])).Text = CommonFunctions.ErrorMessage;
                    stkNoInternet.IsVisible = true;
                    prgHomeSlider.IsVisible = false;
                }

                // An id is required; without it nothing is built and, when online, the common
                // error text is shown.
                if (data.data != null && data.data.id != null)
                {
                    _id = data.data.id;
                    _objMOdel = data.data;
                    _img = data.data.image;
                    _lbl = data.data.title;

                    if (data.data.featured_video_properties != null && !string.IsNullOrWhiteSpace(data.data.featured_video_properties.video_app_html))
                    {
                        // The provider's player markup is wrapped in a full HTML page with a
                        // device-width viewport and zoom disabled, so it scales to the web view;
                        // loadVideoData later HTML-decodes the whole string.
                        _videohtml = "<html><head><meta name='viewport' content='width=device-width initial-scale=1.0, maximum-scale=1.0, user-scalable=0' /></head><body>" + data.data.featured_video_properties.video_app_html + "</body></html>";
                    }
                    else
                    {
                        // An empty string makes CardBinding show the story image instead of a
                        // video.
                        _videohtml = "";
                    }

                    // Chooses the location or category paging request in GetLatestNewsData and
                    // scrPage_Scrolled.
                    permalink_type = data.permalink_type;

                    // A null primary_category throws here and is swallowed, leaving _slugPagging
                    // as it was from the previous story.
                    try
                    {
                        _slugPagging = data.data.primary_category.url;
                    }
                    catch { }

                    // Stores the response's ad models in shared state before the cards are built.
                    CommonFunctions.adModels = data.adModels;
                    CardBinding(data);
                }
                else if (CrossConnectivity.Current.IsConnected)
                {
                    ((ExtendedLabel)(((StackLayout)(stkNoInternet.Children[0])).Children[0])).Text = CommonFunctions.ErrorMessage;
                    stkNoInternet.IsVisible = true;
                    prgHomeSlider.IsVisible = false;
                }


            }
            else
            {

                // A null response attaches the page-change handler again, so a later swipe can
                // retry a load after the handler detached itself.
                CurrentPageChanged += StoryDetails_CurrentPageChanged;

            }

            try
            {

                // The interstitial service is resolved only when the two shared counters are
                // equal.
                if (CommonFunctions.interstitialCount == CommonFunctions.interstitialAPICount)
                {
                    DependencyService.Get<IAdInterstitial>();
                }
            }
            catch { }

        }

        /// <summary>
        /// Rebuilds stkLatest as a vertical photo gallery from a category response, titled "LATEST"
        /// only when the current stkLatest has no children.
        /// </summary>
        void objStoryDetailsViewModel_GetCategoryPageModelHandle(object sender, EventArgs e)
        {
            var data = e as CategoryPageModel;
            if (data.data != null)
            {
                string strTitle = string.Empty;
                if (stkLatest.Children.Count == 0)
                {
                    strTitle = "LATEST";
                }

                if (CrossConnectivity.Current.IsConnected)
                {
                    stkNoInternet.IsVisible = false;
                }
                // The field is replaced by the new layout rather than filled, so the "LATEST"
                // check above always looks at the previous layout.
                stkLatest = objCardsLibrary.PhotoGallery_Vertical(strTitle, EodListItem_Click, EodListItem_Click, data.data);

            }
        }

        /// <summary>
        /// Appends one page of latest stories for a category story. On the first page (_start 1)
        /// the container is reset to the two popular sections plus a "LATEST NEWS" card; later
        /// pages are added without a heading. The loader spinner is removed whatever the result,
        /// and isloading opens again only when the page had items.
        /// </summary>
        void objCategoryViewModel_GetSubCategoryLatestPagingHandle(object sender, EventArgs e)
        {
            try
            {
                var data = e as CategoryPageModel;
                if (data != null)
                {
                    if (stkLatestPaging == null)
                    {
                        stkLatestPaging = new StackLayout
                        {
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            Padding = new Thickness(0, 0, 0, 10),
                            Spacing = 15,
                        };
                    }

                    string _latest = "LATEST NEWS";
                    // E.g. after one scroll-triggered page, _start is 6, so the page is appended
                    // below the earlier ones with an empty title.
                    if (_start > 1)
                    {
                        _latest = "";
                    }
                    else
                    {
                        // The popular sections are always put back at the top because the
                        // container is rebuilt on every first page, including after a swipe or a
                        // reconnect.
                        stkLatestPaging.Children.Clear();
                        stkLatestPaging.Children.Add(stkPopularVideo);
                        stkLatestPaging.Children.Add(stkPopularPhoto);
                    }


                    if (data.data != null && data.data.Count > 0)
                    {

                        if (CrossConnectivity.Current.IsConnected)
                        {
                            stkNoInternet.IsVisible = false;
                        }

                        // Only non-empty pages reach here; an empty page leaves isloading false,
                        // so scrolling asks for no more pages.
                        _isData = data.data.Count;

                        stkLatestPaging.Children.Add(objCardsLibrary.Latest_Vertical(_latest, EodListItem_Click, EodListItem_Click, data.data));
                        isloading = true;
                    }

                    // The spinner was added by scrPage_Scrolled; removing a child that is not
                    // present is harmless, so this also runs for first pages.
                    stkLatestPaging.Children.Remove(stkLoader);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same paging rules as the category handler, for stories whose permalink_type is
        /// "location"; the items come in newsDetailsModel.
        /// </summary>
        void objCategoryPageViewModel_GetphotovideobycatlocHandle(object sender, EventArgs e)
        {
            try
            {
                var data = e as PhotoVideobyCatLocModel;


                if (data != null)
                {
                    // This fallback container has neither the bottom padding nor the spacing of
                    // the one made in the constructor.
                    if (stkLatestPaging == null)
                    {
                        stkLatestPaging = new StackLayout
                        {
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            HorizontalOptions = LayoutOptions.FillAndExpand
                        };
                    }

                    string _latest = "LATEST NEWS";
                    if (_start > 1)
                    {
                        _latest = "";
                    }
                    else
                    {
                        stkLatestPaging.Children.Clear();
                        stkLatestPaging.Children.Add(stkPopularVideo);
                        stkLatestPaging.Children.Add(stkPopularPhoto);
                    }


                    if (data.newsDetailsModel != null && data.newsDetailsModel.Count > 0)
                    {

                        if (CrossConnectivity.Current.IsConnected)
                        {
                            stkNoInternet.IsVisible = false;
                        }

                        _isData = data.newsDetailsModel.Count;

                        stkLatestPaging.Children.Add(objCardsLibrary.Latest_Vertical(_latest, EodListItem_Click, EodListItem_Click, data.newsDetailsModel));
                        isloading = true;
                    }

                    stkLatestPaging.Children.Remove(stkLoader);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// On reconnect, a page with no story content loads everything again from _start 1.
        /// Otherwise only the latest-news list is requested again at the current _start: with
        /// _start 1 its handler rebuilds the list, and with a higher _start it appends that page
        /// again. Losing the connection shows the strip.
        /// </summary>
        void Current_ConnectivityChanged(object sender, Plugin.Connectivity.Abstractions.ConnectivityChangedEventArgs e)
        {
            try
            {
                if (e.IsConnected)
                {
                    stkNoInternet.IsVisible = false;

                    if (stkContents.Children.Count <= 0)
                    {
                        _start = 1;
                        prgHomeSlider.IsVisible = true;

                        GetData(_slug);
                    }
                    else
                    {
                        if (!string.IsNullOrWhiteSpace(_slugPagging))
                        {
                            GetLatestNewsData(_slugPagging);
                        }
                    }
                }
                else
                {
                    stkNoInternet.IsVisible = true;
                    prgHomeSlider.IsVisible = false;
                }
            }
            catch { }

        }

        void btn_DismissNoInternet(object sender, EventArgs e)
        {
            stkNoInternet.IsVisible = false;
        }


        /// <summary>
        /// Rebuilds every carousel page from the response: previous story, current story and next
        /// story, in that order, skipping nulls. Only the current story's page gets content;
        /// neighbours get a spinner. Each page's BindingContext is its story, which
        /// StoryDetails_CurrentPageChanged reads after a swipe.
        /// </summary>
        private void CardBinding(StoryDetalsModel storyDetalsModel)
        {
            try
            {
                stkContents.Children.Clear();

                lstNewsDetailsModel.Clear();

                if (storyDetalsModel.previous_story != null)
                {
                    lstNewsDetailsModel.Add(storyDetalsModel.previous_story);
                }

                if (storyDetalsModel.data != null)
                {
                    lstNewsDetailsModel.Add(storyDetalsModel.data);
                }

                if (storyDetalsModel.next_story != null)
                {
                    lstNewsDetailsModel.Add(storyDetalsModel.next_story);
                }



                // Removes the placeholder or the previous three pages; the page-change handler is
                // not attached at this point on the swipe path, so the page changes caused here do
                // not start a load.
                Children.Clear();
                for (int i = 0; i < lstNewsDetailsModel.Count; i++)
                {
                    var parentStory = new Grid
                    {
                        Padding = new Thickness(0, 0, 0, 0),
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand
                    };

                    // Local layout that hides the field of the same name; the field still points
                    // at the constructor's spinner, which the handlers hide.
                    var prgHomeSlider = new RelativeLayout
                    {
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        HorizontalOptions = LayoutOptions.CenterAndExpand
                    };

                    // Slug equality picks the page that gets the scroll view, video or image,
                    // details and bars.
                    if (lstNewsDetailsModel[i].slug == storyDetalsModel.data.slug)
                    {
                        prgHomeSlider.Children.Add(
                        new ActivityIndicator
                        {
                            IsRunning = true,
                            Color = Color.Black,
                            VerticalOptions = LayoutOptions.CenterAndExpand,
                            HorizontalOptions = LayoutOptions.CenterAndExpand,
                            MinimumWidthRequest = prgHomeSlider.Width
                        },
                        Constraint.Constant(0),
                        Constraint.Constant(0),
                        null,
                        null);
                        parentStory.Children.Add(prgHomeSlider);

                        // Its Scrolled event slides the bars away and triggers paging near the end
                        // of the content.
                        scrPage = new ScrollView { Padding = new Thickness(0, 0, 0, 0), VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
                        scrPage.Scrolled += scrPage_Scrolled;
                        var mainWarpper = new StackLayout { Padding = new Thickness(0, 0, 0, 0), VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, Spacing = 0 };
                        // A 60-unit spacer equal to the header height, so content starts below the
                        // header that lies over it; HideContent hides it in landscape.
                        stkHeaderSpacing = new StackLayout { HeightRequest = 60 };
                        mainWarpper.Children.Add(stkHeaderSpacing);
                        try
                        {
                            var stkAdBanner = new StackLayout { VerticalOptions = LayoutOptions.Start };
                            AdBanner bg = new AdBanner();
                            // Banner size follows the shared size string; any other size string
                            // leaves the AdBanner default size.
                            if (CommonFunctions.HeadBanner_adSize.Contains("320x50"))
                            {
                                bg.Size = AdBanner.Sizes.Standardbanner;
                            }
                            else if (CommonFunctions.HeadBanner_adSize.Contains("300x250"))
                            {
                                bg.Size = AdBanner.Sizes.MediumRectangle;
                            }
                            if (Device.OS == TargetPlatform.Android)
                            {
                                stkAdBanner.HorizontalOptions = LayoutOptions.CenterAndExpand;
                                stkAdBanner.Padding = new Thickness(0, 5, 0, 0);
                                bg.unitId = CommonFunctions.Android_HeadBanner_ListingUnitId;
                            }
                            else
                            {
                                stkAdBanner.HorizontalOptions = LayoutOptions.StartAndExpand;
                                // Negative padding on iOS offsets the banner's own margins; the
                                // banner starts hidden and gets its container through
                                // ParentControl.
                                stkAdBanner.Padding = new Thickness(-10, -10, 0, -10);
                                bg.unitId = CommonFunctions.IOS_HeadBanner_ListingUnitId;
                            }
                            stkAdBanner.Children.Add(bg);
                            bg.ParentControl = stkAdBanner;
                            stkAdBanner.IsVisible = false;
                            mainWarpper.Children.Add(stkAdBanner);
                        }
                        catch { }

                        // Video markup takes priority but is added only when online; with video
                        // markup and no connection, neither video nor image is shown.
                        if (_videohtml != null && _videohtml.Trim() != "")
                        {
                            if (CrossConnectivity.Current.IsConnected)
                            {
                                var grdVideo = new Grid { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };
                                grdVideo.Children.Add(loadVideoData(_videohtml));
                                mainWarpper.Children.Add(grdVideo);
                            }
                        }
                        else if (_img != null && _img.Trim() != "")
                        {
                            // Evicts the URL from every FFImageLoading cache first, so a story
                            // image is fetched anew on each rebuild.
                            CachedImage.InvalidateCache(_img, FFImageLoading.Cache.CacheType.All, true);
                            CachedImage StkImage = ImageBind(_img);
                            mainWarpper.Children.Add(StkImage);
                        }

                        // stkContentsInnerData is one shared layout reused on every rebuild, so it
                        // is emptied before the new details are added.
                        if (stkContentsInnerData.Children != null && stkContentsInnerData.Children.Count > 0)
                        {
                            stkContentsInnerData.Children.Clear();
                        }
                        stkContentsInnerData.Children.Add(GetDetails(lstNewsDetailsModel[i], storyDetalsModel));
                        mainWarpper.Children.Add(stkContentsInnerData);

                        scrPage.Content = mainWarpper;

                        // From here stkContents has a child, which Current_ConnectivityChanged
                        // reads as "story loaded".
                        stkContents.Children.Add(scrPage);
                        parentStory.Children.Add(stkContents);

                        // The header, bottom bar and offline strip fields are replaced by this
                        // page's copies, so ShowContent, HideContent, the scroll animations and
                        // the handlers act on the visible page.
                        stkHeader = new StackLayout { VerticalOptions = LayoutOptions.Start, HorizontalOptions = LayoutOptions.FillAndExpand, HeightRequest = 60, BackgroundColor = Color.FromHex("#132437") };

                        string strSourceName = "";
                        if (storyDetalsModel.data.primary_location != null && storyDetalsModel.data.primary_location.name != null)
                        {
                            strSourceName = storyDetalsModel.data.primary_location.name;
                        }
                        else if (storyDetalsModel.data.primary_category != null && storyDetalsModel.data.primary_category.name != null)
                        {
                            strSourceName = storyDetalsModel.data.primary_category.name;
                        }

                        if (storyDetalsModel.data != null)
                        {
                            // The title argument is the location name, or failing that the
                            // category name, followed by "StoryDetails"; this header also gets
                            // Share_Click.
                            stkHeader.Children.Add(objCardsLibrary.Header(strSourceName + "StoryDetails", pageName, true, LeftMenu_Click, null, Share_Click, null, false));
                        }
                        else
                        {
                            stkHeader.Children.Add(objCardsLibrary.Header(strSourceName + "StoryDetails", pageName, true, LeftMenu_Click, null, null, null, false));
                        }
                        parentStory.Children.Add(stkHeader);

                        stkBottomBar = new StackLayout { Orientation = StackOrientation.Vertical, VerticalOptions = LayoutOptions.End, HorizontalOptions = LayoutOptions.FillAndExpand, HeightRequest = 50, BackgroundColor = Color.FromHex("#132437") };

                        // Rebuilt in the same child order as in the constructor, so the handlers'
                        // Children[0].Children[0] path still finds the label.
                        stkNoInternet = new StackLayout { VerticalOptions = LayoutOptions.End, HorizontalOptions = LayoutOptions.FillAndExpand, BackgroundColor = Color.FromHex("000000"), IsVisible = false };
                        var stkMessage = new StackLayout { Padding = new Thickness(10, 0, 0, 0), VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.StartAndExpand };
                        stkMessage.Children.Add(new ExtendedLabel { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.StartAndExpand, HorizontalTextAlignment = TextAlignment.Center, Text = ServerAPIConfig.Message_no_internet, FontFamily = "Montserrat-Regular", FontSize = 12, TextColor = Color.FromHex("FFFFFF") });
                        var button = new ExtendedButton { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.End, Text = "Dismiss", BackgroundColor = Color.Transparent, TextColor = Color.FromHex("FFFFFF"), FontFamily = "Montserrat-Regular" };
                        button.Clicked += btn_DismissNoInternet;

                        stkNoInternet.Children.Add(stkMessage);
                        stkNoInternet.Children.Add(button);
                        stkBottomBar.Children.Add(stkNoInternet);
                        stkBottomBar.Children.Add(objCardsLibrary.FooterMenu1(StkHome_Click, StkTrending_Click, AddPost_Click, UserProfile_Click, Notification_Click));
                        parentStory.Children.Add(stkBottomBar);

                        // Applies the orientation state at build time, so a story loaded in
                        // landscape opens with its chrome hidden.
                        if (!App.DeviceScreenOrientation)
                        {
                            HideContent();
                        }
                        else
                        {
                            ShowContent();
                        }

                    }
                    else
                    {
                        // Neighbour pages only show a spinner; they are filled when swiping to
                        // them runs GetData for their slug.
                        var indicator = new ActivityIndicator
                        {
                            IsRunning = true,
                            Color = Color.Black,
                            VerticalOptions = LayoutOptions.CenterAndExpand,
                            HorizontalOptions = LayoutOptions.CenterAndExpand,
                            MinimumWidthRequest = 40
                        };
                        indicator.MinimumWidthRequest = prgHomeSlider.Width;

                        prgHomeSlider.Children.Add(
                indicator,
                Constraint.Constant(0),
                Constraint.Constant(0),
                null,
                null);
                        parentStory.Children.Add(prgHomeSlider);

                    }


                    // One ContentPage per story, bound to that story so the swipe handler can read
                    // its slug.
                    Children.Add(new ContentPage
                    {
                        Content = parentStory,
                        BindingContext = lstNewsDetailsModel[i]
                    });
                }
                // Selects the current story, e.g. with previous, current and next it is index 1,
                // and with no previous story it is index 0. It is set before the handler is
                // attached below, so this selection does not start a load.
                if (Children.Count > 1 && storyDetalsModel.data != null)
                {
                    SelectedItem = Children[lstNewsDetailsModel.IndexOf(storyDetalsModel.data)];
                }

                // Attached only after the pages exist; the handler detaches itself again before
                // reloading.
                CurrentPageChanged += StoryDetails_CurrentPageChanged;
            }
            catch { }
        }

        /// <summary>
        /// Runs after a swipe: takes the story bound to the new page, tracks it, then detaches
        /// itself and calls GetData, which rebuilds the carousel with that story in the middle.
        /// _start goes back to 1 so the new story's latest list starts from its first page.
        /// </summary>
        void StoryDetails_CurrentPageChanged(object sender, EventArgs e)
        {
            _start = 1;
            if (lstNewsDetailsModel != null && lstNewsDetailsModel.Count >= 1 && CurrentPage != null)
            {
                var objSelected = CurrentPage.BindingContext as NewsDetailsModel;

                if (objSelected.slug != null)
                {

                    CommonFunctions.sStorySlug = objSelected.slug;

                    try
                    {
                        DependencyService.Get<IGTManager>().Track_App_Page(_GAsource + objSelected.slug + "_video");
                    }
                    catch { }

                    // With three pages, index 0 is the previous story and index 2 the next; with
                    // only two pages, the next story sits at index 1 and no swipe event is
                    // tracked.
                    int index = lstNewsDetailsModel.IndexOf(objSelected);
                    if (index == 0)
                    {
                        try
                        {
                            DependencyService.Get<IGTManager>().Track_App_Event("Video_detail", "Swipe_left");
                        }
                        catch { }
                    }
                    if (index == 2)
                    {
                        try
                        {
                            DependencyService.Get<IGTManager>().Track_App_Event("Video_detail", "Swipe_right");
                        }
                        catch { }
                    }

                    CommonFunctions.sStorySlug = objSelected.slug;

                    // Detached before loading so the page changes made by CardBinding's rebuild do
                    // not start further loads; CardBinding attaches it again at the end.
                    CurrentPageChanged -= StoryDetails_CurrentPageChanged;

                    GetData(objSelected.slug);
                }
            }
        }

        /// <summary>
        /// Builds the details column for the current story: title, source line, author with date,
        /// description, an ad slot, the HTML body, related stories and topics, another ad slot, and
        /// the shared latest-news container. It also sends the first latest-news request. An
        /// exception in any step skips the steps after it, and the partly filled layouts are still
        /// returned.
        /// </summary>
        private StackLayout GetDetails(NewsDetailsModel data, StoryDetalsModel storyDetalsModel)
        {
            var stkAll = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, Padding = new Thickness(0, 0, 0, 5), BackgroundColor = Color.FromHex("eeeeee") };

            var stkWarpper = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Start, Padding = new Thickness(10, 0, 10, 10), BackgroundColor = Color.FromHex("eeeeee"), Spacing = 0 };



            // Local layout that hides the stkContents field; related cards, the ad and the paging
            // container go here.
            var stkContents = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, Padding = new Thickness(10, 15, 10, 15), BackgroundColor = Color.FromHex("eeeeee"), Spacing = 15 };
            try
            {
                // The title comes from _lbl, the story handler's copy of the current title, not
                // from the data argument.
                ExtendedLabel lbl = new ExtendedLabel { Text = _lbl, TextColor = Color.Black, FontFamily = "Lohit-Devanagari", LineBreakMode = LineBreakMode.WordWrap, FontSize = 18 };

                var stkTitleContainer = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };

                Grid parent = new Grid { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
                stkTitleContainer.Children.Add(parent);

                StackLayout stkDateTime = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.StartAndExpand, BackgroundColor = Color.FromHex("#ddd"), Padding = new Thickness(10, 5, 5, 5) };

                // Despite its name this label shows the story description in a grey box.
                ExtendedLabel lblDate = new ExtendedLabel { FontFamily = "Lohit-Devanagari", TextColor = Color.FromHex("#000000"), LineBreakMode = LineBreakMode.WordWrap, VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, FontSize = 14, Text = data.description };
                stkDateTime.Children.Add(lblDate);



                StackLayout _stkSelecteddate = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, Spacing = 0 };

                StackLayout stkDate = new StackLayout { Padding = new Thickness(0, 2, 0, 0), HorizontalOptions = LayoutOptions.StartAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };

                // The date is shown only for "yes" or "true" in any case. Convert.ToDateTime
                // throws on a date it cannot parse, and the outer catch then skips everything
                // after this step.
                if (!string.IsNullOrWhiteSpace(data.show_datetime))
                {
                    if (data.show_datetime.ToLower() == "yes" || data.show_datetime.ToLower() == "true")
                    {
                        DateTime publishedDate = Convert.ToDateTime(data.published_date);
                        // Shown as " | " followed by the abbreviated day, day number, full month
                        // name, four-digit year, 24-hour time and the AM/PM designator.
                        string dt = " | " + string.Format("{0:ddd, d MMMM yyyy, HH:mm tt}", publishedDate);
                        ExtendedLabel lbldt = new ExtendedLabel { TextColor = Color.FromHex("555555"), FontFamily = "Montserrat-Light", Text = dt, LineBreakMode = LineBreakMode.WordWrap, FontSize = 10 };
                        stkDate.Children.Add(lbldt);
                    }
                }

                string strSourceVal_new = string.Empty;
                // The location name takes priority over the category name, as in the header title.
                if (data.primary_location != null && data.primary_location.name != null)
                {
                    strSourceVal_new = data.primary_location.name;
                }
                else if (data.primary_category != null && data.primary_category.name != null)
                {
                    strSourceVal_new = data.primary_category.name;
                }

                if (!string.IsNullOrEmpty(strSourceVal_new))
                {
                    var stkAndDate = new StackLayout { Orientation = StackOrientation.Horizontal, Padding = new Thickness(0, 3, 0, 8), HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };
                    ExtendedLabel lblAdate = new ExtendedLabel { TextColor = Color.FromHex("555555"), FontFamily = "Montserrat-Light", Text = strSourceVal_new, LineBreakMode = LineBreakMode.WordWrap, FontSize = 10, HorizontalTextAlignment = TextAlignment.Start };
                    StackLayout stkFav = new StackLayout { Padding = new Thickness(0, 0, 0, 0), VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.EndAndExpand };
                    stkAndDate.Children.Add(lblAdate);
                    stkAndDate.Children.Add(stkFav);

                    _stkSelecteddate.Children.Add(stkAndDate);
                }

                StackLayout stkMoreBy = null;
                // The author row is tappable and carries the author as BindingContext for
                // StkAuther_Click; the date label sits inside this row, so no author means no
                // date.
                if (data.author != null && data.author.name != null)
                {
                    stkMoreBy = new StackLayout { Orientation = StackOrientation.Horizontal, VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, BindingContext = data.author };

                    var tapGestureRecognizer_stkAuther = new TapGestureRecognizer();
                    tapGestureRecognizer_stkAuther.Tapped += StkAuther_Click;
                    // With no source line above it, the author row gets extra top padding.
                    stkMoreBy.Padding = string.IsNullOrEmpty(strSourceVal_new) ? new Thickness(0, 10, 0, 10) : new Thickness(0, 0, 0, 10);
                    stkMoreBy.GestureRecognizers.Add(tapGestureRecognizer_stkAuther);

                    ExtendedLabel lblmb = new ExtendedLabel { Text = data.author.name, TextColor = Color.FromHex("333333"), FontFamily = "Montserrat-Light", LineBreakMode = LineBreakMode.WordWrap, FontSize = 12 };


                    stkMoreBy.Children.Add(lblmb);
                    stkMoreBy.Children.Add(stkDate);
                }

                stkAll.Children.Add(stkTitleContainer);
                stkWarpper.Children.Add(lbl);
                stkWarpper.Children.Add(_stkSelecteddate);

                if (data.author != null && data.author.name != null)
                {
                    stkWarpper.Children.Add(stkMoreBy);
                }
                stkWarpper.Children.Add(stkDateTime);
                stkWarpper.Children.Add(CommonFunctions.AdReturn("belowthesummary"));

                // The token is removed from body, but body is used only for the empty check; the
                // web view shows the decoded bodyHtml.
                if (data.body != null)
                {
                    data.body = data.body.Replace("[RELATED_STORIES_SECTION]", "");
                }

                if (data.body != null && data.body.Trim() != "")
                {
                    var stkBodyHTML = new StackLayout { VerticalOptions = LayoutOptions.StartAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, BackgroundColor = Color.FromHex("#eeeeee"), Padding = new Thickness(0, 5, 0, 0) };

                    // One body web view is created for the page and reused on later rebuilds;
                    // OnDisappearing and OnAppearing save and restore its source.
                    if (browserBody == null)
                    {
                        browserBody = new ExtendedWebView { BackgroundColor = Color.FromHex("#eeeeee"), VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
                    }
                    HtmlWebViewSource htmlSource = new HtmlWebViewSource();
                    // bodyHtml arrives entity-encoded and is decoded into real markup before it is
                    // loaded.
                    string text = WebUtility.HtmlDecode(data.bodyHtml);
                    htmlSource.Html = text;
                    browserBody.Source = htmlSource;

                    stkBodyHTML.Children.Add(browserBody);
                    stkWarpper.Children.Add(stkBodyHTML);
                }


                if (storyDetalsModel.related_stories != null && storyDetalsModel.related_stories.Count > 0)
                {
                    stkContents.Children.Add(objCardsLibrary.VerticalCard("RELATED STORY", null, null, EodListItem_Click, storyDetalsModel.related_stories));
                }
                if (storyDetalsModel.topics != null && storyDetalsModel.topics.Count > 0)
                {
                    stkContents.Children.Add(objCardsLibrary.VerticalCard("RELATED TOPICS", null, null, TopicsItem_Click, storyDetalsModel.topics));
                }


                // The paging container is placed in the layout before its first page is requested,
                // so the handlers fill it in place.
                stkContents.Children.Add(CommonFunctions.AdReturn("abovelatestnewscomponent"));
                stkContents.Children.Add(stkLatestPaging);

                // Paging of the latest news follows the story's primary category URL. A missing
                // category leaves _slugPagging as it was.
                _slugPagging = _objMOdel.primary_category?.url ?? _slugPagging;
                // The response arrives through a paging handler, which resets the container
                // because _start is 1 here.
                GetLatestNewsData(_slugPagging);
            }
            catch
            {
            }

            var stk = new StackLayout();
            stk.Children.Add(stkAll);
            stk.Children.Add(stkWarpper);
            stk.Children.Add(stkContents);
            stk.Children.Add(new StackLayout { HeightRequest = 40 });
            stk.Spacing = 0;
            return stk;
        }

        /// <summary>
        /// Loads the wrapped video markup into a single reused web view with a requested size of
        /// 200 by 200, which FillAndExpand can stretch. The markup is HTML-decoded before loading.
        /// </summary>
        public VideoExtendedWebView loadVideoData(string videohtml)
        {
            if (browser == null)
            {
                browser = new VideoExtendedWebView{ VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand,WidthRequest = 200, HeightRequest = 200 };
                
            }

            HtmlWebViewSource htmlSource = new HtmlWebViewSource();
            string text = WebUtility.HtmlDecode(videohtml);
            htmlSource.Html = text;
            browser.Source = htmlSource;

            return browser;
        }

        /// <summary>
        /// URI caching is off; the FFImageLoading cache set in ImageBind handles caching. new Uri
        /// throws for a relative or malformed URL, and CardBinding's catch ends the rebuild in that
        /// case.
        /// </summary>
        private UriImageSource getImages(string imgUrl)
        {
            UriImageSource baseImage = new UriImageSource
            {
                CachingEnabled = false,
                Uri = new Uri(imgUrl),
            };

            return baseImage;
        }

        /// <summary>
        /// A full-width image with a 16:9 height, e.g. a width of 320 gives 320 / 16 * 9 = 180.
        /// RetryCount 0 means one download attempt, and the image may stay in FFImageLoading's
        /// cache for 30 days.
        /// </summary>
        public CachedImage ImageBind(string imgSource)
        {
            CachedImage customImage = new CachedImage
            {
                RetryCount = 0,
                RetryDelay = 250,
                CacheDuration = TimeSpan.FromDays(30),
                DownsampleToViewSize = true,
                TransparencyEnabled = false,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Source = getImages(imgSource),
                Aspect = Aspect.Fill
            };
            customImage.WidthRequest = App.ScreenWidth;

            customImage.HeightRequest = App.ScreenWidth / 16 * 9;

            return customImage;
        }

        #endregion
        #region ScreenOrientationChanges
        /// <summary>
        /// Detects rotation from size changes: when both dimensions differ from the stored screen
        /// size, a wider width means landscape, so the chrome is hidden and the flag cleared; a
        /// narrower one shows it again. E.g. stored 360x640 and new 640x360 hides the chrome and
        /// the status bar.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            try
            {
                base.OnSizeAllocated(width, height);

                // The bars are created in the constructor, so layout passes before it finishes are
                // ignored.
                if (stkBottomBar == null)
                {
                    return;
                }
                int __width = (int)width;
                int __height = (int)height;

                // Xamarin.Forms reports -1 before the first real layout.
                if (__width != -1)
                {
                    // Both sides must change, so a height-only change, such as a keyboard
                    // appearing, does not count as a rotation.
                    if (App.ScreenWidth != __width && App.ScreenHeight != __height)
                    {
                        if (__width > App.ScreenWidth)
                        {
                            App.ScreenWidth = __width;
                            App.ScreenHeight = __height;

                            HideContent();
                            App.DeviceScreenOrientation = false;
                        }
                        else
                        {
                            App.ScreenWidth = __width;
                            App.ScreenHeight = __height;

                            ShowContent();
                            App.DeviceScreenOrientation = true;
                        }

                        if (width > height)
                        {
                            DependencyService.Get<IDeviceOrientation>().HideStatusBar();
                        }
                        else
                        {
                            DependencyService.Get<IDeviceOrientation>().ShowStatusBar();
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shows the header, bottom bar, details and spacer; the video or image above stays visible
        /// either way.
        /// </summary>
        private void ShowContent()
        {
            stkBottomBar.IsVisible = true;
            stkContentsInnerData.IsVisible = true;
            stkHeader.IsVisible = true;
            if (stkHeaderSpacing != null)
            {
                stkHeaderSpacing.IsVisible = true;
            }
        }
        /// <summary>
        /// Hides everything but the video or image so it fills the landscape screen; the spacer may
        /// still be null before CardBinding has run.
        /// </summary>
        private void HideContent()
        {
            stkBottomBar.IsVisible = false;
            stkHeader.IsVisible = false;
            stkContentsInnerData.IsVisible = false;
            if (stkHeaderSpacing != null)
            {
                stkHeaderSpacing.IsVisible = false;
            }
        }



        /// <summary>
        /// Opens the author page from the row's bound AuthorDetails; a missing binding throws and
        /// is swallowed, so nothing opens.
        /// </summary>
        private void StkAuther_Click(object sender, EventArgs e)
        {
            try
            {
                var _sender = (StackLayout)sender;
                if (_sender != null)
                {
                    var obj = _sender.BindingContext as AuthorDetails;
                    Navigation.PushAsync(new Auther(obj.user_id, obj.name));
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// Opens the tapped item on the page for its kind. The item comes from the sender's
        /// BindingContext as HomeModel or NewsDetailsModel, read through dynamic because senders
        /// differ. content_type_id "41" opens a story, "42" photos, "43" a photo slider and "44"
        /// another video; any other id, or an empty one, opens a story.
        /// </summary>
        public void EodListItem_Click(object sender, EventArgs e)
        {
            try
            {
                string contentType = "";
                string slugName = "";

                // A sender without BindingContext throws at run time and the outer catch drops the
                // tap.
                var objStory = ((dynamic)sender).BindingContext as HomeModel;
                if (objStory != null)
                {
                    contentType = objStory.content_type_id;
                    slugName = objStory.Slug;
                    var id = objStory.ID;
                }
                else
                {
                    var getSlider = ((dynamic)sender).BindingContext as NewsDetailsModel;
                    if (getSlider != null)
                    {
                        contentType = getSlider.content_type_id;
                        slugName = getSlider.slug;
                        var id = getSlider.id;
                    }
                }

                try
                {
                    DependencyService.Get<IGTManager>().Track_App_Event("Story_list", "Story Detail");
                }
                catch { }
                // Each branch tracks the page name as prefix, "_", slug and kind before pushing.
                if (contentType == "41")
                {
                    try
                    {
                        DependencyService.Get<IGTManager>().Track_App_Page(_GAsource + "_" + slugName + "_Story");
                    }
                    catch { }
                    Navigation.PushAsync(new StoryDetails(slugName, (_GAsource + "_")));
                }
                else if (contentType == "42")
                {
                    try
                    {
                        DependencyService.Get<IGTManager>().Track_App_Page(_GAsource + "_" + slugName + "_Photo");
                    }
                    catch { }
                    Navigation.PushAsync(new PhotoDetails(slugName, (_GAsource + "_")));
                }
                else if (contentType == "43")
                {
                    try
                    {
                        DependencyService.Get<IGTManager>().Track_App_Page(_GAsource + "_" + slugName + "_PhotoSlider");
                    }
                    catch { }
                    Navigation.PushAsync(new PhotoSlider(slugName, (_GAsource + "_")));
                }
                else if (contentType == "44")
                {
                    try
                    {
                        DependencyService.Get<IGTManager>().Track_App_Page(_GAsource + "_" + slugName + "_Video");
                    }
                    catch { }
                    // This page is removed after pushing the next video, so chains of related
                    // videos never stack up more than one video page.
                    Navigation.PushAsync(new VideoDetails("", "Video", slugName, (_GAsource + "_")));

                    // For content type "44" the push is not awaited before this page is removed.
                    Navigation.RemovePage(this);
                }
                else
                {
                    try
                    {
                        DependencyService.Get<IGTManager>().Track_App_Page(_GAsource + "_" + slugName + "_Story");
                    }
                    catch { }
                    Navigation.PushAsync(new StoryDetails(slugName, (_GAsource + "_")));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Tracks the back tap, empties every layout this page filled, then pops this page.
        /// </summary>
        private void LeftMenu_Click(object sender, EventArgs e)
        {
            try
            {
                DependencyService.Get<IGTManager>().Track_App_Event("Video_detail", "back");
            }
            catch { }
            try
            {
                clearAllData();
                Navigation.PopAsync().ConfigureAwait(false);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shares the current story's short URL, social links and title; nothing happens before a
        /// story has loaded.
        /// </summary>
        public void Share_Click(object sender, EventArgs args)
        {
            try
            {
                try
                {
                    DependencyService.Get<IGTManager>().Track_App_Event("Video_detail", "Share Video");
                }
                catch { }

                if (_objMOdel != null)
                {
                    DependencyService.Get<ISessionService>().ShareThisApp(_objMOdel.shorten_url, _objMOdel.share_twitter_url, _objMOdel.share_facebook_url, _objMOdel.title, "Bridelin");
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Saves the current story and its video fields as an offline bookmark. The icon colour
        /// stores the state: blue "03a1d2" means already saved, so the count is not checked
        /// (intBook stays 0) and saving goes ahead; otherwise saving is allowed only below
        /// ServerAPIConfig.BookmarkMaxCount. A story without a video object throws while copying
        /// and nothing is saved.
        /// </summary>
        public async void BtnBookMarkImage_Click(object sender, EventArgs args)
        {
            try
            {
                if (_objMOdel != null)
                {
                    NewsDetailsOfflineModel objBook = new NewsDetailsOfflineModel();

                    objBook.id = _objMOdel.id;
                    objBook.body = _objMOdel.body;
                    objBook.content_type_id = _objMOdel.content_type_id;
                    objBook.description = _objMOdel.description;
                    objBook.image = _objMOdel.image;
                    objBook.name = _objMOdel.name;
                    objBook.photo_gallery_count = _objMOdel.photo_gallery_count;
                    objBook.slug = _objMOdel.slug;
                    objBook.title = _objMOdel.title;
                    objBook.url = _objMOdel.url;
                    objBook.featured_image = _objMOdel.featured_image;
                    objBook.title = _objMOdel.title;
                    objBook.published_date = _objMOdel.published_date;
                    objBook.show_datetime = _objMOdel.show_datetime;
                    objBook.share_facebook_url = _objMOdel.share_facebook_url;
                    objBook.share_twitter_url = _objMOdel.share_twitter_url;
                    objBook.shorten_url = _objMOdel.shorten_url;

                    objBook.VideoDetailOfflineModel = new VideoDetailOfflineModel();
                    objBook.VideoDetailOfflineModel.video_desc = _objMOdel.video.video_desc;
                    objBook.VideoDetailOfflineModel.video_embed = _objMOdel.video.video_embed;
                    objBook.VideoDetailOfflineModel.image = _objMOdel.video.video_image;
                    objBook.VideoDetailOfflineModel.title = _objMOdel.title;
                    objBook.VideoDetailOfflineModel.published_date = _objMOdel.published_date;
                    objBook.VideoDetailOfflineModel.video_url = _objMOdel.video.video_url;
                    objBook.VideoDetailOfflineModel.slug = _objMOdel.slug;
                    objBook.VideoDetailOfflineModel.content_type_id = _objMOdel.content_type_id;
                    if (_objMOdel.featured_video_properties != null)
                    {
                        objBook.video_app_html = _objMOdel.featured_video_properties.video_app_html;
                        objBook.featured_video_flag = _objMOdel.featured_video_flag;
                    }

                    if (_objMOdel.author != null)
                    {
                        objBook.authorName = _objMOdel.author.name;
                        objBook.authorId = _objMOdel.author.user_id;
                    }
                    if (_objMOdel.primary_location != null)
                    {
                        objBook.primary_locationName = _objMOdel.primary_location.name;
                    }
                    if (_objMOdel.primary_category != null)
                    {
                        objBook.primary_categoryName = _objMOdel.primary_category.name;
                    }

                    var imgBookmark = sender as FontAwesomeLabel;

                    int intBook = 0;
                    // Only a not-yet-saved icon counts bookmarks, so an already saved story can
                    // always be saved again.
                    if (imgBookmark.TextColor != Color.FromHex("03a1d2"))
                    {
                        intBook = DependencyService.Get<ISessionService>().BookmarkCount("BookMarkFolder", "BookMark");
                    }
                    if (intBook < ServerAPIConfig.BookmarkMaxCount)
                    {
                        // The icon turns blue on a successful save and white otherwise.
                        if (DependencyService.Get<ISessionService>().SaveBookmarkData("BookMarkFolder", "BookMark", objBook))
                        {
                            imgBookmark.Text = CalriNor.Controls.Icon.detail_bookmark;
                            imgBookmark.TextColor = Color.FromHex("03a1d2");
                        }
                        else
                        {
                            imgBookmark.Text = CalriNor.Controls.Icon.detail_bookmark;
                            imgBookmark.TextColor = Color.White;
                        }

                        try
                        {
                            DependencyService.Get<IGTManager>().Track_App_Event("Video_detail", "Save Video");
                        }
                        catch { }
                    }
                    else
                    {
                        var imgBkmrk = sender as FontAwesomeLabel;
                        // The limit message shows only for a white, unsaved icon.
                        if (imgBkmrk.TextColor == Color.White)
                        {
                            bool results = await DisplayAlert("", "Save limit exceeded. Kindly remove some stories from favorites.", "Ok", "Cancel");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Footer handlers share one pattern: the isFooterClick guard, a tracking event, removal of
        /// the page just below the top of the stack, then a push. E.g. with [Home, List, this page]
        /// the List page is removed and the new page lands above this one, so the stack does not
        /// grow with every footer tap.
        /// </summary>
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
                    if (Navigation.NavigationStack != null && Navigation.NavigationStack.Count >= 2)
                    {
                        Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
                    }
                    Navigation.PushAsync(new HomePage(""));
                }
                catch { }
            }
        }

        /// <summary>
        /// The only footer handler that awaits its push, so errors from the push reach its catch.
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
                    if (this.Navigation.NavigationStack != null && this.Navigation.NavigationStack.Count >= 2)
                    {
                        this.Navigation.RemovePage(this.Navigation.NavigationStack[this.Navigation.NavigationStack.Count - 2]);
                    }

                    await Navigation.PushAsync(new Videos("footer_"));
                }
                catch { }
            }
        }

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
                    if (Navigation.NavigationStack != null && Navigation.NavigationStack.Count >= 2)
                    {
                        Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
                    }
                    // Opens the category page with fixed title, id and slug arguments and the
                    // "footer_" prefix.
                    Navigation.PushAsync(new CategoryPage("राज्य", false, "119", "state-news", "footer_"));
                }
                catch { }
            }
        }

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
                    if (Navigation.NavigationStack != null && Navigation.NavigationStack.Count >= 2)
                    {
                        Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
                    }
                    Navigation.PushAsync(new WebViewPage(""));
                }
                catch { }
            }
        }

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
                    if (Navigation.NavigationStack != null && Navigation.NavigationStack.Count >= 2)
                    {
                        Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
                    }
                    Navigation.PushAsync(new LiveTV());
                }
                catch { }
            }
        }

        /// <summary>
        /// Turns the tapped topic into a TrendingModel for TopicDetails; its photo must be a
        /// UriImageSource, and any other kind throws and cancels the navigation.
        /// </summary>
        public void TopicsItem_Click(object sender, EventArgs e)
        {
            try
            {
                var _sender = (StackLayout)sender;
                var _obj = _sender.BindingContext as NewsDetailsModel;

                TrendingModel obj = new TrendingModel
                {
                    id = _obj.id,
                    name = _obj.name,
                    name_lng = _obj.name_lng,
                    slug = _obj.slug,
                    url = _obj.url,
                    photo = ((UriImageSource)(ImageSource)(_obj.photo)).Uri.ToString(),
                };
                Navigation.PushAsync(new TopicDetails(obj, true, ""));
            }
            catch
            {

            }
        }

        /// <summary>
        /// Opens a listing from a "more" row: the first label gives the title, and the second gives
        /// the slug as its text and the listing kind as its ClassId; the tap parameter gives the
        /// id. The tracking event is sent even when navigation fails.
        /// </summary>
        private void More_Click(object sender, EventArgs e)
        {
            var _sender = sender as StackLayout;
            string strlbl = string.Empty;
            string strClassId = string.Empty;
            string _strId = string.Empty;
            try
            {
                strlbl = (((_sender).Children[0]) as Label).Text;

                Label lblId = ((_sender).Children[1]) as Label;
                strClassId = lblId.Text;

                try
                {
                    _strId = ((TappedEventArgs)e).Parameter.ToString();
                }
                catch { }

                if (lblId.ClassId.ToLower() == "category".ToLower())
                {
                    // Category pages get their cached JSON through the shared catJson before being
                    // pushed.
                    CommonFunctions.catJson = DependencyService.Get<ISessionService>().GetOfflineJsonData("CategoryFolder", _strId);
                    Navigation.PushAsync(new CategoryPage(strlbl, true, _strId, strClassId, pageName + "_"));
                }
                else if (lblId.ClassId.ToLower() == "subcategory".ToLower())
                {
                    Navigation.PushAsync(new CategoryListing(_strId, strlbl, true, strClassId, (pageName + "_")));
                }
                else if (lblId.ClassId.ToLower() == "location".ToLower())
                {
                    Navigation.PushAsync(new LocationPage(strlbl, true, _strId, "", "", "", "", "yes", pageName, strClassId, (pageName + "_")));
                }
            }
            catch
            {
            }

            try
            {
                DependencyService.Get<IGTManager>().Track_App_Event("Story_list", "list_" + strlbl);
            }
            catch { }
        }
        #endregion
        #region ScorllEvent
        /// <summary>
        /// Slides the header and bottom bar by 50 units and pages the latest list. Moving further
        /// down than the stored position hides the bars; within extraHeight of the content's end,
        /// the bars hide and the next page is requested; otherwise moving up shows them again.
        /// </summary>
        private async void scrPage_Scrolled(object sender, ScrolledEventArgs e)
        {
            try
            {
                CurrentScrollPosition = e.ScrollY;
                // The distance from the bottom at which paging starts: 1200 on phones, 950 on
                // tablets.
                int extraHeight = 1200;
                if (Device.Idiom == TargetIdiom.Tablet)
                {
                    extraHeight = 950;
                }

                // At or above the top the bars always return.
                if (e.ScrollY < 0 || e.ScrollY == 0)
                {
                    await stkHeader.TranslateTo(0, 0, 70);
                    await stkBottomBar.TranslateTo(0, 0, 70);
                }

                else if (CurrentScrollPosition > PrvScrollPosition)
                {
                    await stkHeader.TranslateTo(0, -50, 70);
                    await stkBottomBar.TranslateTo(0, 50, 70);
                }
                else if (((ScrollView)sender).ContentSize.Height < e.ScrollY + extraHeight)
                {
                    await stkHeader.TranslateTo(0, -50, 70);
                    await stkBottomBar.TranslateTo(0, 50, 70);

                    // IsBusy, a live connection and the isloading gate must all allow it;
                    // isloading closes right away so scroll events arriving during the fetch send
                    // nothing more.
                    if (!IsBusy && CrossConnectivity.Current.IsConnected == true && isloading == true)
                    {
                        isloading = false;
                        // The first page was requested at _start 1 by GetDetails, so each later
                        // page moves on by _limit, e.g. 1 to 6 to 11.
                        if (stkLatestPaging.Children.Count > 0)
                        {
                            _start = _start + _limit;
                        }

                        stkLatestPaging.Padding = new Thickness(0, 0, 0, 0);
                        // The handlers remove this spinner once the page arrives.
                        stkLatestPaging.Children.Add(stkLoader);

                        string _post_api = "latestNews_" + _slugPagging;

                        if (permalink_type.ToLower() == "location")
                        {
                            // An empty offline string makes scroll paging always request fresh
                            // data; the cache key is still passed.
                            objCategoryPageViewModel.GetphotovideobycatlocData(_slugPagging, "", "location", "", _id, _start, _limit, folderName, _post_api, "");
                        }
                        else
                        {
                            objStoryDetailsViewModel.GetLatestStoriesforDetailsData(_slugPagging, _start, _limit, _id, folderName, _post_api, "");
                        }
                    }
                }
                else if ((int)PrvScrollPosition > CurrentScrollPosition)
                {
                    await stkHeader.TranslateTo(0, 0, 70);
                    await stkBottomBar.TranslateTo(0, 0, 70);
                }
                // Storing 100 beyond the real offset means a following event counts as "down" only
                // after moving more than 100 further. E.g. after 500 the stored value is 600, so
                // an event at 550 either reaches the near-end check or shows the bars again.
                PrvScrollPosition = CurrentScrollPosition + 100;
            }
            catch
            {
            }
        }
        #endregion
        
        #region ClearStoryDetailMethod
        /// <summary>
        /// Empties every layout the page filled before it is popped. stkHeaderSpacing is still null
        /// if the story never loaded; the throw ends this method, and by then every other layout
        /// has been emptied.
        /// </summary>
        private void clearAllData()
        {
            try
            {
                stkContents.Children.Clear();

                stkLatest.Children.Clear();

                stkLatestPaging.Children.Clear();

                stkPopularVideo.Children.Clear();

                stkPopularPhoto.Children.Clear();

                stkBottomBar.Children.Clear();
                stkHeader.Children.Clear();
                stkNoInternet.Children.Clear();



                stkContentsInnerData.Children.Clear();

                stkHeaderSpacing.Children.Clear();
            }
            catch { }
        }
        #endregion
    }
}
