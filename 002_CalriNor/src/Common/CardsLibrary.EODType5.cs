/*
 * Builds one news block from a list of NewsDetailsModel items. The first item becomes a full-width
 * lead card, with its photo, a dark overlay and a white title layered in one grid. Each later item
 * becomes a row with its title on the left and a 120-wide thumbnail on the right, followed by a
 * thin divider. Each image's cache entry is invalidated first, and the image source is set on the
 * main thread once that finishes. The caller's click handler is attached to the lead card and to
 * each row's title and thumbnail, and the first item is removed from the caller's list.
 */
using System;
using System.Collections.Generic;
using CalriNor.Controls;
using CalriNor.Model;
using TapGestureRecognizer = Xamarin.Forms.TapGestureRecognizer;
using Button = Xamarin.Forms.Button;
using Xamarin.Forms;
using System.Linq;
using FFImageLoading.Forms;
using FFImageLoading.Cache;

namespace CalriNor.Common
{
    public partial class CardsLibrary : ContentPage
    {
        /// <summary>
        /// Any exception stops building, and sl is returned with whatever was added so far. For
        /// example, an empty list fails at list[0] and a null sPage fails at Trim, and both return
        /// an empty layout.
        /// </summary>
        public StackLayout EODType5(List<NewsDetailsModel> list, EventHandler  EODType5Item_Click, string sPage)
        {
            // Spacing 0 keeps the lead card and the row list flush against each other.
            StackLayout sl = new StackLayout { Spacing=0};

            try
            {
                // Children such as slMainIn inherit this BindingContext, so the view that receives
                // a lead-card tap carries the first item.
                StackLayout slAdsIn = new StackLayout
                {
                    BindingContext = list[0],
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Padding = new Thickness(0, 0, 0, 0),
                    Spacing = 0,
                    
                };
                StackLayout slMainIn = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,

                    Padding = new Thickness(0, 0, 0, 0),
                };

                // This grid has no row or column definitions, so every child shares one cell and
                // is drawn over the children added before it.
                Grid grdImgLogoIn = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
				try {
					// The image is added once invalidation is requested, and its source is set when
					// that invalidation finishes. If invalidation throws, the lead card shows the
					// overlay and title with no photo.
					if (list [0] != null && list[0].image != null) {
						// Invalidating with CacheType.All drops both the memory and disk copies,
						// so the photo is fetched again. CacheDuration of zero below keeps it from
						// being cached afresh.
						var invalidateTask = CachedImage.InvalidateCache (list[0].image, CacheType.All, true);

						// The height keeps a 16:9 shape across the screen, so a screen width of
						// 320 gives 20 * 9 = 180.
						var objImage = new CachedImage {
							IsOpaque = true,
							RetryCount = 0,
							RetryDelay = 250,
							CacheDuration = TimeSpan.FromSeconds (0),
							DownsampleToViewSize = true,
                            Aspect=Aspect.AspectFill,
                            HeightRequest = App.ScreenWidth / 16*9,
						};
						// The continuation captures this local copy of the image value.
						var _Image = list [0].image;
						// ContinueWith carries no options, so it runs whether the invalidation
						// succeeded or faulted. It may run off the UI thread, so the source is set
						// through BeginInvokeOnMainThread.
						invalidateTask.ContinueWith (t => Device.BeginInvokeOnMainThread (() => {
							objImage.Source = getImages (_Image);
						}
						));
                       
						// Added first, so the photo sits at the bottom of the layered cell.
						grdImgLogoIn.Children.Add (objImage);
					}
				} catch {
				}
                var imgOverlay = new CachedImage 
                {
                    IsOpaque = true,
                    Source = "overlay.png",
                    Aspect = Aspect.AspectFill,

                };
                
                // EndAndExpand pushes the title to the bottom of the lead card, over the overlay.
                StackLayout slTitleIn = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.EndAndExpand,
                    
                    Padding = new Thickness(0, 0, 5, 0),
                };
                StackLayout slTitleInner = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.Start,
                    Padding = new Thickness(10,5,10,5),

                };
                // White text, at most three lines. OnPlatform gives 14 on iOS and 16 on Android
                // and Windows Phone.
                var lblTitleIn = new ExtendedLabel
                {

                    Text = list[0].title,
                    Lines = 3,
                    BackgroundColor = Color.Transparent,
                    FontAttributes = FontAttributes.None,
                    HorizontalOptions = LayoutOptions.Fill,
                    TextColor = Color.FromHex("fff"),
                    FontSize = Device.OnPlatform(14, 16, 16),
                    FontFamily = "k010",

                };

