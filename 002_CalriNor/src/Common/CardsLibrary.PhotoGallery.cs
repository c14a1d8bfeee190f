/*
 * Builds two photo-gallery cards as Xamarin.Forms view trees for a partial ContentPage. Both turn
 * a list of NewsDetailsModel items into 280x200 tiles that layer a cached image, optional badges
 * and a title overlay. PhotoGallery_Horizontal puts the tiles in one horizontally scrolling row
 * under a header. PhotoGallery_Vertical stacks them down a one-column grid and inserts ad banners
 * at fixed positions. In both methods each tile carries its item as BindingContext, and the
 * caller's tap handlers are attached as given. Each image source is assigned later on the main
 * thread through the shared getImages helper.
 */
using FFImageLoading;
using FFImageLoading.Cache;
using FFImageLoading.Forms;
using Plugin.Connectivity;
using CalriNor;
using CalriNor.Common;
using CalriNor.Controls;
using CalriNor.Model;
using Refractored.XamForms.PullToRefresh;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalriNor.Common
{
    public partial class CardsLibrary : ContentPage
    {
        #region Photo Gallery Horizontal
        /// <summary>
        /// Returns a stack holding a header row and a horizontal scroller of tiles. The item
        /// handler is wired to every tile and the category handler to the category selector.
        /// Header_Click, More_Click and PhotoGalleryREcommendedItem_Click are accepted but not
        /// attached here. A null list throws inside the try, so an empty stack comes back.
        /// </summary>
        public StackLayout PhotoGallery_Horizontal(string CardTitle, EventHandler Header_Click, EventHandler PhotoGalleryREcommendedItem_Click, EventHandler PhotoGalleryItem_Click, EventHandler More_Click, EventHandler PhotoGalleryCategory_Click, List<NewsDetailsModel> list,string catg = "")
        {
            // MainStack gets its two children only after every tile is built, so an exception
            // anywhere leaves it empty when it is returned.
            StackLayout MainStack = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };
            try
            {
                // Horizontal row that holds the title on the left and, when present, the category
                // selector on the right.
                StackLayout MainStackLayout = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.StartAndExpand };

                StackLayout HeaderLayout = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.StartAndExpand, VerticalOptions = LayoutOptions.StartAndExpand, BackgroundColor = Color.Transparent };

                // With a blank title the header row stays empty, and the category selector is
                // skipped even when catg is set.
                if (!string.IsNullOrWhiteSpace(CardTitle))
                {
                    ExtendedLabel HeaderTitle = new ExtendedLabel { Text = CardTitle, BackgroundColor = Color.Transparent,FontAttributes=FontAttributes.Bold, HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.End, LetterSpacing = true };
                    HeaderTitle.HorizontalOptions = LayoutOptions.Fill;
                    HeaderTitle.TextColor = Color.FromHex("000");
                    // Device.OnPlatform takes the iOS, Android and Windows Phone values in that
                    // order, so iOS gets 12 and the others get 14.
                    HeaderTitle.FontSize = Device.OnPlatform<int>(12, 14, 14);
                    HeaderTitle.FontFamily = "Montserrat-Regular";
                    HeaderTitle.VerticalOptions = LayoutOptions.End;
                    HeaderLayout.Children.Add(HeaderTitle);
                    MainStackLayout.Children.Add(HeaderLayout);
                    // The category selector appears only when both CardTitle and catg are
                    // non-blank.
                    if (!string.IsNullOrWhiteSpace(catg))
                    {
                        Grid vgrid = new Grid { HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.StartAndExpand };

                        StackLayout vstack = new StackLayout { Spacing = 3, Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.StartAndExpand, BackgroundColor = Color.Transparent, Padding=new Thickness(0,0,10,0) };

                        ExtendedLabel CategoryTitle = new ExtendedLabel { Text = catg, BackgroundColor = Color.Transparent, FontAttributes = FontAttributes.Bold, HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.End };
                        CategoryTitle.TextColor = Color.FromHex("000");
                        CategoryTitle.FontSize = Device.OnPlatform<int>(8, 10, 10);
                        CategoryTitle.FontFamily = "Montserrat-Regular";
                        FontAwesomeLabel moreicon = new FontAwesomeLabel { Text = Controls.Icon.down_arrorw, VerticalOptions = LayoutOptions.Center, FontSize = Device.OnPlatform<int>(6,9,0), Margin = new Thickness(0, 2, 0, 0),TextColor=Color.Black, FontFamily = "fontello" };
                        vstack.Children.Add(CategoryTitle);
                        vstack.Children.Add(moreicon);
                        vgrid.Children.Add(vstack);
                        // The tap is attached to vstack rather than vgrid, so only the
                        // label-and-arrow area responds.
                        TapGestureRecognizer vgesture = new TapGestureRecognizer();
                        vgesture.Tapped += PhotoGalleryCategory_Click;
                        vstack.GestureRecognizers.Add(vgesture);
                        MainStackLayout.Children.Add(vgrid);
                    }
                }

                // The whole row scrolls sideways, and each fixed 280-wide tile is separated from
                // the next by the stack's Spacing of 10.
                ExtendedScrollView mainscroll = new ExtendedScrollView { Orientation = ScrollOrientation.Horizontal, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.StartAndExpand };

                StackLayout scrolllayout = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Fill, VerticalOptions = LayoutOptions.StartAndExpand,Padding=new Thickness(0,0,0,0), Spacing = 10 };




                // Each item becomes one tile, in list order. An empty list yields just the header
                // and an empty scroller.
                foreach (var item in list)
                {
                    var captiontap = new TapGestureRecognizer();
                    captiontap.Tapped += PhotoGalleryItem_Click;
                    // The item is stored as BindingContext so the shared PhotoGalleryItem_Click
                    // handler can tell which tile was tapped from its sender.
                    Grid photogallerycontainer = new Grid { BindingContext = item, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, WidthRequest = 280,HeightRequest=200 };

                    StackLayout bottomLayout = new StackLayout { VerticalOptions = LayoutOptions.End, HorizontalOptions = LayoutOptions.FillAndExpand };
                    Grid overlayGrid = new Grid { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.End };
                    // overlay.png sits beneath the title text inside overlayGrid, and bottomLayout
                    // pins both to the tile's bottom edge.
                    CachedImage overlayImage = new CachedImage { IsOpaque = true, Source = "overlay.png", Aspect = Aspect.AspectFill };
                    StackLayout PhotoGalleryTitleStack = new StackLayout { VerticalOptions = LayoutOptions.EndAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, Padding = new Thickness(5, 0, 5, 10) };
                    ExtendedLabel PhotoGalleryTitle = new ExtendedLabel { Text = item.title, Lines = 3, TextColor = Color.White, LineBreakMode = LineBreakMode.WordWrap, HorizontalOptions = LayoutOptions.Fill, FontFamily = "k010", HorizontalTextAlignment = TextAlignment.Start };
                    PhotoGalleryTitle.FontSize = Device.OnPlatform<int>(14, 16, 16);
                    PhotoGalleryTitle.FontFamily = "k010";
                    PhotoGalleryTitleStack.Children.Add(PhotoGalleryTitle);
                    overlayGrid.Children.Add(overlayImage);
                    overlayGrid.Children.Add(PhotoGalleryTitleStack);
                    bottomLayout.Children.Add(overlayGrid);

                    // The cache entry is invalidated first, and the tile always gets an image view.
                    CachedImage.InvalidateCache(item.image, CacheType.All, true);
                    {
                        // With RetryCount 0 a failed load is not retried, and the zero
                        // CacheDuration sets no lifetime for this image's cache entry.
                        CachedImage ImgInner = new CachedImage { IsOpaque = true, RetryCount = 0, RetryDelay = 250, CacheDuration = TimeSpan.FromSeconds(0), DownsampleToViewSize = true, Aspect = Aspect.AspectFill };
                        // The source is set in a posted main-thread callback, so it is assigned
                        // after this method returns. Each foreach pass captures its own item, so
                        // every callback sees its own tile's image.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            if (!string.IsNullOrWhiteSpace(item.image))
                            {
                                ImgInner.Source = getImages(item.image);
                            }
                        });
                        // The image is added first, so the rating badge, the title overlay and the
                        // photo count, added later, draw on top of it.
                        photogallerycontainer.Children.Add(ImgInner);
                    }

                    // Rating text shows as a 25-high badge in the top-right corner. The
                    // 0.3-opacity black stack lies behind the label because it is added first.
                    if (!string.IsNullOrWhiteSpace(item.Rating))
                    {
                        Grid Rgrid = new Grid { VerticalOptions = LayoutOptions.Start, HorizontalOptions = LayoutOptions.End, HeightRequest = 25 };
                        StackLayout Rstack = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, BackgroundColor = Color.Black, Opacity = 0.3, Spacing = 0, Padding = new Thickness(0) };
                        ExtendedLabel Rlabel = new ExtendedLabel { Margin = new Thickness(5, 5, 5, 5), Text = item.Rating, TextColor = Color.White, FontFamily = "Montserrat-Light" };
                        Rlabel.FontSize = Device.OnPlatform<int>(10, 10, 10);
                        Rlabel.HorizontalOptions = LayoutOptions.Fill;
                        Rgrid.Children.Add(Rstack);
                        Rgrid.Children.Add(Rlabel);
                        photogallerycontainer.Children.Add(Rgrid);
                    }

                    // bottomLayout goes in after the image and rating, so its title overlay covers
                    // the lower part of the picture.
                    photogallerycontainer.Children.Add(bottomLayout);
                    photogallerycontainer.GestureRecognizers.Add(captiontap);


                    // The photo count badge is added only for content types "43" and "42", and
                    // only when a count string is present. Here it is added after the overlay, so
                    // it draws above it.
                    if ((item.content_type_id == "43") || (item.content_type_id == "42"))
                    {
                        if (!string.IsNullOrWhiteSpace(item.photo_gallery_count))
                        {
                            photogallerycontainer.Children.Add(GetPhotoCount(item.photo_gallery_count));
                        }
                    }
                    scrolllayout.Children.Add(photogallerycontainer);

                }
                mainscroll.Content = scrolllayout;

                // The header row sits above the scroller. Both are added only on the success path.
                MainStack.Children.Add(MainStackLayout);
                MainStack.Children.Add(mainscroll);

            }
            catch { }
            return MainStack;
        }
        #endregion


        #region Photo Gallery Vertical
        /// <summary>
        /// Builds a titled card whose tiles run down a one-column grid. Every tile is wired to
        /// PhotoGalleryItem_Click, and PhotoGalleryREcommendedItem_Click is accepted but not
        /// attached. Unlike the horizontal card, the title label is always created, even when
        /// CardTitle is blank.
        /// </summary>
        public StackLayout PhotoGallery_Vertical(string CardTitle, EventHandler PhotoGalleryREcommendedItem_Click, EventHandler PhotoGalleryItem_Click, List<NewsDetailsModel> objVideoList)
        {
            // As in the horizontal builder, MainStack stays empty if anything throws before its
            // children are added at the end.
            StackLayout MainStack = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };
            try
            {
                StackLayout MainStackLayout = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.StartAndExpand };

                StackLayout HeaderLayout = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.StartAndExpand, VerticalOptions = LayoutOptions.StartAndExpand };

                ExtendedLabel HeaderTitle = new ExtendedLabel { Text = CardTitle, BackgroundColor = Color.Transparent, FontAttributes = FontAttributes.Bold, HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.End, LetterSpacing = true };
                HeaderTitle.HorizontalOptions = LayoutOptions.Fill;
                HeaderTitle.TextColor = Color.FromHex("000");
                HeaderTitle.FontSize = Device.OnPlatform<int>(12, 14, 14);
                HeaderTitle.FontFamily = "Montserrat-Regular";
                HeaderTitle.VerticalOptions = LayoutOptions.End;

                HeaderLayout.Children.Add(HeaderTitle);

                MainStackLayout.Children.Add(HeaderLayout);

                StackLayout scrolllayout = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Fill, VerticalOptions = LayoutOptions.StartAndExpand, Padding = new Thickness(0, 0, 0, 0), Spacing = 10 };



                // Single star column, so every tile and ad fills the card's width. RowSpacing 10
                // separates consecutive rows.
                Grid vgrid = new Grid { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, RowSpacing = 10, ColumnSpacing = 10,Padding=new Thickness(0,5,0,0) };
                ColumnDefinition vcol = new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) };
                vgrid.ColumnDefinitions.Add(vcol);
                // i is the next free row index. It can run ahead of the item index because ad rows
                // take extra rows.
                int i = 0;
                foreach (var item in objVideoList)
                {
                    // One Auto row per item, plus one per ad, keeps row index i in step with the rows added.
                    RowDefinition rdefnition = new RowDefinition { Height = GridLength.Auto };
                    vgrid.RowDefinitions.Add(rdefnition);

                    var captiontap = new TapGestureRecognizer();
                    captiontap.Tapped += PhotoGalleryItem_Click;
                    // Same 280x200 tile and BindingContext scheme as the horizontal card.
                    Grid photogallerycontainer = new Grid { BindingContext = item, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, WidthRequest = 280, HeightRequest = 200 };

                    StackLayout bottomLayout = new StackLayout { VerticalOptions = LayoutOptions.End, HorizontalOptions = LayoutOptions.FillAndExpand };
                    // The title band is a fixed 65 high, with the 0.8-opacity black shade behind
                    // the text instead of an overlay image.
                    Grid overlayGrid = new Grid { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.End, HeightRequest = 65 };
                    Grid shadeGrid = new Grid { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, BackgroundColor = Color.Black, Opacity = 0.8 };
                    StackLayout PhotoGalleryTitleStack = new StackLayout { VerticalOptions = LayoutOptions.EndAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, Padding = new Thickness(5, 0, 5, 10) };
                    ExtendedLabel PhotoGalleryTitle = new ExtendedLabel { Text = item.title, Lines = 3, TextColor = Color.White, LineBreakMode = LineBreakMode.WordWrap, VerticalOptions = LayoutOptions.StartAndExpand, HorizontalOptions = LayoutOptions.CenterAndExpand, FontFamily = "k010" };
                    PhotoGalleryTitle.FontSize = Device.OnPlatform<int>(14, 16, 16);
                    PhotoGalleryTitleStack.Children.Add(PhotoGalleryTitle);
                    overlayGrid.Children.Add(shadeGrid);
                    overlayGrid.Children.Add(PhotoGalleryTitleStack);
                    bottomLayout.Children.Add(overlayGrid);

                    CachedImage.InvalidateCache(item.image, CacheType.All, true);
                    {
                        CachedImage ImgInner = new CachedImage { IsOpaque = true, RetryCount = 0, RetryDelay = 250, CacheDuration = TimeSpan.FromSeconds(0), DownsampleToViewSize = true, Aspect = Aspect.AspectFill };
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            if (!string.IsNullOrWhiteSpace(item.image))
                            {
                                ImgInner.Source = getImages(item.image);
                            }
                        });
                        photogallerycontainer.Children.Add(ImgInner);
                    }

                    // A centred play icon marks items whose IsVisibleVideoIcon flag is set. It is
                    // drawn above the image but below the title band.
                    if (item.IsVisibleVideoIcon)
                    {
                        StackLayout videoIconStack = new StackLayout { VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.CenterAndExpand };
                        FontAwesomeLabel videoIcon = new FontAwesomeLabel { Text = Controls.Icon.video_player, TextColor = Color.White, FontSize = 20, FontFamily = "fontello" };
                        videoIconStack.Children.Add(videoIcon);
                        photogallerycontainer.Children.Add(videoIconStack);
                    }

                    // Photo count badge, same rule as the horizontal card. Here it is added before
                    // bottomLayout, so the title band draws over it where they meet.
                    if ((item.content_type_id == "43") || (item.content_type_id == "42"))
                    {
                        if (!string.IsNullOrWhiteSpace(item.photo_gallery_count))
                        {
                            photogallerycontainer.Children.Add(GetPhotoCount(item.photo_gallery_count));
                        }
                    }

                    photogallerycontainer.Children.Add(bottomLayout);
                    photogallerycontainer.GestureRecognizers.Add(captiontap);

                    // Ads go before the third and sixth items (indexes 2 and 5). IndexOf returns
                    // the first equal entry, so this matches the loop position only when list
                    // entries are distinct.
                    if (objVideoList.IndexOf(item) == 2 || objVideoList.IndexOf(item) == 5)
                    {
                        // With no connection the ad and its extra row are skipped, and i stays
                        // equal to the tile's row.
                        if (CrossConnectivity.Current.IsConnected)
                        {
                            StackLayout HomeBottomAds = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Start };
                            var adBanner = new AdBanner();
                            adBanner.unitId = String.Empty;
                            adBanner.Size = AdBanner.Sizes.LargeBanner;
                            HomeBottomAds.Children.Add(adBanner);
                            adBanner.ParentControl = HomeBottomAds;
                            // The ad container is added hidden, and nothing in this method sets it
                            // visible.
                            HomeBottomAds.IsVisible = false;

                            // The ad gets its own Auto row i, and the tile goes in the next row.
                            vgrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                            vgrid.Children.Add(HomeBottomAds, 0, i);
                            i++;
                        }
                    }
                    // Trace with ads on: items 0 and 1 land in rows 0 and 1. Item 2's ad takes row
                    // 2 and the tile row 3. Items 3 and 4 take rows 4 and 5. Item 5's ad takes row
                    // 6 and the tile row 7. Row definitions are added in step, so eight exist at
                    // that point.
                    vgrid.Children.Add(photogallerycontainer, 0, i);
                    // i advances once per item, and once more for each ad row.
                    i++;
                }
                // The grid is wrapped in a horizontal stack rather than a scroll view, so this
                // method adds no scrolling of its own.
                scrolllayout.Children.Add(vgrid);
                MainStack.Children.Add(MainStackLayout);
                MainStack.Children.Add(scrolllayout);

            }
            catch { }
            // Returns the card with header and grid, or an empty stack if any step threw.
            return MainStack;
        }
        #endregion
    }
}
