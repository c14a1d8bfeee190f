/*
 * Shows the home feed as section cards under a header and footer that float over the scrolling
 * content. On the first appearance, OnAppearing builds the header and footer and binds the reply
 * the splash stored, through bindData. Later appearances only show the view again. Scrolling near
 * the bottom asks HomePageViewModel for the next page. Its GetNetworkFeedHandle event is handled
 * on the UI thread: bindSections binds the reply, and then _page goes up or isLastPage is set.
 * _IsVisible allows one request at a time. A reconnect while nothing is shown asks for the first
 * screen again. Card taps open detail pages, chosen from the tapped view's BindingContext or from
 * labels inside it.
 */
using System;
using CalriNor.Common;
using CalriNor.Controls;
using CalriNor.Model;
using CalriNor.ViewModel;
using Xamarin.Forms;

namespace CalriNor.Pages
{
    /// <summary>
    /// The home screen (top news). The first screen is the home reply the splash loaded
    /// (CommonFunctions.objcHomePageModel); scrolling near the bottom loads the next page of the
    /// home sections.
    /// </summary>
    public class HomePage : ContentPage
    {
        #region "Variables"
        /// <summary>
        /// True until the first OnDisappearing. OnAppearing uses it to add the header, footer and
        /// first content only once, because adding them again would put a second bar into stkHeader
        /// and stkBottomBar.
        /// </summary>
        bool _OnAppearing = true;
        /// <summary>
        /// One card builder for the page's whole life. It builds the header, the footer and every
        /// section card that bindSections adds.
        /// </summary>
        CardsLibrary objCardsLibrary = new CardsLibrary();
        /// <summary>
        /// Replies reach this page only through its GetNetworkFeedHandle event, which the
        /// constructor subscribes to. The request methods called on it return nothing that this
        /// page uses.
        /// </summary>
        HomePageViewModel objHomePageViewModel = new HomePageViewModel();
        /// <summary>
        /// Passed to the header as the page name, and as the "HomePage_" prefix to the category and
        /// location pages that Header_Click and More_Click open.
        /// </summary>
        string pageName = "HomePage";
        /// <summary>
        /// The tracking name, set in the constructor. Story pages opened from here get "art_" +
        /// _GASource + "_" as their source, for example "art_home_".
        /// </summary>
        string _GASource = string.Empty;
        /// <summary>
        /// Holds the last ScrollY plus 100, not the raw value. scrPage_Scrolled compares the new
        /// ScrollY against it to decide whether the user scrolled down, scrolled up, or is near the
        /// bottom.
        /// </summary>
        double PrvScrollPosition;
        double CurrentScrollPosition;
        /// <summary>
        /// Set by the first footer tap and cleared only in OnAppearing. Further footer taps push
        /// nothing until this page is shown again, so quick repeated taps open only one page.
        /// </summary>
        bool isFooterClick = false;

        /// <summary>
        /// The first screen's keys, asked again only when the page had nothing to show and the
        /// connection comes back. They are the splash's keys.
        /// </summary>
        string firstKey = "breaking_news,eod_home,recommeded_for_you_home,small_vertical_engage_home_1";
        /// <summary>
        /// The keys of the paged part of the home, asked with start = (page - 1) * limit.
        /// </summary>
        string pagingKey = "small_vertical_engage_home_2,opinion_home,horoscope_home,topics_home";
        /// <summary>
        /// Page size of the paged requests. With the start rule in the pagingKey comment, _page 3
        /// and _limit 10 give start 20.
        /// </summary>
        int _limit = 10;
        /// <summary>
        /// The next page to ask for. It starts at 1 and grows only when a paged reply showed at
        /// least one section. The first screen does not move it, so the first paged request asks
        /// for page 1 of pagingKey.
        /// </summary>
        int _page = 1;
        /// <summary>
        /// False while a request is outstanding; the feed handler opens it again.
        /// </summary>
        bool _IsVisible = true;
        /// <summary>
        /// Set when a page came back without anything to show, so no further page is asked.
        /// </summary>
        bool isLastPage = false;
        /// <summary>
        /// True while the first screen is being asked again after a reconnect.
        /// </summary>
        bool isFirstLoad = false;
        /// <summary>
        /// Paged replies are cached apart from HomeFolder/Home, which the splash reads as the
        /// whole first screen.
        /// </summary>
        string folderName = "HomeFolder";
        string fileName = "HomePaging";

