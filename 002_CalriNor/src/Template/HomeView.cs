/*
 * Builds a home-screen card that is 16:9 by screen width, with all content supplied by bindings to
 * the view's BindingContext. Two bound images share one grid cell, and the title, photo-count
 * badge and video icon are layered over them in that same cell. Both tap handlers read that
 * context back through the image's BindingContext and cast it to ViewModel.HomeModel. Tapping the
 * card records analytics and then pushes a detail page chosen by content_type_id. A separate share
 * gesture hands the model's links to the platform session service.
 */
using System;
using Xamarin.Forms;

namespace CalriNor.Template
{
    public class HomeView : ContentView
    {
        public HomeView()
        {
            // Any exception thrown during construction is swallowed by the outer catch. The view
            // then keeps only whatever was set up before the throw, which may include no Content
            // at all.
            try
            {

                BackgroundColor = Color.White;

                // Width follows App.ScreenWidth and height is a 16:9 fraction of it. For a width
                // of 320 the height is 320 / 16 * 9 = 180, and Aspect.Fill stretches the picture
                // to that box whatever its own ratio.
                var image = new FFImageLoading.Forms.CachedImage
                {
                    RetryCount = 0,
                    RetryDelay = 250,
                    CacheDuration = TimeSpan.FromSeconds(0),
                    DownsampleToViewSize = true,
                    TransparencyEnabled = false,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    WidthRequest = App.ScreenWidth,
                    HeightRequest = (App.ScreenWidth / 16) * 9,
                    Aspect = Aspect.Fill
                };

                // The binding path resolves against the BindingContext the image inherits from
                // this view. Its Source therefore comes from the bound object's ImageSource
                // property.
                image.SetBinding(FFImageLoading.Forms.CachedImage.SourceProperty, "ImageSource");

                // This image uses the same settings and size as the first, but binds to
                // ImageSourcebg. It is added to the grid after the first image, so it is drawn on
                // top of it.
                var dm = new FFImageLoading.Forms.CachedImage
                {
                    RetryCount = 0,
                    RetryDelay = 250,
                    CacheDuration = TimeSpan.FromSeconds(0),
                    DownsampleToViewSize = true,
                    TransparencyEnabled = false,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    WidthRequest = App.ScreenWidth,
                    HeightRequest = (App.ScreenWidth / 16) * 9,
                    Aspect = Aspect.Fill
                };

                dm.SetBinding(FFImageLoading.Forms.CachedImage.SourceProperty, "ImageSourcebg");

                // The grid's height matches the images' 16:9 height. Every child is added without
                // a row or column, so each one lands in cell 0,0 and the children stack in the
                // order they are added.
                var childs = new Grid
                {
                    HeightRequest = (App.ScreenWidth / 16) * 9,
                    VerticalOptions = Xamarin.Forms.LayoutOptions.StartAndExpand,
                    HorizontalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand,
                    Padding = new Thickness(0, 0, 0, 0),
                };
                // The "ImageSourceHome" cache entry is invalidated, and the two images are always
                // added to the grid.
                FFImageLoading.Forms.CachedImage.InvalidateCache("ImageSourceHome", FFImageLoading.Cache.CacheType.All, true);
                {
                    childs.Children.Add(image);

                    childs.Children.Add(dm);
                }

                // Device.OnPlatform gives 14 on iOS and 16 on Android and Windows Phone. The font
                // family, like the text, is taken from the bound model.
                var title = new Controls.ExtendedLabel
                {
                    TextColor = Color.FromHex("fffefe"),

                    FontSize = Device.OnPlatform<int>(14, 16, 16)
                };
                title.SetBinding(Label.TextProperty, "Title");
                title.SetBinding(Label.FontFamilyProperty, "FontFamily");

                var line = new BoxView
                {
                    BackgroundColor = Color.FromHex("#ffffff"),
                    Opacity = 0.3,
                    HeightRequest = 0.5,
                    Margin = new Thickness(0, 5, 0, 5),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.EndAndExpand
                };
                var firstRowDM = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.EndAndExpand,
                    Orientation = StackOrientation.Horizontal,
                    Padding = new Thickness(0, 0, 5, 0)
                };
                var innerfirstRowDM = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.Fill,
                    Orientation = StackOrientation.Horizontal,
                    Padding = new Thickness(5, 0, 0, 0)
                };

