/*
 * Builds two home-screen card views from lists of NewsDetailsModel items. Each method copies the
 * items into HomeModel entries on a new SwitcherPageViewModel and sets it as the binding context
 * of an outer StackLayout, so the child views inherit it. It then puts a carousel and pager
 * indicator from CarouselMethod into a Grid. BreakingNews puts a fixed red "BREAKING NEWS" label
 * block to the left of the carousel and, for more than one item, moves the carousel on every three
 * seconds while the card has a parent. EODType1and4 also sets gallery-count and video flags per
 * item and requests half the screen width. Exceptions raised while building the layout are caught
 * and the layout built so far is still returned.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.Xaml;
using CalriNor.Model;
using CalriNor.ViewModel;
using CalriNor.Controls;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using FFImageLoading.Forms;



namespace CalriNor.Common
{
    public partial class CardsLibrary : ContentPage
    {
        #region BreakingNew
        /// <summary>
        /// Designs the BreakingNews card in Home.
        /// Objects per row: Equal to screen width.
        /// Cpntent: Title.
        /// </summary>
        /// <returns>Horizontal Stack Layout</returns>
        public StackLayout BreakingNews(List<NewsDetailsModel> objList, string GASource)
        {
            SwitcherPageViewModel switchPage = new SwitcherPageViewModel();
            switchPage.Pages = new List<HomeModel>();
            StackLayout slLayout;
            Grid Layout;
            // A null or empty list leaves Pages empty, but the layout below is still built.
            if (objList != null && objList.Count > 0)
            {
                foreach (NewsDetailsModel obj in objList)
                {
                    switchPage.Pages.Add(new HomeModel
                    {
                        ID = obj.id,
                        Title = obj.title,
                        Slug = obj.slug,
                        content_type_id = obj.content_type_id,
                        story_id = obj.story_id,
                        GASource = GASource
                    });
                }
            }

            slLayout = new StackLayout()
            {
                Padding = new Thickness(0, 0, 10, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            // The grid leaves room for the 90-wide label block requested below and the 10-unit
            // right padding of slLayout; with ScreenWidth 400 the grid requests 290.
            Layout = new Grid()
            {
                Padding = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                WidthRequest = App.ScreenWidth - 110
            };

            try
            {
                // The binding context is set before any child is added, so every child view added
                // below inherits switchPage.
                slLayout.BindingContext = switchPage;

                var carouselBuilder = new CarouselMethod();
                var pagesCarousel = carouselBuilder.CreateBreakingNewsCarousel();

                Layout.Children.Add(pagesCarousel);

                // A pager indicator is only added when there is more than one item to page
                // through.
                if (objList.Count > 1)
                {
                    var pagercontainer3 = carouselBuilder.CreateBreakingPagerIndicatorContainer();

                    StackLayout pLayout = new StackLayout()
                    {
                        HorizontalOptions = LayoutOptions.EndAndExpand,
                        VerticalOptions = LayoutOptions.EndAndExpand,
                        BackgroundColor = Color.Transparent,
                        Spacing = 0,
                        Padding = new Thickness(10, 10, 10, 2)
                    };
                    pLayout.Children.Add(pagercontainer3);

                    Layout.Children.Add(pLayout);
                }

                StackLayout bottomStrip = new StackLayout()
                {
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Start,
                    WidthRequest = 90,
                    HeightRequest = 50,
                    BackgroundColor = Color.FromHex("#b71709")
                };
                StackLayout strip = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Spacing = 0
                };

                var lblHeadText1 = new ExtendedLabel()
                {

                    FontFamily = "Montserrat-Regular",
                    FontAttributes = FontAttributes.Bold,
                    HorizontalTextAlignment = TextAlignment.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    Text = "BREAKING",
                    TextColor = Color.White,
                    LetterSpacing = true
                };
                var lblHeadText2 = new ExtendedLabel()
                {

                    FontFamily = "Montserrat-Regular",
                    FontAttributes = FontAttributes.Bold,
                    HorizontalTextAlignment = TextAlignment.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    Text = "NEWS",
                    TextColor = Color.White,
                    LetterSpacing = true
                };

                // Device.OnPlatform takes the iOS, Android and Windows Phone values in that order;
                // all three are 11, so both labels get size 11 on every platform.
                lblHeadText1.FontSize = Device.OnPlatform(11, 11, 11);
                lblHeadText2.FontSize = Device.OnPlatform(11, 11, 11);

                strip.Children.Add(lblHeadText1);
                strip.Children.Add(lblHeadText2);
                bottomStrip.Children.Add(strip);

                // slLayout is horizontal, so this order puts the label block on the left and the
                // carousel grid on its right.
                slLayout.Children.Add(bottomStrip);
                slLayout.Children.Add(Layout);

                if (objList.Count > 1 && pagesCarousel != null)
                {
                    // The timer starts from the carousel's index at build time; CurrentIndex and
                    // timerRunning are captured, so tick and both timer starts share them.
                    int CurrentIndex = pagesCarousel.SelectedIndex;
                    bool timerRunning = false;
                    Func<bool> tick = null;
                    tick = () =>
                    {
                        // Returning false stops the Device.StartTimer loop. Clearing timerRunning
                        // lets the PropertyChanged handler below start a new timer if the card
                        // gets a parent again.
                        if (slLayout.Parent == null)
                        {
                            timerRunning = false;
                            return false;
                        }
                        // Wraps around at the last item: with 3 items the index goes 0, 1, 2, 0, 1
                        // and so on.
                        CurrentIndex = CurrentIndex == objList.Count - 1 ? 0 : CurrentIndex + 1;
                        pagesCarousel.SelectedIndex = CurrentIndex;
                        return true;
                    };
                    Device.BeginInvokeOnMainThread(
                    () =>
                    {
                        // Fires every 3 seconds while the card has a parent. The timer stops once
                        // the card is removed and starts again if the card is attached again.
                        timerRunning = true;
                        Device.StartTimer(new TimeSpan(0, 0, 3), tick);
                    });
                    // Restarts the timer when the card is given a parent again. The timerRunning
                    // check keeps a second timer from starting while one is still running.
                    slLayout.PropertyChanged += (s, e) =>
                    {
                        if (e.PropertyName == "Parent" && slLayout.Parent != null && !timerRunning)
                        {
                            timerRunning = true;
                            Device.StartTimer(new TimeSpan(0, 0, 3), tick);
                        }
                    };
                }

            }
            catch
            {

            }

            // Returned even if an exception cut the build short, so a caller may get a card that
            // is missing some of its children.
            return slLayout;
        }

        #endregion

        #region EODType1and4
        /// <summary>
        /// Designs the EODType1and4 cards in Home
        /// Objects per row: 2
        /// Cpntent: Has Title, Image
        /// </summary>
        /// <returns>Horizontal Stack Layout</returns>
        public StackLayout EODType1and4(List<NewsDetailsModel> list, string sPage, string GAsource)
        {
            SwitcherPageViewModel switchPage = new SwitcherPageViewModel();
            switchPage.Pages = new List<HomeModel>();
            StackLayout slLayout;
            Grid Layout;

            if (list != null && list.Count > 0)
            {
                foreach (NewsDetailsModel obj in list)
                {
                    // Shows one less than the gallery count: "5" gives 4 and the label "+4", while
                    // "0" or a blank value gives 0. Convert.ToInt16 throws on a non-numeric value,
                    // and since this loop runs before the try block, that exception reaches the
                    // caller.
                    int iCount = string.IsNullOrWhiteSpace(obj.photo_gallery_count) ? 0 : Convert.ToInt16(obj.photo_gallery_count) == 0 ? 0 : Convert.ToInt16(obj.photo_gallery_count) - 1;
                    bool bGallayCount = false; bool bVideoThumb = false;
                    // The photo gallery count is made visible only for content types "43" and
                    // "42", and only when the count is neither blank nor "0".
                    if (obj.content_type_id == "43" || obj.content_type_id == "42")
                    {
                        if (!string.IsNullOrWhiteSpace(obj.photo_gallery_count) && obj.photo_gallery_count != "0")
                        {
                            bGallayCount = true;
                        }
                    }
                    // Content type "44" turns on the video thumbnail instead; an item of any other
                    // type has both flags false.
                    if (obj.content_type_id == "44")
                    {
                        bVideoThumb = true;
                    }
                    switchPage.Pages.Add(new HomeModel
                    {
                        ID = obj.id,
                        Title = obj.title,
                        ImageSource = obj.image == null ? "" : obj.image,
                        ImageSourcebg = "overlay.png",
                        FontFamily = "k010",
                        Slug = obj.slug,
                        content_type_id = obj.content_type_id,
                        sPageName = sPage,
                        photo_gallery_count = "+" + iCount,
                        VisibilityPhotoGalleryCount = bGallayCount,
                        VisibilityVideoThumbnail = bVideoThumb,
                        GASource = GAsource
                    });
                }
            }
            // No orientation is set here, so this card stacks vertically.
            slLayout = new StackLayout()
            {
                Padding = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Layout = new Grid()
            {
                Padding = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };
            try
            {
                slLayout.BindingContext = switchPage;
                // Half the screen width, so two of these cards fit in one row; with ScreenWidth
                // 400 each requests 200.
                slLayout.WidthRequest = App.ScreenWidth / 2;

                var carouselBuilder = new CarouselMethod();
                var pagesCarousel = carouselBuilder.CreatePagesCarousel();
                var pagercontainer3 = carouselBuilder.CreatePagerIndicatorContainer();
                Layout.Children.Add(pagesCarousel);

              
                // Unlike BreakingNews, the pager indicator is added whatever the item count, even
                // for a single item or an empty list.
                StackLayout pLayout = new StackLayout()
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.EndAndExpand,
                    BackgroundColor = Color.Transparent,
                    Spacing = 0,
                    Padding = new Thickness(10, 0, 10, 10)
                };
                pLayout.Children.Add(pagercontainer3);
                Layout.Children.Add(pLayout);

                slLayout.Children.Add(Layout);
            }

            catch
            {

            }

            // As in BreakingNews, the layout is returned even when the try block stopped early.
            return slLayout;
        }
        #endregion
    }
}