        /// <summary>
        /// The page's only scroll view. Its Scrolled event moves the bars and triggers paging. Its
        /// Content is set to stkContents in bindData, so it is empty until the first bind.
        /// </summary>
        ScrollView scrPage = new ScrollView { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };
        /// <summary>
        /// Holds the top spacer, the section wrappers and, at the bottom, the loader row or the end
        /// spacer. An empty child list means nothing is shown; the reconnect handler and the paging
        /// check both test for this.
        /// </summary>
        StackLayout stkContents = new StackLayout { Padding = new Thickness(10, 0, 0, 0), Spacing = 15, VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
        /// <summary>
        /// A single loader row that is reused. The feed handler removes it before appending a page,
        /// and addLoaderOrSpacer appends it again only if it is absent, so it never appears twice
        /// and always stays last.
        /// </summary>
        StackLayout stkLoader = new StackLayout { HeightRequest = 60, Padding = new Thickness(0, 20, 0, 20), VerticalOptions = LayoutOptions.Fill, HorizontalOptions = LayoutOptions.Center };
        /// <summary>
        /// Assigned inside the pageContent initializer, so it is null until the constructor has
        /// called pageContent.
        /// </summary>
        ExtendedLabel txtNoInternet;
        #endregion "Variables"

        #region "Objects"
        /// <summary>
        /// The 55-high header bar inside stkHeaderMain. It is filled on the first appearance only.
        /// </summary>
        StackLayout stkHeader;
        /// <summary>
        /// Holds the footer menu that OnAppearing adds. Its height of 45 is fixed in pageContent.
        /// </summary>
        StackLayout stkBottomBar;
        /// <summary>
        /// The bottom overlay: the message bar above the footer menu. scrPage_Scrolled moves it
        /// down by 50 to hide it and back to 0 to show it.
        /// </summary>
        StackLayout stkfooterBar;
        /// <summary>
        /// The black message bar. Its text comes from txtNoInternet, which shows the offline text,
        /// a server message or the generic error.
        /// </summary>
        StackLayout stkNoInternet;
        /// <summary>
        /// The full-page spinner. It is shown while the first screen is asked again after a
        /// reconnect, and hidden after every bind or reply.
        /// </summary>
        StackLayout prgHomeSlider;
        /// <summary>
        /// The top overlay that holds stkHeader. scrPage_Scrolled moves it up by 50 to hide the
        /// header.
        /// </summary>
        StackLayout stkHeaderMain;
        /// <summary>
        /// Starts hidden, so the spinner shows alone until bindData or the feed handler makes the
        /// content visible.
        /// </summary>
        StackLayout stkMainView = new StackLayout
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand,
            IsVisible = false
        };
        #endregion "Objects"

        /// <summary>
        /// Without a caller prefix, the tracking name is just "home".
        /// </summary>
        public HomePage() : this("")
        {
        }

        public HomePage(string GASource)
        {
            // The page draws its own header in stkHeader, so the navigation bar and back button
            // are turned off.
            NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetBackButtonTitle(this, "");
            NavigationPage.SetHasBackButton(this, false);
            this.BackgroundColor = Color.FromHex("eeeeee");
            // pageContent must run first, because it assigns txtNoInternet and the other layout
            // fields that the next line and the event handlers use.
            this.Content = pageContent();
            txtNoInternet.Text = ServerAPIConfig.Message_no_internet;

            // The tracking name is the caller's prefix plus "home", e.g. "left_nav_home".
            _GASource = GASource + "home";

            // Subscribed once for the page's life, so a reply that arrives while a story is open
            // is still bound and paging does not stay closed.
            objHomePageViewModel.GetNetworkFeedHandle += objHomePageViewModel_GetNetworkFeedHandle;
            // Subscribed once, together with the feed handler. The connectivity handler is the
            // only one that is added and removed with each appearance.
            scrPage.Scrolled += scrPage_Scrolled;
            // The loader row gets its spinner once here. The same stkLoader is then reused at the
            // bottom of every page.
            stkLoader.Children.Add(new ActivityIndicator { Color = Color.FromHex("#132437"), IsRunning = true });
        }

        #region "Override function"
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Returning to this page clears isFooterClick, so the footer buttons work again.
            isFooterClick = false;
            try
            {
                // Tracking, the menu swipe and the layout each have their own try. A failure in
                // one, such as a missing tracking service, does not stop the others.
                DependencyService.Get<IGTManager>().Track_App_Page(_GASource);
            }
            catch { }
            // The menu swipe is turned on only when MainPage is a MasterDetailPage; any other main
            // page makes the cast throw, and the error is ignored.
            try
            {
                ((MasterDetailPage)Application.Current.MainPage).IsGestureEnabled = true;
            }
            catch { }
            try
            {
                // Added on each appearance and removed in OnDisappearing, so the handler runs only
                // while this page is shown and is never added twice.
                Plugin.Connectivity.CrossConnectivity.Current.ConnectivityChanged += Current_ConnectivityChanged;

                // Header, footer and the first screen are built only on the first appearance.
                if (_OnAppearing)
                {
                    // The header gets the menu and search handlers, and the footer gets the four
                    // footer handlers. Both are built once because _OnAppearing turns false after
                    // the first OnDisappearing.
                    stkHeader.Children.Add(objCardsLibrary.Header("", pageName, false, LeftMenu_Click, null, Search_Click, null, false));
                    stkBottomBar.Children.Add(objCardsLibrary.FooterMenu1(null, StkTrending_Click, AddPost_Click, UserProfile_Click, Notification_Click));
                    // Binds whatever the splash stored, null included. bindData turns a null or
                    // sectionless reply into a message in the bar.
                    bindData(CommonFunctions.objcHomePageModel);
                }
                else
                {
                    // Coming back from another page keeps the built cards and the scroll state.
                    // Only the spinner is hidden and the content shown.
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
                // The handler is removed before _OnAppearing turns false, so after the first
                // OnDisappearing, later appearances skip the build.
                Plugin.Connectivity.CrossConnectivity.Current.ConnectivityChanged -= Current_ConnectivityChanged;
                _OnAppearing = false;
                base.OnDisappearing();
            }
            catch { }
        }
        #endregion "Override function"

