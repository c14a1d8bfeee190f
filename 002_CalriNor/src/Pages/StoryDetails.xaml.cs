/*
 * Shows one story by its slug. The constructor builds a placeholder shell and prepares the story
 * JSON, and OnAppearing attaches the view-model events and calls GetData. The story response goes
 * to objStoryDetailsViewModel_GetNetworkFeedHandle, which stores the story fields and calls
 * CardBinding to rebuild the whole page. Inside that rebuild, GetDetails lays out the media, text,
 * body web view and related items, then asks for the first latest-news batch. Popular videos and
 * then popular photos are fetched as a chain through one handler, and more latest news is appended
 * as the scroll view nears its end. Footer and list taps open other pages.
 */
using System;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using FFImageLoading.Forms;
using CalriNor.Common;
using CalriNor.Controls;
using CalriNor.Interface;
using CalriNor.Model;
using CalriNor.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalriNor.Pages
{
    /// <summary>
    /// A ContentPage whose layout is built entirely in code. The shell from the constructor is
    /// later dropped when CardBinding assigns a new Content. The fields for the header, the footer,
    /// the no-internet bar and the scroll view are reassigned on each rebuild, so handlers always
    /// reach the controls that are currently shown.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public class StoryDetails : ContentPage
    {

        #region PrivateVariable
        /// <summary>
        /// Stays true until the first OnDisappearing, so OnAppearing starts GetData only the first
        /// time the page shows. When the user comes back from a pushed page, the content that was
        /// already built is reused.
        /// </summary>
        private bool _OnAppearing = true;
        CardsLibrary objCardsLibrary = new CardsLibrary();
        /// <summary>
        /// Filled by BtnBookMarkImage_Click with a flat copy of the current story and handed to
        /// SaveBookmarkData. If no story has loaded, the copy from the previous click (or null) is
        /// what gets passed.
        /// </summary>
        NewsDetailsOfflineModel objNewsDetailsOfflineModel;
        /// <summary>
        /// The story slug from the constructor. It is both the request key and the file key for the
        /// cached story JSON in StoryDetailsFolder.
        /// </summary>
        private string _slug;
        /// <summary>
        /// _lbl, _img and _videohtml are set from the story response and read by GetDetails. They
        /// hold the title text, the cover image URL, and a complete HTML page that wraps the
        /// featured video markup.
        /// </summary>
        private string _lbl;
        private string _img;
        private string _videohtml;
        /// <summary>
        /// Readings used by scrPage_Scrolled. PrvScrollPosition is stored 100 above the last
        /// reading, so a move counts as downward only once it passes that margin.
        /// </summary>
        double PrvScrollPosition;
        double CurrentScrollPosition;
        /// <summary>
        /// Both view models report through events attached in OnAppearing. The story view model
        /// serves the story itself and the latest list for non-location stories; the category page
        /// view model serves the latest list for location stories.
        /// </summary>
        StoryDetailsViewModel objStoryDetailsViewModel = new StoryDetailsViewModel();
        CategoryPageViewModel objCategoryPageViewModel = new CategoryPageViewModel();
        /// <summary>
        /// The data part of the last story response. Share_Click, the bookmark copy and the
        /// paging-slug update in GetDetails all read it.
        /// </summary>
        public NewsDetailsModel _objMOdel;
        private DateTime lastSavedDateTime = DateTime.Now.ToLocalTime().AddDays(-1);

        /// <summary>
        /// pageName goes to the header builder and prefixes the names passed by More_Click.
        /// folderName is the offline folder for the story and its latest news, and popularFolder is
        /// the offline folder for the popular lists.
        /// </summary>
        string pageName = "StoryDetails";
        string folderName = "StoryDetailsFolder";
        string popularFolder = "PopularFolder";

        /// <summary>
        /// Holds the scroll view with the story. GetData and CardBinding clear it, and the
        /// connectivity handler reads an empty stkContents as "no story rendered yet".
        /// </summary>
        StackLayout stkContents = new StackLayout()
        {
            Padding = new Thickness(0),
            VerticalOptions = LayoutOptions.FillAndExpand,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            BackgroundColor = Color.FromHex("eeeeee"),
            Spacing = 0
        };

        /// <summary>
        /// Assigned only by objStoryDetailsViewModel_GetCategoryPageModelHandle and cleared in
        /// clearAllData.
        /// </summary>
        StackLayout stkLatest = new StackLayout()
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Padding = new Thickness(10, 0, 0, 0)
        };

        /// <summary>
        /// Collects latest-news batches under the story. The first batch clears it and puts the
        /// popular rows back on top; later batches append below. It is one object for the page's
        /// whole life. GetDetails places it into each rebuilt layout, and scrPage_Scrolled uses its
        /// child count to decide whether to advance _start.
        /// </summary>
        StackLayout stkLatestPaging = new StackLayout()
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Padding = new Thickness(0, 0, 0, 10),
            Spacing = 15
        };

        /// <summary>
        /// Rows for popular videos and popular photos. The popular handler refills each row. The
        /// latest-news handlers re-add both rows at the top of stkLatestPaging whenever a first
        /// batch arrives.
        /// </summary>
        StackLayout stkPopularVideo = new StackLayout()
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
            HorizontalOptions = LayoutOptions.FillAndExpand
        };
        StackLayout stkPopularPhoto = new StackLayout()
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
            HorizontalOptions = LayoutOptions.FillAndExpand
        };
        /// <summary>
        /// Page-wide loader. The constructor replaces this instance with a new one placed in the
        /// shell, and the no-internet paths hide it.
        /// </summary>
        RelativeLayout prgHomeSlider = new RelativeLayout
        {
            VerticalOptions = LayoutOptions.CenterAndExpand,
            HorizontalOptions = LayoutOptions.CenterAndExpand
        };

        /// <summary>
        /// _id is the story id from the response and is passed with every latest-news request.
        /// _start and _limit are the paging offset and size. The first request asks from 1 for 5
        /// items; each scroll trigger after a batch has arrived moves _start by _limit, giving 1,
        /// 6, 11.
        /// </summary>
        string _id = "";
        int _start = 1;
        int _limit = 5;
        /// <summary>
        /// Receives the item count of the most recent latest-news batch.
        /// </summary>
        int _isData;
        /// <summary>
        /// Gates scroll paging. scrPage_Scrolled sets it false when it sends a request. The latest
        /// handlers set it back to true only when a batch with items arrives, so an empty or failed
        /// batch stops further paging.
        /// </summary>
        bool isloading = true;
        /// <summary>
        /// These four controls are recreated by CardBinding; scrPage_Scrolled slides stkHeader and
        /// stkBottomBar, and the handlers toggle stkNoInternet.
        /// </summary>
        ScrollView scrPage;
        StackLayout stkBottomBar;
        StackLayout stkNoInternet;
        StackLayout stkHeader;
        /// <summary>
        /// Copied from the story response; it chooses which view model serves latest news.
        /// "location", compared lower-cased, uses the category page view model, and any other value
        /// uses the story view model. While it is empty, GetLatestNewsData sends nothing.
        /// </summary>
        string permalink_type = string.Empty;

        private HomePageViewModel objHomePageViewModel = new HomePageViewModel();
        /// <summary>
        /// Drives the popular chain. It is "videos" for the first request and switches to "photos"
        /// once the video row is built. The shared handler reads it to decide which row a response
        /// belongs to.
        /// </summary>
        string _photoVideoKey = "videos";

        /// <summary>
        /// Prefix for tracked page names. Pages opened from list items receive it with "_"
        /// appended.
        /// </summary>
        string _GAsource = string.Empty;
        #endregion

        #region.Ctor
        /// <summary>
        /// The featured-video web view and the body web view are created once and then reused. The
        /// two source fields hold their content while the page is hidden: OnDisappearing saves and
        /// blanks the live sources, and OnAppearing puts them back.
        /// </summary>
        WebViewSource _webviewSource;
        VideoExtendedWebView browser;
        WebViewSource _webviewSourcehtml;
        ExtendedWebView browserBody;

        /// <summary>
        /// Lets only the first footer tap act until the page appears again; OnAppearing resets it
        /// to false.
        /// </summary>
        bool isFooterClick;
        /// <summary>
        /// The last story response that carried data; the bookmark handler copies from it.
        /// </summary>
        StoryDetalsModel currentStoryDetalsModelToBookMark = new StoryDetalsModel();

        /// <summary>
        /// The story's primary category URL. It is the slug for latest-news paging and part of the
        /// cache key "latestNews_" + slug.
        /// </summary>
        string _slugPagging;
        /// <summary>
        /// Builds a shell page (loader, header with a back action, footer with the no-internet bar)
        /// and prepares the story JSON before any request is made. The cached JSON for the slug is
        /// tried first; when it is blank, SaveJSONStoryDetailsData is called and its return value
        /// is kept. The result goes to the shared CommonFunctions.StoryDetailsJson, which GetData
        /// passes to the view model, so it must be set before OnAppearing runs.
        /// </summary>
        public StoryDetails(string slug, string GASource = "")
        {
            #region.MasterPage:-
            // The system navigation bar and back button are hidden; the custom header supplies
            // back navigation through LeftMenu_Click.
            BackgroundColor = Color.FromRgb(238, 238, 238);
            NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetBackButtonTitle(this, "");
            NavigationPage.SetHasBackButton(this, false);

            _slug = slug;

            // The slug is also put into shared static state as sStorySlug.
            Common.CommonFunctions.sStorySlug = _slug;

            #endregion.

            Common.CommonFunctions.isTerminatedAds = false;
            #region.GridLayout:-
            // Loader, header and footer share the single cell of this Grid and overlap; only their
            // vertical options separate them.
            Grid grdPage = new Grid
            {
                Padding = new Thickness(0),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            #endregion.
            #region.Loader:-
            prgHomeSlider = new RelativeLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };

            var browserLoader = new ActivityIndicator
            {
                IsVisible = true,
                IsRunning = true,
                Color = Color.FromHex("#132437"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            browserLoader.MinimumWidthRequest = prgHomeSlider.Width;
            prgHomeSlider.Children.Add(browserLoader, Constraint.Constant(0), Constraint.Constant(0));

            grdPage.Children.Add(prgHomeSlider);
            #endregion.

            #region.HeaderLayout:-
            stkHeader = new StackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 60,
                BackgroundColor = Color.FromHex("#132437")
            };
            // The header comes from CardsLibrary with LeftMenu_Click as its back handler. The
            // header CardBinding builds later also gets Share_Click.
            stkHeader.Children.Add(objCardsLibrary.Header("StoryDetails", pageName, true, LeftMenu_Click));
            grdPage.Children.Add(stkHeader);
            #endregion.
            #region.FooterLayout:-
            stkBottomBar = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 50,
                BackgroundColor = Color.FromHex("#132437")
            };
            // Hidden by default and placed inside the bottom bar. Its first child is a stack whose
            // first child is the message label; handlers reach that label as
            // Children[0].Children[0] to change the text, so this order must be kept.
            stkNoInternet = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("000000"),
                IsVisible = false,
                Padding = new Thickness(10, 0, 10, 0)
            };
            var stkNoInternetWifi = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            var lblMessage = new ExtendedLabel()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = ServerAPIConfig.Message_no_internet,
                FontFamily = "Montserrat-Regular",
                FontSize = 12,
                TextColor = Color.FromHex("FFFFFF")
            };
            stkNoInternetWifi.Children.Add(lblMessage);
            var btnDismissNoInternet = new ExtendedButton()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.End,
                Text = "Dismiss",
                BackgroundColor = Color.Transparent,
                TextColor = Color.FromHex("FFFFFF"),
                FontFamily = "Montserrat-Regular"
            };
            // Dismiss only hides the bar; the next connectivity loss or error message shows it
            // again.
            btnDismissNoInternet.Clicked += btn_DismissNoInternet;
            stkNoInternet.Children.Add(stkNoInternetWifi);
            stkNoInternet.Children.Add(btnDismissNoInternet);
            stkBottomBar.Children.Add(stkNoInternet);
            // Footer actions are passed in this order. The handlers decide the targets, whatever
            // their names say: UserProfile_Click opens LiveTV and Notification_Click opens
            // WebViewPage.
            stkBottomBar.Children.Add(objCardsLibrary.FooterMenu1(StkHome_Click, StkTrending_Click, AddPost_Click, UserProfile_Click, Notification_Click));
            grdPage.Children.Add(stkBottomBar);
            #endregion.


            _GAsource = GASource;



            // The shell stays on screen until CardBinding replaces Content with the story layout.
            this.Content = grdPage;

            // The literal folder name matches folderName, which GetData and the latest-news
            // requests use.
            Common.CommonFunctions.StoryDetailsJson = DependencyService.Get<ISessionService>().GetOfflineJsonData("StoryDetailsFolder", slug);

            if (string.IsNullOrWhiteSpace(Common.CommonFunctions.StoryDetailsJson))
            {
                Common.CommonFunctions.StoryDetailsJson = objStoryDetailsViewModel.SaveJSONStoryDetailsData(slug, "StoryDetailsFolder", slug, "");
            }

            // The shared ad unit ids are emptied each time a story page is constructed, before any
            // data is requested. CardBinding reads the head-banner ids when it builds the top
            // banner.
            Common.CommonFunctions.Android_HeadBanner_ListingUnitId = string.Empty;
            Common.CommonFunctions.IOS_HeadBanner_ListingUnitId = string.Empty;
            Common.CommonFunctions.Android_InterstitialUnitId = string.Empty;
            Common.CommonFunctions.IOS_InterstitialUnitId = string.Empty;
        }
        #endregion

        #region.OnAppearing:-
        /// <summary>
        /// Handlers are attached on every appearance; the view-model ones are removed just before,
        /// so each exists once and still gets responses while the page is hidden. The data load runs only on
        /// the first appearance; on later returns the saved web view sources are put back instead.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            isFooterClick = false;

            // The main page is cast to MasterDetailPage, so this page has to be shown inside one;
            // the side-menu swipe is turned on while it is visible.
            var mdp = (MasterDetailPage)Application.Current.MainPage;
            mdp.IsGestureEnabled = true;

            // Attached here and detached in OnDisappearing, so the connectivity handler runs only
            // while this page is on screen.
            Plugin.Connectivity.CrossConnectivity.Current.ConnectivityChanged += Current_ConnectivityChanged1;

            objStoryDetailsViewModel.GetNetworkFeedHandle -= objStoryDetailsViewModel_GetNetworkFeedHandle;
            objStoryDetailsViewModel.GetNetworkFeedHandle += objStoryDetailsViewModel_GetNetworkFeedHandle;
            objStoryDetailsViewModel.GetSubCategoryLatestPagingHandle -= objCategoryViewModel_GetSubCategoryLatestPagingHandle;
            objStoryDetailsViewModel.GetSubCategoryLatestPagingHandle += objCategoryViewModel_GetSubCategoryLatestPagingHandle;
            objCategoryPageViewModel.GetphotovideobycatlocHandle -= objCategoryPageViewModel_GetphotovideobycatlocHandle;
            objCategoryPageViewModel.GetphotovideobycatlocHandle += objCategoryPageViewModel_GetphotovideobycatlocHandle;

            // The popular handler is attached to GetMostReadStoriesHandle and serves both the
            // video response and the photo response.
            objHomePageViewModel.GetMostReadStoriesHandle -= objHomePageViewModel_GetVideoPhotoGalleryHandle;
            objHomePageViewModel.GetMostReadStoriesHandle += objHomePageViewModel_GetVideoPhotoGalleryHandle;
            // Puts back the sources that OnDisappearing saved. On the first appearance both views
            // are still null, so nothing happens.
            if (browser != null) { browser.Source = _webviewSource; }
            if (browserBody != null) { browserBody.Source = _webviewSourcehtml; }

            if (_OnAppearing)
            {
                try
                {
                    GetData(_slug);
                }
                catch (Exception ex)
                {
                }
            }
        }
        /// <summary>
        /// Counterpart of OnAppearing. It detaches connectivity and marks the page as loaded so
        /// later returns skip the reload. It then saves and blanks both web view sources, clears
        /// BindingContext and forces a garbage collection. Any exception is discarded, so a failure
        /// in one step skips the steps after it.
        /// </summary>
        protected override void OnDisappearing()
        {
            try
            {

                Plugin.Connectivity.CrossConnectivity.Current.ConnectivityChanged -= Current_ConnectivityChanged1;


                _OnAppearing = false;
                // The live source is swapped for an empty string while the page is hidden; the
                // saved value is what OnAppearing restores.
                if (browser != null) { _webviewSource = browser.Source; browser.Source = ""; }

                if (browserBody != null) { _webviewSourcehtml = browserBody.Source; browserBody.Source = ""; }


                this.BindingContext = null;

                base.OnDisappearing();
                GC.Collect();

            }
            catch (Exception ex)
            {

            }

        }
        #endregion.

        #region.GetData:-

        /// <summary>
        /// Starts the first load. It clears old story content, resets the popular chain to videos
        /// and requests it, then requests the story with the JSON prepared in the constructor, or
        /// with the empty value left by the connectivity handler. Results arrive through the
        /// handlers attached in OnAppearing, so this must run after they are attached.
        /// </summary>
        private void GetData(string _slug)
        {
            try
            {
                stkContents.Children.Clear();
                // The key must be "videos" before this request, because the shared popular handler
                // reads it to place the response.
                _photoVideoKey = "videos";
                // Cached popular JSON is passed when RefreshDBTime is positive or the device is
                // offline; otherwise an empty string is passed in its place.
                objHomePageViewModel.GetMostReadStoriesData(_photoVideoKey, "", popularFolder, _photoVideoKey, ServerAPIConfig.RefreshDBTime > 0 || !Plugin.Connectivity.CrossConnectivity.Current.IsConnected ? DependencyService.Get<ISessionService>().GetOfflineJsonData(popularFolder, _photoVideoKey) : "");
                objStoryDetailsViewModel.GetStoryDetailsData(_slug, folderName, _slug, Common.CommonFunctions.StoryDetailsJson);

                // The default message is written back before the bar is shown, because an earlier
                // error may have replaced the label text.
                if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    ((ExtendedLabel)((StackLayout)stkNoInternet.Children[0]).Children[0]).Text = ServerAPIConfig.Message_no_internet;
                    stkNoInternet.IsVisible = true;
                    prgHomeSlider.IsVisible = false;
                }
            }
            catch (Exception ex)
            {

            }
        }
        #endregion.

        #region.GetLatestNewsData

        /// <summary>
        /// Requests a latest-news batch for the category slug at the current _start. The cache key
        /// is "latestNews_" + slug in folderName, so slug "sports" reads "latestNews_sports".
        /// Nothing is sent while permalink_type is empty. When the connectivity handler calls this
        /// after paging has begun, the request is for the current offset and its result is appended
        /// without a title.
        /// </summary>
        private void GetLatestNewsData(string slugging)
        {
            try
            {
                string latestnewsSlug = "latestNews_" + slugging;
                var strlatestnewsjson = string.Empty;
                if (!string.IsNullOrWhiteSpace(permalink_type))
                {
                    // Cached JSON is supplied only when RefreshDBTime is positive or the device is
                    // offline; otherwise the string stays empty.
                    if (ServerAPIConfig.RefreshDBTime > 0 || !Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                    {
                        strlatestnewsjson = DependencyService.Get<ISessionService>().GetOfflineJsonData(folderName, latestnewsSlug);
                    }

                    // Location stories page through the category page view model with type
                    // "location"; all others go through the story view model. Both pass _id,
                    // _start and _limit.
                    if (permalink_type.ToLower() == "location")
                    {
                        objCategoryPageViewModel.GetphotovideobycatlocData(_slugPagging, "", "location", "", _id, _start, _limit, folderName, latestnewsSlug, strlatestnewsjson);
                    }
                    else
                    {
                        objStoryDetailsViewModel.GetLatestStoriesforDetailsData(_slugPagging, _start, _limit, _id, folderName, latestnewsSlug, strlatestnewsjson);
                    }
                }

                if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    stkNoInternet.IsVisible = true;
                    prgHomeSlider.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
            }
        }
        #endregion.

        #region.objHomePageViewModel.GetVideoPhotoGalleryHandle

        /// <summary>
        /// Handles both popular responses in sequence. With the key "videos", it rebuilds the video
        /// row, switches the key to "photos" and requests the photos. That response comes back to
        /// this same handler and fills the photo row. A null or empty response leaves the key
        /// unchanged, so the photo request is never sent after an empty video response.
        /// </summary>
        void objHomePageViewModel_GetVideoPhotoGalleryHandle(object sender, EventArgs e)
        {
            StackLayout stkAppMainBlock = new StackLayout
            {
                Padding = new Thickness(10, 0, 0, 0),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            try
            {
                // The view model passes its result as the event args, so this cast relies on the
                // event being raised with a MostReadStoriesModel.
                MostReadStoriesModel objGetMostViewStories = (MostReadStoriesModel)e;
                if (objGetMostViewStories != null && objGetMostViewStories.data != null && objGetMostViewStories.data.Count > 0)
                {
                    if (_photoVideoKey == "videos")
                    {
                        if (stkPopularVideo.Children.Count > 0)
                        {
                            stkPopularVideo.Children.Clear();
                        }

                        stkPopularVideo.Children.Add(objCardsLibrary.Video_Horizontal("POPULAR VIDEOS", null, EodListItem_Click, null, null, objGetMostViewStories.data));

                        _photoVideoKey = "photos";

                        var strPopularJson = string.Empty;
                        // Same rule as in GetData: cached photo JSON is used only when
                        // RefreshDBTime is positive or the device is offline.
                        if (ServerAPIConfig.RefreshDBTime > 0 || !Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                        {
                            strPopularJson = DependencyService.Get<ISessionService>().GetOfflineJsonData(popularFolder, _photoVideoKey);
                        }
                        objHomePageViewModel.GetMostReadStoriesData(_photoVideoKey, "", popularFolder, _photoVideoKey, strPopularJson);
                    }
                    else
                    {
                        if (stkPopularPhoto.Children.Count > 0)
                        {
                            stkPopularPhoto.Children.Clear();
                        }
                        stkPopularPhoto.Children.Add(objCardsLibrary.PhotoGallery_Horizontal("POPULAR PHOTOS", null, null, EodListItem_Click, null, null, objGetMostViewStories.data));
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        #endregion

        #region.ObjBinding:-
        /// <summary>
        /// Receives the story response. An "error" status writes the server message into the
        /// no-internet bar. Data with a slug stores the story fields, publishes the ad models and
        /// rebuilds the page through CardBinding. Without such data, the generic error text is
        /// shown only while online, so an offline bar keeps its own message. Afterwards the
        /// interstitial service is resolved when the two shared interstitial counters are equal.
        /// </summary>
        void objStoryDetailsViewModel_GetNetworkFeedHandle(object sender, EventArgs e)
        {
            try
            {

                StoryDetalsModel objmodel = (StoryDetalsModel)e;

                if (objmodel != null)
                {
                    // The error branch does not return, so a response can show the message and
                    // still render when it also carries data.
                    if (objmodel.status == "error")
                    {
                        ((ExtendedLabel)((StackLayout)stkNoInternet.Children[0]).Children[0]).Text = objmodel.msg;

                        stkNoInternet.IsVisible = true;
                        prgHomeSlider.IsVisible = false;
                    }

                    if (objmodel.data != null && objmodel.data.slug != null)
                    {
                        _id = objmodel.data.id;

                        currentStoryDetalsModelToBookMark = objmodel;

                        _img = objmodel.data.image;
                        // Video HTML is built only when featured_video_flag trims to "1".
                        // GetDetails then prefers it over the cover image.
                        if (!string.IsNullOrWhiteSpace(objmodel.data.featured_video_flag) && objmodel.data.featured_video_flag.Trim() == "1")
                        {
                            // The wrapper's viewport meta fixes the scale at 1 and turns off user
                            // zoom, so the embedded player fits the view width.
                            _videohtml = "<html><head><meta name='viewport' content='width=device-width initial-scale=1.0, maximum-scale=1.0, user-scalable=0' /></head><body>"
                             + objmodel.data.featured_video_properties.video_app_html
                             + "</body></html>";
                        }
                        _lbl = objmodel.data.title;
                        _objMOdel = objmodel.data;
                        // These fields must be set before CardBinding: GetDetails calls
                        // GetLatestNewsData, which reads permalink_type and _slugPagging.
                        permalink_type = objmodel.permalink_type;
                        // A missing primary_category throws here, and the empty catch leaves
                        // _slugPagging as it was.
                        try { _slugPagging = objmodel.data.primary_category.url; }
                        catch { }

                        // The response's ad models are placed in shared state before the page is
                        // built.
                        Common.CommonFunctions.adModels = objmodel.adModels;

                        CardBinding(objmodel);
                    }

                    else
                    {
                        if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                        {
                            ((ExtendedLabel)((StackLayout)stkNoInternet.Children[0]).Children[0]).Text = CommonFunctions.ErrorMessage;

                            stkNoInternet.IsVisible = true;
                            prgHomeSlider.IsVisible = false;
                        }
                    }
                }

                try
                {
                    // When the counts match, the IAdInterstitial service is only resolved from
                    // DependencyService; the returned instance is not kept.
                    if (CommonFunctions.interstitialCount == CommonFunctions.interstitialAPICount)
                    {
                        DependencyService.Get<IAdInterstitial>();
                    }
                }
                catch
                {

                }
            }

            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Runs on the main thread. It builds a vertical photo-gallery card from the result and
        /// assigns it to the stkLatest field, titled "LATEST" only while stkLatest has no children.
        /// The card replaces the field rather than being added to it, and the no-internet bar is
        /// hidden while online.
        /// </summary>
        void objStoryDetailsViewModel_GetCategoryPageModelHandle(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {

                CategoryPageModel objmodel = (CategoryPageModel)e;

                if (objmodel.data != null)
                {

                    string title = string.Empty;

                    if (stkLatest.Children.Count == 0)
                    {
                        title = "LATEST";
                    }

                    if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                    {
                        stkNoInternet.IsVisible = false;
                    }
                    stkLatest = objCardsLibrary.PhotoGallery_Vertical(title, EodListItem_Click, EodListItem_Click, objmodel.data);
                }

            });


        }

        /// <summary>
        /// Handles a latest-news batch from the story view model. At _start 1, the stack is
        /// cleared, the popular rows go back on top and the batch is titled "LATEST NEWS"; at later
        /// offsets the batch is appended untitled. A batch with items hides the no-internet bar
        /// while online and turns isloading back on; a null or empty list leaves paging stopped.
        /// </summary>
        void objCategoryViewModel_GetSubCategoryLatestPagingHandle(object sender, EventArgs e)
        {
            try
            {

                CategoryPageModel objmodel = (CategoryPageModel)e;

                if (objmodel != null)
                {
                    if (stkLatestPaging == null)
                    {
                        stkLatestPaging = new StackLayout()
                        {
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            HorizontalOptions = LayoutOptions.FillAndExpand
                        };
                    }

                    string title = "LATEST NEWS";

                    if (_start > 1)
                    {
                        title = "";
                    }
                    else
                    {
                        stkLatestPaging.Children.Clear();
                        stkLatestPaging.Children.Add(stkPopularVideo);
                        stkLatestPaging.Children.Add(stkPopularPhoto);
                    }

                    if (objmodel.data != null && objmodel.data.Count > 0)
                    {
                        if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                        {
                            stkNoInternet.IsVisible = false;
                        }

                        _isData = objmodel.data.Count;

                        stkLatestPaging.Children.Add(objCardsLibrary.Latest_Vertical(title, EodListItem_Click, EodListItem_Click, objmodel.data));
                        isloading = true;
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Same flow as the story-view-model paging handler, for location stories, reading the list
        /// from newsDetailsModel instead of data.
        /// </summary>
        void objCategoryPageViewModel_GetphotovideobycatlocHandle(object sender, EventArgs e)
        {
            try
            {

                PhotoVideobyCatLocModel objmodel = (PhotoVideobyCatLocModel)e;

                if (objmodel != null)
                {
                    if (stkLatestPaging == null)
                    {
                        stkLatestPaging = new StackLayout()
                        {
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            HorizontalOptions = LayoutOptions.FillAndExpand
                        };
                    }

                    string title = "LATEST NEWS";

                    if (_start > 1)
                    {
                        title = "";
                    }
                    else
                    {
                        stkLatestPaging.Children.Clear();
                        stkLatestPaging.Children.Add(stkPopularVideo);
                        stkLatestPaging.Children.Add(stkPopularPhoto);
                    }

                    // Only a non-empty list turns isloading back on; otherwise scroll paging stays
                    // stopped for this page.
                    if (objmodel.newsDetailsModel != null && objmodel.newsDetailsModel.Count > 0)
                    {
                        if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                        {
                            stkNoInternet.IsVisible = false;
                        }

                        _isData = objmodel.newsDetailsModel.Count;

                        stkLatestPaging.Children.Add(objCardsLibrary.Latest_Vertical(title, EodListItem_Click, EodListItem_Click, objmodel.newsDetailsModel));
                        isloading = true;
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }


        /// <summary>
        /// On reconnect, it hides the bar. If no story has been rendered, it resets paging to 1,
        /// shows the loader, clears the shared story JSON so GetData passes an empty value, and
        /// reloads. If a story is shown, it only requests latest news again for the known category
        /// slug. On loss, it shows the bar and hides the loader.
        /// </summary>
        void Current_ConnectivityChanged1(object sender, Plugin.Connectivity.Abstractions.ConnectivityChangedEventArgs e)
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
                        Common.CommonFunctions.StoryDetailsJson = string.Empty;
                        GetData(_slug);
                    }
                    else if (!string.IsNullOrWhiteSpace(_slugPagging))
                    {
                        GetLatestNewsData(_slugPagging);
                    }
                }
                else
                {
                    stkNoInternet.IsVisible = true;
                    prgHomeSlider.IsVisible = false;
                }
            }
            catch (Exception ex)
            {

            }
        }

        private void btn_DismissNoInternet(object sender, EventArgs e)
        {
            stkNoInternet.IsVisible = false;
        }

        /// <summary>
        /// Rebuilds the whole page for a story and replaces Content, dropping the constructor's
        /// shell. One Grid holds a local loader, the scroll view, and a new header and footer that
        /// replace the fields. Because the no-internet bar is rebuilt, it starts hidden with the
        /// default text again. Any exception aborts the rebuild and leaves the previous Content on
        /// screen.
        /// </summary>
        void CardBinding(StoryDetalsModel storyDetalsModel)
        {
            try
            {
                stkContents.Children.Clear();

                #region.GridLayout:-
                Grid grdPage = new Grid
                {
                    Padding = new Thickness(0),
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                #endregion.
                #region.Loader:-
                // This local loader hides the prgHomeSlider field. It is passed to GetDetails,
                // which hides it once the story column is built.
                var prgHomeSlider = new RelativeLayout
                {
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.CenterAndExpand
                };

                var browserLoader = new ActivityIndicator
                {
                    IsRunning = true,
                    Color = Color.Black,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.CenterAndExpand
                };
                browserLoader.MinimumWidthRequest = prgHomeSlider.Width;
                prgHomeSlider.Children.Add(browserLoader, Constraint.Constant(0), Constraint.Constant(0));

                grdPage.Children.Add(prgHomeSlider);
                #endregion.

                #region.BodyContent:-
                scrPage = new ScrollView
                {
                    Padding = new Thickness(0),
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                // Scrolled drives hiding of the header and footer and latest-news paging. A new
                // ScrollView is made on every rebuild, so the handler is attached to each new one.
                scrPage.Scrolled += scrPage_Scrolled;

                var stkBody = new StackLayout
                {
                    Padding = new Thickness(0),
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Spacing = 0
                };
                // A 60-high spacer keeps the first content below the header, which is overlaid in
                // the same Grid cell at height 60.
                stkBody.Children.Add(new StackLayout { HeightRequest = 60 });

                try
                {
                    var stkBannerAd = new StackLayout
                    {
                        VerticalOptions = LayoutOptions.Start,
                    };
                    var newBannerAd = new AdBanner();
                    // The banner size follows the shared HeadBanner_adSize text: containing
                    // "320x50" gives a standard banner, "300x250" a medium rectangle, and
                    // otherwise the size keeps its default. A null value throws, and the catch
                    // leaves the banner out.
                    if (CommonFunctions.HeadBanner_adSize.Contains("320x50"))
                    {
                        newBannerAd.Size = AdBanner.Sizes.Standardbanner;
                    }
                    else if (CommonFunctions.HeadBanner_adSize.Contains("300x250"))
                    {
                        newBannerAd.Size = AdBanner.Sizes.MediumRectangle;
                    }

                    // Android centres the banner with a small top padding and uses the Android
                    // unit id. Other platforms align it to the start with a negative offset and
                    // use the iOS unit id.
                    if (Device.OS == TargetPlatform.Android)
                    {
                        stkBannerAd.HorizontalOptions = LayoutOptions.CenterAndExpand;
                        stkBannerAd.Padding = new Thickness(0, 5, 0, 0);
                        newBannerAd.unitId = CommonFunctions.Android_HeadBanner_ListingUnitId;
                    }
                    else
                    {
                        stkBannerAd.HorizontalOptions = LayoutOptions.StartAndExpand;
                        stkBannerAd.Padding = new Thickness(-10, -10, 0, 0);
                        newBannerAd.unitId = CommonFunctions.IOS_HeadBanner_ListingUnitId;
                    }

                    stkBannerAd.Children.Add(newBannerAd);
                    newBannerAd.ParentControl = stkBannerAd;
                    // The container starts hidden; the banner keeps a reference to it through
                    // ParentControl.
                    stkBannerAd.IsVisible = false;
                    stkBody.Children.Add(stkBannerAd);
                }
                catch
                {

                }

                // GetDetails runs during the rebuild and fires the latest-news request. Responses
                // fill stkLatestPaging, which is already part of this layout.
                stkBody.Children.Add(GetDetails(storyDetalsModel.data, storyDetalsModel, prgHomeSlider));
                scrPage.Content = stkBody;
                stkContents.Children.Add(scrPage);
                grdPage.Children.Add(stkContents);
                #endregion.

                #region.HeaderLayout:-
                stkHeader = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    HeightRequest = 60,
                    BackgroundColor = Color.FromHex("#132437")
                };

                // The header title uses the location name first, then the category name, and
                // otherwise stays empty; "StoryDetails" is appended in every case.
                string sectionTitle = "";
                if (storyDetalsModel.data.primary_location != null && storyDetalsModel.data.primary_location.name != null)
                {
                    sectionTitle = storyDetalsModel.data.primary_location.name;
                }
                else if (storyDetalsModel.data.primary_category != null && storyDetalsModel.data.primary_category.name != null)
                {
                    sectionTitle = storyDetalsModel.data.primary_category.name;
                }

                // With story data, the header also gets the share action.
                if (storyDetalsModel.data != null)
                {
                    stkHeader.Children.Add(objCardsLibrary.Header(sectionTitle + "StoryDetails", pageName, true, LeftMenu_Click, null, Share_Click));
                }
                else
                {
                    stkHeader.Children.Add(objCardsLibrary.Header(sectionTitle + "StoryDetails", pageName, true, LeftMenu_Click));
                }

                grdPage.Children.Add(stkHeader);
                #endregion.

                #region.FooterLayout:-
                stkBottomBar = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    VerticalOptions = LayoutOptions.End,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    HeightRequest = 50,
                    BackgroundColor = Color.FromHex("#132437")
                };
                // Rebuilt in the same shape as in the constructor, so the Children[0].Children[0]
                // path to the message label still holds.
                stkNoInternet = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    VerticalOptions = LayoutOptions.End,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = Color.FromHex("000000"),
                    IsVisible = false,
                    Padding = new Thickness(10, 0, 10, 0)
                };
                var stkNoInternetWifi = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand
                };
                var lblMessage = new ExtendedLabel()
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Text = ServerAPIConfig.Message_no_internet,
                    FontFamily = "Montserrat-Regular",
                    FontSize = 12,
                    TextColor = Color.FromHex("FFFFFF")
                };
                stkNoInternetWifi.Children.Add(lblMessage);
                var btnDismissNoInternet = new ExtendedButton()
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.End,
                    Text = "Dismiss",
                    BackgroundColor = Color.Transparent,
                    TextColor = Color.FromHex("FFFFFF"),
                    FontFamily = "Montserrat-Regular"
                };
                btnDismissNoInternet.Clicked += btn_DismissNoInternet;
                stkNoInternet.Children.Add(stkNoInternetWifi);
                stkNoInternet.Children.Add(btnDismissNoInternet);
                stkBottomBar.Children.Add(stkNoInternet);
                stkBottomBar.Children.Add(objCardsLibrary.FooterMenu1(StkHome_Click, StkTrending_Click, AddPost_Click, UserProfile_Click, Notification_Click));
                grdPage.Children.Add(stkBottomBar);
                #endregion.

                // The story data becomes the BindingContext; OnDisappearing sets it back to null.
                BindingContext = storyDetalsModel.data;
                this.Content = grdPage;

            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Builds the story column from four stacks, in order: media; title; metadata, summary and
        /// body; and related content with latest news. The media is the featured video when
        /// _videohtml is set and the device is online, otherwise the cover image when _img is set.
        /// With video HTML but no connection, no media is shown. It also updates _slugPagging,
        /// starts the first latest-news request and hides the loader passed in.
        /// </summary>
        private StackLayout GetDetails(NewsDetailsModel data, StoryDetalsModel storyDetalsModel, RelativeLayout loaderLayout)
        {

            var scrContents = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(10, 5, 10, 5),
                BackgroundColor = Color.FromHex("eeeeee")
            };
            var stkTitle = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 0, 0, 5),
                BackgroundColor = Color.FromHex("eeeeee")
            };
            var scrContent1 = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Padding = new Thickness(10, 0, 10, 10),
                BackgroundColor = Color.FromHex("eeeeee"),
                Spacing = 0
            };
            var scrContent2 = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(10, 15, 10, 15),
                BackgroundColor = Color.FromHex("eeeeee"),
                Spacing = 15
            };

            try
            {
                // Receives the video, or the image once the cache removal finishes. The image is
                // added later on the main thread, so it can appear after the rest of the page.
                var dataLayout = new Grid
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };

                if (!string.IsNullOrWhiteSpace(_videohtml))
                {
                    if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                    {
                        var image = new Grid
                        {
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            VerticalOptions = LayoutOptions.FillAndExpand
                        };
                        image.Children.Add(loadVideoData(_videohtml));
                        dataLayout.Children.Add(image);
                    }
                }
                else if (!string.IsNullOrWhiteSpace(_img))
                {
                    // Every cached copy of the image is removed before showing it, and it is added
                    // on the main thread once that removal has finished.
                    var invalidCache = CachedImage.InvalidateCache(_img, FFImageLoading.Cache.CacheType.All, true);

                    invalidCache.ContinueWith(t => Device.BeginInvokeOnMainThread(() =>
                    {
                        var imgCover = ImageBind(_img);
                        imgCover.BackgroundColor = Color.FromHex("fff");
                        dataLayout.Children.Add(imgCover);
                    }));
                }
                var lblTitle = new ExtendedLabel
                {
                    Text = _lbl,
                    TextColor = Color.Black,
                    FontFamily = "Lohit-Devanagari",
                    FontAttributes = FontAttributes.Bold,
                    LineBreakMode = LineBreakMode.WordWrap,
                    FontSize = 18
                };

                var stkDataLayout = new StackLayout()
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                };
                stkDataLayout.Children.Add(dataLayout);
                var boxDataLayout = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    BackgroundColor = Color.FromHex("#ddd"),
                    Padding = new Thickness(10, 5, 5, 5)
                };


                var lblContents = new ExtendedLabel
                {
                    FontFamily = "Lohit-Devanagari",
                    TextColor = Color.FromHex("#000000"),
                    LineBreakMode = LineBreakMode.WordWrap,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    FontSize = 14,
                    Text = data.description
                };

                boxDataLayout.Children.Add(lblContents);
                var stkTopRight = new StackLayout
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Spacing = 0
                };

                var stkMetaData = new StackLayout
                {
                    Padding = new Thickness(0, 2, 0, 0),
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };

                // The date line is shown only when show_datetime is "yes" or "true" in any case,
                // and " | " is put before the date. A published_date that Convert.ToDateTime
                // cannot parse throws, and the outer catch ends the rest of GetDetails.
                if (!string.IsNullOrWhiteSpace(data.show_datetime))
                {
                    if (data.show_datetime.ToLower() == "yes" || data.show_datetime.ToLower() == "true")
                    {
                        DateTime time = Convert.ToDateTime(data.published_date);
                        var timesince = " | " + string.Format("{0:ddd, d MMMM yyyy, HH:mm tt}", time);
                        var authorDetails = new ExtendedLabel
                        {

                            TextColor = Color.FromHex("555555"),
                            FontFamily = "Montserrat-Light",
                            Text = timesince,
                            LineBreakMode = LineBreakMode.WordWrap,
                            FontSize = 10
                        };
                        stkMetaData.Children.Add(authorDetails);
                    }
                }
                // Same fallback as the header title: the location name first, then the category
                // name.
                string locationStr = string.Empty;
                if (data.primary_location != null && data.primary_location.name != null)
                {
                    locationStr = data.primary_location.name;
                }
                else if (data.primary_category != null && data.primary_category.name != null)
                {
                    locationStr = data.primary_category.name;
                }

                if (!string.IsNullOrEmpty(locationStr))
                {

                    var stkAuthor = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Padding = new Thickness(0, 3, 0, 8),
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,


                    };


                    var timeagosince = new ExtendedLabel
                    {
                        TextColor = Color.FromHex("555555"),
                        FontFamily = "Montserrat-Light",
                        Text = locationStr,
                        LineBreakMode = LineBreakMode.WordWrap,
                        FontSize = 10,
                        HorizontalTextAlignment = TextAlignment.Start,
                    };

                    var stkSecondTop = new StackLayout
                    {
                        Padding = new Thickness(0, 0, 0, 0),
                        HorizontalOptions = LayoutOptions.EndAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        Spacing = 0
                    };

                    stkAuthor.Children.Add(timeagosince);
                    stkAuthor.Children.Add(stkSecondTop);
                    stkTopRight.Children.Add(stkAuthor);
                }

                // The author row exists only when there is an author name. It carries the author
                // as BindingContext for StkAuther_Click, and it also holds stkMetaData, so the
                // date line appears only when there is an author.
                StackLayout stkAutherTime = null;

                if (data.author != null && data.author.name != null)
                {
                    stkAutherTime = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        BindingContext = data.author,
                        Padding = string.IsNullOrEmpty(locationStr) ? new Thickness(0, 10, 0, 10) : new Thickness(0, 0, 0, 10)
                    };

                    var lblAuther = new ExtendedLabel
                    {
                        Text = data.author.name,
                        TextColor = Color.FromHex("333333"),
                        FontFamily = "Montserrat-Light",
                        LineBreakMode = LineBreakMode.WordWrap,
                        FontSize = 12
                    };

                    var tapAuthor = new TapGestureRecognizer();
                    tapAuthor.Tapped += StkAuther_Click;
                    stkAutherTime.GestureRecognizers.Add(tapAuthor);
                    stkAutherTime.Children.Add(lblAuther);
                    stkAutherTime.Children.Add(stkMetaData);
                }

                stkTitle.Children.Add(stkDataLayout);
                scrContents.Children.Add(lblTitle);
                scrContent1.Children.Add(stkTopRight);
                if (data.author != null && data.author.name != null)
                {
                    scrContent1.Children.Add(stkAutherTime);
                }

                scrContent1.Children.Add(boxDataLayout);
                // Ad slot from the shared AdReturn, keyed "belowthesummary".
                scrContent1.Children.Add(CommonFunctions.AdReturn("belowthesummary"));
                // The placeholder "[RELATED_STORIES_SECTION]" is removed from body. Body only
                // decides whether the web view is added; the HTML shown comes from bodyHtml.
                data.body = data.body?.Replace("[RELATED_STORIES_SECTION]", "");
                if (data.body != null && data.body.Trim() != "")
                {
                    var _browserStkLayout = new StackLayout()
                    {
                        VerticalOptions = LayoutOptions.StartAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        BackgroundColor = Color.FromHex("#eeeeee"),
                        Padding = new Thickness(0, 5, 0, 0)
                    };

                    // Created once per page at a fixed height of 500; each rebuild only gives it a
                    // new source.
                    if (browserBody == null)
                    {
                        browserBody = new ExtendedWebView
                        {
                            BackgroundColor = Color.FromHex("#eeeeee"),
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            HeightRequest = 500
                        };
                    }

                    var htmlWebViewSource = new HtmlWebViewSource();

                    // WebUtility.HtmlDecode turns entity-encoded markup into tags, so "&lt;p&gt;"
                    // becomes "<p>" before the web view loads it.
                    var html1 = System.Net.WebUtility.HtmlDecode(data.bodyHtml);
                    htmlWebViewSource.Html = html1;

                    browserBody.Source = htmlWebViewSource;

                    _browserStkLayout.Children.Add(browserBody);
                    scrContent1.Children.Add(_browserStkLayout);
                }
                // Related stories are added only when the list has items, followed by their own ad
                // slot; related topics follow the same rule further down.
                if (storyDetalsModel.related_stories != null && storyDetalsModel.related_stories.Count > 0)
                {
                    scrContent2.Children.Add(objCardsLibrary.VerticalCard("RELATED STORY", null, null, EodListItem_Click, storyDetalsModel.related_stories));
                    scrContent2.Children.Add(CommonFunctions.AdReturn("related_stories_below"));
                }

                // While online, a hidden medium-rectangle banner with an empty unit id is added
                // after the related stories.
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    var stkBannerAd = new StackLayout
                    {

                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.Start,
                    };
                    var newBannerAd = new AdBanner
                    {
                        unitId = "",
                        Size = AdBanner.Sizes.MediumRectangle,
                    };
                    stkBannerAd.Children.Add(newBannerAd);
                    newBannerAd.ParentControl = stkBannerAd;
                    stkBannerAd.IsVisible = false;
                    scrContent2.Children.Add(stkBannerAd);
                }

                if (storyDetalsModel.topics != null && storyDetalsModel.topics.Count > 0)
                {
                    scrContent2.Children.Add(objCardsLibrary.VerticalCard("RELATED TOPICS", null, null, TopicsItem_Click, storyDetalsModel.topics));
                }


                // The same stkLatestPaging object is placed into each rebuilt layout, carrying any
                // batches it already holds.
                scrContent2.Children.Add(stkLatestPaging);

                // A missing primary_category leaves _slugPagging as it was.
                _slugPagging = _objMOdel.primary_category?.url ?? _slugPagging;
                // Sends the first latest-news request now that permalink_type and _slugPagging are
                // known; it uses the current _start.
                GetLatestNewsData(_slugPagging);


                loaderLayout.IsVisible = false;
            }
            catch (Exception ex)
            {

            }

            // Assembles the four stacks in order. They are returned even after an exception, with
            // whatever was added before it, followed by a 40-high spacer.
            StackLayout wholeLayout = new StackLayout();
            wholeLayout.Children.Add(stkTitle);
            wholeLayout.Children.Add(scrContents);
            wholeLayout.Children.Add(scrContent1);
            wholeLayout.Children.Add(scrContent2);
            wholeLayout.Children.Add(new StackLayout { HeightRequest = 40 });
            wholeLayout.Spacing = 0;
            return wholeLayout;
        }

        void BtnCommentKarein_Clicked(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reuses the page's single video web view, creating it at 200 by 200 on first use, and
        /// loads the HTML-decoded markup into it. Every call replaces the source of that same view.
        /// </summary>
        public VideoExtendedWebView loadVideoData(string videohtml)
        {
            if (browser == null)
            {
                browser = new VideoExtendedWebView
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    WidthRequest = 200,
                    HeightRequest = 200
                };
            }

            var htmlWebViewSource = new HtmlWebViewSource();

            var html = System.Net.WebUtility.HtmlDecode(videohtml);

            htmlWebViewSource.Html = html;

            browser.Source = htmlWebViewSource;

            return browser;
        }

        /// <summary>
        /// Wraps the URL in a UriImageSource with its own caching turned off. new Uri throws for a
        /// relative or malformed URL.
        /// </summary>
        private UriImageSource getImages(string imgUrl)
        {
            UriImageSource Imgurl = new UriImageSource
            {
                CachingEnabled = false,
                Uri = new Uri(imgUrl)
            };

            return Imgurl;
        }

        /// <summary>
        /// The image spans the screen width with a 16:9 height: 320 wide gives (320 / 16) * 9 =
        /// 180. Aspect.Fill stretches the picture to that box, a failed load is not retried, and
        /// decoding is downsampled to the view size.
        /// </summary>
        public CachedImage ImageBind(string imgSource)
        {
            var imgBlockImg1 = new CachedImage()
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
            imgBlockImg1.WidthRequest = App.ScreenWidth;
            imgBlockImg1.HeightRequest = (App.ScreenWidth / 16) * 9;
            return imgBlockImg1;
        }

        /// <summary>
        /// sender is the author row, whose BindingContext GetDetails set to the author. Its user_id
        /// and name open the Auther page.
        /// </summary>
        private void StkAuther_Click(object sender, EventArgs e)
        {
            try
            {
                StackLayout stk = (StackLayout)sender;
                if (stk != null)
                {
                    AuthorDetails _objModel = stk.BindingContext as AuthorDetails;
                    Navigation.PushAsync(new Auther(_objModel.user_id, _objModel.name));
                }
            }
            catch (Exception ex)
            {
            }
        }
        public void Image_Click(object sender, EventArgs args)
        {
        }

        /// <summary>
        /// Opens the item tapped in any list card. The sender's BindingContext is read as
        /// HomeModel, then as NewsDetailsModel. content_type_id "42" opens PhotoDetails, "43"
        /// PhotoSlider and "44" VideoDetails; "41", any other value, or no model opens a new
        /// StoryDetails. Each new page gets _GAsource + "_", so the prefix grows by one underscore
        /// per level: "footer_" becomes "footer__".
        /// </summary>
        public void EodListItem_Click(object sender, EventArgs e)
        {
            try
            {
                string strcontent_type_id = "";
                string Slug = "";

                // Read through dynamic, so any sender with a BindingContext works; a sender
                // without one throws, and the outer catch drops the tap.
                var homeModel = ((dynamic)sender).BindingContext as HomeModel;

                if (homeModel != null)
                {
                    strcontent_type_id = homeModel.content_type_id;
                    Slug = homeModel.Slug;
                    var id = homeModel.ID;
                }
                else
                {
                    var newsDetailsModel = ((dynamic)sender).BindingContext as NewsDetailsModel;
                    if (newsDetailsModel != null)
                    {
                        strcontent_type_id = newsDetailsModel.content_type_id;
                        Slug = newsDetailsModel.slug;
                        var id = newsDetailsModel.id;
                    }
                }
                try
                {
                    // Every tap is tracked as an app event first, then as a page view named prefix
                    // + slug + a suffix for the content type.
                    DependencyService.Get<Common.IGTManager>().Track_App_Event("Story_list", "Story Detail");
                }
                catch
                {
                }
                if (strcontent_type_id == "41")
                {
                    try
                    {
                        DependencyService.Get<Common.IGTManager>().Track_App_Page(_GAsource + Slug + "_Story");
                    }
                    catch
                    {
                    }

                    Navigation.PushAsync(new StoryDetails(Slug, _GAsource + "_"));
                }
                else if (strcontent_type_id == "42")
                {
                    try
                    {
                        DependencyService.Get<Common.IGTManager>().Track_App_Page(_GAsource + Slug + "_Photo");
                    }
                    catch { };
                    Navigation.PushAsync(new PhotoDetails(Slug, _GAsource + "_"));
                }
                else if (strcontent_type_id == "43")
                {
                    try
                    {
                        DependencyService.Get<Common.IGTManager>().Track_App_Page(_GAsource + Slug + "_PhotoSlider");
                    }
                    catch { };
                    Navigation.PushAsync(new PhotoSlider(Slug, _GAsource + "_"));
                }
                else if (strcontent_type_id == "44")
                {
                    try
                    {
                        DependencyService.Get<Common.IGTManager>().Track_App_Page(_GAsource + Slug + "_Video");
                    }
                    catch { };
                    Navigation.PushAsync(new VideoDetails("", "Video", Slug, _GAsource + "_"));
                }
                else
                {
                    try
                    {
                        DependencyService.Get<Common.IGTManager>().Track_App_Page(_GAsource + Slug + "_Story");
                    }
                    catch { };
                    Navigation.PushAsync(new StoryDetails(Slug, _GAsource + "_"));
                }
            }
            catch
            {
            }
        }
        #endregion

        #region.FooterButtonClick:-
        /// <summary>
        /// Back action from the header: it tracks the tap, empties the page's stacks through
        /// clearAllData, then pops. clearAllData sits inside the tracking try, so a tracking
        /// failure skips the clearing but the pop still runs.
        /// </summary>
        private void LeftMenu_Click(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    DependencyService.Get<Common.IGTManager>().Track_App_Event("Story_detail", "back");
                    clearAllData();
                }
                catch { };

                Navigation.PopAsync().ConfigureAwait(false);

            }
            catch (Exception ex)
            {

            }

        }
        private void Add_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Shares the story's short URL, Twitter URL, Facebook URL and title through the session
        /// service. Nothing is shared before the story has loaded.
        /// </summary>
        public void Share_Click(object sender, EventArgs args)
        {
            try
            {

                try
                {
                    DependencyService.Get<Common.IGTManager>().Track_App_Event("Story_detail", "Share Story");
                }
                catch { };

                if (_objMOdel != null)
                {
                    DependencyService.Get<ISessionService>().ShareThisApp(_objMOdel.shorten_url, _objMOdel.share_twitter_url, _objMOdel.share_facebook_url, _objMOdel.title, "Bridelin");
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Saves the loaded story as a bookmark by copying it into a flat NewsDetailsOfflineModel,
        /// including author, location and category names and the video HTML when present. The
        /// sender's text colour doubles as the saved state. When the label already shows the saved
        /// colour, the stored count is not read and stays 0, so a positive BookmarkMaxCount lets
        /// the save through. Otherwise the count must be below BookmarkMaxCount. A successful save
        /// sets the saved colour; a failed one sets white.
        /// </summary>
        public async void BtnBookMarkImage_Click(object sender, EventArgs args)
        {
            try
            {

                // sender is expected to be a FontAwesomeLabel. For any other sender this is null,
                // reading its colour throws, and the catch ends the handler.
                var bookmarkClicked = sender as FontAwesomeLabel;

                if (currentStoryDetalsModelToBookMark != null && currentStoryDetalsModelToBookMark.data != null)
                {
                    objNewsDetailsOfflineModel = new NewsDetailsOfflineModel();
                    objNewsDetailsOfflineModel.id = currentStoryDetalsModelToBookMark.data.id;
                    objNewsDetailsOfflineModel.alias_name = currentStoryDetalsModelToBookMark.data.alias_name;
                    objNewsDetailsOfflineModel.alternate_title = currentStoryDetalsModelToBookMark.data.alternate_title;
                    objNewsDetailsOfflineModel.audio = currentStoryDetalsModelToBookMark.data.audio;
                    objNewsDetailsOfflineModel.body = currentStoryDetalsModelToBookMark.data.body;
                    objNewsDetailsOfflineModel.content_type_id = currentStoryDetalsModelToBookMark.data.content_type_id;
                    objNewsDetailsOfflineModel.description = currentStoryDetalsModelToBookMark.data.description;
                    objNewsDetailsOfflineModel.featured_image = currentStoryDetalsModelToBookMark.data.featured_image;
                    objNewsDetailsOfflineModel.featured_image_properties = currentStoryDetalsModelToBookMark.data.featured_image_properties;
                    objNewsDetailsOfflineModel.home_image_properties = currentStoryDetalsModelToBookMark.data.home_image_properties;
                    objNewsDetailsOfflineModel.image = currentStoryDetalsModelToBookMark.data.image;
                    objNewsDetailsOfflineModel.is_main_story = currentStoryDetalsModelToBookMark.data.is_main_story;
                    objNewsDetailsOfflineModel.is_standout = currentStoryDetalsModelToBookMark.data.is_standout;
                    objNewsDetailsOfflineModel.live_blog_list = currentStoryDetalsModelToBookMark.data.live_blog_list;
                    objNewsDetailsOfflineModel.location = currentStoryDetalsModelToBookMark.data.location;
                    objNewsDetailsOfflineModel.location_lattitude = currentStoryDetalsModelToBookMark.data.location_lattitude;
                    objNewsDetailsOfflineModel.location_longitude = currentStoryDetalsModelToBookMark.data.location_longitude;
                    objNewsDetailsOfflineModel.location_map = currentStoryDetalsModelToBookMark.data.location_map;
                    objNewsDetailsOfflineModel.media = currentStoryDetalsModelToBookMark.data.media;
                    objNewsDetailsOfflineModel.media_with_content = currentStoryDetalsModelToBookMark.data.media_with_content;
                    objNewsDetailsOfflineModel.modified_date = currentStoryDetalsModelToBookMark.data.modified_date;
                    objNewsDetailsOfflineModel.name = currentStoryDetalsModelToBookMark.data.name;
                    objNewsDetailsOfflineModel.name_lng = currentStoryDetalsModelToBookMark.data.name_lng;
                    objNewsDetailsOfflineModel.parent = currentStoryDetalsModelToBookMark.data.parent;
                    objNewsDetailsOfflineModel.photo_gallery_count = currentStoryDetalsModelToBookMark.data.photo_gallery_count;
                    objNewsDetailsOfflineModel.published_date = currentStoryDetalsModelToBookMark.data.published_date;
                    objNewsDetailsOfflineModel.related_story = currentStoryDetalsModelToBookMark.data.related_story;
                    objNewsDetailsOfflineModel.seo_description = currentStoryDetalsModelToBookMark.data.seo_description;
                    objNewsDetailsOfflineModel.seo_keyword = currentStoryDetalsModelToBookMark.data.seo_keyword;
                    objNewsDetailsOfflineModel.seo_title = currentStoryDetalsModelToBookMark.data.seo_title;
                    objNewsDetailsOfflineModel.share_facebook_url = currentStoryDetalsModelToBookMark.data.share_facebook_url;
                    objNewsDetailsOfflineModel.share_twitter_url = currentStoryDetalsModelToBookMark.data.share_twitter_url;
                    objNewsDetailsOfflineModel.shorten_url = currentStoryDetalsModelToBookMark.data.shorten_url;
                    objNewsDetailsOfflineModel.skim = currentStoryDetalsModelToBookMark.data.skim;
                    objNewsDetailsOfflineModel.slug = currentStoryDetalsModelToBookMark.data.slug;
                    objNewsDetailsOfflineModel.status = currentStoryDetalsModelToBookMark.data.status;
                    objNewsDetailsOfflineModel.story_location_longitude = currentStoryDetalsModelToBookMark.data.story_location_longitude;
                    objNewsDetailsOfflineModel.tags = currentStoryDetalsModelToBookMark.data.tags;
                    objNewsDetailsOfflineModel.title = currentStoryDetalsModelToBookMark.data.title;
                    objNewsDetailsOfflineModel.twitter_title = currentStoryDetalsModelToBookMark.data.twitter_title;
                    objNewsDetailsOfflineModel.twitter_title_2 = currentStoryDetalsModelToBookMark.data.twitter_title_2;
                    objNewsDetailsOfflineModel.twitter_title_2_url = currentStoryDetalsModelToBookMark.data.twitter_title_2_url;
                    objNewsDetailsOfflineModel.twitter_title_url = currentStoryDetalsModelToBookMark.data.twitter_title_url;
                    objNewsDetailsOfflineModel.url = currentStoryDetalsModelToBookMark.data.url;
                    objNewsDetailsOfflineModel.view_count = currentStoryDetalsModelToBookMark.data.view_count;
                    objNewsDetailsOfflineModel.wire = currentStoryDetalsModelToBookMark.data.wire;
                    objNewsDetailsOfflineModel.featured_image = currentStoryDetalsModelToBookMark.data.featured_image;
                    objNewsDetailsOfflineModel.title = currentStoryDetalsModelToBookMark.data.title;
                    objNewsDetailsOfflineModel.published_date = currentStoryDetalsModelToBookMark.data.published_date;

                    objNewsDetailsOfflineModel.bodyHtml = currentStoryDetalsModelToBookMark.data.bodyHtml;
                    objNewsDetailsOfflineModel.permalink_type = currentStoryDetalsModelToBookMark.permalink_type;
                    objNewsDetailsOfflineModel.show_datetime = currentStoryDetalsModelToBookMark.data.show_datetime;
                    objNewsDetailsOfflineModel.featured_video_flag = currentStoryDetalsModelToBookMark.data.featured_video_flag;
                    if (currentStoryDetalsModelToBookMark.data.featured_video_properties != null)
                    {
                        objNewsDetailsOfflineModel.video_app_html = currentStoryDetalsModelToBookMark.data.featured_video_properties.video_app_html;
                        // Inside the video check, the flag is read from _objMOdel, which holds the
                        // same story data as the model being copied.
                        objNewsDetailsOfflineModel.featured_video_flag = _objMOdel.featured_video_flag;
                    }

                    if (currentStoryDetalsModelToBookMark.data.author != null)
                    {
                        objNewsDetailsOfflineModel.authorName
                            = currentStoryDetalsModelToBookMark.data.author.name;
                        objNewsDetailsOfflineModel.authorId = currentStoryDetalsModelToBookMark.data.author.user_id;
                    }

                    if (currentStoryDetalsModelToBookMark.data.primary_location != null)
                    {
                        objNewsDetailsOfflineModel.primary_locationName = currentStoryDetalsModelToBookMark.data.primary_location.name;
                    }
                    // primary_category is checked for null like primary_location above.
                    if (currentStoryDetalsModelToBookMark.data.primary_category != null && currentStoryDetalsModelToBookMark.data.primary_category.name != null)
                    {
                        objNewsDetailsOfflineModel.primary_categoryName = currentStoryDetalsModelToBookMark.data.primary_category.name;
                    }
                }


                int i = 0;
                if (bookmarkClicked.TextColor != Color.FromHex("03a1d2"))
                {
                    i = DependencyService.Get<ISessionService>().BookmarkCount("BookMarkFolder", "BookMark");
                }
                if (i < ServerAPIConfig.BookmarkMaxCount)
                {
                    if (DependencyService.Get<ISessionService>().SaveBookmarkData("BookMarkFolder", "BookMark", objNewsDetailsOfflineModel))
                    {
                        bookmarkClicked.Text = CalriNor.Controls.Icon.detail_bookmark;
                        bookmarkClicked.TextColor = Color.FromHex("03a1d2");
                    }
                    else
                    {
                        bookmarkClicked.Text = CalriNor.Controls.Icon.detail_bookmark;
                        bookmarkClicked.TextColor = Color.White;
                    }
                    try
                    {
                        DependencyService.Get<Common.IGTManager>().Track_App_Event("Story_detail", "Save Story");
                    }
                    catch
                    {
                    }
                }
                else
                {
                    // At the limit, the alert shows only while the label is white.
                    if (bookmarkClicked.TextColor == Color.White)
                    {
                        await DisplayAlert("", "Save limit exceeded. Kindly remove some stories from favorites.", "Ok", "Cancel");
                    }
                }
            }
            catch (Exception ex)
            {
            }

        }
        /// <summary>
        /// Opens HomePage. With two or more pages on the stack, it first removes the page just
        /// below this one: [A, B, this] becomes [A, this], then [A, this, HomePage].
        /// </summary>
        private void StkHome_Click(object sender, EventArgs e)
        {

            if (!isFooterClick)
            {

                isFooterClick = true;

                try
                {
                    DependencyService.Get<Common.IGTManager>().Track_App_Event("App Footer", "Home");
                }
                catch { };

                try
                {
                    if (Navigation.NavigationStack != null && Navigation.NavigationStack.Count >= 2)
                    {
                        Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
                    }
                    Navigation.PushAsync(new HomePage(""));
                }
                catch (Exception ex)
                {

                }
            }
        }

        /// <summary>
        /// Pushes Videos with the prefix "footer_" and removes no pages. The push is awaited, so
        /// its exceptions reach the catch.
        /// </summary>
        private async void StkTrending_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;

                try
                {
                    DependencyService.Get<Common.IGTManager>().Track_App_Event("App Footer", "Videos");
                }
                catch { };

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
        /// Opens CategoryPage with fixed arguments and the "footer_" prefix; no page is removed
        /// from the stack.
        /// </summary>
        private void AddPost_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;

                try
                {
                    DependencyService.Get<Common.IGTManager>().Track_App_Event("App Footer", "States");
                }
                catch { };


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
        /// Same stack trimming as StkHome_Click, then opens WebViewPage.
        /// </summary>
        private void Notification_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;

                try
                {
                    DependencyService.Get<Common.IGTManager>().Track_App_Event("App Footer", "E-Paper");
                }
                catch { };


                try
                {

                    if (Navigation.NavigationStack != null && Navigation.NavigationStack.Count >= 2)
                    {
                        Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
                    }
                    Navigation.PushAsync(new WebViewPage(""));

                } catch
                {

                }
           
            }
        }

        /// <summary>
        /// Same stack trimming as StkHome_Click, then opens LiveTV.
        /// </summary>
        private void UserProfile_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;


                try
                {
                    DependencyService.Get<Common.IGTManager>().Track_App_Event("App Footer", "Live TV");
                }
                catch { };

                try
                {
                    if (Navigation.NavigationStack != null && Navigation.NavigationStack.Count >= 2)
                    {
                        Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
                    }
                    Navigation.PushAsync(new LiveTV());
                }
                catch (Exception ex)
                {

                }
            }
        }


        /// <summary>
        /// sender is a topic row whose BindingContext is a NewsDetailsModel; its fields are copied
        /// into a TrendingModel for TopicDetails. photo must be a UriImageSource, or the cast
        /// throws and nothing opens. The local _objMOdel hides the field of the same name.
        /// </summary>
        public void TopicsItem_Click(object sender, EventArgs e)
        {


            try
            {

                NewsDetailsModel _objMOdel = ((StackLayout)sender).BindingContext
                as NewsDetailsModel;


                TrendingModel tModel = new TrendingModel()
                {
                    id = _objMOdel.id,
                    name = _objMOdel.name,
                    name_lng = _objMOdel.name_lng,
                    slug = _objMOdel.slug,
                    url = _objMOdel.url,
                    photo = ((UriImageSource)_objMOdel.photo).Uri.ToString()
                };

                Navigation.PushAsync(new TopicDetails(tModel, true, ""));
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Reads a section header. The first child label gives the title, the second gives the id,
        /// and that second label's ClassId ("category", "subcategory" or "location", in any case)
        /// picks the page; the tap parameter gives the slug. For a category, the cached category
        /// JSON is put into shared state first. The tap is tracked even when navigation fails.
        /// </summary>
        private void More_Click(object sender, EventArgs e)
        {
            var stkLayout = sender as StackLayout;
            string title = string.Empty;
            string id = string.Empty;
            string slug = string.Empty;

            try
            {
                title = (stkLayout.Children[0] as Label).Text;

                Label lblLabel = stkLayout.Children[1] as Label;
                id = lblLabel.Text;

                try
                {
                    // Without a tap parameter, the slug stays empty.
                    slug = (((TappedEventArgs)e).Parameter).ToString();
                }
                catch { }

                if (lblLabel.ClassId.ToLower() == "category".ToLower())
                {
                    Common.CommonFunctions.catJson = DependencyService.Get<ISessionService>().GetOfflineJsonData("CategoryFolder", slug);
                    Navigation.PushAsync(new CategoryPage(title, true, slug, id, pageName + "_"));
                }
                else if (lblLabel.ClassId.ToLower() == "subcategory".ToLower())
                {
                    Navigation.PushAsync(new CategoryListing(slug, title, true, id, pageName + "_"));
                }
                else if (lblLabel.ClassId.ToLower() == "location".ToLower())
                {
                    Navigation.PushAsync(new LocationPage(title, true, slug, "", "", "", "", "yes", pageName, id, pageName + "_"));
                }
            }
            catch
            {

            }

            try
            {
                DependencyService.Get<Common.IGTManager>().Track_App_Event("Story_list", "list_" + title);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Hides the header and footer while scrolling down, shows them at the top or when moving
        /// back up, and requests the next latest batch near the end. On a phone, ContentSize.Height
        /// 3000 and ScrollY 1750 give 1750 + 1200 + 100 = 3050, which exceeds 3000, so a request is
        /// sent; a tablet uses 950 in place of 1200. The near-end branch is reached only when the
        /// move does not count as downward.
        /// </summary>
        private async void scrPage_Scrolled(object sender, ScrolledEventArgs e)
        {
            try
            {
                CurrentScrollPosition = e.ScrollY;

                var extraHeight = 1200;
                if (Device.Idiom == TargetIdiom.Tablet)
                {
                    extraHeight = 950;
                }

                // At or above the top, both bars slide back to their resting place.
                if ((e.ScrollY < 0) || (e.ScrollY == 0))
                {
                    await stkHeader.TranslateTo(0, 0, 70);
                    await stkBottomBar.TranslateTo(0, 0, 70);
                }
                else if (CurrentScrollPosition > PrvScrollPosition)
                {
                    // The header moves up 50 and the footer down 50, each over 70 ms; the second
                    // animation waits for the first.
                    await stkHeader.TranslateTo(0, -50, 70);
                    await stkBottomBar.TranslateTo(0, 50, 70);
                }
                else if (((ScrollView)sender).ContentSize.Height < (e.ScrollY + extraHeight + 100))
                {
                    await stkHeader.TranslateTo(0, -50, 70);
                    await stkBottomBar.TranslateTo(0, 50, 70);
                    // Paging needs the page not busy, a connection, and isloading true. isloading
                    // is dropped at once, so further scroll events cannot repeat the request
                    // before a batch arrives.
                    if (!IsBusy && Plugin.Connectivity.CrossConnectivity.Current.IsConnected && isloading)
                    {
                        isloading = false;
                        // _start advances only once stkLatestPaging has children, which the first
                        // batch puts there: from 1 it moves to 6 with _limit 5.
                        if (stkLatestPaging.Children.Count > 0)
                        {
                            _start = _start + _limit;
                        }
                        stkLatestPaging.Padding = new Thickness(0, 0, 0, 0);

                        string latestnewsSlug = "latestNews_" + _slugPagging;

                        // Paging requests pass an empty string for the cached JSON and use the
                        // same view-model split as GetLatestNewsData.
                        if (permalink_type.ToLower() == "location")
                        {
                            objCategoryPageViewModel.GetphotovideobycatlocData(_slugPagging, "", "location", "", _id, _start, _limit, folderName, latestnewsSlug, "");
                        }
                        else
                        {
                            objStoryDetailsViewModel.GetLatestStoriesforDetailsData(_slugPagging, _start, _limit, _id, folderName, latestnewsSlug, "");
                        }

                    }
                }
                else if (((int)(PrvScrollPosition) > CurrentScrollPosition))
                {
                    await stkHeader.TranslateTo(0, 0, 70);
                    await stkBottomBar.TranslateTo(0, 0, 70);
                }
                // Stores the reading plus 100. After a reading of 400, a next value of 450 is not
                // above 500, so it falls to the later branches; unless the end is near, the bars
                // reappear because 500 > 450.
                PrvScrollPosition = CurrentScrollPosition + 100;
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Empties the page's stacks, header and footer included, before the page is popped; any
        /// exception is ignored.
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
            }
            catch { }
        }

        #endregion
    }
}
