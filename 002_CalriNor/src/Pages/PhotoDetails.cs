/*
 * Shows one photo story inside a carousel, with the previous and next stories as swipe neighbours,
 * and fills the page from view-model events rather than from return values. The constructor builds
 * a placeholder child with a loader, header and footer; the first OnAppearing binds the handlers
 * and calls GetData, which asks for popular videos and for the story details, passing cached JSON
 * when offline or when ServerAPIConfig.RefreshDBTime is above zero. The details handler stores the
 * story's id, permalink type and category URL, then CardBinding replaces the carousel children and
 * GetDetails builds the body and starts the latest-stories request. Scrolling near the bottom
 * requests further pages of that list into the shared stkLatestPaging, and swiping to a neighbour
 * calls GetData again with that neighbour's slug. Fields such as _start, isloading, photoList,
 * current and _slugPagging carry state between these handlers, so their resets and the order of
 * subscribe and unsubscribe calls matter.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using CalriNor.Common;
using Plugin.Connectivity;
using CalriNor.ViewModel;
using CalriNor.Model;
using FFImageLoading.Forms;
using Xamarin.Forms.Xaml;
using CalriNor.Interface;
using CalriNor.Controls;
using Icon = CalriNor.Controls.Icon;

namespace CalriNor.Pages
{
    /// <summary>
    /// Each child of this carousel is a ContentPage. CardBinding clears them and adds one per entry
    /// in lstNewsDetailsModel, so the placeholder child made in the constructor lasts only until
    /// the first usable details reply.
    /// </summary>
    public class PhotoDetails : CarouselPage
    {
        #region Variables
        /// <summary>
        /// True until the first OnDisappearing. While it is true, OnAppearing loads the story;
        /// afterwards, coming back from a pushed page keeps the built content and only hides the
        /// loader.
        /// </summary>
        bool _OnAppearing = true;

        /// <summary>
        /// Builds the cards and bars used here (header, footer, photo slider, vertical and
        /// horizontal lists); click handlers from this class are passed into its methods.
        /// </summary>
        CardsLibrary objCardsLibrary = new CalriNor.Common.CardsLibrary();
        /// <summary>
        /// Slug given to the constructor. The first load and the reconnect path with nothing
        /// rendered call GetData with it; swiping passes the neighbour's slug to GetData directly
        /// and leaves this field unchanged.
        /// </summary>
        string _slug;
        /// <summary>
        /// Title and image of the loaded story, copied from the details reply together with _id and
        /// _objMOdel.
        /// </summary>
        string _stitle;
        string _img;

        /// <summary>
        /// Index into photoList of the photo shown in the top image section.
        /// PrevItemClick and NextItemClick change it, and GetDetails resets it to the first photo.
        /// </summary>
        int current = 0;
        /// <summary>
        /// Scroll positions compared in scrPage_Scrolled. After each event the previous position is
        /// stored as the new position plus 100, so the bars hide only when one event moves more
        /// than 100 units below the last one: from 500 to 650 hides them (650 &gt; 600), while from
        /// 500 to 550 shows them again (600 &gt; 550) unless the end is near.
        /// </summary>
        double PrvScrollPosition, CurrentScrollPosition;
        /// <summary>
        /// Delivers story details and the latest list for stories whose permalink type is not
        /// location; its events are bound in OnAppearing.
        /// </summary>
        StoryDetailsViewModel objStoryDetailsViewModel = new StoryDetailsViewModel();
        /// <summary>
        /// Delivers the latest list when the story's permalink type is location.
        /// </summary>
        CategoryPageViewModel objCategoryPageViewModel = new CategoryPageViewModel();
        /// <summary>
        /// The loaded story. Share_Click and BtnBookMarkImage_Click read it and do nothing while it
        /// is null, and GetDetails takes its category URL for paging.
        /// </summary>
        public NewsDetailsModel _objMOdel;

        DateTime lastSavedDateTime = DateTime.Now.ToLocalTime().AddDays(-1);

        /// <summary>
        /// Passed to the header builder and used as the analytics prefix for pages pushed from
        /// More_Click.
        /// </summary>
        string pageName = "PhotoDetails";
        string storyDetailType = "photoDetail";
        /// <summary>
        /// Cache folder for the story JSON keyed by slug and for latest lists keyed by
        /// "latestNews_" plus the category URL.
        /// </summary>
        string folderName = "PhotoDetailsFolder";
        /// <summary>
        /// Cache folder for the popular lists, keyed by "videos" and "photos".
        /// </summary>
        string popularFolder = "PopularFolder";

        //#: Common Code:#
        StackLayout stkContents = new StackLayout
        {
            Padding = new Thickness(0, 0, 0, 0),
            VerticalOptions = LayoutOptions.FillAndExpand,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            BackgroundColor = Color.FromHex("eeeeee"),
            Spacing = 0
        };
        /// <summary>
        /// Holds the gallery built by objStoryDetailsViewModel_GetCategoryPageModelHandle; whether
        /// it is empty decides if that gallery gets the LATEST title.
        /// </summary>
        StackLayout stkLatest = new StackLayout
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Padding = new Thickness(10, 0, 0, 0)
        };

        /// <summary>
        /// Stories of the carousel in the order previous, current, next, each added only when
        /// present. A child's index in the carousel equals its entry's index here, which
        /// CardBinding and StoryDetails_CurrentPageChanged rely on.
        /// </summary>
        ObservableCollection<NewsDetailsModel> lstNewsDetailsModel = new ObservableCollection<NewsDetailsModel>();

        /// <summary>
        /// One list container shared by every rebuilt body. A first page (_start of 1) clears it
        /// and puts the popular video and photo sections on top; later pages are appended below;
        /// stkLoader sits at its end while a scroll request is pending.
        /// </summary>
        StackLayout stkLatestPaging = new StackLayout
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Padding = new Thickness(0, 0, 0, 10),
            Spacing = 15
        };

        //#: Page Loader :#
        RelativeLayout prgHomeSlider = new RelativeLayout
        {
            VerticalOptions = LayoutOptions.CenterAndExpand,
            HorizontalOptions = LayoutOptions.CenterAndExpand
        };

        //: Paging
        StackLayout stkLoader = new StackLayout
        {
            Padding = new Thickness(0, 10, 0, 10),
            VerticalOptions = LayoutOptions.Fill,
            HorizontalOptions = LayoutOptions.Center
        };
        /// <summary>
        /// Id of the loaded story, sent with each latest-list request.
        /// </summary>
        string _id = "";
        /// <summary>
        /// One-based offset of the latest-list page. With _limit at 8 the scroll handler asks for
        /// offsets 1, 9, 17 and so on; swipes and a reconnect with nothing rendered set it back to
        /// 1, which makes the next reply clear the list.
        /// </summary>
        int _start = 1;
        int _limit = 8;
        /// <summary>
        /// Item count of the last non-empty page received.
        /// </summary>
        int _isData;
        /// <summary>
        /// Gate for scroll paging. The scroll handler clears it before each request and the list
        /// handlers set it again only for a page with items, so an empty page stops further scroll
        /// requests.
        /// </summary>
        bool isloading = true;

        /// <summary>
        /// Scroll view of the current story, recreated by CardBinding; its Scrolled event drives
        /// the bars and paging.
        /// </summary>
        ScrollView scrPage;
        /// <summary>
        /// These three are replaced for each child in CardBinding's loop, so afterwards they refer
        /// to the bars of the last child built, and the scroll animation and no-internet messages
        /// act on those instances.
        /// </summary>
        StackLayout stkBottomBar;
        StackLayout stkNoInternet;
        StackLayout stkHeader;
        private string filter_stories = "";
        bool isPagingEnable = true;
        /// <summary>
        /// Photos of the current story, refilled by CardBinding; PrevItemClick and NextItemClick
        /// index into it.
        /// </summary>
        List<PhotoDetailsModel> photoList = new List<PhotoDetailsModel>();
        /// <summary>
        /// Shows one photo card at a time; the slider handlers clear it and add the card for the
        /// new index.
        /// </summary>
        StackLayout stkTopImageSections = new StackLayout
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.Start,
            Padding = new Thickness(10, 10, 10, 10),
            BackgroundColor = Color.FromHex("ffffff"),
            Spacing = 0
        };

        /// <summary>
        /// Set from the details reply. While empty, GetLatestData requests nothing; "location", in
        /// any letter case, routes paging to objCategoryPageViewModel.
        /// </summary>
        string permalink_type = string.Empty;
        HomePageViewModel objHomePageViewModel = new HomePageViewModel();

        /// <summary>
        /// Tells the popular-list handler which list a reply belongs to. GetData sets it to
        /// "videos"; the handler switches it to "photos" before asking for photos, so photos are
        /// requested only after a non-empty videos reply.
        /// </summary>
        string _photoVideoKey = "videos";
        /// <summary>
        /// Popular videos section, placed at the top of stkLatestPaging when a first latest page
        /// arrives.
        /// </summary>
        StackLayout stkPopularVideo = new StackLayout
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
            HorizontalOptions = LayoutOptions.FillAndExpand
        };


        /// <summary>
        /// Popular photos section, placed under the videos section in the same way.
        /// </summary>
        StackLayout stkPopularPhoto = new StackLayout
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
            HorizontalOptions = LayoutOptions.FillAndExpand
        };
        //: Common Code End :#

        string _GAsource = string.Empty;

        #endregion
        #region Constructor
        /// <summary>
        /// GAsource becomes the analytics prefix for this page and is handed on, with "_" appended,
        /// to each page this one opens.
        /// </summary>
        public PhotoDetails(string slug,string GAsource = "")
        {
         
            this.BackgroundColor = Color.FromRgb(238, 238, 238);
            NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetBackButtonTitle(this, "");
            NavigationPage.SetHasBackButton(this, false);

            this._slug = slug;
            // Shared slug in CommonFunctions; StoryDetails_CurrentPageChanged updates it when the
            // user swipes to another story.
            CommonFunctions.sStorySlug = _slug;
            CommonFunctions.isTerminatedAds = false;

            // A single-cell grid, so the loader, header and footer overlap and each places itself
            // through its own VerticalOptions.
            var mainStack = new Grid
            {
                Padding = new Thickness(0, 0, 0, 0),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };

            ActivityIndicator indicator = new ActivityIndicator
            {
                IsVisible = true,
                IsRunning = true,
                Color = Color.FromHex("#132437"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            indicator.MinimumWidthRequest = prgHomeSlider.Width;

            prgHomeSlider.Children.Add(indicator, Constraint.Constant(0), Constraint.Constant(0));

            mainStack.Children.Add(prgHomeSlider);

            //#: HEADER :#
            stkHeader = new StackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 60,
                BackgroundColor = Color.FromHex("#132437"),
            };
            // Header with only the back handler; CardBinding later builds headers that also offer
            // sharing.
            stkHeader.Children.Add(objCardsLibrary.Header("StoryDetails", pageName, true, LeftMenu_Click));
            mainStack.Children.Add(stkHeader);

            //: FOOTER : #
            stkBottomBar = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 50,
                BackgroundColor = Color.FromHex("#132437"),
            };
            // GetData and the details handler find the message label as Children[0] of Children[0]
            // of this bar, so stkLeft must stay its first child and the label stkLeft's first
            // child.
            stkNoInternet = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("000000"),
                IsVisible = false
            };

            var stkLeft = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(10, 0, 0, 0)
            };
            stkLeft.Children.Add(new ExtendedLabel
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = CalriNor.Common.ServerAPIConfig.Message_no_internet,
                FontFamily = "Montserrat-Regular",
                FontSize = 12,
                TextColor = Color.FromHex("FFFFFF")
            });

            var btn_Dismiss = new ExtendedButton
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.End,
                Text = "Dismiss",
                BackgroundColor = Color.Transparent,
                TextColor = Color.FromHex("FFFFFF"),
                FontFamily = "Montserrat-Regular"
            };
            btn_Dismiss.Clicked += btn_DismissNoInternet;

            stkNoInternet.Children.Add(stkLeft);
            stkNoInternet.Children.Add(btn_Dismiss);

            stkBottomBar.Children.Add(stkNoInternet);
            // Footer taps go to the five handlers below, each guarded by isFooterClick.
            stkBottomBar.Children.Add(objCardsLibrary.FooterMenu1(StkHome_Click, StkTrending_Click, AddPost_Click, UserProfile_Click, Notification_Click));

            mainStack.Children.Add(stkBottomBar);

            _GAsource = GAsource;
            // This placeholder is the only carousel child until CardBinding clears the children.
            this.Children.Add(new ContentPage { Content = mainStack });
            // The head banner unit ids cleared here are the ones read when CardBinding builds the
            // banner.
            CommonFunctions.Android_HeadBanner_ListingUnitId = String.Empty;
            CommonFunctions.IOS_HeadBanner_ListingUnitId = String.Empty;
            CommonFunctions.Android_InterstitialUnitId = String.Empty;
            CommonFunctions.IOS_InterstitialUnitId = String.Empty;
        }
        #endregion


        #region Overwite functions OnAppearing,Disppearing
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Reopens the footer: each footer handler sets isFooterClick on its first tap and
            // ignores later taps until the page appears again, so a double tap cannot push two
            // pages.
            isFooterClick = false;
            ((MasterDetailPage)Xamarin.Forms.Application.Current.MainPage).IsGestureEnabled = true;
            // Connectivity is detached in OnDisappearing. The view-model handlers stay while the
            // page is hidden, so responses still arrive; each is removed before it is added, so no
            // callback runs once more on each return to the page.
            CrossConnectivity.Current.ConnectivityChanged += Current_ConnectivityChanged;

            objStoryDetailsViewModel.GetNetworkFeedHandle -= objStoryDetailsViewModel_GetNetworkFeedHandle;
            objStoryDetailsViewModel.GetNetworkFeedHandle += objStoryDetailsViewModel_GetNetworkFeedHandle;
            objStoryDetailsViewModel.GetSubCategoryLatestPagingHandle -= objCategoryViewModel_GetSubCategoryLatestPagingHandle;
            objStoryDetailsViewModel.GetSubCategoryLatestPagingHandle += objCategoryViewModel_GetSubCategoryLatestPagingHandle;
            objCategoryPageViewModel.GetphotovideobycatlocHandle -= objCategoryPageViewModel_GetphotovideobycatlocHandle;
            objCategoryPageViewModel.GetphotovideobycatlocHandle += objCategoryPageViewModel_GetphotovideobycatlocHandle;
            // The most-read event of the home view-model carries both popular lists, videos first
            // and then photos.
            objHomePageViewModel.GetMostReadStoriesHandle -= objHomePageViewModel_GetVideoPhotoGalleryHandle;
            objHomePageViewModel.GetMostReadStoriesHandle += objHomePageViewModel_GetVideoPhotoGalleryHandle;


            // Only the first appearance loads; the try below keeps a failing first request from
            // escaping OnAppearing.
            if (_OnAppearing)
            {
                try
                {
                    // The spinner is added to stkLoader once; the scroll handler later moves
                    // stkLoader into the list while a page loads.
                    stkLoader.Children.Add(new ActivityIndicator { Color = Color.FromHex("#132437"), IsRunning = true });
                    GetData(_slug);



                }
                catch
                {

                }
            }
            else
            {
                // Returning to the page keeps what is built and only hides the loader.
                prgHomeSlider.IsVisible = false;
            }




        }

        protected override void OnDisappearing()
        {
            try
            {
                CrossConnectivity.Current.ConnectivityChanged -= Current_ConnectivityChanged;
                // Marks the page as loaded so the next OnAppearing skips reloading.
                _OnAppearing = false;
                base.BindingContext = null;
                base.OnDisappearing();
                GC.Collect();
            }
            catch
            {

            }
        }
        #endregion

        #region Story Details Section
        //Get Network Data
        private void GetData(string _slug)
        {
            // Called on first appearance, on reconnect with nothing rendered and on each swipe;
            // results arrive later through the view-model events bound in OnAppearing.
            try
            {
                string ResponseofflineData = string.Empty;
                string LatestoflineData = string.Empty;
                // Resets the key so the popular handler treats the next reply as the videos list.
                _photoVideoKey = "videos";
                // The cached "videos" JSON is passed only when RefreshDBTime is above zero or the
                // device is offline; otherwise an empty string is passed.
                objHomePageViewModel.GetMostReadStoriesData(_photoVideoKey, "", popularFolder, _photoVideoKey, ServerAPIConfig.RefreshDBTime > 0 || !CrossConnectivity.Current.IsConnected ? DependencyService.Get<ISessionService>().GetOfflineJsonData(popularFolder, _photoVideoKey) : "", true);

                // Same rule for the story JSON, cached under the slug in folderName.
                if (!CrossConnectivity.Current.IsConnected || ServerAPIConfig.RefreshDBTime > 0)
                {
                    ResponseofflineData = DependencyService.Get<ISessionService>().GetOfflineJsonData(folderName, _slug);
                }

                // The reply comes back through objStoryDetailsViewModel_GetNetworkFeedHandle,
                // which builds the carousel.
                objStoryDetailsViewModel.GetStoryDetailsData(_slug, folderName, _slug, ResponseofflineData);
                // Offline, the bar shows the standard message and the loader is hidden, while the
                // handler may still render cached data.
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
        /// Category URL of the current story; GetLatestData, the scroll handler and the reconnect
        /// path request the latest list with it.
        /// </summary>
        string _slugPagging;
        /// <summary>
        /// The argument only forms the cache key; the request itself uses _slugPagging, which each
        /// shown call also passes as the argument.
        /// </summary>
        void GetLatestData(string slugging)
        {
            try
            {
                // For a category URL "x" the cache key is "latestNews_x".
                string newStoryType = "latestNews_" + slugging;
                string LatestoflineData = string.Empty;
                // Before a details reply has set permalink_type nothing is requested; only the
                // offline bar below can change.
                if (!string.IsNullOrWhiteSpace(permalink_type))
                {
                    if (ServerAPIConfig.RefreshDBTime > 0 || !CrossConnectivity.Current.IsConnected)
                    {
                        LatestoflineData = DependencyService.Get<ISessionService>().GetOfflineJsonData(folderName, newStoryType);

                    }
                    // Location stories get their list from the category view-model, others from
                    // the story view-model; both send _id, _start and _limit.
                    if (permalink_type.ToLower() == "location")
                    {
                        objCategoryPageViewModel.GetphotovideobycatlocData(_slugPagging, "", "location", "", _id, _start, _limit, folderName, newStoryType, LatestoflineData);
                    }
                    else
                    {
                        objStoryDetailsViewModel.GetLatestStoriesforDetailsData(_slugPagging, _start, _limit, _id, folderName, newStoryType, LatestoflineData);
                    }
                }
                if (!CrossConnectivity.Current.IsConnected)
                {
                    stkNoInternet.IsVisible = true;
                    prgHomeSlider.IsVisible = false;
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Opens the page matching a tapped item's content_type_id: 41 a story, 42 another
        /// PhotoDetails, 43 a photo slider, 44 a video, and anything else, an empty id included, a
        /// story. Each push is started without being awaited.
        /// </summary>
        public void EodListItem_Click(object sender, EventArgs e)
        {
            try
            {
                string content_type_id = string.Empty;
                string slug = string.Empty;

                string id = "";

                // Dynamic access, so a sender without a BindingContext throws at runtime and the
                // outer catch drops the tap.
                dynamic tappedItem = sender;

                // Only HomeModel and NewsDetailsModel contexts give values; any other leaves slug,
                // id and content_type_id empty, which falls through to a StoryDetails page with an
                // empty slug.
                if (tappedItem.BindingContext is HomeModel)
                {
                    content_type_id = (tappedItem.BindingContext as HomeModel).content_type_id;
                    slug = (tappedItem.BindingContext as HomeModel).Slug;
                    id = (tappedItem.BindingContext as HomeModel).ID;
                }
                else if (tappedItem.BindingContext is NewsDetailsModel)
                {
                    content_type_id = (tappedItem.BindingContext as NewsDetailsModel).content_type_id;
                    slug = (tappedItem.BindingContext as NewsDetailsModel).slug;
                    id = (tappedItem.BindingContext as NewsDetailsModel).id;
                }
                try
                {
                    // Each tracking call has its own try so a failing tracker does not stop the
                    // navigation after it.
                    DependencyService.Get<CalriNor.Common.IGTManager>().Track_App_Event("Story_list", "Story Detail");
                }
                catch { }
                if (content_type_id == "41")
                {
                    try
                    {
                        // The tracked page name joins source, slug and type with underscores: a
                        // source "home" and slug "abc" give "home_abc_Story".
                        DependencyService.Get<IGTManager>().Track_App_Page(_GAsource + "_" + slug + "_" + "Story");
                    }
                    catch
                    { }
                    Navigation.PushAsync(new StoryDetails(slug, _GAsource + "_"));
                }
                else if (content_type_id == "42")
                {
                    try
                    {
                        DependencyService.Get<IGTManager>().Track_App_Page(_GAsource + "_" + slug + "_" + "Photo");
                    }
                    catch
                    { }
                    Navigation.PushAsync(new PhotoDetails(slug, _GAsource + "_"));
                }
                else if (content_type_id == "43")
                {
                    try
                    {
                        DependencyService.Get<IGTManager>().Track_App_Page(_GAsource + "_" + slug + "_" + "PhotoSlider");
                    }
                    catch
                    { }
                    Navigation.PushAsync(new PhotoSlider(slug, _GAsource + "_"));
                }
                else if (content_type_id == "44")
                {
                    try
                    {
                        DependencyService.Get<IGTManager>().Track_App_Page(_GAsource + "_" + slug + "_" + "Video");
                    }
                    catch
                    { }
                    Navigation.PushAsync(new VideoDetails("", "Video", slug, _GAsource + "_"));
                }
                else
                {
                    try
                    {
                        DependencyService.Get<IGTManager>().Track_App_Page(_GAsource + "_" + slug + "_" + "Story");
                    }
                    catch
                    { }
                    Navigation.PushAsync(new StoryDetails(slug, _GAsource + "_"));
                }


            }
            catch
            {

            }
        }

        /// <summary>
        /// Handles the story-details reply. A usable reply has non-null data with an id: the
        /// handler stores the story's id, image, title, model, permalink type and category URL,
        /// shares the ad models and rebuilds the carousel. Other replies show a message in the
        /// bottom bar and hide the loader.
        /// </summary>
        void objStoryDetailsViewModel_GetNetworkFeedHandle(object sender, EventArgs e)
        {
            // A null or other-typed event argument only re-binds swipe handling below; no message
            // is shown.
            var storyDetalsModel = e as StoryDetalsModel;
            if (storyDetalsModel != null)
            {
                // Without usable data no rebuild happens, so the swipe handler, unbound before the
                // request, is bound again; removing it first keeps a single subscription from
                // these lines.
                if (storyDetalsModel.data == null || storyDetalsModel.data.id == null)
                {
                    base.CurrentPageChanged -= StoryDetails_CurrentPageChanged;
                    base.CurrentPageChanged += StoryDetails_CurrentPageChanged;
                }
                // Online with no data: shows CommonFunctions.ErrorMessage and returns before the
                // interstitial step.
                if (CrossConnectivity.Current.IsConnected && storyDetalsModel.data == null)
                {
                    ((ExtendedLabel)((StackLayout)stkNoInternet.Children[0]).Children[0]).Text = CommonFunctions.ErrorMessage;
                    stkNoInternet.IsVisible = true;
                    prgHomeSlider.IsVisible = false;
                    return;
                }
                // A server error shows the server's own msg but does not return, so data with an
                // id is still rendered.
                if (storyDetalsModel.status == "error")
                {
                    ((ExtendedLabel)((StackLayout)stkNoInternet.Children[0]).Children[0]).Text = storyDetalsModel.msg;
                    stkNoInternet.IsVisible = true;
                    prgHomeSlider.IsVisible = false;
                }
                if (storyDetalsModel.data != null && storyDetalsModel.data.id != null)
                {

                    this._id = storyDetalsModel.data.id;
                    _img = storyDetalsModel.data.image;
                    _stitle = storyDetalsModel.data.title;
                    this._objMOdel = storyDetalsModel.data;
                    this.permalink_type = storyDetalsModel.permalink_type;
                    try
                    {
                        // primary_category can be null. The category URL is optional here, and
                        // GetDetails keeps the last one when it is missing.
                        _slugPagging = storyDetalsModel.data.primary_category.url;
                    }
                    catch
                    {

                    }


                    CommonFunctions.adModels = storyDetalsModel.adModels;

                    CardBinding(storyDetalsModel);
                }
                else if (CrossConnectivity.Current.IsConnected)
                {
                    ((ExtendedLabel)((StackLayout)stkNoInternet.Children[0]).Children[0]).Text = CommonFunctions.ErrorMessage;
                    stkNoInternet.IsVisible = true;
                    prgHomeSlider.IsVisible = false;
                }
            }
            else
            {
                // Null reply: the swipe handler is bound so the user can swipe again.
                base.CurrentPageChanged += StoryDetails_CurrentPageChanged;

            }
            //AdMob interstitial ad
            try
            {
                // This step runs after each branch above except the early return.
                if (CommonFunctions.interstitialCount == CommonFunctions.interstitialAPICount)
                {
                    DependencyService.Get<IAdInterstitial>();
                }
            }
            catch { }
        }

        /// <summary>
        /// Builds a vertical photo gallery from a category reply into stkLatest; a reply without
        /// data changes nothing, and the LATEST title is used only while stkLatest has no children.
        /// </summary>
        void objStoryDetailsViewModel_GetCategoryPageModelHandle(object sender, EventArgs e)
        {
            CategoryPageModel categoryPageModel = e as CategoryPageModel;
            if (categoryPageModel.data != null)
            {
                var title = string.Empty;
                if (stkLatest.Children.Count == 0)
                {
                    title = "LATEST";
                }
                stkLatest = objCardsLibrary.PhotoGallery_Vertical(title, EodListItem_Click, EodListItem_Click, categoryPageModel.data);
            }
        }

        /// <summary>
        /// Receives a latest-list page for stories that are not location stories. With _start at 1
        /// it clears the container, re-adds the popular sections and adds a titled list; with
        /// _start at 9 and eight items it appends an untitled list of eight below the earlier ones
        /// and re-enables paging.
        /// </summary>
        void objCategoryViewModel_GetSubCategoryLatestPagingHandle(object sender, EventArgs e)
        {
            try
            {
                CategoryPageModel categoryPageModel = e as CategoryPageModel;
                if (categoryPageModel != null)
                {

                    // Rebuilds the container if it was ever set to null, so the steps below have a
                    // target.
                    if (stkLatestPaging == null)
                    { stkLatestPaging = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand }; }

                    var title = "LATEST NEWS";
                    if (_start > 1)
                    {
                        title = "";
                    }
                    else
                    {
                        stkLatestPaging.Children.Clear();
                        if (stkPopularVideo != null)
                            stkLatestPaging.Children.Add(stkPopularVideo);
                        if (stkPopularPhoto != null)
                            stkLatestPaging.Children.Add(stkPopularPhoto);

                    }
                    if (categoryPageModel.data != null && categoryPageModel.data.Count > 0)
                    {
                        if (CrossConnectivity.Current.IsConnected)
                        {
                            // The no-internet bar is hidden only while connected.
                            stkNoInternet.IsVisible = false;
                        }
                        _isData = categoryPageModel.data.Count;
                        stkLatestPaging.Children.Add(objCardsLibrary.Latest_Vertical(title, EodListItem_Click, EodListItem_Click, categoryPageModel.data));
                        // Re-enables paging only for a page with items; an empty page leaves
                        // isloading cleared, which stops further scroll requests.
                        isloading = true;
                    }
                    // Remove does nothing when stkLoader is not in the list, as after a request
                    // started from GetLatestData.
                    stkLatestPaging.Children.Remove(stkLoader);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Same steps as the handler above for location stories, reading the items from
        /// newsDetailsModel instead of data.
        /// </summary>
        void objCategoryPageViewModel_GetphotovideobycatlocHandle(object sender, EventArgs e)
        {
            try
            {
                PhotoVideobyCatLocModel categoryPageModel = e as PhotoVideobyCatLocModel;
                if (categoryPageModel != null)
                {

                    if (stkLatestPaging == null)
                    { stkLatestPaging = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand }; }

                    var title = "LATEST NEWS";
                    if (_start > 1)
                    {
                        title = "";
                    }
                    else
                    {
                        stkLatestPaging.Children.Clear();
                        if (stkPopularVideo != null)
                            stkLatestPaging.Children.Add(stkPopularVideo);
                        if (stkPopularPhoto != null)
                            stkLatestPaging.Children.Add(stkPopularPhoto);
                    }
                    if (categoryPageModel.newsDetailsModel != null && categoryPageModel.newsDetailsModel.Count > 0)
                    {
                        if (CrossConnectivity.Current.IsConnected)
                        {
                            stkNoInternet.IsVisible = false;
                        }
                        _isData = categoryPageModel.newsDetailsModel.Count;
                        stkLatestPaging.Children.Add(objCardsLibrary.Latest_Vertical(title, EodListItem_Click, EodListItem_Click, categoryPageModel.newsDetailsModel));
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
        /// Online again: when stkContents has no children nothing was rendered, so the whole story
        /// reloads from the first page; otherwise, once a category URL is known, only the latest
        /// list is requested again at the current _start. Offline: shows the bar and hides the
        /// loader.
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
                    else if (!string.IsNullOrWhiteSpace(_slugPagging))
                    {
                        GetLatestData(_slugPagging);
                    }


                }
                else
                {
                    stkNoInternet.IsVisible = true;
                    prgHomeSlider.IsVisible = false;
                }
            }
            catch
            {

            }
        }

        //To dismiss the No network bar
        void btn_DismissNoInternet(object sender, EventArgs e)
        {
            // Only hides the bar; the next offline event or error reply shows it again.
            stkNoInternet.IsVisible = false;
        }
       
        /// <summary>
        /// Rebuilds the whole carousel from a usable details reply. Only the child for the current
        /// story gets a body; the neighbours show a spinner and get content once the user swipes to
        /// them, through StoryDetails_CurrentPageChanged and GetData. Each child gets its own
        /// header and footer.
        /// </summary>
        private void CardBinding(StoryDetalsModel storyDetalsModel)
        {
            try
            {
                
                 // stkContents is shared across rebuilds and moved into the new current child;
                 // clearing it drops the old scroll view, and Current_ConnectivityChanged reads
                 // its child count to tell whether a story was rendered.
                 stkContents.Children.Clear();
                 lstNewsDetailsModel.Clear();


                // Without a previous story the list is [current, next] and the current story sits
                // at index 0.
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

                //add content to carrosal
                this.Children.Clear();
                for (var a = 0; a < lstNewsDetailsModel.Count; a++)
                {
                    //#: Stacklayout
                    #region styling
                    Grid parentGrid = new Grid
                    {
                        Padding = new Thickness(0, 0, 0, 0),
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                    };
                    RelativeLayout prgCarosal = new RelativeLayout
                    {
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        HorizontalOptions = LayoutOptions.CenterAndExpand
                    };

                    #endregion styling
                    // The current entry is found by comparing each entry's slug to data.slug.
                    if (lstNewsDetailsModel[a].slug == storyDetalsModel.data.slug)
                    {
                        scrPage = new ScrollView { Padding = new Thickness(0, 0, 0, 0), VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
                        // Drives header and footer hiding and the loading of further latest pages.
                        scrPage.Scrolled += scrPage_Scrolled;

                        var stkAllContentHolder = new StackLayout
                        {
                            Padding = new Thickness(0, 0, 0, 0),
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            Spacing = 0
                        };


                        // Spacer as tall as the 60-unit header, so the content starts below the
                        // header laid over it.
                        var dummyHeader = new StackLayout() {  HeightRequest = 60};
                        stkAllContentHolder.Children.Add(dummyHeader);

                        try
                        {
                            StackLayout stkBannerAd = new StackLayout()
                            {
                                VerticalOptions = LayoutOptions.Start
                            };

                            var adBanner = new AdBanner();
                            // The size comes from CommonFunctions.HeadBanner_adSize; a value
                            // containing neither "320x50" nor "300x250" leaves the banner's
                            // default size.
                            if (CommonFunctions.HeadBanner_adSize.Contains("320x50"))
                            {
                                adBanner.Size = AdBanner.Sizes.Standardbanner;
                            }
                            else if(CommonFunctions.HeadBanner_adSize.Contains("300x250"))
                            {
                                adBanner.Size = AdBanner.Sizes.MediumRectangle;
                            }
                            // Android centres the banner with padding and uses the Android unit
                            // id; other platforms align it to the start with negative padding and
                            // use the iOS unit id.
                            if (Device.OS == TargetPlatform.Android)
                            {
                                stkBannerAd.HorizontalOptions = LayoutOptions.CenterAndExpand;
                                stkBannerAd.Padding = new Thickness(0, 15, 0, 5);
                                adBanner.unitId = CommonFunctions.Android_HeadBanner_ListingUnitId;
                            }
                            else
                            {
                                stkBannerAd.HorizontalOptions = LayoutOptions.StartAndExpand;
                                stkBannerAd.Padding = new Thickness(-10, -10, 0, -10);
                                adBanner.unitId = CommonFunctions.IOS_HeadBanner_ListingUnitId;

                            }
                            stkBannerAd.Children.Add(adBanner);
                            adBanner.ParentControl = stkBannerAd;
                            // Added hidden; the banner holds its container through ParentControl.
                            stkBannerAd.IsVisible = false;

                            stkAllContentHolder.Children.Add(stkBannerAd);
                        }
                        catch
                        { }

                        // photoList and stkTopImageSections are page-level fields reused
                        // on every rebuild. Without clearing them, photos from the previously
                        // shown story would stay in the slider.
                        if (photoList != null)
                        {
                            photoList.Clear();
                        }
                        if (stkTopImageSections.Children != null && stkTopImageSections.Children.Count > 0)
                        {
                            this.stkTopImageSections.Children.Clear();
                        }
                        // One slider entry per gallery item, with the caption used as both alt
                        // text and description; share, comment and like counts are fixed strings
                        // here, not values from the reply.
                        if (lstNewsDetailsModel[a] != null && lstNewsDetailsModel[a].photo_gallery != null && lstNewsDetailsModel[a].photo_gallery.Count > 0)
                        {
                            foreach (var items in lstNewsDetailsModel[a].photo_gallery)
                            {
                                photoList.Add(new PhotoDetailsModel
                                {
                                    title = items.title,
                                    source = items.url,
                                    altText = items.caption,
                                    TotalCount = lstNewsDetailsModel[a].photo_gallery_count,
                                    description = items.caption,
                                    ShareCount = "200",
                                    CommentCount = "30",
                                    Likecount = "244k",
                                    published_date = lstNewsDetailsModel[a].published_date,
                                    modified_date = lstNewsDetailsModel[a].modified_date
                                });
                            }
                            
                        }
                        else if (lstNewsDetailsModel[a] != null)
                        {
                            photoList.Add(new PhotoDetailsModel
                            {
                                title = lstNewsDetailsModel[a].title,
                                source = "",
                                altText = lstNewsDetailsModel[a].alternate_title,
                                TotalCount = "1",
                                published_date = lstNewsDetailsModel[a].published_date,
                                ShareCount = "",
                                CommentCount = "",
                                Likecount = "",
                                modified_date = lstNewsDetailsModel[a].modified_date
                            });
                        }
                        // The body starts with the first photo, and building it also starts the
                        // latest-list request.
                        stkAllContentHolder.Children.Add(GetDetails(storyDetalsModel, photoList[0]));

                        scrPage.Content = stkAllContentHolder;
                        stkContents.Children.Add(scrPage);
                        parentGrid.Children.Add(stkContents);
                    }
                    else
                    {

                        // Neighbour stories show only this spinner until the user swipes to them.
                        ActivityIndicator prgLoaders = new ActivityIndicator
                        {
                            IsRunning = true,
                            Color = Color.Black,
                            VerticalOptions = LayoutOptions.CenterAndExpand,
                            HorizontalOptions = LayoutOptions.CenterAndExpand,
                            MinimumWidthRequest = 40
                        };
                        prgLoaders.MinimumWidthRequest = prgCarosal.Width;
                        prgCarosal.Children.Add(prgLoaders, Constraint.Constant(0), Constraint.Constant(0));

                        parentGrid.Children.Add(prgCarosal);

                    }

                    //#: HEADER :#
                    #region Styling for Header

                    //#: HEADER :#
                    stkHeader = new StackLayout
                    {
                        VerticalOptions = LayoutOptions.Start,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        HeightRequest = 60,
                        BackgroundColor = Color.FromHex("#132437"),

                    };
                    

                    // Header text prefers the location name and falls back to the category name,
                    // both taken from the current story for every child; it is prefixed to
                    // "StoryDetails" when passed to the header builder.
                    string tempText = "";
                    if (storyDetalsModel.data.primary_location != null && storyDetalsModel.data.primary_location.name != null)
                    {
                        tempText = storyDetalsModel.data.primary_location.name;
                    }
                    else if (storyDetalsModel.data.primary_category != null && storyDetalsModel.data.primary_category.name != null)
                    {
                        tempText = storyDetalsModel.data.primary_category.name;
                    }
                    if (storyDetalsModel.data != null)
                    {
                        // This header variant also wires Share_Click.
                        stkHeader.Children.Add(objCardsLibrary.Header(tempText + "StoryDetails", pageName, true, LeftMenu_Click, null, Share_Click, null,false));
                    }
                    else
                    {
                        stkHeader.Children.Add(objCardsLibrary.Header(tempText + "StoryDetails", pageName, true, LeftMenu_Click));
                    }
                    parentGrid.Children.Add(stkHeader);
                    #endregion Styling for Header

                    #region Footer
                    //: FOOTER : #
                    stkBottomBar = new StackLayout
                    {
                        Orientation = StackOrientation.Vertical,
                        VerticalOptions = LayoutOptions.End,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        HeightRequest = 50,
                        BackgroundColor = Color.FromHex("#132437"),
                    };
                    // A fresh bar with the same child order as the constructor's, so lookups of
                    // the message label by index still work.
                    stkNoInternet = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        VerticalOptions = LayoutOptions.End,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        BackgroundColor = Color.FromHex("000000"),
                        IsVisible = false
                    };

                    var stkLeft = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        HorizontalOptions = LayoutOptions.StartAndExpand,
                        Padding = new Thickness(10, 0, 0, 0)
                    };
                    stkLeft.Children.Add(new ExtendedLabel
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.StartAndExpand,
                        HorizontalTextAlignment = TextAlignment.Center,
                        Text = CalriNor.Common.ServerAPIConfig.Message_no_internet,
                        FontFamily = "Montserrat-Regular",
                        FontSize = 12,
                        TextColor = Color.FromHex("FFFFFF")
                    });

                    var btn_Dismiss = new ExtendedButton
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.End,
                        Text = "Dismiss",
                        BackgroundColor = Color.Transparent,
                        TextColor = Color.FromHex("FFFFFF"),
                        FontFamily = "Montserrat-Regular"
                    };
                    btn_Dismiss.Clicked += btn_DismissNoInternet;

                    stkNoInternet.Children.Add(stkLeft);
                    stkNoInternet.Children.Add(btn_Dismiss);

                    stkBottomBar.Children.Add(stkNoInternet);
                    stkBottomBar.Children.Add(objCardsLibrary.FooterMenu1(StkHome_Click, StkTrending_Click, AddPost_Click, UserProfile_Click, Notification_Click));

                    parentGrid.Children.Add(stkBottomBar);

                    // StoryDetails_CurrentPageChanged reads this BindingContext to learn which
                    // story the user swiped to.
                    this.Children.Add(new ContentPage { BindingContext = lstNewsDetailsModel[a], Content = parentGrid });
                    #endregion Footer

                }
                // Moves the carousel to the current story: with [previous, current, next] that is
                // child 1. With a single child no selection is set.
                if (this.Children.Count > 1 && storyDetalsModel.data != null)
                {
                    this.SelectedItem = this.Children[lstNewsDetailsModel.IndexOf(storyDetalsModel.data)];
                }
                // Bound only after the carousel is filled and positioned;
                // StoryDetails_CurrentPageChanged unbinds itself before reloading.
                base.CurrentPageChanged += StoryDetails_CurrentPageChanged;
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Runs when the user swipes. It resets paging, tracks the swipe, updates the shared slug,
        /// unbinds itself and loads the selected story through GetData, whose reply rebuilds the
        /// carousel around it.
        /// </summary>
        void StoryDetails_CurrentPageChanged(object sender, EventArgs e)
        {
            // A new story, so the next latest page requested is the first one, which clears the
            // shared list.
            _start = 1;
            if (lstNewsDetailsModel != null && lstNewsDetailsModel.Count >= 1 && CurrentPage != null)
            {
                NewsDetailsModel NewsNewsDetailsModel = CurrentPage.BindingContext as NewsDetailsModel;
                if (NewsNewsDetailsModel.slug != null)
                {
                    try
                    {
                        DependencyService.Get<IGTManager>().Track_App_Page(_GAsource + NewsNewsDetailsModel.slug + "_" + "photo");
                    }
                    catch
                    { }
                    CommonFunctions.sStorySlug = NewsNewsDetailsModel.slug;
                    
                    // Index 0 is tracked as a left swipe and index 2 as a right swipe. With no
                    // previous story the list is [current, next], so the next story sits at 1 and
                    // no swipe event is tracked.
                    var index = lstNewsDetailsModel.IndexOf(NewsNewsDetailsModel);
                    if (index == 0)
                    {

                        try
                        {
                            DependencyService.Get<IGTManager>().Track_App_Event("Photo_detail", "Swipe_left");
                        }
                        catch
                        { }
                        
                    }
                    else if (index == 2)
                    {
                        try
                        {
                            DependencyService.Get<IGTManager>().Track_App_Event("Photo_detail", "Swipe_right");
                        }
                        catch
                        { }
                    }
                    // Unbound so that clearing and refilling the children during the rebuild does
                    // not start another load; CardBinding or the details handler binds it again.
                    base.CurrentPageChanged -= StoryDetails_CurrentPageChanged;
                    GetData(NewsNewsDetailsModel.slug);
                }
            }
        }

        /// <summary>
        /// Builds the body of the current story: title and date, then the photo slider, a
        /// below-pagination ad slot, and a section with related stories, a banner, topics and the
        /// shared latest list. It ends by requesting the latest list. An exception inside the try
        /// leaves the later sections unfilled, but the layout is still returned.
        /// </summary>
        private StackLayout GetDetails(StoryDetalsModel storyDetalsModel, PhotoDetailsModel photoDetail)
        {
            // #: Holder :#
            var stkDescription = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(10, 15, 10, 15),
                BackgroundColor = Color.FromHex("eeeeee"),
                Spacing = 15
            };

            // #: Holder :#
            var stkDescriptionHolder = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(10, 15, 10, 0),
                BackgroundColor = Color.Transparent,
                Spacing = 5
            };

            var data = new StackLayout();
            try
            {
                #region details

                ExtendedLabel lblTitle = new ExtendedLabel
                {
                    BackgroundColor = Color.Transparent,
                    HorizontalOptions = LayoutOptions.Fill,
                    TextColor = Color.FromHex("#000"),
                    FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(ExtendedLabel)),
                    FontFamily = "Lohit-Devanagari",
                    FontAttributes = FontAttributes.Bold,
                    Text = storyDetalsModel.data.title,
                    LineHeight = 4
                };
                stkDescriptionHolder.Children.Add(lblTitle);

                string tempDate = string.Empty;
                // Modified date wins over published date; null or blank values are skipped, and
                // with neither no date label is shown.
                if((photoDetail != null) && (photoDetail.modified_date != null) && (photoDetail.modified_date.Trim()!=""))
                {
                    tempDate = photoDetail.modified_date;
                }
                else if ((photoDetail != null) && (photoDetail.published_date != null) && (photoDetail.published_date.Trim() != "") )
                {
                    tempDate = photoDetail.published_date;
                }

                if (!string.IsNullOrEmpty(tempDate))
                {
                    // Parsed with Convert.ToDateTime under the current culture; text it cannot
                    // parse throws, and the catch below skips every later section, the latest-list
                    // request included.
                    var strPublishedDate = Convert.ToDateTime(tempDate);
                    // Shows the abbreviated weekday, day, full month name and year, then 24-hour
                    // hours and minutes followed by the AM/PM designator.
                    var date = string.Format("{0:ddd, d MMMM yyyy, HH:mm tt}", strPublishedDate);
                    var lblPublishedDate = new ExtendedLabel
                    {
                        Text = date,
                        BackgroundColor = Color.Transparent,
                        HorizontalOptions = LayoutOptions.Fill,
                        TextColor = Color.FromHex("#000"),
                        Opacity = 0.7,
                        FontSize = Device.OnPlatform(12, 14, 14),
                        FontFamily = "Lohit-Devanagari",
                        VerticalOptions = LayoutOptions.End
                    };
                    stkDescriptionHolder.Children.Add(lblPublishedDate);
                }

                #endregion details

                // Ad slot placed between the slider and the related sections.
                data.Children.Add(CommonFunctions.AdReturn("belowpagination"));

                // The index is reset and the slider is drawn with the entry passed in (the first
                // photo). Prev/Next redraw it from photoList.
                current = 0;
                this.stkTopImageSections.Children.Add(objCardsLibrary.PhotoDetail_Multiple(photoDetail, current, PhotoDetailItem_Click, PrevItemClick, NextItemClick));

                // Related stories and topics appear only when the reply has at least one of each.
                if (storyDetalsModel.related_stories!=null && storyDetalsModel.related_stories.Count > 0)
                {
                    stkDescription.Children.Add(objCardsLibrary.VerticalCard("RELATED STORY", null, null, EodListItem_Click, storyDetalsModel.related_stories, "", "", "", ""));
                }
                // The medium-rectangle banner is added only while online, hidden and with an empty
                // unit id.
                if (CrossConnectivity.Current.IsConnected)
                {
                    StackLayout stkBannerAd = new StackLayout()
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                    };


                    var adBanner = new AdBanner();
                    adBanner.unitId = "";
                    adBanner.Size = AdBanner.Sizes.MediumRectangle;
                    
                    
                    stkBannerAd.Children.Add(adBanner);
                    adBanner.ParentControl = stkBannerAd;
                    stkBannerAd.IsVisible = false;

                    stkDescription.Children.Add(stkBannerAd);
                }

                if (storyDetalsModel.topics!=null && storyDetalsModel.topics.Count > 0)
                {
                    stkDescription.Children.Add(objCardsLibrary.VerticalCard("RELATED TOPICS", null, null, TopicsItem_Click, storyDetalsModel.topics, "", "", "", ""));
                }
                // The shared stkLatestPaging joins this body, so pages already loaded stay until a
                // first-page reply clears them.
                stkDescription.Children.Add(stkLatestPaging);

                // Keeps the previous category URL when the story has no primary category.
                _slugPagging = _objMOdel.primary_category?.url ?? _slugPagging;
                GetLatestData(_slugPagging);
            }
            catch
            {

            }
            // Order from top: title and date, slider, ad slot, related sections with the latest
            // list, then bottom space.
            var stkLayout = new StackLayout();
            stkLayout.Children.Add(stkDescriptionHolder);
            stkLayout.Children.Add(stkTopImageSections);
            stkLayout.Children.Add(data);
            stkLayout.Children.Add(stkDescription);
            stkLayout.Children.Add(new StackLayout { HeightRequest = 40 }); //Dummy Layout to have more space from the bottom
            stkLayout.Spacing = 0;

            return stkLayout;
        }

        


        #endregion Story Details Section

        #region TopImageSection
        // TopImageSection Items
        void webView_Navigated(object sender, Xamarin.Forms.WebNavigatedEventArgs e)
        {
            if (e.Result.Equals(WebNavigationResult.Success))
            {

            }
        }

        public void Image_Click(object sender, EventArgs args)
        {
        }
        #endregion

        #region Event handlers for footer and header
        //Tap events for menu and back button
        private void LeftMenu_Click(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    DependencyService.Get<IGTManager>().Track_App_Event("Photo_detail", "back");
                }
                catch
                { }
                // The pop is started and not awaited; only exceptions thrown synchronously reach
                // the catch.
                this.Navigation.PopAsync().ConfigureAwait(false);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Steps back through photoList and redraws the card. With three photos, current moves from
        /// 2 to 1 to 0; at 0 the tap does nothing.
        /// </summary>
        private void PrevItemClick(object sender, EventArgs e)
        {
            if (current > 0)
            {
                current--;
                stkTopImageSections.Children.Clear();

                var content = photoList[current];
                stkTopImageSections.Children.Add(objCardsLibrary.PhotoDetail_Multiple(content, current, PhotoDetailItem_Click, PrevItemClick, NextItemClick));
            }
        }

        /// <summary>
        /// Steps forward while a later photo exists: with three photos, taps move current from 0 to
        /// 1 to 2 and stop there.
        /// </summary>
        private void NextItemClick(object sender, EventArgs e)
        {
            if (current < photoList.Count - 1)
            {
                current++;
                stkTopImageSections.Children.Clear();

                var content = photoList[current];
                stkTopImageSections.Children.Add(objCardsLibrary.PhotoDetail_Multiple(content, current, PhotoDetailItem_Click, PrevItemClick, NextItemClick));
            }
        }

        private void PhotoDetailItem_Click(object sender, EventArgs e)
        {

        }

        private void Add_Click(object sender, EventArgs e)
        {
        }

        private async void StkComment_Click(object sender, EventArgs e)
        {
        }

        public void Share_Click(object sender, EventArgs args)
        {
            try
            {
                try
                {
                    DependencyService.Get<IGTManager>().Track_App_Event("Photo_detail", "Share Photo");
                }
                catch
                { }
                // Does nothing until a story is loaded; the short URL, both share URLs and the
                // title go to the platform share service.
                if (_objMOdel != null)
                {

                    DependencyService.Get<ISessionService>().ShareThisApp(_objMOdel.shorten_url, _objMOdel.share_twitter_url, _objMOdel.share_facebook_url, _objMOdel.title, "NewsDaily");

                }
            }
            catch
            { }
        }

        /// <summary>
        /// Saves the loaded story with its gallery to the bookmark store. The sender must be a
        /// FontAwesomeLabel; its colour 03a1d2 marks a saved story and white an unsaved one.
        /// </summary>
        public async void BtnBookMarkImage_Click(object sender, EventArgs args)
        {
            try
            {
                if (_objMOdel != null)
                {
                    // #: Call db methods to save it in database :#

                    var lblBook = sender as FontAwesomeLabel;
                    int ifitemexists = 0;

                    NewsDetailsOfflineModel NewsNewsDetailsModel = new NewsDetailsOfflineModel();
                    NewsNewsDetailsModel.content_type_id = _objMOdel.content_type_id;
                    NewsNewsDetailsModel.slug = _objMOdel.slug;
                    NewsNewsDetailsModel.title = _objMOdel.title;
                    NewsNewsDetailsModel.image = _objMOdel.image;
                    NewsNewsDetailsModel.id = _objMOdel.id;
                    NewsNewsDetailsModel.photo_gallery_count = _objMOdel.photo_gallery_count;
                    NewsNewsDetailsModel.share_facebook_url = _objMOdel.share_facebook_url;
                    NewsNewsDetailsModel.share_twitter_url = _objMOdel.share_twitter_url;
                    NewsNewsDetailsModel.shorten_url = _objMOdel.shorten_url;
                    NewsNewsDetailsModel.PhotoDetailsOfflineModel = new List<PhotoDetailsOfflineModel>();
                    // A story whose photo_gallery is null throws here and the catch ends the tap
                    // without saving.
                    foreach (var items in _objMOdel.photo_gallery)
                    {
                        NewsNewsDetailsModel.PhotoDetailsOfflineModel.Add(new PhotoDetailsOfflineModel
                        {
                            title = items.title,
                            source = items.url,
                            altText = _objMOdel.alternate_title,
                            TotalCount = _objMOdel.photo_gallery_count,
                            description = items.caption,
                            published_date = _objMOdel.published_date,
                            modified_date = _objMOdel.modified_date
                        });

                    }

                    // A highlighted label skips the count, so ifitemexists stays 0 and the save
                    // below goes ahead.
                    if (lblBook.TextColor != Color.FromHex("03a1d2"))
                    {
                        ifitemexists = DependencyService.Get<ISessionService>().BookmarkCount("BookMarkFolder", "BookMark");
                    }

                    // With a BookmarkMaxCount of 10 and 10 bookmarks already saved, the save is
                    // skipped; the alert shows only when the label is white.
                    if (ifitemexists < ServerAPIConfig.BookmarkMaxCount)
                    {
                        var isSaved = DependencyService.Get<ISessionService>().SaveBookmarkData("BookMarkFolder", "BookMark", NewsNewsDetailsModel);
                        // Success highlights the label; failure sets it to white.
                        if (isSaved)
                        {
                            lblBook.Text = Controls.Icon.detail_bookmark;
                            lblBook.TextColor = Color.FromHex("03a1d2");
                        }
                        else
                        {
                            lblBook.Text = Controls.Icon.detail_bookmark;
                            lblBook.TextColor = Color.White;
                        }
                        try
                        {
                            DependencyService.Get<IGTManager>().Track_App_Event("Photo_detail", "Save Photo");
                        }
                        catch
                        { }
                    }
                    else
                    {
                        if (lblBook.TextColor == Color.White)
                        {
                            await DisplayAlert("", "Save limit exceeded. Kindly remove some stories from favorites.", "Ok", "Cancel");
                        }

                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Set by the first footer tap; OnAppearing clears it.
        /// </summary>
        private bool isFooterClick = false;
        private void StkHome_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;
                try
                {
                    DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "Home");
                }
                catch
                { }
                try
                {
                    // Removes the page below this one before pushing, so going back from the new
                    // page skips it: a stack [Home, List, PhotoDetails] becomes [Home,
                    // PhotoDetails, new page].
                    if (Navigation.NavigationStack != null && Navigation.NavigationStack.Count >= 2)
                    {
                        this.Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
                    }
                    this.Navigation.PushAsync(new HomePage(""));
                }
                catch (Exception)
                {

                }
            }

        }
        private async void StkTrending_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;
                try
                {
                    DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "Videos");
                }
                catch
                { }
                try
                {
                    if (this.Navigation.NavigationStack != null && this.Navigation.NavigationStack.Count >= 2)
                    {
                        this.Navigation.RemovePage(this.Navigation.NavigationStack[this.Navigation.NavigationStack.Count - 2]);
                    }
                    // This handler awaits its push; the other footer handlers start the push
                    // without awaiting it.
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
                try
                {
                    DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "States");
                }
                catch
                { }
                try
                {
                    if (this.Navigation.NavigationStack != null && this.Navigation.NavigationStack.Count >= 2)
                    {
                        this.Navigation.RemovePage(this.Navigation.NavigationStack[this.Navigation.NavigationStack.Count - 2]);
                    }
                    // Opens the category page with fixed arguments, among them id "119" and slug
                    // "state-news".
                    this.Navigation.PushAsync(new CategoryPage("राज्य", false, "119", "state-news", "footer_"));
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
                try
                {
                    DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "E-Paper");
                }
                catch
                { }
                try
                {
                    if (this.Navigation.NavigationStack != null && this.Navigation.NavigationStack.Count >= 2)
                    {
                        this.Navigation.RemovePage(this.Navigation.NavigationStack[this.Navigation.NavigationStack.Count - 2]);
                    }
                    this.Navigation.PushAsync(new WebViewPage(""));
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
                try
                {
                    DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "Live TV");
                }
                catch
                { }
                try
                {
                    if (this.Navigation.NavigationStack != null && this.Navigation.NavigationStack.Count >= 2)
                    {
                        this.Navigation.RemovePage(this.Navigation.NavigationStack[this.Navigation.NavigationStack.Count - 2]);
                    }
                    this.Navigation.PushAsync(new LiveTV());
                }
                catch (Exception)
                {

                }
            }

        }

        /// <summary>
        /// Copies the tapped topic into a TrendingModel and opens TopicDetails with it.
        /// </summary>
        public void TopicsItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The sender must be a StackLayout bound to a NewsDetailsModel. Anything else
                // throws and the tap is ignored.
                var model = (((sender as StackLayout).BindingContext) as NewsDetailsModel);

                TrendingModel trendingModel = new TrendingModel()
                {
                    id = model.id,
                    name = model.name,
                    name_lng = model.name_lng,
                    slug = model.slug,
                    url = model.url,
                    photo = model.photo
                };
                this.Navigation.PushAsync(new TopicDetails(trendingModel, true,""));
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Opens a listing from a section's tap. The sender's first child must be a Grid whose
        /// child 1 label gives the title and whose child 2 label gives classId through its text and
        /// picks the page through its ClassId: category, subcategory or location; any other value
        /// opens nothing. The tap parameter gives the id.
        /// </summary>
        private void More_Click(object sender, EventArgs e)
        {
            StackLayout stkListing = sender as StackLayout;
            string moretitle = string.Empty;
            string classId = string.Empty;
            string moreId = string.Empty;


            try
            {
                Grid grdChilds = ((StackLayout)stkListing).Children[0] as Grid;
                moretitle = (((Grid)grdChilds).Children[1] as Label).Text;
                var objCategory = (((Grid)grdChilds).Children[2]) as Label;
                classId = objCategory.Text;
                try
                {
                    moreId = (e as TappedEventArgs).Parameter.ToString();
                }
                catch { }

                if (objCategory.ClassId.ToLower() == "category".ToLower())
                {
                    // For a category, the cached JSON under that id is put into
                    // CommonFunctions.catJson before the page opens.
                    CommonFunctions.catJson = DependencyService.Get<ISessionService>().GetOfflineJsonData("CategoryFolder", moreId);
                    this.Navigation.PushAsync(new CategoryPage(moretitle, true, moreId, classId, pageName + "_"));
                }
                else if (objCategory.ClassId.ToLower() == "subcategory".ToLower())
                {
                    this.Navigation.PushAsync(new CategoryListing(moreId, moretitle, true, classId, pageName + "_"));
                }
                else if (objCategory.ClassId.ToLower() == "location".ToLower())
                {
                    this.Navigation.PushAsync(new LocationPage(moretitle, true, moreId, "", "", "", "", "yes", pageName, classId, pageName + "_"));
                }

            }
            catch
            {

            }
            try
            {
                // Tracked even when the lookups above threw, with whatever title was read by then.
                DependencyService.Get<IGTManager>().Track_App_Event("Story_list", "list_" + moretitle);
            }
            catch { }
        }


        /// <summary>
        /// Hides or shows the header and footer by scroll direction and requests the next latest
        /// page near the bottom. Conditions are checked in order: the top shows the bars, a
        /// downward jump hides them, nearness to the end hides them and may load, and an upward
        /// move shows them.
        /// </summary>
        async void scrPage_Scrolled(object sender, ScrolledEventArgs e)
        {
            try
            {
                CurrentScrollPosition = e.ScrollY;

                // Distance from the end at which the next page is requested: 1200 on phones, 950
                // on tablets. With a content height of 5000 on a phone, loading starts once
                // ScrollY passes 3800.
                int extraHeight = 1200;

                if (Device.Idiom == TargetIdiom.Tablet)
                {
                    extraHeight = 950;
                }

                if ((e.ScrollY < 0) || (e.ScrollY == 0))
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
                    // Requests only when the page is not busy, the device is online and the last
                    // page had items.
                    if (!this.IsBusy && CrossConnectivity.Current.IsConnected && isloading)
                    {
                        isloading = false;
                        // The offset moves by _limit only when the list already has children, so
                        // from 1 the next request asks for 9.
                        if (stkLatestPaging.Children.Count > 0)
                        {
                            _start = _start + _limit;
                        }
                        stkLatestPaging.Padding = new Thickness(0, 0, 0, 0);
                        // The spinner shows at the end of the list until the reply handler removes
                        // it.
                        stkLatestPaging.Children.Add(stkLoader);

                        string newStoryType = "latestNews_" + _slugPagging;
                        // Scroll requests pass an empty offline string, so they go to the network.
                        if (permalink_type.ToLower() == "location")
                        {
                            objCategoryPageViewModel.GetphotovideobycatlocData(_slugPagging, "", "location", "", _id, _start, _limit, folderName, newStoryType, "");
                        }
                        else
                        {
                            objStoryDetailsViewModel.GetLatestStoriesforDetailsData(_slugPagging, _start, _limit, _id, folderName, newStoryType, "");
                        }


                    }

                }
                else if (((int)PrvScrollPosition) > CurrentScrollPosition)
                {
                    await stkHeader.TranslateTo(0, 0, 70);
                    await stkBottomBar.TranslateTo(0, 0, 70);
                }
                PrvScrollPosition = CurrentScrollPosition + 100;
            }
            catch
            { }
        }

        /// <summary>
        /// Fills the popular sections in two rounds: the videos reply builds stkPopularVideo and
        /// asks for photos, and the photos reply builds stkPopularPhoto. A reply with no items ends
        /// the chain, so after an empty videos reply no photos are requested.
        /// </summary>
        void objHomePageViewModel_GetVideoPhotoGalleryHandle(object sender, EventArgs e)
        {

            //#: Common Code:#
             StackLayout stkTopStrip = new StackLayout
            {
                Padding = new Thickness(10, 0, 0, 0),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            try
            {
                var homeData = e as MostReadStoriesModel;
                if (homeData != null)
                {
                    if (homeData.data != null && homeData.data.Count > 0)
                    {
                        // Which list arrived is known only from _photoVideoKey, set before each
                        // request.
                        if (_photoVideoKey == "videos")
                        {
                            if (stkPopularVideo.Children.Count > 0)
                            {
                                stkPopularVideo.Children.Clear();
                            }
                            stkPopularVideo.Children.Add(objCardsLibrary.Video_Horizontal("POPULAR VIDEOS", null, EodListItem_Click, null, null, homeData.data));

                            _photoVideoKey = "photos";
                            string offlineData = string.Empty;
                            if (ServerAPIConfig.RefreshDBTime > 0 || !CrossConnectivity.Current.IsConnected)
                            {
                                // Cached photos are passed under the same rule GetData uses for
                                // videos.
                                offlineData = DependencyService.Get<ISessionService>().GetOfflineJsonData(popularFolder, _photoVideoKey);

                            }
                            objHomePageViewModel.GetMostReadStoriesData(_photoVideoKey, "", popularFolder, _photoVideoKey, offlineData, true);

                        }
                        else
                        {
                            if (stkPopularPhoto.Children.Count > 0)
                            {
                                stkPopularPhoto.Children.Clear();
                            }
                            stkPopularPhoto.Children.Add(objCardsLibrary.PhotoGallery_Horizontal("POPULAR PHOTOS", null, null, EodListItem_Click, null, null, homeData.data));

                        }

                    }
                }
            }
            catch
            { }
        }

        #endregion
    }
}