                // The Android size is 20. Windows Phone gets 0, which leaves the icon at the size
                // the control uses by default.
                var shareButton = new Controls.FontAwesomeLabel
                {
                    Text = Controls.Icon.share,
                    FontSize = Device.OnPlatform<int>(18, 20, 0),
                    TextColor = Color.White
                };

                var TapShare = new TapGestureRecognizer();
                // The handler starts every value as an empty string. If the context is not a
                // HomeModel, the share call still runs, only with empty links and title. Failures
                // in the share call are caught and discarded, so a tap never throws out of the
                // handler.
                TapShare.Tapped += (o2, e2) =>
                {
                    try
                    {
                        string shorten_url = "";
                        string share_twitter_url = "";
                        string share_facebook_url = "";
                        string Title = "";

                        ViewModel.HomeModel _oModel = image.BindingContext as ViewModel.HomeModel;
                        if (_oModel != null)
                        {
                            shorten_url = _oModel.shorten_url;
                            share_twitter_url = _oModel.share_twitter_url;
                            share_facebook_url = _oModel.share_facebook_url;
                            Title = _oModel.Title;
                        }

                        DependencyService.Get<Interface.ISessionService>().ShareThisApp(shorten_url, share_twitter_url, share_facebook_url, Title, "Bridelin");
                    }
                    catch { }
                };

                var secRowDM = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                var lblIconShare = new Label
                {
                    Text = "",
                    BackgroundColor = Color.Transparent,
                    FontAttributes = FontAttributes.None,
                    HorizontalOptions = LayoutOptions.Fill,
                    TextColor = Color.FromHex("585858"),
                    FontSize = Device.OnPlatform<int>(11, 11, 11),
                    FontFamily = "Montserrat-Regular"
                };

                secRowDM.Children.Add(lblIconShare);

                // The share gesture sits on the horizontal row that holds the share icon and the
                // label stack. Tapping either of them raises TapShare.
                innerfirstRowDM.GestureRecognizers.Add(TapShare);
                innerfirstRowDM.Children.Add(shareButton);
                innerfirstRowDM.Children.Add(secRowDM);
                firstRowDM.Children.Add(innerfirstRowDM);

                var bottomDM = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.EndAndExpand,
                    Padding = new Thickness(10, 5, 10, 30)
                };
                bottomDM.Children.Add(title);

