/*
 * Handles the location page's events for galleries, the category and city popup, sharing, the
 * footer and connectivity. A gallery event from the view model fills either the photo strip or the
 * video strip, chosen by _photoVideoKey, and builds a tappable row for each category. The gallery
 * header's category link opens the shared popup with that list. Tapping a row either swaps the
 * strip to a matching data set that is already loaded or opens a CategoryPage. Choosing a city
 * reuses the same popup and then reloads the page for that city. All footer buttons share the
 * isFooterClick flag.
 */
using FFImageLoading.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.Connectivity;
using CalriNor.Common;
using CalriNor.Interface;
using CalriNor.Model;
using CalriNor.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Xml.Linq;
using Xamarin.Forms;
using Refractored.XamForms.PullToRefresh;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace CalriNor.Pages
{
    public partial class LocationPage : ContentPage, INotifyPropertyChanged
    {
        /// <summary>
        /// Receives gallery results. The EventArgs is expected to be a VideoPhotoGalleryModel; any
        /// other type leaves the page unchanged apart from _IsVisible.
        /// </summary>
        private void objHomePageViewModel_GetPhotoGalleryHandle(object sender, EventArgs e)
        {
            try
            {
                // The layout work is queued on the UI thread because Xamarin.Forms views may only
                // be changed there. The handler returns as soon as the work is queued.
                Device.BeginInvokeOnMainThread(() =>
                {
                    VideoPhotoGalleryModel galleryModel = e as VideoPhotoGalleryModel;
                    if (galleryModel != null)
                    {
                        // The loader placeholder is removed once any gallery result arrives, even
                        // an empty one.
                        if (stkContents.Children.Contains(stkLoader)) { stkContents.Children.Remove(stkLoader); }
                        // One event serves both galleries, and _photoVideoKey picks which one this
                        // result fills. Any other value leaves both galleries untouched.
                        if (_photoVideoKey == "photo_gallery_location")
                        {
                            // The whole list is kept, not just the first entry, because
                            // PhotoGalleryCategory_Selected later searches it by key for
                            // categories whose id is "#". It is stored even when it is null or
                            // empty.
                            objPhotoGalleryModel = galleryModel.data;
                            if (galleryModel.data != null && galleryModel.data.Count > 0)
                            {
                                // Only the first data entry feeds the initial strip. Later entries
                                // are reached through category selection.
                                if (galleryModel.data[0] != null)
                                {
                                    // The no-internet banner is hidden only when the connectivity
                                    // plugin also reports a connection.
                                    if (CrossConnectivity.Current.IsConnected) { stkNoInternet.IsVisible = false; }

                                    if (stkPhotoGallery == null)
                                    {
                                        stkPhotoGallery = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
                                    }
                                    // Clearing first makes a repeated event replace the strip
                                    // instead of stacking a second card under the first.
                                    if (stkPhotoGallery.Children.Count > 0)
                                    {
                                        stkPhotoGallery.Children.Clear();
                                    }
                                    // The header's category tap is wired to
                                    // PhotoGalleryCategory_Click, which opens the popup holding
                                    // the category rows built below.
                                    stkPhotoGallery.Children.Add(objCardsLibrary.PhotoGallery_Horizontal("PHOTO GALLERY", null, null, EodListItem_Click, null, PhotoGalleryCategory_Click, galleryModel.data[0].item, galleryModel.data[0].key));
                                }
                                // This check sits inside the data check, so photo categories are
                                // rebuilt only when data is non-empty. They are rebuilt even when
                                // data[0] itself is null.
                                if (galleryModel.categories != null && galleryModel.categories.Count > 0)
                                {
                                    // Cleared so that repeated events do not duplicate the
                                    // category rows.
                                    stkPhotoGalleryCat.Children.Clear();

                                    if (CrossConnectivity.Current.IsConnected) { stkNoInternet.IsVisible = false; }

                                    foreach (CategoryDetails cat in galleryModel.categories)
                                    {
                                        // Each row holds exactly one Label and carries its
                                        // CategoryDetails as BindingContext.
                                        // PhotoGalleryCategory_Selected reads Children[0] as the
                                        // Label and BindingContext as the category, so the row
                                        // must keep this shape.
                                        StackLayout _stkPhotoGalleryCat = new StackLayout
                                        {
                                            Padding = new Thickness(10, 0, 10, 0),
                                            BindingContext = cat,
                                            Orientation = StackOrientation.Horizontal,
                                            HorizontalOptions = LayoutOptions.Start,
                                            VerticalOptions = LayoutOptions.StartAndExpand,
                                            Children =
                                            {
                                                new Label {
                                                    Text=cat.name,
                                                    BackgroundColor=Color.Transparent,
                                                    FontAttributes=FontAttributes.Bold,
                                                    TextColor=Color.FromHex("000"),HorizontalOptions=LayoutOptions.Start,VerticalOptions=LayoutOptions.End,
                                                    FontSize=Device.OnPlatform(12, 14, 14),
                                                    FontFamily="Montserrat-Regular"
                                                     },
                                            }
                                        };
                                        // The recogniser is attached to the row, not to the Label,
                                        // so the row StackLayout is the sender that the Selected
                                        // handler casts.
                                        TapGestureRecognizer gestureRecogniser = new TapGestureRecognizer();
                                        gestureRecogniser.Tapped += PhotoGalleryCategory_Selected;
                                        _stkPhotoGalleryCat.BindingContext = cat;
                                        _stkPhotoGalleryCat.GestureRecognizers.Add(gestureRecogniser);
                                        stkPhotoGalleryCat.Children.Add(_stkPhotoGalleryCat);
                                    }
                                }
                            }
                        }
                        else if (_photoVideoKey == "video_gallery_location")
                        {
                            // Kept so that VideoGalleryCategory_Selected can search it by key.
                            objVideoGalleryModel = galleryModel.data;
                            if (galleryModel.data != null && galleryModel.data.Count > 0)
                            {
                                if (CrossConnectivity.Current.IsConnected) { stkNoInternet.IsVisible = false; }

                                if (stkVideoGallery == null)
                                {
                                    stkVideoGallery = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
                                }
                                if (stkVideoGallery.Children.Count > 0)
                                {
                                    stkVideoGallery.Children.Clear();
                                }
                                // Only the first entry's items and key build the initial strip.
                                // The header's category tap goes to VideoGalleryCategory_Click.
                                stkVideoGallery.Children.Add(objCardsLibrary.Video_Horizontal("VIDEOS", null, EodListItem_Click, null, VideoGalleryCategory_Click, galleryModel.data[0].item, galleryModel.data[0].key));
                            }
                            // Unlike the photo branch, this check sits outside the data check, so
                            // video categories are rebuilt even when data is empty.
                            if (galleryModel.categories != null && galleryModel.categories.Count > 0)
                            {
                                stkVideoGalleryCat.Children.Clear();

                                if (CrossConnectivity.Current.IsConnected) { stkNoInternet.IsVisible = false; }

                                foreach (CategoryDetails cat in galleryModel.categories)
                                {
                                    // These rows have the same shape as the photo rows.
                                    // VideoGalleryCategory_Selected depends on Children[0] being
                                    // the Label and on BindingContext holding the category.
                                    StackLayout _stkPhotoGalleryCat = new StackLayout
                                    {
                                        Padding = new Thickness(10, 0, 10, 0),
                                        BindingContext = cat,
                                        Orientation = StackOrientation.Horizontal,
                                        HorizontalOptions = LayoutOptions.Start,
                                        VerticalOptions = LayoutOptions.StartAndExpand,
                                        Children =
                                            {
                                                new Label {
                                                    Text=cat.name,
                                                    BackgroundColor=Color.Transparent,
                                                    FontAttributes=FontAttributes.Bold,
                                                    TextColor=Color.FromHex("000"),HorizontalOptions=LayoutOptions.Start,VerticalOptions=LayoutOptions.End,
                                                    FontSize=Device.OnPlatform(12, 14, 14),
                                                    FontFamily="Montserrat-Regular"

                                                 }
                                            }
                                    };
                                    TapGestureRecognizer gestureRecogniser = new TapGestureRecognizer();
                                    gestureRecogniser.Tapped += VideoGalleryCategory_Selected;
                                    _stkPhotoGalleryCat.BindingContext = cat;
                                    _stkPhotoGalleryCat.GestureRecognizers.Add(gestureRecogniser);
                                    stkVideoGalleryCat.Children.Add(_stkPhotoGalleryCat);
                                }
                            }
                        }
                    }
                });
            }
            catch { }
            // This is set as soon as the work is queued, before the UI updates above have run.
            _IsVisible = true;
        }

        /// <summary>
        /// Closes the popup and every list in it, then acts on the tapped row. A category whose id
        /// is "#" is looked up in the stored photo data; any other id opens a CategoryPage for that
        /// category.
        /// </summary>
        private void PhotoGalleryCategory_Selected(object sender, EventArgs e)
        {
            PopUpFeedSpam.IsVisible = false;
            stkLayoutCityList.IsVisible = false;
            stkPhotoGalleryCat.IsVisible = false;
            stkVideoGalleryCat.IsVisible = false;
            stkNewsNearByCat1.IsVisible = false;
            StackLayout stLayout = sender as StackLayout;
            CategoryDetails catdetails = stLayout.BindingContext as CategoryDetails;
            Label lblCatName = stLayout.Children[0] as Label;
            string _name = lblCatName.Text.ToLower();
            // After PhotoGalleryCategory_Click, stkCatpopupLbl may point at the gallery header's
            // label, so this writes the chosen name into that header.
            stkCatpopupLbl.Text = lblCatName.Text;
            try
            {
                // Any exception from analytics is caught, so a tracking error does not stop the
                // selection. The page name is the title, a fixed suffix and the lower-cased
                // category name joined together.
                DependencyService.Get<IGTManager>().Track_App_Page(_sTitle + "_photoGallery_list" + catdetails.name.ToLower());
            }
            catch { }
            if (catdetails != null && catdetails.id == "#")
            {
                // Matching ignores case. A row named "Travel" finds an entry keyed "travel" or
                // "TRAVEL". If nothing matches, the strip stays as it was.
                Data categoryData = objPhotoGalleryModel.Where<Data>(x => x.key.ToLower() == catdetails.name.ToLower()).FirstOrDefault();

                if (categoryData != null)
                {
                    stkPhotoGallery.Children.Clear();
                    stkPhotoGallery.Children.Add(objCardsLibrary.PhotoGallery_Horizontal("PHOTO GALLERY", null, null, EodListItem_Click, null, PhotoGalleryCategory_Click, categoryData.item, categoryData.key));
                }
            }
            else
            {
                // The offline JSON for this category id is stored in the shared
                // CommonFunctions.catJson before the CategoryPage is created and pushed.
                CommonFunctions.catJson = DependencyService.Get<ISessionService>().GetOfflineJsonData("CategoryFolder", catdetails.id);
                // The push is not awaited, so the handler returns while navigation is still
                // running.
                Navigation.PushAsync(new CategoryPage(lblCatName.Text, true, catdetails.id, catdetails.slug, pageName + "_"));
            }

        }
        /// <summary>
        /// Mirrors PhotoGalleryCategory_Selected for the video strip. It uses objVideoGalleryModel,
        /// stkVideoCatpopupLbl and a tracking name with an underscore before the category name.
        /// </summary>
        private void VideoGalleryCategory_Selected(object sender, EventArgs e)
        {
            PopUpFeedSpam.IsVisible = false;
            stkLayoutCityList.IsVisible = false;
            stkPhotoGalleryCat.IsVisible = false;
            stkVideoGalleryCat.IsVisible = false;
            stkNewsNearByCat1.IsVisible = false;
            StackLayout stLayout = sender as StackLayout;
            CategoryDetails catdetails = stLayout.BindingContext as CategoryDetails;
            Label lblCatName = stLayout.Children[0] as Label;
            string _name = lblCatName.Text.ToLower();
            stkVideoCatpopupLbl.Text = lblCatName.Text;
            try
            {
                DependencyService.Get<IGTManager>().Track_App_Page(_sTitle + "_videoGallery_list_" + catdetails.name.ToLower());
            }
            catch { }

            if (catdetails != null && catdetails.id == "#")
            {
                Data categoryData = objVideoGalleryModel.Where<Data>(x => x.key.ToLower() == catdetails.name.ToLower()).FirstOrDefault();

                if (categoryData != null)
                {
                    stkVideoGallery.Children.Clear();
                    // Unlike the photo path, the displayed label text, not the matched data key,
                    // is passed as the strip's last argument.
                    stkVideoGallery.Children.Add(objCardsLibrary.Video_Horizontal("VIDEOS", null, EodListItem_Click, null, VideoGalleryCategory_Click, categoryData.item, lblCatName.Text));
                }
            }
            else
            {
                CommonFunctions.catJson = DependencyService.Get<ISessionService>().GetOfflineJsonData("CategoryFolder", catdetails.id);
                Navigation.PushAsync(new CategoryPage(lblCatName.Text, true, catdetails.id, catdetails.slug, pageName + "_"));
            }
        }
        /// <summary>
        /// Opens the shared popup in photo-category mode: the title becomes "Select Category" and,
        /// of the lists, only the photo category list is visible.
        /// </summary>
        private void PhotoGalleryCategory_Click(object sender, EventArgs e)
        {
            try
            {
                StackLayout stklayout = sender as StackLayout;
                // The field is repointed at the first child Label of the tapped header. The next
                // photo category selection then writes its name into this label instead of the
                // previous one.
                stkCatpopupLbl = stklayout.Children[0] as Label;

                PopUpFeedSpam.IsVisible = true;

                lblSelectStateCity.Text = "Select Category";
                stkLayoutCityList.IsVisible = false;
                stkPhotoGalleryCat.IsVisible = true;
                stkVideoGalleryCat.IsVisible = false;
                stkNewsNearByCat1.IsVisible = false;
            }
            catch { }
        }
        /// <summary>
        /// Works like PhotoGalleryCategory_Click, but shows the video category list and repoints
        /// stkVideoCatpopupLbl.
        /// </summary>
        private void VideoGalleryCategory_Click(object sender, EventArgs e)
        {
            try
            {
                StackLayout stklayout = sender as StackLayout;
                stkVideoCatpopupLbl = stklayout.Children[0] as Label;

                PopUpFeedSpam.IsVisible = true;

                lblSelectStateCity.Text = "Select Category";
                stkLayoutCityList.IsVisible = false;
                stkPhotoGalleryCat.IsVisible = false;
                stkVideoGalleryCat.IsVisible = true;
                stkNewsNearByCat1.IsVisible = false;
            }
            catch { }
        }
        public void VerticalShareIcon_Click(object sender, EventArgs e)
        {
            try
            {
                string ShortUrl = ""; string ShareTwitter_url = ""; string ShareFaceBook_url = ""; string ShareTitle = "";
                // The sender's BindingContext is read through dynamic, so any sender type with
                // that property works. A HomeModel is tried first, then a NewsDetailsModel.
                HomeModel data = ((dynamic)sender).BindingContext as HomeModel;
                if (data != null)
                {
                    ShortUrl = data.shorten_url;
                    ShareTwitter_url = data.share_twitter_url;
                    ShareFaceBook_url = data.share_facebook_url;
                    ShareTitle = data.Title;
                }
                else
                {
                    NewsDetailsModel data1 = ((dynamic)sender).BindingContext as NewsDetailsModel;
                    if (data1 != null)
                    {
                        ShortUrl = data1.shorten_url;
                        ShareTwitter_url = data1.share_twitter_url;
                        ShareFaceBook_url = data1.share_facebook_url;
                        ShareTitle = data1.title;
                    }
                }
                // If the context is neither model, all four values stay empty strings and the
                // share call still runs.
                DependencyService.Get<ISessionService>().ShareThisApp(ShortUrl, ShareTwitter_url, ShareFaceBook_url, ShareTitle, "Bridelin");
            }
            catch { }
        }
        /// <summary>
        /// Applies a city chosen in the popup list, whose rows carry a StateCity as BindingContext.
        /// </summary>
        public void CityItem_Click(object sender, EventArgs e)
        {
            try
            {

                StateCity cvObj = (sender as StackLayout).BindingContext as StateCity;

                lblStateCountry.Text = cvObj.name;
                currentId = cvObj.id;
                currentSlug = cvObj.slug;
                currentLat = cvObj.location_lattitude;
                currentLong = cvObj.location_longitude;
                // A missing flag counts as visible: null or empty gives "yes", and "No" gives
                // "no". Only "no" takes the first branch.
                string _isvisible = (String.IsNullOrEmpty(cvObj.is_visible_on_front) ? "yes" : cvObj.is_visible_on_front.ToLower());
                if (_isvisible == "no")
                {
                    // A hidden location opens a separate LocationCategoryIsNotVisible page after
                    // storing its offline JSON in CommonFunctions.catJson. This page is left as it
                    // was.
                    CommonFunctions.catJson = DependencyService.Get<ISessionService>().GetOfflineJsonData("LocationCategoryIsNotVisibleFolder", cvObj.slug);
                    Navigation.PushAsync(new LocationCategoryIsNotVisible(cvObj.slug, cvObj.name, cvObj.id, _GASource + "_"));
                }
                else
                {
                    // The main view is hidden and the progress indicator is shown while the new
                    // location loads.
                    firstvisit = false;
                    stkMainView.IsVisible = false;
                    prgHomeSlider.IsVisible = true;

                    _sTitle = cvObj.name;
                    // The header is rebuilt so that its title shows the new city. The third Header
                    // argument is false only when callingPageName is "LeftMenu".
                    stkHeader.Children.Clear();
                    if (callingPageName == "LeftMenu")
                    {
                        stkHeader.Children.Add(objCardsLibrary.Header(_sTitle, pageName, false, LeftMenu_Click, null, Search_Click, null,false));
                    }
                    else
                    {
                        stkHeader.Children.Add(objCardsLibrary.Header(_sTitle, pageName, true, LeftMenu_Click, null, Search_Click, null,false));
                    }
                    
                    currentCityName = cvObj.name;
                    // When the page is not of city type, the view model is asked for the "city"
                    // list under the chosen id. Otherwise the city itself is loaded with its id,
                    // slug and coordinates.
                    if (!isCitytype)
                    {
                        searchVM.GetStatesListData("city", cvObj.id, string.Empty, string.Empty, folderName, cvObj.id, false,"");
                    }
                    else
                    {
                        LoadCity(currentId, currentSlug, currentLat, currentLong, cvObj.name);
                    }
                    // The popup is closed last, after the load has been started.
                    PopUpFeedSpam.IsVisible = false;
                    stkLayoutCityList.IsVisible = false;
                    stkPhotoGalleryCat.IsVisible = false;
                    stkVideoGalleryCat.IsVisible = false;
                    stkNewsNearByCat1.IsVisible = false;
                }
            }
            catch (Exception ex1)
            { }
        }
        /// <summary>
        /// Opens the shared popup with the city list as the only visible list. The panels are
        /// toggled together so that no other list shows alongside it.
        /// </summary>
        public void btnSelectCity_Click(object sender, EventArgs e)
        {
            try
            {
                PopUpFeedSpam.IsVisible = true;
                stkLayoutCityList.IsVisible = true;
                stkPhotoGalleryCat.IsVisible = false;
                stkVideoGalleryCat.IsVisible = false;
                stkNewsNearByCat1.IsVisible = false;
            }
            catch (Exception Ex) { }
        }


        /// <summary>
        /// The footer handlers share isFooterClick. The first tap sets it and navigates, and later
        /// taps do nothing while it stays true. Within this file the flag is only ever set.
        /// </summary>
        private void StkHome_Click(object sender, EventArgs e)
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
                    // Pushes a fresh HomePage on top. Unlike the Videos and States buttons, it
                    // does not remove the page below.
                    Navigation.PushAsync(new HomePage(""));
                }
                catch (Exception _exe) { }
            }
        }

        private async void StkTrending_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;
                //---GA---//
                try
                {
                    DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "Videos");
                }
                catch { }

                try
                {
                    // Removes the page just under this one before pushing, so the stack does not
                    // grow. For a stack [Home, Search, Location], Search is removed, leaving
                    // [Home, Location, Videos]. The Count check keeps index Count-2 in range.
                    if (this.Navigation.NavigationStack != null && this.Navigation.NavigationStack.Count >= 2) { this.Navigation.RemovePage(this.Navigation.NavigationStack[this.Navigation.NavigationStack.Count - 2]); }
                    // This push is awaited, so its exceptions reach the catch below.
                    await this.Navigation.PushAsync(new Videos("footer_"));
                }
                catch (Exception Ex)
                {}
            }
        }

        private void AddPost_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;

                //---GA---//
                try
                {
                    // The event is tracked as "States". The page opened is a CategoryPage with a
                    // fixed id, slug and title.
                    DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "States");
                }
                catch { }
                try
                {
                    if (this.Navigation.NavigationStack != null && this.Navigation.NavigationStack.Count >= 2) { this.Navigation.RemovePage(this.Navigation.NavigationStack[this.Navigation.NavigationStack.Count - 2]); }

                    Navigation.PushAsync(new CategoryPage("राज्य", false, "119", "state-news", "footer_"));
                }
                catch (Exception Ex)
                { }
            }
        }

        private void Notification_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;

                //---GA---//
                try
                {
                    DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "E-Paper");
                }
                catch { }
                try
                {
                    // Tracked as "E-Paper", this opens a WebViewPage with an empty argument. The
                    // push is not awaited.
                    Navigation.PushAsync(new WebViewPage(""));
                }
                catch (Exception Ex)
                { }
            }
        }

        private void UserProfile_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;

                //---GA---//
                try
                {
                    DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "Live TV");
                }
                catch { }
                try
                {
                    // Tracked as "Live TV". The flag check stops a quick double tap from pushing a
                    // second LiveTV page.
                    Navigation.PushAsync(new LiveTV());
                }
                catch (Exception Ex) { }
            }
        }

        /// <summary>
        /// Keeps the no-internet banner in step with the connectivity plugin. On reconnection the
        /// page reloads only when haveData is 0. It clears the content and breaking news, hides the
        /// main view, shows the progress indicator, sets isPullToRefresh and isPagingEnable, and
        /// calls GetData. Pages that already have data only lose the banner.
        /// </summary>
        private void Current_ConnectivityChanged(object sender, Plugin.Connectivity.Abstractions.ConnectivityChangedEventArgs e)
        {
            try
            {
                if (e.IsConnected)
                {
                    stkNoInternet.IsVisible = false;

                    if (haveData == 0)
                    {
                        stkContents.Children.Clear();
                        isPullToRefresh = true;
                        prgHomeSlider.IsVisible = true;
                        stkMainView.IsVisible = false;
                        stkBreakingNews.Children.Clear();
                        isPagingEnable = true;
                        GetData();
                    }
                }
                else
                {
                    stkNoInternet.IsVisible = true;
                }
            }
            catch { }
        }
        /// <summary>
        /// Hides the banner only. It reappears on the next connectivity change that reports no
        /// connection.
        /// </summary>
        private void btn_DismissNoInternet(object sender, EventArgs e)
        {
            stkNoInternet.IsVisible = false;
        }
    }

}
