/*
 * Builds a news block from a list of NewsDetailsModel items. The first two items become image
 * tiles side by side in a two-column grid, and each later item becomes a row with its title on the
 * left, a thumbnail on the right, and a thin separator below. EODType2 walks the list twice.
 * Between the two passes it removes the first two entries from the caller's list, so the second
 * pass starts at the third item and the caller keeps the shortened list. Every tile and row
 * carries its item as BindingContext and raises the supplied row handler when tapped, while image
 * sources are assigned later on the main thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using System.Net.Http;
using System.Net.Http.Headers;
using CalriNor.Controls;
using CalriNor.Model;
using CalriNor.ViewModel;
using Plugin.Connectivity;
using CalriNor.Pages;
using FFImageLoading;
using FFImageLoading.Forms;
using Refractored.XamForms.PullToRefresh;


namespace CalriNor.Common
{
    public partial class CardsLibrary : ContentPage
    {
        /// <summary>
        /// EODType2 Control
        /// </summary>
        /// <param name="list">datasource which will be use to populate the control</param>
        /// <param name="EODTypeCommentIcon_Click">event for comment icon</param>
        /// <param name="EODTypeShareIcon_Click">event for share icon</param>
        /// <param name="EODType2Item_Click">event for a row</param>
        /// <returns>Stacklayout</returns>
        public StackLayout EODType2(List<NewsDetailsModel> list, EventHandler EODTypeCommentIcon_Click, EventHandler EODTypeShareIcon_Click, EventHandler EODType2Item_Click, string sPage)
        {
            // Created outside the try block so there is always a stack to return, even when
            // building throws part way through.
            StackLayout MainStack = new StackLayout();

            try
            {
                // Sets the gap between the only two children added at the end: the tile area and
                // the list of rows.
                MainStack.Spacing = 10;

                // Horizontal wrapper whose only child is the tile grid, added after both loops
                // finish.
                StackLayout BackroundStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Padding = new Thickness(0, 0, 0, 0),
                    Spacing = 0,
                };


                #region Below Text Grid

                // Grid of tiles; the two star columns below split the width equally, less the
                // 10-unit ColumnSpacing between them.
                Grid BelowTextGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    ColumnSpacing = 10,
                    Padding = new Thickness(0, 0, 0, 0),
                };
                BelowTextGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                BelowTextGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                // A single Auto row is enough because the first loop stops after placing at most
                // two tiles, both on row 0.
                BelowTextGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                // Running tile position; it drives the column and row arithmetic at the end of
                // each pass.
                int count = 0;

                foreach (var item in list)
                {
                    // A new recognizer per tile, attached to BelowTextStack, so the handler's
                    // sender is that tile and its BindingContext is the item.
                    var tapGestureRecognizer = new TapGestureRecognizer();
                    tapGestureRecognizer.Tapped += EODType2Item_Click;

                    StackLayout BelowTextStack = new StackLayout
                    {
                        BindingContext = item,
                        Padding = new Thickness(0, 0, 0, 0),
                        Spacing = 0,
                    };

                    BelowTextStack.HorizontalOptions = LayoutOptions.StartAndExpand;
                    BelowTextStack.VerticalOptions = LayoutOptions.StartAndExpand;
                    BelowTextStack.BackgroundColor = Color.White;
                    // Device.OnPlatform takes iOS, Android and Windows Phone values in that order,
                    // so the tile asks for 200 units on iOS and 210 elsewhere.
                    BelowTextStack.HeightRequest = Device.OnPlatform(200, 210, 210);

                    StackLayout BelowTextInnerStack = new StackLayout
                    {
                        HorizontalOptions = LayoutOptions.Fill,
                        VerticalOptions = LayoutOptions.StartAndExpand,
                        Padding = new Thickness(0, 0, 0, 0),
                        Spacing = 0,
                    };


                    // With no row or column definitions every child lands in the same cell, so
                    // image, overlay, photo count and video icon overlap, later ones drawn over
                    // earlier ones.
                    Grid BelowTextInnerGrid = new Grid
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                    };

                    // The image's cache entries are invalidated before each build. The tile's
                    // image and overlays are added without waiting for that task to complete.
                    FFImageLoading.Forms.CachedImage.InvalidateCache(item.image, FFImageLoading.Cache.CacheType.All, true);
                    {
                        // One attempt with no retries and a zero CacheDuration; the fixed 150-unit
                        // height leaves the rest of the tile for the title.
                        var objImage = new CachedImage
                        {
                            IsOpaque = true,
                            RetryCount = 0,
                            RetryDelay = 250,
                            CacheDuration = TimeSpan.FromSeconds(0),
                            DownsampleToViewSize = true,
                            Aspect = Aspect.AspectFill,
                            HeightRequest = 150,
                        };
                        // The Source is assigned in a queued main-thread action, so the image
                        // starts empty; a null or blank image value leaves it without a Source.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            if (!string.IsNullOrWhiteSpace(item.image))
                            {
                                objImage.Source = getImages(item.image);
                            }
                        });

                        // Added after the photo in the same cell, so overlay.png is drawn over it
                        // and stretched to the same size.
                        var objOverLayImage = new CachedImage
                        {
                            IsOpaque = true,
                            Source = "overlay.png",
                            Aspect = Aspect.AspectFill
                        };


                        var innerTopStack = new StackLayout
                        {
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            VerticalOptions = LayoutOptions.EndAndExpand,
                            Padding = new Thickness(5, 0, 5, 5),

                        };


                        var objBoxView = new BoxView
                        {
                            BackgroundColor = Color.FromHex("fff"),
                            Opacity = 0.3,
                            HeightRequest = 1,
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            VerticalOptions = LayoutOptions.FillAndExpand
                        };

                        innerTopStack.Children.Add(objBoxView);

                        var innerStack = new StackLayout
                        {
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            Orientation = StackOrientation.Horizontal,
                            Padding = new Thickness(0, 0, 5, 0),
                        };

                        var otherStack = new StackLayout
                        {
                            BindingContext = item,
                            HorizontalOptions = LayoutOptions.Fill,
                            Orientation = StackOrientation.Horizontal,
                            Padding = new Thickness(5, 0, 0, 0),
                        };

                        // Font size is 18 on iOS, 20 on Android and 0 on Windows Phone, following
                        // OnPlatform's argument order.
                        FontAwesomeLabel shareIcon = new FontAwesomeLabel()
                        {
                            Text = Controls.Icon.share,
                            FontSize = Device.OnPlatform(18, 20, 0),
                            TextColor = Color.White,
                            FontFamily = "fontello"
                        };

                        var tapGestureRecognizerShareIcon = new TapGestureRecognizer();
                        // Forwards the tap unchanged, so the share handler receives otherStack as
                        // sender, whose BindingContext is the item.
                        tapGestureRecognizerShareIcon.Tapped += (o2, e2) =>
                        {
                            EODTypeShareIcon_Click.Invoke(o2, e2);
                        };

                        otherStack.GestureRecognizers.Add(tapGestureRecognizerShareIcon);

                        otherStack.Children.Add(shareIcon);

                        innerStack.Children.Add(otherStack);

                        innerTopStack.Children.Add(innerStack);


                        BelowTextInnerGrid.Children.Add(objImage);
                        BelowTextInnerGrid.Children.Add(objOverLayImage);

                        // The photo count is added only when content_type_id is exactly the string
                        // "43" or "42" and photo_gallery_count is not blank; the comparison is
                        // ordinal, so padded values do not match.
                        if (item.content_type_id == "43" || item.content_type_id == "42")
                        {
                            if (!string.IsNullOrWhiteSpace(item.photo_gallery_count))
                            {
                                BelowTextInnerGrid.Children.Add(GetPhotoCount(item.photo_gallery_count));
                            }
                        }

                        FontAwesomeLabel objCall = new FontAwesomeLabel()
                        {
                            Text = Controls.Icon.video_player,
                            TextColor = Color.White,
                            FontSize = 20,
                            HorizontalOptions = LayoutOptions.Center,
                            VerticalOptions = LayoutOptions.Center,
                            FontFamily = "fontello"
                        };

                        // On a page named "videopage" (after trimming, case-sensitive) every tile
                        // gets the video icon; otherwise only items with IsVisibleVideoIcon set
                        // get it. A null sPage throws here, which the catch block absorbs.
                        if (sPage.Trim() == "videopage" || item.IsVisibleVideoIcon)
                        {
                            BelowTextInnerGrid.Children.Add(objCall);
                        }
                    }

                    // Text area height is 50 on iOS and 60 elsewhere; added to the 150-unit image
                    // this gives 200 and 210, matching the tile's HeightRequest.
                    StackLayout textStack = new StackLayout
                    {
                        HeightRequest = Device.OnPlatform(50, 60, 60),
                        HorizontalOptions = LayoutOptions.Fill,
                        VerticalOptions = LayoutOptions.Start,
                        Padding = new Thickness(10, 5, 10, 10),
                    };

                    // Title shown under the tile image with Lines set to 2.
                    ExtendedLabel BelowTextLable = new ExtendedLabel
                    {
                        Text = item.title,
                        HorizontalOptions = LayoutOptions.Fill,
                        BackgroundColor = Color.Transparent,
                        TextColor = Color.FromHex("000"),
                        FontAttributes = FontAttributes.None,
                        FontSize = Device.OnPlatform(14, 16, 16),
                        Lines = 2,
                        FontFamily = "k010",
                    };

                    // Attached to the whole tile, so a tap on the image or the title raises
                    // EODType2Item_Click.
                    BelowTextStack.GestureRecognizers.Add(tapGestureRecognizer);
                    // Transparent 2-unit spacer that closes off the bottom of the tile.
                    var bottomBoxView = new BoxView
                    {
                        BackgroundColor = Color.Transparent,
                        HeightRequest = 2,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand
                    };
                    BelowTextInnerStack.Children.Add(BelowTextInnerGrid);
                    textStack.Children.Add(BelowTextLable);
                    BelowTextInnerStack.Children.Add(textStack);
                    BelowTextStack.Children.Add(BelowTextInnerStack);
                    BelowTextStack.Children.Add(bottomBoxView);

                    // Maps the tile position to a grid cell: count 0 gives column 0, row 0 and
                    // count 1 gives column 1, row 0.
                    int x = count % 2;
                    int y = count / 2;
                    BelowTextGrid.Children.Add(BelowTextStack, x, y);
                    count++;

                    // Stops after the element at index 1, so at most two tiles are built. IndexOf
                    // returns the first equal element, so with duplicate entries the stop depends
                    // on where the earliest equal element sits, not on the loop position.
                    if (list.IndexOf(item) == 1)
                    {
                        break;
                    }

                }




                #endregion

                // White container for the remaining rows; Spacing 10 separates each row grid from
                // its separator, and the top padding adds 10 units under the tiles.
                StackLayout scrollStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    BackgroundColor = Color.White,
                    Spacing = 10,
                    Padding = new Thickness(0, 10, 0, 0),
                };

                // Both removals are guarded, so a one-item list loses just that item and an empty
                // list is left alone. They change the caller's list itself, not a copy.
                if (list.Count > 0)
                {
                    list.RemoveAt(0);
                }

                if (list.Count > 0)
                {
                    list.RemoveAt(0);
                }

                // Every item left after the removals gets one row grid and one separator, in list
                // order.
                foreach (var item in list)
                {

                    var tapGestureRecognizer = new TapGestureRecognizer();
                    tapGestureRecognizer.Tapped += EODType2Item_Click;

                    #region Only Text  

                    var gridOnlyText = new Grid
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        ColumnSpacing = 10,
                        Padding = new Thickness(10, 0, 10, 0),
                    };
                    // Title column takes all the remaining width; the thumbnail column is fixed at
                    // 120 units.
                    gridOnlyText.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                    gridOnlyText.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(120) });

                    gridOnlyText.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                    // Holds the thumbnail at 80 units high, aligned to the end of its column.
                    var gridforImage = new Grid
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.End,
                        HeightRequest = 80,
                        Padding = new Thickness(0, 0, 0, 0),
                    };

                    // As with the tiles, the cache entries are invalidated and the thumbnail is
                    // added without waiting for that task to complete.
                    FFImageLoading.Forms.CachedImage.InvalidateCache(item.image, FFImageLoading.Cache.CacheType.All, true);
                    {
                        // Carries the item so the row handler can identify it when the thumbnail
                        // is tapped.
                        var stackLayoutForImage = new StackLayout { BindingContext = item };

                        var objImageInner = new CachedImage
                        {
                            IsOpaque = true,
                            RetryCount = 0,
                            RetryDelay = 250,
                            CacheDuration = TimeSpan.FromSeconds(0),
                            DownsampleToViewSize = true,
                            Aspect = Aspect.AspectFill,
                            HorizontalOptions=LayoutOptions.FillAndExpand,
                            VerticalOptions=LayoutOptions.FillAndExpand,
                        };
                        // Same deferred assignment as for the tiles: no Source when the image
                        // value is null or blank.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            if (!string.IsNullOrWhiteSpace(item.image))
                            {
                                objImageInner.Source = getImages(item.image);
                            }
                        });
                        // The same recognizer instance is also added to OnlyTextStack below, so a
                        // tap on either the thumbnail or the title raises the row handler.
                        stackLayoutForImage.GestureRecognizers.Add(tapGestureRecognizer);

                        var gridinner = new Grid
                        {
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                        };

                        // Children share one cell here too, so the video icon and photo count are
                        // stacked over the thumbnail.
                        gridinner.Children.Add(objImageInner);
                        FontAwesomeLabel objTutotialIcon = new FontAwesomeLabel()
                        {
                            Text = Controls.Icon.video_player,
                            TextColor = Color.White,
                            FontSize = 20,
                            HorizontalOptions = LayoutOptions.Center,
                            VerticalOptions = LayoutOptions.Center,
                            FontFamily="fontello"
                        };
                        // Same rule as for the tiles: every row on "videopage", otherwise only
                        // items flagged IsVisibleVideoIcon.
                        if (sPage.Trim() == "videopage" || item.IsVisibleVideoIcon)
                        {
                            gridinner.Children.Add(objTutotialIcon);
                        }

                        // Same content type and non-blank count check as for the tiles.
                        if (item.content_type_id == "43" || item.content_type_id == "42")
                        {
                            if (!string.IsNullOrWhiteSpace(item.photo_gallery_count))
                            {
                                gridinner.Children.Add(GetPhotoCount(item.photo_gallery_count));
                            }
                        }

                        stackLayoutForImage.Children.Add(gridinner);
                        gridforImage.Children.Add(stackLayoutForImage);
                    }

                    var gridStackForText = new StackLayout
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                    };

                    // Carries the item so a tap on the title reaches the handler with the right
                    // BindingContext.
                    var OnlyTextStack = new StackLayout { BindingContext = item };

                    // Row titles allow three lines against two in the tiles, since the row's title
                    // column is wider and the thumbnail is only 80 units high.
                    ExtendedLabel lblText = new ExtendedLabel
                    {
                        Text = item.title,
                        Lines = 3,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        BackgroundColor = Color.Transparent,
                        TextColor = Color.FromHex("000"),
                        FontAttributes = FontAttributes.None,
                        FontSize = Device.OnPlatform(14, 16, 16),
                        FontFamily = "k010",
                        LineHeight = 4,
                    };

                    OnlyTextStack.GestureRecognizers.Add(tapGestureRecognizer);
                    OnlyTextStack.Children.Add(lblText);
                    gridStackForText.Children.Add(OnlyTextStack);
                    // Text goes in column 0 and the thumbnail in column 1, both on the grid's
                    // single Auto row.
                    gridOnlyText.Children.Add(gridStackForText, 0, 0);
                    gridOnlyText.Children.Add(gridforImage, 1, 0);

                    // Uses the same 10-unit side padding as the row grid, so the separator lines
                    // up with the row content.
                    var innerTopStackStack = new StackLayout
                    {
                        Padding = new Thickness(10, 0, 10, 0),
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                    };

                    // Light grey line half a unit high used as the row divider.
                    var objBoxViewOnlyText = new BoxView
                    {
                        BackgroundColor = Color.FromHex("#ebebeb"),
                        HeightRequest = 0.5,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand

                    };



                    innerTopStackStack.Children.Add(objBoxViewOnlyText);
                    // Adds the row and then its separator, so every row, including the last, is
                    // followed by a line.
                    scrollStack.Children.Add(gridOnlyText);
                    scrollStack.Children.Add(innerTopStackStack);
                    #endregion
                }

                // The tile area and row list are attached only after both loops finish, so an
                // exception thrown earlier leaves MainStack without either of them.
                BackroundStack.Children.Add(BelowTextGrid);
                MainStack.Children.Add(BackroundStack);
                MainStack.Children.Add(scrollStack);
            }
            catch
            {
            }
            // Returned whether or not building succeeded; after a caught exception it is an empty
            // stack with Spacing already set.
            return MainStack;
        }
    }
}
