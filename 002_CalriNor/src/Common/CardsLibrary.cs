/*
 * Builds Xamarin.Forms view trees for rows of news cards that scroll sideways. Each row is a title
 * header above an ExtendedScrollView, and the scroll view holds a horizontal StackLayout with one
 * tile per NewsDetailsModel. The caller supplies every tap handler, and the methods only wire
 * them. Header taps carry storyId as the recognizer's CommandParameter, item taps land on views
 * whose BindingContext is the item, and the result of GetStkMore is appended after the last item
 * when its conditions hold. Thumbnails use FFImageLoading's CachedImage with a zero cache
 * duration, and their sources are assigned on the main thread. Both methods catch every exception
 * and still return their outer layout, which stays empty unless the build reached its final lines.
 */
using System;
using System.Collections.Generic;
using CalriNor.Model;
using Xamarin.Forms;
using FFImageLoading.Cache;
using FFImageLoading.Forms;
using CalriNor.Controls;
using System.Linq;

namespace CalriNor.Common
{
    public partial class CardsLibrary : ContentPage
    {
        
        /// <summary>
        /// Creates the horizontal card with header and horizontal scroller
        /// </summary>
        /// <returns>The horizontal card.</returns>
        /// <param name="CardTitle">Card title.</param>

        public StackLayout HorizontalCard(string CardTitle, EventHandler Header_Click, EventHandler HorizontalItem_Click, EventHandler More_Click, List<NewsDetailsModel> list, string display_name_url, string url_type, string storyId,string _is_visible_on_front)
        {
            // stk gets its two children only at the end of the try block. Any exception during the
            // build, such as a null list reaching the foreach, lands in the empty catch, and the
            // caller gets an empty StackLayout instead of a partial card.
            StackLayout stk = new StackLayout();
            
            try
            {
                StackLayout stkHeader = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Orientation = StackOrientation.Horizontal,
                };
                StackLayout stkSectionTitle = new StackLayout()
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Orientation = StackOrientation.Horizontal
                };


                // A null or whitespace-only title becomes an empty string, and other titles are
                // trimmed, so "  Top News " shows as "Top News". Device.OnPlatform takes iOS,
                // Android and Windows Phone values in that order, giving 12 on iOS and 14
                // elsewhere.
                ExtendedLabel lblSectionTitle = new ExtendedLabel
                {
                    Text = CardTitle != null && CardTitle.Trim() != "" ? CardTitle.Trim() : "",
                    BackgroundColor = Color.Transparent,
                    FontAttributes = FontAttributes.Bold,
                    HorizontalOptions = LayoutOptions.Fill,
                    TextColor = Color.FromHex("000"),
                    FontSize = Device.OnPlatform(12,14,14),
                    FontFamily = "Montserrat-Regular",
                    VerticalOptions = LayoutOptions.End,
                    LetterSpacing = true
                };

                // With zero height and IsVisible false, this label is never seen. It only carries
                // display_name_url as Text and url_type as ClassId inside the title stack, where
                // code walking the header's children can read them. In this method it is added
                // whether or not the header is tappable.
                ExtendedLabel lbldisplay_name_url = new ExtendedLabel
                {
                    Text = display_name_url,
                    BackgroundColor = Color.Transparent,
                    ClassId = url_type
                };
                lbldisplay_name_url.HeightRequest = 0;
                lbldisplay_name_url.IsVisible = false;

                // Add text label in header stack layot
                stkSectionTitle.Children.Add(lblSectionTitle);
                stkSectionTitle.Children.Add(lbldisplay_name_url);
                // The header becomes tappable only when a handler is given and display_name_url is
                // non-blank; otherwise the title stays plain text.
                if (Header_Click != null && !string.IsNullOrWhiteSpace(display_name_url))
                {
                   // The story id rides on the recognizer as CommandParameter, which Xamarin.Forms
                   // hands to Tapped handlers as TappedEventArgs.Parameter.
                   var HeaderContainerTapGesture = new TapGestureRecognizer
                    {
                        CommandParameter = storyId
                    };
                    HeaderContainerTapGesture.Tapped += Header_Click;
                    stkSectionTitle.GestureRecognizers.Add(HeaderContainerTapGesture);



                    // Only a tappable header gets the _is_visible_on_front string as its
                    // BindingContext, so a handler reading the tapped view's BindingContext finds
                    // that value. A header without a tap handler keeps whatever context it
                    // inherits.
                    stkSectionTitle.BindingContext = _is_visible_on_front;

                }
                StackLayout stkSectionWatchMore = new StackLayout()
                {
                    Padding = new Thickness(0, 0, 10, 0),
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Orientation = StackOrientation.Horizontal
                };

                
                stkHeader.Children.Add(stkSectionTitle);
                stkHeader.Children.Add(stkSectionWatchMore);
                ExtendedScrollView scrollView = new ExtendedScrollView();
                scrollView.Orientation = ScrollOrientation.Horizontal;
                scrollView.HorizontalOptions = LayoutOptions.FillAndExpand;
                scrollView.VerticalOptions = LayoutOptions.StartAndExpand;

