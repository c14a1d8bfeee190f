/*
 * Reloads the location page on pull-to-refresh. When the device is connected and no refresh is
 * already running, it clears every content stack, resets the paging counters and the key, and then
 * calls LoadCity or LoadState depending on isCitytype. When the device is offline, it hides the
 * progress indicator and clears isPullToRefresh, so the next connected pull reloads again.
 */
#pragma warning disable 0168
#pragma warning disable CS1998
#pragma warning disable 0219
using System.Net.Http.Headers;
using Xamarin.Forms;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using CalriNor.Common;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using FFImageLoading;
using FFImageLoading.Forms;

namespace CalriNor.Pages
{
    public partial class LocationPage : ContentPage, INotifyPropertyChanged
    {
        /// <summary>
        /// Runs on pull-to-refresh. While connected it reloads the page once, and
        /// isPullToRefresh stays true afterwards so later reconnects skip the reload until a
        /// disconnect resets it.
        /// </summary>
        private async Task ExecuteRefreshCommand()
        {
            // Any exception is swallowed here, so IsBusy, isPullToRefresh and the other flags keep
            // whatever values they had when the throw happened.
            try
            {
                if (CrossConnectivity.Current.IsConnected == true)
                {
                    // This guard is why a pull that arrives while IsBusy is true returns without
                    // touching the page.
                    if(IsBusy)
                        return;
                    if (!isPullToRefresh)
                    {						
                        IsBusy = true;
                        if (stkCatpopupLbl != null)
                            stkCatpopupLbl.Text = string.Empty;
                        // All six stacks are emptied, so the page starts blank before LoadCity or
                        // LoadState run.
                        stkContents.Children.Clear();
                        stkPhotoGallery.Children.Clear();
                        stkVideoGallery.Children.Clear();
                        stkBreakingNews.Children.Clear();
                        stkNearBy.Children.Clear();
                        stkLatestPaging.Children.Clear();
                        stkNoInternet.IsVisible = false;
                        // The paging counters go back to their starting values, _start at 1 and _i
                        // at 0, before the reload.
                        _start = 1;
                        _i = 0;
                        // On Android, IsBusy is cleared at once, which releases the guard above.
                        // On other platforms this method leaves IsBusy true.
                        if (Device.OS == TargetPlatform.Android)
                            IsBusy = false;
                        prg.IsVisible = true;
                        isPagingEnable = true;
                        isPullToRefresh = true;
                        // The key is reset to the same fixed value before every reload.
                        _key = "eod_location,full_horizontal_with_action_location,small_vertical_location_1";
                        // A city reload passes the coordinates and the city name, while a state
                        // reload needs only the id and the slug.
                        if (isCitytype)
                        {
                            LoadCity(currentId, currentSlug, currentLat, currentLong, currentCityName);
                        }
                        else
                        {
                            LoadState(currentId, currentSlug);
                        }
                    }
                    else
                    {
                        // Setting IsBusy true and then false raises two change notifications, and
                        // IsBusy always ends false on Android.
                        if (Device.OS == TargetPlatform.Android)
                        {
                            IsBusy = true;
                            IsBusy = false;
                        }
                    }
                }
                else
                {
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
    }
}
