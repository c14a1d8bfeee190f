/*
 * Shows one subcategory as a scrolling page of news cards. GetData asks the category view model
 * for the feed and the home view model for galleries, using cached JSON when offline or when a
 * refresh time is configured; the answers come back through view-model events. The feed handler
 * lays out the story block and the recommended row, appends the long-lived photo, video and paging
 * stacks, then asks for the first latest-news page. The gallery handler fills the photo stack,
 * then requests and fills the video stack. Scrolling near the bottom requests further pages at
 * offsets stepping by five, and pull-to-refresh clears everything and reloads without the cache.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using FFImageLoading;
using FFImageLoading.Forms;
using Newtonsoft.Json;
using Plugin.Connectivity;
using CalriNor.Common;
using CalriNor.Controls;
using CalriNor.Interface;
using CalriNor.Model;
using CalriNor.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalriNor.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CategoryListing : ContentPage, INotifyPropertyChanged
    {
        /// <summary>
        /// True until the page first disappears. OnAppearing builds the header, footer and data
        /// only while it is true, so returning to the page keeps the content already built.
        /// </summary>
        bool _OnAppearing = true;
        DateTime lastSavedDateTime = DateTime.Now.ToLocalTime().AddDays(-1);
        CardsLibrary objCardsLibrary;
        double PrvScrollPosition;
        double CurrentScrollPosition;
        /// <summary>
        /// Serves the feed and the latest-news paging requests, answering through
        /// GetNetworkFeedHandle and GetSubCategoryLatestPagingHandle.
        /// </summary>
        CategoryPageViewModel objCategoryViewModel;
        /// <summary>
        /// Gallery groups from the last photo and video responses. The category popups search these
        /// by key when a category with id "#" is chosen.
        /// </summary>
        List<Data> objPhotoGalleryModel;
        List<Data> objVideoGalleryModel;
        /// <summary>
        /// Set by pull-to-refresh. While it is true, GetData and the video request skip cached JSON
        /// and scroll paging is held back. The response handlers clear it again.
        /// </summary>
        bool isPullToRefresh;
        bool _isBack = false;
        string _title = string.Empty;
        string _slug = string.Empty;
        string pageName = string.Empty;
        /// <summary>
        /// Feed key sent with the feed and paging requests. The feed handler lays out the
        /// subcategory block only when the response's key equals this value.
        /// </summary>
        string _key = "eod_subcat";
        string _display_logic = "";
        /// <summary>
        /// Tells the shared gallery handler which gallery it is processing. GetData sets it to the
        /// photo key, and the handler switches it to the video key before asking for videos.
        /// </summary>
        string _photoVideoKey = "photo_gallery_subcat";
        string _cId;
        /// <summary>
        /// Serves only the gallery requests. Its single GetVideoPhotoGalleryHandle event delivers
        /// both the photo and the video answers.
        /// </summary>
        HomePageViewModel objHomePageViewModel = new HomePageViewModel();
        /// <summary>
        /// These four stacks live as long as the page. The feed handler appends the photo, video
        /// and paging stacks to stkContents after its own cards, while other handlers fill them, so
        /// their content shows whichever response arrives first.
        /// </summary>
        StackLayout stkContents = new StackLayout { Padding = new Thickness(10, 0, 0, 0), VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, Spacing = 15 };
        StackLayout stkPhotoGallery = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
        StackLayout stkVideoGallery = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
        StackLayout stkLatestPaging = new StackLayout { Padding = new Thickness(0, 0, 10, 0), VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
        /// <summary>
        /// Paging offset and page size. The first latest-news request uses 1, and each later scroll
        /// request adds 5 once a page is showing, giving 1, 6, 11 and so on.
        /// </summary>
        int _start = 1;
        int _limit = 5;
        int _isData;
        /// <summary>
        /// Paging gate. A scroll request clears it, and only a page that comes back with items sets
        /// it again, so an empty page stops further scroll requests.
        /// </summary>
        bool isloading = true;
        /// <summary>
        /// Comma-separated ids of every story already placed on the page, sent with each
        /// latest-news request. Only pull-to-refresh empties it.
        /// </summary>
        string filter_stories = "";
        string latestNewsType = "latestNews";
        /// <summary>
        /// Paging is allowed only while online. GetData turns it off when offline, and a reconnect
        /// turns it back on.
        /// </summary>
        bool isPagingEnable;
        string _GAsource = string.Empty;
        /// <summary>
        /// Cache folder under which the feed and gallery JSON of this page are read.
        /// </summary>
        string folderName = "CategoryListingFolder";
        /// <summary>
        /// Lets only one footer button navigate per visit. OnAppearing clears it.
        /// </summary>
        bool isFooterClick = false;
        /// <summary>
        /// Label of the gallery card that opened the category popup. The matching _Selected handler
        /// writes the chosen category name into it, so a card must open the popup before a category
        /// can be picked.
        /// </summary>
        Label stkCatpopupLbl;
        Label stkVideoCatpopupLbl;
        bool isBusy;
        /// <summary>
        /// Created on the first read of RefreshCommand and reused after that.
        /// </summary>
        ICommand refreshCommand;

        /// <summary>
        /// Sets up state only. Data loading waits for the first OnAppearing.
        /// </summary>
        public CategoryListing(string cId, string stitle, bool isBack, string slug, string GASource)
        {
            InitializeComponent();

            objCardsLibrary = new CardsLibrary();
            objCategoryViewModel = new CategoryPageViewModel();

            NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetBackButtonTitle(this, "");
            NavigationPage.SetHasBackButton(this, false);

            // Bindings on the pull-to-refresh control resolve against this page, which holds
            // IsBusy and RefreshCommand.
            pullToRefresh.BindingContext = this;

            txtNoInternet.Text = ServerAPIConfig.Message_no_internet;

            // The pattern matches every word character that follows another word character. After
            // ToUpper, all but the first letter of each word is lowercased, so "state news"
            // becomes "STATE NEWS" and then "State News".
            Regex rgx = new Regex("(?<=\\w)\\w");
            _title = rgx.Replace(stitle.ToUpper(), m => m.Value.ToLowerInvariant());
            _isBack = isBack;
            _slug = slug;
            _cId = cId;
            pageName = "CategoryListing";

            try
            {
                // Analytics source for page views and story links. For example, "footer_" plus
                // "Sports" gives "footer_sports". Category picks in the gallery popups later
                // replace it.
                _GAsource = (GASource + stitle).ToLower();
            }
            catch
            {
            }
            // Clears the shared ad unit ids in CommonFunctions when this page is built.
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
                // The page view is sent on every appearance, not only on the first.
                if (!string.IsNullOrWhiteSpace(_GAsource))
                {
                    DependencyService.Get<IGTManager>().Track_App_Page(_GAsource);
                }
            }
            catch
            {

            }
            // The main page must be a MasterDetailPage. If the cast fails, the catch skips every
            // step below, including the event subscriptions and the first load.
            try
            {
                ((MasterDetailPage)App.Current.MainPage).IsGestureEnabled = true;

                // Connectivity is added on every appearance and removed in OnDisappearing. The
                // view-model handlers stay while the page is hidden, so responses still arrive; each
                // is removed before it is added, so it runs once per response.
                CrossConnectivity.Current.ConnectivityChanged += Current_ConnectivityChanged;
                objCategoryViewModel.GetNetworkFeedHandle -= objHomePageViewModel_GetNetworkFeedHandle;
                objCategoryViewModel.GetNetworkFeedHandle += objHomePageViewModel_GetNetworkFeedHandle;
                objCategoryViewModel.GetSubCategoryLatestPagingHandle -= objCategoryViewModel_GetSubCategoryLatestPagingHandle;
                objCategoryViewModel.GetSubCategoryLatestPagingHandle += objCategoryViewModel_GetSubCategoryLatestPagingHandle;
                objHomePageViewModel.GetVideoPhotoGalleryHandle -= objHomePageViewModel_GetVideoPhotoGalleryHandle;
                objHomePageViewModel.GetVideoPhotoGalleryHandle += objHomePageViewModel_GetVideoPhotoGalleryHandle;

                if (_OnAppearing)
                {
                    try
                    {
                        // The header's left button either opens the drawer or pops the page,
                        // depending on _isBack (see LeftMenu_Click).
                        stkHeader.Children.Add(objCardsLibrary.Header(_title, pageName, _isBack, LeftMenu_Click, null, Search_Click, null, false));

                        stkBottomBar.Children.Add(objCardsLibrary.FooterMenu1(StkHome_Click, StkTrending_Click, AddPost_Click, UserProfile_Click, Notification_Click));
                        // GetData only starts the requests. Results arrive later through the
                        // view-model events subscribed above.
                        GetData();
                    }
                    catch
                    {
                    }
                }
                else
                {
                    // Later appearances just reveal the content built on the first one.
                    prgHomeSlider.IsVisible = false;
                    stkMainView.IsVisible = true;
                }

            }
            catch
            {
            }
        }

        protected override void OnDisappearing()
        {
            try
            {
                CrossConnectivity.Current.ConnectivityChanged -= Current_ConnectivityChanged;
                // Marks the page as already built, so the next OnAppearing skips the rebuild.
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
        /// Starts a full load. It clears the card list and picks cached JSON or none. It then asks
        /// for the subcategory feed and, when a slug is set, for the photo gallery. Responses come
        /// back through the feed and gallery handlers.
        /// </summary>
        void GetData()
        {
            try
            {

                stkContents.Children.Clear();
                string json = string.Empty;
                string photoVideoSubCatJson = string.Empty;
                // Resetting the key here makes the gallery handler treat the next response as
                // photos, which in turn triggers the video request.
                _photoVideoKey = "photo_gallery_subcat";
                isPagingEnable = true;
                string _photoVideoCacheKey = _photoVideoKey + _slug;
                // Cached JSON is read when offline, or when a refresh time is configured and this
                // is not a pull-to-refresh. Otherwise both strings stay empty and are passed that
                // way. The feed is cached under the slug itself, while the gallery key prefixes
                // it, for example "photo_gallery_subcat" + "cricket".
                if (!CrossConnectivity.Current.IsConnected || (((ServerAPIConfig.RefreshDBTime > 0) && !isPullToRefresh)))
                {
                    json = DependencyService.Get<ISessionService>().GetOfflineJsonData(folderName, _slug);
                    if (!string.IsNullOrWhiteSpace(_slug))
                    {
                        photoVideoSubCatJson = DependencyService.Get<ISessionService>().GetOfflineJsonData(folderName, _photoVideoCacheKey);
                    }
                }
                // The feed asks for offset 0 and 10 items. Latest-news paging uses _start and
                // _limit separately.
                objCategoryViewModel.GetSubCategoryNewData(_key, _slug, 0, 10, "", folderName, _slug, json);
                if (!string.IsNullOrWhiteSpace(_slug))
                {
                    objHomePageViewModel.GetVideoPhotoGalleryData(_photoVideoKey, _slug, "", folderName, _photoVideoCacheKey, photoVideoSubCatJson, true);
                }


                // When offline, paging stays off until Current_ConnectivityChanged reports a
                // connection.
                if (!CrossConnectivity.Current.IsConnected)
                {
                    isPagingEnable = false;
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
        /// Handles connection changes while the page is shown; it is subscribed in OnAppearing and
        /// removed in OnDisappearing.
        /// </summary>
        void Current_ConnectivityChanged(object sender, Plugin.Connectivity.Abstractions.ConnectivityChangedEventArgs e)
        {
            try
            {
                if (e.IsConnected)
                {
                    stkNoInternet.IsVisible = false;
                    // Restores the feed key and re-enables paging. isPullToRefresh is cleared so a
                    // reload follows the normal cache rule.
                    _key = "eod_subcat";
                    isPagingEnable = true;
                    isPullToRefresh = false;
                    // Reloads only when no feed response has been laid out since the last clear,
                    // restarting paging at offset 1. Otherwise the cards stay and scroll paging
                    // simply resumes.
                    if (stkContents.Children.Count <= 0)
                    {
                        _start = 1;
                        prgHomeSlider.IsVisible = true;
                        stkMainView.IsVisible = false;
                        GetData();
                    }
                }
                else
                {
                    // When offline, only the small progress indicator is hidden and the notice is
                    // shown. The content already on screen stays.
                    prg.IsVisible = false;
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

        #region "Header Click"
        void LeftMenu_Click(object sender, EventArgs e)
        {
            try
            {
                DependencyService.Get<IGTManager>().Track_App_Event("App_Header_List", "Left Navigation");
            }
            catch { }
            try
            {
                // Pages opened with isBack pop themselves. The others open the drawer of the
                // MasterDetailPage.
                if (!_isBack)
                {
                    ((MasterDetailPage)App.Current.MainPage).IsPresented = true;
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
                Navigation.PushAsync(new SearchPage());
            }
            catch (Exception ex)
            {
            }
        }
        #endregion

        /// <summary>
        /// Opens the photos page with the current analytics source. The latest-news blocks receive
        /// this as their gallery click handler.
        /// </summary>
        public void PhotoGalleryREcommendedItem_Click(object sender, EventArgs e)
        {
            try
            {
                Navigation.PushAsync(new Photos(_GAsource));
            }
            catch
            {

            }
        }

        #region "Footer Click"
        void StkHome_Click(object sender, EventArgs e)
        {
            // The flag is set before navigating and stays set until OnAppearing, so repeated fast
            // taps push only one page.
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
                catch { }
                try
                {
                    await Navigation.PushAsync(new Videos("footer_"));
                }
                catch (Exception ex)
                {
                }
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
                    // Opens a CategoryPage with a fixed title, id "119" and slug "state-news",
                    // tagged with the "footer_" source.
                    Navigation.PushAsync(new CategoryPage("राज्य", false, "119", "state-news", "footer_"));
                }
                catch (Exception ex)
                {
                }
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
                    Navigation.PushAsync(new WebViewPage(""));
                }
                catch (Exception ex)
                {
                }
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
                    Navigation.PushAsync(new LiveTV());
                }
                catch (Exception ex)
                {
                }
            }
        }
        #endregion

        #region "photo & video gallery"
        /// <summary>
        /// Closes the shared popup that holds both the photo and the video category lists.
        /// </summary>
        void PopupGallery_Close(object sender, EventArgs e)
        {
            PopUpPhotoGalleryCat.IsVisible = false;
        }
        /// <summary>
        /// The sender is the gallery card's header, whose first child is the label rewritten after
        /// a pick. The popup then shows the photo list and hides the video list.
        /// </summary>
        void PhotoGalleryCategory_Click(object sender, EventArgs e)
        {
            try
            {
                StackLayout catStk = (sender as StackLayout);

                stkCatpopupLbl = (catStk.Children[0] as Label);
                PopUpPhotoGalleryCat.IsVisible = true;
                stkPhotoGalleryCat.IsVisible = true;
                stkVideoGalleryCat.IsVisible = false;

            }
            catch
            {
            }
        }

        /// <summary>
        /// Same as the photo version, but it remembers the label in stkVideoCatpopupLbl and shows
        /// the video list instead.
        /// </summary>
        void VideoGalleryCategory_Click(object sender, EventArgs e)
        {
            try
            {
                StackLayout catStk = (sender as StackLayout);

                stkVideoCatpopupLbl = (catStk.Children[0] as Label);
                PopUpPhotoGalleryCat.IsVisible = true;
                stkPhotoGalleryCat.IsVisible = false;
                stkVideoGalleryCat.IsVisible = true;

            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs when a category row in the photo popup is tapped. The row's BindingContext is the
        /// CategoryDetails set by the gallery handler, and its first child is the name label.
        /// </summary>
        void PhotoGalleryCategory_Selected(object sender, EventArgs e)
        {


            PopUpPhotoGalleryCat.IsVisible = false;
            stkVideoGalleryCat.IsVisible = false;
            stkPhotoGalleryCat.IsVisible = false;

            StackLayout stk = (sender as StackLayout);
            CategoryDetails objCat = (stk.BindingContext as CategoryDetails);
            Label lb = (stk.Children[0] as Label);
            string catName = lb.Text.ToLower();


            // Relies on PhotoGalleryCategory_Click having run first and set stkCatpopupLbl.
            stkCatpopupLbl.Text = lb.Text;

            try
            {
                // Replaces the analytics source; for example, title "Sports" and category
                // "Cricket" give "Sports_photoGallery_list_cricket". Later story taps and pages
                // use this value.
                _GAsource = _title + "_photoGallery_list_" + objCat.name.ToLower();
                DependencyService.Get<IGTManager>().Track_App_Page(_GAsource);
            }
            catch
            {
            }

            if (objCat != null)
            {
                // Id "#" marks a group already in the last photo response. Its key is matched to
                // the category name ignoring case, and the carousel is rebuilt in place. If
                // nothing matches, the carousel stays as it was.
                if (objCat.id == "#")
                {
                    Data data = objPhotoGalleryModel.Where(x => x.key.ToLower() == objCat.name.ToLower()).FirstOrDefault();
                    if (data != null)
                    {
                        stkPhotoGallery.Children.Clear();
                        stkPhotoGallery.Children.Add(objCardsLibrary.PhotoGallery_Horizontal("PHOTO GALLERY", null, null, EodListItem_Click, null, PhotoGalleryCategory_Click, data.item, data.key));
                    }

                }
                else
                {
                    // Any other id opens a separate page listing that category's photos, with the
                    // updated source plus "_".
                    Navigation.PushAsync(new PhotoVideobycatlocPage(objCat.slug, objCat.name, objCat.id, "photos", _GAsource + "_"));
                }
            }
        }

        void VideoGalleryCategory_Selected(object sender, EventArgs e)
        {
            PopUpPhotoGalleryCat.IsVisible = false;
            stkVideoGalleryCat.IsVisible = false;
            stkPhotoGalleryCat.IsVisible = false;

            StackLayout stk = (sender as StackLayout);
            CategoryDetails objCat = (stk.BindingContext as CategoryDetails);
            Label lb = (stk.Children[0] as Label);
            string catName = lb.Text.ToLower();


            stkVideoCatpopupLbl.Text = lb.Text;

            try
            {
                _GAsource = _title + "_videoGallery_list_" + objCat.name.ToLower();
                DependencyService.Get<IGTManager>().Track_App_Page(_GAsource);
            }
            catch
            {
            }

            if (objCat != null)
            {
                if (objCat.id == "#")
                {
                    // The video list may still be null if no video response has arrived yet, so
                    // the lookup is null-conditional. A null or unmatched result leaves the
                    // carousel unchanged.
                    Data data = objVideoGalleryModel?.Where(x => x.key.ToLower() == objCat.name.ToLower()).FirstOrDefault();
                    if (data != null)
                    {
                        stkVideoGallery.Children.Clear();
                        stkVideoGallery.Children.Add(objCardsLibrary.Video_Horizontal("VIDEOS", null, EodListItem_Click, null, VideoGalleryCategory_Click, data.item, data.key));
                    }

                }
                else
                {
                    Navigation.PushAsync(new PhotoVideobycatlocPage(objCat.slug, objCat.name, objCat.id, "videos", _GAsource + "_"));
                }
            }
        }
        #endregion
        /// <summary>
        /// Opens the section that a header stands for. The first label holds the title, and the
        /// second holds the slug. The second label's ClassId ("category" or "location") picks the
        /// page, and the tap parameter supplies the id.
        /// </summary>
        void Header_Click(object sender, EventArgs e)
        {


            try
            {
                StackLayout stk = sender as StackLayout;
                string ctype = string.Empty;
                string cClass = string.Empty;
                string cClassId = string.Empty;

                try
                {
                    ctype = ((Label)stk.Children[0]).Text;
                    Label lbl = ((Label)stk.Children[1]);
                    cClass = lbl.Text;
                    try
                    {
                        // A non-tap event fails the cast, which is caught and leaves the id empty.
                        if (((TappedEventArgs)e).Parameter != null)
                        {
                            cClassId = ((TappedEventArgs)e).Parameter.ToString();
                        }
                    }
                    catch
                    {
                    }

                    if (lbl.ClassId.ToLower() == "category".ToLower())
                    {
                        // The cached JSON for that id is stored in CommonFunctions.catJson before
                        // the page is pushed, so it is in place when the new page is built.
                        CommonFunctions.catJson = DependencyService.Get<ISessionService>().GetOfflineJsonData("CategoryFolder", cClassId);
                        Navigation.PushAsync(new CategoryPage(ctype, true, cClassId, cClass, pageName + "_"));
                    }
                    else if (lbl.ClassId.ToLower() == "location".ToLower())
                    {
                        Navigation.PushAsync(new LocationPage(ctype, true, cClassId, "", "", "", "", "yes", pageName, cClass, pageName + "_"));
                    }
                }
                catch
                {

                }
                try
                {
                    // Sent even when navigation failed. If the labels could not be read, ctype is
                    // empty and the action is just "header_".
                    DependencyService.Get<IGTManager>().Track_App_Event("Story_list", "header_" + ctype.ToLower());
                }
                catch
                {
                }
            }
            catch
            {
            }

        }
        /// <summary>
        /// Handles both gallery responses in turn. A photo response is laid out and then triggers
        /// the video request, and the video response is laid out last. _photoVideoKey tells the two
        /// apart.
        /// </summary>
        void objHomePageViewModel_GetVideoPhotoGalleryHandle(object sender, EventArgs e)
        {
            StackLayout stkMainPhoto = new StackLayout { Padding = new Thickness(10, 0, 0, 0), VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
            try
            {
                // Any argument that is not a VideoPhotoGalleryModel is ignored, and no video
                // request follows.
                VideoPhotoGalleryModel objHomeModel = e as VideoPhotoGalleryModel;
                if (objHomeModel != null)
                {
                    if (_photoVideoKey == "photo_gallery_subcat")
                    {
                        // Stored even when empty, so a later "#" category lookup searches the
                        // current response.
                        objPhotoGalleryModel = objHomeModel.data;
                        if (objHomeModel.data != null && objHomeModel.data.Count > 0)
                        {
                            stkNoInternet.IsVisible = false;

                            if (stkPhotoGallery == null)
                            {
                                stkPhotoGallery = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
                            }
                            if (stkPhotoGallery.Children.Count > 0)
                            {
                                stkPhotoGallery.Children.Clear();
                            }
                            // The carousel starts with the first group. Picking a "#" category
                            // swaps in another group.
                            stkPhotoGallery.Children.Add(objCardsLibrary.PhotoGallery_Horizontal("PHOTO GALLERY", null, null, EodListItem_Click, null, PhotoGalleryCategory_Click, objHomeModel.data[0].item, objHomeModel.data[0].key));

                            // Each category becomes a tappable row whose BindingContext is the
                            // category itself and whose first child is the label read on
                            // selection. Font size is 12 on iOS and 14 on Android and Windows
                            // Phone.
                            if (objHomeModel.categories != null && objHomeModel.categories.Count > 0)
                            {
                                stkPhotoGalleryCat.Children.Clear();
                                stkNoInternet.IsVisible = false;
                                foreach (var pc in objHomeModel.categories)
                                {
                                    StackLayout stkphotoCatMain = new StackLayout { HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.StartAndExpand, Orientation = StackOrientation.Horizontal };

                                    Label lblMinutes1 = new Label { Text = pc.name, BackgroundColor = Color.Transparent, FontAttributes = FontAttributes.Bold, HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.End };
                                    lblMinutes1.TextColor = Color.FromHex("FFF");
                                    lblMinutes1.FontSize = Device.OnPlatform(12, 14, 14);
                                    lblMinutes1.FontFamily = "Montserrat-Regular";
                                    stkphotoCatMain.Children.Add(lblMinutes1);

                                    var tapGestureRecognizer = new TapGestureRecognizer();
                                    tapGestureRecognizer.Tapped += PhotoGalleryCategory_Selected;

                                    stkphotoCatMain.BindingContext = pc;
                                    stkphotoCatMain.GestureRecognizers.Add(tapGestureRecognizer);
                                    stkPhotoGalleryCat.Children.Add(stkphotoCatMain);
                                }
                            }
                        }


                        // The switch to the video stage also happens when the photo response had
                        // no data, so every photo response is followed by a video request.
                        _photoVideoKey = "video_gallery_subcat";
                        string _photoVideoCacheKey = _photoVideoKey + _slug;
                        string photoVideoSubCatJson = string.Empty;
                        // Unlike GetData, this checks only the refresh time and the
                        // pull-to-refresh flag, not connectivity.
                        if ((((ServerAPIConfig.RefreshDBTime > 0) && !isPullToRefresh)))
                        {
                            photoVideoSubCatJson = DependencyService.Get<ISessionService>().GetOfflineJsonData(folderName, _photoVideoCacheKey);
                        }
                        objHomePageViewModel.GetVideoPhotoGalleryData(_photoVideoKey, _slug, "", folderName, _photoVideoCacheKey, photoVideoSubCatJson, true);
                    }
                    else if (_photoVideoKey == "video_gallery_subcat")
                    {
                        objVideoGalleryModel = objHomeModel.data;
                        if (objHomeModel.data != null && objHomeModel.data.Count > 0)
                        {

                            if (stkVideoGallery == null)
                            {
                                stkVideoGallery = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
                            }
                            if (stkVideoGallery.Children.Count > 0)
                            {
                                stkVideoGallery.Children.Clear();
                            }
                            stkVideoGallery.Children.Add(objCardsLibrary.Video_Horizontal("VIDEOS", null, EodListItem_Click, null, VideoGalleryCategory_Click, objHomeModel.data[0].item, objHomeModel.data[0].key));

                        }

                        // For videos, the category list is built even when the data list is empty.
                        if (objHomeModel.categories != null && objHomeModel.categories.Count > 0)
                        {
                            stkVideoGalleryCat.Children.Clear();
                            stkNoInternet.IsVisible = false;
                            foreach (var pc in objHomeModel.categories)
                            {
                                StackLayout stkphotoCatMain = new StackLayout { HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.StartAndExpand, Orientation = StackOrientation.Horizontal };

                                Label lblMinutes1 = new Label { Text = pc.name, BackgroundColor = Color.Transparent, FontAttributes = FontAttributes.Bold, HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.End };
                                lblMinutes1.TextColor = Color.FromHex("FFF");
                                lblMinutes1.FontSize = Device.OnPlatform(12, 14, 14);
                                lblMinutes1.FontFamily = "Montserrat-Regular";
                                stkphotoCatMain.Children.Add(lblMinutes1);

                                var tapGestureRecognizer = new TapGestureRecognizer();
                                tapGestureRecognizer.Tapped += VideoGalleryCategory_Selected;

                                stkphotoCatMain.BindingContext = pc;
                                stkphotoCatMain.GestureRecognizers.Add(tapGestureRecognizer);
                                stkVideoGalleryCat.Children.Add(stkphotoCatMain);
                            }
                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Routes the same way as Header_Click, but the labels sit in a Grid that is the sender's
        /// first child. Index 1 holds the title, and index 2 holds the slug and ClassId.
        /// </summary>
        void More_Click(object sender, EventArgs e)
        {
            StackLayout stk = sender as StackLayout;
            string ctype = string.Empty;
            string cClass = string.Empty;
            string cClassId = string.Empty;

            try
            {
                Grid stkmain = (Grid)stk.Children[0];
                ctype = ((Label)stkmain.Children[1]).Text;
                Label lbl = ((Label)stkmain.Children[2]);
                cClass = lbl.Text;
                try
                {
                    if (((TappedEventArgs)e).Parameter != null)
                    {
                        cClassId = ((TappedEventArgs)e).Parameter.ToString();
                    }
                }
                catch
                {
                }

                if (lbl.ClassId.ToLower() == "category".ToLower())
                {
                    CommonFunctions.catJson = DependencyService.Get<ISessionService>().GetOfflineJsonData("CategoryFolder", cClassId);
                    Navigation.PushAsync(new CategoryPage(ctype, true, cClassId, cClass, pageName + "_"));
                }
                else if (lbl.ClassId.ToLower() == "location".ToLower())
                {
                    Navigation.PushAsync(new LocationPage(ctype, true, cClassId, "", "", "", "", "yes", pageName, cClass, pageName + "_"));
                }
            }
            catch
            {

            }

            try
            {
                // Tracked with a "list_" prefix, and sent whether or not navigation succeeded.
                DependencyService.Get<IGTManager>().Track_App_Event("Story_list", "list_" + ctype.ToLower());
            }
            catch
            {
            }
        }

        /// <summary>
        /// Lays out a feed response. The UI work is queued on the main thread, because the event
        /// may be raised off it.
        /// </summary>
        void objHomePageViewModel_GetNetworkFeedHandle(object sender, EventArgs e)
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Any other argument type skips the feed parts. It still runs the closing
                    // steps below, which add a spacer and show the page.
                    CategoryPageModel objHomeModel = e as CategoryPageModel;
                    if (objHomeModel != null)
                    {
                        // Three cases end the load with a message: no subcategory block, a block
                        // with no items and no recommended items, or status "error" with the
                        // server's message. Each clears the progress indicator, IsBusy and
                        // isPullToRefresh, then returns before any layout.
                        if (objHomeModel.eod_subcat == null)
                        {

                            txtNoInternet.Text = CommonFunctions.ErrorMessage;
                            stkNoInternet.IsVisible = true;
                            prg.IsVisible = false;
                            IsBusy = false;
                            isPullToRefresh = false;
                            return;
                        }
                        if (objHomeModel.eod_subcat.data == null || objHomeModel.eod_subcat.data.Count == 0)
                        {
                            if (objHomeModel.data == null || objHomeModel.data.Count == 0)
                            {

                                txtNoInternet.Text = CommonFunctions.ErrorMessage;
                                stkNoInternet.IsVisible = true;
                                prg.IsVisible = false;
                                IsBusy = false;
                                isPullToRefresh = false;
                                return;
                            }
                        }
                        if (objHomeModel.status == "error")
                        {

                            txtNoInternet.Text = objHomeModel.msg;
                            stkNoInternet.IsVisible = true;
                            prg.IsVisible = false;
                            IsBusy = false;
                            isPullToRefresh = false;
                            return;
                        }

                        // On a refresh, the lists are cleared again here so the new response
                        // replaces the old cards instead of adding to them.
                        if (isPullToRefresh && CrossConnectivity.Current.IsConnected)
                        {
                            stkContents.Children.Clear();
                            stkLatestPaging.Children.Clear();
                        }
                        // Spacer under the header: 50 on iOS and Android, 45 on Windows Phone.
                        stkContents.Children.Add(new StackLayout { HeightRequest = Device.OnPlatform(50, 50, 45) });
                        if (objHomeModel.eod_subcat != null)
                        {

                            if (objHomeModel.eod_subcat.key == "eod_subcat")
                            {
                                if (objHomeModel.eod_subcat.data != null)
                                {
                                    // Every id shown is appended; ids 7 and 9 with an empty filter
                                    // give "7,9". The recommended items below extend the same
                                    // string.
                                    foreach (var item in objHomeModel.eod_subcat.data)
                                    {
                                        if (string.IsNullOrWhiteSpace(filter_stories))
                                        {
                                            filter_stories = item.id;

                                        }
                                        else
                                        {
                                            filter_stories = filter_stories + "," + item.id;
                                        }
                                    }
                                }
                                // The display logic from the feed is kept and sent with every
                                // paging request.
                                _display_logic = objHomeModel.eod_subcat.display_logic;
                                // Layout by eodtype: eod1 and eod3 use EODType3, eod2 uses
                                // EODType2, eod4 uses EODType1and4, and eod5 uses EODType5. Any
                                // other value adds no block.
                                if (objHomeModel.eod_subcat.eodtype == "eod1" || objHomeModel.eod_subcat.eodtype == "eod3")
                                {
                                    StackLayout stkratio2 = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, Padding = new Thickness(0, 0, 10, 0) };
                                    stkratio2.Children.Add(objCardsLibrary.EODType3(objHomeModel.eod_subcat.data, null, null, EodListItem_Click, ""));
                                    stkContents.Children.Add(stkratio2);
                                }
                                else if (objHomeModel.eod_subcat.eodtype == "eod2")
                                {
                                    StackLayout stkbigstory = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, Padding = new Thickness(0, 0, 10, 0) };
                                    stkbigstory.Children.Add(objCardsLibrary.EODType2(objHomeModel.eod_subcat.data, null, null, EodListItem_Click, ""));
                                    stkContents.Children.Add(stkbigstory);
                                }
                                else if (objHomeModel.eod_subcat.eodtype == "eod4")
                                {
                                    StackLayout stkratio1 = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, Padding = new Thickness(0, 0, 10, 0) };
                                    stkratio1.Children.Add(objCardsLibrary.EODType1and4(objHomeModel.eod_subcat.data, "", _GAsource + "_"));
                                    stkContents.Children.Add(stkratio1);
                                }
                                else if (objHomeModel.eod_subcat.eodtype == "eod5")
                                {
                                    StackLayout stkratio1 = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, Padding = new Thickness(0, 0, 10, 0) };
                                    stkratio1.Children.Add(objCardsLibrary.EODType5(objHomeModel.eod_subcat.data, EodListItem_Click, ""));
                                    stkContents.Children.Add(stkratio1);
                                }
                            }
                        }
                        if (objHomeModel.data != null)
                        {
                            foreach (var item in objHomeModel.data)
                            {
                                if (string.IsNullOrWhiteSpace(filter_stories))
                                {
                                    filter_stories = item.id;

                                }
                                else
                                {
                                    filter_stories = filter_stories + "," + item.id;
                                }
                            }
                            stkContents.Children.Add(objCardsLibrary.Recommededforyou_Horizontal("home", EodListItem_Click, More_Click, objHomeModel.data, objHomeModel.url_type, objHomeModel.id));
                        }
                        // The gallery stacks are added by reference, whether or not the gallery
                        // handler has filled them yet.
                        stkContents.Children.Add(stkPhotoGallery);
                        stkContents.Children.Add(stkVideoGallery);
                        stkContents.Children.Add(stkLatestPaging);
                        // Requests the first latest-news page. The scroll handler asks for the
                        // pages after it.
                        if (CrossConnectivity.Current.IsConnected && isPagingEnable)
                        {
                            objCategoryViewModel.GetSubCategoryLatestPagingData(_key, _slug, _start, _limit, filter_stories, _display_logic, pageName, latestNewsType);
                        }
                    }

                    // Adds a bottom spacer, then the built list replaces the scroll view's content
                    // and the loading views give way to it.
                    stkContents.Children.Add(new StackLayout { HeightRequest = 40 });
                    scrPage.Content = stkContents;
                    prgHomeSlider.IsVisible = false;
                    stkMainView.IsVisible = true;
                    prg.IsVisible = false;
                    IsBusy = false;
                    isPullToRefresh = false;
                });
                try
                {
                    // Runs right after the layout is queued, so it can happen before the layout
                    // does. When the two counters in CommonFunctions are equal, the
                    // IAdInterstitial implementation is resolved.
                    if (CommonFunctions.interstitialCount == CommonFunctions.interstitialAPICount)
                    {
                        DependencyService.Get<IAdInterstitial>();
                    }
                }
                catch
                {

                }
            }
            catch (Exception e1)
            {
                prgHomeSlider.IsVisible = false;
                stkMainView.IsVisible = true;
            }
        }

        /// <summary>
        /// Appends each page of latest news as its own block below the feed.
        /// </summary>
        void objCategoryViewModel_GetSubCategoryLatestPagingHandle(object sender, EventArgs e)
        {
            try
            {
                CategoryPageModel objHomeModel = e as CategoryPageModel;
                if (objHomeModel != null)
                {
                    string title = "LATEST NEWS";
                    // Only the first page, at offset 1, gets the heading. Later blocks have none,
                    // so together they read as one list.
                    if (_start > 1)
                    {
                        title = "";
                    }
                    // A null or empty page leaves isloading false, so scroll paging stops. It also
                    // leaves the progress flags as they were.
                    if (objHomeModel.data != null && objHomeModel.data.Count > 0)
                    {
                        stkNoInternet.IsVisible = false;
                        _isData = objHomeModel.data.Count;
                        stkLatestPaging.Children.Add(objCardsLibrary.Latest_Vertical(title, PhotoGalleryREcommendedItem_Click, EodListItem_Click, objHomeModel.data));
                        isloading = true;
                        IsBusy = false;
                        prg.IsVisible = false;
                        isPullToRefresh = false;
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Opens a story from any card. The sender's BindingContext may be a HomeModel or a
        /// NewsDetailsModel, and dynamic access reads it from any view type.
        /// </summary>
        public void EodListItem_Click(object sender, EventArgs e)
        {
            try
            {
                string content_type_id = "";
                string slug = "";
                HomeModel objStory = ((dynamic)sender).BindingContext as HomeModel;
                if (objStory != null)
                {
                    content_type_id = objStory.content_type_id;
                    slug = objStory.Slug;
                }
                else
                {
                    NewsDetailsModel objStory1 = ((dynamic)sender).BindingContext as NewsDetailsModel;
                    if (objStory1 != null)
                    {
                        content_type_id = objStory1.content_type_id;
                        slug = objStory1.slug;
                    }
                }

                try
                {
                    DependencyService.Get<IGTManager>().Track_App_Event("Story_list", "Story Detail");
                }
                catch
                {

                }
                // content_type_id picks the detail page: "42" opens PhotoDetails, "43" PhotoSlider
                // and "44" VideoDetails. "41" or any other value opens StoryDetails, including the
                // empty id when neither model matched. Page names follow "art_" + source + "_" +
                // slug + suffix, for example "art_footer_sports_my-slug_Video".
                if (content_type_id == "41")
                {
                    try
                    {
                        DependencyService.Get<IGTManager>().Track_App_Page("art_" + _GAsource + "_" + slug + "_Story");
                    }
                    catch
                    {

                    }
                    Navigation.PushAsync(new StoryDetails(slug, "art_" + _GAsource + "_"));
                }
                else if (content_type_id == "42")
                {
                    try
                    {
                        DependencyService.Get<IGTManager>().Track_App_Page("art_" + _GAsource + "_" + slug + "_Photo");
                    }
                    catch
                    {

                    }
                    Navigation.PushAsync(new PhotoDetails(slug, "art_" + _GAsource + "_"));
                }
                else if (content_type_id == "43")
                {
                    try
                    {
                        DependencyService.Get<IGTManager>().Track_App_Page("art_" + _GAsource + "_" + slug + "_PhotoSlider");
                    }
                    catch
                    {

                    }
                    Navigation.PushAsync(new PhotoSlider(slug, "art_" + _GAsource + "_"));
                }
                else if (content_type_id == "44")
                {
                    try
                    {
                        DependencyService.Get<IGTManager>().Track_App_Page("art_" + _GAsource + "_" + slug + "_Video");
                    }
                    catch
                    {

                    }
                    Navigation.PushAsync(new VideoDetails("", "Video", slug, "art_" + _GAsource + "_"));
                }
                else
                {
                    try
                    {
                        DependencyService.Get<IGTManager>().Track_App_Page("art_" + _GAsource + "_" + slug + "_Story");
                    }
                    catch
                    {

                    }
                    Navigation.PushAsync(new StoryDetails(slug, "art_" + _GAsource + "_"));
                }



            }
            catch
            {
            }
        }
        /// <summary>
        /// Hides the header and footer bars while scrolling down and shows them again near the top
        /// or when scrolling back. It also requests the next latest-news page when the bottom is
        /// near.
        /// </summary>
        private async void scrPage_Scrolled(object sender, ScrolledEventArgs e)
        {
            try
            {
                CurrentScrollPosition = e.ScrollY;

                // Look-ahead below the current offset: 1200 on phones and 950 on tablets.
                int extraHeight = 1200;
                if (Device.Idiom == TargetIdiom.Tablet)
                {
                    extraHeight = 950;
                }
                var scrollHeight = e.ScrollY + extraHeight;
                // At or above the top, the bars are always shown.
                if (e.ScrollY < 0 || e.ScrollY == 0)
                {
                    await stkHeader.TranslateTo(0, 0, 70);
                    await stkfooterBar.TranslateTo(0, 0, 70);
                }
                else
                {
                    // Scroll down
                    if (CurrentScrollPosition > PrvScrollPosition)
                    {
                        // The header moves up 50 and the footer down 50, one after the other,
                        // taking 70 ms each.
                        await stkHeader.TranslateTo(0, -50, 70);
                        await stkfooterBar.TranslateTo(0, 50, 70);
                    }
                    else if (((ScrollView)sender).ContentSize.Height < scrollHeight + 100)
                    {
                        // The near-bottom test is ContentSize.Height < ScrollY + extraHeight +
                        // 100. For example, ScrollY 3000 on a phone gives 4300, so a list 4200
                        // high triggers paging.
                        await stkHeader.TranslateTo(0, -50, 70);
                        await stkfooterBar.TranslateTo(0, 50, 70);
                        // All four checks must pass: no refresh running, online, isloading set by
                        // a page that came back with data, and paging enabled.
                        if (!isPullToRefresh)
                        {
                            if (CrossConnectivity.Current.IsConnected)
                            {
                                if (isloading)
                                {
                                    if (isPagingEnable)
                                    {
                                        isloading = false;
                                        // The offset moves only when a page is already showing. If
                                        // none is showing yet, the request again uses offset 1.
                                        if (stkLatestPaging.Children.Count > 0)
                                        {
                                            _start = _start + _limit;
                                        }

                                        objCategoryViewModel.GetSubCategoryLatestPagingData(_key, _slug, _start, _limit, filter_stories, _display_logic, pageName, latestNewsType);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if ((int)PrvScrollPosition > CurrentScrollPosition)
                        {
                            // Scrolling back up brings both bars back to their resting place.
                            await stkHeader.TranslateTo(0, 0, 70);
                            await stkfooterBar.TranslateTo(0, 0, 70);
                        }
                        //Scroll UP
                    }
                }

                // The stored position is 100 past the real one, so the down branch needs more than
                // 100 of movement between events. For example, a ScrollY of 500 stores 600, and a
                // new ScrollY of 550 falls through to the near-bottom test and then shows the
                // bars.
                PrvScrollPosition = CurrentScrollPosition + 100;
            }
            catch
            {

            }
        }

        #region "events diclaration"
        public bool IsBusy
        {
            get { return isBusy; }
            // Raises a change only when the value actually changes.
            set
            {
                if (isBusy == value)
                    return;

                isBusy = value;
                OnPropertyChanged("IsBusy");
            }
        }

        public ICommand RefreshCommand
        {
            get
            {
                // Built once and cached. Each run starts ExecuteRefreshCommand.
                return refreshCommand ??
                       (refreshCommand = new Command(async () => await ExecuteRefreshCommand()));
            }
        }

        /// <summary>
        /// Pull-to-refresh. It clears the page and reloads through GetData with isPullToRefresh
        /// set, so cached JSON is skipped.
        /// </summary>
        async Task ExecuteRefreshCommand()
        {
            try
            {

                if (CrossConnectivity.Current.IsConnected)
                {
                    // A refresh starts only when online, IsBusy is false and no refresh is in
                    // progress.
                    if (!isBusy)
                    {
                        if (!isPullToRefresh)
                        {
                            IsBusy = true;
                            // On Android, IsBusy goes back to false at once. prg shows progress on
                            // every platform until a response handler hides it.
                            if (Device.OS == TargetPlatform.Android)
                            {
                                IsBusy = false;
                            }

                            prg.IsVisible = true;

                            isPullToRefresh = true;

                            // Empties all four lists and resets the offset and the id filter, so
                            // the reload starts again from the first page with no ids sent.
                            stkContents.Children.Clear();
                            stkLatestPaging.Children.Clear();
                            stkPhotoGallery.Children.Clear();
                            stkVideoGallery.Children.Clear();
                            stkNoInternet.IsVisible = false;

                            _start = 1;
                            filter_stories = "";
                            GetData();
                        }
                        else
                        {
                            if (Device.OS == TargetPlatform.Android)
                            {
                                // The true/false pair raises two change notifications and ends
                                // with IsBusy false.
                                IsBusy = true;
                                IsBusy = false;
                            }
                        }
                    }

                }
                else
                {
                    // An offline refresh only clears the indicators and the refresh flag.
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
            {
            }
        }

        /// <summary>
        /// The class lists INotifyPropertyChanged in its own declaration, so the interface maps to
        /// this hiding event. Listeners using the interface get IsBusy changes from here.
        /// </summary>
        public new event PropertyChangedEventHandler PropertyChanged;

        public new void OnPropertyChanged(string propertyName)
        {
            // Does nothing when nobody has subscribed.
            if (PropertyChanged == null)
                return;

            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
