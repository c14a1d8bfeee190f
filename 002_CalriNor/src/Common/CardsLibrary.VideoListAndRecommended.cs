/*
 * Builds two story-card layouts for a page: a vertical list of rows, each with a title and a
 * thumbnail, under a header, and a horizontally scrolling strip of picture cards. Both methods
 * walk a list of NewsDetailsModel items in order and create one TapGestureRecognizer per item,
 * wired to a handler supplied by the caller. The item's own views carry it as BindingContext.
 * Pictures come from getImages on the main thread after their cache entry is invalidated. An
 * exception while building is swallowed, so the returned layout may be empty or hold only the
 * parts added before the failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Plugin.Connectivity;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using System.Net.Http;
using CalriNor.Model;
using FFImageLoading.Forms;
using CalriNor.Controls;

namespace CalriNor.Common
{
	public partial class CardsLibrary : ContentPage
	{
		/// <summary>
		/// Returns a header row followed by one two-column row per item, each row trailed by a
		/// divider. Ad slots are inserted before the rows at index 2 and 5. Any handler may be
		/// null; the header tap needs both a handler and a non-blank display_name_url.
		/// </summary>
		public StackLayout VerticalCard_Video(string CardTitle, EventHandler Header_Click, EventHandler VerticalShareIcon_Click, EventHandler VerticalItem_Click, List<NewsDetailsModel> list, string display_name_url, string url_type, string storyId)
		{
			StackLayout stkVerticalCard = new StackLayout();
			try
			{
				StackLayout stkHeader = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, Orientation = StackOrientation.Horizontal, VerticalOptions = LayoutOptions.StartAndExpand };
				// This horizontal stack holds the title, the hidden value label and, when
				// tappable, the arrow. The header tap is attached to this stack, so tapping any of
				// them raises it.
				StackLayout stkAddressAndShare = new StackLayout { HorizontalOptions = LayoutOptions.StartAndExpand, VerticalOptions = LayoutOptions.StartAndExpand, Orientation = StackOrientation.Horizontal };
				ExtendedLabel lblTitle = new ExtendedLabel { Text = CardTitle, BackgroundColor = Color.Transparent, FontAttributes = FontAttributes.Bold, HorizontalOptions = LayoutOptions.Fill, TextColor = Color.FromHex("000"), FontSize = Device.OnPlatform(12, 14, 14), FontFamily = "Montserrat-Regular", VerticalOptions = LayoutOptions.End };
				stkAddressAndShare.Children.Add(lblTitle);
				// The label holds display_name_url in Text and url_type in ClassId without showing
				// them. A zero height and IsVisible false keep it out of the visible layout.
				ExtendedLabel lblID = new ExtendedLabel { Text = display_name_url, BackgroundColor = Color.Transparent, ClassId = url_type };
				lblID.HeightRequest = 0;
				lblID.IsVisible = false;
				stkAddressAndShare.Children.Add(lblID);
				// The arrow is added only together with the tap, so it appears exactly when the
				// header responds. storyId goes in CommandParameter, which Xamarin.Forms hands to
				// Tapped handlers as TappedEventArgs.Parameter.
				if (Header_Click != null && !string.IsNullOrWhiteSpace(display_name_url))
				{
					TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
					tapGestureRecognizer.CommandParameter = storyId;
					tapGestureRecognizer.Tapped += Header_Click;
					stkAddressAndShare.GestureRecognizers.Add(tapGestureRecognizer);
					FontAwesomeLabel lblRightArrow_Header = new FontAwesomeLabel { Text = Controls.Icon.right_arrow, HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.CenterAndExpand, FontSize = Device.OnPlatform(10, 15, 0), TextColor = Color.Black, FontFamily = "fontello" };
					stkAddressAndShare.Children.Add(lblRightArrow_Header);
				}
				stkHeader.Children.Add(stkAddressAndShare);
				StackLayout stkItemList = new StackLayout { Orientation = StackOrientation.Vertical, HorizontalOptions = LayoutOptions.Fill, VerticalOptions = LayoutOptions.StartAndExpand, BackgroundColor = Color.White,Spacing=10 };
				foreach (NewsDetailsModel item in list)
				{
					// One recognizer per row is added to both the thumbnail grid and the title
					// stack. Tapping either raises VerticalItem_Click, and both views have the
					// item as BindingContext.
					TapGestureRecognizer vItemTapGestureRecognizer = new TapGestureRecognizer();
					vItemTapGestureRecognizer.Tapped += VerticalItem_Click;
					// Column 0 takes the remaining width for the title; column 1 is fixed at 120
					// for the thumbnail.
					Grid gridWatchVideo = new Grid { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, ColumnSpacing = 10, Padding = new Thickness(10, 5, 10, 0) };
					gridWatchVideo.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
					gridWatchVideo.ColumnDefinitions.Add(new ColumnDefinition() { Width = 120 });
					gridWatchVideo.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
					// The thumbnail, overlay and play icon are added without row or column, so
					// they stack in the same cell of this 80-high grid, with the icon drawn last
					// on top.
					Grid gridItem = new Grid { BindingContext = item, VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.End, HeightRequest = 80, Padding = new Thickness(0, 0, 0, 0) };
					StackLayout stkImage = new StackLayout { BindingContext = item };
					// The cache entry for this image is invalidated before the thumbnail is built.
					CachedImage.InvalidateCache(item.image, FFImageLoading.Cache.CacheType.All, true);
					{
						// RetryCount 0 means a failed load is not retried, and a zero
						// CacheDuration keeps the picture from being held in the cache.
						CachedImage image = new CachedImage
						{
							IsOpaque = true,
							RetryCount = 0,
							RetryDelay = 250,
							CacheDuration = TimeSpan.FromSeconds(0),
							DownsampleToViewSize = true,
							WidthRequest = 120,
							Aspect = Aspect.AspectFill,
							HorizontalOptions = LayoutOptions.FillAndExpand,
							VerticalOptions = LayoutOptions.FillAndExpand,
						};
						// The source is set later on the UI thread. The foreach variable is fresh
						// each iteration, so each closure sees its own item. A blank image string
						// leaves the picture without a source.
						Device.BeginInvokeOnMainThread(() =>
						{
							if (!string.IsNullOrWhiteSpace(item.image))
							{
								image.Source = getImages(item.image);
							}
						});
						gridItem.GestureRecognizers.Add(vItemTapGestureRecognizer);
						stkImage.Children.Add(image);
					}
					gridItem.Children.Add(stkImage);
					CachedImage overLayImage = new CachedImage
					{
						IsOpaque = true,
						Source = "overlay.png",
						Aspect = Aspect.AspectFill
					};
					gridItem.Children.Add(overLayImage);
					FontAwesomeLabel lblvideoplayer = new FontAwesomeLabel { BindingContext = item, Text = Controls.Icon.video_player, TextColor = Color.White, FontSize = 20, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, FontFamily = "fontello" };
					gridItem.Children.Add(lblvideoplayer);
					StackLayout stkContainerVideo = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };
					StackLayout stkTitle = new StackLayout { BindingContext = item };
					ExtendedLabel lblTitle_watchvideo = new ExtendedLabel { Text = item.title, Lines = 3, BackgroundColor = Color.Transparent, FontAttributes = FontAttributes.None, VerticalOptions = LayoutOptions.FillAndExpand, HorizontalTextAlignment = TextAlignment.Start, TextColor = Color.FromHex("000"), FontSize = Device.OnPlatform(14, 16, 16), FontFamily = "k010", HorizontalOptions = LayoutOptions.Fill };
					stkTitle.GestureRecognizers.Add(vItemTapGestureRecognizer);
					stkTitle.Children.Add(lblTitle_watchvideo);
					stkContainerVideo.Children.Add(stkTitle);
					gridWatchVideo.Children.Add(stkContainerVideo, 0, 0);
					gridWatchVideo.Children.Add(gridItem, 1, 0);
					StackLayout stkGridLine = Divider(new Thickness(10, 0, 10, 0));
					// IndexOf gives the zero-based position, so slots land before the third and
					// sixth rows. For seven items the order is row0, row1, ad, row2, row3, row4,
					// ad, row5, row6. A list of two or fewer items gets no ad.
					if ((list.IndexOf(item) == 2 || list.IndexOf(item) == 5))
					{
						// Connectivity is read once while building; if offline at that moment, the
						// slot is not created and will not appear later.
						if (CrossConnectivity.Current.IsConnected)
						{
							if (CrossConnectivity.Current.IsConnected)
							{
								StackLayout stkAd = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Start };
								AdBanner banner = new AdBanner
								{
                                    unitId = AppConstant.BANNER_AD_UNIT_ID,
                                    Size = AdBanner.Sizes.LargeBanner
								};
								stkAd.Children.Add(banner);
								// The ad row gets its own divider, like the story row's.
								stkAd.Children.Add(Divider(new Thickness(10, 0, 10, 0)));
								// The slot starts hidden and gets its own divider. The banner
								// holds a reference to it through ParentControl.
								banner.ParentControl = stkAd;
								stkAd.IsVisible = false;
								stkItemList.Children.Add(stkAd);
							}
						}
					}
					// Each row is followed by its divider, which was built before the ad check so
					// the ad sits above the row and its line.
					stkItemList.Children.Add(gridWatchVideo);
					stkItemList.Children.Add(stkGridLine);
				}
				// The header and list are attached only here, so an exception anywhere above
				// returns an empty stack.
				stkVerticalCard.Children.Add(stkHeader);
				stkVerticalCard.Children.Add(stkItemList);
			}
			catch { }
			return stkVerticalCard;
		}
        /// <summary>
        /// Returns an optional bold title above a horizontal scroll of 280-wide cards, each with a
        /// 150-high picture and a two-line title. A "More" tile may be added after the last card.
        /// An empty list yields only the title and an empty scroll.
        /// </summary>
        public StackLayout Recommededforyou_Horizontal(string CardTitle, EventHandler Recommened_Click, EventHandler More_Click, List<NewsDetailsModel> list, string url_type, string storyId)
        {
            string objCardTitle = CardTitle;
            // "home" is treated as no title: no label is shown and no "More" tile is added. The
            // original value stays in objCardTitle for that check.
            if (CardTitle == "home")
                CardTitle = "";
            StackLayout stkMain = new StackLayout();
            try
            {
                stkMain.Padding = new Thickness(0, 0, 0, 0);

                if (CardTitle != "")
                {
                    ExtendedLabel lblTitle = new ExtendedLabel { Text = CardTitle, BackgroundColor = Color.Transparent, FontAttributes = FontAttributes.Bold, HorizontalOptions = LayoutOptions.Fill, TextColor = Color.FromHex("000"), FontSize = Device.OnPlatform(12, 14, 14), FontFamily = "Montserrat-Regular", VerticalOptions = LayoutOptions.Center, LetterSpacing = true };
                    stkMain.Children.Add(lblTitle);
                }
                ExtendedScrollView stkScrol = new ExtendedScrollView { Orientation = ScrollOrientation.Horizontal, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.StartAndExpand, Margin = new Thickness(0, 0, 0, 0) };
                StackLayout stkItemList = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, Padding = new Thickness(0, 0, 0, 0), Spacing = 10 };
                foreach (NewsDetailsModel item in list)
                {
                    TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
                    tapGestureRecognizer.Tapped += Recommened_Click;
                    // The whole card has the item as BindingContext and carries the recognizer, so
                    // a tap anywhere on it raises Recommened_Click.
                    StackLayout rvItemList = new StackLayout { BindingContext = item, HorizontalOptions = LayoutOptions.StartAndExpand, VerticalOptions = LayoutOptions.StartAndExpand, BackgroundColor = Color.White, WidthRequest = 280 };
                    StackLayout stkInnerItemList = new StackLayout { HorizontalOptions = LayoutOptions.Fill, VerticalOptions = LayoutOptions.StartAndExpand, Padding = new Thickness(0, 0, 0, 0) };
                    // The cache entry for the card picture is invalidated before the picture is
                    // built, the same rule as in the vertical list.
                    CachedImage.InvalidateCache(item.image, FFImageLoading.Cache.CacheType.All, true);
                    {
                        Grid gridImage = new Grid { BindingContext = item, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };
                        CachedImage image = new CachedImage
                        {
                            IsOpaque = true,
                            RetryCount = 0,
                            RetryDelay = 250,
                            CacheDuration = TimeSpan.FromSeconds(0),
                            DownsampleToViewSize = true,
                            Aspect = Aspect.AspectFill,
                            HeightRequest = 150
                        };
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            if (!string.IsNullOrWhiteSpace(item.image))
                            {
                                image.Source = getImages(item.image);
                            }
                        });
                        gridImage.Children.Add(image);
                        // Only content_type_id "44" gets the centred play icon. It shares the grid
                        // cell with the picture, so it sits on top of it.
                        if (item.content_type_id == "44")
                        {
                            StackLayout stkContLayout = new StackLayout { VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.CenterAndExpand };
                            FontAwesomeLabel lblrVideo = new FontAwesomeLabel { Text = Controls.Icon.video_player, TextColor = Color.White, FontSize = 20, FontFamily = "fontello" };
                            stkContLayout.Children.Add(lblrVideo);
                            gridImage.Children.Add(stkContLayout);
                        }
                        // Ids "43" and "42" get the GetPhotoCount badge, and only when
                        // photo_gallery_count is not blank.
                        if (item.content_type_id == "43" || item.content_type_id == "42")
                        {
                            if (!string.IsNullOrWhiteSpace(item.photo_gallery_count))
                            {
                                gridImage.Children.Add(GetPhotoCount(item.photo_gallery_count));
                            }
                        }
                        stkInnerItemList.Children.Add(gridImage);
                    }

                    // The title area is fixed at 45 on every platform, with the label cut at two
                    // lines, so cards keep the same height whatever the title length.
                    StackLayout stkTopItemList = new StackLayout { HorizontalOptions = LayoutOptions.Fill, VerticalOptions = LayoutOptions.StartAndExpand, HeightRequest =Device.OnPlatform(45,45,45), Padding = new Thickness(10, 5, 10, 5) };
                    ExtendedLabel lblTitle_rv = new ExtendedLabel { Text = item.title,Lines=2, BackgroundColor = Color.Transparent, FontAttributes = FontAttributes.None, HorizontalOptions = LayoutOptions.Fill, TextColor = Color.FromHex("000"), FontSize = Device.OnPlatform(14, 16, 16), FontFamily = "k010" };
                    stkTopItemList.Children.Add(lblTitle_rv);
                    stkInnerItemList.Children.Add(stkTopItemList);
                    // The transparent 2-high BoxView only adds space below the card's content.
                    BoxView boxLine = new BoxView { BackgroundColor = Color.Transparent, HeightRequest = 2, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };
                    rvItemList.Children.Add(stkInnerItemList);
                    rvItemList.Children.Add(boxLine);
                    rvItemList.GestureRecognizers.Add(tapGestureRecognizer);
                    stkItemList.Children.Add(rvItemList);
                    // The tile is appended once, after the card for the last list entry, and only
                    // when the title is non-empty and not "home" and a handler is given.
                    // GetStkMore receives the blanked title, an empty string, url_type and
                    // storyId.
                    if ((item == list.Last()) && objCardTitle != "home" && CardTitle != "" && More_Click != null)
                        stkItemList.Children.Add(GetStkMore(More_Click, CardTitle, "", url_type, storyId));
                }
                // The scroll view is added only after the loop, so a failure inside it leaves only
                // the title label in the result.
                stkScrol.Content = stkItemList;
                stkMain.Children.Add(stkScrol);
            }
            catch { }
            return stkMain;
        }
	}
}
