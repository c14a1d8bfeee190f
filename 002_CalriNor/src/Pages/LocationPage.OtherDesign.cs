/*
 * Keeps the location page's top header in step with scrolling and ties the page to a shared
 * location view model. The constructor and RefreshPageData both pass that view model the page's
 * state, district and city views and call GeoLocationRequest, so the view model drives those
 * views. While the detail-page banner setting is on, scrolling past 100 slides the header up and
 * shrinks its spacer to zero, and scrolling back near the top restores both. Two flags latch the
 * direction, so each animation starts once per crossing. RefreshPageData snaps the header back
 * without animation before scrolling to the top.
 */
using Plugin.Connectivity;
using CalriNor.CustomViewModels;
using Newtonsoft.Json.Converters;
using CalriNor.Helpers;
using CalriNor.Models;
using CalriNor.Models.APIResponse;
using CalriNor.Models.SqlITable;
using CalriNor.Services;
using CalriNor.Services.ServiceInterface;
using CalriNor.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Windows.Input;
using FFImageLoading.Forms;
using CalriNor.CustomViewModels;

namespace CalriNor.Pages
{
    public partial class LocationPage : ContentPage, INotifyPropertyChanged
    {


        #region defined Vairable

        /// <summary>
        /// Direction latches: DecreasingCount is true while the header is collapsed or collapsing,
        /// and IncreasingCount while it is expanded or expanding. Both start false, so the first
        /// scroll event near the top runs the expand animation once.
        /// </summary>
        bool IncreasingCount = false, DecreasingCount = false;

        List<AdMarkup> lstAdsmarkup = null;

        List<Country> lstCountry = null;


        List<List<Api_LocationList>> lstLocationList = null;

        bool isSelectCountryDialogOpen = false;

        public static int globalHeight = 0;

        bool hasSpotLight = false;

        private ICommand refreshCommand;


        

        #endregion

        public LocationPage()
        {
            InitializeComponent();
            BindingContext = FeedViewModel.GetInstance();
          BindingContext = LocationViewModel.GetInstance(Navigation);
            LocationViewModel.GetInstance(Navigation).GeoLocationRequest(stkMainView, StackInputState, StackStateHeaderLine, StackLayoutState, StackInputDistrict, StackCityHeaderLine, StackLayoutCity, lblSelectStateCity, lblSelectCity, opGrid);
        }


        void scrPage_Scrolled(object sender, ScrolledEventArgs e)
        {
            if (AppSetting.DETAIL_PAGE_BANNER == false)
                return;
            // Between ScrollY 5 and 100 nothing changes, which keeps the header from flickering as
            // the offset hovers around one threshold. For example, scrolling to 120 collapses the
            // header, scrolling back to 50 leaves it collapsed, and only a value below 5 expands
            // it.
            if (e.ScrollY > 100)
            {
                if (DecreasingCount == false)
                {
                    hasSpotLight = true;
                    IncreasingCount = false;
                    DecreasingCount = true;

                    iOShasSpotlight();
                    // Starting the slide from 0 makes the header move the full 70 units up, even
                    // if an expand animation was part way through.
                    stkTop.TranslationY = 0;
                    AnimationWhenScrolled(stkTop.TranslationY, -70, 500,
                        y =>
                        {
                            stkTop.TranslationY = y;

                        });
                    AnimationWhenScrolled(stkTopHeight.HeightRequest, 0, 500,
                        y =>
                        {
                            stkTopHeight.HeightRequest = y;
                        }, "ScrollViewHeightAnimation");
                }

            }

            if (e.ScrollY < 5 && IncreasingCount == false)
            {
                hasSpotLight = false;
                IncreasingCount = true;
                DecreasingCount = false;
                iOShasSpotlight();
                AnimationWhenScrolled(stkTop.TranslationY, 0, 500,
                    y =>
                    {
                        stkTop.TranslationY = y;

                    });


                AnimationWhenScrolled(stkTopHeight.HeightRequest, 60, 500,
                    y =>
                    {
                        stkTopHeight.HeightRequest = y;

                    }, "ScrollViewHeightAnimation");

            }

        }

        void AnimationWhenScrolled(double start, double end, uint length, Action<double> callback)
        {
            start = (double)(start);
            end = (double)(end);
            Animation animation = new Animation(callback, start, end);
            // The TranslationY animations share this handle name, so a new commit replaces a
            // running one; the HeightRequest animations use their own handle.
            animation.Commit(this, "ScrollViewAnimation", 16, length, Easing.Linear);
        }

        /// <summary>
        /// Takes a caller-chosen handle, so the height animation runs alongside the TranslationY
        /// one instead of replacing it. Both step every 16 ms with linear easing.
        /// </summary>
        private void AnimationWhenScrolled(double start, double end, uint length, Action<double> callback, string handle)
        {
            Animation animation = new Animation(callback, start, end);
            animation.Commit(this, handle, 16, length, Easing.Linear);
        }

        public double TopWidth
        {
            get; set;
        }


        #region RefreshData

        public void RefreshPageData()
        {
            // The header is reset directly here. The latches keep their values and change only in
            // scrPage_Scrolled.
            stkTop.TranslationY = 0;
            stkTopHeight.HeightRequest = 60;
            scrPage.ScrollToAsync(0, 0, true);
            var Model = LocationViewModel.GetInstance(Navigation);
            Model.GeoLocationRequest(stkMainView, StackInputState, StackStateHeaderLine, StackLayoutState, StackInputDistrict, StackCityHeaderLine, StackLayoutCity, lblSelectStateCity, lblSelectCity, opGrid);
            stkMainView.IsVisible = true;
        }

        #endregion

        #region Header Command

        [Obsolete]
        public void btnSearchClick(object sender, EventArgs e)
        {

        }

        #endregion



        

    }
}
