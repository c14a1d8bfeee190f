/*
 * Shows a photo-gallery story in a swipeable carousel whose pages are the previous, current and
 * next stories, with popular videos, popular photos and a paged latest list below the current
 * story. The constructor shows a placeholder page, and GetData (called on first appearance, on a
 * swipe or on reconnect) asks the view models for popular videos and for the story, reading cached
 * JSON when disconnected or when ServerAPIConfig.RefreshDBTime is above zero. Results come back
 * through event handlers: the story handler stores the story's fields and calls CardBinding, which
 * rebuilds every carousel page and, through GetDetails, fills the current page and requests its
 * latest list. Swiping to a neighbour reloads the whole carousel around that story, and scrolling
 * near the bottom requests the next latest page. Many layouts are fields shared by every rebuild,
 * so the handlers clear and refill them rather than create new ones.
 */
using FFImageLoading.Forms;
using Newtonsoft.Json;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CalriNor.Common;
using CalriNor.Controls;
using CalriNor.Interface;
using CalriNor.Model;
using CalriNor.Template;
using CalriNor.ViewModel;
using CommonFunctions = CalriNor.Common.CommonFunctions;

namespace CalriNor.Pages
{
    public class PhotoSlider : CarouselPage
    {
        //***  GETTING INTIALIZATING THE CLASS VARIABLE ***
        bool _OnAppearing = true;
        /// <summary>
        /// Builds the header, footer, card lists and photo slider views used throughout the page.
        /// </summary>
        CardsLibrary objCardsLibrary = new CardsLibrary();
        /// <summary>
        /// Replaced by a fresh empty instance on every story response; the bookmark handler
        /// declares a local of the same name, which shadows this field there.
        /// </summary>
        NewsDetailsOfflineModel objNewsDetailsOfflineModel;
        /// <summary>
        /// _slug is the slug given to the constructor and is reloaded on reconnect; _lbl and _img
        /// take the title and image of each story the view model returns.
        /// </summary>
        private string _slug, _lbl, _img;
        int current;
        /// <summary>
        /// Index into photoList of the entry that PhotoDetailItem_Click opens full screen.
        /// </summary>
        int index;
        /// <summary>
        /// scrPage_Scrolled compares these to tell scroll direction; the previous position is
        /// stored 100 units past the real one, so only moves of more than 100 count as downward.
        /// </summary>
        double PrvScrollPosition, CurrentScrollPosition;
        /// <summary>
        /// Set to 1 when a latest page arrives while connected and to 0 when it arrives offline.
        /// </summary>
        int haveData;

        /// <summary>
        /// Raises the story response, the latest-list page for non-location stories, and network
        /// feed events handled below.
        /// </summary>
        private StoryDetailsViewModel objStoryDetailsViewModel = new StoryDetailsViewModel();
        /// <summary>
        /// Raises the latest-list page when the story's permalink_type is "location".
        /// </summary>
        private CategoryPageViewModel objCategoryPageViewModel = new CategoryPageViewModel();
        /// <summary>
        /// Data of the story currently loaded; Share_Click, BtnBookMarkImage_Click and GetDetails
        /// read it.
        /// </summary>
        public NewsDetailsModel _objMOdel;
        /// <summary>
        /// Starts one day before the time the page is constructed.
        /// </summary>
        private DateTime lastSavedDateTime = DateTime.Now.ToLocalTime().AddDays(-1);

        /// <summary>
        /// Passed to the header builder and used as the prefix of the source string handed to pages
        /// opened from More_Click.
        /// </summary>
        string pageName = "PhotoSlider";
        string storyDetailType = "PhotoSliderDetails";
        string latestNewsType = "latestNewsFeeds";
        /// <summary>
        /// Holds the current story's scroll view; Current_ConnectivityChanged treats an empty
        /// stkContents as "no story shown yet" and reloads from scratch.
        /// </summary>
        StackLayout stkContents = new StackLayout
        {
            Padding = new Thickness(0, 0, 0, 0),
            VerticalOptions = LayoutOptions.FillAndExpand,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            BackgroundColor = Color.FromHex("eeeeee"),
            Spacing = 0,
        };
        /// <summary>
        /// Replaced by objStoryDetailsViewModel_GetCategoryPageModelHandle and emptied by
        /// clearAllData.
        /// </summary>
        StackLayout stkLatest = new StackLayout
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Padding = new Thickness(10, 0, 0, 0),
        };
        /// <summary>
        /// Previous, current and next stories in that order; CardBinding creates one carousel page
        /// per entry, in the same order, and the page-change handler finds the swiped page's index
        /// here.
        /// </summary>
        ObservableCollection<NewsDetailsModel> lstNewsDetailsModel = new ObservableCollection<NewsDetailsModel>();

