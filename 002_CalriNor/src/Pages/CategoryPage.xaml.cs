/*
 * Shows one news category as a scrolling column of cards. The constructor derives the display
 * title and a tracking name. The first OnAppearing builds the header and footer, binds the
 * sub-menu from saved or network data, and asks for the first batch of feed sections. Results come
 * back through view-model events, and the handlers post UI work to the main thread to append cards
 * to stkContents. Scrolling near the bottom requests five more batches in a fixed order, driven by
 * _i and gated by _IsVisible and isPullToRefresh. Pull-to-refresh resets that state and calls
 * GetData again. Taps route to detail, listing or location pages and send tracking calls.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using CalriNor.Common;
using CalriNor.Controls;
using CalriNor.Model;
using CalriNor.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using System.Collections.Generic;
using System.Linq;

namespace CalriNor.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CategoryPage : ContentPage, System.ComponentModel.INotifyPropertyChanged
    {

        #region CLASS LEVEL ACCESSABLE ELEMENTS

        /// <summary>
        /// True until the first OnDisappearing. While true, OnAppearing builds the header and
        /// footer and loads data; afterwards it only re-reveals the content that is still held in
        /// stkContents.
        /// </summary>
        bool _OnAppearing = true;

        /// <summary>
        /// Factory for every header, footer, sub-menu, gallery and feed card that this page adds.
        /// </summary>
        private Common.CardsLibrary objCardsLibrary = new CardsLibrary();

        DateTime lastSavedDateTime = DateTime.Now.ToLocalTime().AddDays(-1d);

        /// <summary>
        /// Display title, normalised in the constructor. It is also compared case-insensitively
        /// against menu names in bindMenu and prefixes tracking names after a gallery category is
        /// chosen.
        /// </summary>
        string _title;
        bool _isBack;
        /// <summary>
        /// Holds the previous scroll offset plus 100, so a downward move must exceed 100 units
        /// before scrPage_Scrolled treats it as scrolling down.
        /// </summary>
        double PrvScrollPosition;
        double CurrentScrollPosition;
        string pageName = "CategoryPage";
        string menuName = "App";

        /// <summary>
        /// These view models raise the events that OnAppearing subscribes to. Every data request on
        /// this page goes through one of them.
        /// </summary>
        HomePageViewModel objHomePageViewModel = new HomePageViewModel();
        MenuViewModel objMenuViewModel = new MenuViewModel();

        /// <summary>
        /// Data list of the latest photo gallery response. It is kept so that choosing a category
        /// whose id is "#" can swap the card without a new request; objVideoGalleryModel plays the
        /// same role for videos.
        /// </summary>
        List<Data> objPhotoGalleryModel = new List<Data>();
        List<Data> objVideoGalleryModel = new List<Data>();

        string _id;

        string _slug;

        /// <summary>
        /// True from the start of a pull-to-refresh until the first feed response is handled. While
        /// set, it blocks scroll paging and a second refresh.
        /// </summary>
        bool isPullToRefresh;

        /// <summary>
        /// Paging gate. It is cleared when scrPage_Scrolled sends a request and set again when the
        /// feed or gallery handler runs, so only one paging request is in flight at a time.
        /// </summary>
        bool _IsVisible = true;

        /// <summary>
        /// Step counter for scroll paging. Values 0 to 4 select the next request and 5 means all
        /// are done; menu binding, reconnect and refresh put it back to 0, and bindData adds a
        /// bottom spacer once it exceeds 4.
        /// </summary>
        int _i = 0;

        /// <summary>
        /// Placeholder added to stkContents at paging step 0, before the response arrives. The
        /// gallery handler later fills it. stkVideoGallery works the same way at step 2.
        /// </summary>
        StackLayout stkPhotoGallery = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
        StackLayout stkVideoGallery = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
        /// <summary>
        /// Main column that holds every card. Menu binding reassigns it as the scroll view's
        /// content.
        /// </summary>
        StackLayout stkContents = new StackLayout
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Padding = new Thickness(10, 0, 0, 0),
            Spacing = 15
        };

        /// <summary>
        /// Comma-separated section keys for the current feed request. The feed handler recognises
        /// the initial value as the first batch and only shows empty or error messages for that
        /// batch; scroll paging overwrites it and refresh restores it.
        /// </summary>
        string _key = "eod_cat,recommeded_for_you_cat,small_vertical_engage_cat_1";
        /// <summary>
        /// Records which gallery was last requested. The gallery handler relies on it to decide
        /// whether a response fills the photo or the video card.
        /// </summary>
        string _photoVideoKey = "photo_gallery_cat";
        string catFeedstype = "CategoryFeeds";
        string photovideotype = "PhotoVideo";
        string _GASource;

        /// <summary>
        /// Makes sure the top spacer and head banner go into stkContents once per content build.
        /// Only the refresh command clears it.
        /// </summary>
        public bool IsStartSpaceAdded = false;

        string CategoryFolder = "CategoryFolder";

        /// <summary>
        /// Query fragment appended to every feed request. The first request also adds
        /// "&amp;pageno=1".
        /// </summary>
        string pageid = "&page_id=3";
        //End

        Label stkCatpopupLbl;
        /// <summary>
        /// Set by the matching *_Click handler to the first label of the tapped gallery card
        /// header. The *_Selected handler writes the chosen category name into it, so a selection
        /// relies on a prior click. stkCatpopupLbl is the photo counterpart.
        /// </summary>
        Label stkVideoCatpopupLbl;


        /// <summary>
        /// Set by the first footer or sub-menu tap and cleared only in OnAppearing. Any further
        /// taps before the page shows again are ignored, so a double tap pushes one page.
        /// </summary>
        bool isFooterClick = false;

        #endregion

        #region CONSTRUCTOR METHODS

        /// <summary>
        /// Initializes a new instance of the <see cref="CategoryPage"/> class.
        /// </summary>

        public CategoryPage(string stitle, bool isBack, string id, string slug, string GASource)
        {
            // InitializeComponent must run first, because the named controls used below only exist
            // after it.
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetBackButtonTitle(this, "");
            NavigationPage.SetHasBackButton(this, false);

            // The refresh control binds to this page itself, which exposes IsBusy and
            // RefreshCommand.
            pullToRefresh.BindingContext = this;
            txtNoInternet.Text = ServerAPIConfig.Message_no_internet;

            // The pattern matches every word character that is preceded by another word character.
            // After upper-casing, those letters are lowered again, so "state NEWS" becomes "State
            // News".
            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"(?<=\w)\w");
            _title = r.Replace(stitle.ToUpper(), m => m.Value.ToLowerInvariant()); ;
            _id = id;
            _isBack = isBack;
            _slug = slug;

            try
            {
                // Tracking name, for example "footer_" plus "Sports" gives "footer_sports".
                // GetData and bindMenu also check it for "left_nav" to choose the menu set.
                _GASource = GASource + stitle;
                _GASource = _GASource.ToLower();
            }
            catch { }

            //BannerAds
            CommonFunctions.Android_HeadBanner_ListingUnitId = string.Empty;
            // These shared ad unit ids are emptied on every construction. SetStartSpacing later
            // reads the head-banner id for the current platform.
            CommonFunctions.IOS_HeadBanner_ListingUnitId = string.Empty;
            CommonFunctions.Android_InterstitialUnitId = string.Empty;
            CommonFunctions.IOS_InterstitialUnitId = string.Empty;
            //End
        }

        #endregion

        /// <summary>
        /// Runs on every show, including returns from pages pushed from here.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Re-arms the tap guard so footer and sub-menu taps work again after coming back.
            isFooterClick = false;

            if (!string.IsNullOrWhiteSpace(_GASource))
            {
                // Sends a page-view tracking call with the current tracking name, which a gallery
                // selection may have replaced.
                DependencyService.Get<CalriNor.Common.IGTManager>().Track_App_Page(_GASource);
            }

            try
            {
                ((MasterDetailPage)Application.Current.MainPage).IsGestureEnabled = true;
                // Paired with the removal in OnDisappearing, so connectivity changes are handled
                // only while the page is visible.
                Plugin.Connectivity.CrossConnectivity.Current.ConnectivityChanged += Current_ConnectivityChanged;

                // View-model subscriptions stay while the page is hidden, so responses still
                // arrive. Each is removed before it is added, so a handler runs once per response.
                objMenuViewModel.GetNetworkFeedHandle -= objMenuViewModel_GetNetworkFeedHandle;
                objMenuViewModel.GetNetworkFeedHandle += objMenuViewModel_GetNetworkFeedHandle;
                objHomePageViewModel.GetNetworkFeedHandle -= objHomePageViewModel_GetNetworkFeedHandle;
                objHomePageViewModel.GetNetworkFeedHandle += objHomePageViewModel_GetNetworkFeedHandle;
                objHomePageViewModel.GetVideoPhotoGalleryHandle -= objHomePageViewModel_GetVideoPhotoGalleryHandle;
                objHomePageViewModel.GetVideoPhotoGalleryHandle += objHomePageViewModel_GetVideoPhotoGalleryHandle;

                // Only the first appearance builds the chrome and loads data. A later appearance
                // just hides the slider loader and shows the existing cards.
                if (_OnAppearing)
                {
                    try
                    {
                        // Left menu either opens the drawer or pops the page, depending on
                        // _isBack. Search pushes the search page.
                        stkHeader.Children.Add(objCardsLibrary.Header(_title, pageName, _isBack,
                                                          LeftMenu_Click, null, Search_Click, null, false));
                        // Footer slots are wired as Home, Videos, an empty slot, Live TV and
                        // E-Paper, matching the tracking labels in those handlers rather than the
                        // handler names.
                        stkBottomBar.Children.Add(objCardsLibrary.FooterMenu1(StkHome_Click, StkTrending_Click,
                               null, UserProfile_Click, Notification_Click));

                        // Called after the event subscriptions above so the first responses have
                        // handlers.
                        GetData();
                    }
                    catch
                    {
                    }
                }
                else
                {
                    // Content was kept from the first visit, so only visibility has to be
                    // restored.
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
                // Stops reacting to connectivity while hidden. View-model subscriptions stay, so
                // late responses still fill the page.
                Plugin.Connectivity.CrossConnectivity.Current.ConnectivityChanged -= Current_ConnectivityChanged;

                // Marks any later OnAppearing as a return, so data is not reloaded.
                _OnAppearing = false;

                this.BindingContext = null;

                base.OnDisappearing();

                // Forces a full garbage collection each time the page is hidden.
                System.GC.Collect();
            }
            catch { }
        }

        void Current_ConnectivityChanged(object sender, Plugin.Connectivity.Abstractions.ConnectivityChangedEventArgs e)
        {
            try
            {
                // On reconnect, a reload happens only when stkContents is empty, that is when the
                // first load produced no cards; existing cards are kept.
                if (e.IsConnected)
                {
                    stkNoInternet.IsVisible = false;

                    isPullToRefresh = false;

                    if (stkContents.Children.Count <= 0)
                    {
                        // Restarts paging from step 0 and shows the slider loader while the first
                        // batch is requested again.
                        _i = 0;
                        prgHomeSlider.IsVisible = true;
                        stkMainView.IsVisible = false;
                        // Drops JSON that the navigating page stored for this category, so GetData
                        // does not pass the same stored data again.
                        CommonFunctions.catJson = "";
                        GetData();
                    }
                }
                else
                {
                    // Offline: hides the small progress indicator and shows the no-internet
                    // banner.
                    prg.IsVisible = false;
                    stkNoInternet.IsVisible = true;
                }
            }
            catch { }
        }

        void btn_DismissNoInternet(object sender, EventArgs e)
        {
            stkNoInternet.IsVisible = false;
        }

        #region CUSTOM LOCAL METHODS

        // Method to initialize FeedsPage
        void GetData()
        {
            try
            {
                // Clears the cards so a reload does not duplicate them. IsStartSpaceAdded is not
                // reset here, so the spacer and banner are only re-added on the refresh path.
                stkContents.Children.Clear();

                // The presence of "left_nav" in the tracking name decides between the two menu
                // names. bindMenu makes the same check to pick the menu list.
                if (!_GASource.Contains("left_nav"))
                {
                    this.menuName = "MenuApp";
                }
                else if (_GASource.Contains("left_nav"))
                {
                    this.menuName = "MenuAppPancake";
                }
                try
                {
                    // The saved menu is always read under "MenuAppPancake". If present it is bound
                    // at once; otherwise it is requested, and
                    // objMenuViewModel_GetNetworkFeedHandle binds it when it arrives.
                    var objMenuModel = DependencyService
                                .Get<Interface.ISessionService>().GetSaveMenuoffData("MenuAppPancake");
                    if (objMenuModel != null)
                    {
                        bindMenu(objMenuModel);
                    }
                    else
                    {
                        objMenuViewModel.GetMenuData("MenuFolder", "MenuAppPancake", "app", "");
                    }
                }
                catch { }

                // Requests the first batch (the initial _key sections) along with any stored
                // category JSON. The result arrives in objHomePageViewModel_GetNetworkFeedHandle.
                // The request is sent even offline; the check below then shows the banner.
                objHomePageViewModel.GetHomeNewsData(_key, _slug, _id, "", "", CategoryFolder, _id,
                    true, CommonFunctions.catJson, pageid + "&pageno=1");

                // When offline, replaces the slider loader with the no-internet message.
                if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    txtNoInternet.Text = ServerAPIConfig.Message_no_internet;
                    stkNoInternet.IsVisible = true;
                    prgHomeSlider.IsVisible = false;
                }
            }
            catch { }
        }

        // Method to bind results of Menu Model getting from network
        void objMenuViewModel_GetNetworkFeedHandle(object sender, EventArgs e)
        {
            try
            {
                // The model travels as the event argument. A different argument type casts to
                // null, and bindMenu then only clears the menu.
                var objMenuModel = e as MenuModel;
                stkMenu.Children.Clear();
                bindMenu(objMenuModel);
            }
            catch { }
            // Repeats what bindMenu already does at its end, reattaching stkContents and
            // restarting paging.
            scrPage.Content = stkContents;
            _i = 0;
        }

        void bindMenu(MenuModel objMenuModel)
        {
            try
            {
                // Clears first so repeated binds, from saved data and then from the network, do
                // not stack sub-menus.
                stkMenu.Children.Clear();
                if (objMenuModel != null)
                {
                    List<SubMenuModel> lstSubMenu = new List<SubMenuModel>();
                    List<MainMenuModel> objmainMenuModel = new List<MainMenuModel>();
                    // Normal entry uses mainMenuModel. Entry from the left navigation (tracking
                    // name containing "left_nav") uses apppancakeMenuModel.
                    if (!_GASource.Contains("left_nav"))
                    {
                        objmainMenuModel = objMenuModel.mainMenuModel;
                    }
                    else if (_GASource.Contains("left_nav"))
                    {
                        objmainMenuModel = objMenuModel.apppancakeMenuModel;

                    }
                    // Collects the children of every top-level menu whose name equals the title,
                    // ignoring case. If several entries match, their children are concatenated.
                    foreach (var menu in objmainMenuModel)
                    {
                        if (menu.name.ToLower() == _title.ToLower())
                        {
                            if (menu.children != null && menu.children.Count > 0)
                            {
                                foreach (var item in menu.children)
                                {
                                    lstSubMenu.Add(item);
                                }
                            }
                        }
                    }
                    // The sub-menu bar shows only when children exist. SetStartSpacing reads
                    // stkMenu.IsVisible to size the top spacer, so whether binding happens before
                    // the first feed response changes that height.
                    if (lstSubMenu.Count > 0)
                    {
                        stkMenu.Children.Add(objCardsLibrary.SubMenu(btnMenu_Clicked, lstSubMenu));
                        stkMenu.IsVisible = true;
                    }
                    else
                    {
                        stkMenu.IsVisible = false;
                    }
                }
            }
            catch { }
            // Resetting _i restarts the scroll paging sequence at the photo gallery step, even if
            // paging had already advanced.
            scrPage.Content = stkContents;
            _i = 0;
        }

        void objHomePageViewModel_GetVideoPhotoGalleryHandle(object sender, EventArgs e)
        {
            try
            {
                // All view updates are posted to the main thread. _IsVisible is set true right
                // after posting, not after rendering, which reopens the paging gate.
                Device.BeginInvokeOnMainThread(() =>
                {
                    var objVideoPhotoGalleryModel = e as VideoPhotoGalleryModel;

                    if (objVideoPhotoGalleryModel != null)
                    {
                        // The response is routed by the gallery last requested. The paging gate
                        // keeps at most one gallery request outstanding, so the key matches the
                        // response.
                        if (_photoVideoKey == "photo_gallery_cat")
                        {
                            // Stored even when null or empty. Category selection later searches
                            // this list by key.
                            objPhotoGalleryModel = objVideoPhotoGalleryModel.data;
                            if (objVideoPhotoGalleryModel.data != null && objVideoPhotoGalleryModel.data.Count > 0)
                            {
                                // Only the first data entry is shown at first. Other entries are
                                // reached through the category popup using ids of "#".
                                if (objVideoPhotoGalleryModel.data[0] != null)
                                {
                                    // To check the internet connection is online
                                    if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                                    {
                                        stkNoInternet.IsVisible = false;
                                    }

                                    if (stkPhotoGallery == null)
                                    {
                                        stkPhotoGallery = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
                                    }
                                    // Replacing the children makes a repeated response overwrite
                                    // the card instead of adding a second one.
                                    if (stkPhotoGallery.Children.Count > 0)
                                    {
                                        stkPhotoGallery.Children.Clear();
                                    }
                                    // Tapping the card's category header calls
                                    // PhotoGalleryCategory_Click, which opens the popup list built
                                    // below.
                                    stkPhotoGallery.Children.Add(
                                    this.objCardsLibrary.PhotoGallery_Horizontal("PHOTO GALLERY", null, null, EodListItem_Click, null,
                                    PhotoGalleryCategory_Click, objVideoPhotoGalleryModel.data[0].item, objVideoPhotoGalleryModel.data[0].key));
                                }
                                // Each category becomes a tappable label in the photo popup list.
                                // Its BindingContext carries the CategoryDetails that
                                // PhotoGalleryCategory_Selected reads.
                                if (objVideoPhotoGalleryModel.categories != null && objVideoPhotoGalleryModel.categories.Count > 0)
                                {
                                    stkPhotoGalleryCat.Children.Clear();
                                    if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                                    {
                                        stkNoInternet.IsVisible = false;
                                    }
                                    foreach (var itm in objVideoPhotoGalleryModel.categories)
                                    {
                                        StackLayout stkCatName = new StackLayout
                                        {
                                            Orientation = StackOrientation.Horizontal,
                                            HorizontalOptions = LayoutOptions.Start,
                                            VerticalOptions = LayoutOptions.StartAndExpand,
                                        };

                                        Label lblCatName = new Label
                                        {
                                            Text = itm.name,
                                            BackgroundColor = Color.Transparent,
                                            FontAttributes = FontAttributes.Bold,
                                            HorizontalOptions = LayoutOptions.Start,
                                            VerticalOptions = LayoutOptions.End,
                                            TextColor = Color.FromHex("FFF"),
                                            FontSize = Device.OnPlatform(12, 14, 14),
                                            FontFamily = "Montserrat-Regular"
                                        };

                                        stkCatName.Children.Add(lblCatName);

                                        var contentTapGestureRecognizer = new TapGestureRecognizer();
                                        contentTapGestureRecognizer.Tapped += PhotoGalleryCategory_Selected;
                                        // The selection handler takes the category from the row's
                                        // binding context and the name from its first child label.
                                        stkCatName.BindingContext = itm;
                                        stkCatName.GestureRecognizers.Add(contentTapGestureRecognizer);

                                        stkPhotoGalleryCat.Children.Add(stkCatName);
                                    }
                                }
                            }
                        }
                        else if (_photoVideoKey == "video_gallery_cat")
                        {
                            // Video branch mirrors the photo one. Here the first entry is used
                            // without a null check on the entry itself.
                            objVideoGalleryModel = objVideoPhotoGalleryModel.data;
                            if (objVideoPhotoGalleryModel.data != null && objVideoPhotoGalleryModel.data.Count > 0)
                            {
                                // To check the internet connection is online
                                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                                {
                                    stkNoInternet.IsVisible = false;
                                }

                                if (stkVideoGallery == null)
                                {
                                    stkVideoGallery = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
                                }
                                if (stkVideoGallery.Children.Count > 0)
                                {
                                    stkVideoGallery.Children.Clear();
                                }
                                // Tapping the card's header calls VideoGalleryCategory_Click,
                                // which opens the popup with the video categories.
                                stkVideoGallery.Children.Add(
                                objCardsLibrary.Video_Horizontal("VIDEOS", null, EodListItem_Click, null, VideoGalleryCategory_Click,
                                objVideoPhotoGalleryModel.data[0].item, objVideoPhotoGalleryModel.data[0].key));
                            }
                            // Rows go into stkVideoGalleryCat, and taps run
                            // VideoGalleryCategory_Selected.
                            if (objVideoPhotoGalleryModel.categories != null && objVideoPhotoGalleryModel.categories.Count > 0)
                            {
                                stkVideoGalleryCat.Children.Clear();
                                // To check the internet connection is online
                                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                                {
                                    stkNoInternet.IsVisible = false;
                                }
                                foreach (var itm in objVideoPhotoGalleryModel.categories)
                                {
                                    StackLayout stkCatName = new StackLayout
                                    {
                                        BindingContext = itm,
                                        Orientation = StackOrientation.Horizontal,
                                        HorizontalOptions = LayoutOptions.Start,
                                        VerticalOptions = LayoutOptions.StartAndExpand,
                                    };

                                    Label lblCatName = new Label
                                    {
                                        Text = itm.name,
                                        BackgroundColor = Color.Transparent,
                                        FontAttributes = FontAttributes.Bold,
                                        HorizontalOptions = LayoutOptions.Start,
                                        VerticalOptions = LayoutOptions.End,
                                        TextColor = Color.FromHex("FFF"),
                                        FontSize = Device.OnPlatform(12, 14, 14),
                                        FontFamily = "Montserrat-Regular"
                                    };

                                    stkCatName.Children.Add(lblCatName);

                                    var contentTapGestureRecognizer = new TapGestureRecognizer();
                                    contentTapGestureRecognizer.Tapped += VideoGalleryCategory_Selected;
                                    stkCatName.BindingContext = itm;
                                    stkCatName.GestureRecognizers.Add(contentTapGestureRecognizer);
                                    stkVideoGalleryCat.Children.Add(stkCatName);
                                }
                            }
                        }
                    }
                }
                );
            }
            catch { }
            _IsVisible = true;
        }

        // Method to bind results of HomePage Model getting from network
        void objHomePageViewModel_GetNetworkFeedHandle(object sender, EventArgs e)
        {
            try
            {
                // If the argument is not a HomePageModel, the member access below throws. The
                // catch block then hides the loaders and shows the main view.
                var objHomePageModel = e as HomePageModel;
                // Empty or error messages are shown only for the first batch. Later paging batches
                // with no sections simply add nothing.
                if (_key == "eod_cat,recommeded_for_you_cat,small_vertical_engage_cat_1")
                {
                    // Being connected with no sections gives the generic error message. Otherwise
                    // a status of "error" shows the server's own message.
                    if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected
                        && (objHomePageModel.sectionsModel == null || objHomePageModel.sectionsModel.Count == 0))
                    {
                        txtNoInternet.Text = CommonFunctions.ErrorMessage;
                        stkNoInternet.IsVisible = true;
                        prgHomeSlider.IsVisible = false;
                    }
                    else if (objHomePageModel.status == "error")
                    {
                        txtNoInternet.Text = objHomePageModel.msg;
                        stkNoInternet.IsVisible = true;
                        prgHomeSlider.IsVisible = false;
                    }
                }
                // Runs even after an error message, so any sections that did arrive are still
                // shown.
                bindData(objHomePageModel);
                // Cleared only after the first feed response, which lets scroll paging and the
                // next refresh proceed.
                isPullToRefresh = false;

                try
                {
                    // When the interstitial counters are equal, the interstitial service is
                    // resolved from the dependency service.
                    if (CommonFunctions.interstitialCount == CommonFunctions.interstitialAPICount)
                    {
                        var objAdInterstitial = DependencyService.Get<Interface.IAdInterstitial>();
                    }
                }
                catch
                {
                }
            }
            catch (Exception)
            {
                // Failure path: uncovers the page and clears every busy flag so the view is not
                // left on a loader.
                prgHomeSlider.IsVisible = false;
                stkMainView.IsVisible = true;
                prg.IsVisible = false;
                isPullToRefresh = false;
                IsBusy = false;
            }
            // Reopens the paging gate, whether or not binding succeeded.
            _IsVisible = true;
        }

        protected void bindData(HomePageModel objHomePageModel)
        {
            // The whole build is posted to the main thread because it adds views.
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    // A null model or section list skips card building but still hides the loaders
                    // below.
                    if (objHomePageModel != null && objHomePageModel.sectionsModel != null)
                    {
                        // Adds the top spacer and head banner once, before the first cards.
                        SetStartSpacing();

                        foreach (var item in objHomePageModel.sectionsModel)
                        {
                            // Each section has its own try, so one malformed section is skipped
                            // without stopping the rest.
                            try
                            {
                                if (item.data != null && item.data.Count > 0)
                                {
                                    // A missing visibility flag counts as "yes". Header_Click
                                    // compares a header's binding context against these same "yes"
                                    // and "no" values.
                                    string isvisibleonfront = string.IsNullOrEmpty(item.is_visible_on_front) ? "yes" : item.is_visible_on_front.ToLower();

                                    // card_type is trimmed and lowered, so " EOD " also selects
                                    // the EOD card. Every other non-empty section becomes a
                                    // vertical card.
                                    if (item.card_type.Trim().ToLower() == "eod")
                                    {
                                        StackLayout stk5 = new StackLayout
                                        {
                                            HorizontalOptions = LayoutOptions.FillAndExpand,
                                            VerticalOptions = LayoutOptions.FillAndExpand,
                                            Padding = new Thickness(0, 0, 10, 0),
                                        };

                                        stk5.Children.Add(
                                            objCardsLibrary.EODType5(item.data, EodListItem_Click, "")
                                        );

                                        stkContents.Children.Add(stk5);
                                    }
                                    else
                                    {
                                        StackLayout stk8 = new StackLayout
                                        {
                                            HorizontalOptions = LayoutOptions.FillAndExpand,
                                            VerticalOptions = LayoutOptions.FillAndExpand,
                                            Padding = new Thickness(0, 0, 10, 0)
                                        };
                                        // The vertical card header uses the upper-cased display
                                        // name. Header taps, share taps and item taps route to
                                        // Header_Click, VerticalShareIcon_Click and
                                        // EodListItem_Click.
                                        stk8.Children.Add(
                                            objCardsLibrary.VerticalCard(item.display_name.ToUpper(), Header_Click, VerticalShareIcon_Click, EodListItem_Click, item.data, item.display_name_url, item.url_type, item.id, isvisibleonfront)

                                        );
                                        stkContents.Children.Add(stk8);
                                    }
                                }
                                //for ads of key : adsNode
                                else if (item.key.Trim().Contains("adsNode"))
                                {
                                    // Only sections without data are checked for an "adsNode" key.
                                    // The ad view is sized and given unit ids by
                                    // CommonFunctions.AdType.
                                    stkContents.Children.Add(CommonFunctions.AdType(item.adTypeSize, item.android_UnitId, item.iOS_UnitId));
                                }
                            }
                            catch
                            { }
                        }
                    }
                    // _i exceeds 4 only after the fifth paging request, so the 40-unit bottom
                    // spacer is added when the final batch arrives.
                    if (_i > 4)
                    {
                        stkContents.Children.Add(new StackLayout { HeightRequest = 40 });
                    }
                    // Any response, even an empty one, ends the loading state.
                    prgHomeSlider.IsVisible = false;
                    stkMainView.IsVisible = true;
                    prg.IsVisible = false;
                    IsBusy = false;
                }
                catch { }
            }
            );
        }

        private void SetStartSpacing()
        {
            // Runs once per content build. Only the refresh command clears IsStartSpaceAdded.
            if (!IsStartSpaceAdded)
            {
                // Device.OnPlatform takes iOS, Android and WinPhone values in that order. With the
                // sub-menu bar visible the spacer is 90, 85 and 85; without it, 50, 50 and 45.
                if (stkMenu.IsVisible)
                {
                    stkContents.Children.Add(new StackLayout { HeightRequest = Device.OnPlatform(90, 85, 85) });
                    IsStartSpaceAdded = true;
                }
                else
                {
                    stkContents.Children.Add(new StackLayout { HeightRequest = Device.OnPlatform(50, 50, 45) });
                    IsStartSpaceAdded = true;
                }

                try
                {
                    var unitId = "";
                    StackLayout stkAd = new StackLayout
                    {
                        VerticalOptions = LayoutOptions.Start
                    };

                    CalriNor.Controls.AdBanner ad = new CalriNor.Controls.AdBanner();

                    // Size is chosen by substring of the configured size string. If neither
                    // "320x50" nor "300x250" is present, the banner keeps its default size.
                    if (CommonFunctions.HeadBanner_adSize.Contains("320x50"))
                    {
                        ad.Size = CalriNor.Controls.AdBanner.Sizes.Standardbanner;
                    }
                    else if (CommonFunctions.HeadBanner_adSize.Contains("300x250"))
                    {
                        ad.Size = CalriNor.Controls.AdBanner.Sizes.MediumRectangle;
                    }

                    // Android centres the banner with no padding and uses the Android unit id.
                    // Other platforms left-align it and pull it out by 10 units on the left, top
                    // and bottom.
                    if (Device.OS == TargetPlatform.Android)
                    {
                        stkAd.HorizontalOptions = LayoutOptions.CenterAndExpand;
                        stkAd.Padding = new Thickness(0);
                        unitId = CommonFunctions.Android_HeadBanner_ListingUnitId;
                    }
                    else
                    {
                        stkAd.HorizontalOptions = LayoutOptions.StartAndExpand;
                        stkAd.Padding = new Thickness(-10, -10, 0, -10);
                        unitId = CommonFunctions.IOS_HeadBanner_ListingUnitId;
                    }
                    stkAd.Children.Add(ad);
                    ad.unitId = unitId;
                    ad.ParentControl = stkAd;
                    // The container is added hidden. Nothing on this page shows it; the banner
                    // receives the container as ParentControl.
                    stkAd.IsVisible = false;
                    stkContents.Children.Add(stkAd);
                }
                catch { }
            }
        }

        void PopupGallery_Close(object sender, EventArgs e)
        {
            PopUpPhotoGalleryCat.IsVisible = false;
        }

        /// <summary>
        /// The sender is the photo card header. Its first child label is saved so the chosen
        /// category name can be written back into it, and the popup opens with only the photo list
        /// visible.
        /// </summary>
        private void PhotoGalleryCategory_Click(object sender, EventArgs e)
        {
            try
            {
                StackLayout stk = sender as StackLayout;
                 stkCatpopupLbl = (stk.Children[0] as Label);

                PopUpPhotoGalleryCat.IsVisible = true;
                stkPhotoGalleryCat.IsVisible = true;
                stkVideoGalleryCat.IsVisible = false;

            }
            catch { }
        }

        /// <summary>
        /// Video counterpart: saves the video card header label and opens the popup with only the
        /// video list visible.
        /// </summary>
        private void VideoGalleryCategory_Click(object sender, EventArgs e)
        {
            try
            {
                StackLayout stk = sender as StackLayout;
                 stkVideoCatpopupLbl = (stk.Children[0] as Label);

                PopUpPhotoGalleryCat.IsVisible = true;
                stkPhotoGalleryCat.IsVisible = false;
                stkVideoGalleryCat.IsVisible = true;

            }
            catch { }
        }

        /// <summary>
        /// Closes the popup first. The tapped row's binding context supplies the category and its
        /// first label supplies the name shown in the card header.
        /// </summary>
        private void PhotoGalleryCategory_Selected(object sender, EventArgs e)
        {
            PopUpPhotoGalleryCat.IsVisible = false;
            stkVideoGalleryCat.IsVisible = false;
            stkPhotoGalleryCat.IsVisible = false;
            var stk = sender as StackLayout;
            var catdetails = stk.BindingContext as CategoryDetails;
            var selectedText = (stk.Children[0] as Label);
            stkCatpopupLbl.Text = selectedText.Text;


            try
            {
                // Overwrites _GASource for the rest of the page's life. Later detail taps are
                // tracked under the gallery name, and a later refresh picks the main menu set
                // because the new value no longer contains "left_nav".
                _GASource = (_title + "_photoGallery_list_" + catdetails.name.ToLower());
                DependencyService.Get<CalriNor.Common.IGTManager>().Track_App_Page(_GASource);
            }
            catch { }
            // An id of "#" means the category's data arrived with the gallery. The card is rebuilt
            // from the entry whose key equals the name, ignoring case, and is left unchanged when
            // nothing matches.
            if (catdetails != null && catdetails.id == "#")
            {
                var selectedPhoto = objPhotoGalleryModel.Where(x => x.key.ToLower() == (catdetails.name.ToLower())).FirstOrDefault();
                if (selectedPhoto != null)
                {
                    stkPhotoGallery.Children.Clear();
                    stkPhotoGallery.Children.Add(
                                    this.objCardsLibrary.PhotoGallery_Horizontal("PHOTO GALLERY", null, null, EodListItem_Click, null,
                                    PhotoGalleryCategory_Click, selectedPhoto.item, selectedPhoto.key));
                }
            }
            else
            {
                // Any other category opens a separate listing page in "photos" mode.
                Navigation.PushAsync(new PhotoVideobycatlocPage(catdetails.slug, catdetails.name, catdetails.id, "photos",_GASource));
            }

        }

        /// <summary>
        /// Same flow as PhotoGalleryCategory_Selected, applied to the video list and card.
        /// </summary>
        private void VideoGalleryCategory_Selected(object sender, EventArgs e)
        {
            PopUpPhotoGalleryCat.IsVisible = false;
            stkVideoGalleryCat.IsVisible = false;
            stkPhotoGalleryCat.IsVisible = false;

            var stk = sender as StackLayout;
            var catdetails = stk.BindingContext as CategoryDetails;
            var selectedText = (stk.Children[0] as Label);
            stkVideoCatpopupLbl.Text = selectedText.Text;

            try
            {
                _GASource = (_title + "_videoGallery_list_" + catdetails.name.ToLower());
                DependencyService.Get<CalriNor.Common.IGTManager>().Track_App_Page(_GASource);
            }
            catch { }

            if (catdetails != null && catdetails.id == "#")
            {
                var selectedVideo = objVideoGalleryModel.Where(x => x.key.ToLower() == (catdetails.name.ToLower())).FirstOrDefault();
                if (selectedVideo != null)
                {
                    stkVideoGallery.Children.Clear();
                    // Unlike the photo case, the card title key here is the tapped label text, not
                    // the matched entry's key.
                    stkVideoGallery.Children.Add(
                                objCardsLibrary.Video_Horizontal("VIDEOS", null, EodListItem_Click, null, VideoGalleryCategory_Click,
                                selectedVideo.item, selectedText.Text));
                }
            }
            else
            {
                // Any category whose id is not "#" opens the listing page in "videos" mode.
                Navigation.PushAsync(new PhotoVideobycatlocPage(catdetails.slug, catdetails.name, catdetails.id, "videos",_GASource));
            }
        }

        /// <summary>
        /// The tapped view's BindingContext is read dynamically, trying HomeModel first and then
        /// NewsDetailsModel. If neither matches, id and slug stay empty and the story page opens. A
        /// sender without BindingContext throws, and the exception is swallowed.
        /// </summary>
        public void EodListItem_Click(object sender, EventArgs e)
        {
            try
            {
                string content_type_id = "";
                string slug = "";

                var stkSlidingBanner = ((dynamic)sender).BindingContext as HomeModel;
                if (stkSlidingBanner != null)
                {
                    content_type_id = stkSlidingBanner.content_type_id;
                    slug = stkSlidingBanner.Slug;
                }
                else
                {
                    var stkNewsItem = ((dynamic)sender).BindingContext as NewsDetailsModel;
                    if (stkNewsItem != null)
                    {
                        content_type_id = stkNewsItem.content_type_id;
                        slug = stkNewsItem.slug;
                    }
                }

                try
                {
                    DependencyService.Get<CalriNor.Common.IGTManager>().Track_App_Event("Story_list", "Story Detail");
                }
                catch { }

                // Content types: "41" is a story, "42" a photo, "43" a photo slider, "44" a video,
                // and anything else a story. For example, a tracking name "footer_sports", slug
                // "abc" and type "42" track "art_footer_sports_abc_Photo" and pass the prefix
                // "art_footer_sports_".
                if (content_type_id == "41")
                {
                    DependencyService.Get<CalriNor.Common.IGTManager>().Track_App_Page(("art_" + _GASource) + "_" + slug + "_Story");
                    Navigation.PushAsync(new StoryDetails(slug, "art_" + _GASource + "_"));
                }
                else if (content_type_id == "42")
                {
                    DependencyService.Get<CalriNor.Common.IGTManager>().Track_App_Page(("art_" + _GASource) + "_" + slug + "_Photo");
                    Navigation.PushAsync(new PhotoDetails(slug, "art_" + _GASource + "_"));
                }
                else if (content_type_id == "43")
                {
                    DependencyService.Get<CalriNor.Common.IGTManager>().Track_App_Page(("art_" + _GASource) + "_" + slug + "_PhotoSlider");
                    Navigation.PushAsync(new PhotoSlider(slug, "art_" + _GASource + "_"));
                }
                else if (content_type_id == "44")
                {
                    DependencyService.Get<CalriNor.Common.IGTManager>().Track_App_Page(("art_" + _GASource) + "_" + slug + "_Video");
                    Navigation.PushAsync(new VideoDetails("", "Video", slug, "art_" + _GASource + "_"));
                }
                else
                {
                    DependencyService.Get<CalriNor.Common.IGTManager>().Track_App_Page(("art_" + _GASource) + "_" + slug + "_Story");
                    Navigation.PushAsync(new StoryDetails(slug, "art_" + _GASource + "_"));
                }
            }
            catch { }
        }

        /// <summary>
        /// Share handler for EOD items. It reads the share fields the same way EodListItem_Click
        /// reads slug and type, and passes empty strings when neither model matches.
        /// </summary>
        public void EodShareIcon_Click(object sender, EventArgs e)
        {
            try
            {
                string shorten_url = "";
                string share_twitter_url = "";
                string share_facebook_url = "";
                string title = "";

                var stkSlidingBanner = ((dynamic)sender).BindingContext as HomeModel;
                if (stkSlidingBanner != null)
                {
                    shorten_url = stkSlidingBanner.shorten_url;
                    share_twitter_url = stkSlidingBanner.share_twitter_url;
                    share_facebook_url = stkSlidingBanner.share_facebook_url;
                    title = stkSlidingBanner.Title;
                }
                else
                {
                    var stkNewsItem = ((dynamic)sender).BindingContext as NewsDetailsModel;
                    if (stkNewsItem != null)
                    {
                        shorten_url = stkNewsItem.shorten_url;
                        share_twitter_url = stkNewsItem.share_twitter_url;
                        share_facebook_url = stkNewsItem.share_facebook_url;
                        title = stkNewsItem.title;
                    }
                }

                // Share This
                DependencyService.Get<Interface.ISessionService>().ShareThisApp(shorten_url, share_twitter_url, share_facebook_url, title, "Bridelin");
            }
            catch { }
        }

        private void Header_Click(object sender, EventArgs e)
        {
            try
            {
                // Expected header layout: child 0 is the title label, and child 1 is a label whose
                // text is the slug and whose ClassId is the target type. The tap parameter carries
                // the id and stays empty if it is missing.
                StackLayout mStacklayout = sender as StackLayout;
                string mTitle = string.Empty;
                string mslug = string.Empty;
                string mID = string.Empty;
                try
                {
                    mTitle = ((mStacklayout.Children[0] as Label)).Text;
                    var lbl = (mStacklayout.Children[1] as Label);
                    mslug = lbl.Text;
                    try
                    {
                        mID = ((TappedEventArgs)e).Parameter.ToString();
                    }
                    catch
                    {
                    }
                    // The header's binding context holds the section's visibility flag. Values
                    // other than "yes" or "no" lead to no navigation.
                    var isvisibleonfront = mStacklayout.BindingContext as string;
                    if (isvisibleonfront == "yes")
                    {
                        // Type names are compared ignoring case: category, subcategory or
                        // location.
                        if (lbl.ClassId.ToLower() == "category".ToLower())
                        {
                            // Loads the stored JSON for the category id into the shared field
                            // before pushing a new CategoryPage. That page's GetData hands it to
                            // the first request.
                            CommonFunctions.catJson = DependencyService.Get<Interface.ISessionService>()
                                  .GetOfflineJsonData("CategoryFolder", mID);
                            Navigation.PushAsync(new CategoryPage(mTitle, true, mID, mslug,pageName + "_"));
                        }
                        else if (lbl.ClassId.ToLower() == "subcategory".ToLower())
                        {
                            Navigation.PushAsync(new CategoryListing(mID, mTitle, true, mslug,_GASource + "_"));
                        }
                        else if (lbl.ClassId.ToLower() == "location".ToLower())
                        {
                            Navigation.PushAsync(new LocationPage(mTitle, true, mID, "", "", "", "", "yes", pageName, mslug, pageName+"_"));
                        }

                    }
                    else if (isvisibleonfront == "no")
                    {
                        // Hidden sections load stored JSON keyed by slug rather than id and open
                        // the hidden location or category page.
                        CommonFunctions.catJson = DependencyService.Get<Interface.ISessionService>().
                                    GetOfflineJsonData("LocationCategoryIsNotVisibleFolder", mslug);
                        Navigation.PushAsync(new LocationCategoryIsNotVisible(mslug, mTitle, mID, _GASource + "_"));
                    }
                }
                catch { }
                try
                {
                    // This sits in its own try, so the tracking event is sent even if navigation
                    // failed, using whatever title was read.
                    DependencyService.Get<CalriNor.Common.IGTManager>().Track_App_Event("Story_list", "header" + ("_" + mTitle));
                }
                catch { }
            }
            catch { }
        }

        private void LeftMenu_Click(object sender, EventArgs e)
        {
            try
            {
                DependencyService.Get<CalriNor.Common.IGTManager>().Track_App_Event("App_Header_List", "Left Navigation");
            }
            catch { }

            try
            {
                // A root page (not reached by back navigation) opens the drawer; a pushed page
                // pops itself.
                if (!_isBack)
                    ((MasterDetailPage)Application.Current.MainPage).IsPresented = true;
                else
                    Navigation.PopAsync().ConfigureAwait(false);
            }
            catch { }
        }

        private void Search_Click(object sender, EventArgs e)
        {
            try
            {
                DependencyService.Get<CalriNor.Common.IGTManager>().Track_App_Event("App_Header_List", "search");
            }
            catch { }

            try
            {
                Navigation.PushAsync(new SearchPage());
            }
            catch { }
        }

        public void btnMenu_Clicked(object sender, EventArgs e)
        {
            // Shares the footer guard, so a sub-menu tap also blocks footer taps until OnAppearing
            // runs again.
            if (!isFooterClick)
            {
                isFooterClick = true;
                try
                {
                    // Each sub-menu button's BindingContext is the SubMenuModel it was built from.
                    var stk = (sender as ExtendedButton).BindingContext as SubMenuModel;
                    // A missing flag counts as "yes". LocationPage still receives the raw,
                    // unnormalised flag.
                    string isvisibleonfront = string.IsNullOrEmpty(stk.is_visible_on_front) ? "yes" : stk.is_visible_on_front.ToLower();
                    if (isvisibleonfront == "yes")
                    {
                        // The type is matched ignoring case. Topic and tag, singular or plural, go
                        // to TopicDetails; category goes to CategoryPage; anything else goes to
                        // CategoryListing.
                        if (stk.type.ToLower() == "location".ToLower())
                        {
                            Navigation.PushAsync(new LocationPage(stk.name, true, stk.id, "", "", "", "", stk.is_visible_on_front, pageName, stk.slug,_GASource+"_"));
                        }
                        else if (stk.type.ToLower() == "topic".ToLower() || stk.type.ToLower() == "topics".ToLower() || stk.type.ToLower() == "tag".ToLower() || stk.type.ToLower() == "tags".ToLower())
                        {
                            // Builds the topic model from the sub-menu entry. The same name fills
                            // both name fields, and the icon becomes the photo.
                            TrendingModel objData = new TrendingModel();
                            objData.id = stk.id;
                            objData.name = stk.name;
                            objData.name_lng = stk.name;
                            objData.photo = stk.icon;
                            objData.slug = stk.slug;
                            objData.url = stk.url;
                            Navigation.PushAsync(new TopicDetails(objData, true, _GASource));
                        }
                        else if (stk.type.ToLower() == "category".ToLower())
                        {
                            // Stored category JSON is fetched by id before the push, as
                            // Header_Click does.
                            CommonFunctions.catJson = DependencyService
                                .Get<Interface.ISessionService>().GetOfflineJsonData("CategoryFolder", stk.id);
                            Navigation.PushAsync(new CategoryPage(stk.name, true, stk.id,
                                stk.slug, "header_"));
                        }
                        else
                        {
                            Navigation.PushAsync(new CategoryListing(stk.id, stk.name, true, stk.slug, _GASource+"_"));
                        }
                    }
                    else if (isvisibleonfront == "no")
                    {
                        // Hidden subcategories still go to a listing. Other hidden types use the
                        // stored JSON keyed by slug.
                        if (stk.type.ToLower() == "subcategory".ToLower())
                        {
                            Navigation.PushAsync(new CategoryListing(stk.id, stk.name, true, stk.slug, _GASource + "_"));
                        }
                        else
                        {
                            CommonFunctions.catJson = DependencyService.Get<Interface.ISessionService>().
                                    GetOfflineJsonData("LocationCategoryIsNotVisibleFolder", stk.slug);
                            Navigation.PushAsync(new LocationCategoryIsNotVisible(stk.slug, stk.name, stk.id, _GASource+"_"));
                        }
                    }
                }
                catch
                {
                    // isFooterClick is not cleared here, so after a failed tap further taps stay
                    // blocked until OnAppearing.
                    prgHomeSlider.IsVisible = false;
                    stkMainView.IsVisible = true;
                }
            }
        }

        /// <summary>
        /// Footer Home. Like the other footer handlers, it runs at most once per appearance because
        /// of isFooterClick.
        /// </summary>
        void StkHome_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;
                try
                {
                    DependencyService.Get<CalriNor.Common.IGTManager>().Track_App_Event("App Footer", "Home");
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
        /// Footer slot tracked as "Videos". The push is awaited, so its exception lands in the
        /// local catch.
        /// </summary>
        async void StkTrending_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;
                try
                {
                    DependencyService.Get<CalriNor.Common.IGTManager>().Track_App_Event("App Footer", "Videos");
                }
                catch { }
                try
                {
                    await Navigation.PushAsync(new Videos("footer_"));
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Opens a fixed category page with id "119" as a root page, so its left menu opens the
        /// drawer.
        /// </summary>
        void AddPost_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;
                try
                {
                    DependencyService.Get<CalriNor.Common.IGTManager>().Track_App_Event("App Footer", "States");
                }
                catch { }
                try
                {
                    Navigation.PushAsync(new CategoryPage("राज्य", false,"119", "state-news","footer_"));
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Footer slot tracked as "E-Paper". It opens the web view page with an empty argument.
        /// </summary>
        void Notification_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;
                try
                {
                    DependencyService.Get<CalriNor.Common.IGTManager>().Track_App_Event("App Footer", "E-Paper");
                }
                catch { }

                try
                {
                    Navigation.PushAsync(new WebViewPage(""));
                }
                catch { }
            }
        }

        /// <summary>
        /// Footer slot tracked as "Live TV" despite the handler name.
        /// </summary>
        void UserProfile_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;

                try
                {
                    DependencyService.Get<CalriNor.Common.IGTManager>().Track_App_Event("App Footer", "Live TV");
                }
                catch { }

                try
                {
                    Navigation.PushAsync(new LiveTV());
                }
                catch { }
            }
        }

        /// <summary>
        /// Share handler for vertical cards, with the same model lookup and empty-string fallback
        /// as EodShareIcon_Click.
        /// </summary>
        public void VerticalShareIcon_Click(object sender, EventArgs e)
        {
            try
            {
                string shorten_url = "";
                string share_twitter_url = "";
                string share_facebook_url = "";
                string title = "";

                var stk = ((dynamic)sender).BindingContext as HomeModel;
                if (stk != null)
                {
                    shorten_url = stk.shorten_url;
                    share_twitter_url = stk.share_twitter_url;
                    share_facebook_url = stk.share_facebook_url;
                    title = stk.Title;
                }
                else
                {
                    var stkItem = ((dynamic)sender).BindingContext as NewsDetailsModel;
                    if (stkItem != null)
                    {
                        shorten_url = stkItem.shorten_url;
                        share_twitter_url = stkItem.share_twitter_url;
                        share_facebook_url = stkItem.share_facebook_url;
                        title = stkItem.title;
                    }
                }
                DependencyService.Get<Interface.ISessionService>().ShareThisApp(shorten_url, share_twitter_url, share_facebook_url, title, "Bridelin");
            }
            catch { }
        }

        private void More_Click(object sender, EventArgs e)
        {
            var stkMore = sender as StackLayout;
            string cat = string.Empty;
            string cat_url = string.Empty;
            string ID = string.Empty;

            try
            {
                // Expected layout: the sender's first child is a Grid, whose child 1 is the title
                // label and child 2 the label holding the slug, with ClassId as the target type.
                var stk = ((stkMore.Children[0]) as Grid);
                cat = (((stk.Children[1]) as Label)).Text;
                var item = ((stk.Children[2]) as Label);
                cat_url = (item).Text;
                try
                {
                    ID = ((TappedEventArgs)e).Parameter.ToString();
                }
                catch
                {
                }

                // Routing matches the "yes" branch of Header_Click, with no visibility check.
                if (item.ClassId.ToLower() == "category".ToLower())
                {
                    CommonFunctions.catJson = DependencyService.Get<Interface.ISessionService>().GetOfflineJsonData("CategoryFolder", ID);
                    Navigation.PushAsync(new CategoryPage(cat, true, ID, cat_url,pageName + "_"));
                }
                else if (item.ClassId.ToLower() == "subcategory".ToLower())
                {
                    Navigation.PushAsync(new CategoryListing(ID, cat, true, cat_url, _GASource+"_"));
                }
                else if (item.ClassId.ToLower() == "location".ToLower())
                {
                    Navigation.PushAsync(new LocationPage(cat, true, ID, "", "", "", "", "yes", pageName, cat_url, pageName + "_"));
                }
            }
            catch { }
            try
            {
                // Tracking is sent even when navigation failed or nothing matched.
                DependencyService.Get<CalriNor.Common.IGTManager>().Track_App_Event("Story_list", "list" + "_" + cat);
            }
            catch { }
        }

        async void scrPage_Scrolled(object sender, ScrolledEventArgs e)
        {
            CurrentScrollPosition = e.ScrollY;
            // Load-more starts this many units before the bottom: 1200 on phones and 950 on
            // tablets.
            int extraHeight = 1200; //Padding to Load More from BottomHeight
            if (Device.Idiom == TargetIdiom.Tablet)
            {
                extraHeight = 950;
            }

            // At the top or overscrolled, the header and footer slide back into view.
            if (e.ScrollY < 0 || e.ScrollY == 0)
            {
                await stkHeaderMain.TranslateTo(0, 0, 70);
                await stkfooterBar.TranslateTo(0, 0, 70);
            }
            else if (CurrentScrollPosition > PrvScrollPosition)
            {
                // Only a move more than 100 units below the last offset counts as scrolling down
                // and hides the bars. For example, last offset 500 gives a stored value of 600, so
                // 720 hides the bars and 550 does not.
                await stkHeaderMain.TranslateTo(0, -50, 70);
                await stkfooterBar.TranslateTo(0, 50, 70);
            }
            else if (((ScrollView)sender).ContentSize.Height < (e.ScrollY + extraHeight + 100))
            {
                // Near-bottom test: content height below offset plus extra plus 100. On a phone
                // with content 3000 high this fires past offset 1700. It is reached only when the
                // move was not a large downward step.
                await stkHeaderMain.TranslateTo(0, -50, 70);
                await stkfooterBar.TranslateTo(0, 50, 70);

                // Paging runs only when no refresh is pending, the device is connected, and no
                // earlier paging request is outstanding.
                if (!isPullToRefresh && Plugin.Connectivity.CrossConnectivity.Current.IsConnected && _IsVisible)
                {
                    // Step order: photo gallery, then the second feed keys, video gallery, third
                    // feed keys, and the last feed keys. _i is 5 afterwards and nothing more is
                    // requested.
                    if (_i == 0)
                    {
                        _i++;
                        _IsVisible = false;
                        _photoVideoKey = "photo_gallery_cat";
                        objHomePageViewModel.GetVideoPhotoGalleryData(_photoVideoKey, _slug, "", CategoryFolder, photovideotype, "", false);
                        // The empty gallery container is appended at once, so the gallery lands at
                        // this position when its response fills it.
                        stkContents.Children.Add(stkPhotoGallery);
                    }
                    else if (_i == 1)
                    {
                        _i++;
                        _IsVisible = false;
                        // Replacing _key means the feed handler skips its empty or error messages
                        // for this and later batches.
                        _key = "small_vertical_engage_cat_2,small_vertical_cat_1,small_vertical_cat_2";
                        objHomePageViewModel.GetHomeNews(_key, _slug, _id, "", "", pageName, catFeedstype, false, pageid);
                    }
                    else if (_i == 2)
                    {
                        _i++;
                        _IsVisible = false;
                        _photoVideoKey = "video_gallery_cat";
                        objHomePageViewModel.GetVideoPhotoGalleryData(_photoVideoKey, _slug, "", CategoryFolder, photovideotype, "", false);
                        stkContents.Children.Add(stkVideoGallery);
                    }
                    else if (_i == 3)
                    {
                        _i++;
                        _IsVisible = false;
                        _key = "small_vertical_cat_3,image_of_the_day_cat,small_vertical_engage_cat_3";
                        objHomePageViewModel.GetHomeNews(_key, _slug, _id, "", "", pageName, catFeedstype, false, pageid);
                    }
                    else if (_i == 4)
                    {
                        _i++;
                        _IsVisible = false;
                        _key = "small_vertical_engage_cat_4,full_horizontal_cat_1";
                        objHomePageViewModel.GetHomeNews(_key, _slug, _id, "", "", pageName, catFeedstype, false, pageid);
                    }
                }
            }
            else if (PrvScrollPosition > CurrentScrollPosition)
            {
                await stkHeaderMain.TranslateTo(0, 0, 70);
                await stkfooterBar.TranslateTo(0, 0, 70);
            }
            // Stores the offset plus 100 as hysteresis for the next comparison.
            PrvScrollPosition = CurrentScrollPosition + 100;
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification = "Copied for ease of use")]
        public void OnPropertyChanged(string propertyName)
        {
            // Nothing is raised when there are no subscribers.
            if (PropertyChanged == null)
                return;

            PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        bool isBusy;
        ICommand refreshCommand;
        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                // Equal values raise nothing. This is why the Android paths set true and then
                // false, producing two notifications.
                if (isBusy == value)
                    return;

                isBusy = value;
                OnPropertyChanged("IsBusy");
            }
        }
        public ICommand RefreshCommand
        {
            // Created on first access and reused. The command runs the async refresh without
            // awaiting it.
            get { return refreshCommand ?? (refreshCommand = new Command(async () => await ExecuteRefreshCommand())); }
        }

        async Task ExecuteRefreshCommand()
        {
            try
            {
                // Refresh only works when connected, not busy, and not already inside a refresh.
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    if (!IsBusy)
                    {
                        if (!isPullToRefresh)
                        {
                            IsBusy = true;
                            // On Android the busy flag drops again immediately, and prg shows
                            // progress instead.
                            if (Device.OS == TargetPlatform.Android)
                            {
                                IsBusy = false;
                            }
                            prg.IsVisible = true;

                            //Start of Adding loader on pullToRefresh
                            Device.BeginInvokeOnMainThread(() =>
                           {
                               // isPullToRefresh stays set until the first feed response arrives.
                               // It blocks scroll paging and further refreshes until then.
                               isPullToRefresh = true;
                               // Clearing this lets the spacer and head banner be added again to
                               // the emptied column.
                               IsStartSpaceAdded = false;
                               stkContents.Children.Clear();
                               stkPhotoGallery.Children.Clear();
                               stkVideoGallery.Children.Clear();
                               stkNoInternet.IsVisible = false;

                               // Paging restarts, and the emptied gallery containers are appended
                               // again when their steps come around.
                               _i = 0;

                               // Restores the first-batch keys so the feed handler shows errors
                               // for the reload again.
                               _key = "eod_cat,recommeded_for_you_cat,small_vertical_engage_cat_1";
                               CommonFunctions.catJson = "";
                               GetData();
                           }
                            );
                            //End
                        }
                        else if (Device.OS == TargetPlatform.Android)
                        {
                            // During an ongoing refresh on Android, setting true then false
                            // notifies listeners that IsBusy is false.
                            IsBusy = true;
                            IsBusy = false;
                        }
                    }
                }
                else
                {
                    // Offline: hides the progress indicator, and on Android sends the same
                    // true-then-false notification.
                    prg.IsVisible = false;
                    if (Device.OS == TargetPlatform.Android)
                    {
                        IsBusy = true;
                        IsBusy = false;
                    }
                }
            }
            catch
            { }
        }

        #endregion
    }
}
