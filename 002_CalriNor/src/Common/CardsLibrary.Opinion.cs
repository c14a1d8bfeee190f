/*
 * Builds a horizontally scrolling strip of opinion cards: a title row on top, then one fixed-size
 * white card per NewsDetailsModel, each with a picture, the author's photo or initial, the
 * author's name and a title clipped to three lines. The caller supplies every tap handler, and
 * each card part carries the item as its BindingContext, so a shared handler can tell which item
 * was tapped. If a header handler and a non-blank display_name_url are both given, the title row
 * becomes tappable and a "more" element from GetStkMore is placed after the last card. Any
 * exception thrown while building is caught, and the method then returns an empty layout.
 */
using FFImageLoading.Cache;
using FFImageLoading.Forms;
using CalriNor.Controls;
using CalriNor.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalriNor.Common
{
    public partial class CardsLibrary : ContentPage
    {
        /// <summary>
        /// Returns a vertical StackLayout with two children: the title row and the scroll view of
        /// cards. Nothing is added to stkMain until the very end, so a failure anywhere in the
        /// build leaves it with no children. The storyId and _is_visible_on_front values only reach
        /// the title row's tap setup. CardTitle, display_name_url, url_type and storyId are also
        /// passed on to GetStkMore.
        /// </summary>
        public StackLayout Opinion_Horizontal(string CardTitle, EventHandler Header_Click, EventHandler OpinionItem_Click, EventHandler OpinionUser_Click, EventHandler More_Click, List<NewsDetailsModel> list, string display_name_url, string url_type, string storyId, string _is_visible_on_front)
        {

            // Declared outside the try block so the return statement still has a layout to hand
            // back after the catch.
            StackLayout stkMain = new StackLayout();
            try
            {
                // Holds only the title row. The cards go into a separate scroll view that is added
                // beneath it at the end.
                StackLayout stkMainContainer = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Orientation = StackOrientation.Horizontal,
                    VerticalOptions = LayoutOptions.StartAndExpand
                };
                StackLayout stkTitle = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Orientation = StackOrientation.Horizontal
                };
                // Device.OnPlatform takes its values in iOS, Android, Windows Phone order, so the
                // title is 12 on iOS and 14 on the other two.
                ExtendedLabel lblCardTitle = new ExtendedLabel
                {
                    Text = CardTitle,
                    BackgroundColor = Color.Transparent,
                    FontAttributes = FontAttributes.Bold,
                    HorizontalOptions = LayoutOptions.Fill,
                    TextColor = Color.FromHex("000"),
                    FontSize = Device.OnPlatform(12, 14, 14),
                    FontFamily = "Montserrat-Regular",
                    VerticalOptions = LayoutOptions.End
                };
                stkTitle.Children.Add(lblCardTitle);

                // Puts display_name_url as Text and url_type as ClassId on a label inside the
                // title row. These values travel with the row without ever being shown.
                var outlbl = new ExtendedLabel
                {
                    Text = display_name_url,
                    BackgroundColor = Color.Transparent,
                };
                outlbl.ClassId = url_type;
                var lbl = outlbl;
                // Zero height and IsVisible false keep this carrier label from taking space or
                // showing beside the title.
                lbl.HeightRequest = 0;
                lbl.IsVisible = false;
                stkTitle.Children.Add(lbl);

                // Both conditions are needed for the title to respond to taps. A null handler or a
                // blank display_name_url leaves the title as plain text. The same test also
                // decides whether the "more" element is added after the last card.
                if (Header_Click != null && !string.IsNullOrWhiteSpace(display_name_url))
                {
                    // In Xamarin.Forms a CommandParameter is handed to Tapped handlers through
                    // TappedEventArgs.Parameter, so Header_Click receives storyId that way.
                    TapGestureRecognizer gestureRecognizer = new TapGestureRecognizer { CommandParameter = storyId };
                    gestureRecognizer.Tapped += Header_Click;
                    stkTitle.GestureRecognizers.Add(gestureRecognizer);
                    // The title row gets this string as its BindingContext only when it is
                    // tappable. Otherwise its binding context stays unset.
                    stkTitle.BindingContext = _is_visible_on_front;
                }

                stkMainContainer.Children.Add(stkTitle);

                ExtendedScrollView horizontalListView = new ExtendedScrollView();
                horizontalListView.Orientation = ScrollOrientation.Horizontal;
                horizontalListView.HorizontalOptions = LayoutOptions.FillAndExpand;
                horizontalListView.VerticalOptions = LayoutOptions.StartAndExpand;
                StackLayout imagelist = new StackLayout();
                imagelist.Orientation = StackOrientation.Horizontal;
                imagelist.HorizontalOptions = LayoutOptions.FillAndExpand;
                imagelist.VerticalOptions = LayoutOptions.StartAndExpand;
                imagelist.Padding = new Thickness(0, 0, 0, 0);
                // Leaves 10 units between cards in the horizontal row.
                imagelist.Spacing = 10;

                // An empty list adds no cards and no "more" element, because that element is added
                // inside the loop. A null list throws, the exception is caught, and the result is
                // an empty layout.
                foreach (NewsDetailsModel item in list)
                {
                    // A fresh recognizer for each card, so each card raises OpinionItem_Click with
                    // its own views as the sender.
                    TapGestureRecognizer itemTap = new TapGestureRecognizer();
                    itemTap.Tapped += OpinionItem_Click;

                    // Every card is fixed at 280 wide by 240 high, whatever the length of its
                    // title.
                    StackLayout stkChild = new StackLayout
                    {
                        BindingContext = item,
                        HorizontalOptions = LayoutOptions.StartAndExpand,
                        VerticalOptions = LayoutOptions.StartAndExpand,
                        BackgroundColor = Color.White,
                        HeightRequest = 240,
                        WidthRequest = 280
                    };

                    StackLayout stkChildMainContainer = new StackLayout
                    {
                        BindingContext = item,
                        HorizontalOptions = LayoutOptions.Fill,
                        VerticalOptions = LayoutOptions.StartAndExpand,
                        Padding = new Thickness(0, 0, 0, 0),
                        BackgroundColor = Color.White,
                    };

                    // The cache entry for the image is invalidated without waiting for the task,
                    // and the picture is built for every card whether or not that task has
                    // finished yet.
                    CachedImage.InvalidateCache(item.image, CacheType.All, true);
                    {
                        // RetryCount 0 means a failed download is not retried. A zero
                        // CacheDuration keeps nothing cached for later.
                        CachedImage objImage = new CachedImage
                        {
                            IsOpaque = true,
                            RetryCount = 0,
                            RetryDelay = 250,
                            CacheDuration = TimeSpan.FromSeconds(0),
                            DownsampleToViewSize = true,
                            Aspect = Aspect.AspectFill,
                            HeightRequest = 150,
                        };

                        // The source is set later in a queued main-thread action, so the card goes
                        // into the layout before its picture has a source. A blank item.image
                        // leaves the image with no source, but it still reserves 150 units of
                        // height.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            if(!string.IsNullOrWhiteSpace(item.image))
                            {
                                objImage.Source = getImages(item.image);
                            }
                        });

                        stkChildMainContainer.Children.Add(objImage);
                    }

                    // Column 0 is a fixed 50 units wide for the avatar. Column 1 takes the rest of
                    // the width for the name and title. The single Auto row sizes to the taller of
                    // the two.
                    Grid grdContainer = new Grid { VerticalOptions=LayoutOptions.FillAndExpand, HorizontalOptions=LayoutOptions.FillAndExpand, ColumnSpacing=5};
                    ColumnDefinition col0 = new ColumnDefinition { Width = 50 };
                    ColumnDefinition col1 = new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) };
                    grdContainer.ColumnDefinitions.Add(col0);
                    grdContainer.ColumnDefinitions.Add(col1);

                    RowDefinition row0 = new RowDefinition { Height = GridLength.Auto };
                    grdContainer.RowDefinitions.Add(row0);

                    // One recognizer is shared by the avatar (or initial) and the name, so a tap
                    // on either raises OpinionUser_Click.
                    TapGestureRecognizer openUserGesture = new TapGestureRecognizer();
                    openUserGesture.Tapped += OpinionUser_Click;

                    StackLayout stkUserContainer = new StackLayout
                    {
                        HorizontalOptions=LayoutOptions.Fill,
                        VerticalOptions= LayoutOptions.StartAndExpand,
                        Padding = new Thickness(0, 5, 5, 0),
                        Spacing = 0
                    };

                    // With a null user_id, column 0 stays empty and the user column shows only the
                    // title, with no name. A null item.author throws here and ends the whole build
                    // in the catch.
                    if (item.author.user_id != null)
                    {
                        Grid gridImageContainer = new Grid
                        {
                            BindingContext = item,
                            Padding = new Thickness(5, 5, 0, 0),
                            HorizontalOptions = LayoutOptions.Start,
                            VerticalOptions = LayoutOptions.Start
                        };

                        // These locals only feed the IsVisible values below. With a photo, only
                        // the photo container is built, and it is visible. Without one, only the
                        // initial grid is built, and it is visible. The two are never both
                        // present.
                        bool isVisible = false;
                        var isDefault = false;
                        var photo = "";
                        var username = "";

                        // The photo string becomes an absolute Uri. A relative or malformed value
                        // throws UriFormatException, and the whole strip comes back empty.
                        if (item.author.photo != null)
                        {
                            photo = item.author.photo;
                            isVisible = true;
                            isDefault = false;

                            StackLayout container = new StackLayout
                            {
                                BindingContext = item,
                                HorizontalOptions = LayoutOptions.Center,
                                VerticalOptions = LayoutOptions.Start,
                                IsVisible = isVisible
                            };

                            // A 41 by 41 circular image whose download bypasses the UriImageSource
                            // cache.
                            ExtendedCircleImage objImage = new ExtendedCircleImage
                            {
                                BindingContext = item,
                                Source = new UriImageSource
                                {
                                    CachingEnabled = false,
                                    Uri = new Uri(photo)
                                },
                                HeightRequest = 41,
                                WidthRequest = 41
                            };

                            container.Children.Add(objImage);
                            gridImageContainer.Children.Add(container);
                            // Only the circle image itself takes the user tap, not its wrapping
                            // container.
                            objImage.GestureRecognizers.Add(openUserGesture);
                        }
                        else
                        {
                            isDefault = true;
                            isVisible = false;
                            // Uses the author's first character, upper-cased, so a name of
                            // "writer" shows "W". An empty name throws
                            // ArgumentOutOfRangeException. A null name throws
                            // NullReferenceException. Either one is caught and empties the whole
                            // strip.
                            username = item.author.name.Substring(0, 1).ToUpper();

                            Grid grdDefaultContainer = new Grid
                            {
                                BindingContext = item,
                                IsVisible = isDefault,
                                Padding = new Thickness(0, 0, 0, 0),
                                HorizontalOptions = LayoutOptions.Center,
                                VerticalOptions = LayoutOptions.Start,
                                HeightRequest = 41,
                                WidthRequest = 41
                            };

                            // The placeholder picture and the letter label share the same single
                            // cell of this grid, so the letter is drawn over the image.
                            Image imgDefault = new Image
                            {
                                Source = "companies_user_no_dp.png",
                                Aspect = Aspect.AspectFill,
                                HeightRequest = 41,
                                WidthRequest = 41
                            };

                            grdDefaultContainer.Children.Add(imgDefault);

                            ExtendedLabel lblDefault = new ExtendedLabel
                            {
                                VerticalOptions = LayoutOptions.CenterAndExpand,
                                HorizontalOptions = LayoutOptions.CenterAndExpand,
                                FontFamily = "Montserrat-Bold",
                                Text = username,
                                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(ExtendedLabel)),
                                TextColor = Color.Black,
                                LineBreakMode = LineBreakMode.WordWrap,
                                VerticalTextAlignment = TextAlignment.Center,
                                HorizontalTextAlignment = TextAlignment.Center
                            };

                            grdDefaultContainer.Children.Add(lblDefault);

                            gridImageContainer.Children.Add(grdDefaultContainer);
                            // Here only the letter label carries the user tap. A tap on the
                            // placeholder picture around it does nothing.
                            lblDefault.GestureRecognizers.Add(openUserGesture);
                        }

                        // The avatar or initial goes into column 0 of row 0.
                        grdContainer.Children.Add(gridImageContainer, 0, 0);

                        StackLayout usercontainer = new StackLayout
                        {
                            Padding = new Thickness(0, 0, 0, 0),
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            VerticalOptions = LayoutOptions.CenterAndExpand,
                            Orientation = StackOrientation.Horizontal
                        };

                        StackLayout namecontainer = new StackLayout
                        {
                            BindingContext = item,
                            Padding = new Thickness(0, 0, 0, 0),
                            HorizontalOptions = LayoutOptions.StartAndExpand,
                            VerticalOptions = LayoutOptions.CenterAndExpand,
                            Orientation = StackOrientation.Horizontal
                        };

                        ExtendedLabel lblCardInnerText = new ExtendedLabel
                        {
                            Text = item.author.name,
                            HorizontalOptions = LayoutOptions.StartAndExpand,
                            VerticalOptions = LayoutOptions.End,
                            LineBreakMode = LineBreakMode.WordWrap
                        };

                        lblCardInnerText.FontFamily = "Montserrat-Regular";
                        // The same size, 14, on every platform.
                        lblCardInnerText.FontSize = Device.OnPlatform(14, 14, 14);
                        lblCardInnerText.TextColor = Color.FromHex("#000");

                        // The name container joins the avatar in using the shared user tap
                        // recognizer.
                        namecontainer.GestureRecognizers.Add(openUserGesture);
                        namecontainer.Children.Add(lblCardInnerText);

                        usercontainer.Children.Add(namecontainer);

                        stkUserContainer.Children.Add(usercontainer);
                    }

                    StackLayout innercontainer = new StackLayout
                    {
                        BindingContext = item,
                        HorizontalOptions = LayoutOptions.Fill,
                        VerticalOptions = LayoutOptions.StartAndExpand,
                        Padding = new Thickness(0, 0, 5, 0)
                    };

                    // Lines = 3 limits the title to three lines inside the fixed-height card.
                    ExtendedLabel lblCardInnerText1 = new ExtendedLabel
                    {
                        Text = item.title,
                        Lines = 3,
                        BackgroundColor = Color.Transparent,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.StartAndExpand,
                        FontAttributes = FontAttributes.None
                    };


                    // Overrides the FillAndExpand set in the initializer just above. The property
                    // assignment runs last, so Fill is the value that takes effect.
                    lblCardInnerText1.HorizontalOptions = LayoutOptions.Fill;
                    lblCardInnerText1.TextColor = Color.FromHex("000");
                    lblCardInnerText1.FontSize = Device.OnPlatform(14, 16, 16);
                    lblCardInnerText1.FontFamily = "k010";

                    // One itemTap instance is shared by the title container and the whole
                    // card container below. A tap on either one raises OpinionItem_Click.
                    innercontainer.GestureRecognizers.Add(itemTap);

                    innercontainer.Children.Add(lblCardInnerText1);

                    // A transparent strip 2 units high, placed under the card content as a spacer.
                    BoxView bview = new BoxView { BackgroundColor = Color.Transparent, HeightRequest = 2, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };

                    // The title sits below the author row in the same column. When there is no
                    // user_id, it is the only content in that column.
                    stkUserContainer.Children.Add(innercontainer);
                    // The user and title column goes into column 1 of row 0, beside the avatar.
                    grdContainer.Children.Add(stkUserContainer, 1, 0);

                    // BindingContext here is the item, so OpinionItem_Click can read the tapped
                    // item from the sender.
                    stkChildMainContainer.GestureRecognizers.Add(itemTap);
                    stkChildMainContainer.Children.Add(grdContainer);

                    stkChild.Children.Add(stkChildMainContainer);
                    stkChild.Children.Add(bview);

                    imagelist.Children.Add(stkChild);

                    // Matching the current item against list.Last() places the "more" element
                    // directly after the final card, so it is always the last child in the strip.
                    // Last() is evaluated again on every pass through the loop.
                    if (Header_Click != null && !string.IsNullOrWhiteSpace(display_name_url) && item == list.Last())
                    {
                        imagelist.Children.Add(GetStkMore(More_Click, CardTitle, display_name_url, url_type, storyId));
                    }
                }

                // The scroll view is given the finished row only after every card has been added.
                horizontalListView.Content = imagelist;

                // The title row and the scroll view are added only here, which is why a caught
                // exception leaves stkMain empty.
                stkMain.Children.Add(stkMainContainer);
                stkMain.Children.Add(horizontalListView);

            }
            catch { }

            // Returns either the complete strip or, after a caught exception, an empty
            // StackLayout. It never returns null.
            return stkMain;
        }
    }
}