        /// <summary>
        /// Shared latest-list container placed on the current story's page by GetDetails; the first
        /// page of results clears it and re-adds the popular sections, later pages are appended.
        /// </summary>
        StackLayout stkLatestPaging = new StackLayout
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Padding = new Thickness(0, 0, 0, 10),
            Spacing = 15,
        };
        /// <summary>
        /// Spinner on the placeholder page; GetData and GetLatestNewsData hide it when offline and
        /// the reconnect handler shows it again before reloading.
        /// </summary>
        RelativeLayout prgHomeSlider = new RelativeLayout()
        {
            VerticalOptions = LayoutOptions.CenterAndExpand,
            HorizontalOptions = LayoutOptions.CenterAndExpand
        };

        /// <summary>
        /// Gets its ActivityIndicator on first appearance; scrPage_Scrolled appends it to
        /// stkLatestPaging while a next page loads and the page handlers remove it.
        /// </summary>
        StackLayout stkLoader = new StackLayout
        {
            Padding = new Thickness(0, 10, 0, 10),
            VerticalOptions = LayoutOptions.Fill,
            HorizontalOptions = LayoutOptions.Center,
        };

        /// <summary>
        /// _id is the current story id sent with latest requests, so the backend can leave that
        /// story out; _start is the 1-based offset advanced by _limit on each scroll page, so with
        /// 8 it goes 1, 9, 17.
        /// </summary>
        string _id = "";
        int _start = 1;
        int _limit = 8;
        /// <summary>
        /// Item count of the latest page that arrived last.
        /// </summary>
        int _isData;
        /// <summary>
        /// True when scrolling may request another latest page; scrPage_Scrolled clears it and a
        /// non-empty page response sets it back.
        /// </summary>
        bool isloading = true;

        /// <summary>
        /// Scroll view of the current story; CardBinding creates a new one on every rebuild and
        /// hooks scrPage_Scrolled to it.
        /// </summary>
        ScrollView scrPage;
        /// <summary>
        /// After CardBinding these point at the bars of the current story's page; the no-internet
        /// bar's first child holds, as its first child, the ExtendedLabel whose text handlers
        /// replace through casts.
        /// </summary>
        StackLayout stkBottomBar, stkNoInternet, stkHeader;

        //Paging
        string filter_stories = "";
        bool isPagingEnable = true;
        StoryDetalsModel objStoryDetalsModel;
        /// <summary>
        /// Slides for the current story's photo slider; CardBinding rebuilds it and
        /// PhotoDetailItem_Click reads from it.
        /// </summary>
        List<PhotoDetailsModel> photoList = new List<PhotoDetailsModel>();
        /// <summary>
        /// Title and date block plus the photo slider of the current story, filled by GetDetails.
        /// </summary>
        StackLayout stkTopImageSections = new StackLayout
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.Start,
            Padding = new Thickness(0, 0, 0, 0),
            BackgroundColor = Color.FromHex("eeeeee"),
            Spacing = 0,
        };
        /// <summary>
        /// Taken from the story response; "location" in any letter case sends latest requests to
        /// the category view model, any other non-empty value to the story view model, and an empty
        /// value stops GetLatestNewsData from requesting.
        /// </summary>
        string permalink_type = string.Empty;
        /// <summary>
        /// Supplies the popular videos and popular photos lists.
        /// </summary>
        HomePageViewModel objHomePageViewModel = new HomePageViewModel();
        /// <summary>
        /// Tells the popular handler which list a response is: "videos" first, then switched to
        /// "photos" before the second request.
        /// </summary>
        string _photoVideoKey = "videos";
        /// <summary>
        /// Offline storage folders for story and latest JSON, and for the popular lists.
        /// </summary>
        string folderName = "PhotoSliderFolder", popularFolder = "PopularFolder";
        /// <summary>
        /// Filled by the popular handler and re-added to stkLatestPaging each time a first latest
        /// page arrives.
        /// </summary>
        StackLayout stkPopularVideo = new StackLayout
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
            HorizontalOptions = LayoutOptions.FillAndExpand

        };
        StackLayout stkPopularPhoto = new StackLayout
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
            HorizontalOptions = LayoutOptions.FillAndExpand

        };
        /// <summary>
        /// Primary category URL of the current story; latest requests use it as the slug and in
        /// their cache key.
        /// </summary>
        String _slugPagging;

        bool isOfflineDataAvaliable = false;
        /// <summary>
        /// Prefix for tracked page names; pages opened from the lists receive it with "_" appended.
        /// </summary>
        string _GAsource = string.Empty;
        /// <summary>
        /// Set by the first footer or photo click and cleared on OnAppearing, so only one of these
        /// navigations starts per appearance.
        /// </summary>
        bool isFooterClick;
        int offlinePageNo;
        /// <summary>
        /// Builds a single placeholder page with a spinner, a header wired only for back, and a
        /// bottom bar holding the hidden no-internet bar above the footer; CardBinding replaces
        /// this page once the story arrives.
        /// </summary>
        public PhotoSlider(string slug, string GAsource = "")
        {

            this.BackgroundColor = Color.FromRgb(238, 238, 238);
            NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetBackButtonTitle(this, "");
            NavigationPage.SetHasBackButton(this, false);

            _slug = slug;
            // Kept in CommonFunctions so code outside this page can read the slug of the story on
            // screen; the page-change handler updates it.
            CommonFunctions.sStorySlug = _slug;
            // The four ad unit ids are reset to empty strings here; CardBinding reads the
            // head-banner ones when it builds the banner.
            CommonFunctions.isTerminatedAds = false;
            //__Progress Bar 
            Grid layoutGrid = new Grid
            {
                Padding = new Thickness(0, 0, 0, 0),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };

            // The RelativeLayout has not been laid out yet, so its Width is Xamarin.Forms'
            // unmeasured value of -1 when read here.
            prgHomeSlider.Children.Add(new ActivityIndicator
            {
                IsVisible = true,
                IsRunning = true,
                Color = Color.FromHex("#132437"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                MinimumWidthRequest = prgHomeSlider.Width
            }, Constraint.Constant(0), Constraint.Constant(0));
            layoutGrid.Children.Add(prgHomeSlider);


            stkHeader = new StackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 60,
                BackgroundColor = Color.FromHex("#132437"),
            };
            // No share handler yet because no story data exists; CardBinding rebuilds the header
            // with Share_Click.
            stkHeader.Children.Add(objCardsLibrary.Header("StoryDetails", pageName, true, LeftMenu_Click, null, null, null, false));

            layoutGrid.Children.Add(stkHeader);

            stkBottomBar = new StackLayout
            {
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 50,
                BackgroundColor = Color.FromHex("#132437"),
                Orientation = StackOrientation.Vertical
            };

            stkNoInternet = new StackLayout
            {
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("000000"),
                Orientation = StackOrientation.Horizontal,
                IsVisible = false
            };
            StackLayout stkinternetconnection = new StackLayout
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(10, 0, 0, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal,
            };
            // This label must stay the first child of the first child of stkNoInternet, because
            // error handlers reach it by that path and cast it.
            stkinternetconnection.Children.Add(new ExtendedLabel
            {
                HorizontalTextAlignment= TextAlignment.Center,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Text = ServerAPIConfig.Message_no_internet,
                FontFamily = "Montserrat-Regular",
                FontSize = 12,
                TextColor = Color.FromHex("FFFFFF")
            });
            ExtendedButton btn = new ExtendedButton()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.End,
                Text = "Dismiss",
                BackgroundColor = Color.Transparent,
                TextColor = Color.FromHex("FFFFFF"),
                FontFamily = "Montserrat-Regular",
            };
            // Dismiss only hides the bar; connectivity loss or a later error shows it again.
            btn.Clicked += btn_DismissNoInternet;
            stkNoInternet.Children.Add(stkinternetconnection);
            stkNoInternet.Children.Add(btn);


            stkBottomBar.Children.Add(stkNoInternet);
            // The five handlers map, in order, to the home, trending, add-post, user-profile and
            // notification slots of the footer.
            stkBottomBar.Children.Add(objCardsLibrary.FooterMenu1(StkHome_Click, StkTrending_Click, AddPost_Click, UserProfile_Click, Notification_Click));
            layoutGrid.Children.Add(stkBottomBar);
            _GAsource = GAsource;
            // The placeholder is the only carousel child until CardBinding clears Children.
            Children.Add(new ContentPage { Content = layoutGrid });
            CommonFunctions.Android_HeadBanner_ListingUnitId = string.Empty;
            CommonFunctions.IOS_HeadBanner_ListingUnitId = string.Empty;
            CommonFunctions.Android_InterstitialUnitId = string.Empty;
            CommonFunctions.IOS_InterstitialUnitId = string.Empty;


        }

        /// <summary>
        /// Handlers are attached on every appearance; the view-model ones are removed just before,
        /// so each exists once and still gets responses while the page is hidden. The story is loaded only on the first appearance.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Resets the click guards so a returning user can tap again.
            PhotoSliderView.isPhotoSliderViewItemClick = false;
            isFooterClick = false;
            ((MasterDetailPage)Application.Current.MainPage).IsGestureEnabled = true;
            // Paired with the removal in OnDisappearing, so connectivity changes are handled only
            // while the page is visible.
            CrossConnectivity.Current.ConnectivityChanged += Current_ConnectivityChanged;
            objStoryDetailsViewModel.GetNetworkFeedHandle -= objStoryDetailsViewModel_GetNetworkFeedHandle;
            objStoryDetailsViewModel.GetNetworkFeedHandle += objStoryDetailsViewModel_GetNetworkFeedHandle;
            objStoryDetailsViewModel.GetSubCategoryLatestPagingHandle -= objCategoryViewModel_GetSubCategoryLatestPagingHandle;
            objStoryDetailsViewModel.GetSubCategoryLatestPagingHandle += objCategoryViewModel_GetSubCategoryLatestPagingHandle;
            objCategoryPageViewModel.GetphotovideobycatlocHandle -= objCategoryPageViewModel_GetphotovideobycatlocHandle;
            objCategoryPageViewModel.GetphotovideobycatlocHandle += objCategoryPageViewModel_GetphotovideobycatlocHandle;
            objHomePageViewModel.GetMostReadStoriesHandle -= objHomePageViewModel_GetVideoPhotoGalleryHandle;
            objHomePageViewModel.GetMostReadStoriesHandle += objHomePageViewModel_GetVideoPhotoGalleryHandle;
            if (_OnAppearing)
            {
                try
                {
                    // The spinner is added to stkLoader on this first appearance only; later pages
                    // reuse the same indicator.
                    this.stkLoader.Children.Add(new ActivityIndicator
                    {
                        Color = Color.FromHex("#132437"),
                        IsRunning = true
                    });
                    GetData(_slug);

                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Stops connectivity handling, marks later appearances as returns so OnAppearing does not
        /// reload, clears the binding context and asks the runtime for a collection.
        /// </summary>
        protected override void OnDisappearing()
        {
            try
            {
                CrossConnectivity.Current.ConnectivityChanged -= Current_ConnectivityChanged;
                // Set before base.OnDisappearing so a return to this page skips GetData even if
                // later steps throw.
                _OnAppearing = false;
                BindingContext = null;
                base.OnDisappearing();
                GC.Collect();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Starts two independent requests, popular videos and the story, whose results arrive
        /// through the view-model events; the parameter shadows the _slug field, so swiping passes
        /// a new slug without changing the field.
        /// </summary>
        private void GetData(string _slug)
        {
            try
            {
                string _json = string.Empty, _location = string.Empty;
                // Resets the popular chain so the next popular response is taken as videos, which
                // then triggers the photos request.
                _photoVideoKey = "videos";
                // Cached popular JSON is read when the refresh time is positive or the device is
                // offline; otherwise an empty string is passed.
                objHomePageViewModel.GetMostReadStoriesData(_photoVideoKey, "", popularFolder, _photoVideoKey, ServerAPIConfig.RefreshDBTime > 0 || !CrossConnectivity.Current.IsConnected ? DependencyService.Get<ISessionService>().GetOfflineJsonData(popularFolder, _photoVideoKey) : "", true);

                // Same rule as the popular request: cached story JSON is sent only when offline or
                // when RefreshDBTime is positive.
                if (!CrossConnectivity.Current.IsConnected || ServerAPIConfig.RefreshDBTime > 0)
                {//offline

                    _json = DependencyService.Get<ISessionService>().GetOfflineJsonData(folderName, _slug);

                }


                objStoryDetailsViewModel.GetStoryDetailsData(_slug, folderName, _slug, _json);

                // Offline: restores the standard message, shows the bar and hides the placeholder
                // spinner.
                if (!CrossConnectivity.Current.IsConnected)
                {
                    ((ExtendedLabel)((StackLayout)stkNoInternet.Children[0]).Children[0]).Text = ServerAPIConfig.Message_no_internet;
                    stkNoInternet.IsVisible = true;
                    prgHomeSlider.IsVisible = false;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Requests the current offset of the latest list; the parameter only forms the cache key,
        /// e.g. "sports" gives "latestNews_sports", while the request itself uses _slugPagging,
        /// which both callers pass.
        /// </summary>
        private void GetLatestNewsData(string slugging)
        {   //Latest News
            try
            {
                string _latestKey = "latestNews_" + slugging;
                var _latestJson = string.Empty;
                
                // Without a permalink type from the story response no request is made, and only
                // the offline check below runs.
                if(!string.IsNullOrWhiteSpace(permalink_type))
                { 
                    // Cached latest JSON is read only when offline or when RefreshDBTime is
                    // positive.
                    if (ServerAPIConfig.RefreshDBTime > 0 || !CrossConnectivity.Current.IsConnected)
                    {
                        _latestJson = DependencyService.Get<ISessionService>().GetOfflineJsonData(folderName, _latestKey);

                    }
                    // ToLower makes the match case-insensitive, so "Location" also takes the
                    // category view-model path.
                    if (permalink_type.ToLower() == "location")
                    {

                        objCategoryPageViewModel.GetphotovideobycatlocData(_slugPagging, "", "location", "", _id, _start, _limit, folderName, _latestKey, _latestJson);
                    }
                    else
                    {
                        objStoryDetailsViewModel.GetLatestStoriesforDetailsData(_slugPagging, _start, _limit, _id, folderName, _latestKey, _latestJson);
                    }
                } 

                if (!CrossConnectivity.Current.IsConnected)
                {
                    ((ExtendedLabel)((StackLayout)stkNoInternet.Children[0]).Children[0]).Text = ServerAPIConfig.Message_no_internet;
                    stkNoInternet.IsVisible = true;
                    prgHomeSlider.IsVisible = false;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Handles both popular responses: a non-empty videos response fills stkPopularVideo, flips
        /// the key to "photos" and requests photos; a non-empty photos response fills
        /// stkPopularPhoto.
        /// </summary>
        private void objHomePageViewModel_GetVideoPhotoGalleryHandle(object sender, EventArgs e)
        {
            StackLayout stkPopular = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(10, 0, 0, 0),
            };
            try
            {
                // A response of another type throws here and is swallowed by the catch, leaving
                // both sections unchanged.
                MostReadStoriesModel _model = (MostReadStoriesModel)e;
                // Null or empty data leaves _photoVideoKey at "videos", so the photos request is
                // never made for that load.
                if (_model != null && _model.data != null && _model.data.Count > 0)
                {
                    if (_photoVideoKey == "videos")
                    {
                        // Cleared first because a reload (swipe or reconnect) sends a new videos
                        // response to the same shared section.
                        if (stkPopularVideo.Children.Count > 0)
                        {
                            stkPopularVideo.Children.Clear();
                        }
                        stkPopularVideo.Children.Add(objCardsLibrary.Video_Horizontal("POPULAR VIDEOS", null, EodListItem_Click, null, null, _model.data,""));
                        // Must change before the request below, because its response comes back to
                        // this same handler and is told apart only by this key.
                        _photoVideoKey = "photos";

                        string _json = string.Empty;
                        if (ServerAPIConfig.RefreshDBTime > 0 || !CrossConnectivity.Current.IsConnected)
                        {
                            _json = DependencyService.Get<ISessionService>().GetOfflineJsonData(popularFolder, _photoVideoKey);

                        }
                        objHomePageViewModel.GetMostReadStoriesData(_photoVideoKey, "", popularFolder, _photoVideoKey, _json,true);
                    }

                    else
                    {
                        if (stkPopularPhoto.Children.Count > 0)
                        {
                            stkPopularPhoto.Children.Clear();
                        }
                        stkPopularPhoto.Children.Add(objCardsLibrary.PhotoGallery_Horizontal("POPULAR PHOTOS", null, null, EodListItem_Click, null, null, _model.data,""));

                    }

                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Story response handler: shows error text when needed, stores the story's fields and
        /// rebuilds the carousel through CardBinding, or re-arms swiping when no usable story came
        /// back.
        /// </summary>
        void objStoryDetailsViewModel_GetNetworkFeedHandle(object sender, EventArgs e)
        {
            // The "as" cast yields null for any other event type, which only re-subscribes page
            // changes below.
            StoryDetalsModel storyDetalsModel = e as StoryDetalsModel;

            // Bind Data To Object For Offline Data
            objNewsDetailsOfflineModel = new NewsDetailsOfflineModel();
            if (storyDetalsModel != null)
            {
                // Connected but without data means the request failed, so the generic error
                // message is shown rather than the offline one.
                if (CrossConnectivity.Current.IsConnected && storyDetalsModel.data == null)
                {
                    ((ExtendedLabel)((StackLayout)stkNoInternet.Children[0]).Children[0]).Text = CommonFunctions.ErrorMessage;
                    stkNoInternet.IsVisible = true;

                }
                else if (storyDetalsModel.status == "error")
                {
                    ((ExtendedLabel)((StackLayout)stkNoInternet.Children[0]).Children[0]).Text = storyDetalsModel.msg;
                    stkNoInternet.IsVisible = true;

                }


                // A story counts as loaded only when it has an id; anything else keeps the current
                // pages.
                if (storyDetalsModel.data != null && storyDetalsModel.data.id != null)
                {
                    _id = storyDetalsModel.data.id;
                    _img = storyDetalsModel.data.image;
                    _lbl = storyDetalsModel.data.title;
                    _objMOdel = storyDetalsModel.data;
                    permalink_type = storyDetalsModel.permalink_type;
                   // primary_category may be null; the catch then leaves _slugPagging at its
                   // earlier value.
                   try
                    {
                        _slugPagging = storyDetalsModel.data.primary_category.url;
                    }
                    catch
                    {
                    }
                    
                    // Stored in CommonFunctions so ad code elsewhere can read the current story's
                    // ad settings.
                    CommonFunctions.adModels = storyDetalsModel.adModels;
                     CardBinding(storyDetalsModel);
                } else {
                    // The page-change handler unsubscribes itself before calling GetData;
                    // re-subscribing here keeps swiping working when the swiped-to story fails to
                    // load.
                    this.CurrentPageChanged -= StoryDetails_CurrentPageChanged;
                    this.CurrentPageChanged += StoryDetails_CurrentPageChanged;
                    if(CrossConnectivity.Current.IsConnected) { 

                    ((ExtendedLabel)((StackLayout)stkNoInternet.Children[0]).Children[0]).Text = CommonFunctions.ErrorMessage;
                    stkNoInternet.IsVisible = true;
                    
                        prgHomeSlider.IsVisible = false;
                    }
                } 
            }
            else
            {
                // Reached when the response was not a StoryDetalsModel, so swiping is re-enabled
                // for the existing pages.
                this.CurrentPageChanged += StoryDetails_CurrentPageChanged;
            }
            try
            {
                // Resolves the interstitial service when the two shared counters are equal.
                if (CommonFunctions.interstitialCount == CommonFunctions.interstitialAPICount)
                {
                    var adInterstitial = DependencyService.Get<IAdInterstitial>();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Runs on each swipe: resets paging, records the swiped-to story, logs the direction and
        /// reloads the carousel around that story through GetData.
        /// </summary>
        void StoryDetails_CurrentPageChanged(object sender, EventArgs e)
        {
            // The rebuilt page's latest list must start again from the first page.
            _start = 1;
            if (lstNewsDetailsModel != null && lstNewsDetailsModel.Count >= 1 && CurrentPage != null)
            {
                // CardBinding sets each page's BindingContext to its story, which is read back
                // here.
                var PageChange = CurrentPage.BindingContext as NewsDetailsModel;

                if (PageChange.slug != null)
                {
                    CommonFunctions.sStorySlug = PageChange.slug;
                    try
                    {
                        DependencyService.Get<IGTManager>().Track_App_Page(_GAsource + PageChange.slug + "_photoSlider");
                    }
                    catch { }
                    // Index 0 is the previous story and index 2 the next one only when a previous
                    // story exists; with no previous story the next one sits at index 1 and no
                    // swipe event is logged.
                    int i = lstNewsDetailsModel.IndexOf(PageChange);

                    if (i == 0)
                    {
                        try
                        {
                            DependencyService.Get<IGTManager>().Track_App_Event("Photo_Slider", "Swipe_left");
                        }
                        catch { }
                    }

                    else if (i == 2)
                    {
                        try
                        {
                            DependencyService.Get<IGTManager>().Track_App_Event("Photo_Slider", "Swipe_right");
                        }
                        catch { }
                    }

                    // Unsubscribed before reloading so that clearing and re-selecting pages in
                    // CardBinding does not fire this handler again; CardBinding subscribes it once
                    // more at the end.
                    this.CurrentPageChanged -= StoryDetails_CurrentPageChanged;
                    this.GetData(PageChange.slug);
                }
            }
        }

        /// <summary>
        /// Builds a new vertical photo gallery from a category response and assigns it to
        /// stkLatest; the title "LATEST" is used only when the old stkLatest had no children.
        /// </summary>
        void objStoryDetailsViewModel_GetCategoryPageModelHandle(object sender, EventArgs e)
        {
            CategoryPageModel categoryPageModel = (CategoryPageModel)e;
            if (categoryPageModel.data != null)
            {
                var _LatestNewsTitle = string.Empty;
                if (stkLatest.Children.Count == 0)
                {
                    _LatestNewsTitle = "LATEST";
                }
                stkLatest = objCardsLibrary.PhotoGallery_Vertical(_LatestNewsTitle, EodListItem_Click, EodListItem_Click, categoryPageModel.data);
            }
        }
        /// <summary>
        /// Latest-list page for non-location stories: the first page replaces the list's contents,
        /// later pages are appended, and the loader spinner is removed.
        /// </summary>
        void objCategoryViewModel_GetSubCategoryLatestPagingHandle(object sender, EventArgs e)
        {
            try
            {
                CategoryPageModel _objModel = (CategoryPageModel)e;
                if (stkLatestPaging == null)
                {
                    stkLatestPaging = new StackLayout
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand
                    };
                }
                var _latestNewsTitle = "LATEST NEWS";
                // _start above 1 means a scroll page, which is appended without a title; e.g.
                // _start 9 after one scroll adds an untitled block.
                if (_start > 1)
                {
                    _latestNewsTitle = "";
                }
                else
                {
                    // The first page rebuilds the list so that the popular sections stay on top of
                    // the latest items.
                    stkLatestPaging.Children.Clear();
                    stkLatestPaging.Children.Add(stkPopularVideo);
                    stkLatestPaging.Children.Add(stkPopularPhoto);
                }
                if (_objModel != null)
                {
                    if (_objModel.data != null && _objModel.data.Count > 0)
                    {
                        haveData = 1;
                        // A page that arrives while connected hides the no-internet bar; offline
                        // pages reset haveData to 0.
                        if (CrossConnectivity.Current.IsConnected)
                        {
                            stkNoInternet.IsVisible = false;
                        }
                        if (!CrossConnectivity.Current.IsConnected)
                        {
                            haveData = 0;
                        }
                        _isData = _objModel.data.Count;
                        stkLatestPaging.Children.Add(objCardsLibrary.Latest_Vertical(_latestNewsTitle, EodListItem_Click, EodListItem_Click, _objModel.data));
                        // Re-arms scroll paging; an empty page does not, so scrolling stops
                        // requesting after the list runs out.
                        isloading = true;

                    }
                    // Removed whenever a response arrives, so the spinner does not stay after an
                    // empty page.
                    stkLatestPaging.Children.Remove(stkLoader);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Same flow as the other latest handler for location stories, whose response carries its
        /// items in newsDetailsModel.
        /// </summary>
        void objCategoryPageViewModel_GetphotovideobycatlocHandle(object sender, EventArgs e)
        {
            try
            {
                PhotoVideobyCatLocModel _objModel = (PhotoVideobyCatLocModel)e;
                // A null model leaves the loader spinner in place and isloading as
                // scrPage_Scrolled left it.
                if (_objModel != null)
                {
                    if (stkLatestPaging == null)
                    {
                        stkLatestPaging = new StackLayout
                        {
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            HorizontalOptions = LayoutOptions.FillAndExpand
                        };
                    }
                    var _latestNewsTitle = "LATEST NEWS";
                    if (_start > 1)
                    {
                        _latestNewsTitle = "";
                    }
                    else
                    {
                        stkLatestPaging.Children.Clear();
                        stkLatestPaging.Children.Add(stkPopularVideo);
                        stkLatestPaging.Children.Add(stkPopularPhoto);
                    }
                    if (_objModel.newsDetailsModel != null && _objModel.newsDetailsModel.Count > 0)
                    {
                        if (CrossConnectivity.Current.IsConnected)
                        {
                            stkNoInternet.IsVisible = false;
                        }
                        _isData = _objModel.newsDetailsModel.Count;
                        stkLatestPaging.Children.Add(objCardsLibrary.Latest_Vertical(_latestNewsTitle, EodListItem_Click, EodListItem_Click, _objModel.newsDetailsModel));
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
        /// On reconnect, reloads the constructor's story when nothing is shown yet, or otherwise
        /// re-requests the latest list at the current offset; on loss, shows the no-internet bar.
        /// </summary>
        void Current_ConnectivityChanged(object sender, Plugin.Connectivity.Abstractions.ConnectivityChangedEventArgs e)
        {
            try
            {
                if (e.IsConnected)
                {
                    stkNoInternet.IsVisible = false;
                    // An empty stkContents means CardBinding has not yet shown a story, so the
                    // whole page is loaded again from the first latest page.
                    if (stkContents.Children.Count <= 0)
                    {
                        _start = 1;
                        prgHomeSlider.IsVisible = true;
                        // Uses the _slug field, which still holds the constructor's slug because
                        // swipes pass their slug as a parameter.
                        this.GetData(_slug);
                    }else if (!string.IsNullOrWhiteSpace(_slugPagging))
                    {
                        this.GetLatestNewsData(_slugPagging);

                    }
                }
                else
                {
                    stkNoInternet.IsVisible = true;
                }
            }
            catch
            {
            }
        }

        void btn_DismissNoInternet(object sender, EventArgs e)
        {
            stkNoInternet.IsVisible = false;
        }

        /// <summary>
        /// Rebuilds all carousel pages from the response: full content for the current story, a
        /// spinner page for each neighbour, and fresh header and bars on every page.
        /// </summary>
        void CardBinding(StoryDetalsModel storyDetalsModel)
        {
            try
            {
                // Emptied so the shared container holds only the scroll view built below.
                stkContents.Children.Clear();
                lstNewsDetailsModel.Clear();

                if (storyDetalsModel.previous_story != null)
                {

                    // Order previous, current, next fixes each page's carousel index, which the
                    // page-change handler uses to log swipe direction.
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

                // Removes the placeholder and any pages from an earlier load; page-change events
                // caused by this are not handled because the handler was unsubscribed before
                // GetData.
                this.Children.Clear();
                StackLayout curHeader = null, curBottomBar = null, curNoInternet = null;
                for (int i = 0; i < lstNewsDetailsModel.Count; i++)
                {
                    try
                    {
                        // Each page's grid stacks its content, header and bottom bar in the same
                        // cell, so the bars overlay the content.
                        Grid story_detail = new Grid
                       {
                           Padding = new Thickness(0, 0, 0, 0),
                           VerticalOptions = LayoutOptions.FillAndExpand,
                           HorizontalOptions = LayoutOptions.FillAndExpand,
                       };
                        RelativeLayout prgStoryLoader = new RelativeLayout()
                        {
                            VerticalOptions = LayoutOptions.CenterAndExpand,
                            HorizontalOptions = LayoutOptions.CenterAndExpand
                        };


                        // Requires storyDetalsModel.data to be non-null; the caller checks this
                        // before calling. Pages are matched by slug here and by reference further
                        // down.
                        if (lstNewsDetailsModel[i].slug == storyDetalsModel.data.slug)
                        {
                            try
                            {
                                scrPage = new ScrollView
                                {
                                    Padding = new Thickness(0, 0, 0, 0),
                                    VerticalOptions = LayoutOptions.FillAndExpand,
                                    HorizontalOptions = LayoutOptions.FillAndExpand
                                };
                                scrPage.Scrolled += scrPage_Scrolled;

                                // Its first child is a 60-high blank that matches the header
                                // height, so the content starts below the overlaid header.
                                StackLayout stkPage = new StackLayout
                                {
                                    Padding = new Thickness(0, 0, 0, 0),
                                    VerticalOptions = LayoutOptions.FillAndExpand,
                                    HorizontalOptions = LayoutOptions.FillAndExpand,
                                    Spacing = 0,
                                };

                                //EDITOR Lisitng banner
                                stkPage.Children.Add(new StackLayout()
                                {
                                    HeightRequest = 60,
                                });
                                try
                                {
                                    var stkBanner = new StackLayout
                                    {
                                        VerticalOptions = LayoutOptions.Start,
                                    };
                                    var adBanner = new AdBanner();
                                    // Size is chosen by substring: "320x50" gives the standard
                                    // banner, "300x250" the medium rectangle, and any other value
                                    // leaves AdBanner's default size.
                                    if (CommonFunctions.HeadBanner_adSize.Contains("320x50"))
                                    {
                                        adBanner.Size = AdBanner.Sizes.Standardbanner;
                                    }
                                    else if (CommonFunctions.HeadBanner_adSize.Contains("300x250"))
                                    {
                                        adBanner.Size = AdBanner.Sizes.MediumRectangle;
                                    }
                                    // Android centres the banner with vertical padding, other
                                    // platforms align it left with a -10 offset; each platform
                                    // reads its own unit id.
                                    if (Device.OS == TargetPlatform.Android)
                                    {
                                        stkBanner.HorizontalOptions = LayoutOptions.CenterAndExpand;
                                        stkBanner.Padding = new Thickness(0, 5, 0, 5);
                                        adBanner.unitId = CalriNor.Common.CommonFunctions.Android_HeadBanner_ListingUnitId;
                                    }
                                    else
                                    {
                                        stkBanner.HorizontalOptions = LayoutOptions.StartAndExpand;
                                        stkBanner.Padding = new Thickness(-10, 0, 0, 0);
                                        adBanner.unitId = CalriNor.Common.CommonFunctions.IOS_HeadBanner_ListingUnitId;
                                    }
                                    stkBanner.Children.Add(adBanner);
                                    adBanner.ParentControl = stkBanner;
                                    // The banner container is added hidden; ParentControl gives
                                    // the banner a reference to it.
                                    stkBanner.IsVisible = false;
                                    stkPage.Children.Add(stkBanner);
                                }
                                catch
                                {
                                }

                                // photoList and stkTopImageSections are fields shared by
                                // every build, so they are emptied before the current story fills
                                // them.
                                if (photoList != null)
                                {
                                    photoList.Clear();
                                }
                                if (stkTopImageSections.Children != null && stkTopImageSections.Children.Count > 0)
                                {
                                    stkTopImageSections.Children.Clear();
                                }
                                if (lstNewsDetailsModel[i] != null && lstNewsDetailsModel[i].photo_gallery != null && lstNewsDetailsModel[i].photo_gallery.Count > 0)
                                {
                                    foreach (PhotoDetailsModel item in lstNewsDetailsModel[i].photo_gallery)
                                    {
                                        // One slide per gallery item, taking the item's url as
                                        // source and its caption as description; every slide
                                        // carries the story's gallery count and dates.
                                        photoList.Add(
                                            new PhotoDetailsModel
                                            {
                                                title = item.title,
                                                source = item.url,
                                                altText = item.title,
                                                TotalCount = lstNewsDetailsModel[i].photo_gallery_count,
                                                description = item.caption,
                                                ShareCount = "200",
                                                CommentCount = "30",
                                                Likecount = "244k",
                                                published_date = lstNewsDetailsModel[i].published_date,
                                                modified_date = lstNewsDetailsModel[i].modified_date
                                            }
                                        );
                                    }
                                }
                                else if (lstNewsDetailsModel[i] != null)
                                {
                                    // A story without gallery photos still gets one slide with an
                                    // empty source and TotalCount "1", so the slider has an entry
                                    // to show.
                                    photoList.Add(
                                            new PhotoDetailsModel
                                            {
                                                title = lstNewsDetailsModel[i].title,
                                                source = "",
                                                altText = lstNewsDetailsModel[i].alternate_title,
                                                TotalCount = "1",
                                                published_date = lstNewsDetailsModel[i].published_date,
                                                ShareCount = "",
                                                CommentCount = "",
                                                Likecount = "",
                                                modified_date = lstNewsDetailsModel[i].modified_date
                                            }
                                        );
                                }
                                // GetDetails also starts the latest-list request for this story.
                                stkPage.Children.Add(GetDetails(storyDetalsModel, photoList));
                                scrPage.Content = stkPage;
                                stkContents.Children.Add(scrPage);
                                story_detail.Children.Add(stkContents);

                            }
                            catch (Exception ex)
                            {
                            }
                        }
                        else {
                            // Neighbour pages show only a spinner; their content is built after a
                            // swipe, when GetData reloads with that story as current.
                            var activityposition = new ActivityIndicator
                            {
                                IsRunning = true,
                                Color = Color.Black,
                                MinimumWidthRequest = 40,
                                VerticalOptions = LayoutOptions.CenterAndExpand,
                                HorizontalOptions = LayoutOptions.CenterAndExpand
                            };
                            // prgStoryLoader has not been laid out, so its Width here is the
                            // unmeasured value of -1.
                            activityposition.MinimumWidthRequest = prgStoryLoader.Width;
                            prgStoryLoader.Children.Add(activityposition, Constraint.Constant(0), Constraint.Constant(0));
                            story_detail.Children.Add(prgStoryLoader);
                        }
                       
                         

                        // Header, bottom bar and no-internet bar are created again for every page
                        // and stored in the same fields. After the loop, those fields are set back
                        // to the bars of the current story's page, and the scroll animation and
                        // connectivity messages act on those.
                        stkHeader = new StackLayout
                        {
                            VerticalOptions = LayoutOptions.Start,
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            HeightRequest = 60,
                            BackgroundColor = Color.FromHex("#132437"),
                        };
                        // The location name is preferred over the category name; the title is
                        // built from the current story even for neighbour pages.
                        string _sectionTitle = "";
                        if (storyDetalsModel.data.primary_location != null && storyDetalsModel.data.primary_location.name != null)
                        {
                            _sectionTitle = storyDetalsModel.data.primary_location.name;
                        }
                        else if (storyDetalsModel.data.primary_category != null && storyDetalsModel.data.primary_category.name != null)
                        {
                            _sectionTitle = storyDetalsModel.data.primary_category.name;
                        }
                        // With data present the header also gets the share button, which shares
                        // _objMOdel.
                        if (storyDetalsModel.data != null)
                        {
                            stkHeader.Children.Add(objCardsLibrary.Header(_sectionTitle + "StoryDetails", pageName, true, LeftMenu_Click, null, Share_Click, null, false));

                        }
                        else
                        {
                            stkHeader.Children.Add(objCardsLibrary.Header(_sectionTitle + "StoryDetails", pageName, true, LeftMenu_Click, null, null, null, false));
                        }
                        story_detail.Children.Add(stkHeader);


                        stkBottomBar = new StackLayout
                        {
                            VerticalOptions = LayoutOptions.End,
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            HeightRequest = 50,
                            BackgroundColor = Color.FromHex("#132437"),
                            Orientation = StackOrientation.Vertical
                        };

                        stkNoInternet = new StackLayout
                        {
                            VerticalOptions = LayoutOptions.End,
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            BackgroundColor = Color.FromHex("000000"),
                            Orientation = StackOrientation.Horizontal,
                            IsVisible = false
                        };
                        // Same structure as in the constructor, so the casts that change the
                        // message keep finding the label.
                        StackLayout stkinternetconnection = new StackLayout
                        {
                            HorizontalOptions = LayoutOptions.StartAndExpand,
                            Padding = new Thickness(10, 0, 0, 0),
                            VerticalOptions = LayoutOptions.CenterAndExpand,
                            Orientation = StackOrientation.Horizontal,
                        };
                        stkinternetconnection.Children.Add(new ExtendedLabel
                        {
                            HorizontalTextAlignment = TextAlignment.Center,
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            HorizontalOptions = LayoutOptions.StartAndExpand,
                            Text = ServerAPIConfig.Message_no_internet,
                            FontFamily = "Montserrat-Regular",
                            FontSize = 12,
                            TextColor = Color.FromHex("FFFFFF")
                        });
                        ExtendedButton btn = new ExtendedButton()
                        {
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            HorizontalOptions = LayoutOptions.End,
                            Text = "Dismiss",
                            BackgroundColor = Color.Transparent,
                            TextColor = Color.FromHex("FFFFFF"),
                            FontFamily = "Montserrat-Regular",
                        };
                        btn.Clicked += btn_DismissNoInternet;
                        stkNoInternet.Children.Add(stkinternetconnection);
                        stkNoInternet.Children.Add(btn);


                        stkBottomBar.Children.Add(stkNoInternet);
                        stkBottomBar.Children.Add(objCardsLibrary.FooterMenu1(StkHome_Click, StkTrending_Click, AddPost_Click, UserProfile_Click, Notification_Click));
                        story_detail.Children.Add(stkBottomBar);
                        // Compared by reference, so only the entry that is storyDetalsModel.data
                        // itself marks its page's bars as current.
                        if (lstNewsDetailsModel[i] == storyDetalsModel.data)
                        {
                            curHeader = stkHeader; curBottomBar = stkBottomBar; curNoInternet = stkNoInternet;
                        }




                        // The BindingContext is the story model that
                        // StoryDetails_CurrentPageChanged reads back after a swipe.
                        this.Children.Add(new ContentPage() { Content = story_detail, BindingContext = lstNewsDetailsModel[i] });
                    }
                    catch (Exception ex)
                    {
                    }
                }
                // Stays null when the current page failed to build, in which case the fields keep
                // the last page's bars.
                if (curHeader != null)
                {
                    stkHeader = curHeader; stkBottomBar = curBottomBar; stkNoInternet = curNoInternet;
                }
                // Children and lstNewsDetailsModel share indices only while every page built; the
                // inner catch skips adding a page whose build threw.
                if (this.Children.Count > 1 && storyDetalsModel.data != null)
                {
                    this.SelectedItem = this.Children[lstNewsDetailsModel.IndexOf(storyDetalsModel.data)];
                }

                // Re-subscribes the swipe handler after the page selection above, so setting
                // SelectedItem does not trigger a reload.
                this.CurrentPageChanged += StoryDetails_CurrentPageChanged;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Builds the current story's body: title and date above the photo slider in the shared
        /// stkTopImageSections, an ad, related stories and topics, and the shared latest list; it
        /// then requests the latest list and returns the assembled stack even after a failure.
        /// </summary>
        StackLayout GetDetails(StoryDetalsModel storyDetalsModel, List<PhotoDetailsModel> photoDetail)
        {
            StackLayout stkInnerImage = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(10, 15, 10, 15),
                BackgroundColor = Color.FromHex("eeeeee"),
                Spacing = 15
            };
            StackLayout stkOuter = new StackLayout();
            try
            {

                //Image Caption
                StackLayout stkcompleteDetails = new StackLayout
                {
                    BackgroundColor = Color.FromHex("#172e45"),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(10, 15, 10, 15)
                };

                // The title always comes from the current story, storyDetalsModel.data, not from
                // the photo entries.
                var lblTopTitle = new ExtendedLabel
                {
                    BackgroundColor = Color.Transparent,
                    FontAttributes = FontAttributes.Bold,
                    HorizontalOptions = LayoutOptions.Fill,
                    TextColor = Color.FromHex("#fff"),
                    FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(ExtendedLabel)),
                    FontFamily = "Lohit-Devanagari",
                    Text = storyDetalsModel.data.title,
                    LineHeight = 4
                };
                stkcompleteDetails.Children.Add(lblTopTitle);
                string detailDate = string.Empty;
                if (photoDetail != null)
                {
                    // modified_date is preferred over published_date; empty or whitespace-only
                    // values are skipped.
                    if (!string.IsNullOrEmpty(storyDetalsModel.data.modified_date) && storyDetalsModel.data.modified_date.Trim() != "")
                    {
                        detailDate = storyDetalsModel.data.modified_date;
                    }
                    else if (!string.IsNullOrEmpty(storyDetalsModel.data.published_date) && storyDetalsModel.data.published_date.Trim() != "")
                    {
                        detailDate = storyDetalsModel.data.published_date;
                    }
                }

                if (!string.IsNullOrEmpty(detailDate))
                {
                    // Convert.ToDateTime parses with the current culture; an unparsable date
                    // throws, and the outer catch then skips everything after it, including the
                    // latest request.
                    DateTime dt = Convert.ToDateTime(detailDate);
                    // The custom format shows the abbreviated weekday, day, full month name, year,
                    // the 24-hour hour with minutes and then the AM/PM designator.
                    string date = string.Format("{0:ddd, d MMMM yyyy, HH:mm tt}", dt);

                    var lblbottom = new ExtendedLabel
                    {
                        Text = date,
                        HorizontalOptions = LayoutOptions.Fill,
                        VerticalOptions = LayoutOptions.End,
                        BackgroundColor = Color.Transparent,
                        TextColor = Color.FromHex("#fff"),
                        Opacity = 0.7,
                        FontSize = Device.OnPlatform<int>(12, 14, 14),
                        FontFamily = "Lohit-Devanagari",
                    };

                    stkcompleteDetails.Children.Add(lblbottom);

                }
                // stkTopImageSections was emptied in CardBinding just before this call, so only
                // this story's block and slider end up in it.
                stkTopImageSections.Children.Add(stkcompleteDetails);
                stkTopImageSections.Children.Add(objCardsLibrary.PhotoSlider_Multiple(photoDetail));

                stkOuter.Children.Add(CommonFunctions.AdReturn("belowpagination"));


                //related story
                if (storyDetalsModel.related_stories != null && storyDetalsModel.related_stories.Count > 0)
                {
                    stkInnerImage.Children.Add(objCardsLibrary.VerticalCard("RELATED STORY", null, null, EodListItem_Click, storyDetalsModel.related_stories, "", "", "", ""));
                }

                //Related Topic
                if (storyDetalsModel.topics != null && storyDetalsModel.topics.Count > 0)
                {
                    stkInnerImage.Children.Add(objCardsLibrary.VerticalCard("RELATED TOPICS", null, null, TopicsItem_Click, storyDetalsModel.topics, "", "", "", ""));
                }

                //Latest
                stkInnerImage.Children.Add(stkLatestPaging);
                // A missing primary_category leaves _slugPagging as it was.
                _slugPagging = _objMOdel.primary_category?.url ?? _slugPagging;
                // Requested after the list is placed so its handler fills a container that is
                // already on screen.
                GetLatestNewsData(_slugPagging);

            }
            catch (Exception ex)
            {
            }



            StackLayout stkSelectedComponent = new StackLayout();
            stkSelectedComponent.Children.Add(stkTopImageSections);
            stkSelectedComponent.Children.Add(stkOuter);
            stkSelectedComponent.Children.Add(stkInnerImage);
            stkSelectedComponent.Children.Add(new StackLayout
            {
                HeightRequest = 40
            });
            stkSelectedComponent.Spacing = 0;
            return stkSelectedComponent;
        }

        void webView_Navigated(object sender, WebNavigatedEventArgs e)
        {
            // The comparison result is discarded, so navigation completion changes nothing here.
            e.Result.Equals(WebNavigationResult.Success);
        }
        public void Image_Click(object sender, EventArgs args)
        {

        }
        /// <summary>
        /// Opens a list item: reads the sender's BindingContext as HomeModel or, failing that,
        /// NewsDetailsModel, logs it and pushes the page chosen by content_type_id.
        /// </summary>
        public void EodListItem_Click(object sender, EventArgs e)
        {
            try
            {
                string content_type_id = "";
                string Slug = "";
                string EodId = "";
                // The dynamic access throws for a sender without BindingContext; the outer catch
                // then drops the click.
                var objEODList = ((dynamic)sender).BindingContext as HomeModel;


                if (objEODList != null)
                {
                    content_type_id = objEODList.content_type_id;
                    Slug = objEODList.Slug;
                    EodId = objEODList.ID;
                }
                else
                {
                    //viewmore
                    var objEODList_viewmore = ((dynamic)sender).BindingContext as NewsDetailsModel;
                    if (objEODList_viewmore != null)
                    {
                        content_type_id = objEODList_viewmore.content_type_id;
                        Slug = objEODList_viewmore.slug;
                        EodId = objEODList_viewmore.id;
                    }
                }

                try
                {
                    DependencyService.Get<IGTManager>().Track_App_Event("Story_list", "Story Detail");
                }
                catch { }

                // "41" and any unmatched or empty id open StoryDetails, "42" PhotoDetails, "43" a
                // new PhotoSlider and "44" VideoDetails; e.g. source "home_", slug "abc", id "42"
                // tracks "home_abc_Photo" and passes "home__" to the new page.
                if (content_type_id == "41")
                {
                    try
                    {
                        DependencyService.Get<IGTManager>().Track_App_Page(_GAsource + Slug + "_Story");
                    }
                    catch { }

                    Navigation.PushAsync(new StoryDetails(Slug, _GAsource + "_"));
                }

                else if (content_type_id == "42")
                {

                    try
                    {
                        DependencyService.Get<IGTManager>().Track_App_Page(_GAsource + Slug + "_Photo");
                    }
                    catch { }
                    Navigation.PushAsync(new PhotoDetails(Slug,  _GAsource + "_"));

                }

                else if (content_type_id == "43")
                {
                    try
                    {
                        DependencyService.Get<IGTManager>().Track_App_Page(_GAsource + Slug + "_PhotoSlider");
                    }
                    catch { }
                    Navigation.PushAsync(new PhotoSlider(Slug, _GAsource + "_"));

                }

                else if (content_type_id == "44")
                {
                    try
                    {
                        DependencyService.Get<IGTManager>().Track_App_Page(_GAsource + Slug + "_Video");
                    }
                    catch { }
                    Navigation.PushAsync(new VideoDetails("", "Video", Slug,  _GAsource + "_"));
                }
                else
                {
                    try
                    {
                        DependencyService.Get<IGTManager>().Track_App_Page(_GAsource + Slug + "_Story");
                    }
                    catch { }

                    Navigation.PushAsync(new StoryDetails(Slug, _GAsource + "_"));
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Back button: logs the event, empties the shared layouts and pops this page without
        /// waiting for the pop to finish.
        /// </summary>
        void LeftMenu_Click(object sender, EventArgs e)
        {
            try
            {
                DependencyService.Get<IGTManager>().Track_App_Event("Photo_slider", "back");
            }
            catch
            {
            }
            try
            {
                clearAllData();
                // ConfigureAwait only changes how a continuation would resume; the returned task
                // is not awaited, so the handler returns straight away.
                Navigation.PopAsync().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
            }
        }


        /// <summary>
        /// Opens the selected slide full screen as a modal; an empty photoList makes the indexer
        /// throw, which the catch swallows while isFooterClick stays set.
        /// </summary>
        void PhotoDetailItem_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;
                try
                {
                    var details = photoList[index];
                    Navigation.PushModalAsync(new PhotoDetailsFull(details));
                }
                catch { }
            }
        }
        void Add_Click(object sender, EventArgs e)
        {

        }


        async void StkComment_Click(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// Shares the current story through the session service using its short, Twitter and
        /// Facebook URLs and its title; nothing happens before a story has loaded.
        /// </summary>
        public void Share_Click(object sender, EventArgs args)
        {
            try
            {
                DependencyService.Get<IGTManager>().Track_App_Event("Photo_slider", "Share Photo");
            }
            catch
            {
            }

            try
            {
                if (_objMOdel != null)
                {
                    DependencyService.Get<ISessionService>().ShareThisApp(_objMOdel.shorten_url, _objMOdel.share_twitter_url, _objMOdel.share_facebook_url, _objMOdel.title, "Bridelin");
                }
            }
            catch { }
        }
        /// <summary>
        /// Saves the current story, with one offline photo entry per gallery photo, to the bookmark
        /// store and colours the sender label by the result.
        /// </summary>
        public async void BtnBookMarkImage_Click(object sender, EventArgs args)
        {
            try
            {
                if (_objMOdel != null)
                {

                    //Instantiate Offline class
                    FontAwesomeLabel label = sender as FontAwesomeLabel;
                    // Stays 0 when the label already shows the saved colour, so the limit check
                    // below passes for a story that is already bookmarked.
                    var icount = 0;
                    NewsDetailsOfflineModel objNewsDetailsOfflineModel = new NewsDetailsOfflineModel();
                    objNewsDetailsOfflineModel.content_type_id = _objMOdel.content_type_id;
                    objNewsDetailsOfflineModel.slug = _objMOdel.slug;
                    objNewsDetailsOfflineModel.title = _objMOdel.title;
                    objNewsDetailsOfflineModel.image = _objMOdel.image;
                    objNewsDetailsOfflineModel.id = _objMOdel.id;
                    objNewsDetailsOfflineModel.photo_gallery_count = _objMOdel.photo_gallery_count;
                    objNewsDetailsOfflineModel.share_facebook_url = _objMOdel.share_facebook_url;
                    objNewsDetailsOfflineModel.share_twitter_url = _objMOdel.share_twitter_url;
                    objNewsDetailsOfflineModel.shorten_url = _objMOdel.shorten_url;
                    objNewsDetailsOfflineModel.PhotoDetailsOfflineModel = new List<PhotoDetailsOfflineModel>();
                    // A story without photo_gallery throws here; the outer catch then leaves the
                    // bookmark unsaved and the label unchanged.
                    foreach (PhotoDetailsModel items in _objMOdel.photo_gallery)
                    {
                        PhotoDetailsOfflineModel _objPhotoDetails = new PhotoDetailsOfflineModel();
                        _objPhotoDetails.title = _objMOdel.title;
                        _objPhotoDetails.source = items.url;
                        _objPhotoDetails.altText = _objMOdel.alternate_title;
                        _objPhotoDetails.TotalCount = _objMOdel.photo_gallery_count;
                        _objPhotoDetails.description = items.caption;
                        _objPhotoDetails.published_date = _objMOdel.published_date;
                        _objPhotoDetails.modified_date = _objMOdel.modified_date;
                        objNewsDetailsOfflineModel.PhotoDetailsOfflineModel.Add(_objPhotoDetails);


                    }
                    // The label colour "03a1d2" stands for "saved"; only an unsaved-looking label
                    // triggers a count of the stored bookmarks.
                    if (label.TextColor != Color.FromHex("03a1d2"))
                    {
                        icount = DependencyService.Get<ISessionService>().BookmarkCount("BookMarkFolder", "BookMark");
                    }

                    // Below the configured maximum the save is attempted; success turns the label
                    // to the saved colour, failure to white.
                    if (icount < ServerAPIConfig.BookmarkMaxCount)
                    {

                        if (DependencyService.Get<ISessionService>().SaveBookmarkData("BookMarkFolder", "BookMark", objNewsDetailsOfflineModel))
                        {
                            label.Text = Controls.Icon.detail_bookmark;
                            label.TextColor = Color.FromHex("03a1d2");
                        }
                        else
                        {
                            label.Text = Controls.Icon.detail_bookmark;
                            label.TextColor = Color.White;
                        }


                        try
                        {
                            DependencyService.Get<IGTManager>().Track_App_Event("Photo_slider", "Save Photo");
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        // At or above the limit, the alert appears only for a label showing the
                        // unsaved white colour.
                        if (label.TextColor == Color.White)
                        {
                            await DisplayAlert("", "Save limit exceeded. Kindly remove some stories from favorites.", "Ok", "Cancel");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }


        /// <summary>
        /// Footer home: guarded by isFooterClick, logs, removes the page below this one and pushes
        /// HomePage; e.g. stack [Home, List, PhotoSlider] becomes [Home, PhotoSlider, HomePage].
        /// </summary>
        void StkHome_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;
                try
                {
                    DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "Home");
                }
                catch
                {
                }
                try
                {
                    // Removing the second-from-top page means going back from the pushed page
                    // returns here and then skips the removed page.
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
        /// Same guard and stack trimming as StkHome_Click, but the push is awaited so a failing
        /// push reaches the catch.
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
                catch
                {
                }
                try
                {
                    if (Navigation.NavigationStack != null && Navigation.NavigationStack.Count >= 2)
                    {
                        Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
                    }
                    await Navigation.PushAsync(new Videos("footer_"));
                }
                catch (Exception ex)
                {
                }
            }
        }
        /// <summary>
        /// Same guard and stack trimming, then opens CategoryPage with fixed title, id and slug
        /// arguments.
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
                catch
                {
                }
                try
                {
                    if (Navigation.NavigationStack != null && Navigation.NavigationStack.Count >= 2)
                    {
                        Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
                    }
                    Navigation.PushAsync(new CategoryPage("राज्य", false, "119", "state-news", "footer_"));

                }
                catch (Exception ex)
                {
                }
            }
        }
        /// <summary>
        /// Same guard and stack trimming, then opens WebViewPage with an empty argument.
        /// </summary>
        void Notification_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;
                try
                {
                    DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "E-Paper");
                }
                catch
                {
                }
                try
                {
                    if (Navigation.NavigationStack != null && Navigation.NavigationStack.Count >= 2)
                    {
                        Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
                    }
                    Navigation.PushAsync(new WebViewPage(""));
                }


                catch (Exception ex)
                {
                }
            }
        }

        /// <summary>
        /// Same guard and stack trimming, then opens LiveTV.
        /// </summary>
        void UserProfile_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;
                try
                {
                    DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "Live TV");
                }
                catch
                {
                }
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
        /// Opens a topic: the sender must be a StackLayout bound to a NewsDetailsModel whose photo
        /// is a UriImageSource; any other photo source makes the cast throw and the click is
        /// dropped.
        /// </summary>
        public void TopicsItem_Click(object sender, EventArgs e)
        {
            try
            {
                var _objModel = (((StackLayout)sender).BindingContext as NewsDetailsModel);

                // Copies the topic fields into a TrendingModel, converting the photo's Uri to a
                // string.
                TrendingModel _objModelt = new TrendingModel
                {


                    id = _objModel.id,
                    name = _objModel.name,
                    name_lng = _objModel.name_lng,
                    slug = _objModel.slug,
                    url = _objModel.url,
                    photo = ((Xamarin.Forms.UriImageSource)_objModel.photo).Uri.ToString(),

                };
                Navigation.PushAsync(new TopicDetails(_objModelt, true, ""));

            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Reads a "more" header: the first label's text is the title, the second label's text the
        /// category type, and its ClassId ("category", "subcategory" or "location", any case) picks
        /// the page to open with the tap parameter.
        /// </summary>
        void More_Click(object sender, EventArgs e)
        {
            StackLayout textSender = sender as StackLayout;


            var _titleText = string.Empty;
            var _categoryType = string.Empty;
            var _clickedText = string.Empty;

            try
            {
                _titleText = ((Label)textSender.Children[0]).Text;
                var labeldrt = (Label)textSender.Children[1];
                _categoryType = labeldrt.Text;
                try
                {
                    // The tap parameter is the id or slug passed on; a missing parameter leaves it
                    // empty and navigation still goes ahead.
                    _clickedText = ((TappedEventArgs)e).Parameter.ToString();
                }
                catch
                {
                }

                if (labeldrt.ClassId.ToLower() == "category".ToLower())
                {
                    // The category branch loads that category's cached JSON into
                    // CommonFunctions.catJson before pushing CategoryPage.
                    CommonFunctions.catJson = DependencyService.Get<ISessionService>().GetOfflineJsonData("CategoryFolder", _clickedText);
                    Navigation.PushAsync(new CategoryPage(_titleText, true, _clickedText, _categoryType, pageName + "_"));
                }
                else if (labeldrt.ClassId.ToLower() == "subcategory".ToLower())
                {
                    Navigation.PushAsync(new CategoryListing(_clickedText, _titleText, true, _categoryType, pageName + "_"));
                }
                else if (labeldrt.ClassId.ToLower() == "location".ToLower())
                {
                    Navigation.PushAsync(new LocationPage(_titleText, true, _clickedText, "", "", "", "", "yes", pageName, _categoryType, pageName + "_"));
                }
            }
            catch
            {

            }
            // Logged even if navigation failed, in which case the title may still be empty.
            try
            {
                //Event Get-Listing(List_Latest/List_Most Read Name)  
                DependencyService.Get<IGTManager>().Track_App_Event("Story_list", "list_" + _titleText);
            }
            catch
            {
            }

        }

        /// <summary>
        /// Moves the header and bottom bar by scroll direction and, near the end of the content,
        /// requests the next latest page once per loaded page.
        /// </summary>
        private async void scrPage_Scrolled(object sender, ScrolledEventArgs e)
        {
            try
            {
                CurrentScrollPosition = e.ScrollY;
                // How close to the bottom counts as near the end: e.g. content height 5000 and
                // ScrollY 3900 give 3900+1200 = 5100 > 5000, so the next page is requested;
                // tablets use 950.
                int extraHeight = 1200;
                if (Device.Idiom == TargetIdiom.Tablet)
                {
                    extraHeight = 950;
                }
                // At or above the top both bars slide back to their resting place.
                if (e.ScrollY < 0 || e.ScrollY == 0)
                {
                    await stkHeader.TranslateTo(0, 0, 70, null); await stkBottomBar.TranslateTo(0, 0, 70, null);
                }
                else if (CurrentScrollPosition > PrvScrollPosition)   // down side
                {
                    // Moving the 60-high header up 50 leaves 10 units of it visible, while the
                    // 50-high bottom bar moves fully off screen.
                    await stkHeader.TranslateTo(0, -50, 70, null); await stkBottomBar.TranslateTo(0, 50, 70, null);
                }
                else if (((ScrollView)sender).ContentSize.Height < e.ScrollY + extraHeight)
                {
                    await stkHeader.TranslateTo(0, -50, 70, null); await stkBottomBar.TranslateTo(0, 50, 70, null);
                    // isloading is cleared before requesting so later scroll events do not send
                    // the same page again until a response re-arms it.
                    if (!IsBusy && CrossConnectivity.Current.IsConnected && isloading)
                    {
                        isloading = false;
                        // Advances the offset before the request, so with _limit 8 the second page
                        // starts at 9.
                        _start += _limit;
                        stkLatestPaging.Padding = new Thickness(0, 0, 0, 0);
                        // The spinner sits at the end of the list until a page handler removes it.
                        stkLatestPaging.Children.Add(stkLoader);
                        string _latestKey = "latestNews_" + _slugPagging;
                        if (permalink_type.ToLower() == "location")
                        {
                            // An empty JSON string is passed, so scroll pages are not read from
                            // the offline cache.
                            objCategoryPageViewModel.GetphotovideobycatlocData(_slugPagging, "", "location", "", _id, _start, _limit, folderName, _latestKey, "");
                        }
                        else
                        {
                            objStoryDetailsViewModel.GetLatestStoriesforDetailsData(_slugPagging, _start, _limit, _id, folderName, _latestKey, "");
                        }
                    }
                }
                else if ((int)(PrvScrollPosition) > CurrentScrollPosition)  // up side
                {
                    await stkHeader.TranslateTo(0, 0, 70, null); await stkBottomBar.TranslateTo(0, 0, 70, null);
                }
                // Updated only after the awaited animations finish, and stored 100 ahead of the
                // real position to filter small moves.
                PrvScrollPosition = CurrentScrollPosition + 100;
            }

            catch
            {
            }
        }

        //Clear all data
        private void clearAllData()
        {
            // Empties the shared layouts before the page is popped; these are in one try, so a
            // failure stops the remaining clears.
            try
            {
                stkContents.Children.Clear();
                stkLatest.Children.Clear();
                stkLatestPaging.Children.Clear();
                stkPopularVideo.Children.Clear();
                stkPopularPhoto.Children.Clear();
                // After CardBinding these fields point at the current page's bars, so only that
                // page's bars are emptied.
                stkBottomBar.Children.Clear();
                stkHeader.Children.Clear();
                stkNoInternet.Children.Clear();
                stkTopImageSections.Children.Clear();
            }
            catch
            {
            }
        }

    }
}
