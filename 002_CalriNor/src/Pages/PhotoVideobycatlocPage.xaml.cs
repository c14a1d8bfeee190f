/*
 * Shows a paged, scrollable list of photo and video items for one slug and story type, loaded
 * through CategoryPageViewModel and rendered as card blocks from CardsLibrary. On its first
 * appearance the page builds its header and footer and calls GetData. GetData may hand the view
 * model cached JSON. The view model answers by raising GetphotovideobycatlocHandle, and that
 * handler appends a spacer, a hidden ad banner and the cards to stkContents. Scrolling near the
 * bottom requests the next page with _start advanced by _limit, and pull-to-refresh resets to the
 * first page. Connectivity changes, isloading, isPullToRefresh and isPagingEnable are shared state
 * between these paths and decide which requests may start.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Plugin.Connectivity;
using CalriNor.Common;
using CalriNor.Controls;
using CalriNor.Interface;
using CalriNor.Model;
using CalriNor.ViewModel;
using Xamarin.Forms;

namespace CalriNor.Pages
{
    public partial class PhotoVideobycatlocPage : ContentPage, System.ComponentModel.INotifyPropertyChanged
    {

        /// <summary>
        /// True only until the first OnDisappearing, so the header, footer and first data load are
        /// built once per page instance, and later returns only log analytics and show the view.
        /// </summary>
        private bool _OnAppearing = true;

        CardsLibrary objCardsLibrary = new CardsLibrary();

        /// <summary>
        /// Single view-model instance: its response event is wired in OnAppearing and every
        /// request, first page, next page or refresh, goes through it.
        /// </summary>
        CategoryPageViewModel objCategoryPageViewModel = new CategoryPageViewModel();

        /// <summary>
        /// Scroll positions used by scrPage_Scrolled to tell direction; PrvScrollPosition is stored
        /// 100 above the real offset, which gives a 100-unit threshold before a downward scroll
        /// counts.
        /// </summary>
        double PrvScrollPosition = 0;
        double CurrentScrollPosition = 0;

        string _slug, _story_type, _name, _id;
        /// <summary>
        /// _start is the 1-based offset of the next request and grows by _limit per page, e.g. 1,
        /// 11, 21 with a limit of 10.
        /// </summary>
        int _start = 1, _limit = 10;
        int haveData = 0;
        /// <summary>
        /// isloading is cleared when a next-page request starts and set again when a response with
        /// items arrives, so only one page request is in flight from scrolling.
        /// </summary>
        bool isloading = true, IsScrolled;

        /// <summary>
        /// stkLoader is the spinner row appended at the end of the list during paging and removed
        /// at the start of each response; stkContents is the scroll view's whole content.
        /// </summary>
        StackLayout stkLoader = new StackLayout { HeightRequest = 60, Padding = new Thickness(0, 20, 0, 20), VerticalOptions = LayoutOptions.Fill, HorizontalOptions = LayoutOptions.Center }, stkContents = new StackLayout { Spacing = 10, Padding = new Thickness(10, 0, 0, 0), VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };

        string pageName = "PhotoVideobycatlocPage";
        string ApiType = "PhotoVideobycatLoc";

        DateTime lastSavedDateTime = DateTime.Now.ToLocalTime().AddDays(-1);

        bool isPagingEnable = false;
        bool isPullToRefresh = false;
        string _GaSource = string.Empty;

        /// <summary>
        /// Combined with _story_type to name the offline cache folder, and also passed to the view
        /// model as the folder for storing responses.
        /// </summary>
        string folderName = "PhotoVideobycatlocPageFolder";

        /// <summary>
        /// Guards the footer buttons so a double tap pushes only one page; OnAppearing resets it so
        /// the footer works again after returning.
        /// </summary>
        bool isFooterClick;

        /// <summary>
        /// Stores the route parameters used by every request and analytics call, and empties the
        /// shared banner and interstitial unit ids, so banners built later get whatever value those
        /// shared fields hold when a response is rendered.
        /// </summary>
        public PhotoVideobycatlocPage(string slug, string name, string id, string story_type, string GASource)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetBackButtonTitle(this, "");
            NavigationPage.SetHasBackButton(this, false);

            pullToRefresh.BindingContext = this;
            txtNoInternet.Text = ServerAPIConfig.Message_no_internet;

            _slug = slug;
            _GaSource = GASource;
            _story_type = story_type;
            _name = name;
            _id = id;

            CommonFunctions.Android_HeadBanner_ListingUnitId = string.Empty;
            CommonFunctions.IOS_HeadBanner_ListingUnitId = string.Empty;
            CommonFunctions.Android_InterstitialUnitId = string.Empty;
            CommonFunctions.IOS_InterstitialUnitId = string.Empty;
        }

        /// <summary>
        /// Runs on every appearance: re-attaches the connectivity and response handlers, then
        /// either builds the page once or only re-tracks the page and reveals the content.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            isFooterClick = false;

            try
            {
                ((MasterDetailPage)Application.Current.MainPage).IsGestureEnabled = true;

                // Connectivity is attached on every appearance and detached in OnDisappearing. The
                // view-model handler stays while the page is hidden, so a response still arrives; it
                // is removed before it is added, so it runs once per response.
                CrossConnectivity.Current.ConnectivityChanged += Current_ConnectivityChanged;

                // Removing before adding keeps exactly one subscription, because this runs on each
                // appearance on the same long-lived view model.
                objCategoryPageViewModel.GetphotovideobycatlocHandle -= objCategoryPageViewModel_GetphotovideobycatlocHandle;
                objCategoryPageViewModel.GetphotovideobycatlocHandle += objCategoryPageViewModel_GetphotovideobycatlocHandle;

                // First appearance: seed the content with a 55-high spacer, add the spinner to the
                // loader row, build header and footer with their click handlers, then start
                // loading.
                if (_OnAppearing)
                {
                    try
                    {
                        stkContents.Children.Clear();

                        stkContents.Children.Add(new StackLayout { HeightRequest = 55 });
                        scrPage.Content = stkContents;

                        stkLoader.Children.Add(new ActivityIndicator { Color = Color.FromHex("#132437"), IsRunning = true });

                        // The header's left button is wired to LeftMenu_Click, which goes back,
                        // and its search button to Search_Click.
                        stkHeader.Children.Add(objCardsLibrary.Header(_name, "PhotoVideobycatlocPage", true, LeftMenu_Click, null, Search_Click));

                        stkBottomBar.Children.Add(objCardsLibrary.FooterMenu1(StkHome_Click, StkTrending_Click, AddPost_Click, UserProfile_Click, Notification_Click));

                        GetData();
                    }
                    catch
                    {
                        
                    }
                }
                else
                {
                    // Returning to an existing page logs the page view again under the analytics
                    // source it was opened with, and skips reloading because the list is kept.
                    try
                    {
                        if (!string.IsNullOrWhiteSpace(_GaSource))
                        {
                            DependencyService.Get<IGTManager>().Track_App_Page(_GaSource);
                        }
                    }
                    catch
                    {
                        
                    }

                    prgHomeSlider.IsVisible = false;
                    stkMainView.IsVisible = true;
                }
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Detaches connectivity so the hidden page ignores network changes, and marks the page as
        /// already built so the next appearance does not rebuild it.
        /// </summary>
        protected override void OnDisappearing()
        {
            try
            {
                CrossConnectivity.Current.ConnectivityChanged -= Current_ConnectivityChanged;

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
        /// Starts the first-page request; rendering happens later in
        /// objCategoryPageViewModel_GetphotovideobycatlocHandle.
        /// </summary>
        void GetData()
        {
            try
            {
                stkContents.Children.Clear();

                string cacheResult = String.Empty;
                // Cache is read when offline, or when a refresh interval is configured and this is
                // not a pull-to-refresh; a pull-to-refresh while online passes an empty cache
                // string.
                if (!CrossConnectivity.Current.IsConnected || (ServerAPIConfig.RefreshDBTime > 0 && !isPullToRefresh))
                {
                    cacheResult = DependencyService.Get<ISessionService>().GetOfflineJsonData(folderName + _story_type, _slug);
                }

                // Arguments carry the slug, id, story type and paging window, plus the cache
                // folder and key used for saving the response and any cached JSON read above.
                objCategoryPageViewModel.GetphotovideobycatlocData(_slug, _id, "", _story_type, "", _start, _limit, folderName, _slug, cacheResult);

                // Offline, the request may still be answered from cache, but the no-internet
                // banner is shown and the full-screen loader hidden so the page is not stuck
                // loading.
                if (!CrossConnectivity.Current.IsConnected)
                {
                    txtNoInternet.Text = ServerAPIConfig.Message_no_internet;
                    stkNoInternet.IsVisible = true;
                    prgHomeSlider.IsVisible = false;
                }
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Reconnection reloads only when nothing has been rendered; losing the connection stops
        /// the refresh indicators and shows the banner.
        /// </summary>
        void Current_ConnectivityChanged(object sender, Plugin.Connectivity.Abstractions.ConnectivityChangedEventArgs e)
        {
            try
            {
                if (e.IsConnected)
                {
                    isPullToRefresh = false;
                    stkNoInternet.IsVisible = false;

                    if (stkContents.Children.Count <= 0)
                    {
                        prgHomeSlider.IsVisible = true;
                        stkMainView.IsVisible = false;

                        // Reload from the first item with a window of 8, so later paging advances
                        // by 8, e.g. 1, 9, 17, instead of 10.
                        _start = 1;
                        _limit = 8;

                        GetData();
                    }
                }
                else
                {
                    // Clears both progress indicators so a refresh started before the drop does
                    // not keep spinning.
                    prg.IsVisible = false;
                    IsBusy = false;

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
        /// Renders one response, a first page, a refreshed first page or a next page, by appending
        /// to stkContents; a pull-to-refresh response replaces the list instead.
        /// </summary>
        void objCategoryPageViewModel_GetphotovideobycatlocHandle(object sender, EventArgs e)
        {
            try
            {
                // Takes the paging spinner off the end of the list; if it is not present nothing
                // is removed.
                stkContents.Children.Remove(stkLoader);

                // The event args are expected to be the response model; any other type skips
                // rendering but still reveals the page below.
                PhotoVideobyCatLocModel objPhotoVideobyCatLocModel = e as PhotoVideobyCatLocModel;

                if (objPhotoVideobyCatLocModel != null)
                {
                    // An error status shows the server message, but any items sent with it are
                    // still rendered by the next block.
                    if (objPhotoVideobyCatLocModel.status == "error")
                    {
                        txtNoInternet.Text = objPhotoVideobyCatLocModel.msg;
                        stkNoInternet.IsVisible = true;
                    }

                    if (objPhotoVideobyCatLocModel.newsDetailsModel != null && objPhotoVideobyCatLocModel.newsDetailsModel.Count > 0)
                    {
                        haveData = 1;

                        if (!CrossConnectivity.Current.IsConnected)
                        {
                            haveData = 0;
                        }

                        // Re-allows scroll paging now that this page's response is in.
                        isloading = true;

                        // Only an online pull-to-refresh clears the list; a cached or offline
                        // response appends like a normal page.
                        if (isPullToRefresh && CrossConnectivity.Current.IsConnected)
                        {
                            stkContents.Children.Clear();

                            stkContents.Children.Add(new StackLayout { HeightRequest = 55 });

                            isPullToRefresh = false;
                        }
                        else
                        {
                            // Each appended page starts with its own 55-high spacer, and the block
                            // below adds one hidden banner per page.
                            stkContents.Children.Add(new StackLayout { HeightRequest = 55 });
                        }

                        try
                        {
                            StackLayout stkbanner = new StackLayout { VerticalOptions = LayoutOptions.Start };

                            AdBanner hv = new AdBanner();

                            StackLayout bannerStack = stkbanner;
                            // Banner size follows the shared size string; if it holds neither
                            // size, the AdBanner keeps its default size.
                            if (CommonFunctions.HeadBanner_adSize.Contains("320x50"))
                            {
                                hv.Size = CalriNor.Controls.AdBanner.Sizes.Standardbanner;
                            }
                            else if (CommonFunctions.HeadBanner_adSize.Contains("300x250"))
                            {
                                hv.Size = CalriNor.Controls.AdBanner.Sizes.MediumRectangle;
                            }
                            
                            // Android centres the banner; other platforms align it to the start
                            // and shift it 10 left, cancelling the 10 left padding of stkContents.
                            if (Device.OS == TargetPlatform.Android)
                            {
                                bannerStack.HorizontalOptions = LayoutOptions.CenterAndExpand;
                                bannerStack.Padding = new Thickness(0);
                                hv.unitId = CommonFunctions.Android_HeadBanner_ListingUnitId;
                            }
                            else
                            {
                                bannerStack.HorizontalOptions = LayoutOptions.StartAndExpand;
                                bannerStack.Padding = new Thickness(-10, 0, 0, 0);
                                hv.unitId = CommonFunctions.IOS_HeadBanner_ListingUnitId;

                            }

                            bannerStack.Children.Add(hv);

                            // The banner is given its container and added hidden, so it takes no
                            // space unless something later makes the container visible.
                            hv.ParentControl = bannerStack;

                            bannerStack.IsVisible = false;

                            stkContents.Children.Add(bannerStack);
                        }
                        catch
                        {
                            
                        }

                        // Shares this response's ad models through a static field, read by code
                        // outside this page.
                        CommonFunctions.adModels = objPhotoVideobyCatLocModel.adModels;

                        // Item taps go to PhotoVideobycatlocItem_Click; the card block is added
                        // after the spacer and banner for this page.
                        stkContents.Children.Add(objCardsLibrary.PhotoVideobycatloc("", PhotoVideobycatlocItem_Click, objPhotoVideobyCatLocModel.newsDetailsModel, _story_type));

                        // Set only after a page with items, so scroll paging cannot start before
                        // the first page has rendered.
                        isPagingEnable = true;

                        prg.IsVisible = false;
                        IsBusy = false;
                    }
                    else
                    {
                        // An empty answer while online is reported with the shared error message;
                        // offline, the banner shown by GetData already covers it.
                        if (CrossConnectivity.Current.IsConnected)
                        {
                            txtNoInternet.Text = CommonFunctions.ErrorMessage;
                            stkNoInternet.IsVisible = true;
                            prgHomeSlider.IsVisible = false;

                            isPullToRefresh = false;
                            prg.IsVisible = false;
                            IsBusy = false;
                        }
                    }
                }

                // Reached on every response, so the full-screen loader is always replaced by the
                // content area, even when nothing was rendered.
                prgHomeSlider.IsVisible = false;
                stkMainView.IsVisible = true;

                try
                {
                    if (CommonFunctions.interstitialCount == CommonFunctions.interstitialAPICount)
                    {
                        DependencyService.Get<IAdInterstitial>();
                    }
                }
                catch
                {
                    
                }
            }
            catch
            {
                prgHomeSlider.IsVisible = false;
                stkMainView.IsVisible = true;
            }
        }

        /// <summary>
        /// Opens the detail page for a tapped card, using the card's bound NewsDetailsModel, and
        /// logs the page as the analytics source plus slug plus a type suffix.
        /// </summary>
        void PhotoVideobycatlocItem_Click(object sender, EventArgs e)
        {
            try
            {
                StackLayout stk = sender as StackLayout;

                NewsDetailsModel objNewsDetailsModel = stk.BindingContext as NewsDetailsModel;

                // Content type ids choose the detail page: 41 story, 42 photo, 43 photo slider, 44
                // video; any other id opens a story, as 41 does.
                if (objNewsDetailsModel.content_type_id == "41")
                {
                    try
                    { DependencyService.Get<IGTManager>().Track_App_Page(_GaSource + objNewsDetailsModel.slug + "_Story"); }
                    catch
                    {
                    }

                    Navigation.PushAsync(new StoryDetails(objNewsDetailsModel.slug));
                }
                else if (objNewsDetailsModel.content_type_id == "42")
                {
                    try
                    { DependencyService.Get<IGTManager>().Track_App_Page(_GaSource + objNewsDetailsModel.slug + "_Photo"); }
                    catch
                    {
                    }

                    Navigation.PushAsync(new PhotoDetails(objNewsDetailsModel.slug));
                }
                else if (objNewsDetailsModel.content_type_id == "43")
                {
                    try
                    { DependencyService.Get<IGTManager>().Track_App_Page(_GaSource + objNewsDetailsModel.slug + "_PhotoSlider"); }
                    catch
                    {
                    }

                    Navigation.PushAsync(new PhotoSlider(objNewsDetailsModel.slug));
                }
                else if (objNewsDetailsModel.content_type_id == "44")
                {
                    try
                    { DependencyService.Get<IGTManager>().Track_App_Page(_GaSource + objNewsDetailsModel.slug + "_Video"); }
                    catch
                    {
                    }

                    Navigation.PushAsync(new VideoDetails("", "Video", objNewsDetailsModel.slug));
                }
                else
                {
                    try
                    { DependencyService.Get<IGTManager>().Track_App_Page(_GaSource + objNewsDetailsModel.slug + "_Story"); }
                    catch
                    {
                    }

                    Navigation.PushAsync(new StoryDetails(objNewsDetailsModel.slug));
                }
            }
            catch
            {
				
            }
        }

        /// <summary>
        /// Logs a header event and pops this page off the navigation stack.
        /// </summary>
        void LeftMenu_Click(object sender, EventArgs e)
        {
            try
            { DependencyService.Get<IGTManager>().Track_App_Event("App_Header_List", "Left Navigation"); }
            catch
            {
            }

            try
            { Navigation.PopAsync().ConfigureAwait(false); }
            catch (Exception)
            { }
        }

        void Search_Click(object sender, EventArgs e)
        {
            try
            { DependencyService.Get<IGTManager>().Track_App_Event("App_Header_List", "search"); }
            catch
            {
            }

            try
            { Navigation.PushAsync(new SearchPage()); }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Footer buttons all follow one pattern: take the isFooterClick guard, log an analytics
        /// event, push the target page; a failed push leaves the guard set until the next
        /// OnAppearing.
        /// </summary>
        void StkHome_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;

                try
                { DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "Home"); }
                catch
                {
                }

                try
                { Navigation.PushAsync(new HomePage()); }
                catch (Exception)
                { }
            }
        }

        async void StkTrending_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;

                try
                { DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "Videos"); }
                catch
                {
                }

                try
                { await Navigation.PushAsync(new Videos("footer_")); }
                catch (Exception)
                { }
            }
        }

        void AddPost_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;

                try
                { DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "States"); }
                catch
                {
                }

                // Pushes a CategoryPage built with fixed arguments and the footer_ analytics
                // prefix.
                try
                { Navigation.PushAsync(new CategoryPage("राज्य", false, "119", "state-news", "footer_")); }
                catch (Exception)
                { }
            }
        }

        void Notification_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;

                try
                { DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "E-Paper"); }
                catch
                {
                }

                try
                { Navigation.PushAsync(new WebViewPage()); }
                catch (Exception)
                { }
            }
        }

        void UserProfile_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;

                try
                { DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "Live TV"); }
                catch
                {
                }

                try
                { Navigation.PushAsync(new LiveTV()); }
                catch (Exception)
                { }
            }
        }

        /// <summary>
        /// Hides the header and footer while scrolling down, shows them when scrolling up or at the
        /// top, and requests the next page near the bottom; branches are tested in order and only
        /// the first match runs.
        /// </summary>
        async void scrPage_Scrolled(object sender, ScrolledEventArgs e)
        {
            try
            {
                // Current offset; with PrvScrollPosition held 100 above the last offset, a move to
                // 550 after 500 counts as upward (600 > 550) and shows the bars, while a move to
                // 700 counts as downward.
                CurrentScrollPosition = e.ScrollY;

                if (e.ScrollY < 0 || e.ScrollY == 0)
                {
                    await stkHeaderMain.TranslateTo(0, 0, 70);
                    await stkfooterBar.TranslateTo(0, 0, 70);
                }
                else if (CurrentScrollPosition > PrvScrollPosition)
                {
                    // A move of more than 100 down since the last event wins over the bottom check
                    // below, so a fast scroll into the bottom area does not load until a slower
                    // scroll event arrives there.
                    await stkHeaderMain.TranslateTo(0, -50, 70);
                    await stkfooterBar.TranslateTo(0, 50, 70);
                }
                else if ((e.ScrollY + 650) > ((ScrollView)sender).ContentSize.Height)
                {

                    // Within 650 of the content's end: keep the bars hidden and try to load more.
                    await stkHeaderMain.TranslateTo(0, -50, 70);
                    await stkfooterBar.TranslateTo(0, 50, 70);

                    // Loads only when no refresh is running, the device is online, the first page
                    // has rendered and no page request is pending.
                    if (!isPullToRefresh && CrossConnectivity.Current.IsConnected && isPagingEnable && isloading)
                    {
                        isloading = false;
                        // Advances the window, e.g. 1 to 11 with a limit of 10; the spinner row
                        // shows until the response handler removes it.
                        _start = _start + _limit;
                        stkContents.Children.Add(stkLoader);

                        // Passes an empty cache string, so next pages are always requested from
                        // the network.
                        objCategoryPageViewModel.GetphotovideobycatlocData(_slug, _id, "", _story_type, "", _start, _limit, folderName, _slug, "");
                    }
                }
                else if (PrvScrollPosition > CurrentScrollPosition)
                {
                    await stkHeaderMain.TranslateTo(0, 0, 70);
                    await stkfooterBar.TranslateTo(0, 0, 70);
                }

                // Stores the offset plus 100, the threshold the next event is compared against.
                PrvScrollPosition = CurrentScrollPosition + 100;
            }
            catch
            {
            }
        }

        bool isBusy;

        /// <summary>
        /// Bound to the pull-to-refresh control, which is given this page as its binding context;
        /// the setter raises PropertyChanged only on a real change.
        /// </summary>
        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                if (isBusy == value)
                {
                    return;
                }
                isBusy = value;
                OnPropertyChanged("IsBusy");
            }
        }

        ICommand refreshCommand;

        public System.Windows.Input.ICommand RefreshCommand
        {
            get
            {
                // Built on first access and reused afterwards, so the binding always sees one
                // command instance.
                return refreshCommand ?? (refreshCommand = new Command(async () => await ExecuteRefreshCommand()));
            }
        }

        /// <summary>
        /// Starts a first-page reload when online, not busy and no refresh is running; otherwise it
        /// only resets the refresh indicator.
        /// </summary>
        async Task ExecuteRefreshCommand()
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    if (!IsBusy)
                    {
                        if (!isPullToRefresh)
                        {
                            // On Android IsBusy is set back to false at once, so the refresh
                            // view's spinner stops and prg shows progress instead; elsewhere
                            // IsBusy stays true until the response handler clears it.
                            IsBusy = true;

                            if (Device.OS == TargetPlatform.Android)
                            {
                                IsBusy = false;
                            }

                            // Clears the list and restarts at offset 1; isPullToRefresh makes
                            // GetData skip the cache and makes the handler replace the list.
                            stkContents.Children.Clear();

                            prg.IsVisible = true;
                            isPullToRefresh = true;
                            isPagingEnable = true;

                            stkNoInternet.IsVisible = false;

                            _start = 1;

                            GetData();
                        }
                        else
                        {
                            if (Device.OS == TargetPlatform.Android)
                            {
                                // Setting true then false raises two change notifications even
                                // when IsBusy was already false, so the bound refresh view is
                                // always told to stop.
                                IsBusy = true;
                                IsBusy = false;
                            }
                        }
                    }
                }
                else
                {
                    prg.IsVisible = false;
                    isPullToRefresh = false;

                    // Offline refresh does no loading; it clears the refresh flag and, on Android,
                    // resets the bound spinner the same way.
                    if (Device.OS == TargetPlatform.Android)
                    {
                        IsBusy = true;
                        IsBusy = false;
                    }
                }
            }
            catch
            {
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the given name, which the IsBusy binding relies on; with no
        /// subscribers nothing happens.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged == null)
                return;

            PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}