                var rightBottomDM = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Start
                };

                // The single Auto-width column makes the cell as wide as its widest child. The
                // gray, half-transparent overlay and the padded count label share cell 0,0, so the
                // backdrop sizes to fit the count.
                var PhotoDM = new Grid
                {
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Start
                };
                PhotoDM.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) });

                var overlay = new StackLayout
                {
                    BackgroundColor = Color.Gray,
                    Opacity = 0.5
                };

                var realtive = new StackLayout
                {
                    Padding = new Thickness(10, 5, 10, 5),
                };

                var lblcount = new Controls.ExtendedLabel
                {
                    VerticalTextAlignment = TextAlignment.Center,
                    TextColor = Color.White,
                    FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Controls.ExtendedLabel)),
                    FontAttributes = FontAttributes.Bold
                };
                lblcount.SetBinding(Label.TextProperty, "photo_gallery_count");
                realtive.Children.Add(lblcount);

                PhotoDM.Children.Add(overlay, 0, 0);
                PhotoDM.Children.Add(realtive, 0, 0);

                rightBottomDM.Children.Add(PhotoDM);
                // The badge shows only while the bound VisibilityPhotoGalleryCount is true. Hiding
                // it also hides the count label inside it.
                rightBottomDM.SetBinding(StackLayout.IsVisibleProperty, "VisibilityPhotoGalleryCount");

                var threeDM = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                var icon_video = new Controls.FontAwesomeLabel
                {
                    Text = Controls.Icon.video_player,
                    TextColor = Color.White,
                    FontSize = 20,
                    HorizontalOptions = LayoutOptions.Center,
                     VerticalOptions = LayoutOptions.Center
                };
                // The video icon appears only when the model's VisibilityVideoThumbnail is true.
                threeDM.SetBinding(VisualElement.IsVisibleProperty, "VisibilityVideoThumbnail");
                threeDM.Children.Add(icon_video);

                // These three are added after both images, so in the shared grid cell they are
                // drawn above the pictures. The text block is pushed to the bottom and the badge
                // sits at the top right.
                childs.Children.Add(bottomDM);
                childs.Children.Add(rightBottomDM);
                childs.Children.Add(threeDM);


                var stkList = new StackLayout
                {
                    VerticalOptions = Xamarin.Forms.LayoutOptions.StartAndExpand,
                    HorizontalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand,
                };

                stkList.Children.Add(childs);

                stkList.Padding = new Thickness(0, 0, 0, 0);
                stkList.Spacing = 0;
                Content = stkList;

                var tap = new TapGestureRecognizer();
                // The handler does nothing unless the context is a HomeModel. It reads the slug
                // and content type, and lowercases GASource to build the page names sent to
                // analytics.
                tap.Tapped += async (o2, e2) =>
                {
                    ViewModel.HomeModel _oModel = image.BindingContext as ViewModel.HomeModel;
                    if (_oModel != null)
                    {
                        string _sSlug = _oModel.Slug;
                        string _content_type_id = _oModel.content_type_id;
                        string GASource = _oModel.GASource.ToLower();
                        // Each tracking call has its own empty catch. A failure in analytics
                        // therefore never prevents the navigation that follows.
                        try
                        {
                            DependencyService.Get<Common.IGTManager>().Track_App_Event("Story_list", "Story Detail");
                        }
                        catch{ }

                        // A content_type_id of "41" opens StoryDetails, "42" opens PhotoDetails,
                        // "43" opens PhotoSlider and "44" opens VideoDetails. Any other value
                        // falls back to StoryDetails. For example, GASource "Home" with slug "abc"
                        // and type "42" tracks "art_home_abc_Photo" and passes "art_home_" to the
                        // page.
                        if (_content_type_id == "41")
                        {
                            try
                            {
                                DependencyService.Get<CalriNor.Common.IGTManager>().Track_App_Page("art_" + GASource + "_" + _sSlug + "_Story");
                            }
                            catch { }
                            await Navigation.PushAsync(new Pages.StoryDetails(_sSlug, "art_" + GASource + "_"));
                        }
                        else if (_content_type_id == "42")
                        {
                            try
                            {
                                DependencyService.Get<Common.IGTManager>().Track_App_Page("art_" + GASource + "_" + _sSlug + "_Photo");
                            }
                            catch { }
                            await Navigation.PushAsync(new Pages.PhotoDetails(_sSlug, "art_" + GASource + "_"));
                        }
                        else if (_content_type_id == "43")
                        {
                            try
                            {
                                DependencyService.Get<Common.IGTManager>().Track_App_Page("art_" + GASource + "_" + _sSlug + "_PhotoSlider");
                            }
                            catch { }
                            await Navigation.PushAsync(new Pages.PhotoSlider(_sSlug, "art_" + GASource + "_"));
                        }
                        else if (_content_type_id == "44")
                        {
                            try
                            {
                                DependencyService.Get<Common.IGTManager>().Track_App_Page("art_" + GASource + "_" + _sSlug + "_Video");
                            }
                            catch { }

                            // VideoDetails takes two extra leading arguments, an empty string and
                            // "Video", ahead of the slug and the prefix.
                            await Navigation.PushAsync(new Pages.VideoDetails("", "Video", _sSlug, "art_" + GASource + "_"));
                        }
                        else
                        {
                            try
                            {
                                DependencyService.Get<CalriNor.Common.IGTManager>().Track_App_Page("art_" + GASource + "_" + _sSlug + "_Story");
                            }
                            catch { }

                            await Navigation.PushAsync(new Pages.StoryDetails(_sSlug, "art_" + GASource + "_"));
                        }
                    }

                };

                // The gesture is attached to the outer StackLayout, which wraps the whole card. A
                // tap anywhere on it navigates, including on the share row, which also raises its
                // own share gesture.
                Content.GestureRecognizers.Add(tap);

            }
            catch
            {

            }
            
        }
    }
}
