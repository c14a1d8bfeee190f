/*
 * Drives the location page's scroll behaviour. Each Scrolled event slides the header and footer
 * bars in or out. Near the bottom of the content, it loads more sections in stages: the first
 * qualifying scroll appends the photo gallery and the second appends the video gallery, each with
 * a news request; later ones request pages of latest items through the category view model. The
 * isloading flag is cleared before a page request and set again by the result handler, so only one
 * page request runs at a time. The IsBusy property, refresh command and change notification also
 * live here.
 */
using Plugin.Connectivity;
using CalriNor.Common;
using CalriNor.Interface;
using CalriNor.Model;
using CalriNor.ViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace CalriNor.Pages
{
    public partial class LocationPage : ContentPage, INotifyPropertyChanged
    {
        private async void scrPage_Scrolled(object sender, ScrolledEventArgs e)
        {
            try
            {
                CurrentScrollPosition = e.ScrollY;
                // Distance from the bottom at which loading starts, smaller on tablets. On a phone
                // with content height 3000, ScrollY 1900 gives 1900 + 1200 = 3100, which is past
                // 3000 and triggers loading.
                int extraHeight = 1200;
                if (Device.Idiom == TargetIdiom.Tablet) { extraHeight = 950; }
                // A negative value from overscroll counts as the top, so the bars return to their
                // resting position.
                if (e.ScrollY < 0 || e.ScrollY == 0)
                {
                    await stkHeaderMain.TranslateTo(0, 0, 70);
                    await stkfooterBar.TranslateTo(0, 0, 70);
                }
                else if (CurrentScrollPosition > PrvScrollPosition)
                {
                    // Scrolling down hides the bars: the header moves up 50 and the footer down
                    // 50, over 70 ms.
                    await stkHeaderMain.TranslateTo(0, -50, 70);
                    await stkfooterBar.TranslateTo(0, 50, 70);
                }
                else if (((ScrollView)sender).ContentSize.Height < (e.ScrollY + extraHeight))
                {
                    await stkHeaderMain.TranslateTo(0, -50, 70);
                    await stkfooterBar.TranslateTo(0, 50, 70);
                    IsScrolled = true;
                    if (!isPullToRefresh && CrossConnectivity.Current.IsConnected && _IsVisible)
                    { 
                        // _i counts gallery stages: 0 adds the photo gallery, 1 the video gallery,
                        // and after that the latest-items paging runs.
                        if (_i == 0)
                        {
                            _i++;
                            _IsVisible = false;
                            // The gallery container is added on the main thread before its data is
                            // requested.
                            Device.BeginInvokeOnMainThread(() => { stkContents.Children.Add(stkPhotoGallery); });
                            _photoVideoKey = "photo_gallery_location";
                            objHomePageViewModel.GetVideoPhotoGalleryData("photo_gallery_location", currentSlug, "location", folderName, _photoVideoKey, "", firstvisit);
                            _key = "small_vertical_location_2,small_vertical_location_3";
                            objHomePageViewModel.GetHomeNews(_key, "", currentId, "location", "", pageName, homeFeedtype, firstvisit, pageid);
                        }
                        else if (_i == 1)
                        {
                            _i++;
                            _IsVisible = false;
                            Device.BeginInvokeOnMainThread(() => { stkContents.Children.Add(stkVideoGallery); });
                            _photoVideoKey = "video_gallery_location";
                            objHomePageViewModel.GetVideoPhotoGalleryData("video_gallery_location", currentSlug, "location", folderName, _photoVideoKey, "", firstvisit);
                            _key = "small_vertical_engage_location_1,small_vertical_engage_location_2";
                            objHomePageViewModel.GetHomeNews(_key, "", currentId, "location", "", pageName, homeFeedtype, firstvisit, pageid);
                        }//Now On to Category Page Latest Paging
                        else if (_is_visible_on_front.Trim().ToLower() == "yes" && !IsBusy && CrossConnectivity.Current.IsConnected && isPagingEnable && !isPullToRefresh && _isData > 0 && isloading == true)
                        {
                            // The latest container is added only for the first page, so later
                            // pages append into the same container.
                            if (_start == 1)
                            {
                                stkContents.Children.Add(stkLatestPaging);
                            }
                            // The loader is added only if absent, so repeated triggers don't stack
                            // several loaders.
                            if (!stkContents.Children.Contains(stkLoader))
                            {
                                stkContents.Children.Add(stkLoader);
                            }
                            isloading = false;//on click event make it false and on paging data binder make it true
                            objCategoryPageViewModel.GetphotovideobycatlocData("", _cid, "location", "", "", _start, _limit, folderName, "PhotoVideobycatLoc", "");
                            // With _start 1 and _limit 10, the next request starts at 11.
                            _start = _start + _limit;
                        }
                    }
                }
                else if (((int)PrvScrollPosition) > CurrentScrollPosition)
                {
                    // Scrolling up shows both bars again.
                    await stkHeaderMain.TranslateTo(0, 0, 70);
                    await stkfooterBar.TranslateTo(0, 0, 70);

                }
                // Storing the position plus 100 means only a downward jump of more than 100 counts
                // as scrolling down. If the last event stored 600 and the next is at 580, the
                // near-bottom check is reached instead.
                PrvScrollPosition = CurrentScrollPosition + 100;
            }
            catch
            {

            }
        }

        void Popup_Close(object sender, EventArgs e)
        {
            PopUpFeedSpam.IsVisible = false;
        }

        /// <summary>
        /// Handles paging results; any event argument that is not a PhotoVideobyCatLocModel is
        /// ignored.
        /// </summary>
        void objCategoryPageViewModel_GetphotovideobycatlocHandle(object sender, EventArgs e)
        {
            try
            {
                PhotoVideobyCatLocModel objModels = e as PhotoVideobyCatLocModel;
                if (objModels != null)
                {
                    string titleVal = "LATEST NEWS";
                    // _firstcall grows on every non-null response, including empty ones, so only
                    // the first response gets the heading.
                    if (_firstcall > 0)
                    {
                        titleVal = "";
                    }
                    if (objModels.newsDetailsModel != null)
                    {
                        if (objModels.newsDetailsModel.Count > 0)
                        {
                            haveData = 1;
                            if (CrossConnectivity.Current.IsConnected)
                            {
                                stkNoInternet.IsVisible = false;
                            }
                            // Data received while offline still sets haveData back to 0.
                            if (!CrossConnectivity.Current.IsConnected)
                            {
                                haveData = 0;
                            }
                            if (stkContents.Children.Contains(stkLoader))
                            {
                                stkContents.Children.Remove(stkLoader);
                            }
                            // The batch size is kept in _isData, which the scroll handler requires
                            // to be above 0 before paging again.
                            _isData = objModels.newsDetailsModel.Count;
                            stkLatestPaging.Children.Add(objCardsLibrary.Latest_Vertical(titleVal, null, EodListItem_Click, objModels.newsDetailsModel));
                            // This reopens paging for the next scroll. An empty batch skips this
                            // line, so this handler leaves isloading false.
                            isloading = true;
                        }
                    }
                    _firstcall++;
                }
            }
            catch
            {

            }

        }

        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                // Setting the same value raises no notification.
                if (isBusy == value) return;
                isBusy = value;
                OnPropertyChanged("IsBusy");
            }
        }
        public ICommand RefreshCommand
        {
            get
            {
                // The command is created on first access and cached afterwards.
                return refreshCommand ?? (refreshCommand = new Command(async () => await ExecuteRefreshCommand()));
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Without subscribers, the notification is skipped.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged == null)
                return;

            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
