/*
 * Builds a location news page from view-model responses. GetData picks which state or city list to
 * request and sets stateToCityCase. searchVM_GetStateCityListHandle then reads the response level
 * into isCitytype, isCountryType and isStateType, builds the tappable list, and calls LoadCity or
 * LoadState. Both load methods reset _i and _key, clear stkContents, set the breadcrumb and the
 * select/change label, and call GetOfflineDetailFeeds for the home feed and sub menu. LoadCity
 * also asks for weather, nearby data and nearby categories. Cached JSON is read when
 * ServerAPIConfig.RefreshDBTime is positive or there is no connection, and it is handed to the
 * view-model calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms;

using Plugin.Connectivity;
using CalriNor.Common;
using CalriNor.Interface;
using CalriNor.Model;
using CalriNor.ViewModel;
using CalriNor.Controls;
using FFImageLoading.Forms;
using Refractored.XamForms.PullToRefresh;

namespace CalriNor.Pages
{
    public partial class LocationPage : ContentPage, INotifyPropertyChanged
    {
        #region Nearby Category
        /// <summary>
        /// Builds one tappable row per entry, followed by a divider, into a new container, then
        /// swaps it into stkNewsNearByCatData. With a null model, null data or an empty list
        /// nothing is cleared, so the rows already shown stay. n entries give stkMainNearBy 2n
        /// children: row, divider, row, divider.
        /// </summary>
        void objLocationViewModel_GetLocationCategoryHandle(object sender, EventArgs e)
        {
            LocationModel objLocationModel = e as LocationModel;
            if (objLocationModel != null && objLocationModel.data != null && objLocationModel.data.Count > 0)
            {
                StackLayout stkMainNearBy = new StackLayout
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(0, 0, 0, 0),
                };

                // Clearing happens only after the response is known to hold data, so an empty
                // response never blanks the panel.
                stkNewsNearByCatData.Children.Clear();

                foreach (var objNewsDetailsModel in objLocationModel.data)
                {
                    StackLayout stkDataRow = new StackLayout
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        BackgroundColor = Color.Transparent,
                        Padding = new Thickness(10, 0, 10, 0),
                        VerticalOptions = LayoutOptions.StartAndExpand
                    };

                    // The tap handler reads id and name back from this BindingContext, so each row
                    // must carry its own NewsDetailsModel.
                    stkDataRow.BindingContext = objNewsDetailsModel;
                    ExtendedLabel lblRowTitle = new ExtendedLabel
                    {
                        Text = objNewsDetailsModel.name,
                        BackgroundColor = Color.Transparent,
                        HorizontalOptions = LayoutOptions.StartAndExpand,
                        VerticalOptions = LayoutOptions.StartAndExpand,
                        FontFamily = "Montserrat-Light"
                    };

                    // These assignments override the initializer, so the label ends up Fill
                    // horizontally and End vertically. The tap handler reads the row's first child
                    // as a Label, so the title has to stay the first child added.
                    lblRowTitle.HorizontalOptions = LayoutOptions.Fill;
                    lblRowTitle.TextColor = Color.FromHex("000");
                    // All three platform values are 16, so the size is 16 everywhere.
                    lblRowTitle.FontSize = Device.OnPlatform<int>(16, 16, 16);
                    lblRowTitle.VerticalOptions = LayoutOptions.End;
                    stkDataRow.Children.Add(lblRowTitle);

                    //// Click Event
                    TapGestureRecognizer tapGestureArticle = new TapGestureRecognizer();
                    // The recognizer is attached to the row StackLayout, so that row arrives as
                    // the sender in NewsNearByCategory_Selected.
                    tapGestureArticle.Tapped += NewsNearByCategory_Selected;
                    stkDataRow.GestureRecognizers.Add(tapGestureArticle);
                    stkMainNearBy.Children.Add(stkDataRow);

                    /* ROW HORIZONTAL LINE */
                    StackLayout stkBoxView = new StackLayout
                    {
                        Padding = new Thickness(0, 3, 0, 3),
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand
                    };

                    // A 1-unit-high grey BoxView inside a stack with 3 units of top and bottom
                    // padding draws the separator under each row.
                    BoxView boxView = new BoxView();
                    boxView.BackgroundColor = Color.FromHex("#a6a6a6");
                    boxView.HeightRequest = 1;
                    boxView.HorizontalOptions = LayoutOptions.FillAndExpand;
                    boxView.VerticalOptions = LayoutOptions.FillAndExpand;

                    stkBoxView.Children.Add(boxView);
                    stkMainNearBy.Children.Add(stkBoxView);
                }

                // The whole list is added as one child, so a later response replaces it in a
                // single Clear.
                stkNewsNearByCatData.Children.Add(stkMainNearBy);
            }
        }

        /// <summary>
        /// Opens the popup in category mode. It keeps the tapped StackLayout's first child in
        /// stkCatpopupLbl so that NewsNearByCategory_Selected can write the chosen name back into
        /// it. If the sender is not a StackLayout or has no children, the exception is swallowed
        /// before the popup becomes visible.
        /// </summary>
        void NewsNearByCategory_Click(object sender, EventArgs e)
        {
            try
            {
                StackLayout stkSender = sender as StackLayout;
                stkCatpopupLbl = stkSender.Children[0] as Label;

                PopUpFeedSpam.IsVisible = true;

                // The popup header is shared with the state/city chooser, so its text is reset
                // here and the other list panels are hidden.
                lblSelectStateCity.Text = "Select Category";
                stkLayoutCityList.IsVisible = false;
                stkPhotoGalleryCat.IsVisible = false;
                stkVideoGalleryCat.IsVisible = false;
                stkNewsNearByCat1.IsVisible = true;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Closes the popup and every list panel, resets the first nearby block, shows the chosen
        /// name, tracks the page and requests nearby data for the chosen category id.
        /// </summary>
        void NewsNearByCategory_Selected(object sender, EventArgs e)
        {
            PopUpFeedSpam.IsVisible = false;
            stkLayoutCityList.IsVisible = false;
            stkVideoGalleryCat.IsVisible = false;
            stkPhotoGalleryCat.IsVisible = false;
            stkNewsNearByCat1.IsVisible = false;

            // The reset walks stkNearBy.Children[0], then its first StackLayout child, then that
            // child's Children[1] as a Grid. Any shape mismatch throws inside the inner try and
            // only skips the reset.
            if (stkNearBy != null && stkNearBy.Children.Count > 0)
            {
                try
                {
                    var stack = stkNearBy.Children[0] as StackLayout;
                    if (stack != null)
                    {
                        try
                        {
                            var gdr = (stack.Children[0] as StackLayout).Children[1] as Grid;
                            if (gdr != null)
                            {
                                // Shows the grid's first child and hides the second, putting the
                                // block back to its first view before new data arrives.
                                gdr.Children[0].IsVisible = true;
                                gdr.Children[1].IsVisible = false;
                            }

                        }
                        catch
                        {

                        }


                    }
                }
                catch
                {
                }

            }

            StackLayout s = sender as StackLayout;
            // The model comes from the BindingContext set in
            // objLocationViewModel_GetLocationCategoryHandle.
            NewsDetailsModel obj = s.BindingContext as NewsDetailsModel;

            Label lbl = s.Children[0] as Label;
            lbl.Text.ToLower();
            // stkCatpopupLbl is assigned only in NewsNearByCategory_Click, so that click must have
            // happened before a selection can update the label.
            stkCatpopupLbl.Text = lbl.Text;
            string currentLatLong = "";
            // An id of "#" becomes an empty id. The request then goes without a city id and the
            // cache key is just "Location". An id of "12" gives the key "Location12".
            string currentCityId = obj.id == "#" ? "" : obj.id;

            //// Track App 
            try
            {
                // With _sTitle "X" and the name "Sports", the tracked page is
                // "X_newsnearby_list_sports". A tracking failure is ignored so the data request
                // below still runs.
                DependencyService.Get<IGTManager>().Track_App_Page(_sTitle + "_newsnearby_list_" + obj.name.ToLower());
            }
            catch
            {
            }

            // Sends the currentLat and currentLong fields with the category id and _sId, caching
            // under "NearByFeedFolder" with the "Location"+id key.
            objLocationViewModel.GetNearbyLocationData(currentLatLong, "", "", currentLat, currentLong, currentCityId, _sId, "NearByFeedFolder", "Location" + currentCityId, false, "", "", "");
        }
        #endregion

        #region Data
        /// <summary>
        /// Chooses which list to request, a state's cities or the cities under _sId. It also sets
        /// stateToCityCase, which searchVM_GetStateCityListHandle reads once when the response
        /// arrives.
        /// </summary>
        private void GetData()
        {
            // Any exception leaves stkContents cleared and no list requested.
            try
            {
                stkContents.Children.Clear();

                string GAOfflineJsonData = string.Empty;
                string currentStateId = _sStateId;

                // The cache is read only when a refresh interval is set or the device is offline.
                // Otherwise GAOfflineJsonData stays empty and is passed on empty.
                if (ServerAPIConfig.RefreshDBTime > 0 || !CrossConnectivity.Current.IsConnected)
                {
                    // When a state id is present and the caller is not LocationPage, it is used as
                    // the cache key, because the request below then lists that state's cities.
                    if (!string.IsNullOrWhiteSpace(_sStateId) && callingPageName != "LocationPage")
                    {
                        currentStateId = _sStateId;
                    }
                    else
                    {
                        currentStateId = _sId;
                    }
                    // The cache key follows the state id or _sId as chosen above. The LocationPage
                    // and NearBy branch below requests by _sId, which the else branch also uses as
                    // the key.
                    GAOfflineJsonData = DependencyService.Get<ISessionService>().GetOfflineJsonData(folderName, currentStateId);
                }

                // Paging is switched on before any request is sent, whatever branch is taken.
                isPagingEnable = true;
                // A NearBy caller with both ids asks for the state's cities. stateToCityCase makes
                // the handler treat that response as a city list whatever level it reports.
                if (callingPageName == "NearBy" && !string.IsNullOrWhiteSpace(_sId) && !string.IsNullOrWhiteSpace(_sStateId))
                {
                    stateToCityCase = true;

                    searchVM.GetStatesListData("city", _sStateId, string.Empty, string.Empty, folderName, _sStateId, firstvisit, GAOfflineJsonData);
                }
                else if (callingPageName == "LeftMenu")
                {
                    if (!string.IsNullOrWhiteSpace(_sId) && !string.IsNullOrWhiteSpace(_sStateId))
                    {
                        stateToCityCase = true;
                        searchVM.GetStatesListData("city", _sStateId, string.Empty, string.Empty, folderName, _sStateId, firstvisit, GAOfflineJsonData);
                    }
                    else
                    {
                        // Setting the flag false explicitly clears a value left over from an
                        // earlier call.
                        stateToCityCase = false;
                        searchVM.GetStatesListData("city", _sId, string.Empty, string.Empty, folderName, _sId, firstvisit, GAOfflineJsonData);
                    }
                }
                else if (callingPageName == "LocationPage" || callingPageName == "NearBy")
                {
                    searchVM.GetStatesListData("city", _sId, string.Empty, string.Empty, folderName, _sId, firstvisit, GAOfflineJsonData);
                }
                else
                {
                    // Any other caller follows the same rule as LeftMenu: with both ids, list the
                    // state's cities; otherwise list by _sId.
                    if (!string.IsNullOrWhiteSpace(_sId) && !string.IsNullOrWhiteSpace(_sStateId))
                    {
                        stateToCityCase = true;
                        searchVM.GetStatesListData("city", _sStateId, string.Empty, string.Empty, folderName, _sStateId, firstvisit, GAOfflineJsonData);
                    }
                    else
                    {
                        stateToCityCase = false;
                        searchVM.GetStatesListData("city", _sId, string.Empty, string.Empty, folderName, _sId, firstvisit, GAOfflineJsonData);
                    }
                }
            }
            catch
            {
            }
        }
        #endregion

        #region Load State
        /// <summary>
        /// Shows the chooser and hides the temperature, which only LoadCity's weather request can
        /// bring back. Country-level data gets a fresh breadcrumb, no breaking news and "Select
        /// State". Other levels extend the breadcrumb, request breaking news and use "Select City".
        /// The home feed is then requested through GetOfflineDetailFeeds.
        /// </summary>
        private void LoadState(string currentId, string currentSlug)
        {
            try
            {
                // _i restarts at 0 and _key holds the comma-separated layout list passed to
                // GetHomeNewsData, so each load starts from a clean feed.
                _i = 0;
                _key = "eod_location,full_horizontal_with_action_location,small_vertical_location_1";
                stkContents.Children.Clear();

                stkCityState.IsVisible = true;
                StkTemp.IsVisible = false;
                //// SHOW - STATE/COUNTRY
                if (isCountryType)
                {
                    // isCountryType is set by the handler when the response level is "state",
                    // meaning the list holds states.
                    LoadBredCrum();
                    stkBreakingNews.IsVisible = false;
                    changeSelectCityStateText = "Select State";

                }
                else
                {
                    LoadBreadCrumFromSelectChangeCity(false);
                    stkBreakingNews.IsVisible = true;
                    changeSelectCityStateText = "Select City";
                    objHomePageViewModel.GetBreakingNews("");
                }




                // The same text goes to the page label and the popup header, keeping both in step.
                lblSelectCity.Text = changeSelectCityStateText;
                lblSelectStateCity.Text = changeSelectCityStateText;

                GetOfflineDetailFeeds(currentId, currentSlug);

                // The flags are cleared right after the requests are issued. The breadcrumb
                // methods skip their work while isPullToRefresh is true, so a refresh keeps the
                // existing breadcrumb.
                isBusy = false;
                isPullToRefresh = false;
            }
            catch (Exception E)
            {

            }
        }
        #endregion

        #region Load City
        /// <summary>
        /// Like LoadState, but it also sets "Change City", requests weather when coordinates and a
        /// name are present, and requests nearby data and nearby categories for currentId.
        /// </summary>
        private void LoadCity(string currentId, string currentSlug, string currentLat, string currentLong, string cityName)
        {
            try
            {
                _i = 0;
                _key = "eod_location,full_horizontal_with_action_location,small_vertical_location_1";
                stkContents.Children.Clear();

                stkBreakingNews.IsVisible = false;

                // changeSelectCityStateText still holds the text from the previous load. "Select
                // City" means the last load was state-level. In that case LeftMenu and other
                // callers replace the last crumb only when both ids are set, and LocationPage and
                // NearBy callers leave the breadcrumb alone. Any other text, such as "Change
                // City", always replaces the last crumb.
                if (changeSelectCityStateText == "Select City")
                {
                    if (callingPageName == "LeftMenu")
                    {
                        if (!string.IsNullOrWhiteSpace(_sId) && !string.IsNullOrWhiteSpace(_sStateId))
                        {
                            LoadBreadCrumFromSelectChangeCity(true);
                        }
                        else
                        {
                            LoadBreadCrumFromSelectChangeCity(false);
                        }
                    }
                    else if (callingPageName != "LocationPage" && callingPageName != "NearBy")
                    {
                        if (!string.IsNullOrWhiteSpace(_sId) && !string.IsNullOrWhiteSpace(_sStateId))
                        {
                            LoadBreadCrumFromSelectChangeCity(true);
                        }
                        else
                        {
                            LoadBreadCrumFromSelectChangeCity(false);
                        }
                    }
                }
                else
                {
                    LoadBreadCrumFromSelectChangeCity(true);
                }

                // After any city load the text is "Change City", so a later LoadCity always takes
                // the replace branch above.
                changeSelectCityStateText = "Change City";
                lblSelectCity.Text = changeSelectCityStateText;
                lblSelectStateCity.Text = changeSelectCityStateText;

                // City-type responses build no list rows, so the chooser is hidden when
                // stkLayoutCityList is empty.
                if (stkLayoutCityList.Children.Count < 1)
                {
                    stkCityState.IsVisible = false;
                }
                else
                {
                    stkCityState.IsVisible = true;
                }


                //// Weather
                if (!string.IsNullOrWhiteSpace(currentLat) && !string.IsNullOrWhiteSpace(currentLong) && !string.IsNullOrWhiteSpace(cityName))
                {
                    lbltempCity.Text = "Today's temp in " + cityName;
                    string feedName = "weather_" + cityName;
                    string GAOfflineJsonData = string.Empty;

                    // This uses the same cache condition as GetData: a refresh interval is set or
                    // the device is offline.
                    if (ServerAPIConfig.RefreshDBTime > 0 || !CrossConnectivity.Current.IsConnected)
                    {
                        GAOfflineJsonData = DependencyService.Get<ISessionService>().GetOfflineJsonData(folderName, feedName);
                    }

                    searchVM.GetWeatherNewData(folderName, feedName, currentLat, currentLong, cityName, firstvisit, GAOfflineJsonData);
                }

                GetOfflineDetailFeeds(currentId, currentSlug);

                isBusy = false;
                isPullToRefresh = false;

                string currentLatLong = "";

                /* Nearby Data */
                objLocationViewModel.GetNearbyLocationData(currentLatLong, "", "", currentLat, currentLong, "", currentId, "NearByFeedFolder", "Location" + currentId, false, "", "", "");

                /* Nearby Category */
                objLocationViewModel.GetNearbyLocationCategory("category", "", "", currentId, firstvisit);
            }
            catch
            {
            }
        }
        #endregion

        #region Offline Data
        /// <summary>
        /// Requests the home news feed for currentId. The cache key is "HomeFeed_"+currentId, so
        /// currentId "5" reads "HomeFeed_5". It also fills the sub menu from saved data or the
        /// network.
        /// </summary>
        private void GetOfflineDetailFeeds(string currentId, string currentSlug)
        {
            try
            {
                string currentLatLong = string.Empty;

                string GAOfflineJsonData = string.Empty;
                string currFeedName = "HomeFeed_" + currentId;

                // Exactly one branch runs: "MenuAppPancake" when _GASource contains "left_nav",
                // otherwise "MenuApp".
                if (!_GASource.Contains("left_nav"))
                {
                    menuName = "MenuApp";
                }
                else if (_GASource.Contains("left_nav"))
                {
                    menuName = "MenuAppPancake";
                }

                // Unlike GetData, a pull-to-refresh while online skips the cache so fresh data is
                // fetched. Offline, the cache is always read.
                if (!CrossConnectivity.Current.IsConnected || (ServerAPIConfig.RefreshDBTime > 0 && !isPullToRefresh))
                {
                    GAOfflineJsonData = DependencyService.Get<ISessionService>().GetOfflineJsonData(folderName, currFeedName);

                }

                try
                {
                    // The saved menu is always looked up under "MenuAppPancake", whatever menuName
                    // is. If none is saved, it is requested from the network, and bindMenu picks
                    // the list to show from _GASource.
                    MenuModel objMenuModel = DependencyService.Get<ISessionService>().GetSaveMenuoffData("MenuAppPancake");
                    if (objMenuModel != null)
                    {
                        bindMenu(objMenuModel);
                    }
                    else
                    {
                        objMenuViewModel.GetMenuData("MenuFolder", "MenuAppPancake", "app", "");
                    }
                }
                catch
                {
                }
                // The first page is always requested here: a pageid of "p" is sent as
                // "p&pageno=1".
                objHomePageViewModel.GetHomeNewsData(_key, currentLatLong, currentId, "location", "", folderName, currFeedName, firstvisit, GAOfflineJsonData, pageid + "&pageno=1");

                // The request is still made while offline. The spinner is then hidden and the
                // no-internet panel shown.
                if (!CrossConnectivity.Current.IsConnected)
                {
                    prgHomeSlider.IsVisible = false;
                    stkNoInternet.IsVisible = true;
                }
            }
            catch
            {
            }
        }
        #endregion

        #region Send
        /// <summary>
        /// Handles the list response: it sets the level flags, builds the tappable state/city rows
        /// when the data is not city-type, then loads the city or state view.
        /// </summary>
        void searchVM_GetStateCityListHandle(object sender, EventArgs e)
        {
            try
            {
                StateCityModel objStateCityModel = e as StateCityModel;
                if (objStateCityModel != null)
                {
                    // stateToCityCase is a one-shot flag from GetData. It forces city type and is
                    // reset so the next response is classified by its level.
                    if (stateToCityCase)
                    {
                        isCitytype = true;
                        isCountryType = false;
                        isStateType = false;
                        stateToCityCase = false;
                    }
                    else
                    {
                        // A blank level means city type. "state" means country type, a list of
                        // states. "city" means state type, a state's cities. Any other non-blank
                        // level leaves the flags from the previous response.
                        if (string.IsNullOrWhiteSpace(objStateCityModel.level))
                        {
                            isCitytype = true;
                            isCountryType = false;
                            isStateType = false;
                        }
                        else
                        {
                            if (objStateCityModel.level.Trim().ToLower() == "state")
                            {
                                isCountryType = true;
                                isCitytype = false;
                                isStateType = false;
                            }
                            else if (objStateCityModel.level.Trim().ToLower() == "city")
                            {
                                isStateType = true;
                                isCitytype = false;
                                isCountryType = false;
                            }
                        }
                    }


                    // Rows are built only for country- or state-type data. City-type responses
                    // keep whatever list is already there.
                    if (objStateCityModel.stateCity != null && objStateCityModel.stateCity.Count > 0 && !isCitytype)
                    {
                        // Old rows are removed so a repeated response does not duplicate the list.
                        stkLayoutCityList.Children.Clear();
                        StackLayout stkMainSubMenu = new StackLayout
                        {
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            Padding = new Thickness(0, 0, 0, 0),
                        };
                        int i = 0;
                        foreach (StateCity stateCity in objStateCityModel.stateCity)
                        {
                            int currVal = i;
                            TapGestureRecognizer tapGestureTopMenuItemClick = new TapGestureRecognizer();

                            // CityItem_Click gets the StateCity through the row's BindingContext,
                            // which is set below.
                            tapGestureTopMenuItemClick.Tapped += CityItem_Click;
                            StackLayout stkSubMenuTitle = new StackLayout
                            {
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                Padding = new Thickness(10, 0, 10, 0),
                                VerticalOptions = LayoutOptions.StartAndExpand
                            };
                            // The row's BindingContext is the StateCity it shows.
                            stkSubMenuTitle.BindingContext = stateCity;
                            ExtendedLabel lblRowTitle = new ExtendedLabel
                            {
                                Text = stateCity.name,
                                BackgroundColor = Color.Transparent,
                                HorizontalOptions = LayoutOptions.StartAndExpand,
                                VerticalOptions = LayoutOptions.StartAndExpand,
                                FontFamily = "Montserrat-Light"
                            };

                            lblRowTitle.HorizontalOptions = LayoutOptions.Fill;
                            lblRowTitle.TextColor = Color.FromHex("000");
                            lblRowTitle.FontSize = Device.OnPlatform<int>(16, 16, 16);
                            lblRowTitle.VerticalOptions = LayoutOptions.End;
                            stkSubMenuTitle.Children.Add(lblRowTitle);

                            //// Click Event
                            stkSubMenuTitle.GestureRecognizers.Add(tapGestureTopMenuItemClick);

                            stkMainSubMenu.Children.Add(stkSubMenuTitle);

                            /* ROW HORIZONTAL LINE */
                            StackLayout stkBoxView = new StackLayout
                            {
                                Padding = new Thickness(0, 10, 0, 10),
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                VerticalOptions = LayoutOptions.FillAndExpand
                            };

                            BoxView boxView = new BoxView();
                            boxView.BackgroundColor = Color.FromHex("#a6a6a6");
                            boxView.HeightRequest = 1;
                            boxView.HorizontalOptions = LayoutOptions.FillAndExpand;
                            boxView.VerticalOptions = LayoutOptions.FillAndExpand;

                            stkBoxView.Children.Add(boxView);
                            stkMainSubMenu.Children.Add(stkBoxView);

                            i++;
                        }
                        stkLayoutCityList.Children.Add(stkMainSubMenu);
                    }

                    // Only city type goes to LoadCity. State type, a level of "city", goes to
                    // LoadState just like country type.
                    if (isCitytype)
                    {
                        LoadCity(currentId, currentSlug, currentLat, currentLong, currentCityName);
                    }
                    else
                    {
                        LoadState(currentId, currentSlug);
                    }
                }
            }
            catch
            {

            }
        }

        #endregion

        #region Top BredCrum
        /// <summary>
        /// Rebuilds the breadcrumb from scratch as "Home / " followed by currentCityName when there
        /// is one. During a pull-to-refresh the breadcrumb is left unchanged.
        /// </summary>
        private void LoadBredCrum()
        {
            if (!isPullToRefresh)
            {
                try
                {
                    StkBred.Children.Clear();
                    ExtendedLabel lblMenu = new ExtendedLabel
                    {
                        Text = "Home / ",
                        FontFamily = "Montserrat-Regular",
                        FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(ExtendedLabel)),
                        TextColor = Color.FromHex("#132437")
                    };

                    StkBred.Children.Add(lblMenu);
                    if (!string.IsNullOrWhiteSpace(currentCityName))
                    {
                        ExtendedLabel lblHome = new ExtendedLabel
                        {
                            Text = currentCityName,
                            FontFamily = "Montserrat-Regular",
                            FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(ExtendedLabel)),
                            TextColor = Color.FromHex("#132437")
                        };

                        StkBred.Children.Add(lblHome);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// With isChangeCity set, drops the last crumb (only when there are at least two) and the
        /// last "_" segment of _GASource. It then appends "/ city", adding "Home" first if the
        /// breadcrumb is empty. Stripping then appending keeps a single city suffix: "menu_delhi"
        /// changed to Pune becomes "menu", then "menu_pune".
        /// </summary>
        private void LoadBreadCrumFromSelectChangeCity(bool isChangeCity)
        {
            try
            {
                if (!isPullToRefresh)
                {
                    if (isChangeCity)
                    {
                        int count = StkBred.Children.Count;
                        if (count >= 2)
                        {
                            StkBred.Children.RemoveAt(count - 1);
                        }
                        isChangeCity = false;

                        //Remove cityname "_" from appName
                        if (!string.IsNullOrWhiteSpace(_GASource))
                        {
                            int lastIndexCity = _GASource.LastIndexOf("_");
                            // A "_" at position 0, or no "_" at all, leaves _GASource unchanged.
                            if (lastIndexCity > 0)
                            {
                                _GASource = _GASource.Substring(0, lastIndexCity);
                            }
                        }
                    }
                    if (!string.IsNullOrWhiteSpace(currentCityName))
                    {
                        if (StkBred.Children.Count == 0)
                        {
                            ExtendedLabel lblMenu = new ExtendedLabel
                            {
                                Text = "Home",
                                FontFamily = "Montserrat-Regular",
                                FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(ExtendedLabel)),
                                TextColor = Color.FromHex("#132437")
                            };

                            StkBred.Children.Add(lblMenu);
                        }
                        ExtendedLabel lblHome = new ExtendedLabel
                        {
                            Text = "/ " + currentCityName,
                            FontFamily = "Montserrat-Regular",
                            FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(ExtendedLabel)),
                            TextColor = Color.FromHex("#132437")
                        };

                        StkBred.Children.Add(lblHome);
                    }

                    try
                    {
                        // The city suffix is added and tracked only when the city differs from
                        // menuTitle, ignoring case. A null menuTitle or city name throws here and
                        // only skips the tracking.
                        if (menuTitle.ToLower() != currentCityName.ToLower())
                        {
                            _GASource = _GASource + "_" + currentCityName.ToLower();

                            //Track App
                            if (!string.IsNullOrWhiteSpace(_GASource))
                            {
                                DependencyService.Get<IGTManager>().Track_App_Page(_GASource);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {

            }
        }
        #endregion

        /// <summary>
        /// Handles the menu response by rebinding the sub menu. bindMenu clears stkMenu again
        /// itself.
        /// </summary>
        void objMenuViewModel_GetNetworkFeedHandle(object sender, EventArgs e)
        {
            try
            {
                MenuModel objMenuModel = e as MenuModel;

                stkMenu.Children.Clear();
                bindMenu(objMenuModel);
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Gathers the children of every top-level entry whose name matches menuTitle, ignoring
        /// case, from the main or pancake list chosen by _GASource. It then builds one sub menu
        /// wired to btnMenu_Clicked. With no match, stkMenu stays empty and its visibility and the
        /// header height are left as they were.
        /// </summary>
        private void bindMenu(MenuModel objMenuModel)
        {
            try
            {

                stkMenu.Children.Clear();
                if (objMenuModel != null )
                {
                    List<SubMenuModel> lstSubmenuModel = new List<SubMenuModel>();

                    List<MainMenuModel> lstMainMenuModel = new List<MainMenuModel>();
                    if (!_GASource.Contains("left_nav"))
                    {
                        lstMainMenuModel = objMenuModel.mainMenuModel;
                    }
                    else if (_GASource.Contains("left_nav"))
                    {
                        lstMainMenuModel = objMenuModel.apppancakeMenuModel;
                    }

                    foreach (var objsubmenu in lstMainMenuModel)
                    {
                        // Several matching entries have their children combined in order.
                        if (objsubmenu.name.ToLower() == menuTitle.ToLower() && objsubmenu.children != null && objsubmenu.children.Count>0)
                        {
                            foreach (var subMenu in objsubmenu.children)
                            {
                                lstSubmenuModel.Add(subMenu);
                            }
                        }
                    }

                    // Showing the sub menu also raises the top area's HeightRequest to 95 to make
                    // room for it.
                    if (lstSubmenuModel.Count > 0)
                    {
                        //// Sub Menu
                        stkMenu.Children.Add(objCardsLibrary.SubMenu(btnMenu_Clicked, lstSubmenuModel));
                        stkMenu.IsVisible = true;
                        stkTopHeight.HeightRequest = 95;
                    }
                }
            }
            catch
            {

            }
        }
        #region Weather
        /// <summary>
        /// Shows the temperature when main.temp is present, so "28" displays as "28°C". The default
        /// image is replaced by the response's icon URL when one is given. A missing model, main or
        /// temp hides the block.
        /// </summary>
        void searchVM_GetWeatherHandle(object sender, EventArgs e)
        {
            WeatherModel ObjWeatherModel = e as WeatherModel;

            if (ObjWeatherModel != null && ObjWeatherModel.main != null && !string.IsNullOrWhiteSpace(ObjWeatherModel.main.temp))
            {
                StkTemp.IsVisible = true;
                lblWeatherDegree.Text = ObjWeatherModel.main.temp + "°C";
                Imgtemprature.Source = "temprature.png";
                if (ObjWeatherModel.weather != null && !string.IsNullOrWhiteSpace(ObjWeatherModel.weather.icon_url))
                {
                    Imgtemprature.Source =  ObjWeatherModel.weather.icon_url ;
                }
            }
            else
            {
                StkTemp.IsVisible = false;
            }
        }
        #endregion

        #region Top Left/Right Icon
        /// <summary>
        /// Tracks the header event first and ignores a tracking failure. It then opens the
        /// master-detail menu, or pops this page when _isBack is set.
        /// </summary>
        void LeftMenu_Click(object sender, EventArgs e)
        {
            //Track App For Left Menu
            try
            {
                DependencyService.Get<IGTManager>().Track_App_Event("App_Header_List", "Left Navigation");
            }
            catch
            {
            }

            // If MainPage is not a MasterDetailPage, the cast throws and the tap does nothing.
            try
            {
                //Check isIsback to open / close menu
                if (!_isBack)
                {
                    ((MasterDetailPage)Application.Current.MainPage).IsPresented = true;
                }
                else
                {
                    // The pop is started without awaiting, so the handler returns at once.
                    Navigation.PopAsync().ConfigureAwait(false);
                }
            }
            catch (Exception E)
            {
            }
        }
        #endregion
    }
}
