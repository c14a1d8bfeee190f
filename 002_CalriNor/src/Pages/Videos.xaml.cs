/*
 * Shows a scrolling feed of video sections on a Xamarin.Forms page and routes taps on its cards to
 * detail pages, logging analytics for each action. On the first appearance it subscribes to two
 * view-model events, builds the header and footer, and asks the view model for the first batch of
 * sections, possibly seeded with cached offline JSON. The feed handler turns each batch into card
 * layouts chosen by card type and appends them to one shared root layout. Scrolling near the
 * bottom requests up to five more batches, one at a time, and the first of these also asks for a
 * popular-photos gallery. Pull-to-refresh clears the content, resets the batch counter and the
 * section keys, and starts again from the first request.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Newtonsoft.Json;
using CalriNor.Common;
using CalriNor.Controls;
using CalriNor.Interface;
using CalriNor.Model;
using CalriNor.ViewModel;
using Refractored.XamForms.PullToRefresh;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;

namespace CalriNor.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Videos : ContentPage, INotifyPropertyChanged
    {
        /// <summary>
        /// True until the page first disappears, so the subscriptions, header, footer and first
        /// data load in OnAppearing run only once.
        /// </summary>
        bool _OnAppearing = true;
        private CardsLibrary objCardsLibrary = new CardsLibrary();
        System.DateTime lastSavedDateTime = DateTime.Now.ToLocalTime().AddDays(-1);
        /// <summary>
        /// Holds the last scroll position plus a 100-unit margin, not the raw position, so small
        /// downward moves count as upward in the scroll handler.
        /// </summary>
        double PrvScrollPosition;
        double CurrentScrollPosition;
        private string pageName = "Videos";
        HomePageViewModel objHomePageViewModel = new HomePageViewModel();
        /// <summary>
        /// Comma-separated section keys for the next request; each scroll stage replaces them and a
        /// refresh restores this first set.
        /// </summary>
        string key = "eod_video,recommeded_for_you_video,large_vertical_engage_video_1";
		/// <summary>
		/// Root of all rendered content, set as the scroll view's content; each batch appends to
		/// it, and GetData and the refresh command clear it.
		/// </summary>
		StackLayout stkContents = new StackLayout { Padding = new Thickness(10,0,0, 0), VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
		/// <summary>
		/// Single gallery container reused for every popular-photos response; it sits either inside
		/// the recommended section or at the bottom of the root layout.
		/// </summary>
		StackLayout stkPhotoGallery = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
        private string videoFeedType = "videoFeeds";
        /// <summary>
        /// Set while a pull-to-refresh request is outstanding; it makes GetData skip the offline
        /// cache and blocks scroll loading until the feed handler clears it.
        /// </summary>
        bool isPullToRefresh = false;
        string _GASource = string.Empty;
        /// <summary>
        /// Cleared when a scroll stage sends a request and set again by the feed handler, so only
        /// one extra batch is in flight at a time.
        /// </summary>
        bool _IsVisible = true;
        /// <summary>
        /// Counts the scroll stages requested since the last refresh, from 0 to 5; the value 0 also
        /// marks the first batch, which gets the head banner.
        /// </summary>
        int _i = 0;
        /// <summary>
        /// Cache location for the first batch; the gallery uses popularFolder with "photos" as its
        /// file name instead.
        /// </summary>
        string folderName = "VideoFolder";
        string popularFolder = "PopularFolder";
        string fileName = "Video";
        /// <summary>
        /// Spinner row kept at the bottom of the content while more batches can still be loaded;
        /// the feed handler removes it and adds it back around each batch.
        /// </summary>
        StackLayout stkLoader = new StackLayout { HeightRequest=60, Padding = new Thickness(0,20,0,20), VerticalOptions = LayoutOptions.Fill, HorizontalOptions = LayoutOptions.Center };

        /// <summary>
        /// Query fragment sent with every feed request; the first request also appends
        /// "&amp;pageno=1".
        /// </summary>
        string pageid = "&page_id=8";
        bool isBusy;
        ICommand refreshCommand;

        /// <summary>
        /// Takes an analytics source prefix and appends "videos" to it; for example "menu_" becomes
        /// "menu_videos", which later prefixes page names sent to the tracker.
        /// </summary>
        public Videos(string GASource)
        {
            InitializeComponent();
			NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetBackButtonTitle(this,"");
            NavigationPage.SetHasBackButton(this, false);

            //Setting up labels
            txtNoInternet.Text =  ServerAPIConfig.Message_no_internet;
            // The refresh control binds to the page itself, so its bindings resolve IsBusy and
            // RefreshCommand on this page.
            pullToRefresh.BindingContext = this;
       
            _GASource = GASource;
            try
            {
                _GASource = _GASource + "videos";
            }
            catch
            {
            }

            // Clears the shared head-banner and interstitial unit ids before the first batch
            // builds its banner from them.
            CommonFunctions.Android_HeadBanner_ListingUnitId = string.Empty;
            CommonFunctions.IOS_HeadBanner_ListingUnitId = string.Empty;
            CommonFunctions.Android_InterstitialUnitId = string.Empty;
            CommonFunctions.IOS_InterstitialUnitId = string.Empty;
        }
        bool isFooterClick = false;
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Re-arms the footer guard so that, after returning to this page, one footer tap can
            // navigate again.
            isFooterClick = false;
            try
            {
                try
                {
                    if (!string.IsNullOrWhiteSpace(_GASource))
                    {
                        DependencyService.Get<IGTManager>().Track_App_Page(_GASource);
                    }
                }
                catch { }

                ((MasterDetailPage)Application.Current.MainPage).IsGestureEnabled = true;
                // Connectivity is subscribed on every appearance and removed in OnDisappearing.
                // The feed handlers are attached once and kept for the page's life, so a response
                // that arrives while another page is shown is still handled.
                Plugin.Connectivity.CrossConnectivity.Current.ConnectivityChanged += Current_ConnectivityChanged;
                if (_OnAppearing)
                {
                    objHomePageViewModel.GetNetworkFeedHandle += objHomePageViewModel_GetNetworkFeedHandle;
                    objHomePageViewModel.GetMostReadStoriesHandle += objHomePageViewModel_GetVideoPhotoGalleryHandle;
                }

                // The feed handlers are attached just above, before GetData sends its request, so
                // the response has a listener.
                if (_OnAppearing)
                {
                    try
                    {
                        stkLoader.Children.Add(new ActivityIndicator { Color=Color.FromHex("#132437"), IsRunning = true });
                        stkHeader.Children.Add(objCardsLibrary.Header("Videos", pageName, false, LeftMenu_Click, null, Search_Click, null, false));
                        stkBottomBar.Children.Add(objCardsLibrary.FooterMenu1(StkHome_Click, null, AddPost_Click, UserProfile_Click, Notification_Click));
                        GetData();
                    }
                    catch
                    {
                    }
                  }
                else
                {
                    // On later appearances the content built earlier is kept and only the progress
                    // view is swapped for the main view.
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
                Plugin.Connectivity.CrossConnectivity.Current.ConnectivityChanged -= Current_ConnectivityChanged;

                // Marks the one-time setup as done, so the next OnAppearing only toggles
                // visibility.
                _OnAppearing = false;
                BindingContext = null;
                base.OnDisappearing();
                GC.Collect();
            }
            catch { }
        }

        
        #region "Get Data"
        /// <summary>
        /// Sends the first-batch request, reading the offline cache first when the device is
        /// offline or when a refresh interval is configured and this is not a pull-to-refresh.
        /// </summary>
        private void GetData()
        {
            try
            {
                // Empties the root layout, so the response is rendered from a blank page.
                stkContents.Children.Clear();
                string result = string.Empty;
                // Without either condition result stays empty; a pull-to-refresh while online
                // always skips the cache.
                if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected || (ServerAPIConfig.RefreshDBTime > 0 && !isPullToRefresh))
                {
                    result = DependencyService.Get<ISessionService>().GetOfflineJsonData(folderName, fileName);
                }
                // The response arrives through GetNetworkFeedHandle, which renders it.
                objHomePageViewModel.GetHomeNewsData(key, "", "", "", "video", folderName, fileName, true, result, pageid + "&pageno=1");
                // The offline notice is shown right after the request, without waiting for the
                // handler.
                if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    txtNoInternet.Text = ServerAPIConfig.Message_no_internet;
                    stkNoInternet.IsVisible = true;
                    prgHomeSlider.IsVisible = false;
                }
            }
            catch { }
        }
        #endregion "Get Data"

        #region "Network Connectivity"
        /// <summary>
        /// On reconnect it clears the refresh flag and hides the notice, and it reloads only when
        /// nothing has been rendered yet; content already on screen is kept. On disconnect it hides
        /// the refresh progress and shows the notice.
        /// </summary>
        void Current_ConnectivityChanged(object sender, Plugin.Connectivity.Abstractions.ConnectivityChangedEventArgs e)
        {
            try
            {
                if (e.IsConnected)
                {
                    isPullToRefresh = false;
                    stkNoInternet.IsVisible = false;
                    // For example, if the page opened offline and no batch was rendered, the root
                    // layout is empty and the first batch is requested again.
                    if (stkContents.Children.Count <= 0)
                    {
                        prgHomeSlider.IsVisible = true;
                        stkMainView.IsVisible = false;
                        GetData();
                    }
                }
                else
                {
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
        #endregion "Network Connectivity"

        #region "Standard News API Events"
        /// <summary>
        /// Renders one batch of sections into a new layout and appends it, then ends any refresh in
        /// progress and restores the bottom spinner or spacer.
        /// </summary>
        void objHomePageViewModel_GetNetworkFeedHandle(object sender, EventArgs e)
        {

            // All layout changes run on the main thread through BeginInvokeOnMainThread.
            Device.BeginInvokeOnMainThread(() =>
            {
                StackLayout stkContent = new StackLayout { Padding = new Thickness(0, 0, 0, 0), VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
                // If the event arguments are not a HomePageModel, objModel is null and nothing is
                // rendered, but the cleanup after the try block still runs.
                HomePageModel objModel = e as HomePageModel;
                try
                {
                    if (objModel != null)
                    {
                        // Takes the spinner out first so the new batch lands above it; it is added
                        // back at the end.
                        if (stkContents.Children.Contains(stkLoader))
                        {
                            stkContents.Children.Remove(stkLoader);
                        }
                        // An error status shows the model's own message in the notice area instead
                        // of rendering anything.
                        if (objModel.status == "error")
                        {
                            txtNoInternet.Text = objModel.msg;
                            stkNoInternet.IsVisible = true;
                            prgHomeSlider.IsVisible = false;
                        }
                        else if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected && (objModel.sectionsModel == null || objModel.sectionsModel.Count == 0))
                        {
                            // Connected but with no sections: a generic error message is shown.
                            // When offline, an empty model falls through to rendering nothing.
                            txtNoInternet.Text = CommonFunctions.ErrorMessage;
                            stkNoInternet.IsVisible = true;
                            prgHomeSlider.IsVisible = false;
                        }
                        else
                        {
                            #region "Ads"
                            #region "Head-Banner1"
                            // Only the first batch after opening or refreshing gets the 65-high
                            // top spacer and the head banner.
                            if (_i == 0)
                            {
                                stkContents.Children.Add(new StackLayout { HeightRequest = 65 });

                                #region "Admob"
                                try
                                {
                                    StackLayout stkAd = new StackLayout
                                    {
                                        VerticalOptions = LayoutOptions.Start
                                    };

                                    AdBanner adBanner = new AdBanner();

                                    // The size is picked by substring; any other value leaves the
                                    // banner at its default size.
                                    if (CommonFunctions.HeadBanner_adSize.Contains("320x50"))
                                    {
                                        adBanner.Size = AdBanner.Sizes.Standardbanner;
                                    }
                                    else if (CommonFunctions.HeadBanner_adSize.Contains("300x250"))
                                    {
                                        adBanner.Size = AdBanner.Sizes.MediumRectangle;
                                    }

                                    // Android centres the banner with no padding; other platforms
                                    // align it to the start with negative padding, and each uses
                                    // its own unit id.
                                    if (Device.OS == TargetPlatform.Android)
                                    {
                                        stkAd.HorizontalOptions = LayoutOptions.CenterAndExpand;
                                        stkAd.Padding = new Thickness(0);
                                        adBanner.unitId = CommonFunctions.Android_HeadBanner_ListingUnitId;
                                    }
                                    else
                                    {
                                        stkAd.HorizontalOptions = LayoutOptions.StartAndExpand;
                                        stkAd.Padding = new Thickness(-10, -10, 0, 0);
                                        adBanner.unitId = CommonFunctions.IOS_HeadBanner_ListingUnitId;
                                    }

                                    stkAd.Children.Add(adBanner);
                                    adBanner.ParentControl = stkAd;
                                    // The ad container is added hidden; the banner receives a
                                    // reference to it as its parent control.
                                    stkAd.IsVisible = false;

                                    stkContents.Children.Add(stkAd);
                                }
                                catch
                                {
                                }
                                #endregion "Admob"

							}
							#endregion "Head-Banner1"

							#endregion
							// A failure while building one section is caught, so the remaining
							// sections still render.
							foreach (SectionsModel objSection in objModel.sectionsModel)
							{
								// A missing flag defaults to "yes"; it is lower-cased and used
								// only by the generic horizontal card.
								string isVisibleOnFront = string.IsNullOrEmpty(objSection.is_visible_on_front) ? "yes" : objSection.is_visible_on_front.ToLower();
								try
								{
									// Sections with data are rendered by card type; sections
									// without data render only when their key contains "adsNode".
									if (objSection.data != null && objSection.data.Count > 0)
									{
										// The card type must equal "eod" after trimming and
										// lower-casing; an eodtype other than eod1 to eod5 adds
										// nothing.
										if (objSection.card_type.Trim().ToLower() == "eod")
										{
											// The right padding is 5 on iOS and 10 on Android and
											// on the third platform value.
											Thickness eodPadding = Device.OnPlatform(new Thickness(0, 0, 5, 0), new Thickness(0, 0, 10, 0), new Thickness(0, 0, 10, 0));
											// eod1 and eod3 share the same EODType3 card.
											if (objSection.eodtype == "eod1" || objSection.eodtype == "eod3")
											{
												stkContent.Children.Add(new StackLayout
												{
													HorizontalOptions = LayoutOptions.FillAndExpand,
													VerticalOptions = LayoutOptions.FillAndExpand,
													Padding = eodPadding,
													Children = { objCardsLibrary.EODType3(objSection.data, null, EodShareIcon_Click, EodListItem_Click, "videopage") }
												});
											}
											else if (objSection.eodtype == "eod2")
											{
												stkContent.Children.Add(new StackLayout
												{
													HorizontalOptions = LayoutOptions.FillAndExpand,
													VerticalOptions = LayoutOptions.FillAndExpand,
													Padding = eodPadding,
													Children = { objCardsLibrary.EODType2(objSection.data, null, EodShareIcon_Click, EodListItem_Click, "videopage") }
												});
												
											}
											else if (objSection.eodtype == "eod4")
											{
												// Only eod4 receives the analytics prefix, built as
												// the current source plus "_".
												stkContent.Children.Add(new StackLayout
												{
													HorizontalOptions = LayoutOptions.FillAndExpand,
													VerticalOptions = LayoutOptions.FillAndExpand,
													Padding = eodPadding,
													Children = { objCardsLibrary.EODType1and4(objSection.data, "videopage",_GASource+"_") }
												});
											}
											else if (objSection.eodtype == "eod5")
											{
												stkContent.Children.Add(new StackLayout
												{
													HorizontalOptions = LayoutOptions.FillAndExpand,
													VerticalOptions = LayoutOptions.FillAndExpand,
													Padding = eodPadding,
													Children = { objCardsLibrary.EODType5(objSection.data, EodListItem_Click, "videopage") }
												});
											}
									   
										}
										else if (objSection.card_type.Trim().ToLower().Contains("vertical") || objSection.card_type.Trim().ToLower().Contains("5_stories"))
										{
											// This check runs before the "2_stories" check, so a
											// card type containing "vertical" or "5_stories"
											// always gets the vertical video card.
											stkContent.Children.Add(new StackLayout 
                                    {
										HorizontalOptions = LayoutOptions.FillAndExpand,
										VerticalOptions = LayoutOptions.FillAndExpand,
										Padding = new Thickness(0,0,10,0),
                                        Children = { objCardsLibrary.VerticalCard_Video(objSection.display_name.ToUpper(), Header_Click, VerticalShareIcon_Click, EodListItem_Click, objSection.data,objSection.display_name_url,objSection.url_type,objSection.id) }
                                    });
										}
										else if (objSection.card_type.Trim().ToLower().Contains("2_stories"))
										{
											stkContent.Children.Add(objCardsLibrary.ParentingBind_Videos(objSection.display_name.ToUpper(), Header_Click, EodListItem_Click, objSection.data, objSection.display_name_url, objSection.url_type, objSection.id));
										}
										else
										{
											// The recommended section is matched by key rather
											// than card type, case-insensitively, and is followed
											// by the shared gallery container.
											if (objSection.key.Trim().ToLower() == "recommeded_for_you_video".Trim().ToLower())
											{
												stkContent.Children.Add(objCardsLibrary.HorizontalCard_Video(objSection.display_name.ToUpper(), null, EodListItem_Click, null, objSection.data, objSection.display_name_url, objSection.url_type, objSection.id));
												try
												{
													// Nesting the gallery here puts the popular photos
													// right after the recommendations; the scroll
													// handler checks Parent so it does not add the
													// container a second time.
													stkContent.Children.Add(stkPhotoGallery);
												}
												catch { }
											}
                                    		else
                                    		{
                                        		// Every other card type with data falls back to the
                                        		// generic horizontal card.
                                        		stkContent.Children.Add(objCardsLibrary.HorizontalCard(objSection.display_name.ToUpper(), Header_Click, EodListItem_Click, More_Click, objSection.data, objSection.display_name_url, objSection.url_type, objSection.id, isVisibleOnFront));
                                    		}
                                			
										}
									}
									else if (objSection.key.Trim().Contains("adsNode"))
									{
										// A data-less ads node becomes an ad view built from the
										// section's size and per-platform unit ids.
										stkContent.Children.Add(CommonFunctions.AdType(objSection.adTypeSize, objSection.android_UnitId, objSection.iOS_UnitId));
									}
								}
								catch
								{
								}
							}
							// The batch goes below anything added earlier, including the banner;
							// scrPage.Content is set to the same root layout each time.
							stkContents.Children.Add(stkContent);
                            scrPage.Content = stkContents;
                        }

						prgHomeSlider.IsVisible = false;
						stkMainView.IsVisible = true;
                    }
                }
                catch
                {		
                    // A failure shows the main view anyway, so the page does not stay stuck on the
                    // progress view.
                    prgHomeSlider.IsVisible = false;
                    stkMainView.IsVisible = true;
                }
                // The refresh ends on every path, a null model or a rendering failure included.
                prg.IsVisible = false;
                // Clears the busy state, which raises IsBusy's change notification when it was
                // set.
                IsBusy = false;
                isPullToRefresh = false;
                _IsVisible = true;
				// After the fifth scroll stage (_i is 5) no more batches are requested, so a
				// 40-high spacer ends the list; before that the spinner goes back at the bottom
				// while online.
				if (_i > 4)
				{
					stkContents.Children.Add(new StackLayout { HeightRequest = 40 });
				}
				else
				{
					if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected && !stkContents.Children.Contains(stkLoader))
					{
						stkContents.Children.Add(stkLoader);
					}
				}
            });
            try
            {
                if (CommonFunctions.interstitialCount == CommonFunctions.interstitialAPICount)
                {
                    DependencyService.Get<IAdInterstitial>();
                }
            }
            catch { }
        }

		/// <summary>
		/// Fills the shared gallery container with a "POPULAR PHOTOS" card when the response has
		/// data; an empty or missing response leaves the container as it was.
		/// </summary>
		void objHomePageViewModel_GetVideoPhotoGalleryHandle(object sender, EventArgs e)
		{
			Device.BeginInvokeOnMainThread(() =>
			{
				StackLayout stkContent = new StackLayout { Padding = new Thickness(10, 0, 0, 0), VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
				try
				{
					MostReadStoriesModel objMostReadStoriesPage = e as MostReadStoriesModel;
					if (objMostReadStoriesPage != null)
					{
						if ((objMostReadStoriesPage != null) && (objMostReadStoriesPage.data != null) && (objMostReadStoriesPage.data.Count > 0))
						{
							if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
							{
								stkNoInternet.IsVisible = false;
							}
							// Clearing first makes a repeat response replace the gallery instead
							// of stacking a second card.
							if (stkPhotoGallery.Children.Count > 0)
							{
								stkPhotoGallery.Children.Clear();
							}
							stkPhotoGallery.Children.Add(objCardsLibrary.PhotoGallery_Horizontal("POPULAR PHOTOS", null, null, EodListItem_Click, null,  null,  objMostReadStoriesPage.data,""));
						}
					}
				}
				catch
				{
				}
			});
		}
		#endregion "Standard News API Events"

        #region "Card Events"
		/// <summary>
		/// Opens the category page for a section header. The tapped StackLayout must hold a Label
		/// with the category id as its first child and a Label with the header text as its second.
		/// </summary>
		public void Header_Click(object sender, EventArgs e)
		{
			try
			{
				StackLayout stkPost = sender as StackLayout;
				string sub_category_id = string.Empty;
				string sectionName = string.Empty;
				string SearchedValueFor = string.Empty;
				try
				{
					sub_category_id =((Label)stkPost.Children[0]).Text;
					Label lblHeader = ((Label)stkPost.Children[1]);
					sectionName = lblHeader.Text;
					try
					{
						// If the arguments are not TappedEventArgs or the parameter is null, the
						// search value stays empty.
						SearchedValueFor = ((TappedEventArgs)e).Parameter.ToString();
					}
					catch { }
					try
					{
						// Overwrites the page-wide source, so later card taps log page names and
						// pass prefixes under "videos_<id>".
						_GASource = "videos_" + sub_category_id.ToLower() ;
						DependencyService.Get<IGTManager>().Track_App_Page(_GASource);

						// Keeps the text after the last slash: "News/Sports" gives "Sports". A
						// trailing slash gives an empty result, so the last character is dropped
						// and the split repeats: "News/Sports/" gives "Sports".
						if (sectionName.Contains("/"))
						{
							sectionName = sectionName.Substring(sectionName.LastIndexOf("/") + 1);
							if (string.IsNullOrWhiteSpace(sectionName))
							{
								sectionName = lblHeader.Text.Substring(0, lblHeader.Text.Length - 1);
								if (sectionName.Contains("/"))
								{
									sectionName = sectionName.Substring(sectionName.LastIndexOf("/") + 1);
								}
							}
						}
					}
					catch
					{
					}

					// Navigation happens even if the renaming above failed, using whatever section
					// name was reached.
					Navigation.PushAsync(new PhotoVideobycatlocPage(sectionName, sub_category_id, SearchedValueFor, "videos",_GASource+"_"));
				}
				catch { }
				try
				{
					// If the layout casts failed, the event is logged with an empty id.
					DependencyService.Get<IGTManager>().Track_App_Event("Story_list", "header_" + sub_category_id);
				}
				catch { }
			}
			catch { }
		}
        /// <summary>
        /// Same as Header_Click, but the sender's first child is a Grid whose second and third
        /// children are the id and header Labels, and the event is logged with a "list_" prefix.
        /// </summary>
        void More_Click(object sender, EventArgs e)
        {
            StackLayout stkPost = sender as StackLayout;
			string sub_category_id = string.Empty;
			string sectionName = string.Empty;
            string SearchedValueFor = string.Empty;
            
            try
            {
                Grid grdPost = ((Grid)stkPost.Children[0]);
                sub_category_id = ((Label)grdPost.Children[1]).Text;
                Label lblHeader = ((Label)grdPost.Children[2]);
                sectionName = lblHeader.Text;
                try
                {
                    SearchedValueFor = ((TappedEventArgs)e).Parameter.ToString();
                }
                catch { }

                try
                {
					_GASource = "videos_" + sub_category_id.ToLower() ;
                    DependencyService.Get<IGTManager>().Track_App_Page(_GASource);

					if (sectionName.Contains("/"))
					{
						sectionName = sectionName.Substring(sectionName.LastIndexOf("/") + 1);
						if (string.IsNullOrWhiteSpace(sectionName))
						{
							sectionName = lblHeader.Text.Substring(0, lblHeader.Text.Length - 1);
							if (sectionName.Contains("/"))
							{
								sectionName = sectionName.Substring(sectionName.LastIndexOf("/") + 1);
							}
						}
					}
                }
                catch
                {
                }

                Navigation.PushAsync(new PhotoVideobycatlocPage(sectionName, sub_category_id, SearchedValueFor, "videos",_GASource+"_"));
            }
            catch { }

            try
            {
                DependencyService.Get<IGTManager>().Track_App_Event("Story_list", "list_" + sub_category_id);
            }
            catch { }
		}
		/// <summary>
		/// Opens the detail page for a tapped card item, taking the content type id and slug from
		/// the sender's binding context.
		/// </summary>
		public void EodListItem_Click(object sender, EventArgs e)
		{
			try
			{
				string content_type_id = "";
				string slug = "";

				// The sender is read dynamically; a HomeModel is tried first, then a
				// NewsDetailsModel. If neither matches, both values stay empty and the final else
				// opens a story page with an empty slug.
				HomeModel objEod = ((dynamic)sender).BindingContext as HomeModel;
				if (objEod != null)
				{
					content_type_id = objEod.content_type_id;
					slug = objEod.Slug;
				}
				else
				{
					NewsDetailsModel objStory = ((dynamic)sender).BindingContext as NewsDetailsModel;
					if (objStory != null)
					{
						content_type_id = objStory.content_type_id;
						slug = objStory.slug;
					}
				}
				try
				{
					DependencyService.Get<IGTManager>().Track_App_Event("Story_list", "Story Detail");
				}
				catch { }

				// Ids 41, 42, 43 and 44 open story, photo, photo-slider and video pages; any other
				// id opens the story page. The tracked name is built as, for example,
				// "art_menu_videos_abc_Video" for slug "abc" with source "menu_videos".
				if (content_type_id == "41")
				{
					try
					{
						DependencyService.Get<IGTManager>().Track_App_Page("art_"+_GASource+"_" + slug + "_Story");
					}
					catch { }
					Navigation.PushAsync(new StoryDetails(slug,"art_"+_GASource+"_"));
				}
				else if (content_type_id == "42")
				{
					try
					{
						DependencyService.Get<IGTManager>().Track_App_Page("art_"+_GASource+"_" + slug + "_Photo");
					}
					catch { }
					Navigation.PushAsync(new PhotoDetails(slug,"art_"+_GASource+"_"));
				}
				else if (content_type_id == "43")
				{
					try
					{
						DependencyService.Get<IGTManager>().Track_App_Page("art_" + _GASource + "_" + slug + "_PhotoSlider");
					}
					catch { }
					Navigation.PushAsync(new PhotoSlider(slug, "art_" + _GASource + "_"));
				}
				else if (content_type_id == "44")
				{
					try
					{
						DependencyService.Get<IGTManager>().Track_App_Page("art_"+_GASource+"_" + slug + "_Video");
					}
					catch { }
					Navigation.PushAsync(new VideoDetails("", "Video", slug, "art_"+_GASource+"_"));
				}
				else
				{
					try
					{
						DependencyService.Get<IGTManager>().Track_App_Page("art_"+_GASource+"_" + slug + "_Story");
					}
					catch { }
					Navigation.PushAsync(new StoryDetails(slug,"art_"+_GASource+"_"));
				}
			}
			catch { }
		}

        /// <summary>
        /// Shares fixed arguments, whatever item was tapped.
        /// </summary>
        public void EodShareIcon_Click(object sender, EventArgs e)
        {
            try
            {
                DependencyService.Get<ISessionService>().ShareThisApp("http://www.newsportal.example/", "", "","bridelin","bridelin");
            }
            catch
            {
            }
        }
        #endregion "Card Events"

        #region "Footer and Header Menu Bar Events"

        /// <summary>
        /// Logs the tap and opens the side menu by setting IsPresented on the main
        /// MasterDetailPage.
        /// </summary>
        void LeftMenu_Click(object sender, EventArgs e)
        {
			try
			{
				DependencyService.Get<IGTManager>().Track_App_Event("App_Header_List", "Left Navigation");
			}
			catch { }
            try
            {
                ((MasterDetailPage)Application.Current.MainPage).IsPresented = true;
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
            catch { }

            try
            {
                Navigation.PushAsync(new SearchPage());
            }
            catch (Exception ex)
            {
            }
        }

		/// <summary>
		/// Each footer handler checks and sets isFooterClick, so repeated taps push at most one
		/// page until OnAppearing clears the flag.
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
					// Opens the category page with fixed arguments and the "footer_" prefix.
					Navigation.PushAsync(new CategoryPage("राज्य", false, "119", "state-news","footer_"));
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

		/// <summary>
		/// Shares the tapped item's short URL, social URLs and title, read from a HomeModel or else
		/// a NewsDetailsModel; if neither matches, the values stay empty.
		/// </summary>
		public void VerticalShareIcon_Click(object sender, EventArgs e)
		{
			try
			{
				string shorten_url = "";
				string twitter_url = "";
				string facebook_url = "";
				string photoVideoTitle = "";

				HomeModel objHomeModel = ((dynamic)sender).BindingContext as HomeModel;
				if (objHomeModel != null)
				{
					shorten_url = objHomeModel.shorten_url;
					twitter_url = objHomeModel.share_twitter_url;
					facebook_url = objHomeModel.share_facebook_url;
					photoVideoTitle = objHomeModel.Title;
				}
				else
				{
					NewsDetailsModel objNews = ((dynamic)sender).BindingContext as NewsDetailsModel;
					if (objNews != null)
					{
						shorten_url = objNews.shorten_url;
						twitter_url = objNews.share_twitter_url;
						facebook_url = objNews.share_facebook_url;
						photoVideoTitle = objNews.title;
					}

				}
				DependencyService.Get<ISessionService>().ShareThisApp(shorten_url, twitter_url, facebook_url, photoVideoTitle, "Bridelin");
			}
			catch 
			{
			}
		}
        

        #endregion

        #region "Scroll Event"
        /// <summary>
        /// Slides the header and footer in or out with the scroll direction and, near the bottom,
        /// requests the next batch. The branches are tested in order, so the near-bottom load runs
        /// only on events that do not pass PrvScrollPosition.
        /// </summary>
        async void scrPage_Scrolled(object sender, ScrolledEventArgs e)
        {
            try
            {
                CurrentScrollPosition = e.ScrollY;
                // The load triggers when fewer than this many units remain below the current
                // offset: with content 5000 high, ScrollY 3900 triggers (3900 + 1200 > 5000) on
                // phones. Tablets use 950.
                int extraHeight = 1200;
                if (Device.Idiom == TargetIdiom.Tablet)
                {
                    extraHeight = 950;
                }
                // At or above the top, both bars return to their resting position.
                if (e.ScrollY < 0 || e.ScrollY == 0)
                {
                    await stkHeaderMain.TranslateTo(0, 0, 70);
                    await stkfooterBar.TranslateTo(0, 0, 70);
                }
                else if (CurrentScrollPosition > PrvScrollPosition)
                {
                    // Moving down past the stored position plus margin hides the header upward and
                    // the footer downward by 50.
                    await stkHeaderMain.TranslateTo(0, -50, 70);
                    await stkfooterBar.TranslateTo(0, 50, 70);
                    
                }

              
                else if (((ScrollView)sender).ContentSize.Height < e.ScrollY + extraHeight)
                {
                    // Near the bottom the bars also stay hidden.
                    await stkHeaderMain.TranslateTo(0, -50, 70);
                    await stkfooterBar.TranslateTo(0, 50, 70);
                    // No load while a refresh is running, while offline, or while an earlier
                    // stage's response is pending.
                    if (!isPullToRefresh && Plugin.Connectivity.CrossConnectivity.Current.IsConnected && _IsVisible)
                    {
                        // Stage 0 also requests the popular photos, from the cache when a refresh
                        // interval is set, and makes sure the gallery container is in the page.
                        if (_i == 0)
                        {
                            _i++;
                            _IsVisible = false;
                            string result = string.Empty;
                            if (ServerAPIConfig.RefreshDBTime > 0)
                            {
                                result = DependencyService.Get<ISessionService>().GetOfflineJsonData(popularFolder, "photos");
                            }
                            objHomePageViewModel.GetMostReadStoriesData("photos", "", popularFolder, "photos", result, true);

                            Device.BeginInvokeOnMainThread(() =>
                            {
                                // The shared gallery container goes into the page now, unless the
                                // recommended section already holds it, and is filled later by the
                                // gallery handler.
                                if (stkPhotoGallery.Parent == null)
                                {
                                    stkContents.Children.Add(stkPhotoGallery);
                                }
                            });

                            // Each stage sends its own section keys and advances _i, so stages 0
                            // to 4 request five different sets and then loading stops.
                            key = "large_vertical_engage_video_2,full_horizontal_video_2,small_horizontal_video";
                            // Loading stays blocked until the feed handler runs and sets
                            // _IsVisible back to true.
                            objHomePageViewModel.GetHomeNews(key, "", "","", "video", pageName, videoFeedType, false, pageid);
                        }
                        else if (_i == 1)
                        {
                            _i++;
                            _IsVisible = false;
                            key = "small_vertical_video_1,small_vertical_video_2";
                            objHomePageViewModel.GetHomeNews(key, "", "", "", "video", pageName, videoFeedType, false, pageid);
                        }
                        else if (_i == 2)
                        {
                            _i++;
                            _IsVisible = false;
                            key = "small_vertical_video_3,small_vertical_engage_video_1";
                            objHomePageViewModel.GetHomeNews(key, "", "", "", "video", pageName, videoFeedType, false, pageid);
                        }
                        else if (_i == 3)
                        {
                            _i++;
                            _IsVisible = false;
                            key = "small_vertical_engage_video_2,small_vertical_engage_video_3";
                            objHomePageViewModel.GetHomeNews(key, "", "", "", "video", pageName, videoFeedType, false, pageid);
                        }
                        else if (_i == 4)
                        {
                            _i++;
                            _IsVisible = false;
                            key = "5_stories_video,single_story_scroll_video,2_stories_video";
                            objHomePageViewModel.GetHomeNews(key, "", "", "", "video", pageName, videoFeedType, false, pageid);
                        }
                    }

                }

                else if (PrvScrollPosition > CurrentScrollPosition)
                {
                    await stkHeaderMain.TranslateTo(0, 0, 70);
                    await stkfooterBar.TranslateTo(0, 0, 70);
                }
                // Storing the position plus 100 means the next event counts as downward only if it
                // goes more than 100 further: after ScrollY 500, an event at 650 hides the bars,
                // while 560 shows them.
                PrvScrollPosition = CurrentScrollPosition + 100;
            }
            catch { }
        }
        #endregion "Scroll Event"

        #region "Pull to refresh"
		/// <summary>
		/// Raises a change notification only when the value actually changes.
		/// </summary>
		public bool IsBusy
		{
			get
			{
				return isBusy;
			}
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
		/// <summary>
		/// Created on first access and reused afterwards.
		/// </summary>
		public ICommand RefreshCommand
		{
			get
			{
				return refreshCommand ?? (refreshCommand = new Command(async () =>
				{
					await ExecuteRefreshCommand();
				}));
			}
		}
        /// <summary>
        /// While online and idle, starts a refresh: it resets the stage counter and the section
        /// keys, clears the content and the gallery, and calls GetData, which skips the cache
        /// because isPullToRefresh is set.
        /// </summary>
        async Task ExecuteRefreshCommand()
        {
            try
            {
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    if (!IsBusy)
                    {
                        if (isPullToRefresh == false)
                        {
                            IsBusy = true;
                            // On Android IsBusy drops straight back to false; the refresh progress
                            // is then shown through prg until the feed handler hides it.
                            if (Device.OS == TargetPlatform.Android)
                            {
                                IsBusy = false;
                            }
                            // Resetting _i to 0 makes the next batch get the head banner and lets
                            // scroll loading start again from stage 0.
                            _i = 0;
                            prg.IsVisible = true;
                            isPullToRefresh = true;
                            stkContents.Children.Clear();
                            stkPhotoGallery.Children.Clear();
                            stkContents.Children.Clear();
                            stkPhotoGallery.Children.Clear();
                            stkNoInternet.IsVisible = false;
                            key = "eod_video,recommeded_for_you_video,large_vertical_engage_video_1";
                            GetData();
                        }
                        else
                        {
                            // A refresh is already running: on Android, setting IsBusy to true and
                            // then false raises two notifications and leaves bindings reading
                            // false.
                            if (Device.OS == TargetPlatform.Android)
                            {
                                IsBusy = true;
                                IsBusy = false;
                            }
                        }
                    }
                }
                else
                {
                    // Offline, the refresh progress is hidden and, on Android, the busy state is
                    // pulsed back to false in the same way.
                    prg.IsVisible = false;
                    if (Device.OS == TargetPlatform.Android)
                    {
                        IsBusy = true;
                        IsBusy = false;
                    }
                }
            }
            catch { }
		}
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Does nothing when there are no subscribers; otherwise it raises PropertyChanged with
		/// this page as the sender.
		/// </summary>
		public void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged == null)
			{
				return;
			}
			PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
        #endregion "Pull to refresh"

    }
}
