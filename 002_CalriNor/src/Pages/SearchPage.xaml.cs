/*
 * Drives a search screen with a recent-words list, a query box and three result tabs (top, photos,
 * videos) whose rows are built in code and appended to one scrolling stack. A keyboard submit, a
 * tapped recent word or a tab button resets the paging offsets and asks SearchViewModel for a
 * first page. When offline, or when a refresh time is configured, cached JSON read through
 * ISessionService is passed along with that request. Replies arrive through the GetSearchHandle
 * event, which checks that each reply still matches the box text and the selected tab before
 * drawing rows. Scrolling near the end requests the next page at the selected tab's offset, and
 * tapping a row opens a detail page chosen by its content type id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Plugin.Connectivity;
using CalriNor.Common;
using CalriNor.Interface;
using CalriNor.Controls;
using FFImageLoading.Forms;
using CalriNor.Model;
using CalriNor.ViewModel;

namespace CalriNor.Pages
{
    public partial class SearchPage : ContentPage
    {
        /// <summary>
        /// True until the page first disappears. OnAppearing uses it to build the header and recent
        /// list only on the first appearance; later appearances just reveal the existing views, so
        /// results survive a trip to a detail page.
        /// </summary>
        bool _OnAppearing = true;
        /// <summary>
        /// Helper that builds the page header and the photo-count badge placed over gallery
        /// thumbnails.
        /// </summary>
        Common.CardsLibrary objCardsLibrary = new Common.CardsLibrary();
        string pageName = "SearchPage";
        string ApiType = "searchWord";
        string SearchTopFeedApiType = "searchTopFeed";
        string SearchVideoFeedApiType = "searchVideoFeed";
        string SearchPhotoFeedApiType = "searchPhotoFeed";
        /// <summary>
        /// One view model for the page's lifetime. Its GetSearchHandle event delivers every first
        /// page and every scrolled page, so OnAppearing guards against subscribing twice.
        /// </summary>
        SearchViewModel objSearchViewModel = new SearchViewModel();
        /// <summary>
        /// Story type of the selected tab: empty for top, "photo" or "video". It is sent with each
        /// request and compared with story_type on each reply, so it must be set before a request
        /// goes out.
        /// </summary>
        string sStoryType = "";
        /// <summary>
        /// Passed as the sixth argument of paging requests in scrPage_Scrolled; each tab handler
        /// sets it to that tab's feed type.
        /// </summary>
        string PagingFeedApiType = "searchTopFeed";
        /// <summary>
        /// Holds the result rows and, during paging, the loader at its end. It becomes the
        /// ScrollView's content on first appearance.
        /// </summary>
        StackLayout stkContents = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
        Grid grdData = new Grid { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
        int _i = 0;
        /// <summary>
        /// Built once in the constructor and reused. It is added to the end of stkContents when a
        /// further page is requested and removed when any reply arrives.
        /// </summary>
        StackLayout stkLoader = new StackLayout { HeightRequest = 60, Padding = new Thickness(0, 20, 0, 20), VerticalOptions = LayoutOptions.Fill, HorizontalOptions = LayoutOptions.Center };
        DateTime lastSavedDateTime = DateTime.Now.ToLocalTime().AddDays(-1);
        /// <summary>
        /// Folder name handed to ISessionService for recent words, cached result JSON and clearing.
        /// </summary>
        string folderName = "SearchFolder";
        /// <summary>
        /// PrvScrollPosition holds the previous ScrollY plus 100; scrPage_Scrolled uses it to judge
        /// how far the view moved since the last event.
        /// </summary>
        double PrvScrollPosition = 0, CurrentScrollPosition = 0;
        /// <summary>
        /// _start is the offset sent with the next request and _limit is the page size. Offsets
        /// begin at 1 and grow by _limit, so pages start at 1, 11, 21 and so on.
        /// </summary>
        int _start = 1, _limit = 10;
        /// <summary>
        /// A separate next offset per tab, so paging in one tab does not disturb another.
        /// GetSearchNewData resets the selected one to 1 and scrPage_Scrolled advances it.
        /// </summary>
        int _startTop = 1, _startVideo = 1, _startPhoto = 1;
        /// <summary>
        /// isloading blocks a second page request until a reply with rows sets it true again; after
        /// a page with no rows it stays false and scrolling stops asking for more. isPagingEnable
        /// turns scroll paging off after a recent word is tapped.
        /// </summary>
        bool isloading = true, isPagingEnable = true;
        /// <summary>
        /// Counts header back presses since the last search; 0 means the next press returns to the
        /// recent list instead of leaving the page.
        /// </summary>
        int isBack=0;
        /// <summary>
        /// Last word searched by keyboard submit or by a paging request. Tab handlers compare it
        /// with the box text to decide whether every offset restarts.
        /// </summary>
        string currentword = string.Empty;
        /// <summary>
        /// Page name sent to the tracking service, built from a tab prefix and the typed word.
        /// </summary>
        string _GASource = string.Empty;
        /// <summary>
        /// Hides the navigation bar and back button, since the page draws its own header whose back
        /// action is LeftMenu_Click, and builds the paging spinner once.
        /// </summary>
        public SearchPage()
        {
            InitializeComponent();

            try
            {
                NavigationPage.SetHasNavigationBar(this, false);
                NavigationPage.SetBackButtonTitle(this, "");
                NavigationPage.SetHasBackButton(this, false);

                txtNoInternet.Text = ServerAPIConfig.Message_no_internet;
                stkLoader.Children.Add(new ActivityIndicator
                {
                    Color = Color.FromHex("#132437"),
                    IsRunning = true
                });
                // Only iOS shows boxSearch here; on other platforms its visibility is left
                // unchanged.
                if (Device.OS == TargetPlatform.iOS)
                {
                    boxSearch.IsVisible = true;
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Handlers are attached on every appearance; the search handler is removed just before, so
        /// it fires once after returning from a detail page and still gets results while hidden.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            
            
            try
            {
                if (CommonFunctions.interstitialCount == CommonFunctions.interstitialAPICount)
                {
                    var objAddInterstitialInterface = DependencyService.Get<IAdInterstitial>();
                }
            }
            catch
            {
            }
            ((MasterDetailPage)(Application.Current.MainPage)).IsGestureEnabled = true;
            // OnDisappearing removes these three subscriptions, so they do not pile up across
            // appearances.
            CrossConnectivity.Current.ConnectivityChanged += Current_ConnectivityChanged;
            scrPage.Scrolled += scrPage_Scrolled;
            txtSearch.Completed += txtSearch_Completed;
            // Removing before adding keeps a single subscription even though OnDisappearing never
            // detaches this handler.
            objSearchViewModel.GetSearchHandle -= objSearchViewModel_GetSearchHandle;
            objSearchViewModel.GetSearchHandle += objSearchViewModel_GetSearchHandle;

            // First appearance: make stkContents the scroll content, add the header with
            // LeftMenu_Click as its back action, and show recent words. Later appearances skip
            // this, because the header would otherwise be added again.
            if (_OnAppearing == true)
            {
                try
                {
                    stkContents.Children.Clear();
                    scrPage.Content = stkContents;
                    stkHeader.Children.Add(objCardsLibrary.Header("Search", pageName, true, LeftMenu_Click));
                    LoadRecentSearchData();
                }
                catch
                {
                }
            }
            else
            {
                // Returning from a detail page: hide the progress view and show the results
                // already in place.
                prgHomeSlider.IsVisible = false;
                stkTopSection.IsVisible = true;
                stkMainView.IsVisible = true;
            }
        }

        /// <summary>
        /// Detaches the handlers OnAppearing attached, except GetSearchHandle, and marks the page
        /// so the next appearance skips first-time setup. It then clears BindingContext and forces
        /// a garbage collection; any exception is swallowed.
        /// </summary>
        protected override void OnDisappearing()
        {
            try
            {
                CrossConnectivity.Current.ConnectivityChanged -= Current_ConnectivityChanged;
                scrPage.Scrolled -= scrPage_Scrolled;
                txtSearch.Completed -= txtSearch_Completed;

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
        /// Keyboard submit. It resets every tab offset, selects the top story type and turns paging
        /// back on before searching, because SearchTextChanges sends the request with whatever
        /// sStoryType holds. Text shorter than two characters after trimming shows the no-data view
        /// instead: "  a " trims to "a", length 1, so no request is sent.
        /// </summary>
        void txtSearch_Completed(object sender, EventArgs e)
        {
            try
            {
                _startTop = 1; _startVideo = 1; _startPhoto = 1; _start = 1;
                sStoryType = "";
                isPagingEnable = true;
                PagingFeedApiType = SearchTopFeedApiType;
                if (txtSearch.Text.Trim().Length >= 2)
                {
                    // Recording the word here lets the tab handlers tell whether the query changed
                    // since the last search.
                    currentword = txtSearch.Text.Trim();
                    try
                    {
                        // Tracked page name, e.g. "search_top_news_budget" for the word budget.
                        _GASource = "search_top_news" + "_" + currentword;
                        DependencyService.Get<CalriNor.Common.IGTManager>().Track_App_Page(_GASource);
                    }
                    catch
                    {
                    }
                    SearchTextChanges();
                }
                else
                {
                    StkNewsSearchCollection.IsVisible = false;
                    loadDataLoader.IsVisible = false;
                    stkNoData.IsVisible = true;
                }

            }
            catch
            {
            }

        }
        /// <summary>
        /// Icon tap: empties the box and restores the search icon. The sender must be the Image;
        /// otherwise the cast yields null and the assignment throws into the empty catch.
        /// </summary>
        void Search_Click(object sender, EventArgs args)
        {
            try
            {
                Image lab = sender as Image;
                txtSearch.Text = "";
                lab.Source = "search.png";
            }
            catch
            {
            }
        }
        #region Recent search

        /// <summary>
        /// Shows the recent-words panel and fills it with one tappable row per stored word, read
        /// from ISessionService with an empty third argument. Rows are appended to
        /// stkRecentSerachMain without clearing it, so a caller that reloads must clear it first,
        /// as LeftMenu_Click does. With no stored words, only the no-recent view is shown.
        /// </summary>
        void LoadRecentSearchData()
        {
            try
            {
                GridRecentSearchMain.IsVisible = true;
                stkMainView.IsVisible = false;
                stkNoRecentData.IsVisible = false;
                stkSearchMenu.IsVisible = false;

                var objData = DependencyService.Get<ISessionService>().GetAllSearchedWords(folderName, "RecentSearchWord", "");
                if (objData != null && objData.Count > 0)
                {
                    stkNoRecentData.IsVisible = false;

                    scrollRecentSerachMain.IsVisible = true;

                    StackLayout stkMain = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Start };
                    StackLayout stkTop = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, Orientation = StackOrientation.Horizontal, Padding = new Thickness(10, 10, 10, 0) };
                    StackLayout stkRecentLabelMain = new StackLayout { HorizontalOptions = LayoutOptions.StartAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };

                    // The heading is a button with a transparent background and border, so it
                    // reads as a label.
                    ExtendedButton btnRecentSerach = new ExtendedButton { Text = "Recent Searches", TextColor = Color.Black, BackgroundColor = Color.Transparent, FontSize = 16, FontFamily = "Montserrat-Bold", BorderColor = Color.Transparent, BorderWidth = 0 };
                    stkRecentLabelMain.Children.Add(btnRecentSerach);

                    StackLayout stkClearLabelMain = new StackLayout { HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.FillAndExpand };
                    ExtendedButton btnClear = new ExtendedButton { Text = "Clear", TextColor = Color.Black, BackgroundColor = Color.Transparent, FontSize = 14, FontFamily = "Montserrat-Bold", BorderColor = Color.Transparent, BorderWidth = 0 };
                    // Clear wipes the stored words through btnClear_Click.
                    btnClear.Clicked += btnClear_Click;
                    stkClearLabelMain.Children.Add(btnClear);

                    stkTop.Children.Add(stkRecentLabelMain);
                    stkTop.Children.Add(stkClearLabelMain);

                    StackLayout stkWords = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, Margin = new Thickness(10, 10, 10, 10) };
                    foreach (var eachWord in objData)
                    {
                        // Each row holds the icon at child 0 and the word label at child 1.
                        // stkRecent_Click reads the word from that position, so the order must
                        // stay.
                        StackLayout stkMainWord = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, BackgroundColor = Color.White, Orientation = StackOrientation.Horizontal, VerticalOptions = LayoutOptions.FillAndExpand, Spacing = 0.5 };
                        Image imgRoot = new Image { Source = "search_localnews.png", Margin = new Thickness(10, 10, 5, 10), HorizontalOptions = LayoutOptions.Start };
                        ExtendedLabel lblWord = new ExtendedLabel
                        {
                            Text = eachWord,
                            TextColor = Color.FromHex("333"),
                            HorizontalTextAlignment = TextAlignment.Start,
                            VerticalTextAlignment = TextAlignment.Center,
                            FontSize = 16,
                            FontFamily = "Montserrat-Regular"
                        };
                        stkMainWord.Children.Add(imgRoot);
                        stkMainWord.Children.Add(lblWord);
                        TapGestureRecognizer tapGestureWords = new TapGestureRecognizer();
                        tapGestureWords.Tapped += stkRecent_Click;
                        // BindingContext carries the word, though the tap handler reads the label
                        // text instead.
                        stkMainWord.BindingContext = eachWord;
                        stkMainWord.GestureRecognizers.Add(tapGestureWords);
                        stkWords.Children.Add(stkMainWord);

                    }
                    stkMain.Children.Add(stkTop);
                    stkMain.Children.Add(stkWords);
                    stkRecentSerachMain.Children.Add(stkMain);
                    scrollRecentSerachMain.IsVisible = true;
                    StkNewsSearchCollection.IsVisible = false;
                }
                else
                {
                    // No stored words: hide the list panel and the main view, and show only the
                    // empty-state view.
                    stkNoRecentData.IsVisible = true;

                    GridRecentSearchMain.IsVisible = false;
                    stkMainView.IsVisible = false;
                }
                // Hidden in both branches, so the startup progress view does not stay over the
                // recent list.
                prgHomeSlider.IsVisible = false;
            }
            catch
            {

            }
        }
        #endregion

        /// <summary>
        /// Shows the no-internet banner when connectivity drops and hides it when connectivity
        /// returns; btn_DismissNoInternet can also hide it by hand.
        /// </summary>
        void Current_ConnectivityChanged(object sender, Plugin.Connectivity.Abstractions.ConnectivityChangedEventArgs e)
        {
            try
            {
                if (e.IsConnected)
                {
                    stkNoInternet.IsVisible = false;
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

        /// <summary>
        /// Starts a fresh result page for the current word. The tab whose button has opacity 1 is
        /// the selected one; the other tabs sit at 0.5. That opacity picks which tab's start offset
        /// is reset and sent, so every tab switch must keep exactly one button at opacity 1.
        /// </summary>
        protected void GetSearchNewData(string _SearchText, string StoryType, string folderName, string fileName, string offlineData)
        {
            try
            {
                // Clears the rows first, so the new first page does not append below the previous
                // list.
                stkContents.Children.Clear();
                // Example: with Photos selected, _startPhoto goes to 1 and the request starts at
                // offset 1. If no button is at opacity 1, _start keeps its previous value.
                if (btnTop.Opacity == 1) { _startTop = 1; this._start = _startTop; }
                else if (btnPhoto.Opacity == 1) { _startPhoto = 1; this._start = _startPhoto; }
                else if (btnVideo.Opacity == 1) { _startVideo = 1; this._start = _startVideo; }
                // The reply comes back through objSearchViewModel_GetSearchHandle, not as a return
                // value.
                objSearchViewModel.GetSearchResultData(_SearchText, this._start, _limit, StoryType, folderName, fileName, offlineData);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Handles every result from the view model, first pages and scrolled pages alike. The
        /// result is dropped unless its searchText still matches the trimmed box text and its story
        /// type the selected tab's. A slow reply for an older word or another tab therefore never
        /// lands in the list of a newer one.
        /// </summary>
        void objSearchViewModel_GetSearchHandle(object sender, EventArgs e)
        {
            // Removing the loader first means a paging reply that is dropped or empty still clears
            // the spinner.
            stkContents.Children.Remove(stkLoader);
            NewsModel objNewsModel = e as NewsModel;
            if (objNewsModel != null && !string.IsNullOrWhiteSpace(objNewsModel.searchText))
            {
                // An error status shows its message in the banner but does not skip the match
                // check below.
                if (objNewsModel.status == "error")
                {
                    txtNoInternet.Text = objNewsModel.msg;
                    stkNoInternet.IsVisible = true;
                }
                // Example: the user searched "rain", then submitted "rainfall"; a late reply for
                // "rain" fails the text test and is ignored. A reply whose story_type differs from
                // the selected tab's value, such as "video" while Top is selected, is dropped too.
                if (txtSearch.Text.Trim() == objNewsModel.searchText && objNewsModel.story_type == sStoryType)
                {
                    // Rows are appended, not replaced, so this path serves both a first page
                    // (after stkContents was cleared) and later pages.
                    if (objNewsModel.newsDetailsModel != null && objNewsModel.newsDetailsModel.Count > 0)
                    {
                        stkNoData.IsVisible = false;
                        loadDataLoader.IsVisible = false;
                        StkNewsSearchCollection.IsVisible = true;

                        foreach (NewsDetailsModel eachNewsData in objNewsModel.newsDetailsModel)
                        {

                            TapGestureRecognizer tapGestureRecognizer1 = new TapGestureRecognizer();
                            // Each row grid gets its own tap recognizer. stkStoreyDetails_Click
                            // casts the sender to Grid and reads the NewsDetailsModel from its
                            // BindingContext.
                            tapGestureRecognizer1.Tapped += stkStoreyDetails_Click;

                            #region Grid Main content | Two Side
                            Grid grdContentView = new Grid
                            {
                                VerticalOptions = LayoutOptions.Start,
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                ColumnSpacing = 10,
                                Padding = new Thickness(0, 0, 0, 0),
                                BindingContext = eachNewsData
                            };

                            // The title column takes the remaining width; the thumbnail column is
                            // fixed at 120, matching the image width.
                            ColumnDefinition colDefGridClm1 = new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) };
                            ColumnDefinition colDefGridClm2 = new ColumnDefinition { Width = new GridLength(120) };

                            grdContentView.ColumnDefinitions.Add(colDefGridClm1);
                            grdContentView.ColumnDefinitions.Add(colDefGridClm2);

                            RowDefinition rowDefGridContentR1 = new RowDefinition { Height = GridLength.Auto };
                            grdContentView.RowDefinitions.Add(rowDefGridContentR1);


                            //Grid content | Two Side : Column 2 picture and play button
                            Grid grdRight = new Grid { VerticalOptions = LayoutOptions.StartAndExpand, HorizontalOptions = LayoutOptions.End, HeightRequest = 90, Padding = new Thickness(0, 0, 0, 0) };

                            StackLayout stkImageStoryMain = new StackLayout { BindingContext = eachNewsData };

                            Image imgStorey = new Image { WidthRequest = 120, HeightRequest = 90, Source = (ImageSource)eachNewsData.image, Aspect = Aspect.AspectFill, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };
                            stkImageStoryMain.Children.Add(imgStorey);
                            grdRight.Children.Add(stkImageStoryMain);

                            // Content types 42 and 43 get a photo-count badge over the thumbnail
                            // when a count is present.
                            if (eachNewsData.content_type_id == "43" || eachNewsData.content_type_id == "42")
                            {
                                if (!string.IsNullOrWhiteSpace(eachNewsData.photo_gallery_count))
                                {
                                    grdRight.Children.Add(objCardsLibrary.GetPhotoCount(eachNewsData.photo_gallery_count));
                                }
                            }
                            // The play icon appears on every row in the Videos tab and on rows of
                            // content type 44 in any tab.
                            if (sStoryType == "video" || eachNewsData.content_type_id == "44")
                            {
                                FontAwesomeLabel icon = new FontAwesomeLabel
                                {
                                    Text = Controls.Icon.video_player,
                                    TextColor = Color.White,
                                    FontSize = 20,
                                    HorizontalOptions = LayoutOptions.Center,
                                    VerticalOptions = LayoutOptions.Center
                                };
                                grdRight.Children.Add(icon);
                            }
                            // Grid content | Two Side : Column 1 desc with Cat & Date
                            StackLayout stkDesp = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Start };

                            StackLayout stkLblStory = new StackLayout { BindingContext = eachNewsData };
                            ExtendedLabel lblStory = new ExtendedLabel
                            {
                                Text = eachNewsData.title,
                                Lines = 3,
                                BackgroundColor = Color.Transparent,
                                FontAttributes = FontAttributes.None,
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                VerticalOptions = LayoutOptions.FillAndExpand
                            };
                            lblStory.HorizontalOptions = LayoutOptions.Fill;
                            lblStory.TextColor = Color.FromHex("000");
                            // Device.OnPlatform takes iOS, Android, then WinPhone values, so
                            // titles are 14 on iOS and 16 elsewhere.
                            lblStory.FontSize = Device.OnPlatform(14, 16, 16);
                            lblStory.FontFamily = "k010";
                            stkLblStory.Children.Add(lblStory);
                            stkDesp.Children.Add(stkLblStory);

                            // The title goes in column 0 and the thumbnail grid in column 1 of the
                            // single row.
                            grdContentView.Children.Add(stkDesp, 0, 0);
                            grdContentView.Children.Add(grdRight, 1, 0);
                            grdContentView.BindingContext = eachNewsData;
                            grdContentView.GestureRecognizers.Add(tapGestureRecognizer1);

                            #endregion

                            #region Gray Line
                            // A separator follows each row, so rows and separators alternate in
                            // stkContents.
                            StackLayout stkGreyLine = new StackLayout { Padding = new Thickness(10, 0, 10, 0), HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Start };
                            BoxView bvBottomLine = new BoxView { BackgroundColor = Color.FromHex("#ebebeb"), HeightRequest = 0.5, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Start };
                            stkGreyLine.Children.Add(bvBottomLine);
                            #endregion

                            stkContents.Children.Add(grdContentView);
                            stkContents.Children.Add(stkGreyLine);
                        }
                        // Re-opens scroll paging now that this page brought rows.
                        isloading = true;

                        if (!string.IsNullOrWhiteSpace(objNewsModel.searchText))
                        {
                            // Runs on a background task that is not awaited. It passes the trimmed
                            // word to GetAllSearchedWords, the same call LoadRecentSearchData
                            // makes with an empty third argument. Only replies with rows reach
                            // this call.
                            Task.Run(() =>
                            {
                                if (!string.IsNullOrWhiteSpace(objNewsModel.searchText.Trim()))
                                {
                                    DependencyService.Get<ISessionService>().GetAllSearchedWords(folderName, "RecentSearchWord", objNewsModel.searchText.Trim());
                                }
                            });
                        }
                    }
                    else
                    {
                        // No rows and nothing on screen means an empty first page, so show
                        // no-data. A paging reply with no rows leaves the existing list as it is.
                        if (stkContents.Children.Count <= 0)
                        {
                            stkNoData.IsVisible = true;
                            loadDataLoader.IsVisible = false;
                            StkNewsSearchCollection.IsVisible = false;
                        }
                        else
                        {
                            stkContents.Children.Remove(stkLoader);
                        }
                    }
                    // Reached for every matching reply, whether or not it had rows.
                    prgHomeSlider.IsVisible = false;
                    stkMainView.IsVisible = true;
                }
            }
        }
        /// <summary>
        /// Banner close button; it only hides the banner and does not change the connectivity
        /// state.
        /// </summary>
        void btn_DismissNoInternet(object sender, EventArgs e)
        {
            stkNoInternet.IsVisible = false;
        }

        /// <summary>
        /// Builds the same two-column rows as the result handler from a list and appends them to
        /// stkContents. Unlike that handler, the play icon depends only on _storyType, and no
        /// photo-count badge is added.
        /// </summary>
        void ShowSearchData(List<NewsDetailsModel> objNewsDetailsModel, string _storyType)
        {
            foreach (NewsDetailsModel eachNewsData in objNewsDetailsModel)
            {
                #region Grid Main content | Two Side
                Grid grdContentView = new Grid
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    ColumnSpacing = 10,
                    Padding = new Thickness(0, 0, 0, 0),
                    BindingContext = eachNewsData
                };

                TapGestureRecognizer tapGestureRecognizer1 = new TapGestureRecognizer();
                tapGestureRecognizer1.Tapped += stkStoreyDetails_Click;

                ColumnDefinition colDefGridClm1 = new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) };
                ColumnDefinition colDefGridClm2 = new ColumnDefinition { Width = new GridLength(120) };

                grdContentView.ColumnDefinitions.Add(colDefGridClm1);
                grdContentView.ColumnDefinitions.Add(colDefGridClm2);

                RowDefinition rowDefGridContentR1 = new RowDefinition { Height = GridLength.Auto };
                grdContentView.RowDefinitions.Add(rowDefGridContentR1);


                //Grid content | Two Side : Column 2 picture and play button
                Grid grdRight = new Grid { VerticalOptions = LayoutOptions.StartAndExpand, HorizontalOptions = LayoutOptions.End, HeightRequest = 90, Padding = new Thickness(0, 0, 0, 0) };

                StackLayout stkImageStoryMain = new StackLayout { BindingContext = eachNewsData };

                Image imgStorey = new Image { WidthRequest = 120, HeightRequest = 90, Source = (ImageSource)eachNewsData.image, Aspect = Aspect.AspectFill, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };
                stkImageStoryMain.Children.Add(imgStorey);
                grdRight.Children.Add(stkImageStoryMain);

                if (_storyType == "video")
                {
                    FontAwesomeLabel icon = new FontAwesomeLabel
                    {
                        Text = Controls.Icon.video_player,
                        TextColor = Color.White,
                        FontSize = 20,
                        HorizontalOptions = LayoutOptions.Center,
                        VerticalOptions = LayoutOptions.Center
                    };
                    grdRight.Children.Add(icon);
                }
                // Grid content | Two Side : Column 1 desc with Cat & Date
                StackLayout stkDesp = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Start };

                StackLayout stkLblStory = new StackLayout { BindingContext = eachNewsData };
                ExtendedLabel lblStory = new ExtendedLabel
                {
                    Text = eachNewsData.title,
                    Lines = 3,
                    BackgroundColor = Color.Transparent,
                    FontAttributes = FontAttributes.None,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                lblStory.HorizontalOptions = LayoutOptions.Fill;
                lblStory.TextColor = Color.FromHex("000");
                lblStory.FontSize = Device.OnPlatform(14, 16, 16);
                lblStory.FontFamily = "k010";
                stkLblStory.Children.Add(lblStory);
                stkDesp.Children.Add(stkLblStory);

                grdContentView.Children.Add(stkDesp, 0, 0);
                grdContentView.Children.Add(grdRight, 1, 0);
                grdContentView.BindingContext = eachNewsData;
                grdContentView.GestureRecognizers.Add(tapGestureRecognizer1);

                #endregion

                #region Gray Line
                StackLayout stkGreyLine = new StackLayout { Padding = new Thickness(10, 0, 10, 0), HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Start };
                BoxView bvBottomLine = new BoxView { BackgroundColor = Color.FromHex("#ebebeb"), HeightRequest = 0.5, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Start };
                stkGreyLine.Children.Add(bvBottomLine);
                #endregion


                stkContents.Children.Add(grdContentView);
                stkContents.Children.Add(stkGreyLine);
            }
        }

        /// <summary>
        /// Opens the detail page for a tapped row. The tab selected by opacity picks the source
        /// prefix passed to tracking and to the page, and content_type_id picks the page: 41 story,
        /// 42 photo, 43 photo slider, 44 video, anything else story. Example: a row with slug abc
        /// and type 42 in the Photos tab tracks "art_search_photos_abc_Photo" and pushes
        /// PhotoDetails.
        /// </summary>
        void stkStoreyDetails_Click(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    DependencyService.Get<CalriNor.Common.IGTManager>().Track_App_Event("Search List", "Story Detail");
                }
                catch
                {
                }

                // The sender is the row grid that owns the recognizer; its BindingContext is the
                // row's NewsDetailsModel.
                var objSender = (Grid)sender;

                string strPageFrom = "art_search_top_news_";
                var objModelData = (objSender.BindingContext as NewsDetailsModel);
                if (btnTop.Opacity == 1) { strPageFrom = "art_search_top_news_"; }else if (btnPhoto.Opacity == 1) { strPageFrom = "art_search_photos_"; }else if (btnVideo.Opacity == 1) { strPageFrom = "art_search_videos_"; }
                if (objModelData.content_type_id == "41")
                {
                    try
                    {
                        DependencyService.Get<CalriNor.Common.IGTManager>().Track_App_Page(strPageFrom + objModelData.slug + "_Story");
                    }
                    catch
                    {
                    }
                    Navigation.PushAsync(new StoryDetails((objSender.BindingContext as NewsDetailsModel).slug, strPageFrom));
                }
                else if (objModelData.content_type_id == "42")
                {
                    try
                    {
                        DependencyService.Get<CalriNor.Common.IGTManager>().Track_App_Page(strPageFrom + objModelData.slug + "_Photo");
                    }
                    catch
                    {
                    }
                    Navigation.PushAsync(new PhotoDetails(objModelData.slug, strPageFrom));
                }
                else if (objModelData.content_type_id == "43")
                {
                    try
                    {
                        DependencyService.Get<CalriNor.Common.IGTManager>().Track_App_Page(strPageFrom + objModelData.slug + "_PhotoSlider");
                    }
                    catch
                    {
                    }
                    Navigation.PushAsync(new PhotoSlider(objModelData.slug, strPageFrom));
                }
                else if (objModelData.content_type_id == "44")
                {
                    try
                    {
                        DependencyService.Get<CalriNor.Common.IGTManager>().Track_App_Page(strPageFrom + objModelData.slug + "_Video");
                    }
                    catch
                    {
                    }
                    Navigation.PushAsync(new VideoDetails("", "Video", objModelData.slug, strPageFrom));
                }
                else
                {
                    // Content types other than 41 to 44 fall back to the story page.
                    try
                    {
                        DependencyService.Get<CalriNor.Common.IGTManager>().Track_App_Page(strPageFrom + objModelData.slug + "_Story");
                    }
                    catch
                    {
                    }
                    Navigation.PushAsync(new StoryDetails((objSender.BindingContext as NewsDetailsModel).slug, strPageFrom));
                }
            }
            catch
            {

            }

        }


        /// <summary>
        /// Switches to the Top tab: scrolls to the top, clears rows, shows the loader, and selects
        /// story type "" and the top paging feed. It marks the Top button at opacity 1 before
        /// requesting, because GetSearchNewData reads the opacity to choose which offset to reset.
        /// A word that differs from currentword also restarts every tab's offsets and turns paging
        /// back on.
        /// </summary>
        void btnTop_Click(object sender, EventArgs args)
        {
            try
            {
                try
                {
                    DependencyService.Get<CalriNor.Common.IGTManager>().Track_App_Event("Search List", "Top Stories");
                }
                catch
                {
                }

                string _search = string.Empty;
                if (!string.IsNullOrWhiteSpace(txtSearch.Text))
                {
                    // The tracking name uses the untrimmed text, while the request trims it.
                    _search = "_" + txtSearch.Text;
                }

                try
                {
                    _GASource = "search_top_news" + _search;
                    DependencyService.Get<CalriNor.Common.IGTManager>().Track_App_Page(_GASource);
                }
                catch
                {
                }

                string _searchText = string.IsNullOrEmpty(txtSearch.Text) ? "" : txtSearch.Text.Trim();
                scrPage.ScrollToAsync(0, 0, false);
                stkContents.Children.Remove(stkLoader);
                stkNoData.IsVisible = false;
                StkNewsSearchCollection.IsVisible = false;
                loadDataLoader.IsVisible = true;
                GridRecentSearchMain.IsVisible = false;
                sStoryType = "";
                PagingFeedApiType = SearchTopFeedApiType;
                _start = 1;
                _limit = 10;
                boxTop.IsVisible = true;
                boxPhoto.IsVisible = false;
                boxVideo.IsVisible = false;
                // Opacity is the selected-tab marker read by GetSearchNewData, scrPage_Scrolled
                // and stkStoreyDetails_Click; one button is left at 1 and the other two at 0.5.
                btnTop.Opacity = 1;
                btnPhoto.Opacity = 0.5;
                btnVideo.Opacity = 0.5;
                stkContents.Children.Clear();
                if (txtSearch.Text.Trim().Length >= 2 && !string.IsNullOrWhiteSpace(txtSearch.Text.Trim()))
                {
                    if (currentword != txtSearch.Text.Trim())
                    {
                        isPagingEnable = true;
                        _startTop = 1; _startVideo = 1; _startPhoto = 1; _start = 1;
                    }
                    // Cache file name, e.g. "Top_rain". The Photos and Videos tabs use "Photo_"
                    // and "Video_" prefixes, so each tab keeps its own cached JSON.
                    string sFilename = "Top_" + txtSearch.Text.Trim();
                    string sOfflineData = string.Empty;
                    // Cached JSON is read when offline or when RefreshDBTime is above zero;
                    // otherwise an empty string is passed.
                    if (!CrossConnectivity.Current.IsConnected || ServerAPIConfig.RefreshDBTime > 0)
                        sOfflineData = DependencyService.Get<ISessionService>().GetOfflineJsonData(folderName, sFilename);
                    GetSearchNewData(_searchText, sStoryType, folderName, sFilename, sOfflineData);
                    // Offline, the main view is shown right away instead of waiting behind the
                    // progress view.
                    if (!CrossConnectivity.Current.IsConnected)
                    {
                        prgHomeSlider.IsVisible = false;
                        stkMainView.IsVisible = true;
                    }
                }
                else
                {
                    // Under two characters: no request is sent, and the no-data view is shown.
                    loadDataLoader.IsVisible = false;
                    stkNoData.IsVisible = true;
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Same flow as btnTop_Click for the Photos tab, with story type "photo", the photo feed
        /// for paging and "Photo_" cache files. It has no step that reveals the main view early
        /// when offline.
        /// </summary>
        void btnPhoto_Click(object sender, EventArgs args)
        {
            try
            {
                try
                {
                    DependencyService.Get<CalriNor.Common.IGTManager>().Track_App_Event("Search List", "Photos");
                }
                catch
                {
                }
                string _search = string.Empty;
                if (!string.IsNullOrWhiteSpace(txtSearch.Text))
                {
                    _search = "_" + txtSearch.Text;
                }

                try
                {
                    _GASource = "search_photos" + _search;
                    DependencyService.Get<CalriNor.Common.IGTManager>().Track_App_Page(_GASource);
                }
                catch
                {
                }

                scrPage.ScrollToAsync(0, 0, false);
                stkContents.Children.Remove(stkLoader);
                stkNoData.IsVisible = false;
                StkNewsSearchCollection.IsVisible = false;
                loadDataLoader.IsVisible = true;
                GridRecentSearchMain.IsVisible = false;
                stkContents.Children.Clear();
                sStoryType = "photo";
                PagingFeedApiType = SearchPhotoFeedApiType;
                _start = 1;
                _limit = 10;
                string _searchText = string.IsNullOrEmpty(txtSearch.Text) ? "" : txtSearch.Text.Trim();
                boxTop.IsVisible = false;
                boxPhoto.IsVisible = true;
                boxVideo.IsVisible = false;
                btnTop.Opacity = 0.5;
                btnPhoto.Opacity = 1;
                btnVideo.Opacity = 0.5;
                if (txtSearch.Text.Trim().Length >= 2 && !string.IsNullOrWhiteSpace(txtSearch.Text.Trim()))
                {
                    if (currentword != txtSearch.Text.Trim())
                    {
                        isPagingEnable = true;
                        _startTop = 1; _startVideo = 1; _startPhoto = 1; _start = 1;
                        // When the word changed, this also clears stkContent, an element separate
                        // from the result stack stkContents.
                        stkContent.Children.Clear();
                    }
                    string sFilename = "Photo_" + txtSearch.Text.Trim();
                    string sOfflineData = string.Empty;
                    if (!CrossConnectivity.Current.IsConnected || ServerAPIConfig.RefreshDBTime > 0)
                        sOfflineData = DependencyService.Get<ISessionService>().GetOfflineJsonData(folderName, sFilename);
                    GetSearchNewData(_searchText, sStoryType, folderName, sFilename, sOfflineData);
                }
                else
                {
                    loadDataLoader.IsVisible = false;
                    stkNoData.IsVisible = true;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Same flow for the Videos tab, with story type "video", the video feed and "Video_" cache
        /// files. In the result handler this story type puts a play icon on every row.
        /// </summary>
        void btnVideo_Click(object sender, EventArgs args)
        {
            try
            {
                try
                {
                    DependencyService.Get<CalriNor.Common.IGTManager>().Track_App_Event("Search List", "Videos");
                }
                catch
                {
                }

                string _search = string.Empty;
                if (!string.IsNullOrWhiteSpace(txtSearch.Text))
                {
                    _search = "_" + txtSearch.Text;
                }

                try
                {
                    _GASource = "search_videos" + _search;
                    DependencyService.Get<CalriNor.Common.IGTManager>().Track_App_Page(_GASource);
                }
                catch
                {
                }

                scrPage.ScrollToAsync(0, 0, false);
                stkContents.Children.Remove(stkLoader);
                stkNoData.IsVisible = false;
                StkNewsSearchCollection.IsVisible = false;
                loadDataLoader.IsVisible = true;
                GridRecentSearchMain.IsVisible = false;
                stkContents.Children.Clear();
                sStoryType = "video";
                PagingFeedApiType = SearchVideoFeedApiType;
                _start = 1;
                _limit = 10;
                string _searchText = string.IsNullOrEmpty(txtSearch.Text) ? "" : txtSearch.Text.Trim();
                boxTop.IsVisible = false;
                boxPhoto.IsVisible = false;
                boxVideo.IsVisible = true;
                btnTop.Opacity = 0.5;
                btnPhoto.Opacity = 0.5;
                btnVideo.Opacity = 1;
                if (txtSearch.Text.Trim().Length >= 2 && !string.IsNullOrWhiteSpace(txtSearch.Text.Trim()))
                {
                    if (currentword != txtSearch.Text.Trim())
                    {
                        isPagingEnable = true;
                        _startTop = 1; _startVideo = 1; _startPhoto = 1; _start = 1;
                        stkContent.Children.Clear();
                    }
                    string sFilename = "Video_" + txtSearch.Text.Trim();
                    string sOfflineData = string.Empty;
                    if (!CrossConnectivity.Current.IsConnected || ServerAPIConfig.RefreshDBTime > 0)
                        sOfflineData = DependencyService.Get<ISessionService>().GetOfflineJsonData(folderName, sFilename);
                    GetSearchNewData(_searchText, sStoryType, folderName, sFilename, sOfflineData);
                }
                else
                {
                    loadDataLoader.IsVisible = false;
                    stkNoData.IsVisible = true;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Starts a new search for the box text from the Top tab. It resets isBack, so the next
        /// header back press returns to the recent list, resets all offsets and marks Top as
        /// selected. It then requests with the current sStoryType, which both callers set to ""
        /// beforehand. Fewer than two characters after trimming shows no-data.
        /// </summary>
        void SearchTextChanges()
        {
            try
            {
                isBack = 0;
                stkSearchMenu.IsVisible = false;
                stkMainView.IsVisible = true;
                loadDataLoader.IsVisible = true;
                stkNoRecentData.IsVisible = false;
                GridRecentSearchMain.IsVisible = false;
                StkNewsSearchCollection.IsVisible = false;

                _startTop = 1; _startPhoto = 1; _startVideo = 1; _start = 1;
                if (txtSearch.Text.Trim().Length >= 2)
                {
                    boxTop.IsVisible = true;
                    boxPhoto.IsVisible = false;
                    boxVideo.IsVisible = false;
                    btnTop.Opacity = 1;
                    btnPhoto.Opacity = 0.5;
                    btnVideo.Opacity = 0.5;
                    btnVideo.BorderColor = Color.Transparent;
                    btnPhoto.BorderColor = Color.Transparent;
                    StkNewsSearchCollection.IsVisible = false;
                    stkNoData.IsVisible = false;
                    loadDataLoader.IsVisible = true;
                    // The tab bar appears only once a word of at least two characters is being
                    // searched.
                    stkSearchMenu.IsVisible = true;
                    stkContents.Children.Clear();
                    // Same cache file name as btnTop_Click, so the keyboard search and the Top tab
                    // share cached JSON for a word.
                    string sFilename = "Top_" + txtSearch.Text.Trim();
                    string sOfflineData = string.Empty;
                    if (!CrossConnectivity.Current.IsConnected || ServerAPIConfig.RefreshDBTime > 0)
                        sOfflineData = DependencyService.Get<ISessionService>().GetOfflineJsonData(folderName, sFilename);
                    GetSearchNewData(txtSearch.Text.Trim(), sStoryType, folderName, sFilename, sOfflineData);
                }
                else
                {
                    StkNewsSearchCollection.IsVisible = false;
                    loadDataLoader.IsVisible = false;
                    stkNoData.IsVisible = true;
                }
            }
            catch
            {
            }
        }



        /// <summary>
        /// Runs a search for a tapped recent word. The sender is the row StackLayout built in
        /// LoadRecentSearchData, whose child 1 is the word label; SearchTextChanges then sends the
        /// request.
        /// </summary>
        void stkRecent_Click(object sender, EventArgs args)
        {
            try
            {
                _startTop = 1; _startVideo = 1; _startPhoto = 1; _start = 1;
                sStoryType = "";
                PagingFeedApiType = SearchTopFeedApiType;
                GridRecentSearchMain.IsVisible = false;
                stkNoData.IsVisible = false;
                loadDataLoader.IsVisible = true;
                // Scroll paging stays off until a keyboard submit, or a tab switch with a word
                // different from currentword, turns it back on.
                isPagingEnable = false;
                scrPage.ScrollToAsync(0, 0, false);
                var data = sender as StackLayout;
                if (data != null)
                {
                    ExtendedLabel lbl = data.Children[1] as ExtendedLabel;
                    if (!string.IsNullOrWhiteSpace(lbl.Text))
                    {
                        txtSearch.Text = lbl.Text;
                        SearchTextChanges();
                        stkSearchMenu.IsVisible = true;
                    }
                }
            }
            catch
            {

            }

        }

        /// <summary>
        /// Header back action with three outcomes. From the recent list it leaves the page. From
        /// results, the first press after a search (isBack 0) clears the box and rebuilds the
        /// recent list on the main thread, leaving the page only if that list is still empty; later
        /// presses leave the page.
        /// </summary>
        void LeftMenu_Click(object sender, EventArgs e)
        {
            try
            {
                DependencyService.Get<CalriNor.Common.IGTManager>().Track_App_Event("App_Header_List", "Left Navigation");
            }
            catch
            {
            }
            try
            {
                if (GridRecentSearchMain.IsVisible)
                {
                    try
                    {
                        DependencyService.Get<CalriNor.Common.IGTManager>().Track_App_Event("Search List", "back");
                    }
                    catch
                    {
                    }
                    Navigation.PopAsync().ConfigureAwait(false);
                }
                else
                {
                    if (isBack == 0)
                    {
                        txtSearch.Text = "";
                        GridRecentSearchMain.IsVisible = true;
                        stkMainView.IsVisible = false;
                        StkNewsSearchCollection.IsVisible = false;
                        stkNoRecentData.IsVisible = false;

                        stkSearchMenu.IsVisible = false;
                        // Cleared before reloading because LoadRecentSearchData appends rows.
                        stkRecentSerachMain.Children.Clear();
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            LoadRecentSearchData();
                            // LoadRecentSearchData hides this panel when there are no words. It is
                            // shown again here, and the empty-children check below then pops the
                            // page.
                            GridRecentSearchMain.IsVisible = true;
                            if (stkRecentSerachMain.Children.Count <= 0)
                            {
                                try
                                {
                                    DependencyService.Get<CalriNor.Common.IGTManager>().Track_App_Event("Search List", "back");
                                }
                                catch
                                {
                                }
                                Navigation.PopAsync().ConfigureAwait(false);
                            }
                            // Further presses take the leaving path until SearchTextChanges sets
                            // isBack back to 0.
                            isBack++;
                        });
                    }
                    else
                    {
                        try
                        {
                            DependencyService.Get<CalriNor.Common.IGTManager>().Track_App_Event("Search List", "back");
                        }
                        catch
                        {
                        }
                        Navigation.PopAsync().ConfigureAwait(false);
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Empties the recent list on screen and shows the no-recent view. It then asks
        /// ISessionService to delete offline data in the search folder with an empty file name;
        /// that folder also holds the cached result JSON read by the tab handlers.
        /// </summary>
        void btnClear_Click(object sender, EventArgs e)
        {
            try
            {
                GridRecentSearchMain.IsVisible = false;
                stkMainView.IsVisible = false;
                stkNoRecentData.IsVisible = true;
                stkRecentSerachMain.Children.Clear();

                DependencyService.Get<ISessionService>().DeleteOfflineData(folderName, "");
            }
            catch (Exception ex)
            {
            }
        }



        /// <summary>
        /// Infinite scroll. A page is requested when ScrollY is above zero and the view moved down
        /// no more than 100 since the last event (or moved up), and the content height is less than
        /// ScrollY plus 650. The request also needs the page not busy, no pending request, a
        /// connection and paging enabled. Example: content 2000 and ScrollY 1400 gives 2000 &lt;
        /// 2050, so Top with _startTop 11 sends offset 21.
        /// </summary>
        void scrPage_Scrolled(object sender, ScrolledEventArgs e)
        {
            try
            {

                CurrentScrollPosition = e.ScrollY;
                if (e.ScrollY >= 0 && e.ScrollY != 0 && CurrentScrollPosition <= PrvScrollPosition )
                {
                    if (((ScrollView)sender).ContentSize.Height < e.ScrollY + 650)
                    {
                        if (!IsBusy && isloading && CrossConnectivity.Current.IsConnected && isPagingEnable)
                        {
                            // Cleared before the request so further scroll events cannot send the
                            // same page again; the result handler sets it back when rows arrive.
                            isloading = false;
                            // The selected tab's offset grows by _limit and becomes _start, e.g.
                            // _startPhoto 1 becomes 11.
                            if (btnTop.Opacity == 1) { this._start = _startTop + _limit;  _startTop = _start; }
                            else if (btnPhoto.Opacity == 1) { this._start = _startPhoto + _limit; _startPhoto = _start; }
                            else if (btnVideo.Opacity == 1) { this._start = _startVideo + _limit; _startVideo = _start; }
                                try
                                {
                                    // Adds the spinner at the list end, where the result handler
                                    // removes it; the extra 100 of scroll brings it into view.
                                    stkContents.Children.Add(stkLoader);
                                    scrPage.ScrollToAsync(e.ScrollX, e.ScrollY + 100, false);
                                    currentword = txtSearch.Text.Trim();

                                    // Paging requests pass the tab's feed type as the sixth
                                    // argument and no offline data.
                                    objSearchViewModel.GetSearchResultData(txtSearch.Text.Trim(), this._start, _limit, this.sStoryType, folderName, this.PagingFeedApiType, "");
                                }
                                catch
                                {
                                }
                        }
                    }
                }
                // Stored with 100 added, so the next event passes the movement check unless the
                // view moved down more than 100.
                PrvScrollPosition = CurrentScrollPosition + 100;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Swaps the icon beside the box: the close icon from two characters on, the search icon
        /// below that. Length counts untrimmed text, so two spaces show the close icon even though
        /// a search would reject them. The entry's parent must be a Grid whose child 1 is an Image
        /// with a file source; any other layout throws into the empty catch.
        /// </summary>
        void txtSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                ExtendedSearchEntry lab = sender as ExtendedSearchEntry;

                if (lab.Text.Length >= 2)
                {
                    (((Image)((Grid)lab.Parent).Children[1]).Source as FileImageSource).File = "close_popup.png";
                }
                else
                {
                    (((Image)((Grid)lab.Parent).Children[1]).Source as FileImageSource).File = "search.png";
                }
            }
            catch
            {
            }
        }
    }
}
