/*
 * Builds a news section as a Xamarin.Forms layout from a list of stories: the first item becomes a
 * full-width lead card and every later item becomes a tile in a two-column grid. Each card is an
 * image grid with layers stacked in it, then a title. Every card's tap goes to the same item-click
 * handler. Any exception during the build is swallowed, and the method still returns its outer
 * stack.
 */
using Plugin.Connectivity;
using CalriNor.Controls;
using CalriNor.Model;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace CalriNor.Common
{
    
   public partial class CardsLibrary : ContentPage
    {
        #region 
        public StackLayout EODType3(List<NewsDetailsModel> list, EventHandler EODTypeCommentIcon_Click,  EventHandler EODTypeShareIcon_Click, EventHandler EODType2Item_Click, string sPage)
        {
            // Outer container that is returned. It only receives the finished section as the final
            // step, so an exception anywhere earlier (an empty or null list, a null sPage) yields
            // an empty stack rather than a half-built one.
            StackLayout mainStack = new StackLayout()
            {
                Spacing = 0
            };
            try
            {

                StackLayout sectionStack = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Padding = new Thickness(0, 0, 0, 0),
                    Spacing = 0
                };

                // The lead card is bound to the first item. With an empty list, list[0] throws
                // ArgumentOutOfRangeException here and the outer catch returns the empty
                // mainStack.
                StackLayout leadCard = new StackLayout
                {
                    BindingContext = list[0],
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Padding = new Thickness(0, 0, 0, 0)
                };

                // Every lead layer goes into this single grid cell, so later-added children draw
                // on top of earlier ones. The order is image, overlay, optional photo count,
                // optional play icon, then title.
                Grid leadImageGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };

                // The image's cache is invalidated first; the image is added whether or not that
                // invalidation has finished, and the overlay, title and icons are built as well.
                FFImageLoading.Forms.CachedImage.InvalidateCache(list[0].image, FFImageLoading.Cache.CacheType.All, true);
                {

                    // The zero cache duration and zero retry count mean the image is fetched fresh
                    // and not retried on failure. The height keeps a 16:9 ratio to the screen
                    // width; for a width of 320 it is 320 / 16 * 9 = 180.
                    var objImage = new FFImageLoading.Forms.CachedImage()
                    {
                        IsOpaque = true,
                        RetryCount = 0,
                        RetryDelay = 250,
                        CacheDuration = TimeSpan.FromSeconds(0),
                        DownsampleToViewSize = true,
                        Aspect = Aspect.AspectFill,
                        HeightRequest = (App.ScreenWidth) / 16 * 9
                    };
                    // The lead image source is assigned in a callback queued to the main thread,
                    // so it may be set after this method has returned. Any error from getImages
                    // there is swallowed and leaves the image empty.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        try
                        {
                            if (list[0] != null && list[0].image != null)
                            {
                                objImage.Source = getImages(list[0].image);
                            }
                        }
                        catch { }
                    });

                    leadImageGrid.Children.Add(objImage);
                }
                // Drawn over the lead photo and under the title; it is added after the photo so it
                // sits above it.
                var objImage2 = new FFImageLoading.Forms.CachedImage()
                {
                    IsOpaque = true,
                    Source = "overlay.png",
                    Aspect = Aspect.AspectFill
                };
                StackLayout leadTitleOverlay = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.EndAndExpand,
                    Padding = new Thickness(5, 0, 5, 5)
                };
                StackLayout leadTitleRow = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.End,
                    Padding = new Thickness(0, 0, 0, 0)
                };
                // White text limited to three lines over the overlay. The font size is 14 on iOS
                // and 16 on the other two platforms.
                ExtendedLabel lblLeadTitle = new ExtendedLabel
                {
                    Text = list[0].title,
                    Lines = 3,
                    BackgroundColor = Color.Transparent,
                    FontAttributes = FontAttributes.None,
                    HorizontalOptions = LayoutOptions.Fill,
                    TextColor = Color.FromHex("fff"),
                    FontSize = Device.OnPlatform<int>(14, 16, 16),
                    FontFamily = "k010"
                };
                leadTitleRow.Children.Add(lblLeadTitle);

                leadTitleOverlay.Children.Add(leadTitleRow);

                leadImageGrid.Children.Add(objImage2);
                // A photo-count badge is added only for content type ids "42" or "43" and a
                // non-blank photo_gallery_count.
                if (list[0].content_type_id == "43" || list[0].content_type_id == "42")
                {
                    if (!string.IsNullOrWhiteSpace(list[0].photo_gallery_count))
                    {
                        leadImageGrid.Children.Add(GetPhotoCount(list[0].photo_gallery_count));
                    }
                }
                FontAwesomeLabel lblPlayIcon = new FontAwesomeLabel
                {
                    Text = Controls.Icon.video_player,
                    TextColor = Color.White,
                    FontSize = 20,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    FontFamily = "fontello",
                };
                // The play icon shows for every card when sPage trims to "videopage", otherwise
                // only for items flagged IsVisibleVideoIcon. A null sPage throws here, and the
                // outer catch returns an empty result.
                if (sPage.Trim() == "videopage" || list[0].IsVisibleVideoIcon)
                {
                    leadImageGrid.Children.Add(lblPlayIcon);
                }

                // The title overlay is added last so it lies above the photo, overlay image and
                // icons. Its EndAndExpand option pushes it to the bottom of the image.
                leadImageGrid.Children.Add(leadTitleOverlay);

                leadCard.Children.Add(leadImageGrid);
                // The lead card's tap goes to the same handler as the grid tiles.
                var tapGestureRecognizer1 = new TapGestureRecognizer();
                tapGestureRecognizer1.Tapped += EODType2Item_Click;
                leadCard.GestureRecognizers.Add(tapGestureRecognizer1);
                sectionStack.Children.Add(leadCard);



                StackLayout gridHolder = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Padding = new Thickness(0, 0, 0, 0)

                };


                // Two equal star columns split the width evenly, with 10 units between tiles and
                // between rows.
                Grid storyGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    ColumnSpacing = 10,
                    Padding = new Thickness(0, 10, 0, 0),
                    RowSpacing = 10

                };

                ColumnDefinition colFirst = new ColumnDefinition
                {
                    Width = new GridLength(1,
                            GridUnitType.Star)
                };

                ColumnDefinition colThird = new ColumnDefinition
                {
                    Width = new GridLength(1,
                          GridUnitType.Star)
                };


                storyGrid.ColumnDefinitions.Add(colFirst);

                storyGrid.ColumnDefinitions.Add(colThird);

                // Only two Auto rows are declared here, while the loop keeps assigning rows by
                // tile index.
                RowDefinition rowFirst = new RowDefinition
                {
                    Height = GridLength.Auto
                };

                RowDefinition rowSecond = new RowDefinition
                {
                    Height = GridLength.Auto
                };

                storyGrid.RowDefinitions.Add(rowFirst);

                storyGrid.RowDefinitions.Add(rowSecond);

                // count is the zero-based tile position, kept separate from c, which starts at 1
                // because list[0] is the lead story.
                int count = 0;
                for (int c = 1; (c < list.Count); c++)
                {
                    // Each tile gets its own recognizer wired to the shared item handler.
                    var tapGestureRecognizer = new TapGestureRecognizer();
                    tapGestureRecognizer.Tapped += EODType2Item_Click;

                    // The tile is bound to its item. Its white background separates it from the
                    // page.
                    StackLayout storyTile = new StackLayout
                    {
                        BindingContext = list[c],
                        Padding = new Thickness(0, 0, 0, 0),
                        Spacing = 0,
                        HorizontalOptions = LayoutOptions.StartAndExpand,
                        VerticalOptions = LayoutOptions.StartAndExpand,
                        BackgroundColor = Color.White,

                    };

                    StackLayout tileBody = new StackLayout
                    {
                        HorizontalOptions = LayoutOptions.Fill,
                        VerticalOptions = LayoutOptions.StartAndExpand,
                        Padding = new Thickness(0, 0, 0, 0),
                        Spacing = 0
                    };
                    Grid tileImageGrid = new Grid
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(0, 0, 0, 0)
                    };
                    // Same rule as the lead story: a thumbnail, its photo count and its play icon
                    // appear whether or not invalidation has already finished.
                    FFImageLoading.Forms.CachedImage.InvalidateCache(list[c].image, FFImageLoading.Cache.CacheType.All, true);
                    {
                        // Thumbnails use a fixed height of 150 instead of the lead's screen-based
                        // 16:9 height, with the same no-cache, no-retry settings.
                        var objImage = new FFImageLoading.Forms.CachedImage()
                        {
                            IsOpaque = true,
                            RetryCount = 0,
                            RetryDelay = 250,
                            CacheDuration = TimeSpan.FromSeconds(0),
                            DownsampleToViewSize = true,
                            Aspect = Aspect.AspectFill,
                            HeightRequest = 150
                        };

                        // Unlike the lead image, the tile source is assigned immediately on the
                        // calling thread. A failing getImages leaves just that thumbnail empty
                        // without stopping the loop.
                        try
                        {
                            if (list[c] != null && list[c].image != null)
                            {
                                objImage.Source = getImages(list[c].image);
                            }
                        }
                        catch { }

                        tileImageGrid.Children.Add(objImage);
                        if (list[c].content_type_id == "43" || list[c].content_type_id == "42")
                        {
                            if (!string.IsNullOrWhiteSpace(list[c].photo_gallery_count))
                            {
                                tileImageGrid.Children.Add(GetPhotoCount(list[c].photo_gallery_count));
                            }
                        }
                        FontAwesomeLabel lblTilePlayIcon = new FontAwesomeLabel
                        {
                            Text = Controls.Icon.video_player,
                            TextColor = Color.White,
                            FontSize = 20,
                            HorizontalOptions = LayoutOptions.Center,
                            VerticalOptions = LayoutOptions.Center,
                            FontFamily = "fontello",
                        };
                        // The same rule as the lead card: every tile on the video page, otherwise
                        // per item.
                        if (sPage.Trim() == "videopage" || list[c].IsVisibleVideoIcon)
                        {
                            tileImageGrid.Children.Add(lblTilePlayIcon);
                        }
                        tileBody.Children.Add(tileImageGrid);
                    }
                    // The bottom padding is 5 on iOS and 10 on the other platforms.
                    StackLayout tileTitleRow = new StackLayout
                    {
                        HorizontalOptions = LayoutOptions.Fill,
                        VerticalOptions = LayoutOptions.Start,
                        Padding = Device.OnPlatform(new Thickness(10, 5, 10, 5), new Thickness(10, 5, 10, 10), new Thickness(10, 5, 10, 10))

                    };

                   

                    // Tile titles are black and capped at two lines, one less than the lead title.
                    ExtendedLabel News_Title = new ExtendedLabel
                    {
                        Text = list[c].title,
                        Lines = 2,
                        BackgroundColor = Color.Transparent,
                        FontAttributes = FontAttributes.None,
                        HorizontalOptions = LayoutOptions.Fill,
                        TextColor = Color.FromHex("000"),
                        FontSize = Device.OnPlatform<int>(14, 16, 16),
                        FontFamily = "k010"
                    };
                    storyTile.GestureRecognizers.Add(tapGestureRecognizer);
                    // A transparent 2-unit box that only adds space below the title.
                    BoxView tileSeparator = new BoxView
                    {
                        BackgroundColor = Color.Transparent,
                        HeightRequest = 2,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                    };
                    tileTitleRow.Children.Add(News_Title);
                    tileBody.Children.Add(tileTitleRow);

                    storyTile.Children.Add(tileBody);
                    storyTile.Children.Add(tileSeparator);

                    // Tiles fill left to right, then wrap to the next row. For example, list[3] is
                    // the third tile (count 2), so it goes to column 0, row 1; list[4] goes to
                    // column 1, row 1.
                    var colIndex = count % 2;
                    var rowIndex = count / 2;
                    storyGrid.Children.Add(storyTile, colIndex, rowIndex);
                    // count advances only after a tile is placed, keeping positions consecutive.
                    count = count + 1;
                }
                // Repeats the top padding already set when storyGrid was created.
                storyGrid.Padding = new Thickness(0, 10, 0, 0);
                // The grid is wrapped in its own stack below the lead card.
                gridHolder.Children.Add(storyGrid);

                sectionStack.Children.Add(gridHolder);

                // Adding the section to mainStack is the final step, so the caller sees the
                // section only if the whole build succeeded.
                mainStack.Children.Add(sectionStack);
            }
            catch { }
            // Returned whether or not building failed; callers cannot tell an empty result from a
            // build error.
            return mainStack;
        }
        #endregion
    }
}