                StackLayout NewsCardContainer = new StackLayout();
                NewsCardContainer.Orientation = StackOrientation.Horizontal;
                NewsCardContainer.HorizontalOptions = LayoutOptions.FillAndExpand;
                NewsCardContainer.VerticalOptions = LayoutOptions.StartAndExpand;
                NewsCardContainer.Padding = new Thickness(0, 0, 0, 0);
                NewsCardContainer.Spacing = 10;
                // An empty list adds no tiles and no trailing tile, leaving the header above an
                // empty scroller.
                foreach (NewsDetailsModel item in list)
                {
                    // A new recognizer is made for each item, and all of them forward to the
                    // shared HorizontalItem_Click. The handler tells items apart through the
                    // tapped view, whose BindingContext is the item.
                    var tapGestureRecognizer = new TapGestureRecognizer();
                    tapGestureRecognizer.Tapped += HorizontalItem_Click;

                    var itemContainer = new StackLayout
                    {
                        HorizontalOptions = LayoutOptions.StartAndExpand,
                        VerticalOptions = LayoutOptions.StartAndExpand,
                        BackgroundColor = Color.White,
                    };
                    // A single item gets a slightly wider tile. One item gives 300, and two or
                    // more give 280 each, with the container's spacing of 10 between tiles.
                    if(list.Count>1)
                    {
                        itemContainer.WidthRequest = 280;
                    }else
                    {
                        itemContainer.WidthRequest = 300;
                    }



                    // The tile body carries the item as BindingContext, so anything reading it
                    // from a tapped view gets the NewsDetailsModel.
                    StackLayout stackLaout = new StackLayout
                    {
                        BindingContext = item,
                        HorizontalOptions = LayoutOptions.Fill,
                        VerticalOptions = LayoutOptions.StartAndExpand,
                        Padding = new Thickness(0,0,0,0),
                        BackgroundColor = Color.White
                    };

                    // Children added to this grid without row or column settings share its single
                    // cell and are drawn in insertion order. The image goes in first, so any badge
                    // added after it lies on top.
                    Grid _grdImage = new Grid()
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand
                    };


                    // The cache invalidation is started without waiting for it, and the image and
                    // its photo-count or video badge are always added.
                    CachedImage.InvalidateCache(item.image, CacheType.All, true);
                    {

                        // A failed load is not retried (RetryCount 0), and DownsampleToViewSize
                        // scales the bitmap to the 150-high view it fills with AspectFill.
                        var objImage = new CachedImage
                        {
                            IsOpaque = true,
                            HeightRequest = 150,
                            RetryCount = 0,
                            RetryDelay = 250,
                            CacheDuration = TimeSpan.FromSeconds(0),
                            DownsampleToViewSize = true,
                            TransparencyEnabled = false,
                            Aspect = Aspect.AspectFill
                        };
                        // The source is assigned on a later main-thread pass, after the image is
                        // already in the grid. The lambda captures the foreach variable, which C#
                        // gives a new copy per iteration, so each callback sees its own item. A
                        // blank item.image leaves the image without a source, keeping the 150-high
                        // space empty.
                        Device.BeginInvokeOnMainThread(
                       () =>
                       {
                           if (!string.IsNullOrWhiteSpace(item.image))
                           {
                               objImage.Source = getImages(item.image);
                           }
                       }
                   );


                        _grdImage.Children.Add(objImage);

                        // Only the two ids tested here can get a count badge, and only when
                        // photo_gallery_count is non-blank; the badge view comes from
                        // GetPhotoCount.
                        if (item.content_type_id == "43" || item.content_type_id=="42")//Photo
                        {
                            if (!string.IsNullOrWhiteSpace(item.photo_gallery_count))
                            {
                                _grdImage.Children.Add(GetPhotoCount(item.photo_gallery_count));
                            }
                        }
                        if (item.content_type_id == "44")//Video
                        {
                            // This stack expands to the grid cell and centres itself, so the white
                            // icon sits in the middle of the thumbnail.
                            StackLayout stkVideo = new StackLayout
                            {
                                VerticalOptions = LayoutOptions.CenterAndExpand,
                                HorizontalOptions = LayoutOptions.CenterAndExpand,
                            };
                            FontAwesomeLabel lblVideo = new FontAwesomeLabel();
                            lblVideo.Text = Controls.Icon.video_player; 
                            lblVideo.TextColor = Color.White;
                            lblVideo.FontSize = 20;
                            lblVideo.FontFamily = "fontello";
                            stkVideo.Children.Add(lblVideo);
                            _grdImage.Children.Add(stkVideo);
                        }



                    }
                    // The title strip requests a height of 45, padded 10 on the sides and 5 above
                    // and below. It also carries the item as BindingContext, because it receives
                    // the same tap recognizer.
                    var stkMainContainer = new StackLayout
                    {
                        BindingContext = item,
                        HeightRequest = 45,
                        HorizontalOptions = LayoutOptions.Fill,
                        VerticalOptions = LayoutOptions.StartAndExpand,
                        Padding = new Thickness(10, 5, 10, 5)
                    };

