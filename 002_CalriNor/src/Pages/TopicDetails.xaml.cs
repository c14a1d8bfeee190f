/*
 * Shows the story list for one topic or tag, choosing which from the first path segment of the
 * trending item's URL. OnAppearing subscribes to the view-model's result events and to
 * connectivity changes, builds the header and footer on the first appearance only, and calls
 * GetData to request the first page, using cached JSON when offline or when a refresh time is set.
 * Results come back through the view-model events: each handler posts to the main thread, then
 * shows an error, builds the first page with CardBindingTopic, or appends a later page with
 * Listing, and moves _start forward by _limit. Scrolling near the bottom asks for the next page,
 * one request at a time, gated by isloading. Header and footer taps navigate to other pages,
 * guarded so that one tap pushes at most one page.
 */
using Plugin.Connectivity;
using CalriNor.Common;
using CalriNor.Controls;
using CalriNor.Interface;
using CalriNor.Model;
using CalriNor.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalriNor.Pages
{
    public partial class TopicDetails : ContentPage
    {
        /// <summary>
        /// folderName is the offline cache folder; it is passed with the slug both to
        /// GetOfflineJsonData and to every view-model request, so cache reads and writes use the
        /// same key.
        /// </summary>
        DateTime lastSavedDateTime; CardsLibrary objCardsLibrary; HomePageViewModel objHomePageViewModel; string pageName, topicsType, tagsType, photoTopicApitype, videoTopicApitype, photoTagApitype, videoTagApitype, folderName, _story_type;
        /// <summary>
        /// _OnAppearing stays true until the first OnDisappearing, so the header, footer and first
        /// load are built only once. The two scroll positions decide in scrPage_Scrolled whether
        /// the bars are hidden or shown.
        /// </summary>
        bool _OnAppearing; double PrvScrollPosition; double CurrentScrollPosition;
        /// <summary>
        /// showTopic picks GetTopicStoriesData when true and GetTagStoriesData when false; it
        /// defaults to true, so a URL with no slash or an unknown first segment loads as a topic.
        /// </summary>
        string _sTitle = string.Empty; TrendingModel _objTrendingModel; bool showTopic = true;
        /// <summary>
        /// These values go unchanged into every view-model request; type stays empty, and
        /// CardBindingTopic builds the first page only while it is empty.
        /// </summary>
        string ty = "featured", size = "original", slug = string.Empty, type = string.Empty, is_topic = "true", is_tag = "true", ShareURl = "";
        /// <summary>
        /// haveData is set by the result handlers, to 1 for a shown response or 0 when it arrived
        /// while offline; _isback decides whether the header's left button pops this page or opens
        /// the side menu.
        /// </summary>
        int haveData; string _cid = string.Empty, _slug = string.Empty; bool _isback = true;
        /// <summary>
        /// Paging state: _start is the 1-based offset of the next request and grows by _limit after
        /// each good page, so requests go 1, 11, 21 and so on; isloading lets only one
        /// scroll-triggered request run until a non-empty page comes back; stkLoader is the spinner
        /// added below the list while a later page loads.
        /// </summary>
        StackLayout stkContents, stkTopicNews, stkLoader; bool isPagingEnable; TopicDetailModel _GTopicDetailModel; int _start, _limit, _isData; bool isloading, isFooterClick; string _GASource = string.Empty;
        public TopicDetails(TrendingModel objTrendingModel, bool isback, string GaSource)
        {
            lastSavedDateTime = DateTime.Now.ToLocalTime().AddDays(-1);
            pageName = "TopicTagDetails"; topicsType = "topics"; tagsType = "tags"; photoTopicApitype = "photoTopicType"; videoTopicApitype = "videoTopicType"; photoTagApitype = "photoTagType"; videoTagApitype = "videoTagType"; objCardsLibrary = new CardsLibrary();
            objHomePageViewModel = new HomePageViewModel(); _OnAppearing = true; folderName = "TopicDetailFolder"; _story_type = "photo";
            stkContents = new StackLayout { Spacing = 10, Padding = new Thickness(0, 0, 0, 0), VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
            stkTopicNews = new StackLayout { Padding = new Thickness(10, 0, 0, 0), VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
            // With _start at 1 the next response is treated as the first page and goes to
            // CardBindingTopic instead of Listing.
            isPagingEnable = true; _GTopicDetailModel = new TopicDetailModel(); _start = 1; _limit = 10; isloading = true;
            stkLoader = new StackLayout { Padding = new Thickness(0, 20, 0, 20), VerticalOptions = LayoutOptions.Fill, HorizontalOptions = LayoutOptions.Center };

            // The layouts above are plain objects; the named XAML elements such as txtNoInternet
            // and stkHeader can be used only after InitializeComponent.
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetBackButtonTitle(this, "");
            NavigationPage.SetHasBackButton(this, false);
            txtNoInternet.Text = ServerAPIConfig.Message_no_internet;
            _cid = objTrendingModel.id;
            _slug = objTrendingModel.slug;
            _isback = isback;
            _GASource = GaSource;
            stkLoader.Children.Add(new ActivityIndicator { Color = Color.FromHex("#132437"), IsRunning = true });

            // The first URL segment is compared after trimming and lower-casing: "topic" or
            // "topics" keeps showTopic true, "tag" or "tags" sets it false. For example "tags/abc"
            // sets TagPage to "tags" and appends "tags_" plus the lowercased name to the analytics
            // source.
            if (objTrendingModel.url.Contains("/"))
            {
                string[] data = objTrendingModel.url.Split('/');
                if (data[0].ToLower().Trim() == "topic" || data[0].ToLower().Trim() == "topics")
                {
                    showTopic = true;
                    // If name is null, ToLower throws inside this try; TagPage has already been
                    // set, but _GASource keeps the caller's value.
                    try
                    {
                        CommonFunctions.TagPage = "topics";
                        _GASource = GaSource + "topics_" + objTrendingModel.name.ToLower();
                    }
                    catch { }
                }
                else if (data[0].ToLower().Trim() == "tag" || data[0].ToLower().Trim() == "tags")
                {
                    showTopic = false;
                    try
                    {
                        CommonFunctions.TagPage = "tags";
                        _GASource = GaSource + "tags_" + objTrendingModel.name.ToLower();
                    }
                    catch { }
                }
            }
            // Clears the shared static ad unit ids that CardBindingTopic later reads when it
            // creates the head banner.
            _objTrendingModel = objTrendingModel; CommonFunctions.Android_HeadBanner_ListingUnitId = string.Empty;
            CommonFunctions.IOS_HeadBanner_ListingUnitId = string.Empty; CommonFunctions.Android_InterstitialUnitId = string.Empty; CommonFunctions.IOS_InterstitialUnitId = string.Empty;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            isFooterClick = false;
            try
            {
                // Page tracking uses the source extended in the constructor and is skipped when it
                // is blank.
                if (!string.IsNullOrWhiteSpace(_GASource))
                {
                    DependencyService.Get<IGTManager>().Track_App_Page(_GASource);
                }
            }
            catch { }
            ((MasterDetailPage)Application.Current.MainPage).IsGestureEnabled = true;
            // Connectivity is added on every appearance and removed in OnDisappearing. The
            // view-model handlers stay while the page is hidden, so responses still arrive; each
            // is removed before it is added, so no event runs twice after returning to the page.
            objHomePageViewModel.GetTopicDetailHandle -= objHomePageViewModel_GetTopicDetailHandle;
            CrossConnectivity.Current.ConnectivityChanged += Current_ConnectivityChanged; objHomePageViewModel.GetTopicDetailHandle += objHomePageViewModel_GetTopicDetailHandle;
            objHomePageViewModel.GetTagDetailHandle -= objHomePageViewModel_GetTagDetailHandle;
            objHomePageViewModel.GetTagDetailHandle += objHomePageViewModel_GetTagDetailHandle;
            // On later appearances, such as coming back from a detail page, nothing is rebuilt or
            // reloaded; the existing content is shown again.
            if (_OnAppearing)
            {
                try
                {
                    stkHeader.Children.Add(objCardsLibrary.Header("StoryDetails", pageName, _isback, LeftMenu_Click, null, BtnShare_Click, null, false));

                    stkBottomBar.Children.Add(objCardsLibrary.FooterMenu1(StkHome_Click, StkTrending_Click, AddPost_Click, UserProfile_Click, Notification_Click));

                    // stkContents becomes the scroll view's content before GetData, so the first
                    // page built by the handler lands in the visible view.
                    stkContents.Children.Clear(); scrPage.Content = stkContents; GetData();
                }
                catch { }
            }
            else { prgHomeSlider.IsVisible = false; stkMainView.IsVisible = true; }
        }

        /// <summary>
        /// Removing the connectivity handler here pairs with the add in OnAppearing; clearing
        /// _OnAppearing is what stops the header and footer being added a second time on return.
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
            catch { }
        }

        /// <summary>
        /// The data is not returned here: the view-model answers through GetTopicDetailHandle or
        /// GetTagDetailHandle, which OnAppearing has subscribed before this call.
        /// </summary>
        void GetData()
        {
            try
            {
                stkContents.Children.Clear();
                string JsonData = string.Empty;
                // Cached JSON is read when there is no connection or RefreshDBTime is above zero;
                // otherwise JsonData stays empty and is passed as such.
                if (!CrossConnectivity.Current.IsConnected || ServerAPIConfig.RefreshDBTime > 0) { JsonData = DependencyService.Get<ISessionService>().GetOfflineJsonData(folderName, _objTrendingModel.slug); }
                if (showTopic) { objHomePageViewModel.GetTopicStoriesData(ty, size, _objTrendingModel.id, _start, _limit, _objTrendingModel.slug, type, is_topic, folderName, _objTrendingModel.slug, JsonData); }
                else { objHomePageViewModel.GetTagStoriesData(_objTrendingModel.slug, is_tag, type, _start, _limit, folderName, _objTrendingModel.slug, JsonData); }
                // The request is still made while offline, so cached data can fill the page; the
                // bar only tells the user the connection is missing.
                if (!CrossConnectivity.Current.IsConnected) { txtNoInternet.Text = ServerAPIConfig.Message_no_internet; stkNoInternet.IsVisible = true; prgHomeSlider.IsVisible = false; }
            }
            catch { }
        }

        /// <summary>
        /// Fires on every connectivity change while the page is shown, since the handler is removed
        /// in OnDisappearing.
        /// </summary>
        void Current_ConnectivityChanged(object sender, Plugin.Connectivity.Abstractions.ConnectivityChangedEventArgs e)
        {
            try
            {
                if (e.IsConnected)
                {
                    stkNoInternet.IsVisible = false;
                    // Reloads only when nothing has been built yet; _start is reset to 1 so the
                    // response is treated as a first page and not appended.
                    if (stkContents.Children.Count <= 0) { _start = 1; prgHomeSlider.IsVisible = true; stkMainView.IsVisible = false; GetData(); }
                }
                else { stkNoInternet.IsVisible = true; }
            }
            catch { }
        }

        void btn_DismissNoInternet(object sender, EventArgs e) { stkNoInternet.IsVisible = false; }

        /// <summary>
        /// The event args are the TopicDetailModel itself; a null cast means some other args type,
        /// and nothing is shown. All control updates are posted to the main thread.
        /// </summary>
        void objHomePageViewModel_GetTopicDetailHandle(object sender, EventArgs e)
        {
            try
            {
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                {
                    TopicDetailModel objTopicDetailModel = e as TopicDetailModel;
                    if (objTopicDetailModel != null)
                    {
                        // haveData is set before the status checks here, while the tag handler
                        // sets it only on the success branch.
                        haveData = 1;
                        // A status of "error" shows the server message in the no-internet bar,
                        // hides the spinner and the paging loader, and leaves _start unchanged. An
                        // empty first page shows the error message; an empty later page is the end
                        // of the list, which Listing takes like any other page.
                        if (objTopicDetailModel.status == "error") { txtNoInternet.Text = objTopicDetailModel.msg; stkNoInternet.IsVisible = true; prgHomeSlider.IsVisible = false; stkContents.Children.Remove(stkLoader); }
                        else if (_start == 1 && CrossConnectivity.Current.IsConnected && (objTopicDetailModel.topicData == null || objTopicDetailModel.topicData.Count == 0)) { txtNoInternet.Text = CommonFunctions.ErrorMessage; stkNoInternet.IsVisible = true; prgHomeSlider.IsVisible = false; }
                        else
                        {

                            if (!CrossConnectivity.Current.IsConnected) { haveData = 0; }
                            if (_start == 1) { CardBindingTopic(objTopicDetailModel); }
                            else
                            {
                                Listing(objTopicDetailModel);
                                // isloading comes back only for a non-empty page; an empty later
                                // page leaves it false, so scrolling requests no more pages.
                                if (objTopicDetailModel.topicData != null && objTopicDetailModel.topicData.Count > 0) { isloading = true; }
                            }
                            // Example: after the first page _start goes from 1 to 11, and the next
                            // scroll request asks for items from 11.
                            _start += _limit;
                        }
                    }
                });
                try
                {
                    // Runs right after posting, not on the main thread, and whatever the payload:
                    // when the two shared counters are equal, IAdInterstitial is resolved through
                    // DependencyService.
                    if (CommonFunctions.interstitialCount == CommonFunctions.interstitialAPICount)
                    {
                        DependencyService.Get<IAdInterstitial>();
                    }
                }
                catch { }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Handles tag results the same way as topic results, minus the interstitial step, so both
        /// paths share _start, isloading and the layouts.
        /// </summary>
        void objHomePageViewModel_GetTagDetailHandle(object sender, EventArgs e)
        {
            try
            {
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                {
                    TopicDetailModel objTopicDetailModel = e as TopicDetailModel;
                    if (objTopicDetailModel != null)
                    {
                        if (objTopicDetailModel.status == "error") { txtNoInternet.Text = objTopicDetailModel.msg; stkNoInternet.IsVisible = true; prgHomeSlider.IsVisible = false; stkContents.Children.Remove(stkLoader); }
                        else if (_start == 1 && CrossConnectivity.Current.IsConnected && (objTopicDetailModel.topicData == null || objTopicDetailModel.topicData.Count == 0)) { txtNoInternet.Text = CommonFunctions.ErrorMessage; stkNoInternet.IsVisible = true; prgHomeSlider.IsVisible = false; }
                        else
                        {
                            haveData = 1; if (!CrossConnectivity.Current.IsConnected) { haveData = 0; }
                            if (_start == 1) { CardBindingTopic(objTopicDetailModel); }
                            else
                            {
                                Listing(objTopicDetailModel);
                                if (objTopicDetailModel.topicData != null && objTopicDetailModel.topicData.Count > 0) { isloading = true; }
                            }
                            _start += _limit;
                        }
                    }
                });
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Builds the whole first page only while type is empty. The order of children is a 45-high
        /// spacer, the hidden ad banner, the TopicsDetail_User card, the news list when there are
        /// items, and a closing 45-high spacer.
        /// </summary>
        void CardBindingTopic(TopicDetailModel objTopicDetailModel)
        {
            if (string.IsNullOrWhiteSpace(type))
            {
                // _GTopicDetailModel keeps this first response so BtnShare_Click can read its
                // share URLs and name.
                ShareURl = objTopicDetailModel.url;
                try
                {
                    _GTopicDetailModel = objTopicDetailModel; stkContents.Children.Add(new StackLayout { HeightRequest = 45 });
                    try
                    { //Ad Banner Please Do not Disturb
                        StackLayout stkAdsLayout = new StackLayout { VerticalOptions = LayoutOptions.Start };
                        AdBanner adBanner4 = new AdBanner();
                        // The size is chosen by substring: "320x50" gives Standardbanner,
                        // "300x250" gives MediumRectangle, and any other value leaves the AdBanner
                        // default.
                        if (CommonFunctions.HeadBanner_adSize.Contains("320x50")) { adBanner4.Size = AdBanner.Sizes.Standardbanner; } else if (CommonFunctions.HeadBanner_adSize.Contains("300x250")) { adBanner4.Size = AdBanner.Sizes.MediumRectangle; }
                        // On Android the banner is centred with no padding and uses the Android
                        // unit id; on any other platform it is start-aligned with negative padding
                        // and uses the iOS unit id.
                        if (Device.OS == TargetPlatform.Android) { stkAdsLayout.HorizontalOptions = LayoutOptions.CenterAndExpand; stkAdsLayout.Padding = new Thickness(0); adBanner4.unitId = CommonFunctions.Android_HeadBanner_ListingUnitId; } else { stkAdsLayout.HorizontalOptions = LayoutOptions.StartAndExpand; stkAdsLayout.Padding = new Thickness(-10, 0, 0, -10); adBanner4.unitId = CommonFunctions.IOS_HeadBanner_ListingUnitId; }
                        // The wrapper layout starts hidden and is handed to the banner as
                        // ParentControl; a failure here only drops the banner and the rest of the
                        // page still builds.
                        stkAdsLayout.Children.Add(adBanner4); adBanner4.ParentControl = stkAdsLayout; stkAdsLayout.IsVisible = false; stkContents.Children.Add(stkAdsLayout);
                    }
                    catch { }
                    stkContents.Children.Add(objCardsLibrary.TopicsDetail_User(objTopicDetailModel, SubHeader_Click));
                    if (objTopicDetailModel.topicData != null && objTopicDetailModel.topicData.Count > 0)
                    {
                        // The first block of stories is titled "NEWS"; stkTopicNews is added to
                        // the page only here, and Listing later appends more blocks to it.
                        stkTopicNews.Children.Add(objCardsLibrary.TopicsNews_Vertical("NEWS", null, StickyItem_Click, null, EodListItem_Click, objTopicDetailModel.topicData));
                        stkContents.Children.Add(stkTopicNews);
                    }
                    stkContents.Children.Add(new StackLayout { HeightRequest = 45 });
                    // The spinner is swapped for the content in the catch as well, so a failed
                    // build does not leave the page stuck loading.
                    prgHomeSlider.IsVisible = false; stkMainView.IsVisible = true;
                }
                catch { prgHomeSlider.IsVisible = false; stkMainView.IsVisible = true; }
            }
        }

        /// <summary>
        /// Removes the paging spinner that scrPage_Scrolled added, then appends this page's items
        /// as a new untitled block under the earlier ones.
        /// </summary>
        void Listing(TopicDetailModel objTopicDetailModel)
        {
            try
            {
                try { stkContents.Children.Remove(stkLoader); } catch { }
                stkTopicNews.Children.Add(objCardsLibrary.TopicsNews_Vertical("", null, StickyItem_Click, null, EodListItem_Click, objTopicDetailModel.topicData));
            }
            catch { }
        }

        /// <summary>
        /// Before the first page arrives, _GTopicDetailModel is still the empty model from the
        /// constructor; any exception from the share call is swallowed.
        /// </summary>
        void BtnShare_Click(object sender, EventArgs e)
        {
            try { DependencyService.Get<IGTManager>().Track_App_Event("Topic_detail", "ShareStory"); } catch { }
            try { DependencyService.Get<ISessionService>().ShareThisApp(_GTopicDetailModel.shorten_url, _GTopicDetailModel.share_twitter_url, _GTopicDetailModel.share_facebook_url, _GTopicDetailModel.name, "Bridelin"); }
            catch { }
        }

        void SubHeader_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The category name comes from the first child Label of the tapped StackLayout; if that
        /// fails, CategoryListing is opened with an empty name.
        /// </summary>
        public void StickyItem_Click(object sender, EventArgs e)
        {
            try
            {
                StackLayout slWatchSticky = sender as StackLayout;
                string catName = string.Empty;
                try { var lblCategory = slWatchSticky.Children[0] as Label; catName = lblCategory.Text; } catch { }
                Navigation.PushAsync(new CategoryListing("", catName, true, "", pageName + "_"));
            }
            catch { }
        }

        /// <summary>
        /// isFooterClick blocks a second footer tap from pushing another page; OnAppearing resets
        /// it when the user comes back.
        /// </summary>
        void StkHome_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;
                try { DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "Home"); } catch { }
                try { Navigation.PushAsync(new HomePage("")); } catch (Exception) { }
            }
        }

        async void StkTrending_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true; try { DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "Videos"); } catch { }
                // The page just below this one is removed before pushing, so the stack does not
                // grow: [Home, TopicDetails] becomes [TopicDetails, Videos]. The count check keeps
                // the index at 0 or more.
                try { if (Navigation.NavigationStack != null && Navigation.NavigationStack.Count >= 2) { Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]); } await Navigation.PushAsync(new Videos("footer_")); }
                catch (Exception) { }
            }
        }

        void AddPost_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true; try { DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "States"); } catch { }
                // Same stack trimming as the Videos footer button, then CategoryPage is opened
                // with fixed arguments.
                try { if (Navigation.NavigationStack != null && Navigation.NavigationStack.Count >= 2) { Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]); } Navigation.PushAsync(new CategoryPage("राज्य", false, "119", "state-news", "footer_")); }
                catch (Exception) { }
            }
        }

        void Notification_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true; try { DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "E-Paper"); } catch { }
                try { Navigation.PushAsync(new WebViewPage("")); } catch (Exception) { }
            }
        }

        void UserProfile_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true; try { DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "Live TV"); } catch { }
                try { Navigation.PushAsync(new LiveTV()); } catch (Exception) { }
            }
        }

        /// <summary>
        /// With _isback false the side menu opens; with it true the layouts are cleared and the
        /// page is popped without waiting for the pop.
        /// </summary>
        void LeftMenu_Click(object sender, EventArgs e)
        {
            try { DependencyService.Get<IGTManager>().Track_App_Event("App_Header_List", "Left Navigation"); } catch { }
            try
            {
                if (!_isback) { (Application.Current.MainPage as MasterDetailPage).IsPresented = true; }
                else { clearAllData(); Navigation.PopAsync().ConfigureAwait(false); }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// The tapped StackLayout must hold two Labels: the first gives the name, the second gives
        /// the type, and its ClassId picks the destination. The content type id comes from the tap
        /// parameter, and the list event is tracked even when navigation fails.
        /// </summary>
        void More_Click(object sender, EventArgs e)
        {
            StackLayout slReport = sender as StackLayout;
            string catName = string.Empty, type = string.Empty, contenttypeid = string.Empty;
            try
            {
                var labelValueAndClassName = slReport.Children[0] as Label; catName = labelValueAndClassName.Text; var labelClassValue = slReport.Children[1] as Label; type = labelClassValue.Text;
                try { contenttypeid = ((TappedEventArgs)e).Parameter.ToString(); } catch { }
                if (labelClassValue.ClassId.ToLower() == "category".ToLower())
                {
                    // The category's cached JSON is put into CommonFunctions.catJson before
                    // CategoryPage is pushed.
                    CommonFunctions.catJson = DependencyService.Get<ISessionService>().GetOfflineJsonData("CategoryFolder", contenttypeid);
                    Navigation.PushAsync(new CategoryPage(catName, true, contenttypeid, type, pageName + "_"));
                }
                else if (labelClassValue.ClassId.ToLower() == "subcategory".ToLower())
                { Navigation.PushAsync(new CategoryListing(contenttypeid, catName, true, type, _GASource + "_")); }
                else if (labelClassValue.ClassId.ToLower() == "location".ToLower())
                { Navigation.PushAsync(new LocationPage(catName, true, contenttypeid, "", "", "", "", "yes", pageName, type, pageName + "_")); }
            }
            catch { }
            try { DependencyService.Get<IGTManager>().Track_App_Event("Story_list", "list_" + catName); } catch { }
        }

        /// <summary>
        /// The tapped item's BindingContext is read through dynamic as a HomeModel or else a
        /// NewsDetailsModel. Its content_type_id picks the page: "41" StoryDetails, "42"
        /// PhotoDetails, "43" PhotoSlider, "44" VideoDetails, and any other value StoryDetails.
        /// </summary>
        public void EodListItem_Click(object sender, EventArgs e)
        {
            try
            {
                string content_type_id = ""; string slug = "";
                HomeModel _homeTabbedViewListingModel = ((dynamic)sender).BindingContext as HomeModel; if (_homeTabbedViewListingModel != null) { content_type_id = _homeTabbedViewListingModel.content_type_id; slug = _homeTabbedViewListingModel.Slug; }
                else { NewsDetailsModel story = ((dynamic)sender).BindingContext as NewsDetailsModel; if (story != null) { content_type_id = story.content_type_id; slug = story.slug; } }
                try { DependencyService.Get<IGTManager>().Track_App_Event("Story_list", "Story Detail"); } catch { }
                // The tracked name joins the source, slug and page kind: source "x" and slug "abc"
                // give "art_x_abc_Story".
                if (content_type_id == "41") { try { DependencyService.Get<IGTManager>().Track_App_Page("art_" + _GASource + "_" + slug + "_Story"); } catch { } Navigation.PushAsync(new StoryDetails(slug, "art_" + _GASource + "_")); }
                else if (content_type_id == "42") { try { DependencyService.Get<IGTManager>().Track_App_Page("art_" + _GASource + "_" + slug + "_Photo"); } catch { } Navigation.PushAsync(new PhotoDetails(slug, "art_" + _GASource + "_")); }
                else if (content_type_id == "43") { try { DependencyService.Get<IGTManager>().Track_App_Page("art_" + _GASource + "_" + slug + "_PhotoSlider"); } catch { } Navigation.PushAsync(new PhotoSlider(slug, "art_" + _GASource + "_")); }
                else if (content_type_id == "44") { try { DependencyService.Get<IGTManager>().Track_App_Page("art_" + _GASource + "_" + slug + "_Video"); } catch { } Navigation.PushAsync(new VideoDetails("", "Video", slug, "art_" + _GASource + "_")); }
                else { try { DependencyService.Get<IGTManager>().Track_App_Page("art_" + _GASource + "_" + slug + "_Story"); } catch { } Navigation.PushAsync(new StoryDetails(slug, "art_" + _GASource + "_")); }
            }
            catch { }
        }

        /// <summary>
        /// At or above the top, both bars slide back. A downward move hides them: the header goes
        /// up 50 and the footer down 50. Otherwise, near the bottom (content height under ScrollY +
        /// 700) the bars hide and the next page may load, and an upward move shows the bars again.
        /// </summary>
        async void scrPage_Scrolled(object sender, ScrolledEventArgs e)
        {
            CurrentScrollPosition = e.ScrollY;
            if (e.ScrollY < 0 || e.ScrollY == 0) { await stkHeader.TranslateTo(0, 0, 70); await stkfooterBar.TranslateTo(0, 0, 70); }
            else if (CurrentScrollPosition > PrvScrollPosition)
            { await stkHeader.TranslateTo(0, -50, 70); await stkfooterBar.TranslateTo(0, 50, 70); }
            else if (((ScrollView)sender).ContentSize.Height < e.ScrollY + 700)
            {
                await stkHeader.TranslateTo(0, -50, 70); await stkfooterBar.TranslateTo(0, 50, 70);
                // A request starts only when the page is not busy, a connection exists and
                // isloading is true; it passes empty JSON, so later pages never come from the
                // cache.
                if (!this.IsBusy && CrossConnectivity.Current.IsConnected && isloading)
                {
                    isloading = false;
                    stkContents.Children.Add(stkLoader);
                    if (showTopic) { objHomePageViewModel.GetTopicStoriesData(ty, size, _objTrendingModel.id, _start, _limit, _objTrendingModel.slug, type, is_topic, folderName, _objTrendingModel.slug, ""); }
                    else { objHomePageViewModel.GetTagStoriesData(_objTrendingModel.slug, is_tag, type, _start, _limit, folderName, _objTrendingModel.slug, ""); }
                }
            }
            else if (PrvScrollPosition > CurrentScrollPosition)
            {
                await stkHeader.TranslateTo(0, 0, 70); await stkfooterBar.TranslateTo(0, 0, 70);
            }
            // The stored position is 100 past the current one, so a move counts as downward only
            // beyond that margin: from 300 the stored value is 400, and scrolling to 350 is
            // treated as upward. The bottom check is reached only when the move is not counted as
            // downward.
            PrvScrollPosition = CurrentScrollPosition + 100;
        }
        /// <summary>
        /// Empties every built layout, header and footer included, before LeftMenu_Click pops the
        /// page; errors are ignored.
        /// </summary>
        void clearAllData() { try { stkContents.Children.Clear(); stkTopicNews.Children.Clear(); prgHomeSlider.Children.Clear(); stkBottomBar.Children.Clear(); stkHeader.Children.Clear(); } catch { } }
    }
}
