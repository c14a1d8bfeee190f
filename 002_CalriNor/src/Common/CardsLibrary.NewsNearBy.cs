/*
 * Builds the "news near by" card as a Xamarin.Forms view tree. The card has a header row with the
 * card title and a tappable category selector. Below it is a body with one row per story, each
 * with an optional thumbnail, and ad rows placed before the third and sixth stories when a
 * connection is present. The caller supplies the story list and the tap handlers, which are only
 * wired to gesture recognizers here. Both the loading indicator and the story list are added
 * hidden, and this method never makes either visible.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;
using CalriNor.Controls;
using Plugin.Connectivity;
using CalriNor.Model;

namespace CalriNor.Common
{
	public partial class CardsLibrary : ContentPage
	{
         public StackLayout VerticalCardNEWSNEARBY(string CardTitle, EventHandler Header_Click, EventHandler NewsNearByCategory_Click, EventHandler VerticalShareIcon_Click, EventHandler VerticalItem_Click, List<NewsDetailsModel> list, string display_name_url, string url_type, string storyId, string catg)
        {
			// Created outside the try so there is always something to return. Header and body are
			// attached only at the very end, so any exception while building (for example a null
			// list reaching the foreach) is swallowed and yields an empty layout rather than a
			// partial card.
			StackLayout Layout = new StackLayout();
			try
			{
                StackLayout DisplayMasterTitleStack = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Orientation = StackOrientation.Horizontal,
                    VerticalOptions = LayoutOptions.StartAndExpand
                };
              
                StackLayout DisplayMasterTitleStackLeft = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Orientation = StackOrientation.Horizontal
                };

                var DisplayMasterTitle = new ExtendedLabel
                {
                    Text = CardTitle,
                    BackgroundColor = Color.Transparent,
                    FontAttributes = FontAttributes.Bold
                };
                DisplayMasterTitle.HorizontalOptions = LayoutOptions.Fill;
                DisplayMasterTitle.TextColor = Color.FromHex("000");
                // Device.OnPlatform takes the iOS, Android and Windows Phone values in that order,
                // so the title is 12 on iOS and 14 elsewhere. The other OnPlatform sizes below
                // follow the same order.
                DisplayMasterTitle.FontSize = Device.OnPlatform(12, 14, 14);
                DisplayMasterTitle.FontFamily = "Montserrat-Regular";
                DisplayMasterTitle.VerticalOptions = LayoutOptions.End;
                DisplayMasterTitleStackLeft.Children.Add(DisplayMasterTitle);

                // Invisible, zero-height carrier. The display name goes in Text and the url type
                // in ClassId, so both travel inside the header without taking up room.
                var url_display_name = new ExtendedLabel
                {
                    Text = display_name_url,
                    ClassId = url_type,
                    BackgroundColor = Color.Transparent
                };
                url_display_name.HeightRequest = 0;
                url_display_name.IsVisible = false;
                DisplayMasterTitleStackLeft.Children.Add(url_display_name);

                DisplayMasterTitleStack.Children.Add(DisplayMasterTitleStackLeft);

                // The right-hand Grid is pinned to the end of the row while the left stack
                // expands, which pushes the category selector to the far right of the title.
                Grid DisplayMasterTitleStackRight = new Grid
                {
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.StartAndExpand
                };

                StackLayout catg_stack = new StackLayout
                {
                   
                    Spacing = 3,
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    BackgroundColor = Color.Transparent,
                    Padding = new Thickness(0, 0, 10, 0)
                };

                var category = new ExtendedLabel
                {
                    Text = catg,
                    BackgroundColor = Color.Transparent,
                    FontAttributes = FontAttributes.Bold,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.End
                };
                category.TextColor = Color.FromHex("000");
                category.FontSize = Device.OnPlatform(8, 10, 10);
                category.FontFamily = "Montserrat-Regular";

                var category_arr = new FontAwesomeLabel
                {
                    Text = Controls.Icon.down_arrorw,
                    VerticalOptions = LayoutOptions.Center,
                    FontSize = Device.OnPlatform(6, 9, 0),
                    Margin = new Thickness(0, 2, 0, 0),
                    TextColor = Color.Black,
                    FontFamily = "fontello"
                };
                

                catg_stack.Children.Add(category);
                catg_stack.Children.Add(category_arr);
                DisplayMasterTitleStackRight.Children.Add(catg_stack);

                // One recognizer on the whole category stack means a tap on either the category
                // text or the arrow raises NewsNearByCategory_Click.
                var NewsNearByTapGestureRecognizer = new TapGestureRecognizer();
                NewsNearByTapGestureRecognizer.Tapped += NewsNearByCategory_Click;
                catg_stack.GestureRecognizers.Add(NewsNearByTapGestureRecognizer);

                DisplayMasterTitleStack.Children.Add(DisplayMasterTitleStackRight);

                // This Grid has no row or column definitions, so the indicator layer and the story
                // list both land in its single cell and overlap. Whichever one is made visible
                // fills the body.
                Grid bg_layout = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand
                };

                StackLayout grid_barLayout = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    IsVisible = false
                };

                // IsRunning is already true, but the spinner's parent starts hidden, so nothing
                // shows until grid_barLayout is made visible.
                ActivityIndicator activityIndicator = new ActivityIndicator
                {
                    Color = Color.FromHex("#132437"),
                    IsRunning = true
                };

                grid_barLayout.Children.Add(activityIndicator);

                StackLayout MasterViewStack = new StackLayout
                {
                    IsVisible = false
                };

                MasterViewStack.Orientation = StackOrientation.Vertical;
                MasterViewStack.HorizontalOptions = LayoutOptions.FillAndExpand;
                MasterViewStack.VerticalOptions = LayoutOptions.StartAndExpand;

                MasterViewStack.BackgroundColor = Color.White;
                MasterViewStack.Spacing = 0;
                // Each story adds a content row followed by its divider, with an ad row inserted
                // ahead of it at the two fixed positions.
                foreach (NewsDetailsModel item in list)
                {
                    // A new recognizer is created per story and shared by the text stack and the
                    // thumbnail. Both views carry the story as BindingContext, so whichever one is
                    // tapped, the handler can reach the same story through the sender.
                    var VerticalItemTapGestureRecognizer = new TapGestureRecognizer();
                    VerticalItemTapGestureRecognizer.Tapped += VerticalItem_Click;

                    var ContentView = new Grid
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        ColumnSpacing = 10,
                        Padding = new Thickness(10, 10, 10, 0)
                    };
                    // The star column takes whatever the fixed 120-unit thumbnail column leaves.
                    // For a 360-wide row with 10 padding on each side and 10 column spacing, the
                    // headline gets 360 - 20 - 10 - 120 = 210.
                    ContentView.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                    ContentView.ColumnDefinitions.Add(new ColumnDefinition { Width = 120 });
                    ContentView.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                    StackLayout leftStack = new StackLayout
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.StartAndExpand,
                        Spacing = 5
                    };
                    StackLayout leftStack_1 = new StackLayout
                    {
                        BindingContext = item
                    };

                    var Title = new ExtendedLabel
                    {
                        Text = item.title,
                        Lines = 3,
                        BackgroundColor = Color.Transparent,
                        FontAttributes = FontAttributes.None,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand
                    };
                    Title.HorizontalOptions = LayoutOptions.Fill;
                    Title.TextColor = Color.FromHex("000");
                    Title.FontSize = Device.OnPlatform(14, 16, 16);
                    Title.FontFamily = "k010";
                    Title.LineHeight = 4;

                    leftStack_1.GestureRecognizers.Add(VerticalItemTapGestureRecognizer);

                    leftStack_1.Children.Add(Title);

                    leftStack.Children.Add(leftStack_1);

                    // The text always goes in row 0, column 0; the thumbnail branch below fills
                    // column 1, or the else branch widens this stack instead.
                    ContentView.Children.Add(leftStack, 0, 0);

                    if (!string.IsNullOrWhiteSpace(item.image))
                    {
                        // The cache entry is invalidated before the thumbnail is built, and the
                        // thumbnail is always added. The headline stays in column 0 without spanning.
                        FFImageLoading.Forms.CachedImage.InvalidateCache(item.image,
                                   FFImageLoading.Cache.CacheType.All, true);
                        {
                            Grid photo_stack = new Grid
                            {
                                BindingContext = item,
                                VerticalOptions = LayoutOptions.Start,
                                HorizontalOptions = LayoutOptions.End,
                                HeightRequest = 90,
                                Padding = new Thickness(0, 0, 0, 0)
                            };
                            // With RetryCount 0, a failed load is not attempted again, so
                            // RetryDelay has no effect. The zero CacheDuration matches the
                            // invalidation just above.
                            FFImageLoading.Forms.CachedImage objImage = new FFImageLoading.Forms.CachedImage
                            {
                                IsOpaque = true,
                                RetryCount = 0,
                                RetryDelay = 250,
                                CacheDuration = TimeSpan.FromSeconds(0),
                                DownsampleToViewSize = true,
                                TransparencyEnabled = false,
                                WidthRequest = 120,
                                HeightRequest = 90,
                                Aspect = Aspect.AspectFill,
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                VerticalOptions = LayoutOptions.FillAndExpand,
                               
                            };

                            // The source is assigned through BeginInvokeOnMainThread, so it is set
                            // on the UI thread after the current work. The image can still be
                            // empty when the finished layout is returned.
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                objImage.Source = getImages(item.image);
                            });

                            photo_stack.GestureRecognizers.Add(VerticalItemTapGestureRecognizer);
                            photo_stack.Children.Add(objImage);
                            // The play glyph appears centred over the thumbnail because it is
                            // added to the same single grid cell after the image.
                            if (item.IsVisibleVideoIcon)
                            {
                                StackLayout ContentView10 = new StackLayout
                                {
                                    VerticalOptions = LayoutOptions.CenterAndExpand,
                                    HorizontalOptions = LayoutOptions.CenterAndExpand
                                };

                                var playImg = new FontAwesomeLabel
                                {
                                    Text = Controls.Icon.video_player,
                                    TextColor = Color.White,
                                    FontSize = 20,
                                    FontFamily = "fontello"
                                };

                                ContentView10.Children.Add(playImg);

                                photo_stack.Children.Add(ContentView10);

                            }

                            // Only for content type ids "43" and "42", and only when the gallery
                            // count is non-blank, a GetPhotoCount view is stacked into the same
                            // cell on top of the image.
                            if (item.content_type_id == "43" || item.content_type_id == "42")
                            {
                                if (!string.IsNullOrWhiteSpace(item.photo_gallery_count))
                                {
                                    photo_stack.Children.Add(GetPhotoCount(item.photo_gallery_count));
                                }
                            }

                            ContentView.Children.Add(photo_stack, 1, 0);
                        }
                    }
                    else
                    {
                        // Without an image nothing is placed in column 1, so the text stack spans
                        // both columns and the headline uses the full row width.
                        Grid.SetColumnSpan(leftStack ,2);
                    }

                    // Built here but added after the content row, so each story's children come
                    // out as content then divider.
                    StackLayout dirStackLayout_1 = Divider(new Thickness(10, 10, 10, 0));

                    // IndexOf gives the first position of an equal item, so ad rows sit right
                    // before the third and sixth stories. Seven stories yield: s0, div, s1, div,
                    // ad, s2, div, s3, div, s4, div, ad, s5, div, s6, div. If a story equal to an
                    // earlier one repeats, it reports the earlier index. Lists shorter than three
                    // items get no ads.
                    if (list.IndexOf(item) == 2 || list.IndexOf(item) == 5)
                    {
                        // Connectivity is checked once, at build time. If the device is offline
                        // then, this card gets no ad rows, and reconnecting later does not add
                        // them.
                        if (CrossConnectivity.Current.IsConnected )
                        {                         
                            StackLayout adbanner = new StackLayout
                            {
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                VerticalOptions = LayoutOptions.Start
                            };

                            AdBanner _adBanner = new AdBanner();
                            _adBanner.unitId = string.Empty;
                            _adBanner.Size = AdBanner.Sizes.LargeBanner;

                            adbanner.Children.Add(_adBanner);
                            // The ad row gets its own divider, like each story's.
                            adbanner.Children.Add(Divider(new Thickness(10, 10, 10, 0)));
                            // The banner keeps a reference to its wrapper row.
                            _adBanner.ParentControl = adbanner;
                            // The wrapper starts hidden, so the ad and its divider take no space
                            // unless the row is made visible later.
                            adbanner.IsVisible = false;
                            MasterViewStack.Children.Add(adbanner);
                        }
                    }
                    MasterViewStack.Children.Add(ContentView);
                    MasterViewStack.Children.Add(dirStackLayout_1);
                }
                bg_layout.Children.Add(grid_barLayout);
                bg_layout.Children.Add(MasterViewStack);
                // The outer StackLayout is vertical by default, so the header sits above the body.
                Layout.Children.Add(DisplayMasterTitleStack);
                Layout.Children.Add(bg_layout);
			}
			catch
			{ }

            return Layout;
		}
	}
}