                slTitleInner.Children.Add(lblTitleIn);
                slTitleIn.Children.Add(slTitleInner);
				
                // The overlay is added after the photo, so it covers the photo and sits beneath
                // the icon and the title.
                grdImgLogoIn.Children.Add(imgOverlay);



                FontAwesomeLabel videoIcon = new FontAwesomeLabel
                {
                    Text = CalriNor.Controls.Icon.video_player,
                    TextColor = Color.White,
                    FontSize = 20,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    FontFamily = "fontello"
                };
                // The comparison is exact and case-sensitive after trimming. On "videopage" every
                // card shows the icon; on other pages only items whose flag is set show it.
                if (sPage.Trim() =="videopage" || list[0].IsVisibleVideoIcon)
                {
                grdImgLogoIn.Children.Add(videoIcon);
                }
                grdImgLogoIn.Children.Add(slTitleIn);

                // Both ids are compared as strings. The count badge appears only for "42" or "43"
                // with a non-blank count, and it is added last so it draws on top.
                if (list[0].content_type_id == "43" || list[0].content_type_id =="42")
                {
                    if (!string.IsNullOrWhiteSpace(list[0].photo_gallery_count))
                    {
						grdImgLogoIn.Children.Add(GetPhotoCount (list [0].photo_gallery_count));
                    }
                }


                slMainIn.Children.Add(grdImgLogoIn);


                // The recognizer is on slMainIn, so a tap anywhere on the lead card raises the
                // caller's handler.
                TapGestureRecognizer EODType5InnerdgTapped = new TapGestureRecognizer();
                EODType5InnerdgTapped.Tapped += EODType5Item_Click;
                slMainIn.GestureRecognizers.Add(EODType5InnerdgTapped);
                slAdsIn.Children.Add(slMainIn);
                slAdsIn.BackgroundColor = Color.White;
                sl.Children.Add(slAdsIn);
                StackLayout innerList = new StackLayout { Orientation = StackOrientation.Vertical, HorizontalOptions = LayoutOptions.Fill, VerticalOptions = LayoutOptions.StartAndExpand };
                innerList.BackgroundColor = Color.White;
                innerList.Spacing = 10;
                innerList.Padding = new Thickness(0, 10, 0, 0);
                // This shortens the caller's own list, and the loop then covers only the remaining
                // items. A one-item list produces no rows.
                list.RemoveAt(0);
                foreach (var item in list)
                {
                    // A single recognizer is created per item and is shared by that row's
                    // thumbnail and title. Both of those views hold the item as their
                    // BindingContext.
                    TapGestureRecognizer articleEODType5InnerdgTapped = new TapGestureRecognizer();
                    articleEODType5InnerdgTapped.Tapped += EODType5Item_Click;
                    Grid grdMain = new Grid
                    {

                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        ColumnSpacing = 10,
						
                        Padding = new Thickness(10,0,10,0),
                    };
					// The title takes the remaining width in a star column, beside a fixed
					// 120-unit thumbnail column in one auto-height row.
					grdMain.ColumnDefinitions.Add (new ColumnDefinition{
						Width = new GridLength (1, GridUnitType.Star),
					});
					grdMain.ColumnDefinitions.Add (new ColumnDefinition{
						Width = new GridLength (120),
					});
					grdMain.RowDefinitions.Add (new RowDefinition{
						Height = GridLength.Auto,
					});

                    // End alignment keeps the 80-high thumbnail against the right padding.
                    Grid grdImgLogo = new Grid
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.End,
                        HeightRequest = 80,

                        Padding = new Thickness(0, 0, 0, 0),
                    };
					