                    ExtendedLabel _title = new ExtendedLabel
                    {
                        Text = item.title,
                        Lines = 3,
                        BackgroundColor = Color.Transparent,
                        FontAttributes = FontAttributes.None,
                        HorizontalOptions = LayoutOptions.Fill,
                        TextColor = Color.FromHex("000"),
                        FontSize = Device.OnPlatform(14,16,16),
                        FontFamily = "k010"
                    };
                    // This transparent 2-high BoxView under each tile only adds a gap below the
                    // card body.
                    var boxview = new BoxView
                    {
                        BackgroundColor = Color.Transparent,
                        HeightRequest = 2,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand
                    };

                    stackLaout.Children.Add(_grdImage);
                    // The same recognizer instance is attached to both the tile body and the title
                    // strip nested inside it, so a tap on either region reaches
                    // HorizontalItem_Click.
                    stackLaout.GestureRecognizers.Add(tapGestureRecognizer);
                    stkMainContainer.Children.Add(_title);
                    stkMainContainer.GestureRecognizers.Add(tapGestureRecognizer);
                    stackLaout.Children.Add(stkMainContainer);
                    itemContainer.Children.Add(stackLaout);
                    itemContainer.Children.Add(boxview);
                    NewsCardContainer.Children.Add(itemContainer);

