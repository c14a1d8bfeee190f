/*
 * Builds two Xamarin.Forms views in code. PhotoFullDetail_Multiple lays out a full-screen photo
 * viewer. An overlay image and a platform-specific zoomable photo share one grid cell. A bottom
 * strip holds the description, a separator, previous and next arrows around an "N of Total"
 * counter, and a share icon. A back arrow sits in the top-left corner, and the caller's handlers
 * are wired to tap gestures. TopicsDetail_User stacks a topic's photo, its name with key/value
 * sub-descriptions, and its description, adding each text section only when its text is present.
 * Both methods catch every exception and return the outer StackLayout with whatever had been added
 * to it before the failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using CalriNor.Controls;
using CalriNor.Model;
using System.Net.Http;
using System.Net.Http.Headers;
using FFImageLoading.Forms;

namespace CalriNor.Common
{
    public partial class CardsLibrary : ContentPage
    {
        /// <summary>
        /// Returns a StackLayout holding one grid in which three layers overlap in cell 0,0: the
        /// image grid, the bottom statistics strip aligned End, and the back arrow aligned Start.
        /// The previous and next arrow glyphs appear only when their handlers are non-null. The
        /// share tap is attached only when Share_Click is non-null, while the back tap is always
        /// attached. For example, current 3 with photoDetail.TotalCount 10 shows "3 of 10" between
        /// the arrows.
        /// </summary>
        public StackLayout PhotoFullDetail_Multiple(PhotoDetailsModel photoDetail, int current, EventHandler BackNavClick, EventHandler PrevItemClick, EventHandler NextItemClick, EventHandler StkLike_Click, EventHandler StkComment_Click, EventHandler Share_Click, EventHandler<PinchGestureUpdatedEventArgs> pinch_PinchUpdated, EventHandler<PanUpdatedEventArgs> pan_PanUpdated)
        {
            StackLayout MyStackLayout = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };

            try
            {
                // No row or column definitions are added, so every child lands in the single cell
                // and later children draw over earlier ones.
                Grid MyGrid = new Grid()
                {
                    Padding = new Thickness(0, 0, 0, 0),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                };


                // The overlay image is added first, so the zoomable photo added next draws above
                // it in the same cell.
                Grid ImageGrid = new Grid()
                {
                    BackgroundColor= Color.Transparent,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                };

                //overlay
                CachedImage ImageMainBanner = new CachedImage()
                {
                    IsOpaque = true,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Aspect = Aspect.AspectFill,
                    Source = "overlay.png",
                };
                ImageGrid.Children.Add(ImageMainBanner);

                // Only Android and iOS get a zoomable photo; on any other platform the image grid
                // holds just the overlay. new Uri throws when photoDetail.source is null or not an
                // absolute URI. That exception reaches the empty catch, and the method returns an
                // empty layout.
                if (Device.OS == TargetPlatform.Android)
                {
                    // UriImageSource with CachingEnabled false makes Xamarin.Forms fetch the photo
                    // again each time instead of reading its own image cache.
                    PinchToZoomContainer _pinchToZoomContainer = new PinchToZoomContainer
                    {
                        Content = new ExtendedImageZoom
                        {
                            Source = new UriImageSource
                            {
                                CachingEnabled = false,
                                Uri = new Uri(photoDetail.source)
                            },
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            VerticalOptions = LayoutOptions.FillAndExpand,
                        },
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HeightRequest = 200,
                        WidthRequest = 200
                    };

                    ImageGrid.Children.Add(_pinchToZoomContainer);
                }
                else if (Device.OS == TargetPlatform.iOS)
                {

                    // On iOS the photo is an FFImageLoading CachedImage with no retries and zero
                    // cache duration, downsampled to the view size. It is nested in a
                    // ZoomScrollView inside the same container type that Android uses.
                    PinchToZoomContainer _pinchToZoomContainer = new PinchToZoomContainer
                    {
                        Content = new ZoomScrollView
                        {
                            Content = new CachedImage
                            {
                                IsOpaque = true,
                                RetryCount = 0,
                                RetryDelay = 250,
                                CacheDuration = TimeSpan.FromSeconds(0),
                                DownsampleToViewSize = true,
                                Source = new UriImageSource
                                {
                                    CachingEnabled = false,
                                    Uri = new Uri(photoDetail.source)
                                },
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                VerticalOptions = LayoutOptions.FillAndExpand,
                            },
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            VerticalOptions = LayoutOptions.FillAndExpand,
                        },
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HeightRequest = 200,
                        WidthRequest = 200
                    };

                    ImageGrid.Children.Add(_pinchToZoomContainer);
                }

                //Bottom Detail StackLayout
                StackLayout stkStatistics = new StackLayout()
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.End,
                    Padding = new Thickness(0, 0, 0, 10),
                    BackgroundColor = Color.Transparent
                };

                var stkDescription = new StackLayout
                {
                    Padding = new Thickness(10, 0, 10, 10),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.End,
                };
                ExtendedLabel lblPhotoDescription = new ExtendedLabel()
                {
                    Text = photoDetail.description,
                    Lines = 3,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    BackgroundColor = Color.Transparent
                }; lblPhotoDescription.HorizontalOptions = LayoutOptions.Fill;
                lblPhotoDescription.TextColor = Color.FromHex("FFF");
                // Device.OnPlatform takes the iOS, Android and Windows Phone values in that order,
                // so this is 12 on iOS and 14 elsewhere.
                lblPhotoDescription.FontSize = Device.OnPlatform(12, 14, 14);
                lblPhotoDescription.FontFamily = "k010";
                // End replaces the CenterAndExpand from the initializer, just as Fill replaced
                // FillAndExpand on the initializer's closing line, so the description sits at the
                // bottom of its stack.
                lblPhotoDescription.VerticalOptions = LayoutOptions.End;
                stkDescription.Children.Add(lblPhotoDescription);
                stkStatistics.Children.Add(stkDescription);


                StackLayout stkSepretor = new StackLayout
                {
                    Padding = new Thickness(10, 0, 10, 0),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.End,
                };

                // This BoxView is 0.5 units high, so it draws a thin line between the description
                // and the controls row.
                BoxView viewSepretor = new BoxView()
                {
                    BackgroundColor = Color.FromHex("#ebebeb"),
                    HeightRequest = .5,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                };
                stkSepretor.Children.Add(viewSepretor);

                Grid MainGrid = new Grid()
                {
                    VerticalOptions = LayoutOptions.End,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(10, 5, 10, 5)
                };

                //Column 1
                ColumnDefinition FirstColumn = new ColumnDefinition() { Width = new GridLength(2, GridUnitType.Auto) };

                //Column2
                ColumnDefinition SecondColumn = new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Auto) };

                //Adding the Columns
                MainGrid.ColumnDefinitions.Add(FirstColumn);
                MainGrid.ColumnDefinitions.Add(SecondColumn);

                //Row1
                RowDefinition FirstRow = new RowDefinition { Height = GridLength.Auto };

                //Adding the Row
                MainGrid.RowDefinitions.Add(FirstRow);

                //Adding the Views
                //First Column Stack Layout for the Counts
                StackLayout stkLikesReactiosnCommentCounts = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };

                // The previous-arrow holder is added to the row even when PrevItemClick is null.
                // Its padding and size requests still reserve space, so the counter keeps its
                // position and only the arrow glyph is left out.
                StackLayout stkToal = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Center, Padding = new Thickness(17, 0, 0, 0), WidthRequest = 30, HeightRequest = 30 };
                // The font size is 18 on iOS, 20 on Android and 0 on Windows Phone, the same as
                // for the other arrow and share icons.
                FontAwesomeLabel lblTotal = new FontAwesomeLabel { Text = Controls.Icon.left_arrow, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, FontSize = Device.OnPlatform(18, 20, 0), 
                    TextColor = Color.White,
                    FontFamily = "fontello" };
                var tapGestureTotal = new TapGestureRecognizer();
                // Subscribing a null handler adds nothing, so when PrevItemClick is null the empty
                // holder ignores taps.
                tapGestureTotal.Tapped += PrevItemClick;
                stkToal.GestureRecognizers.Add(tapGestureTotal);
                if (PrevItemClick != null)
                {
                    stkToal.Children.Add(lblTotal);
                }
                stkLikesReactiosnCommentCounts.Children.Add(stkToal);
                StackLayout stkCurrentCounts = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Start, Padding = new Thickness(10, 0, 0, 0),  };
                // The counter text is built by string concatenation, so a null TotalCount would
                // show as "3 of ".
                ExtendedLabel lblCurrentCounts = new ExtendedLabel { Text = current + " of " + photoDetail.TotalCount, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Start, BackgroundColor = Color.Transparent };
                // These assignments override the Start and FillAndExpand options from the
                // initializer's layout settings.
                lblCurrentCounts.HorizontalOptions = LayoutOptions.Start;
                lblCurrentCounts.FontAttributes = FontAttributes.Bold;
                lblCurrentCounts.TextColor = Color.FromHex("FFF");
                lblCurrentCounts.FontSize = Device.OnPlatform(12, 14, 14);
                lblCurrentCounts.FontFamily = "k010";
                lblCurrentCounts.VerticalOptions = LayoutOptions.Start;
                stkCurrentCounts.Children.Add(lblCurrentCounts);
                stkLikesReactiosnCommentCounts.Children.Add(stkCurrentCounts);

                // The next arrow follows the same pattern as the previous arrow. The holder is
                // always added and tapped, but the glyph appears only when NextItemClick is
                // non-null.
                StackLayout stkMessageCounts = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Center, Padding = new Thickness(17, 0, 0, 0), WidthRequest = 30, HeightRequest = 30 };
                FontAwesomeLabel lblNextCounts = new FontAwesomeLabel
                {
                    Text = Controls.Icon.right_arrow,
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.Fill,
                    FontSize = Device.OnPlatform(18, 20, 0),
                    TextColor = Color.White,
                    FontFamily = "fontello"

                };

                var tapGestureNextCounts = new TapGestureRecognizer();
                tapGestureNextCounts.Tapped += NextItemClick;
                stkMessageCounts.GestureRecognizers.Add(tapGestureNextCounts);
                if (NextItemClick != null)
                {
                    stkMessageCounts.Children.Add(lblNextCounts);
                }
                stkLikesReactiosnCommentCounts.Children.Add(stkMessageCounts);

                // The counts row goes in column 0 and the share icon in column 1 of the grid's
                // single row.
                MainGrid.Children.Add(stkLikesReactiosnCommentCounts, 0, 0);
                //Second Column Stack Layout for the Counts
                StackLayout stkShareColumn = new StackLayout { VerticalOptions = LayoutOptions.Start, HorizontalOptions = LayoutOptions.End, Orientation = StackOrientation.Horizontal, Padding = new Thickness(20, 0, 0, 0) };
                FontAwesomeLabel lblShare = new FontAwesomeLabel
                {
                    Text = Controls.Icon.share,
                    FontSize = Device.OnPlatform(18, 20, 0),
                    TextColor = Color.White,
                    FontFamily = "fontello"
                };
                // The share icon is always shown, but tapping it does nothing unless Share_Click
                // was supplied.
                if (Share_Click != null)
                {
                    var tapShare = new TapGestureRecognizer();
                    tapShare.Tapped += Share_Click;
                    stkShareColumn.GestureRecognizers.Add(tapShare);
                }

                stkShareColumn.Children.Add(lblShare);
                MainGrid.Children.Add(stkShareColumn, 1, 0);

                // The separator and controls grid are appended after the description, which gives
                // the strip its top-to-bottom order.
                stkStatistics.Children.Add(stkSepretor);
                stkStatistics.Children.Add(MainGrid);

                // ImageGrid is added before the strip and the back arrow, so both draw over the
                // photo.
                MyGrid.Children.Add(ImageGrid);
                MyGrid.Children.Add(stkStatistics);


                // This holder is pinned to the top-left corner; its 20-unit top padding keeps the
                // arrow away from the top screen edge.
                StackLayout stBackNav = new StackLayout
                {
                    Padding = new Thickness(10, 20, 0, 0),
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Start,
                    HeightRequest = 20,
                    WidthRequest = 20
                };
                FontAwesomeLabel labelBackNav = new FontAwesomeLabel
                {
                    Text = Controls.Icon.left_arrow,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    FontSize = Device.OnPlatform(18, 20, 0),
                    WidthRequest = 50,
                    TextColor = Color.White,
                    FontFamily = "fontello"
                };
                stBackNav.Children.Add(labelBackNav);
                MyGrid.Children.Add(stBackNav);
                // The back tap is attached unconditionally. When BackNavClick is null the arrow
                // still shows, but taps do nothing.
                var tapGestureBackNav = new TapGestureRecognizer();
                tapGestureBackNav.Tapped += BackNavClick;
                stBackNav.GestureRecognizers.Add(tapGestureBackNav);


                // The grid is added as the last step, so any exception above leaves MyStackLayout
                // empty.
                MyStackLayout.Children.Add(MyGrid);

            }
            catch { }



            return MyStackLayout;
        }
        /// <summary>
        /// Returns a StackLayout that shows the topic photo first. The name and sub-description
        /// block follows only when name_lng is not blank, and then the description only when it is
        /// not blank. A null model yields an empty StackLayout. An exception yields the children
        /// added before it, because each child is attached to _stackMain as soon as it is built.
        /// </summary>
        public StackLayout TopicsDetail_User(TopicDetailModel objTopicDetailModel, EventHandler SubHeader_Click)
        {
            StackLayout _stackMain = new StackLayout()
            {
                Padding = new Thickness(0, 0, 0, 0),
            };

            try
            {
                if (objTopicDetailModel != null)
                {
                    Grid _gridMainDetail = new Grid()
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(0, 0, 0, 0),
                    };

                    // The photo view is always created. Its source is set once the cache
                    // invalidation task has finished.
                    var invalidateTask = CachedImage.InvalidateCache(objTopicDetailModel.photo, FFImageLoading.Cache.CacheType.All, true);
                    {
                        // CacheDuration of zero keeps FFImageLoading from keeping this photo in
                        // its cache. The 220 height and App.ScreenWidth only set the view's
                        // requested size, which is used even before a source is assigned.
                        CachedImage ImagePhoto = new CachedImage()
                        {
                            IsOpaque = true,
                            HeightRequest = 220,
                            WidthRequest = App.ScreenWidth,
                            CacheDuration = TimeSpan.FromSeconds(0),
                            DownsampleToViewSize = true,
                            Aspect = Aspect.AspectFill,
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            VerticalOptions = LayoutOptions.Start,
                        };

                        // The continuation runs once InvalidateCache completes, whether or not it
                        // faulted. It then switches to the main thread because view properties
                        // must be set there. A blank photo leaves the image without a source, so
                        // the view stays in the grid but shows nothing.
                        invalidateTask.ContinueWith(t => Device.BeginInvokeOnMainThread(() =>
                        {
                            if (!string.IsNullOrWhiteSpace(objTopicDetailModel.photo))
                            {
                                ImagePhoto.Source = getImages(objTopicDetailModel.photo);
                            }
                        }));

                        // The view is added right away, so the returned layout already contains it
                        // before its source is assigned by the continuation.
                        _gridMainDetail.Children.Add(ImagePhoto);
                    }
                    StackLayout _stackTopView = new StackLayout()
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.StartAndExpand,
                        Padding = new Thickness(10, 10, 10, 0)
                    };
                    StackLayout _stackTopItem = new StackLayout()
                    {
                        HorizontalOptions = LayoutOptions.StartAndExpand,
                        VerticalOptions = LayoutOptions.Start,
                        Padding = new Thickness(0, 0, 10, 0),                        
                    };
                    var lblTopName = new ExtendedLabel
                    {
                        Text = objTopicDetailModel.name_lng,
                        FontAttributes = FontAttributes.Bold,
                        FontFamily = "Montserrat-Regular",
                        FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(ExtendedLabel)),
                        HorizontalOptions = LayoutOptions.Start,
                        TextColor = Color.FromHex("000")

                    };
                    _stackTopItem.Children.Add(lblTopName);

                    _stackTopView.Children.Add(_stackTopItem);

                    // A null topicSubDescription skips the rows. Each entry becomes a vertical
                    // pair with zero spacing: the bold key with " :" appended, then its value. For
                    // example, key Size with value 10 shows "Size :" directly above "10".
                    if (objTopicDetailModel.topicSubDescription != null)
                    {
                        foreach (var itemTopic in objTopicDetailModel.topicSubDescription)
                        {
                            string subDescriptionKey = itemTopic.key + " :";
                            string subDescriptionValue = itemTopic.value;
                            StackLayout _stackSubDescription = new StackLayout()
                            {
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                VerticalOptions = LayoutOptions.StartAndExpand,
                                Spacing = 0
                            };

                            var lblSubDescriptionKey = new ExtendedLabel
                            {
                                Text = subDescriptionKey,
                                FontAttributes = FontAttributes.Bold,
                                FontFamily = "Montserrat-Regular",
                                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(ExtendedLabel)),
                                HorizontalOptions = LayoutOptions.Start,
                                TextColor = Color.FromHex("000")

                            };
                            var lblSubDescriptionValue = new ExtendedLabel
                            {
                                Text = subDescriptionValue,
                                FontFamily = "Montserrat-Regular",
                                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(ExtendedLabel)),
                                HorizontalOptions = LayoutOptions.Start,
                                TextColor = Color.FromHex("000")

                            };
                            _stackSubDescription.Children.Add(lblSubDescriptionKey);
                            _stackSubDescription.Children.Add(lblSubDescriptionValue);                           
                            


                            // The rows go into _stackTopView, so they are hidden together with the
                            // name whenever name_lng is blank.
                            _stackTopView.Children.Add(_stackSubDescription);
                           
                        }
                    }


                    _stackMain.Children.Add(_gridMainDetail);

                    if (!string.IsNullOrWhiteSpace(objTopicDetailModel.name_lng))
                    {
                        _stackMain.Children.Add(_stackTopView);
                    }

                    StackLayout _stackdescription = new StackLayout()
                    {
                        Padding = new Thickness(10, 0, 10, 0),
                        HorizontalOptions = LayoutOptions.StartAndExpand,
                        VerticalOptions = LayoutOptions.Start,
                    };

                    // The description label is built even when the text is blank; the check below
                    // decides whether it is shown.
                    var lblDescritpion = new ExtendedLabel()
                    {
                        Text = objTopicDetailModel.description,
                        TextColor = Color.FromHex("000"),
                        LineBreakMode = LineBreakMode.WordWrap,
                        FontSize = Device.OnPlatform(12, 14, 14),
                        FontFamily = "Lohit-Devanagari",
                        LineHeight = 4
                    };
                    _stackdescription.Children.Add(lblDescritpion);

                    if (!string.IsNullOrWhiteSpace(objTopicDetailModel.description))
                    {
                        _stackMain.Children.Add(_stackdescription);
                    }
                }
            }
            catch { }

            return _stackMain;
        }
    }
}