                    StackLayout slAds = new StackLayout
                     {
						BindingContext = item,


                     };
                    Grid grdImgLogoInner = new Grid
                    {

                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand,

                        Padding = new Thickness(0, 0, 0, 0),
                    };
					// The thumbnail tap is registered inside this block, and the thumbnail source is
					// set once the invalidation has finished.
					var invalidateInnerTask = CachedImage.InvalidateCache (item.image, CacheType.All, true);
					{

						// Unlike the lead card, invalidation runs even when item.image is blank.
						// The continuation checks for that case before setting a source. The 120
						// width matches the thumbnail column.
						var objImageInner = new CachedImage {
							IsOpaque = true,
							RetryCount = 0,
							RetryDelay = 250,
							CacheDuration = TimeSpan.FromSeconds (0),
							DownsampleToViewSize = true,
							WidthRequest = 120,
							Aspect = Aspect.AspectFill,
							HorizontalOptions = LayoutOptions.FillAndExpand,
							VerticalOptions = LayoutOptions.FillAndExpand,
						};
						// Each foreach iteration has its own item variable, so each continuation
						// fills its own row's thumbnail.
						invalidateInnerTask.ContinueWith (t => Device.BeginInvokeOnMainThread (() => {
							if (!string.IsNullOrWhiteSpace (item.image)) {
								objImageInner.Source = getImages (item.image);
							}
						}
						));
						
						slAds.GestureRecognizers.Add (articleEODType5InnerdgTapped);
						grdImgLogoInner.Children.Add (objImageInner);
					}
                    FontAwesomeLabel videoIconInner = new FontAwesomeLabel
                    {
                        Text = CalriNor.Controls.Icon.video_player,
                        TextColor = Color.White,
                        FontSize = 20,
                        HorizontalOptions = LayoutOptions.Center,
                        VerticalOptions = LayoutOptions.Center,
                        FontFamily = "fontello"
                    };
                    // Same icon rule as the lead card, applied per row.
                    if (sPage.Trim() =="videopage" || item.IsVisibleVideoIcon)
                    {
                    grdImgLogoInner.Children.Add(videoIconInner);
                    }
                    if (item.content_type_id == "43" || item.content_type_id == "42"  )
                    {
                        if(!string.IsNullOrWhiteSpace(item.photo_gallery_count))
                        {
							grdImgLogoInner.Children.Add (GetPhotoCount (item.photo_gallery_count));
                        }
                    }
                    slAds.Children.Add(grdImgLogoInner);
                    grdImgLogo.Children.Add(slAds);
                    StackLayout l5TitleInAds = new StackLayout
                    {

                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,

                    };
                    StackLayout l5TitleIn = new StackLayout
                    {
                        BindingContext = item,
                    };
                    // Black title text here, against the white background, compared with white
                    // text over the lead photo.
                    var l5ImageInner = new ExtendedLabel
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

                    };
                    // The title shares the thumbnail's recognizer, so tapping either part of the
                    // row raises the same handler.
                    l5TitleIn.GestureRecognizers.Add(articleEODType5InnerdgTapped);
                    l5TitleIn.Children.Add(l5ImageInner);
                    l5TitleInAds.Children.Add(l5TitleIn);
                    // The title goes in column 0 and the thumbnail in column 1 of the single row.
                    grdMain.Children.Add (l5TitleInAds,0,0);
					grdMain.Children.Add (grdImgLogo, 1, 0);

                    StackLayout boxLineMain = new StackLayout
                    {
                        Padding = new Thickness(10, 0, 10, 0),
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                    };
					// A 0.5-high grey line, inset by the 10-unit padding of its container so it
					// lines up with the row content.
					var boxLineInner = new BoxView
					{
						BackgroundColor = Color.FromHex("#ebebeb"),
						HeightRequest = 0.5,
						HorizontalOptions = LayoutOptions.FillAndExpand,
						VerticalOptions = LayoutOptions.FillAndExpand,
					};
					boxLineMain.Children.Add(boxLineInner);

					// Every row is followed by its own divider, including the last row.
					innerList.Children.Add(grdMain);
					innerList.Children.Add(boxLineMain);
                    
                                      }


                innerList.BackgroundColor = Color.White;
                // innerList is added even when it has no rows, which adds only its 10-unit top
                // padding.
                sl.Children.Add(innerList);

            }
            catch
            {

            }
            // The caller always receives a layout, never null.
            return sl;
        }
        

        
    }
}
