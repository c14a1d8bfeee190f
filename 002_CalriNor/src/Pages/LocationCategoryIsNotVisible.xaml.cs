/*
 * Shows a list of content cards for one slug, with an optional submenu, a hidden-on-scroll header
 * and footer, infinite scrolling and pull to refresh. On the first appearance the page builds its
 * header and footer and calls GetData. GetData binds a submenu from the cached menu, or asks
 * MenuViewModel for it, and asks CategoryPageViewModel for the first page of items. Results come
 * back through the two GetNetworkFeedHandle events. The item handler either redirects to another
 * page or appends cards after a one-time spacer and banner. Paging and refresh share _start,
 * _limit, isloading, isPagingEnable and isPullToRefresh, and every header, footer and submenu tap
 * sets isFooterClick, which allows one footer or submenu navigation until the page appears again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using FFImageLoading.Forms;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using Refractored.XamForms.PullToRefresh;
using CalriNor.Common;
using CalriNor.Controls;
using CalriNor.Interface;
using CalriNor.Model;
using CalriNor.ViewModel;
using Xamarin.Forms;

namespace CalriNor.Pages
{
    public partial class LocationCategoryIsNotVisible : ContentPage, INotifyPropertyChanged
    {
        //Screen Name - LocationCategoryIsNotVisible
        private bool _OnAppearing = true;
        /// <summary>
        /// Builds every generated view on this page: header, footer, submenu and the card list
        /// added for each response.
        /// </summary>
        private CardsLibrary objCardsLibrary = new CardsLibrary();
        /// <summary>
        /// Its GetSubCategoryNewData results arrive asynchronously in
        /// objHomePageViewModel_GetNetworkFeedHandle, never as a return value.
        /// </summary>
        private CategoryPageViewModel objCategoryPageViewModel = new CategoryPageViewModel();
        /// <summary>
        /// After each scroll event this is set to the new ScrollY plus 100, so a downward move
        /// counts as "down" only when it goes more than 100 past the last position.
        /// </summary>
        private double PrvScrollPosition = 0;
        private double CurrentScrollPosition = 0;

        //Paging
        private string _slug;
        private string _story_type;
        private string _name;
        /// <summary>
        /// Passed to the card list and used as the key for later page requests, while the first
        /// request is keyed by _slug.
        /// </summary>
        private string _id;
        /// <summary>
        /// 1-based item offset; each page adds _limit, so with the default 10 requests start at 1,
        /// 11, 21, and after a reconnect sets _limit to 8 they start at 1, 9, 17.
        /// </summary>
        private int _start = 1;
        private int _limit = 10;
        private int haveData = 0;
        /// <summary>
        /// Paging gate: cleared when a page request is sent and set again only when a non-empty
        /// page arrives, so at most one page request is outstanding and an empty page stops further
        /// paging.
        /// </summary>
        private bool isloading = true;
        private bool IsScrolled = false;

        /// <summary>
        /// Holds the spacer, head banner and card lists in that order; it becomes scrPage's content
        /// on the first appearance.
        /// </summary>
        private StackLayout stkContents = new StackLayout {Spacing=10,Padding = new Thickness(10, 0, 0, 0),VerticalOptions = LayoutOptions.FillAndExpand,HorizontalOptions = LayoutOptions.FillAndExpand };  //For Content  

        //for api call cache
        private string pageName = "LocationCategoryIsNotVisible";  // this is for page api call
        private string ApiType = "IsNotVisibleData"; // cache weather User Choice api count
        private string menuName = "MenuPageApp";
        /// <summary>
        /// Cache folder passed with each page request; btnMenu_Clicked reads cached JSON from a
        /// folder of the same literal name before opening another instance of this page.
        /// </summary>
        private string folderName = "LocationCategoryIsNotVisibleFolder";
        private DateTime lastSavedDateTime = DateTime.Now.ToLocalTime().AddDays(-1);

        /// <summary>
        /// Stays false until the first non-empty page arrives, so the scroll handler cannot request
        /// page two before page one is shown.
        /// </summary>
        private bool isPagingEnable = false;
        /// <summary>
        /// True from the start of a pull to refresh until a non-empty page arrives online; while
        /// set, paging and further refreshes are blocked.
        /// </summary>
        private bool isPullToRefresh = false;
        private MenuViewModel objMenuViewModel = new MenuViewModel();
        /// <summary>
        /// Makes SetStartSpacing add the spacer and banner once per content build; refresh resets
        /// it because it clears stkContents.
        /// </summary>
        public bool IsStartSpaceAdded = false;
        /// <summary>
        /// Lower-cased concatenation of the GASource argument and the name, used as the analytics
        /// page name, as the source prefix for pages opened from here, and as the "left_nav" switch
        /// between drawer and back-button behaviour.
        /// </summary>
        private string _GASource = string.Empty;
        /// <summary>
        /// Set by the first header, footer or submenu tap and reset only in OnAppearing, so double
        /// taps cannot push two pages.
        /// </summary>
        private bool isFooterClick = false;
        private bool isBusy;
        private ICommand refreshCommand;

        /// <summary>
        /// Binding pullToRefresh to the page itself lets its IsBusy and RefreshCommand bindings
        /// resolve against the properties below.
        /// </summary>
        public LocationCategoryIsNotVisible(string slug, string name, string id, string GASource) //do not add parameter(StackLayout stkheader) in this page 
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetBackButtonTitle(this, "");
            NavigationPage.SetHasBackButton(this, false);
            this.pullToRefresh.BindingContext = this;
            txtNoInternet.Text = ServerAPIConfig.Message_no_internet;
            _slug = slug;
            _GASource = GASource;
            _name = name;
            _id = id;
            try
            {
                // Example: GASource "left_nav_" with name "Delhi" gives "left_nav_delhi", which
                // matches the Contains("left_nav") checks.
                _GASource = GASource + name;
                _GASource = _GASource.ToLower();
            }
            catch
            { }

            // Clears the shared head-banner and interstitial unit IDs; SetStartSpacing reads the
            // head-banner IDs when it builds the banner.
            CommonFunctions.Android_HeadBanner_ListingUnitId = string.Empty;
            CommonFunctions.IOS_HeadBanner_ListingUnitId = string.Empty;
            CommonFunctions.Android_InterstitialUnitId = string.Empty;
            CommonFunctions.IOS_InterstitialUnitId = string.Empty;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            isFooterClick = false;
            try
            {
                // Tracks the page view on every appearance, including returns from pages pushed
                // from here.
                if (!string.IsNullOrWhiteSpace(_GASource))
                {
                    DependencyService.Get<IGTManager>().Track_App_Page(_GASource);
                }
            }
            catch
            { }
            // If MainPage is not a MasterDetailPage, the cast throws and the outer catch skips
            // every step below, including attaching the handlers.
            try
            {
                ((MasterDetailPage)Application.Current.MainPage).IsGestureEnabled = true;

                // Connectivity is attached here and removed in OnDisappearing. The view-model
                // handlers stay while the page is hidden, so responses still arrive; each is removed
                // before it is added, so no response is handled twice.
                CrossConnectivity.Current.ConnectivityChanged += Current_ConnectivityChanged;
                objCategoryPageViewModel.GetNetworkFeedHandle -= objHomePageViewModel_GetNetworkFeedHandle;
                objCategoryPageViewModel.GetNetworkFeedHandle += objHomePageViewModel_GetNetworkFeedHandle;
                objMenuViewModel.GetNetworkFeedHandle -= objMenuViewModel_GetNetworkFeedHandle;
                objMenuViewModel.GetNetworkFeedHandle += objMenuViewModel_GetNetworkFeedHandle;

                // True only until the first OnDisappearing, so coming back from a pushed page only
                // reveals the existing content and reloads nothing.
                if (_OnAppearing)
                {
                    try
                    {
                        stkContents.Children.Clear();
                        scrPage.Content = stkContents;
                        // Pages opened from the left navigation pass false as the third Header
                        // argument and the others pass true; LeftMenu_Click makes the same split
                        // between opening the drawer and popping.
                        if(_GASource.Contains("left_nav_"))
                        {
                            stkHeader.Children.Add(objCardsLibrary.Header(_name, pageName, false, LeftMenu_Click, null, Search_Click, null,false));
                        }
                        else
                        {
                            stkHeader.Children.Add(objCardsLibrary.Header(_name, pageName, true, LeftMenu_Click, null, Search_Click, null, false));
                        }
                        // Argument order matters: FooterMenu1's five callbacks are bound
                        // positionally to these handlers.
                        stkBottomBar.Children.Add(objCardsLibrary.FooterMenu1(StkHome_Click, StkTrending_Click, AddPost_Click,UserProfile_Click, Notification_Click));
                        GetData();
                    }
                    catch { }
                }
                else
                {
                    // Later appearances hide the loader and show whatever content was already
                    // built.
                    prgHomeSlider.IsVisible = false;
                    stkMainView.IsVisible = true;
                }
            }
            catch { }
        }

        /// <summary>
        /// Only the connectivity handler is detached here; clearing _OnAppearing makes the next
        /// OnAppearing skip the rebuild, and GC.Collect forces a collection when the page leaves.
        /// </summary>
        protected override void OnDisappearing()
        {
            try
            {
                CrossConnectivity.Current.ConnectivityChanged -= Current_ConnectivityChanged;
                _OnAppearing = false;
                this.BindingContext = null;
                base.OnDisappearing();
                GC.Collect();
            }
            catch { }
        }


        //get parameter
        private void GetData()
        {
            // Always reads the "MenuAppPancake" cache; bindMenu later picks the main or pancake
            // list from that model based on _GASource.
            try
            {
                // remove all contents  
                stkContents.Children.Clear();

                if (!_GASource.Contains("left_nav"))
                {
                    menuName = "MenuApp";
                }
                else if(_GASource.Contains("left_nav"))
                {
                    menuName = "MenuAppPancake";
                }
                // offline menu 
                try
                {
                    // When the cached menu exists, bindMenu runs before the page request below is
                    // sent, so stkMenu.IsVisible is already settled when SetStartSpacing reads it
                    // for the spacer height.
                    MenuModel objcityModel = DependencyService.Get<ISessionService>().GetSaveMenuoffData("MenuAppPancake"); //province Json also for menu and semenu
                    if (objcityModel != null)
                    {
                        bindMenu(objcityModel);
                    }
                    else
                    {
                        // With no cached menu the menu is fetched, and the result arrives later in
                        // objMenuViewModel_GetNetworkFeedHandle.
                        objMenuViewModel.GetMenuData("MenuFolder", "MenuAppPancake", "app", "");
                    }
                }
                catch { }

                // The first page passes _slug as the key and CommonFunctions.catJson, which
                // btnMenu_Clicked fills before pushing this page; paging requests pass _id and an
                // empty string instead.
                objCategoryPageViewModel.GetSubCategoryNewData("", _slug, _start, _limit, "", folderName, _slug, CommonFunctions.catJson);

                // The request is still issued when offline; this only shows the no-internet banner
                // and hides the loader.
                if (!CrossConnectivity.Current.IsConnected)
                {
                    txtNoInternet.Text = ServerAPIConfig.Message_no_internet;
                    stkNoInternet.IsVisible = true;
                    prgHomeSlider.IsVisible = false;
                }
            }
            catch
            { }
        }

        //connection Check
        private void Current_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            try
            {
                // On reconnect the page reloads only if nothing was ever added to stkContents;
                // content already shown is kept.
                if (e.IsConnected)
                {
                    isPullToRefresh = false;
                    stkNoInternet.IsVisible = false;
                    if (stkContents.Children.Count <= 0)
                    {
                        prgHomeSlider.IsVisible = true;
                        stkMainView.IsVisible = false;
                        _start = 1;
                        // Clearing catJson makes GetData pass an empty cached JSON, and the
                        // smaller limit shifts later offsets to steps of 8.
                        _limit = 8;
                        CommonFunctions.catJson = "";
                        GetData();
                    }
                }
                else
                {
                    // Losing the connection hides the paging loader and stops the refresh spinner.
                    prg.IsVisible = false;
                    IsBusy = false;
                    stkNoInternet.IsVisible = true;
                }
            }
            catch { }
        }


        //Dismiss no internet message
        private void btn_DismissNoInternet(object sender, EventArgs e)
        {
            stkNoInternet.IsVisible = false;
        }


        //Page data
        private void objHomePageViewModel_GetNetworkFeedHandle(object sender, EventArgs e)
        {
            // A response that is not a CategoryPageModel skips all processing but still hides the
            // loader below.
            try
            {
                CategoryPageModel objPhotoAndVideoModel = e as CategoryPageModel;
                if (objPhotoAndVideoModel != null)
                {
                    // server data check
                    if (objPhotoAndVideoModel.status == "error")
                    {
                        txtNoInternet.Text = objPhotoAndVideoModel.msg;
                        stkNoInternet.IsVisible = true;
                    }
                    // Called before any cards are added, so the spacer and banner always sit at
                    // the top of stkContents.
                    SetStartSpacing();


                    //type_info redirect 
                    if (objPhotoAndVideoModel.type_info != null)
                    {
                        string pageType = objPhotoAndVideoModel.type;

                        // Only the first type_info entry is used; an empty is_visible_on_front
                        // counts as "yes", and "no" or any other value falls through to normal
                        // card binding.
                        if (objPhotoAndVideoModel.type_info != null && objPhotoAndVideoModel.type_info.Count > 0)
                        {
                            NewsDetailsModel obj = objPhotoAndVideoModel.type_info[0];
                            string IsvisibleType = string.Empty;
                            IsvisibleType = string.IsNullOrEmpty(obj.is_visible_on_front) ? "yes" : obj.is_visible_on_front.ToLower();
                            if (IsvisibleType == "yes")
                            {
                                // A null type throws here, and the outer catch hides the loader
                                // without binding cards.
                                if (pageType.ToLower() == "category".ToLower())
                                {
                                    CommonFunctions.catJson = DependencyService.Get<ISessionService>().GetOfflineJsonData("CategoryFolder", obj.id);
                                    Navigation.PushAsync(new CategoryPage(obj.name, true, obj.id, obj.slug,"map_"));
                                }
                                else if (pageType.ToLower() == "loc".ToLower())
                                {
                                    Navigation.PushAsync(new LocationPage(obj.name, true, obj.id, "", "", "", "", obj.is_visible_on_front, pageName, obj.slug,"map_"));
                                }
                                else if (pageType.ToLower() == "subcategory".ToLower())
                                {
                                    Navigation.PushAsync(new CategoryListing(obj.id, obj.name, true, obj.slug,"map_"));
                                }

                                // Runs after any redirect, and also when the type matches none of
                                // the three; it removes the page second from the top of the stack
                                // at that moment.
                                Navigation.RemovePage(this.Navigation.NavigationStack[this.Navigation.NavigationStack.Count - 2]);// for only pop page
                                
                                // Returning skips card binding and the loader-hiding steps after
                                // this block.
                                return;
                            }
                        }
                    }

                    //type_info redirect


                    if (objPhotoAndVideoModel.data != null && objPhotoAndVideoModel.data.Count > 0)
                    {
                        haveData = 1;
                        // Stores this response's ad models in shared state for other code to read.
                        CommonFunctions.adModels = objPhotoAndVideoModel.adModels;
                        if (!CrossConnectivity.Current.IsConnected)
                        {
                            haveData = 0;
                        }
                        // Reopens the paging gate that scrPage_Scrolled closed when it sent this
                        // request.
                        isloading = true;
                        if (isPullToRefresh)
                        {
                            if (CrossConnectivity.Current.IsConnected)
                            {
                                isPullToRefresh = false;
                            }
                        }
                        // Each page is appended as a new card list below the earlier ones, never
                        // replacing them.
                        stkContents.Children.Add(objCardsLibrary.PhotoVideobycatloc("", PhotoVideobycatlocItem_Click, objPhotoAndVideoModel.data, _id));
                        isPagingEnable = true;  // this is for upTo 1000 articles paging enable
                        prg.IsVisible = false;
                        IsBusy = false;
                    }
                    else
                    {
                        //dont need to use DATA API is [] OR <Null>, Scroll to the bottom In Last no Loader is towards end, First and Pull and Refresh Internet
                        if (CrossConnectivity.Current.IsConnected)
                        {
                            // An empty page while online shows the shared error message and leaves
                            // isloading false, which stops paging; an empty page while offline
                            // changes nothing here.
                            txtNoInternet.Text = CommonFunctions.ErrorMessage;
                            stkNoInternet.IsVisible = true;
                            prgHomeSlider.IsVisible = false;

                            isPullToRefresh = false;
                            prg.IsVisible = false;
                            IsBusy = false;
                        }
                    }
                }


                prgHomeSlider.IsVisible = false;
                stkMainView.IsVisible = true;

                // interstitial Ad call OnScreenLoad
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
            catch
            {
                prgHomeSlider.IsVisible = false;
                stkMainView.IsVisible = true;
            }
        }


        //item click
        private void PhotoVideobycatlocItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The tapped card's StackLayout carries its NewsDetailsModel; a null binding
                // throws and the catch ignores the tap.
                StackLayout stk = (StackLayout)sender;
                NewsDetailsModel objPhotoVideoCatBind = stk.BindingContext as NewsDetailsModel;

                // content_type_id picks the destination: "41" story, "42" photo, "43" photo
                // slider, "44" video, anything else story. Example: _GASource "left_nav_delhi" and
                // slug "abc" track "art_left_nav_delhi_abc_Photo" for type "42".
                if (objPhotoVideoCatBind.content_type_id == "41")
                {
                    try
                    {
                        DependencyService.Get<IGTManager>().Track_App_Page("art_" + _GASource + "_" + objPhotoVideoCatBind.slug + "_" + "Story");
                    }
                    catch { }
                    Navigation.PushAsync(new StoryDetails(objPhotoVideoCatBind.slug,"art_"+_GASource+"_"));
                }
                else if (objPhotoVideoCatBind.content_type_id == "42")
                {
                    try
                    {
                        DependencyService.Get<IGTManager>().Track_App_Page("art_" + _GASource + "_" + objPhotoVideoCatBind.slug + "_" + "Photo");
                    }
                    catch { }
                    Navigation.PushAsync(new PhotoDetails(objPhotoVideoCatBind.slug, "art_" + _GASource + "_"));
                }
                else if (objPhotoVideoCatBind.content_type_id == "43")
                {
                    try
                    {
                        DependencyService.Get<IGTManager>().Track_App_Page("art_" + _GASource + "_" + objPhotoVideoCatBind.slug + "_" + "PhotoSlider");
                    }
                    catch { }
                    Navigation.PushAsync(new PhotoSlider(objPhotoVideoCatBind.slug, "art_" + _GASource + "_"));
                }
                else if (objPhotoVideoCatBind.content_type_id == "44")
                {
                    try
                    {
                        DependencyService.Get<IGTManager>().Track_App_Page("art_" + _GASource + "_" + objPhotoVideoCatBind.slug + "_" + "Video");
                    }
                    catch { }
                    Navigation.PushAsync(new VideoDetails("", "Video", objPhotoVideoCatBind.slug, "art_" + _GASource + "_"));
                }
                else
                {
                    try
                    {
                        DependencyService.Get<IGTManager>().Track_App_Page("art_" + _GASource + "_" + objPhotoVideoCatBind.slug + "_" + "Story");
                    }
                    catch { }
                    Navigation.PushAsync(new StoryDetails(objPhotoVideoCatBind.slug, "art_" + _GASource + "_"));
                }
            }

            catch { }
        }


        // Header
        void LeftMenu_Click(object sender, EventArgs e)
        {

            try
            {
                DependencyService.Get<IGTManager>().Track_App_Event("App_Header_List", "Left Navigation");
            }
            catch
            { }
            try
            {
                // Pages opened from the left navigation open the drawer; any other page pops back.
                if (_GASource.Contains("left_nav"))
                {
                    ((MasterDetailPage)Application.Current.MainPage).IsPresented = true;
                }
                else
                {
                    Navigation.PopAsync().ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            {
            }
        }

        void Search_Click(object sender, EventArgs e)
        {
            try
            {
                DependencyService.Get<IGTManager>().Track_App_Event("App_Header_List", "search");
            }
            catch
            { }
            try
            {
                Navigation.PushAsync(new SearchPage());
            }
            catch (Exception ex)
            {
            }
        }
        //Footer
        void StkHome_Click(object sender, EventArgs e)
        {
            // Each footer handler is guarded by isFooterClick, so the first footer tap wins until
            // the page appears again.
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
                    // The pop is not awaited, so HomePage is pushed while the pop to root is still
                    // running.
                    Navigation.PopToRootAsync().ConfigureAwait(false);
                    Navigation.PushAsync(new HomePage(""));
                }
                catch (Exception ex)
                {
                }
            }
        }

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
                { }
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
        /// Despite its name, this tracks "States" and opens the state-news category with fixed id
        /// "119".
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
                { }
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
        /// Despite its name, this tracks "E-Paper", pops to root without awaiting and then pushes
        /// WebViewPage.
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
                { }
                try
                {
                    Navigation.PopToRootAsync();
                    Navigation.PushAsync(new WebViewPage(""));
                }
                catch (Exception ex)
                {

                }
            }
        }

        /// <summary>
        /// Despite its name, this tracks "Live TV", pops to root without awaiting and then pushes
        /// LiveTV.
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
                { }
                try
                {
                    Navigation.PopToRootAsync();
                    Navigation.PushAsync(new LiveTV());
                }
                catch (Exception ex)
                {
                }
            }
        }

        //Hide and Show menu and footer 
        private async void scrPage_Scrolled(object sender, ScrolledEventArgs e)
        {
            try
            {
                //store position of scroller in variable
                CurrentScrollPosition = e.ScrollY;
                // Near-bottom margin: content counts as near its end when ContentSize.Height <
                // ScrollY + extraHeight + 100. Example on a phone: height 5000 and ScrollY 3750
                // give 3750 + 1300 = 5050, so paging may start.
                int extraHeight = 1200;
                if (Device.Idiom == TargetIdiom.Tablet)
                {
                    extraHeight = 950;
                }

                // Branch order matters: the top check wins first, then a downward jump of more
                // than 100, and only then the near-bottom paging check, so paging fires on events
                // that are not a large downward jump.
                if (e.ScrollY < 0 || e.ScrollY == 0)
                {
                    //when user at start defalt view
                    await stkHeaderMain.TranslateTo(0, 0, 70);
                    await stkfooterBar.TranslateTo(0, 0, 70);
                }
                else if (CurrentScrollPosition > PrvScrollPosition)
                {

                    // code to hide footer and menu when user scroll down
                    await stkHeaderMain.TranslateTo(0, -50, 70);
                    await stkfooterBar.TranslateTo(0, 50, 70);
                }
                else if (((ScrollView)sender).ContentSize.Height < e.ScrollY + (extraHeight + 100))
                {
                    // code to hide footer and menu when user scroll down
                    await stkHeaderMain.TranslateTo(0, -50, 70);
                    await stkfooterBar.TranslateTo(0, 50, 70);

                    //for paging when user at bottom                
                    if (!isPullToRefresh && CrossConnectivity.Current.IsConnected && isPagingEnable && isloading)
                    {
                        isloading = false;
                        // The offset is advanced before the request, so a failed or empty page is
                        // never requested again.
                        _start = _start + _limit;

                        objCategoryPageViewModel.GetSubCategoryNewData("", _slug, _start, _limit, "", folderName, _id, "");
                    }
                }
                else if (PrvScrollPosition > CurrentScrollPosition)
                {
                    // code to show footer and menu when user scroll up
                    await stkHeaderMain.TranslateTo(0, 0, 70);
                    await stkfooterBar.TranslateTo(0, 0, 70);
                }
                // Example: after ScrollY 400 the stored value is 500, so the next event hides the
                // bars only if ScrollY exceeds 500.
                PrvScrollPosition = CurrentScrollPosition + 100;
                
            }
            catch
            { }
        }

        //Pull to Refresh
        public bool IsBusy
        {
            get
            {
                return isBusy;
            }
            set
            {
                // Notifies only on a real change, which is why the Android paths set true and then
                // false to force two notifications.
                if (isBusy == value)
                { return; }
                isBusy = value;
                OnPropertyChanged("IsBusy");
            }
        }

        public ICommand RefreshCommand
        {
            get
            {
                // Created on first read and reused after that, so the bound control always gets
                // the same command.
                return refreshCommand ?? (refreshCommand = new Command(async () => await ExecuteRefreshCommand()));
            }
        }

        async Task ExecuteRefreshCommand()
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    // Returns early while a refresh is still running, so repeated pulls do not
                    // start overlapping loads.
                    if (IsBusy)
                    {
                        return;
                    }
                    if (isPullToRefresh == false)
                    {// pull to refresh  
                        IsBusy = true;
                        // On Android the spinner is stopped at once and the page loader prg shows
                        // progress instead.
                        if(Device.OS== TargetPlatform.Android)
                        { IsBusy = false; }
                        stkContents.Children.Clear();
                        prg.IsVisible = true;
                        isPullToRefresh = true;
                        isPagingEnable = true;
                        // Resetting this lets SetStartSpacing add the spacer and banner again to
                        // the cleared stkContents; _limit is left unchanged.
                        IsStartSpaceAdded = false;
                        stkNoInternet.IsVisible = false;
                        _start = 1;
                        CommonFunctions.catJson = "";
                        GetData();
                    }
                    else
                    {
                        // When a refresh is already pending, setting true and then false still
                        // pushes false to the Android control so its spinner stops.
                        if (Device.OS == TargetPlatform.Android)
                        {                          
                            IsBusy = true;
                            IsBusy = false;
                        }
                    }
                }
                else
                {
                    // When offline, the refresh is cancelled without clearing the content already
                    // shown.
                    prg.IsVisible = false;
                    isPullToRefresh = false;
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
        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(string propertyName)
        {
            // With no subscribers, nothing is raised.
            if (PropertyChanged == null)
            {
                return;
            }
            this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }


        String menuType = "menu";
        private void objMenuViewModel_GetNetworkFeedHandle(object sender, EventArgs e)
        {
            try
            {
                // A response that is not a MenuModel becomes null; bindMenu then leaves the menu
                // empty without changing its visibility.
                stkMenu.Children.Clear();
                MenuModel objMenuModel = e as MenuModel;
                bindMenu(objMenuModel);
            }
            catch (Exception ex)
            {
            }
        }

        private void bindMenu(MenuModel objMenuModel)
        {
            try
            {
                stkMenu.Children.Clear();
                if (objMenuModel != null)
                {
                    List<SubMenuModel> objSubMenu = new List<SubMenuModel>();
                    List<MainMenuModel> objMainMenuModel = new List<MainMenuModel>();
                    // The left-navigation page uses the pancake menu list and any other page uses
                    // the main list; a null list throws and leaves the menu empty.
                    if (!_GASource.Contains("left_nav"))
                    {
                        objMainMenuModel = objMenuModel.mainMenuModel;
                    }
                    else if (_GASource.Contains("left_nav"))
                    {
                        objMainMenuModel = objMenuModel.apppancakeMenuModel;
                    }
                    foreach (MainMenuModel item in objMainMenuModel)
                    {
                        // Children of every top-level item whose name equals _name, ignoring case,
                        // are merged, so two matching items give one combined submenu.
                        if (item.name.ToLower() == _name.ToLower() && item.children != null && item.children.Count > 0)
                        {
                            foreach (SubMenuModel submenu in item.children)
                            {
                                objSubMenu.Add(submenu);
                            }
                        }
                    }
                    // The submenu's visibility is read later by SetStartSpacing to choose the
                    // spacer height.
                    if(objSubMenu.Count>0)
                    {
                        stkMenu.Children.Add(objCardsLibrary.SubMenu(btnMenu_Clicked, objSubMenu));
                        stkMenu.IsVisible = true;
                    }
                    else
                    {
                        stkMenu.IsVisible = false;
                    }
                }
            }
            catch { }
        }

        public void btnMenu_Clicked(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;
                try
                {
                    ExtendedButton btnMenu = (ExtendedButton)sender;
                    SubMenuModel btnMenuBind = btnMenu.BindingContext as SubMenuModel;
                    // An empty is_visible_on_front counts as "yes"; any value other than "yes" or
                    // "no" does nothing, yet isFooterClick stays set until the page appears again.
                    string IsvisibleType = string.IsNullOrEmpty(btnMenuBind.is_visible_on_front) ? "yes" : btnMenuBind.is_visible_on_front.ToLower();
                    
                    if (IsvisibleType == "yes")
                    {
                        if (btnMenuBind.type.ToLower() == "location".ToLower())
                        {
                            Navigation.PushAsync(new LocationPage(btnMenuBind.name, true, btnMenuBind.id, "", "", "", "", btnMenuBind.is_visible_on_front, pageName, btnMenuBind.slug, _GASource));
                        }
                        else if (btnMenuBind.type.ToLower() == "topic".ToLower() || btnMenuBind.type.ToLower() == "topics".ToLower() || btnMenuBind.type.ToLower() == "tag".ToLower() || btnMenuBind.type.ToLower() == "tags".ToLower())
                        {
                            TrendingModel objTrending =  new TrendingModel();
                            objTrending.id = btnMenuBind.id;
                            objTrending.name = btnMenuBind.name;
                            objTrending.name_lng = btnMenuBind.name;
                            objTrending.photo = btnMenuBind.icon;
                            objTrending.slug = btnMenuBind.slug;
                            objTrending.url = btnMenuBind.url;

                            Navigation.PushAsync(new TopicDetails(objTrending, true, _GASource));
                        }
                        else if (btnMenuBind.type.ToLower() == "category".ToLower())
                            {
                            // The category's cached JSON is placed in shared state before the push
                            // so the next page can read it.
                            CommonFunctions.catJson = DependencyService.Get<ISessionService>().GetOfflineJsonData("CategoryFolder", btnMenuBind.id);

                            Navigation.PushAsync(new CategoryPage(btnMenuBind.name, true, btnMenuBind.id, btnMenuBind.slug, _GASource + "_"));
                        }
                        else
                        {
                            Navigation.PushAsync(new CategoryListing(btnMenuBind.id, btnMenuBind.name, true, btnMenuBind.slug, _GASource + "_"));
                        }
                    }
                    else if (IsvisibleType == "no")
                    {
                        if (btnMenuBind.type.ToLower() == "subcategory".ToLower())
                        {
                            Navigation.PushAsync(new CategoryListing(btnMenuBind.id, btnMenuBind.name, true, btnMenuBind.slug, _GASource + "_"));
                        }
                        else
                        {
                            // Hidden items other than subcategories open another instance of this
                            // page, with cached JSON loaded from this page's folder by slug.
                            // Example: _GASource "left_nav_delhi" and name "Pune" give the child
                            // "left_nav_delhi_pune".
                            CommonFunctions.catJson = DependencyService.Get<ISessionService>().GetOfflineJsonData("LocationCategoryIsNotVisibleFolder", btnMenuBind.slug);

                            Navigation.PushAsync(new LocationCategoryIsNotVisible(btnMenuBind.slug, btnMenuBind.name, btnMenuBind.id, _GASource + "_"));
                        }
                    }
                }
                catch
                {
                    // A failed tap hides the loader and shows the main view.
                    prgHomeSlider.IsVisible = false;
                    stkMainView.IsVisible = true;
                }
            }
        }

        //Set Start Space Only below menu no Header available in This Page
        private void SetStartSpacing()
        {

            // Runs once per content build; the platform values are for iOS, Android and Windows
            // Phone in that order, 90/85/85 when the submenu is shown and 50/50/45 when it is not.
            if (!IsStartSpaceAdded)
            {
                if (stkMenu.IsVisible)
                {
                    var stkView = stkContents.Children;
                    stkView.Add(new StackLayout { HeightRequest = Device.OnPlatform(90, 85, 85), });
                    IsStartSpaceAdded = true;
                }
                else
                {
                    var stkView = stkContents.Children;
                    stkView.Add(new StackLayout { HeightRequest = Device.OnPlatform(50, 50, 45), });
                    IsStartSpaceAdded = true;
                }

                try
                {
                    //add banner on start page
                    var stkHeadAds = new StackLayout { VerticalOptions = LayoutOptions.Start }; //for head ads
                    var hAd = new Controls.AdBanner();
                    // The banner size comes from the shared size string; a size that is neither
                    // "320x50" nor "300x250" keeps the control's default, and a null size throws
                    // and leaves only the spacer.
                    if (CommonFunctions.HeadBanner_adSize.Contains("320x50"))
                    {
                        hAd.Size = AdBanner.Sizes.Standardbanner;
                    }
                    else if (CommonFunctions.HeadBanner_adSize.Contains("300x250"))
                    {
                        hAd.Size = AdBanner.Sizes.MediumRectangle;
                    }

                    if (Device.OS == TargetPlatform.Android)
                    {
                        stkHeadAds.HorizontalOptions = LayoutOptions.CenterAndExpand;
                        stkHeadAds.Padding = new Thickness(0, 5, 0, -6);
                        // The unit IDs come from the shared fields that the constructor cleared.
                        hAd.unitId = CommonFunctions.Android_HeadBanner_ListingUnitId;
                    }
                    else
                    {
                        stkHeadAds.HorizontalOptions = LayoutOptions.StartAndExpand;
                        stkHeadAds.Padding = new Thickness(-10, -10, 0, -10);
                        hAd.unitId = CommonFunctions.IOS_HeadBanner_ListingUnitId;
                    }
                    stkHeadAds.Children.Add(hAd);
                    hAd.ParentControl = stkHeadAds;// add parent to hide on gailure
                    // The banner container starts hidden, and the banner control gets a reference
                    // to it as ParentControl.
                    stkHeadAds.IsVisible = false;
                    stkContents.Children.Add(stkHeadAds);
                }
                catch { }
            }
        }


      
    }
}
