/*
 * Shows news for one location, whose title, id, slug and coordinates arrive through the
 * constructor. The constructor stores these, re-cases the title for the header, hides the
 * navigation bar and clears the shared ad unit ids. OnAppearing attaches the connectivity and
 * view-model response handlers each time the page appears, but builds the header, footer and
 * loader and calls GetData only on the first appearance. OnDisappearing detaches connectivity and
 * sets _OnAppearing to false, so a return to the page keeps the content already loaded. When the
 * location response arrives, the news-near-by card in stkNearBy is rebuilt, or its header controls
 * are hidden if the response has no data.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using CalriNor.Controls;
using CalriNor.Common;
using CalriNor.Model;
using System.ComponentModel;
using System.Net.Http;
using Newtonsoft.Json;
using FFImageLoading.Forms;
using CalriNor.ViewModel;
using System.Text.RegularExpressions;
using System.Windows.Input;
using Plugin.Connectivity;
using System.Resources;

namespace CalriNor.Pages
{
	public partial class LocationPage : ContentPage, INotifyPropertyChanged
	{
		/// <summary>
		/// currentId, currentSlug, currentLat, currentLong and currentCityName are copied from the
		/// constructor arguments, and _sStateId from the stateId argument.
		/// </summary>
		private string currentId = "", currentSlug = "", currentLat = "", currentLong = "", _sStateId = "", currentCityName = "";

		private string _cid = null;
		private string _sId = string.Empty, _sTitle = string.Empty;
		string callingPageName = "";
		private ICommand refreshCommand;

		bool _OnAppearing = true;
		double PrvScrollPosition = 0;
		double CurrentScrollPosition = 0;

		private SearchViewModel searchVM = new SearchViewModel();
		private Label stkCatpopupLbl;
		private Label stkVideoCatpopupLbl;
		private bool isloading = true;
		private bool stateToCityCase;
		private bool isStateType;
		private bool isCountryType;
		private bool isCitytype;
		private string changeSelectCityStateText = string.Empty;
		/// <summary>
		/// Starts one day before the moment the page object is created, in local time.
		/// </summary>
		private DateTime lastSavedDateTime = DateTime.Now.ToLocalTime().AddDays(-1);
		private string _photoVideoKey = "photo_gallery_location";
		private string pageName = "LocationPage";
		private string breakingNewstype = "BreakingNewsLocationPage";
		private string homeFeedtype = "HomeFeeds";
		private string stateCityListtype = "StateCityList";
		private string weathertype = "WeatherTemp";
		private string phototype = "Photo";
		private string videotype = "Video";
		private string citytype = "city";
		private string menuType = "menu";
		private string _key = "eod_location,full_horizontal_with_action_location,small_vertical_location_1";
		private CardsLibrary objCardsLibrary = new CardsLibrary();
		private StackLayout stkPhotoGallery = new StackLayout
		{
			VerticalOptions = LayoutOptions.FillAndExpand,
			HorizontalOptions = LayoutOptions.FillAndExpand
		};
		private StackLayout stkVideoGallery = new StackLayout
		{
			VerticalOptions = LayoutOptions.FillAndExpand,
			HorizontalOptions = LayoutOptions.FillAndExpand
		};
		private StackLayout stkBreakingNews = new StackLayout
		{
			VerticalOptions = LayoutOptions.FillAndExpand,
			HorizontalOptions = LayoutOptions.FillAndExpand
		};
		private StackLayout stkContents = new StackLayout
		{
			Padding = new Thickness(10, 0, 0, 0),
			VerticalOptions = LayoutOptions.FillAndExpand,
			HorizontalOptions = LayoutOptions.FillAndExpand
		};
		private StackLayout stkNearBy = new StackLayout
		{
			VerticalOptions = LayoutOptions.FillAndExpand,
			HorizontalOptions = LayoutOptions.FillAndExpand
		};
		/// <summary>
		/// Gets its spinner in the first OnAppearing, and is removed from stkContents as soon as a
		/// location response arrives, whatever that response contains.
		/// </summary>
		private StackLayout stkLoader = new StackLayout
		{
			HeightRequest = 60,
			Padding = new Thickness(0, 20, 0, 20),
			VerticalOptions = LayoutOptions.Fill,
			HorizontalOptions = LayoutOptions.Center
		};
		private StackLayout stkLatestPaging = new StackLayout
		{
			Padding = new Thickness(0, 0, 10, 0),
			VerticalOptions = LayoutOptions.FillAndExpand,
			HorizontalOptions = LayoutOptions.FillAndExpand
		};
		private HomePageViewModel objHomePageViewModel = new HomePageViewModel();
		private List<Data> objPhotoGalleryModel;
		private List<Data> objVideoGalleryModel;
		private bool _isBack = true;
		private string menuTitle = string.Empty;
		private bool isPagingEnable;
		private bool isPullToRefresh;
		private string _GASource;
		private bool _IsVisible = true;
		private bool IsScrolled;
		private int _i;
		private bool firstvisit = true;
		private string folderName = "LocationFolder";
		private string menuName = "App";
		private string pageid = "&page_id=11";
		private MenuViewModel objMenuViewModel = new MenuViewModel();
		private bool isFooterClick;
		private CategoryPageViewModel objCategoryPageViewModel = new CategoryPageViewModel();
		private string _is_visible_on_front = "";
		private int _start = 1;
		private int _limit = 5;
		private int _isData = 1;
		private int haveData;
		private int _firstcall;
		private string _slug = "";
		private LocationViewModel objLocationViewModel = new LocationViewModel();
		private LocationModel objLocationModel;
		private bool isBusy;

		public LocationPage(string title, bool isBack, string id, string stateId, string statename, string lat, string lng, string is_visible_on_front, string pageName, string slug, string GASource)
		{
			InitializeComponent();

			_isBack = isBack;
			_sId = id;
			_sStateId = stateId;
			_sTitle = title;
			_is_visible_on_front = is_visible_on_front;
			_cid = id;
			this._slug = slug;

			callingPageName = pageName;
			currentId = id;
			currentSlug = slug;
			currentLat = lat;
			currentLong = lng;
			currentCityName = title;
			menuTitle = title;

			// Matches every word character that follows another word character. Once the title is
			// upper-cased, only those matches are lowered, so each word keeps a capital first
			// letter: "north region" becomes "NORTH REGION" and then "North Region", and "o'neil"
			// becomes "O'Neil" because the apostrophe is not a word character.
			Regex re = new Regex(@"(?<=\w)\w");
			_sTitle = re.Replace(_sTitle.ToUpper(), m => m.Value.ToLowerInvariant());


			// The page draws its own header in OnAppearing, so the platform bar and back button
			// are turned off.
			NavigationPage.SetHasNavigationBar(this, false);
			NavigationPage.SetBackButtonTitle(this, "");
			NavigationPage.SetHasBackButton(this, false);

			txtNoInternet.Text = ServerAPIConfig.Message_no_internet;
			// Bindings on the pull-to-refresh control resolve against this page's members.
			pullToRefresh.BindingContext = this;
			#region _GASource
			try
			{
				// Concatenating strings with null yields no null, so the result is the source plus
				// the title, lower-cased: "Left_" + "North" gives "left_north".
				_GASource = GASource + title;
				_GASource = _GASource.ToLower();
			}
			catch { }

			#endregion
			// Shows the title exactly as passed, not the re-cased _sTitle used in the header.
			lblStateCountry.Text = title;

			// These are static members of CommonFunctions, so clearing them affects every reader
			// until something sets them again.
			CommonFunctions.Android_HeadBanner_ListingUnitId = string.Empty;
			CommonFunctions.IOS_HeadBanner_ListingUnitId = string.Empty;
			CommonFunctions.Android_InterstitialUnitId = string.Empty;
			CommonFunctions.IOS_InterstitialUnitId = string.Empty;
		}
		protected override void OnAppearing()
		{

            base.OnAppearing();

			isFooterClick = false;
			#region _GASource

			try
			{
				// A page view is tracked only when there is a non-blank source, and any failure
				// from the dependency service is swallowed.
				if (!string.IsNullOrWhiteSpace(_GASource))
					DependencyService.Get<IGTManager>().Track_App_Page(_GASource);

			}
			catch { }

			#endregion

			((MasterDetailPage)Application.Current.MainPage).IsGestureEnabled = true;
			// Connectivity is subscribed on every appearance and removed in OnDisappearing. The
			// view-model handlers stay while the page is hidden, so responses still arrive; each
			// is removed before it is added, so it runs once per response.
			CrossConnectivity.Current.ConnectivityChanged += Current_ConnectivityChanged;
			objHomePageViewModel.GetBreakingNewsHandle -= objHomePageViewModel_GetBreakingNewsHandle;
			objHomePageViewModel.GetBreakingNewsHandle += objHomePageViewModel_GetBreakingNewsHandle;
			objHomePageViewModel.GetNetworkFeedHandle -= objHomePageViewModel_GetNetworkFeedHandle;
			objHomePageViewModel.GetNetworkFeedHandle += objHomePageViewModel_GetNetworkFeedHandle;
			// searchVM's GetNetworkFeedHandle event is routed to the state/city list handler, not
			// to a network-feed handler.
			searchVM.GetNetworkFeedHandle -= searchVM_GetStateCityListHandle;
			searchVM.GetNetworkFeedHandle += searchVM_GetStateCityListHandle;
			objLocationViewModel.GetLocationHandle -= objLocationViewModel_GetLocationHandle;
			objLocationViewModel.GetLocationHandle += objLocationViewModel_GetLocationHandle;
			objLocationViewModel.GetLocationCategoryHandle -= objLocationViewModel_GetLocationCategoryHandle;
			objLocationViewModel.GetLocationCategoryHandle += objLocationViewModel_GetLocationCategoryHandle;
			// The combined video/photo gallery event is handled by the photo gallery handler.
			objHomePageViewModel.GetVideoPhotoGalleryHandle -= objHomePageViewModel_GetPhotoGalleryHandle;
			objHomePageViewModel.GetVideoPhotoGalleryHandle += objHomePageViewModel_GetPhotoGalleryHandle;
			objCategoryPageViewModel.GetphotovideobycatlocHandle -= objCategoryPageViewModel_GetphotovideobycatlocHandle;
			objCategoryPageViewModel.GetphotovideobycatlocHandle += objCategoryPageViewModel_GetphotovideobycatlocHandle;
			objMenuViewModel.GetNetworkFeedHandle -= objMenuViewModel_GetNetworkFeedHandle;
			objMenuViewModel.GetNetworkFeedHandle += objMenuViewModel_GetNetworkFeedHandle;
			searchVM.GetWeatherHandle -= searchVM_GetWeatherHandle;
			searchVM.GetWeatherHandle += searchVM_GetWeatherHandle;

			// _OnAppearing is true only until the first OnDisappearing. The header, footer and
			// spinner are therefore added once; running this branch again would add a second
			// header and footer and reload the data.
			if (_OnAppearing)
			{
				try
				{
					stkLoader.Children.Add(new Xamarin.Forms.ActivityIndicator { Color = Xamarin.Forms.Color.FromHex("#132437"), IsRunning = true });

					// The only difference between the two calls is the third argument, which is
					// false just when the page was opened with callingPageName "LeftMenu".
					if (callingPageName == "LeftMenu")
					{
						stkHeader.Children.Add(objCardsLibrary.Header(_sTitle, pageName, false, new EventHandler(LeftMenu_Click), null, new EventHandler(Search_Click), null, false));
					}
					else
					{
						stkHeader.Children.Add(objCardsLibrary.Header(_sTitle, pageName, true, new EventHandler(LeftMenu_Click), null, new EventHandler(Search_Click), null, false));
					}

					stkBottomBar.Children.Add(objCardsLibrary.FooterMenu1(new EventHandler(StkHome_Click), new EventHandler(StkTrending_Click), new EventHandler(AddPost_Click), new EventHandler(UserProfile_Click), new EventHandler(Notification_Click)));

					stkHeaderMain.IsVisible = true;
					// Runs only on the first appearance; the response handlers above must already
					// be attached when it runs.
					GetData();
				}
				catch { }
			}
			else
			{
				// On a later appearance the existing views are shown again and the slider progress
				// indicator is hidden; nothing is fetched.
				stkHeaderMain.IsVisible = true;
				stkMainView.IsVisible = true;
				prgHomeSlider.IsVisible = false;
			}
		}
		protected override void OnDisappearing()
		{
			try
			{
				base.OnDisappearing();
				CrossConnectivity.Current.ConnectivityChanged -= Current_ConnectivityChanged;
				CrossConnectivity.Current.ConnectivityChanged -= Current_ConnectivityChanged;
				// From now on OnAppearing takes its else branch.
				_OnAppearing = false;
			}
			catch { }
		}
		/// <summary>
		/// The view model passes the response as the EventArgs argument, so it is cast to
		/// LocationModel; a null or other type falls through to the empty-data branch.
		/// </summary>
		private void objLocationViewModel_GetLocationHandle(object sender, EventArgs e)
		{
			// Removing a child that is not in stkContents does nothing, so this is harmless on
			// repeated responses.
			stkContents.Children.Remove(stkLoader);

			StackLayout stkvsbl = null;

			objLocationModel = e as LocationModel;
			// Only a response with at least one data item rebuilds the card; null, missing or
			// empty data keeps the old card.
			if (objLocationModel != null && objLocationModel.data != null && objLocationModel.data.Count > 0)
			{
				if (stkNearBy.Children.Count > 0)
				{
					stkNearBy.Children.Clear();
				}
				var stkBasemain = new StackLayout
				{
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.FillAndExpand,
					Padding = new Thickness(0, 0, 10, 0)
				};

				// The label on the category selector is "Category" unless the category popup label
				// exists and holds non-blank text, so a chosen category survives a refresh.
				var cat = "Category";
				if (stkCatpopupLbl != null)
				{
					if (stkCatpopupLbl.Text.Trim() != string.Empty)
					{
						cat = stkCatpopupLbl.Text.Trim();
					}
				}
				stkBasemain.Children.Add(objCardsLibrary.VerticalCardNEWSNEARBY("NEWS NEAR BY", new EventHandler(Header_Click), new EventHandler(NewsNearByCategory_Click), null, new EventHandler(EodListItem_Click), objLocationModel.data, "", "", "", cat));

				if (stkNearBy.Children.Count > 0)
				{
					stkNearBy.Children.Clear();

				}
				// Relies on the card's layout: its first child is a StackLayout whose second child
				// is a Grid. In that Grid the first control is hidden and the second shown. A
				// layout with fewer children throws, and the catch leaves the card as built.
				var stkInnerBase = stkBasemain.Children[0] as StackLayout;
				if (stkInnerBase != null)
				{
					try
					{
						var abspHeader = stkInnerBase.Children[1] as Grid;
						if (abspHeader != null)
						{
							abspHeader.Children[0].IsVisible = false;
							abspHeader.Children[1].IsVisible = true;
						}
					}
					catch { }
				}

				// stkNearBy is cleared before this, so it never holds more than this one card.
				stkNearBy.Children.Add(stkBasemain);
			}
			else
			{
				// With no data, the previous card stays but both controls in its header grid are
				// hidden. If the expected StackLayout or Grid is missing, the exception is
				// swallowed and nothing changes.
				if (stkNearBy != null && stkNearBy.Children.Count > 0)
				{
					try
					{
						var stkBase = stkNearBy.Children[0] as StackLayout;
						if (stkBase != null)
						{
							stkvsbl = stkBase.Children[0] as StackLayout;
						}
						if (stkvsbl != null)
						{
							var abspHeader = stkvsbl.Children[1] as Grid;
							abspHeader.Children[0].IsVisible = false;
							abspHeader.Children[1].IsVisible = false;
						}
					}
					catch { }
				}
			}
		}

	}
}
