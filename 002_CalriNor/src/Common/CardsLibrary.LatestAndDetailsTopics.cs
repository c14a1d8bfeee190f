/*
 * Builds two Xamarin.Forms card lists of tappable 280×200 image tiles from NewsDetailsModel items:
 * a vertical "latest" list with ad slots and a horizontal scrolling topic strip. Each tile is a
 * Grid layered from bottom to top: cached picture, optional video icon, optional photo-count
 * badge, then a bottom title panel over a dark backdrop. Pictures are fetched only after their
 * cache entry has been invalidated, and the source is assigned on the main thread. Both builders
 * catch every exception and return whatever layout was assembled up to that point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CalriNor.Model;
using FFImageLoading.Forms;
using CalriNor.Controls;

namespace CalriNor.Common
{
    public partial class CardsLibrary : ContentPage
    {
        /// <summary>
        /// Returns a vertical layout: an ad slot, an optional bold heading, then a single-column
        /// grid holding one tile per item in list order, with a second ad slot placed before the
        /// fifth tile. Every tile's tap raises PhotoGalleryItem_Click.
        /// </summary>
        public StackLayout Latest_Vertical(string CardTitle, EventHandler PhotoGalleryREcommendedItem_Click, EventHandler PhotoGalleryItem_Click, List<NewsDetailsModel> objVideoList)
        {
            var mainStackLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 10
            };
            // Any exception in the building steps is swallowed, so a failure part-way returns
            // mainStackLayout holding only the children already added (at least the top ad, if
            // that call succeeded).
            try
            {
                // The ad comes first, so it sits above the heading and the cards.
                mainStackLayout.Children.Add(CommonFunctions.AdReturn("abovelateststories"));
                var CardHolder = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                };
                // The heading is skipped for a null, empty or whitespace title, but CardHolder is
                // still added later, as an empty stack.
                if (!string.IsNullOrWhiteSpace(CardTitle))
                {
                    var CardHeadingStackLayout = new StackLayout
                    {
                        HorizontalOptions = LayoutOptions.StartAndExpand,
                        VerticalOptions = LayoutOptions.StartAndExpand
                    };
                    ExtendedLabel CardHeading = new ExtendedLabel { Text = CardTitle, BackgroundColor = Color.Transparent, FontAttributes = FontAttributes.Bold, HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.End, LetterSpacing = true };
                    CardHeading.TextColor = Color.FromHex("000");
                    // OnPlatform takes iOS, Android and Windows Phone values in that order, so the
                    // heading is 12 on iOS and 14 elsewhere.
                    CardHeading.FontSize = Device.OnPlatform<int>(12, 14, 14);
                    CardHeading.FontFamily = "Montserrat-Regular";
                    CardHeading.VerticalOptions = LayoutOptions.End;
                    CardHeadingStackLayout.Children.Add(CardHeading);
                    CardHolder.Children.Add(CardHeadingStackLayout);
                }
                var CardMainStackLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Padding = new Thickness(0, 0, 0, 0)
                };

                // One star-width column makes every tile and ad span the full width; rows are
                // appended per item inside the loop.
                Grid grid = new Grid
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    RowSpacing = 10,
                    ColumnSpacing=10,
                    Padding = new Thickness(0, 0, 0, 0)
                };
                var coldef1 = new ColumnDefinition();
                coldef1.Width = new GridLength(1, GridUnitType.Star);
                grid.ColumnDefinitions.Add(coldef1);
                // inCount is the next free grid row, not the item index; it runs one ahead of the
                // index once the ad row has been inserted.
                int inCount = 0;
                foreach (var item in objVideoList)
                {
                    // Auto height lets each row size to its tile's 200 height request, or to the
                    // ad.
                    var row0 = new RowDefinition();
                    row0.Height=GridLength.Auto;
                    grid.RowDefinitions.Add(row0);

                    // A separate recognizer per tile, all wired to the same handler; the handler
                    // receives the tapped grid as sender.
                    var ImgTapped = new TapGestureRecognizer();
                    ImgTapped.Tapped += PhotoGalleryItem_Click;
                    // The item is set as the tile's binding context, so the tap handler can
                    // recover which item was tapped from the sender.
                    Grid ImgGrid = new Grid
                    {
                        BindingContext = item,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        WidthRequest = 280,
                        HeightRequest = 200,
                    };
                    var ImgInfoStackLayout = new StackLayout
                    {
                        VerticalOptions = LayoutOptions.End,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                    };
                    // bg stacks the 0.8-opacity black overlay and the padded title in one cell, so
                    // the title text sits on a dark band the height of the text.
                    var bg = new Grid
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.End
                    };
                    var overlaybg = new Grid
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        BackgroundColor = Color.Black,
                        Opacity = 0.8
                    };
                    var border = new StackLayout
                    {
                        VerticalOptions = LayoutOptions.EndAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding=new Thickness(10,10,10,10)
                    };
                    // Only a null title is skipped; an empty title still adds a label.
                    if (item.title != null)
                    {
                        var label1 = new ExtendedLabel { Text = item.title, Lines=3,TextColor = Color.White, LineBreakMode = LineBreakMode.WordWrap, VerticalOptions = LayoutOptions.StartAndExpand, HorizontalOptions = LayoutOptions.StartAndExpand, FontFamily = "k010" };
                        label1.FontSize = Device.OnPlatform<int>(14, 16, 16);
                        border.Children.Add(label1);
                    }
                    bg.Children.Add(overlaybg);
                    bg.Children.Add(border);
                    ImgInfoStackLayout.Children.Add(bg);
                    // Only a null image URL skips the picture; for an empty or whitespace URL the
                    // invalidation still runs and the CachedImage is added but never gets a
                    // source.
                    if (item.image != null)
                    {
                        // The picture is always added. Its source is set once the invalidation
                        // task has completed.
                        var invalidateTask = CachedImage.InvalidateCache(item.image, FFImageLoading.Cache.CacheType.All, true);
                        {
                            // Zero retries and a zero cache duration, combined with the
                            // invalidation above, make the picture load fresh from its source each
                            // time a tile is built.
                            CachedImage ImgInner = new CachedImage
                            {
                                IsOpaque = true,
                                RetryCount = 0,
                                RetryDelay = 250,
                                CacheDuration = TimeSpan.FromSeconds(00),
                                DownsampleToViewSize = true,
                                Aspect = Aspect.AspectFill
                            };
                            // The source is assigned only after InvalidateCache finishes, so the
                            // load cannot be served from the entry being removed. ContinueWith may
                            // run off the UI thread, hence BeginInvokeOnMainThread before touching
                            // the view.
                            invalidateTask.ContinueWith(t => Device.BeginInvokeOnMainThread(() =>
                            {
                                // Checked again here because the outer test only rejects null.
                                if (!string.IsNullOrWhiteSpace(item.image))
                                {
                                    ImgInner.Source = getImages(item.image);
                                }
                            }));
                            ImgGrid.Children.Add(ImgInner);
                        }
                    }
                    // Exact string comparison; any other content_type_id, including null, gets no
                    // icon overlay.
                    if (item.content_type_id == "44")
                    {
                        var ImgInfoIconStackLayout = new StackLayout
                        {
                            VerticalOptions = LayoutOptions.CenterAndExpand,
                            HorizontalOptions = LayoutOptions.CenterAndExpand,
                        };
                        // Centred in the tile, and added after the picture so it draws on top of
                        // it.
                        var iconLabel = new FontAwesomeLabel() { Text = CalriNor.Controls.Icon.video_player, TextColor = Color.White, FontSize = 20, FontFamily = "fontello" };
                        ImgInfoIconStackLayout.Children.Add(iconLabel);
                        ImgGrid.Children.Add(ImgInfoIconStackLayout);
                    }
                    // The count badge comes from GetPhotoCount and is shown only for these two
                    // type ids and a non-blank count string.
                    if (item.content_type_id == "43" || item.content_type_id == "42")
                    {
                        if (!string.IsNullOrWhiteSpace(item.photo_gallery_count))
                        {
                            ImgGrid.Children.Add(GetPhotoCount(item.photo_gallery_count));
                        }
                    }
                    // Added last, so the title panel draws above the picture, icon and badge,
                    // anchored to the bottom by VerticalOptions.End.
                    ImgGrid.Children.Add(ImgInfoStackLayout);


                    ImgGrid.GestureRecognizers.Add(ImgTapped);
                    // Worked example: items 0–3 take rows 0–3 and leave inCount at 4; at item 4
                    // the ad takes row 4 and the item row 5; inCount never equals 4 again. With
                    // four or fewer items no second ad is shown.
                    if (inCount == 4)
                    {
                        // This row has no RowDefinition of its own, because definitions are only
                        // added once per item.
                        grid.Children.Add(CommonFunctions.AdReturn("after4tharticleoflatestnews"), 0, inCount);
                        inCount++;
                    }
                    grid.Children.Add(ImgGrid, 0, inCount);
                    inCount++;
                }

                // The grid is wrapped in a horizontal stack, then heading and cards are added
                // after the top ad.
                CardMainStackLayout.Children.Add(grid);
                mainStackLayout.Children.Add(CardHolder);
                mainStackLayout.Children.Add(CardMainStackLayout);
            }
            catch
            {
            }
            return mainStackLayout;
        }

        /// <summary>
        /// Returns a heading row followed by a horizontally scrolling strip of tiles built like the
        /// vertical list, but with name and photo fields, an image overlay, a flag-driven video
        /// icon and no ads. Every tile's tap raises PhotoGalleryItem_Click.
        /// </summary>
        public StackLayout DetailsTopics_Horizontal(string CardTitle, EventHandler PhotoGalleryREcommendedItem_Click, EventHandler PhotoGalleryItem_Click, EventHandler More_Click, List<NewsDetailsModel> list)
        {
            var mainStackLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,

            };
            try
            {
                
                // 15 units of top padding separate this block from the content above it.
                mainStackLayout.Padding = new Thickness(0, 15, 0, 0);
                // CardHolder is added even with no title, as an empty horizontal stack.
                var CardHolder = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.FillAndExpand,  VerticalOptions = LayoutOptions.StartAndExpand };
                var CardHeadingStackLayout = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.StartAndExpand, VerticalOptions = LayoutOptions.StartAndExpand, BackgroundColor = Color.Transparent };
                if (!string.IsNullOrWhiteSpace(CardTitle))
                {
                    ExtendedLabel CardHeading = new ExtendedLabel { Text = CardTitle, BackgroundColor = Color.Transparent, FontAttributes = FontAttributes.Bold, HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.End };
                    CardHeading.HorizontalOptions = LayoutOptions.Fill;
                    CardHeading.TextColor = Color.FromHex("000");
                    // Same per-platform sizes as the vertical list heading: 12 on iOS, 14 on the
                    // others.
                    CardHeading.FontSize = Device.OnPlatform<int>(12, 14, 14);
                    CardHeading.FontFamily = "Montserrat-Regular";
                    CardHeading.VerticalOptions = LayoutOptions.End;
                    CardHeadingStackLayout.Children.Add(CardHeading);
                    CardHolder.Children.Add(CardHeadingStackLayout);
                }
                // The scroll view gives the horizontal stack room to extend past the screen width;
                // each tile asks for 280 wide with 10 between tiles.
                var CardMainStackLayout = new ExtendedScrollView
                {
                    Orientation = ScrollOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand
                };
                var CardStackLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Padding = new Thickness(0, 0, 0, 0),
                    Spacing=10
                };
                
                // Tiles are appended left to right in list order; an empty list yields an empty
                // scroll strip under the heading.
                foreach (var item in list)
                {
                    var ImgTapped = new TapGestureRecognizer();
                    ImgTapped.Tapped += PhotoGalleryItem_Click;
                    Grid ImgGrid = new Grid
                    {
                        BindingContext = item,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        WidthRequest = 280,
                        HeightRequest = 200,
                    };
                    var ImgInfoStackLayout = new StackLayout
                    {
                        VerticalOptions = LayoutOptions.End,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                    };
                    var bg = new Grid
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.End
                    };
                    // Unlike the vertical list, the title backdrop is the bundled overlay.png
                    // image instead of a translucent colour.
                    var overlaybg = new CachedImage
                    {
                        IsOpaque=true,
                        Source = "overlay.png",
                        Aspect= Aspect.AspectFill
                    };
                    var border = new StackLayout
                    {
                        VerticalOptions = LayoutOptions.EndAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding=new Thickness(5,0,5,10)
                    };
                    // Here a name that is null, empty or only whitespace is skipped, and the label
                    // is centred rather than start-aligned.
                    if (item.name != null&&item.name.Trim()!="")
                    {
                        var label1 = new ExtendedLabel {  Text = item.name, Lines=3, TextColor = Color.White, LineBreakMode = LineBreakMode.WordWrap,  HorizontalOptions = LayoutOptions.CenterAndExpand, FontFamily = "k010" };
                        // 14 on every platform, unlike the vertical list's 14/16/16.
                        label1.FontSize = Device.OnPlatform<int>(14, 14, 14);
                        border.Children.Add(label1);
                    }

                    bg.Children.Add(overlaybg);
                    bg.Children.Add(border);
                    ImgInfoStackLayout.Children.Add(bg);
                    // Same deferred load as in the vertical list, keyed on photo: only a null URL
                    // skips the CachedImage, and a blank one leaves it without a source.
                    if (item.photo != null)
                    {
                        // As in the vertical list, the photo is always added and its source is set
                        // once the invalidation task has completed.
                        var invalidateTask = CachedImage.InvalidateCache(item.photo, FFImageLoading.Cache.CacheType.All, true);
                        {
                            CachedImage ImgInner = new CachedImage
                            {
                                IsOpaque = true,
                                RetryCount = 0,
                                RetryDelay = 250,
                                CacheDuration = TimeSpan.FromSeconds(00),
                                DownsampleToViewSize = true,
                                
                                Aspect = Aspect.AspectFill
                            };
                            // Again marshalled to the main thread, since the continuation can run
                            // on a pool thread.
                            invalidateTask.ContinueWith(t => Device.BeginInvokeOnMainThread(() =>
                            {
                                if (!string.IsNullOrWhiteSpace(item.photo))
                                {
                                    ImgInner.Source = getImages(item.photo);
                                }
                            }));
                            ImgGrid.Children.Add(ImgInner);
                        }
                    }

                    // The video icon depends on the model flag here, not on content_type_id "44"
                    // as in the vertical list.
                    if (item.IsVisibleVideoIcon)
                    {
                        var ImgInfoIconStackLayout = new StackLayout
                        {
                            VerticalOptions = LayoutOptions.CenterAndExpand,
                            HorizontalOptions = LayoutOptions.CenterAndExpand,
                        };

                        var iconLabel = new FontAwesomeLabel() { Text = CalriNor.Controls.Icon.video_player, TextColor = Color.White, FontSize = 20, FontFamily = "fontello" };
                        ImgInfoIconStackLayout.Children.Add(iconLabel);
                        ImgGrid.Children.Add(ImgInfoIconStackLayout);
                    }
                    // Same badge rule as the vertical list: type ids "43" or "42" with a non-blank
                    // count.
                    if (item.content_type_id == "43" || item.content_type_id == "42")
                    {
                        if (!string.IsNullOrWhiteSpace(item.photo_gallery_count))
                        {
                            ImgGrid.Children.Add(GetPhotoCount(item.photo_gallery_count));
                        }
                    }

                    // Added last so the title panel covers the picture and any icon or badge at
                    // the bottom of the tile.
                    ImgGrid.Children.Add(ImgInfoStackLayout);
                    ImgGrid.GestureRecognizers.Add(ImgTapped);
                    CardStackLayout.Children.Add(ImgGrid);
                }
                // The stack becomes the scroll view's single content child before both rows are
                // added to the result.
                CardMainStackLayout.Content = CardStackLayout;
                mainStackLayout.Children.Add(CardHolder);
                mainStackLayout.Children.Add(CardMainStackLayout);
            }
            catch { }
            // Returned even after a swallowed exception, possibly with only the heading row or
            // nothing added yet.
            return mainStackLayout;
        }
    }
}