                    // The trailing tile follows the item that equals list.Last() by reference, so
                    // it closes the row. It is gated on Header_Click and display_name_url, the
                    // same test as the header tap, and More_Click is passed on as given. If the
                    // last object also appears earlier in the list, the tile is appended after
                    // each occurrence.
                    if (Header_Click != null && !string.IsNullOrWhiteSpace(display_name_url) && item == list.Last())
                    {

                        NewsCardContainer.Children.Add(GetStkMore(More_Click, CardTitle, display_name_url, url_type, storyId));
                    }

                }

                
                // The header and scroller are attached only after every tile is built, with the
                // header above.
                scrollView.Content = NewsCardContainer;
                stk.Children.Add(stkHeader);
                stk.Children.Add(scrollView);
            }
            catch { }
            return stk;
        }



        /// <summary>
        /// Creates the horizontal card with header and horizontal scroller for video
        /// </summary>
        /// <returns>The horizontal card.</returns>
        /// <param name="Cardtitle">Card title.</param>
        public StackLayout HorizontalCard_Video(string Cardtitle, EventHandler Header_Click, EventHandler VideoItem_Click, EventHandler More_Click, List<NewsDetailsModel> list, string display_name_url, string url_type, string storyId)
        {
            // main is filled only at the end of the try block. A failure anywhere, such as a null
            // list, returns this empty layout, which still fills and expands in both directions.
            StackLayout main = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            try
            {

                StackLayout stkHeader = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Orientation = StackOrientation.Horizontal,
                };
                StackLayout stkSectionTitle = new StackLayout()
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Orientation = StackOrientation.Horizontal,
                };
                // Cardtitle is used untrimmed here. The assignments below override the
                // initializer, leaving the label Fill-aligned with the same font, colour and size
                // rules as the section strip.
                ExtendedLabel lblSectionTitle = new ExtendedLabel
                {
                    Text = Cardtitle,
                    BackgroundColor = Color.Transparent,
                    FontAttributes = FontAttributes.Bold,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.End,
                    LetterSpacing = true
                };

                lblSectionTitle.HorizontalOptions = LayoutOptions.Fill;
                lblSectionTitle.TextColor = Color.FromHex("000");
                lblSectionTitle.FontSize = Device.OnPlatform(12, 14, 14);
                lblSectionTitle.FontFamily = "Montserrat-Regular";
                lblSectionTitle.VerticalOptions = LayoutOptions.End;

                stkSectionTitle.Children.Add(lblSectionTitle);

                // As in the section strip, the header is tappable only with a handler and a
                // non-blank display_name_url, and storyId travels as the CommandParameter.
                if (Header_Click != null && !string.IsNullOrWhiteSpace(display_name_url))
                {
                    var HeaderContainerTapGesture = new TapGestureRecognizer
                    {
                        CommandParameter = storyId
                    };
                    HeaderContainerTapGesture.Tapped += Header_Click;
                    stkSectionTitle.GestureRecognizers.Add(HeaderContainerTapGesture);



                    // In this method the hidden carrier label exists only for a tappable header.
                    // It is added to stkHeader ahead of stkSectionTitle, so it becomes the
                    // header's first child, not a child of the title stack.
                    ExtendedLabel lbldisplay_name_url = new ExtendedLabel
                    {
                        Text = display_name_url,
                        BackgroundColor = Color.Transparent,
                        ClassId = url_type
                    };
                    lbldisplay_name_url.HeightRequest = 0;
                    lbldisplay_name_url.IsVisible = false;
                    stkHeader.Children.Add(lbldisplay_name_url);

                }
                stkHeader.Children.Add(stkSectionTitle);

                ExtendedScrollView scrollView = new ExtendedScrollView();
                scrollView.Orientation = ScrollOrientation.Horizontal;
                scrollView.HorizontalOptions = LayoutOptions.FillAndExpand;
                scrollView.VerticalOptions = LayoutOptions.StartAndExpand;

                StackLayout NewsCardContainer = new StackLayout();
                NewsCardContainer.Orientation = StackOrientation.Horizontal;
                NewsCardContainer.HorizontalOptions = LayoutOptions.Fill;
                NewsCardContainer.VerticalOptions = LayoutOptions.StartAndExpand;
                NewsCardContainer.Padding = new Thickness(0, 0, 0, 0);
                NewsCardContainer.Spacing = 10;

                // An empty list leaves the scroller empty and adds no trailing tile.
                foreach (NewsDetailsModel item in list)
                {

                    var tapGestureRecognizer = new TapGestureRecognizer();
                    tapGestureRecognizer.Tapped += VideoItem_Click;

                    // Each tile is a fixed 280 by 200 grid. The grid carries the item as
                    // BindingContext and holds the tap recognizer, so VideoItem_Click can reach
                    // the item through the tapped grid.
                    var _grdImage = new Grid()
                    {
                        BindingContext = item,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        WidthRequest = 280,
                        HeightRequest = 200,
                    };

                    // stkVideo is the bottom band of the tile. VerticalOptions End pins it to the
                    // grid's bottom, and it holds the overlay image with the title over it.
                    var stkVideo = new StackLayout
                    {
                        VerticalOptions = LayoutOptions.End,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                    };
                    FontAwesomeLabel lblVideo = new FontAwesomeLabel();
                    lblVideo.Text = Controls.Icon.video_player; 
                    lblVideo.TextColor = Color.White;
                    lblVideo.FontSize = 20;
                    lblVideo.HorizontalOptions = LayoutOptions.Center;
                    lblVideo.VerticalOptions = LayoutOptions.Center;
                    lblVideo.FontFamily = "fontello";

                    Grid _grdImage_video = new Grid()
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand
                    };

                    // The overlay uses a fixed file-name source and the image's default caching,
                    // unlike the thumbnail below.
                    var ImgOverlay = new CachedImage
                    {
                        IsOpaque = true,
                        Source = "overlay.png",
                        Aspect = Aspect.AspectFill,
                    };

                    var TitleContainer = new StackLayout
                    {
                        VerticalOptions = LayoutOptions.EndAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(5, 0, 5, 10)
                    };
                    // The title wraps at word boundaries and is limited to three lines, in white
                    // so it reads over the overlay.
                    ExtendedLabel lblVideoTitle = new ExtendedLabel
                    {
                        Text = item.title,
                        Lines = 3,
                        TextColor = Color.White,
                        LineBreakMode = LineBreakMode.WordWrap,
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                    };
                    lblVideoTitle.FontFamily = "k010";
                    lblVideoTitle.FontSize = Device.OnPlatform(14, 16, 16);
                    TitleContainer.Children.Add(lblVideoTitle);

                    _grdImage_video.Children.Add(ImgOverlay);
                    _grdImage_video.Children.Add(TitleContainer);
                    stkVideo.Children.Add(_grdImage_video);

                    // As in the section strip, invalidation is started without waiting for it,
                    // and the thumbnail is always added.
                    CachedImage.InvalidateCache(item.image, CacheType.All, true);
                    {
                        // The thumbnail has no size request of its own, so it fills the 280 by 200
                        // cell with AspectFill. Its source is assigned on the main thread only
                        // when item.image is non-blank, as in the section strip.
                        var ImgInner = new CachedImage
                        {
                            IsOpaque = true,
                            Aspect = Aspect.AspectFill,
                            RetryCount = 0,
                            RetryDelay = 250,
                            CacheDuration = TimeSpan.FromSeconds(0),
                            DownsampleToViewSize = true
                        };
                        Device.BeginInvokeOnMainThread(
                            () =>
                            {
                                if (!string.IsNullOrWhiteSpace(item.image))
                                {
                                    ImgInner.Source = getImages(item.image);
                                }
                            }
                        );
                        // Added first, so every later child of the grid is drawn over the
                        // thumbnail.
                        _grdImage.Children.Add(ImgInner);
                    }

                    // A rating badge appears only for a non-blank Rating. It sits top-right at a
                    // height of 25, with white text over a black box at 0.3 opacity.
                    if (!string.IsNullOrWhiteSpace(item.Rating))
                    {
                        var ratingContainer = new Grid()
                        {
                            VerticalOptions = LayoutOptions.Start,
                            HorizontalOptions = LayoutOptions.End,
                            HeightRequest = 25,
                        };
                        var ratingBoxView = new StackLayout()
                        {
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            BackgroundColor = Color.Black,
                            Opacity = 0.3,
                            Spacing = 0,
                            Padding = new Thickness(0),
                        };
                        var ratingText = new ExtendedLabel
                        {
                            Margin = new Thickness(5, 5, 5, 5),
                            Text = item.Rating,
                            TextColor = Color.White,
                            FontFamily = "Montserrat-Light"
                        };
                        ratingText.FontSize = Device.OnPlatform(10, 10, 10);
                        ratingText.HorizontalOptions = LayoutOptions.Fill;
                        ratingContainer.Children.Add(ratingBoxView);
                        ratingContainer.Children.Add(ratingText);

                        _grdImage.Children.Add(ratingContainer);
                    }
                    // The z-order continues with the play icon centred on the tile, then the
                    // bottom title band on top of everything.
                    _grdImage.Children.Add(lblVideo);
                    _grdImage.Children.Add(stkVideo);
                    // Only the grid holds the recognizer here, so a tap anywhere on the tile,
                    // including the badge and the title band, reaches VideoItem_Click.
                    _grdImage.GestureRecognizers.Add(tapGestureRecognizer);
                    NewsCardContainer.Children.Add(_grdImage);

                    // Here the trailing tile requires More_Click, not Header_Click, along with a
                    // non-blank display_name_url and reaching the item that equals list.Last() by
                    // reference.
                    if (item == list.Last() && More_Click != null && !string.IsNullOrWhiteSpace(display_name_url))
                    {
                        NewsCardContainer.Children.Add(GetStkMore(More_Click, Cardtitle, display_name_url, url_type, storyId));
                    }
                }
                // The header and scroller are attached only once the loop completes, with the
                // header placed above the scroller.
                scrollView.Content = NewsCardContainer;
                main.Children.Add(stkHeader);
                main.Children.Add(scrollView);
            }
            catch { }

            return main;
        }
    }
}
