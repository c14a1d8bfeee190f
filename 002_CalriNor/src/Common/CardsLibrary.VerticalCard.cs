/*
 * Builds a Xamarin.Forms view for a titled card that lists news items vertically. The card has a
 * header row with the title, plus an optional tap target and arrow. Below it, each item gets a
 * grid row with its title on the left and an optional thumbnail on the right, followed by a thin
 * divider. Items in the list are changed in place before rendering: a non-blank photo replaces
 * image, and a non-blank name replaces title. At zero-based positions 2 and 5, a hidden ad
 * container is inserted above the row when the device reports a connection and the title is not
 * "adhide". Any exception during building is swallowed, and the outer layout is returned as it
 * stands.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CalriNor.Controls;
using CalriNor.Model;

namespace CalriNor.Common
{
    public partial class CardsLibrary : ContentPage
    {
        public StackLayout VerticalCard(string CardTitle, EventHandler Header_Click, EventHandler VerticalShareIcon_Click, EventHandler VerticalItem_Click,
                                        List<NewsDetailsModel> list, string display_name_url = "", string url_type = "", string storyId = "", string _is_visible_on_front = "")
        {
            // Created outside the try so there is always something to return. Children are
            // attached to it only at the very end, so an exception anywhere earlier returns an
            // empty layout.
            StackLayout relayout = new StackLayout();
            try
            {
                StackLayout _StackLayout2 = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Orientation = StackOrientation.Horizontal,
                    VerticalOptions = LayoutOptions.StartAndExpand
                };
                StackLayout _StackLayout3 = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Orientation = StackOrientation.Horizontal
                };
                // The title "adhide" renders as an empty header. The same value later suppresses
                // the in-list ads.
                ExtendedLabel _ExtendedLabel = new ExtendedLabel
                {
                    Text = CardTitle == "adhide" ? "" : CardTitle,
                    BackgroundColor = Color.Transparent,
                    FontAttributes = FontAttributes.Bold,
                    HorizontalOptions = LayoutOptions.Fill,
                    TextColor = Color.FromHex("000"),
                    FontSize = Device.OnPlatform(12, 14, 14),
                    FontFamily = "Montserrat-Regular",
                    VerticalOptions = LayoutOptions.End
                };

                _StackLayout3.Children.Add(_ExtendedLabel);

                // This invisible label keeps display_name_url in Text and url_type in ClassId.
                // Zero height and IsVisible false stop it from taking space in the header row.
                ExtendedLabel _ExtendedLabel2 = new ExtendedLabel
                {
                    Text = display_name_url,
                    BackgroundColor = Color.Transparent,
                    ClassId = url_type
                };
                _ExtendedLabel2.HeightRequest = 0;
                _ExtendedLabel2.IsVisible = false;

                _StackLayout3.Children.Add(_ExtendedLabel2);

                // The header becomes tappable and gets an arrow only when both a handler and a
                // non-blank display_name_url are supplied. With the default empty string, the
                // header is plain text.
                if (Header_Click != null && !string.IsNullOrWhiteSpace(display_name_url))
                {
                    // The story id travels as the recognizer's CommandParameter rather than
                    // through the header's binding context.
                    var headerTap = new TapGestureRecognizer()
                    {
                        CommandParameter = storyId,
                    };
                    headerTap.Tapped += Header_Click;
                _StackLayout3.GestureRecognizers.Add(headerTap);
                // The binding context of the header stack is the raw _is_visible_on_front string,
                // and it is set only in this branch.
                _StackLayout3.BindingContext = _is_visible_on_front;
                        FontAwesomeLabel _FontAwesomeLabel = new FontAwesomeLabel
                        {
                            Text = Controls.Icon.right_arrow,
                            HorizontalOptions = LayoutOptions.Start,
                            VerticalOptions = LayoutOptions.CenterAndExpand,
                            FontSize = Device.OnPlatform(10,15,0),
                            TextColor = Color.Black,
                            FontFamily = "fontello"
                        };

                        _StackLayout3.Children.Add(_FontAwesomeLabel);
                }
                _StackLayout2.Children.Add(_StackLayout3);

                StackLayout _StackLayout5 = new StackLayout
                {                    
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    BackgroundColor = Color.White,
                    Spacing = 0
            };
                // A null list throws here and is caught, so the caller gets an empty layout. An
                // empty list gives only the header.
                foreach (var item in list)
                {
                    // These assignments write into the caller's objects, so image and title stay
                    // overwritten after this method returns.
                    if (!string.IsNullOrWhiteSpace(item.photo))
                    {
                        item.image = item.photo;
                    }
                    if (!string.IsNullOrWhiteSpace(item.name))
                    {
                        item.title = item.name;
                    }

                    // One recognizer per item is shared by the text stack and the thumbnail grid,
                    // so tapping either part raises VerticalItem_Click.
                    var pressGesture = new TapGestureRecognizer();
                    pressGesture.Tapped += VerticalItem_Click;
                    Grid _Grid = new Grid
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        ColumnSpacing = 10,
                        Padding = new Thickness(10, 10, 10, 0)
                    };

                    // The star column gets whatever width remains after the fixed 120-unit image
                    // column and the 10-unit ColumnSpacing.
                    _Grid.ColumnDefinitions.Add(new ColumnDefinition
                    {
                        Width = new GridLength(1, GridUnitType.Star)
                    }); //text
                    _Grid.ColumnDefinitions.Add(new ColumnDefinition
                    {
                        Width = new GridLength(120)
                    }); //image

                    _Grid.RowDefinitions.Add(new RowDefinition
                    {
                        Height = GridLength.Auto
                    });

                    StackLayout _LeftStackLayout = new StackLayout
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.StartAndExpand,
                        Spacing = 5
                    };

                    // The item is the binding context of the tappable inner stack, which ties each
                    // tap target to its own item.
                    StackLayout _LeftStackLayout_inner = new StackLayout
                    {
                        BindingContext = item
                    };

                    // Lines = 3 caps the title at three lines, however long item.title is.
                    ExtendedLabel _ExtendedLabel3 = new ExtendedLabel
                    {
                        Text = item.title,
                        Lines = 3,
                        BackgroundColor = Color.Transparent,
                        FontAttributes = FontAttributes.None,
                        HorizontalOptions = LayoutOptions.Fill,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        TextColor = Color.FromHex("000"),
                        FontSize = Device.OnPlatform(14, 16, 16),                        
                        FontFamily = "k010",
                        LineHeight = 4
                    };

                    _LeftStackLayout_inner.GestureRecognizers.Add(pressGesture);
                    _LeftStackLayout_inner.Children.Add(_ExtendedLabel3);
                    _LeftStackLayout.Children.Add(_LeftStackLayout_inner);

                    _Grid.Children.Add(_LeftStackLayout, 0, 0);


                    // The check runs after the photo override above, so an item with only a photo
                    // still gets a thumbnail.
                    if (!string.IsNullOrWhiteSpace(item.image))
                    {                        
                       // The cache entry is invalidated, and the thumbnail cell is always built.
                       FFImageLoading.Forms.CachedImage.InvalidateCache(item.image ,FFImageLoading.Cache.CacheType.All, true) ;
                        {
                            Grid _Grid2 = new Grid
                            {
                                BindingContext = item,
                                VerticalOptions = LayoutOptions.Start,
                                HorizontalOptions = LayoutOptions.End,
                                HeightRequest = 90,
                                Padding = new Thickness(0, 0, 0, 0)
                            };

                            // Its 120 by 90 size matches the fixed image column width and the 90
                            // height requested for _Grid2.
                            FFImageLoading.Forms.CachedImage objImage = new FFImageLoading.Forms.CachedImage
                                {
                                    WidthRequest = 120,
                                    HeightRequest = 90,
                                    Aspect = Aspect.AspectFill,
                                    HorizontalOptions = LayoutOptions.FillAndExpand,
                                    VerticalOptions = LayoutOptions.FillAndExpand,
                                    IsOpaque = true,
                                    CacheDuration = TimeSpan.FromSeconds(0),
                                    DownsampleToViewSize = true,
                                    RetryDelay = 250,
                                    RetryCount = 0,
                                    TransparencyEnabled = false
                                };



                            // Source is posted to the main thread, so it may be assigned after
                            // this method has already returned the layout.
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                objImage.Source = getImages(item.image);
                            });
                            _Grid2.GestureRecognizers.Add(pressGesture);
                            _Grid2.Children.Add(objImage);
                            // The play icon is added to the same single-cell grid as the image, so
                            // it overlays the thumbnail centred.
                            if (item.IsVisibleVideoIcon == true)
                            {
                                StackLayout _StackLayout4 = new StackLayout
                                {
                                    VerticalOptions = LayoutOptions.CenterAndExpand,
                                    HorizontalOptions = LayoutOptions.CenterAndExpand
                                };

                                FontAwesomeLabel _PlayIcon = new FontAwesomeLabel
                                {
                                    Text = Controls.Icon.video_player,
                                    TextColor = Color.White,
                                    FontSize = 20,
                                     FontFamily = "fontello"
                                };
                                _StackLayout4.Children.Add(_PlayIcon);
                                _Grid2.Children.Add(_StackLayout4);
                            }
                            // The photo-count overlay appears only for content type ids "43" or
                            // "42", and only when photo_gallery_count is non-blank.
                            if (item.content_type_id == ("43") || item.content_type_id == ("42"))
                            {
                                if(!string.IsNullOrWhiteSpace(item.photo_gallery_count))
                                _Grid2.Children.Add(GetPhotoCount(item.photo_gallery_count));                                
                            }


                            _Grid.Children.Add(_Grid2, 1, 0);
                        }
                    }
                    else
                    {
                        // Without a thumbnail the text spans both columns, so the empty 120-unit
                        // column leaves no gap on the right.
                        Grid.SetColumnSpan(_LeftStackLayout, 2);
                    }

                    // This separator is added after the row's grid. Ad rows get a divider of their
                    // own inside the ad container.
                    StackLayout _seprator = new StackLayout
                    {
                        Padding = new Thickness(10, 10, 10, 0),
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand
                    };

                    // A 0.5-unit high light grey box acts as a hairline between rows.
                    BoxView _BoxView = new BoxView
                    {
                        BackgroundColor = Color.FromHex("#ebebeb"),                        
                        HeightRequest = 0.5,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand
                    };
                    _seprator.Children.Add(_BoxView);

                   // IndexOf returns the first matching position, so the same object repeated in
                   // the list only counts at its first index. With 8 items, ads go above the third
                   // and sixth rows. Lists shorter than 3 get none.
                   if (list.IndexOf(item) == 2 || list.IndexOf(item) == 5)
                    {
                        // Connectivity is read once, at build time. A card built offline never
                        // gets these containers, even if the connection returns later.
                        if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected == true && CardTitle != "adhide" )
                        {
                            StackLayout _adslayout = new StackLayout()
                            {
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                VerticalOptions = LayoutOptions.Start
                            };
                            // LargeBanner sets the banner size. The banner's unitId is set in this
                            // initializer too.
                            AdBanner _AdBanner = new AdBanner()
                            {
                                unitId = string.Empty,
                                Size = AdBanner.Sizes.LargeBanner
                            };
                            _adslayout.Children.Add(_AdBanner);
                            _adslayout.Children.Add(Divider(new Thickness(10, 10, 10, 0)));
                            // The banner is given its container as ParentControl. The container
                            // starts hidden, and nothing in this method makes it visible.
                            _AdBanner.ParentControl = _adslayout;
                            _adslayout.IsVisible = false;
                            // The ad container is added before the row's grid, so it sits above
                            // the item at that position.
                            _StackLayout5.Children.Add(_adslayout);
                        }
                    }
                 
                    _StackLayout5.Children.Add(_Grid);
                    _StackLayout5.Children.Add(_seprator);
                }

                // The header row is added first and the item list second, so the header always
                // sits on top.
                relayout.Children.Add(_StackLayout2);
                relayout.Children.Add(_StackLayout5);

            }
            catch
            {

            }

            // Returns the finished card, or the empty layout if building failed.
            return relayout;
        }
    }
}