        #region "Get Data"
        void Current_ConnectivityChanged(object sender, Plugin.Connectivity.Abstractions.ConnectivityChangedEventArgs e)
        {
            // Every view change here runs on the UI thread through BeginInvokeOnMainThread.
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    if (e.IsConnected)
                    {
                        // A reconnect hides the bar whatever it showed, including a server message
                        // left by bindData.
                        stkNoInternet.IsVisible = false;
                        // The first screen is asked again only when nothing is shown yet; a page
                        // with content keeps it.
                        if (stkContents.Children.Count <= 0 && _IsVisible)
                        {
                            // The spinner covers the screen while the first screen is asked again.
                            prgHomeSlider.IsVisible = true;
                            stkMainView.IsVisible = false;
                            // _IsVisible closes scroll paging until the reply arrives. isFirstLoad
                            // makes the feed handler rebuild through bindData instead of appending
                            // the reply as a page.
                            _IsVisible = false;
                            isFirstLoad = true;
                            // Asks with the splash's keys and its HomeFolder/Home cache pair, so
                            // the reply can stand in for CommonFunctions.objcHomePageModel in the
                            // feed handler.
                            objHomePageViewModel.GetHomeFirstNewsData(firstKey, "", "", "", "", "HomeFolder", "Home", true, "", "&page_id=1&pageno=1");
                        }
                    }
                    else
                    {
                        // The offline text is set again because bindData may have left a server
                        // message or the generic error in the same label.
                        txtNoInternet.Text = ServerAPIConfig.Message_no_internet;
                        stkNoInternet.IsVisible = true;
                    }
                }
                catch { }
            });
        }

        void btn_DismissNoInternet(object sender, EventArgs e)
        {
            // Only hides the bar. The next disconnect or an empty bind shows it again.
            stkNoInternet.IsVisible = false;
        }

        /// <summary>
        /// Binds a reply of the first screen (after a reconnect) or of a paged request.
        /// </summary>
        void objHomePageViewModel_GetNetworkFeedHandle(object sender, EventArgs e)
        {
            // The reply is bound on the UI thread, and the flags are read and written there too.
            Device.BeginInvokeOnMainThread(() =>
            {
                // e is the HomePageModel itself. Any other EventArgs gives null, which bindData
                // and bindSections both treat as no sections.
                var objHomePageModel = e as HomePageModel;
                try
                {
                    if (isFirstLoad)
                    {
                        // Cleared first, so the next reply is handled as a paged one even if
                        // binding throws.
                        isFirstLoad = false;
                        // The reconnect reply replaces the stored first screen, so the stored
                        // model matches what is shown.
                        CommonFunctions.objcHomePageModel = objHomePageModel;
                        bindData(objHomePageModel);
                    }
                    else
                    {
                        // The loader is taken out before the new sections are appended. Otherwise
                        // the cards would land below it, and addLoaderOrSpacer would not move it.
                        if (stkContents.Children.Contains(stkLoader))
                        {
                            stkContents.Children.Remove(stkLoader);
                        }
                        // A page that shows something moves paging on. A reply without anything
                        // to show ends paging, unless the request itself failed (msg set), so the
                        // same page is asked again on the next scroll.
                        if (bindSections(objHomePageModel) > 0)
                        {
                            // For example, page 1 showing 3 sections moves _page to 2. A page that
                            // showed nothing leaves _page as it was.
                            _page++;
                        }
                        else if (objHomePageModel != null && string.IsNullOrEmpty(objHomePageModel.msg) && objHomePageModel.status != "error")
                        {
                            // A null model also leaves isLastPage false, so the same page can be
                            // asked again on a later scroll.
                            isLastPage = true;
                        }
                        // Adds the end spacer if this was the last page, else puts the loader back
                        // at the bottom while online.
                        addLoaderOrSpacer();
                    }
                }
                catch { }
                // These lines run after the inner try, so the spinner is hidden, the content shown
                // and paging reopened even when binding throws.
                prgHomeSlider.IsVisible = false;
                stkMainView.IsVisible = true;
                _IsVisible = true;
            });
        }

        /// <summary>
        /// Builds the first screen. With no sections, the bar shows why: no connection, the
        /// server's message, or the generic error.
        /// </summary>
        void bindData(HomePageModel objHomePageModel)
        {
            try
            {
                // Clearing first makes a rebind after a reconnect replace the old content rather
                // than append to it. On an empty reply the list stays empty, which is what the
                // reconnect check tests.
                stkContents.Children.Clear();
                if (objHomePageModel == null || objHomePageModel.sectionsModel == null || objHomePageModel.sectionsModel.Count == 0)
                {
                    // The reason is chosen in this order: no connection first, then a reply with
                    // status "error" (its msg is shown), then the generic error text.
                    if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                    {
                        txtNoInternet.Text = ServerAPIConfig.Message_no_internet;
                    }
                    else if (objHomePageModel != null && objHomePageModel.status == "error")
                    {
                        // Only a reply whose status is exactly "error" shows its own msg.
                        txtNoInternet.Text = objHomePageModel.msg;
                    }
                    else
                    {
                        txtNoInternet.Text = CommonFunctions.ErrorMessage;
                    }
                    // The bar is shown only for an empty first screen. A paged reply that shows
                    // nothing never opens it.
                    stkNoInternet.IsVisible = true;
                }
                else
                {
                    // The header (55 high) overlays the scroll view, so the content starts with a
                    // spacer.
                    stkContents.Children.Add(new StackLayout { HeightRequest = 65 });
                    // The count is not used here, so the first screen leaves _page at 1.
                    bindSections(objHomePageModel);
                    // isLastPage is false at this point unless an earlier paged reply set it, so
                    // online the loader row ends the list.
                    addLoaderOrSpacer();
                }
                // Assigned even when stkContents is empty, so scrPage always shows this stack
                // after a bind.
                scrPage.Content = stkContents;
            }
            catch { }
            // Runs even if binding threw, so the spinner never stays up over an empty view.
            prgHomeSlider.IsVisible = false;
            stkMainView.IsVisible = true;
        }

        /// <summary>
        /// Appends the cards of each section and returns how many sections were shown. A section
        /// is shown only when it has data (the horoscope section: horoscopeModel), except an
        /// adsNode section, which is an ad.
        /// </summary>
        int bindSections(HomePageModel objHomePageModel)
        {
            // A null model or a null section list counts as 0, so the feed handler neither
            // advances _page nor ends paging.
            int count = 0;
            if (objHomePageModel == null || objHomePageModel.sectionsModel == null)
            {
                return count;
            }
            foreach (SectionsModel item in objHomePageModel.sectionsModel)
            {
                // Each section has its own try. A section whose card throws while it is built is
                // skipped, is not counted, and does not stop the sections after it.
                try
                {
                    // Keys and card types are trimmed and lower-cased before matching, for example
                    // " Breaking_News" becomes "breaking_news". The title is upper-cased for
                    // display.
                    string key = string.IsNullOrEmpty(item.key) ? "" : item.key.Trim().ToLower();
                    string card_type = string.IsNullOrEmpty(item.card_type) ? "" : item.card_type.Trim().ToLower();
                    string title = string.IsNullOrEmpty(item.display_name) ? "" : item.display_name.ToUpper();
                    // A missing visibility value counts as "yes".
                    string isvisibleonfront = string.IsNullOrEmpty(item.is_visible_on_front) ? "yes" : item.is_visible_on_front.ToLower();
                    // The wrapper keeps 10 on the right by default. Full-width cards such as
                    // breaking news, horizontal and two-story cards set the padding to 0.
                    StackLayout stkSection = new StackLayout
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(0, 0, 10, 0)
                    };

                    // Tested before data, because a horoscope section carries its signs in
                    // horoscopeModel and not in data. Any key containing "horoscope" matches, for
                    // example "horoscope_home".
                    if (key.Contains("horoscope"))
                    {
                        // The signs are one fixed list, not paged: they show with the first page
                        // only.
                        if (_page > 1 || item.horoscopeModel == null || item.horoscopeModel.Count == 0)
                        {
                            // A skipped section adds no wrapper and is not counted, so a page with
                            // only a horoscope section past page 1 counts as empty.
                            continue;
                        }
                        stkSection.Padding = new Thickness(0);
                        stkSection.Children.Add(objCardsLibrary.HoroscopeBind(title, Horoscope_Click, item.horoscopeModel));
                    }
                    else if (item.data != null && item.data.Count > 0)
                    {
                        // The branches are tested in order and the first match wins. A key
                        // containing "breaking_news" gets the breaking-news card whatever its
                        // card_type is.
                        if (key.Contains("breaking_news"))
                        {
                            stkSection.Padding = new Thickness(0);
                            stkSection.Children.Add(objCardsLibrary.BreakingNews(item.data, _GASource));
                        }
                        else if (card_type == "eod")
                        {
                            // eodtype is compared exactly as sent, without the trimming and
                            // lower-casing that card_type gets. An eod section with any other
                            // eodtype adds an empty wrapper that still counts.
                            if (item.eodtype == "eod1" || item.eodtype == "eod3")
                            {
                                stkSection.Children.Add(objCardsLibrary.EODType3(item.data, null, EodShareIcon_Click, EodListItem_Click, ""));
                            }
                            else if (item.eodtype == "eod2")
                            {
                                stkSection.Children.Add(objCardsLibrary.EODType2(item.data, null, EodShareIcon_Click, EodListItem_Click, ""));
                            }
                            else if (item.eodtype == "eod4")
                            {
                                // The eod4 card gets the tracking prefix with an underscore, for
                                // example "home_", instead of the click handlers the other eod
                                // cards take.
                                stkSection.Children.Add(objCardsLibrary.EODType1and4(item.data, "", _GASource + "_"));
                            }
                            else if (item.eodtype == "eod5")
                            {
                                stkSection.Children.Add(objCardsLibrary.EODType5(item.data, EodListItem_Click, ""));
                            }
                        }
                        else if (key.Contains("recommeded_for_you"))
                        {
                            stkSection.Padding = new Thickness(0);
                            // Matched on the key as spelled, "recommeded_for_you". The card gets
                            // More_Click for its more link together with the section's url_type
                            // and id.
                            stkSection.Children.Add(objCardsLibrary.Recommededforyou_Horizontal(title, EodListItem_Click, More_Click, item.data, item.url_type, item.id));
                        }
                        else if (key.Contains("opinion"))
                        {
                            stkSection.Padding = new Thickness(0);
                            // The opinion card also wires OpinionUser_Click for author taps.
                            // isvisibleonfront travels with it, so Header_Click can choose the
                            // target page.
                            stkSection.Children.Add(objCardsLibrary.Opinion_Horizontal(title, Header_Click, EodListItem_Click, OpinionUser_Click, More_Click, item.data, item.display_name_url, item.url_type, item.id, isvisibleonfront));
                        }
                        else if (key.Contains("topics"))
                        {
                            // Topics cards call Topic_Click. They get no title, because the card
                            // is built from the topic items alone.
                            stkSection.Children.Add(objCardsLibrary.TopicsBinding(Topic_Click, true, item.data));
                        }
                        else if (card_type.Contains("vertical") || card_type.Contains("5_stories"))
                        {
                            // Reached when card_type contains "vertical" or "5_stories". Card
                            // types containing "2_stories" are tested only after this branch.
                            stkSection.Children.Add(objCardsLibrary.VerticalCard(title, Header_Click, VerticalShareIcon_Click, EodListItem_Click, item.data, item.display_name_url, item.url_type, item.id, isvisibleonfront));
                        }
                        else if (card_type.Contains("2_stories"))
                        {
                            stkSection.Padding = new Thickness(0);
                            stkSection.Children.Add(objCardsLibrary.ParentingBind(title, Header_Click, EodListItem_Click, item.data, item.display_name_url, item.url_type, item.id, isvisibleonfront));
                        }
                        else
                        {
                            stkSection.Padding = new Thickness(0);
                            // The fallback for any section with data that no earlier test matched,
                            // unknown or empty card types included: a horizontal card with a more
                            // link.
                            stkSection.Children.Add(objCardsLibrary.HorizontalCard(title, Header_Click, EodListItem_Click, More_Click, item.data, item.display_name_url, item.url_type, item.id, isvisibleonfront));
                        }
                    }
                    else if (key.Contains("adsnode"))
                    {
                        // Only a section without data reaches this branch, so an ads node is
                        // recognised by its key alone. The ad view is built from the section's
                        // size and its Android and iOS unit ids.
                        stkSection.Children.Add(CommonFunctions.AdType(item.adTypeSize, item.android_UnitId, item.iOS_UnitId));
                    }
                    else
                    {
                        // A section with no data that is neither a horoscope nor an ad adds
                        // nothing.
                        continue;
                    }
                    // Wrappers are appended in reply order after the existing children, so each
                    // page follows the cards of the earlier pages.
                    stkContents.Children.Add(stkSection);
                    count++;
                }
                catch { }
            }
            return count;
        }

        /// <summary>
        /// While more pages may come, the loader row sits at the bottom as the cue; after the last
        /// page a spacer keeps the last cards clear of the footer.
        /// </summary>
        void addLoaderOrSpacer()
        {
            // After the last page, a 40-high spacer replaces the loader. It is added once, because
            // paging stops after isLastPage is set.
            if (isLastPage)
            {
                stkContents.Children.Add(new StackLayout { HeightRequest = 40 });
            }
            else if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected && !stkContents.Children.Contains(stkLoader))
            {
                // Offline, neither the loader nor the spacer is added. Scroll paging also needs a
                // connection, so no loader shows without one.
                stkContents.Children.Add(stkLoader);
            }
        }
        #endregion "Get Data"

        #region "Card Events"
        public void EodListItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Both values stay empty when the sender's BindingContext is neither model, and
                // the tap then opens StoryDetails with an empty slug.
                string content_type_id = "";
                string slug = "";

                // The sender's BindingContext may be a HomeModel (carousel cards) or a
                // NewsDetailsModel (list cards).
                var stkSlidingBanner = ((dynamic)sender).BindingContext as HomeModel;
                // HomeModel uses the member Slug and NewsDetailsModel uses slug; each branch reads
                // its own spelling.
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
                    DependencyService.Get<IGTManager>().Track_App_Event("Story_list", "Story Detail");
                }
                catch { }

                // Unknown or empty content types open StoryDetails.
                if (content_type_id == "41")
                {
                    // Each branch tracks a page named from the source, slug and target. For
                    // example, source "home" and slug "abc" give "art_home_abc_Story".
                    try { DependencyService.Get<IGTManager>().Track_App_Page("art_" + _GASource + "_" + slug + "_Story"); } catch { }
                    Navigation.PushAsync(new StoryDetails(slug, "art_" + _GASource + "_"));
                }
                else if (content_type_id == "42")
                {
                    try { DependencyService.Get<IGTManager>().Track_App_Page("art_" + _GASource + "_" + slug + "_Photo"); } catch { }
                    // content_type_id 42 opens PhotoDetails, with the same "art_" source prefix as
                    // the other targets.
                    Navigation.PushAsync(new PhotoDetails(slug, "art_" + _GASource + "_"));
                }
                else if (content_type_id == "43")
                {
                    try { DependencyService.Get<IGTManager>().Track_App_Page("art_" + _GASource + "_" + slug + "_PhotoSlider"); } catch { }
                    // content_type_id 43 opens PhotoSlider.
                    Navigation.PushAsync(new PhotoSlider(slug, "art_" + _GASource + "_"));
                }
                else if (content_type_id == "44")
                {
                    try { DependencyService.Get<IGTManager>().Track_App_Page("art_" + _GASource + "_" + slug + "_Video"); } catch { }
                    // VideoDetails takes an empty string and "Video" before the slug.
                    Navigation.PushAsync(new VideoDetails("", "Video", slug, "art_" + _GASource + "_"));
                }
                else
                {
                    try { DependencyService.Get<IGTManager>().Track_App_Page("art_" + _GASource + "_" + slug + "_Story"); } catch { }
                    // Same target and tracking as 41; any other content_type_id lands here.
                    Navigation.PushAsync(new StoryDetails(slug, "art_" + _GASource + "_"));
                }
            }
            catch { }
        }

        public void EodShareIcon_Click(object sender, EventArgs e)
        {
            // Eod cards share in the same way as vertical cards, so both read the sender's
            // BindingContext through one method.
            VerticalShareIcon_Click(sender, e);
        }

        public void VerticalShareIcon_Click(object sender, EventArgs e)
        {
            try
            {
                string shorten_url = "";
                string share_twitter_url = "";
                string share_facebook_url = "";
                string title = "";

                // sender is used as dynamic, so any view with a BindingContext works. If the
                // context is neither model, all four values stay empty and are passed on as empty
                // strings.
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
                // The share sheet gets the card's short, Twitter and Facebook URLs, its title and
                // a fixed app name.
                DependencyService.Get<Interface.ISessionService>().ShareThisApp(shorten_url, share_twitter_url, share_facebook_url, title, "Bridelin");
            }
            catch { }
        }

        /// <summary>
        /// A sign of the horoscope card: its BindingContext is the HoroscopeModel.
        /// </summary>
        void Horoscope_Click(object sender, EventArgs e)
        {
            // If the context is not a HoroscopeModel, item is null. The tracking call throws
            // inside its own try, then item.id throws in the outer one, and nothing opens.
            try
            {
                var item = ((View)sender).BindingContext as HoroscopeModel;
                try
                {
                    DependencyService.Get<IGTManager>().Track_App_Event("Horoscope", item.title);
                }
                catch { }
                Navigation.PushAsync(new HoroscopePage(item.id, item.title));
            }
            catch { }
        }

        /// <summary>
        /// A topic card of the topics strip: its BindingContext is the topic's NewsDetailsModel.
        /// </summary>
        void Topic_Click(object sender, EventArgs e)
        {
            try
            {
                var item = ((View)sender).BindingContext as NewsDetailsModel;
                // TopicDetails takes a TrendingModel, so the topic's id, names, photo, slug and
                // url are copied across.
                TrendingModel objData = new TrendingModel();
                objData.id = item.id;
                objData.name = item.name;
                objData.name_lng = item.name_lng;
                objData.photo = item.photo;
                objData.slug = item.slug;
                objData.url = item.url;
                try
                {
                    // Tracks "topic_" followed by the topic's name.
                    DependencyService.Get<IGTManager>().Track_App_Event("Story_list", "topic_" + item.name);
                }
                catch { }
                Navigation.PushAsync(new TopicDetails(objData, true, _GASource));
            }
            catch { }
        }

        /// <summary>
        /// The author's photo, initial or name on an opinion card opens the author's page.
        /// </summary>
        void OpinionUser_Click(object sender, EventArgs e)
        {
            // A card without an author, or a context that is not a NewsDetailsModel, throws here,
            // and the tap does nothing.
            try
            {
                var item = ((View)sender).BindingContext as NewsDetailsModel;
                Navigation.PushAsync(new Auther(item.author.user_id, item.author.name));
            }
            catch { }
        }

        private void Header_Click(object sender, EventArgs e)
        {
            try
            {
                // Relies on how the header is built: child 0 is the title label, and child 1 is a
                // label whose Text is the slug and whose ClassId names the target kind. The tap
                // parameter carries the id.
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
                        // A tap without a parameter leaves mID empty, and the target page is
                        // opened with an empty id.
                        mID = ((TappedEventArgs)e).Parameter.ToString();
                    }
                    catch
                    {
                    }
                    // The header stack's BindingContext carries the visibility string.
                    var isvisibleonfront = mStacklayout.BindingContext as string;
                    // Only "yes" and "no" lead anywhere; any other visibility value, null
                    // included, just tracks the tap. ClassId is compared case-insensitively
                    // against category, subcategory and location.
                    if (isvisibleonfront == "yes")
                    {
                        if (lbl.ClassId.ToLower() == "category".ToLower())
                        {
                            // CommonFunctions.catJson is filled from the CategoryFolder cache
                            // under the id before the page is pushed. If nothing is cached there,
                            // it gets what GetOfflineJsonData returns.
                            CommonFunctions.catJson = DependencyService.Get<Interface.ISessionService>()
                                  .GetOfflineJsonData("CategoryFolder", mID);
                            Navigation.PushAsync(new CategoryPage(mTitle, true, mID, mslug, pageName + "_"));
                        }
                        else if (lbl.ClassId.ToLower() == "subcategory".ToLower())
                        {
                            Navigation.PushAsync(new CategoryListing(mID, mTitle, true, mslug, _GASource + "_"));
                        }
                        else if (lbl.ClassId.ToLower() == "location".ToLower())
                        {
                            // LocationPage gets the title, id and slug, with the other string
                            // arguments empty and "yes".
                            Navigation.PushAsync(new LocationPage(mTitle, true, mID, "", "", "", "", "yes", pageName, mslug, pageName + "_"));
                        }
                    }
                    else if (isvisibleonfront == "no")
                    {
                        // Hidden sections are cached by slug, not by id, in their own folder, and
                        // open LocationCategoryIsNotVisible.
                        CommonFunctions.catJson = DependencyService.Get<Interface.ISessionService>().
                                    GetOfflineJsonData("LocationCategoryIsNotVisibleFolder", mslug);
                        Navigation.PushAsync(new LocationCategoryIsNotVisible(mslug, mTitle, mID, _GASource + "_"));
                    }
                }
                catch { }
                try
                {
                    // Runs even when navigation failed, because the lookup and push have their own
                    // try. The event name is "header_" followed by the title.
                    DependencyService.Get<IGTManager>().Track_App_Event("Story_list", "header" + ("_" + mTitle));
                }
                catch { }
            }
            catch { }
        }

        private void More_Click(object sender, EventArgs e)
        {
            // Unlike Header_Click, there is no visibility check; the target depends only on the
            // ClassId of the slug label.
            var stkMore = sender as StackLayout;
            string cat = string.Empty;
            string cat_url = string.Empty;
            string ID = string.Empty;

            try
            {
                // Relies on how the more link is built: child 0 is a Grid whose child 1 is the
                // title label and whose child 2 is the slug label carrying the ClassId.
                var stk = ((stkMore.Children[0]) as Grid);
                cat = (((stk.Children[1]) as Label)).Text;
                var item = ((stk.Children[2]) as Label);
                cat_url = (item).Text;
                try
                {
                    // A missing tap parameter leaves ID empty.
                    ID = ((TappedEventArgs)e).Parameter.ToString();
                }
                catch
                {
                }

                if (item.ClassId.ToLower() == "category".ToLower())
                {
                    CommonFunctions.catJson = DependencyService.Get<Interface.ISessionService>().GetOfflineJsonData("CategoryFolder", ID);
                    Navigation.PushAsync(new CategoryPage(cat, true, ID, cat_url, pageName + "_"));
                }
                else if (item.ClassId.ToLower() == "subcategory".ToLower())
                {
                    Navigation.PushAsync(new CategoryListing(ID, cat, true, cat_url, _GASource + "_"));
                }
                else if (item.ClassId.ToLower() == "location".ToLower())
                {
                    Navigation.PushAsync(new LocationPage(cat, true, ID, "", "", "", "", "yes", pageName, cat_url, pageName + "_"));
                }
            }
            catch { }
            try
            {
                // Tracks "list_" followed by the title, even if the layout lookup threw first.
                DependencyService.Get<IGTManager>().Track_App_Event("Story_list", "list" + "_" + cat);
            }
            catch { }
        }
        #endregion "Card Events"

        #region "Footer and Header Menu Bar Events"
        void LeftMenu_Click(object sender, EventArgs e)
        {
            try
            {
                // Opening the menu has its own try, so a tracking failure still lets the menu
                // open.
                DependencyService.Get<IGTManager>().Track_App_Event("App_Header_List", "Left Navigation");
            }
            catch { }
            try
            {
                ((MasterDetailPage)Application.Current.MainPage).IsPresented = true;
            }
            catch { }
        }

        void Search_Click(object sender, EventArgs e)
        {
            try
            {
                DependencyService.Get<IGTManager>().Track_App_Event("App_Header_List", "search");
            }
            catch { }

            try
            {
                // Search is not guarded by isFooterClick, so repeated taps can push more than one
                // page.
                Navigation.PushAsync(new SearchPage());
            }
            catch { }
        }

        async void StkTrending_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                // Set before navigating, so a second tap during the push is ignored. OnAppearing
                // clears it on return.
                isFooterClick = true;
                try
                {
                    DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "Videos");
                }
                catch { }
                try
                {
                    // Only this push is awaited. The other footer pushes are started without
                    // waiting.
                    await Navigation.PushAsync(new Videos("footer_"));
                }
                catch { }
            }
        }

        void AddPost_Click(object sender, EventArgs e)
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
                    // The footer opens CategoryPage with a fixed title, id "119" and slug
                    // "state-news", with "footer_" as its source.
                    Navigation.PushAsync(new CategoryPage("राज्य", false, "119", "state-news", "footer_"));
                }
                catch { }
            }
        }

        void UserProfile_Click(object sender, EventArgs e)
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
                    // Opens LiveTV, with "Live TV" as the tracked label.
                    Navigation.PushAsync(new LiveTV());
                }
                catch { }
            }
        }

        void Notification_Click(object sender, EventArgs e)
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
                    // Opens WebViewPage with an empty address string.
                    Navigation.PushAsync(new WebViewPage(""));
                }
                catch { }
            }
        }
        #endregion

        #region "Scroll Event"
        async void scrPage_Scrolled(object sender, ScrolledEventArgs e)
        {
            try
            {
                // ScrollY is kept so the next event can compare against it through
                // PrvScrollPosition.
                CurrentScrollPosition = e.ScrollY;
                // Distance from the content bottom at which the next page is asked.
                int extraHeight = 1200;
                if (Device.Idiom == TargetIdiom.Tablet)
                {
                    // Tablets start the next page closer to the bottom, 950 instead of 1200.
                    extraHeight = 950;
                }
                if (e.ScrollY < 0 || e.ScrollY == 0)
                {
                    // At the top, or bouncing above it, both bars slide back in over 70 ms.
                    await stkHeaderMain.TranslateTo(0, 0, 70);
                    await stkfooterBar.TranslateTo(0, 0, 70);
                }
                else if (CurrentScrollPosition > PrvScrollPosition)
                {
                    // Reached when ScrollY went past the last position plus 100. For example, last
                    // 500 stores 600, and a new ScrollY of 650 hides the header and footer.
                    await stkHeaderMain.TranslateTo(0, -50, 70);
                    await stkfooterBar.TranslateTo(0, 50, 70);
                }
                else if (((ScrollView)sender).ContentSize.Height < e.ScrollY + extraHeight)
                {
                    // Reached only when the move did not count as downward, that is within 100 of
                    // the last position or back up. For example, a content height of 3000 with
                    // ScrollY 1900 gives 3100 > 3000, so a page is asked.
                    await stkHeaderMain.TranslateTo(0, -50, 70);
                    await stkfooterBar.TranslateTo(0, 50, 70);
                    // One page at a time: _IsVisible closes here and the feed handler opens it.
                    if (!isLastPage && Plugin.Connectivity.CrossConnectivity.Current.IsConnected && _IsVisible && stkContents.Children.Count > 0)
                    {
                        // Paging needs more pages to exist, a connection, no outstanding request
                        // and some content already shown. An empty screen is filled by the
                        // reconnect path instead.
                        _IsVisible = false;
                        // Paged replies are cached under HomeFolder/HomePaging and come back
                        // through GetNetworkFeedHandle.
                        objHomePageViewModel.GetHomeNewsPagging(pagingKey, "", "", "", "", folderName, fileName, true, "", _limit, _page);
                    }
                }
                else if (PrvScrollPosition > CurrentScrollPosition)
                {
                    // A move back up of more than 100 shows both bars again.
                    await stkHeaderMain.TranslateTo(0, 0, 70);
                    await stkfooterBar.TranslateTo(0, 0, 70);
                }
                // Stored 100 ahead, so only a move of more than 100 counts as scrolling down.
                PrvScrollPosition = CurrentScrollPosition + 100;
            }
            catch { }
        }
        #endregion "Scroll Event"

        /// <summary>
        /// Builds the layered layout: content, then spinner, then header, then footer, all in one
        /// grid cell, so header and footer float above the scrolling content.
        /// </summary>
        Grid pageContent()
        {
            // Declared here and assigned in the initializer; its handler is attached after the
            // grid is built.
            ExtendedButton btnDismiss;
            // The scroll view sits inside stkMainView, so hiding stkMainView hides the content
            // while the spinner shows.
            stkMainView.Children.Add(scrPage);
            Grid mainGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0),
                Children = {
                    new StackLayout {
                        // The lowest layer: the content, which stays empty until stkMainView is
                        // shown.
                        Padding = new Thickness(0),
                        Spacing = 0,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        Children = {
                            stkMainView
                        }
                    },
                    //for buffering
                    (prgHomeSlider = new StackLayout {
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        Children = {
                            new ActivityIndicator {
                                // Spins from the start. prgHomeSlider's visibility, not IsRunning,
                                // decides whether it is seen.
                                HorizontalOptions = LayoutOptions.CenterAndExpand,
                                VerticalOptions = LayoutOptions.CenterAndExpand,
                                IsVisible = true,
                                IsRunning = true,
                                Color = Color.FromHex("132437")
                            }
                        }
                    }),
                    //for header
                    (stkHeaderMain = new StackLayout {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.Start,
                        Spacing = 0,
                        Children = {
                            (stkHeader = new StackLayout {
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                VerticalOptions = LayoutOptions.Start,
                                HeightRequest = 55,
                                BackgroundColor = Color.FromHex("132437")
                           })
                        }
                    }),
                    //for bottombar and footerbar
                    (stkfooterBar = new StackLayout {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.End,
                        Spacing = 0,
                        Children = {
                            (stkNoInternet = new StackLayout {
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                VerticalOptions = LayoutOptions.End,
                                Orientation = StackOrientation.Horizontal,
                                IsVisible = false,
                                BackgroundColor = Color.FromHex("000000"),
                                Padding = new Thickness(10, 0, 10, 0),
                                Children = {
                                    new StackLayout {
                                        HorizontalOptions = LayoutOptions.StartAndExpand,
                                        VerticalOptions = LayoutOptions.CenterAndExpand,
                                        Children = {
                                            (txtNoInternet = new ExtendedLabel {
                                                HorizontalOptions = LayoutOptions.StartAndExpand,
                                                VerticalOptions = LayoutOptions.FillAndExpand,
                                                HorizontalTextAlignment = TextAlignment.Center,
                                                FontFamily = "Montserrat-Regular",
                                                FontSize = 12,
                                                TextColor = Color.FromHex("FFF")
                                            })
                                        }
                                    },
                                    (btnDismiss = new ExtendedButton {
                                        HorizontalOptions = LayoutOptions.End,
                                        VerticalOptions = LayoutOptions.FillAndExpand,
                                        Text = "Dismiss",
                                        BackgroundColor = Color.Transparent,
                                        TextColor = Color.FromHex("FFF"),
                                        FontFamily = "Montserrat-Regular"
                                    })
                                }
                            }),
                            (stkBottomBar = new StackLayout {
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                VerticalOptions = LayoutOptions.End,
                                BackgroundColor = Color.FromHex("132437"),
                                HeightRequest = 45
                            })
                        }
                    })
                }
            };
            // Attached here because btnDismiss gets its value only inside the object initializer
            // above.
            btnDismiss.Clicked += btn_DismissNoInternet;
            return mainGrid;
        }
    }
}
