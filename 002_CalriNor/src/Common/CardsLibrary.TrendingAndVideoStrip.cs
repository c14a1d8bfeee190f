/*
 * Builds two Xamarin.Forms card sections from lists of NewsDetailsModel: a two-column trending
 * grid, and a horizontally scrolling video strip with a header row. Each card is a Grid whose
 * BindingContext is its item and which carries its own tap recognizer wired to the caller's
 * handler, so the tapped item is reachable through the sender's BindingContext. Card pictures are
 * loaded by first invalidating the cached entry for the item's image URL, then assigning a source
 * built by getImages on the main thread once that task completes. Both methods swallow any
 * exception and return their outer StackLayout, which is only filled at the very end of the try
 * block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CalriNor.Model;
using Xamarin.Forms;
using static CalriNor.Common.Util;
using Newtonsoft.Json;
using CalriNor.Controls;
using FFImageLoading.Forms;
using FFImageLoading;

using Extended = Refractored.XamForms.PullToRefresh;
using Plugin.Connectivity;
using Refractored.XamForms.PullToRefresh;

namespace CalriNor.Common
{
    public partial class CardsLibrary : ContentPage
    {
        /// <summary>
        /// Lays out the items of list as equal-width cards, two per row, with an optional bold
        /// "TRENDING" heading above them when isTitle is true; each card's tap raises
        /// TopicItem_Click.
        /// </summary>
        public StackLayout TopicsBinding(EventHandler TopicItem_Click, bool isTitle, List<NewsDetailsModel> list)
        {
            // Declared outside the try so there is always something to return; it receives content
            // only after the whole grid is built, so an exception in any card yields an empty
            // layout.
            StackLayout StackInner = new StackLayout();

            StackLayout stack = new StackLayout();

            try
            {
                var title = new ExtendedLabel
                {
                    Text = "TRENDING",
                    BackgroundColor = Color.Transparent,
                    FontAttributes = FontAttributes.Bold
                };

                title.HorizontalOptions = LayoutOptions.Fill;
                title.TextColor = Color.FromHex("000");
                // Device.OnPlatform takes iOS, Android and Windows Phone values in that order, so
                // the heading is 12 on iOS and 14 elsewhere.
                title.FontSize = Device.OnPlatform(12, 14, 14);
                title.FontFamily = "Montserrat-Regular";
                title.VerticalOptions = LayoutOptions.End;

                var stackOuter = new StackLayout 
                { 
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Padding = new Thickness(0, 0, 0, 0),
                    Spacing = 10
                };

                var grid = new Grid
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    RowSpacing = 10,
                    ColumnSpacing = 10,
                    Padding = new Thickness(0, 5, 0, 0)
                };
                // Two star columns split the width evenly between the left and right card.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                // Three Auto rows are declared, matching room for six cards at two per row.
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                // z counts cards placed so far and maps to a cell: column x = z % 2 and row y = z
                // / 2, e.g. z=0 gives (0,0), z=1 gives (1,0), z=2 gives (0,1) and z=5 gives (1,2).
                var z = 0;
                foreach (var item in list)
                {
                    var x = z % 2;
                    var y = z / 2;

                    // A fresh recognizer per card keeps each card's taps separate while all of
                    // them raise the same handler.
                    TapGestureRecognizer oTabEvent = new TapGestureRecognizer();
                    oTabEvent.Tapped += TopicItem_Click;

                    // Each card requests 200 by 180; its children have no row or column set, so
                    // they all stack in cell (0,0) and later children draw over earlier ones.
                    var gridInner = new Grid
                    {
                        BindingContext = item,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        WidthRequest = 200,
                        HeightRequest=180
                    };

                    var stackgridInner = new StackLayout
                    {
                        VerticalOptions = LayoutOptions.End,
                        HorizontalOptions = LayoutOptions.FillAndExpand
                    };
                    var gridinnerOverlay = new Grid
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                    };

                    // The overlay image and the name label share one cell of gridinnerOverlay,
                    // with the label added after it and therefore drawn on top.
                    var overlayImage = new CachedImage
                    {
                        IsOpaque=true,
                        Source = "overlay.png",
                        Aspect = Aspect.AspectFill
                    };
                    var stackinnerlabel = new StackLayout
                    {
                        VerticalOptions = LayoutOptions.EndAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(5, 0, 5, 5)
                    };

                    // The item's name is word-wrapped and limited to three lines so long names
                    // cannot grow the card.
                    var label = new ExtendedLabel
                    {
                        Text = item.name,
                        Lines = 3,
                        TextColor = Color.White,
                        LineBreakMode = LineBreakMode.WordWrap,
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        FontFamily = "Montserrat-Regular",
                        FontSize = Device.OnPlatform(11, 11, 11)

                    };
                    stackinnerlabel.Children.Add(label);
                    gridinnerOverlay.Children.Add(overlayImage);
                    gridinnerOverlay.Children.Add(stackinnerlabel);
                    stackgridInner.Children.Add(gridinnerOverlay);

                    // The cache entry for this image URL is invalidated before the card is built,
                    // and the picture's source is assigned once the returned task has finished.
                    Task task = CachedImage.InvalidateCache(item.image, FFImageLoading.Cache.CacheType.All, true);
                    {
                        // No retries, a zero cache duration and downsampling to the view's size
                        // are applied to the card picture.
                        var ImgInner = new CachedImage
                        {
                            IsOpaque = true,
                            RetryCount = 0,
                            RetryDelay = 250,
                            CacheDuration = TimeSpan.FromSeconds(0),
                            DownsampleToViewSize = true,
                            Aspect = Aspect.AspectFill
                        };
                        // The continuation can run off the UI thread, so the source is assigned
                        // through BeginInvokeOnMainThread; a blank or null image URL leaves the
                        // card with only its overlay and label.
                        task.ContinueWith(t => Device.BeginInvokeOnMainThread(() =>
                        {
                            // foreach gives each iteration its own item variable, so every
                            // continuation reads the image of its own card rather than the last
                            // one.
                            if (!String.IsNullOrWhiteSpace(item.image))
                            {
                                ImgInner.Source = getImages(item.image);
                            }
                        }));
                        // The picture is added before stackgridInner so the overlay and label
                        // render above it.
                        gridInner.Children.Add(ImgInner);
                    }
                    gridInner.Children.Add(stackgridInner);

                    gridInner.GestureRecognizers.Add(oTabEvent);
                    gridInner.BindingContext = item;
                    // Grid.Children.Add(view, left, top) places the card in column x and row y
                    // computed above.
                    grid.Children.Add(gridInner, x, y);
                    z += 1;
                }
                stackOuter.Children.Add(grid);
                // The heading is inserted before stackOuter so it sits above the grid when
                // requested.
                if (isTitle)
                {
                    stack.Children.Add(title);
                }
                stack.Children.Add(stackOuter);
                StackInner.Children.Add(stack);
            }
            catch
            {

            }

            // Returns either the finished section or, after any exception, the empty StackInner.
            return StackInner;

        }

        /// <summary>
        /// Builds a header row with Cardtitle and an optional category selector, followed by a
        /// horizontal scroll of 280 by 200 video cards, one per list item; tapping a card raises
        /// VideoItem_Click and tapping the selector raises VideoGalleryCategory_Click.
        /// </summary>
        public StackLayout Video_Horizontal(string Cardtitle, EventHandler Header_Click, EventHandler VideoItem_Click, EventHandler More_Click, EventHandler VideoGalleryCategory_Click, List<NewsDetailsModel> list, string catg = "")
        {
            // As with TopicsBinding, this root only receives its children after both header and
            // strip are complete, so a failure returns it empty.
            StackLayout StackInner = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            try
            {
                // Horizontal header row: the title group on the left and, when present, the
                // category selector on the right.
                StackLayout stack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand
                };

                StackLayout stackLabel = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand
                };

                var label = new ExtendedLabel
                {
                    Text = Cardtitle,
                    BackgroundColor = Color.Transparent,
                    FontAttributes = FontAttributes.Bold,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.End,
                    LetterSpacing = true
                };

                label.HorizontalOptions = LayoutOptions.Fill;
                label.TextColor = Color.FromHex("000");
                // Same platform sizing as the trending heading: 12 on iOS, 14 on Android and
                // Windows Phone.
                label.FontSize = Device.OnPlatform(12, 14, 14);
                label.FontFamily = "Montserrat-Regular";
                label.VerticalOptions = LayoutOptions.End;

                stackLabel.Children.Add(label);
                stack.Children.Add(stackLabel);

                // The selector is built only for a non-blank catg, so the default empty value
                // gives a header with just the title.
                if (!string.IsNullOrWhiteSpace(catg))
                {
                    var catglabel = new Grid
                    {
                        HorizontalOptions = LayoutOptions.End,
                        VerticalOptions = LayoutOptions.StartAndExpand
                    };
                    var gridinnercatgLabel = new StackLayout
                    {
                        Spacing = 3,
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.Start,
                        VerticalOptions = LayoutOptions.StartAndExpand,
                        BackgroundColor = Color.Transparent,
                        Padding = new Thickness(0, 0, 10, 0)
                    };
                    // The category text uses a smaller font than the title, 8 on iOS and 10
                    // elsewhere.
                    var label_catg = new ExtendedLabel
                    {
                        Text = catg,
                        BackgroundColor = Color.Transparent,
                        FontAttributes = FontAttributes.Bold,
                        HorizontalOptions = LayoutOptions.Start,
                        VerticalOptions = LayoutOptions.End,

                    };

                    label_catg.TextColor = Color.FromHex("000");
                    label_catg.FontSize = Device.OnPlatform(8, 10, 10);
                    label_catg.FontFamily = "Montserrat-Regular";

                    // The arrow icon sits right of the category text inside the same horizontal
                    // stack, 3 units apart.
                    var arrow = new FontAwesomeLabel
                    {
                        Text = Controls.Icon.down_arrorw,
                        VerticalOptions = LayoutOptions.Center,
                        FontSize = Device.OnPlatform(6, 9, 0),
                        Margin = new Thickness(0, 2, 0, 0),
                        TextColor = Color.Black,
                        FontFamily = "fontello",
                    };
                    gridinnercatgLabel.Children.Add(label_catg);
                    gridinnercatgLabel.Children.Add(arrow);
                    catglabel.Children.Add(gridinnercatgLabel);

                    // The recognizer goes on the inner stack holding label and arrow, so only that
                    // area responds, not the whole End-aligned grid.
                    TapGestureRecognizer oTabEvent = new TapGestureRecognizer();
                    oTabEvent.Tapped += VideoGalleryCategory_Click;
                    gridinnercatgLabel.GestureRecognizers.Add(oTabEvent);

                    stack.Children.Add(catglabel);
                }
                // The horizontal scroll lets cards beyond the screen width be reached by swiping;
                // it hosts stackOuter as its only content.
                ExtendedScrollView scroll = new ExtendedScrollView
                {
                    Orientation = ScrollOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand
                };

                var stackOuter = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Padding = new Thickness(0, 0, 0, 0),
                    Spacing = 10
                };
                // Cards are appended in list order to a horizontal stack 10 units apart, so unlike
                // the trending grid there is no row or column limit.
                foreach (var item in list)
                {
                    TapGestureRecognizer oTabEvent = new TapGestureRecognizer();
                    oTabEvent.Tapped += VideoItem_Click;

                    var gridInner = new Grid
                    {
                        BindingContext = item,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        WidthRequest = 280,
                        HeightRequest = 200
                    };

                    var stackgridInner = new StackLayout
                    {
                        VerticalOptions = LayoutOptions.End,
                        HorizontalOptions = LayoutOptions.FillAndExpand
                    };
                    // Play icon centred over the card, drawn from the fontello icon font.
                    var play = new FontAwesomeLabel
                    {
                        Text = Controls.Icon.video_player,
                        TextColor = Color.White,
                        FontSize = 20,
                        HorizontalOptions = LayoutOptions.Center,
                        VerticalOptions = LayoutOptions.Center,
                        FontFamily = "fontello"

                    };
                    var gridinnerOverlay = new Grid
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                    };
                    var overlayImage = new CachedImage
                    {
                        IsOpaque = true,
                        Source = "overlay.png",
                        Aspect = Aspect.AspectFill
                    };

                    var stackinnerlabel = new StackLayout
                    {
                        VerticalOptions = LayoutOptions.EndAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(5, 0, 5, 10)
                    };

                    // Video cards show item.title, whereas trending cards show item.name; it wraps
                    // to at most three lines, left-aligned.
                    var lblTitle = new ExtendedLabel
                    {
                        Text = item.title,
                        Lines = 3,
                        TextColor = Color.White,
                        LineBreakMode = LineBreakMode.WordWrap,
                        HorizontalOptions = LayoutOptions.Fill,
                        FontFamily = "k010",
                        FontSize = Device.OnPlatform(14, 16, 16),
                        HorizontalTextAlignment = TextAlignment.Start
                    };

                    stackinnerlabel.Children.Add(lblTitle);

                    gridinnerOverlay.Children.Add(overlayImage);
                    gridinnerOverlay.Children.Add(stackinnerlabel);
                    stackgridInner.Children.Add(gridinnerOverlay);

                    // Same picture load as the trending cards: the source is assigned once
                    // invalidation has finished.
                    Task task = CachedImage.InvalidateCache(item.image, FFImageLoading.Cache.CacheType.All, true);

                    {
                        // Same picture loading as the trending cards: invalidate first, then set
                        // the source on the main thread if the image URL is not blank.
                        var ImgInner = new CachedImage
                        {
                            IsOpaque = true,
                            RetryCount = 0,
                            RetryDelay = 250,
                            CacheDuration = TimeSpan.FromSeconds(0),
                            DownsampleToViewSize = true,
                            Aspect = Aspect.AspectFill
                        };
                        task.ContinueWith(t => Device.BeginInvokeOnMainThread(() =>
                        {
                            if (!String.IsNullOrWhiteSpace(item.image))
                            {
                               ImgInner.Source = getImages(item.image);
                            }
                        }));
                        gridInner.Children.Add(ImgInner);
                    }

                    // A rating badge is added only when item.Rating has visible text; it sits at
                    // the top-right of the card and is 25 high.
                    if (!string.IsNullOrWhiteSpace(item.Rating))
                    {
                        var gridratingInner = new Grid
                        {
                            VerticalOptions = LayoutOptions.Start,
                            HorizontalOptions = LayoutOptions.End,
                            
                            HeightRequest= 25

                        };
                        // The black background is a sibling of the rating label in the same cell,
                        // so its 0.3 opacity dims only the backdrop and the white text stays fully
                        // opaque.
                        var stackratingInner = new StackLayout
                        {
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            BackgroundColor=Color.Black,
                            Opacity=.3,
                             Spacing=0,
                            Padding=new Thickness(0)
                        };

                        var ratingLabel = new ExtendedLabel
                        {
                            Margin = new Thickness(5,5,5,5),
                            Text = item.Rating,
                            TextColor=Color.White,
                            FontFamily = "Montserrat-Light",
                            FontSize = Device.OnPlatform(10, 10, 10),
                            HorizontalOptions=LayoutOptions.Fill
                        };



                        gridratingInner.Children.Add(stackratingInner);
                        gridratingInner.Children.Add(ratingLabel);
                        gridInner.Children.Add(gridratingInner);
                    }

                    // Child order sets the drawing order on the card: picture, optional rating
                    // badge, play icon, then the bottom overlay with the title.
                    gridInner.Children.Add(play);
                    gridInner.Children.Add(stackgridInner);
                    // The tap recognizer is attached to the whole card grid, whose BindingContext
                    // is the item.
                    gridInner.GestureRecognizers.Add(oTabEvent);
                    stackOuter.Children.Add(gridInner);
                }
                scroll.Content = stackOuter;
                // The header row is added before the scroll so it appears above the strip.
                StackInner.Children.Add(stack);
                StackInner.Children.Add(scroll);
            }
            catch
            {

            }
            // Returns the completed section, or the empty StackInner if anything above threw.
            return StackInner;
        }
    }
}
