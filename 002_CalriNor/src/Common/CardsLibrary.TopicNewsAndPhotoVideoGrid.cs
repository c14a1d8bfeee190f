/*
 * Builds the Xamarin.Forms views for two card layouts: a topic news grid and a photo and video
 * gallery list. TopicsNews_Vertical places every item two per row in one Grid, under a bold,
 * tappable topic header. PhotoVideobycatloc places items two per row across a series of grids and
 * inserts an ad from CommonFunctions.AdReturn after the 4th and 10th items. In both methods each
 * card gets its own TapGestureRecognizer wired to the caller's handler, and the tapped views carry
 * the item as BindingContext. Images are assigned through getImages on the main thread, and any
 * exception is swallowed, so the caller gets back whatever outer stack was built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FFImageLoading.Cache;
using CalriNor.Controls;
using CalriNor.Model;
using CalriNor.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Forms;
using CalriNor.Common;

namespace CalriNor.Common
{
	public partial class CardsLibrary: ContentPage
	{
		/// <summary>
		/// Builds a two-column grid of news cards.
		/// </summary>
		/// <returns>The view.</returns>
		/// <param name="TopicTitle">Topic title.</param>
		/// <param name="Header_Click">Header click.</param>
		/// <param name="StickyItem_Click">Sticky item click.</param>
		/// <param name="Recommened_Click">Recommened click.</param>
		/// <param name="NewsItem_Click">News item click.</param>
		public StackLayout TopicsNews_Vertical(string TopicTitle,EventHandler Header_Click,EventHandler StickyItem_Click,EventHandler Recommened_Click,EventHandler NewsItem_Click,List<NewsDetailsModel> list)
		{
			// This outer stack is the return value even when an exception occurs, so callers never
			// receive null from this method.
			var grp_News_Grid = new StackLayout{
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			// The header and the grid are attached to the outer stack only after the loop, so an
			// exception anywhere in the loop returns an empty stack.
			try{
				grp_News_Grid.Padding = new Thickness(0,0,10,0);
				StackLayout stkNewsHeader = new StackLayout {Orientation = StackOrientation.Horizontal,HorizontalOptions = LayoutOptions.StartAndExpand,VerticalOptions = LayoutOptions.StartAndExpand,BackgroundColor=Color.Transparent};
				ExtendedLabel lblTopicHeaderText = new ExtendedLabel{Text=TopicTitle, BackgroundColor=Color.Transparent,FontAttributes=FontAttributes.Bold,HorizontalOptions=LayoutOptions.Fill,TextColor=Color.FromHex("000"),FontSize=Device.OnPlatform<int>(12,14,14)
					,FontFamily="Montserrat-Regular",VerticalOptions=LayoutOptions.End
				};
				// The recognizer is attached to the whole header row, so a tap anywhere on it
				// raises Header_Click.
				TapGestureRecognizer headerTapped = new TapGestureRecognizer();
				stkNewsHeader.Children.Add(lblTopicHeaderText);
				headerTapped.Tapped += Header_Click;
				stkNewsHeader.GestureRecognizers.Add(headerTapped);


				var grdMaster = new Grid {VerticalOptions = LayoutOptions.FillAndExpand,HorizontalOptions = LayoutOptions.FillAndExpand,RowSpacing=GlobalVariables._doubleTen,ColumnSpacing=GlobalVariables._doubleTen};

				//Define Columns
				ColumnDefinition column0 = new ColumnDefinition { Width = new GridLength(GlobalVariables._doubleOne, GridUnitType.Star) };
				ColumnDefinition column1 = new ColumnDefinition { Width = new GridLength(GlobalVariables._doubleOne, GridUnitType.Star)};
				grdMaster.ColumnDefinitions.Add(column0);
				grdMaster.ColumnDefinitions.Add(column1);

				// rowCount starts at GlobalVariables._IntOne. Above that threshold it becomes
				// Count/2 rounded up. For example, 5 items give 5/2 = 2, and the odd remainder
				// adds one row, making 3. That is enough rows for the count/2 row index used
				// below.
				int Count=list.Count();
				int rowCount = GlobalVariables._IntOne;
				if (Count > GlobalVariables._IntOne) {
					rowCount = Count/2;
					if (Count % 2 > 0){
						rowCount++;
					}
				} 
				// Auto-height rows let each row take the height of its tallest card.
				for (int j = 0; j < rowCount; j++) {
					RowDefinition row0 = new RowDefinition { Height = GridLength.Auto};
					grdMaster.RowDefinitions.Add(row0);
				}
				int count = 0;
				foreach (NewsDetailsModel item in list) {
					// One recognizer per item is shared by every view of that card, so a tap on
					// the image, overlay, title or container raises NewsItem_Click once for that
					// card.
					var itemTapped = new TapGestureRecognizer();
					itemTapped.Tapped += NewsItem_Click;
					//*********************************grid
					var grdMaster1 = new Grid {BindingContext=item,BackgroundColor=Color.White,HorizontalOptions = LayoutOptions.FillAndExpand,VerticalOptions=LayoutOptions.FillAndExpand,WidthRequest=RPConstants._doubleTwoFiftyDoubleNumber};
					var videoIcon = new StackLayout {BindingContext=item,VerticalOptions=LayoutOptions.End,HorizontalOptions=LayoutOptions.FillAndExpand};
					var stkGalleryIcon=new StackLayout (){VerticalOptions=LayoutOptions.Center,HorizontalOptions=LayoutOptions.Center};
					// Only content type "44" gets the play icon and the overlay. For other types,
					// stkGalleryIcon and videoIcon stay empty but are still added to the card grid
					// below.
					if(item.content_type_id=="44"){
						var lblVideoGallery = new FontAwesomeLabel ()
						{
							Text = Controls.Icon.video_player,
							TextColor = Color.White,
							FontSize = RPConstants._doubleTwenty,
							HorizontalOptions=LayoutOptions.Center,
							VerticalOptions=LayoutOptions.Center,
							FontFamily="fontello"
						};
						stkGalleryIcon.Children.Add (lblVideoGallery);
						var gridVideoOverlay=new Grid {VerticalOptions=LayoutOptions.FillAndExpand,HorizontalOptions=LayoutOptions.FillAndExpand};
						var ImgVideoGalleryOverlayLoaded=new Image { Source="overlay.png",Aspect=Aspect.AspectFill};
						gridVideoOverlay.Children.Add (ImgVideoGalleryOverlayLoaded);
						videoIcon.Children.Add(gridVideoOverlay);
						// The overlay sits on top of the image, so it needs the same tap handler
						// to keep the whole image area tappable.
						videoIcon.GestureRecognizers.Add(itemTapped);
					}
					var stackImage = new StackLayout {BindingContext=item,BackgroundColor=Color.White,HorizontalOptions=LayoutOptions.FillAndExpand,VerticalOptions=LayoutOptions.FillAndExpand,HeightRequest=RPConstants._doubleOneFiftyDoubleNumber,Padding=new Thickness(RPConstants._doubleZeroDoubleNumber,RPConstants._doubleZeroDoubleNumber,RPConstants._doubleZeroDoubleNumber,RPConstants._doubleZeroDoubleNumber),Spacing=RPConstants._doubleZeroDoubleNumber};

					// The image view is only created when the item has an image. Otherwise the
					// card is built without an image, and only the overlay, icons and title remain.
					if (!string.IsNullOrWhiteSpace(item.image)) {
						// This image makes no retries, keeps its cache for 30 days and shows
						// LoaderCard.png while the image loads.
						var ImgVideoGallery = new CachedImage {IsOpaque=RPConstants._BooleanTrue,RetryCount=0,RetryDelay=250,CacheDuration=TimeSpan.FromDays(30),DownsampleToViewSize=RPConstants._BooleanTrue,TransparencyEnabled=RPConstants._BooleanFalse,Aspect=Aspect.Fill,LoadingPlaceholder="LoaderCard.png",HeightRequest=RPConstants._doubleNinetyFiveDoubleNumber};
						// The source is assigned in a deferred main-thread action. An exception
						// from getImages is swallowed there, and the image is left without a
						// source.
						Device.BeginInvokeOnMainThread(() => {
							try{
								ImgVideoGallery.Source =  getImages(item.image);
							}
							catch{

							}return;
						});
						ImgVideoGallery.GestureRecognizers.Add(itemTapped);
						grdMaster1.Children.Add (ImgVideoGallery);
					}
					// Types "43" and "42" get a photo count badge, but only when
					// photo_gallery_count is not blank.
					if (item.content_type_id == "43" || item.content_type_id == "42") {
						if (! string.IsNullOrWhiteSpace (item.photo_gallery_count)) {
							grdMaster1.Children.Add (GetPhotoCount (item.photo_gallery_count));
						}
					} 
					// Children added to a Grid without a row or column share its single cell,
					// layered in the order they are added: image, count badge, icon stack, then
					// overlay stack.
					grdMaster1.Children.Add (stkGalleryIcon);
					grdMaster1.Children.Add (videoIcon);
					grdMaster1.BindingContext=item;
					var stkTitleContainer = new StackLayout {BindingContext=item,BackgroundColor = Color.White,HorizontalOptions=LayoutOptions.FillAndExpand,HeightRequest=RPConstants._doubleFiftyFive,VerticalOptions=LayoutOptions.FillAndExpand,Padding=new Thickness(RPConstants._doubleTen,RPConstants._doubleFive,RPConstants._doubleTen,RPConstants._doubleTen)};
					// The title is capped at RPConstants._IntThree lines and carries the item as
					// BindingContext for the tap handler.
					var lblRecommended = new ExtendedLabel{BindingContext=item,Text = item.title,Lines=RPConstants._IntThree,BackgroundColor = Color.Transparent,FontAttributes=FontAttributes.None,HorizontalOptions=LayoutOptions.Fill,TextColor=Color.FromHex("000"),FontSize=Device.OnPlatform<int>(14,16,16),FontFamily="k010"};
					lblRecommended.GestureRecognizers.Add(itemTapped);
					stkTitleContainer.Children.Add(lblRecommended);
					stkTitleContainer.GestureRecognizers.Add(itemTapped);
					stackImage.Children.Add(grdMaster1);
					stackImage.Children.Add(stkTitleContainer);
					stackImage.BindingContext=item;
					stackImage.GestureRecognizers.Add(itemTapped);
					grdMaster1.GestureRecognizers.Add(itemTapped);
					// Items fill left to right, then down. Index 0 goes to (0,0), index 1 to
					// (1,0), index 2 to (0,1) and index 3 to (1,1).
					int col = count % 2;
					int rowIndex = count / 2;
					grdMaster.Children.Add(stackImage, col, rowIndex);
					count++;
				}
				// The header is built in every case, but it is shown only for a non-blank title.
				if (!string.IsNullOrWhiteSpace (TopicTitle)) {
					grp_News_Grid.Children.Add(stkNewsHeader);
				}
				grp_News_Grid.Children.Add(grdMaster);
			}
			catch{

			}
			return grp_News_Grid;
		}

		/// <summary>
		/// Builds photo and video cards in a two-column grid with ads in between.
		/// </summary>
		/// <returns>The view.</returns>
		/// <param name="Cardtitle">Cardtitle.</param>
		/// <param name="PhotoVideobycatlocItem_Click">Photo video bycatloc item Click.</param>
		public StackLayout PhotoVideobycatloc(string Cardtitle,EventHandler PhotoVideobycatlocItem_Click,List<NewsDetailsModel> list,string _story_type)
		{
			// outer stack	
			var grp_News_Grid = new StackLayout{Padding=new Thickness(0,0,10,0),Spacing=0};

			// An exception stops the build. Segments already added to the outer stack stay, and
			// the remaining items are dropped.
			try {
				var stkNewsHeaderImage = new StackLayout { HorizontalOptions= LayoutOptions.FillAndExpand,Orientation=StackOrientation.Horizontal,VerticalOptions=LayoutOptions.StartAndExpand};
				var stkNewsHeaderLeft= new StackLayout { HorizontalOptions= LayoutOptions.StartAndExpand,VerticalOptions=LayoutOptions.StartAndExpand,Orientation=StackOrientation.Horizontal};
				ExtendedLabel lblTopicHeaderText = new ExtendedLabel{Text=Cardtitle, BackgroundColor=Color.Transparent,FontAttributes=FontAttributes.Bold,HorizontalOptions=LayoutOptions.Fill,TextColor=Color.FromHex("000"),FontSize=Device.OnPlatform<int>(12,14,14),
				FontFamily="Montserrat-Regular",VerticalOptions=LayoutOptions.End,LetterSpacing=true
				};
				stkNewsHeaderLeft.Children.Add (lblTopicHeaderText);
				var stkNewsHeaderRight= new StackLayout {Padding=new Thickness(0,0,10,0),HorizontalOptions= LayoutOptions.End,VerticalOptions=LayoutOptions.StartAndExpand,Orientation=StackOrientation.Horizontal};
				// With a blank title the header halves are left out, but the empty header row is
				// still added to the outer stack below.
				if (!string.IsNullOrWhiteSpace (Cardtitle)) {
					stkNewsHeaderImage.Children.Add (stkNewsHeaderLeft);
					stkNewsHeaderImage.Children.Add (stkNewsHeaderRight);
				}
				// pos is the item's position within the current grid segment. It resets to 0 after
				// each ad, so the next segment starts at row 0, column 0.
				int pos = 0;
				// Each segment between ads gets a fresh grid from _grid(), and rows are addressed
				// per segment.
				Grid grdMaster1 = _grid ();
				// This stack collects the grid segments and ads in display order. It is added to
				// the outer stack only once.
				var PhotoVideobycatlocVerticalStack = new StackLayout { VerticalOptions= LayoutOptions.Fill,HorizontalOptions=LayoutOptions.FillAndExpand};
				grp_News_Grid.Children.Add (stkNewsHeaderImage);
				foreach (NewsDetailsModel item in list) {
					var itemTapped = new TapGestureRecognizer();
					itemTapped.Tapped += PhotoVideobycatlocItem_Click;
					var verticalStack = new StackLayout { BindingContext=item,Padding=new Thickness(0),Spacing=0,HorizontalOptions= LayoutOptions.StartAndExpand,VerticalOptions=LayoutOptions.StartAndExpand,BackgroundColor=Color.White};
					var stackImage=new StackLayout { HorizontalOptions= LayoutOptions.Fill,VerticalOptions=LayoutOptions.StartAndExpand,Padding=new Thickness(0)};
					var gridGallery = new Grid {VerticalOptions=LayoutOptions.FillAndExpand,HorizontalOptions=LayoutOptions.FillAndExpand};
					// The image is only added when the item has an image. In the other case, the
					// gallery cell shows only the overlay, icon or count.
					if (!string.IsNullOrWhiteSpace(item.image)) {
						// This removes any cached copy of the image from all cache types, and
						// CacheDuration of zero is set below, so the image is fetched again on
						// each build.
						CachedImage.InvalidateCache(item.image, CacheType.All, true);
						var objImage = new CachedImage { 
							HeightRequest=RPConstants._doubleOneFiftyDoubleNumber,
							WidthRequest=RPConstants._doubleOneFiftyDoubleNumber,
							IsOpaque=RPConstants._BooleanTrue,
							CacheDuration=TimeSpan.FromSeconds(0),
							DownsampleToViewSize=RPConstants._BooleanTrue,
							Aspect=Aspect.AspectFill,
						};
						// The blank check is repeated inside the deferred action before getImages
						// is called.
						Device.BeginInvokeOnMainThread(() => {
							if(!string.IsNullOrWhiteSpace (item.image)){
								objImage.Source = getImages (item.image);
							}return;	
						});
						gridGallery.Children.Add (objImage);
					}
					var stkTitleContainerMain = new StackLayout {HorizontalOptions=LayoutOptions.Fill,VerticalOptions=LayoutOptions.Start,Padding=new Thickness(10,5,10,5)};
					var lblTopicTitle = new ExtendedLabel{Text = item.title,Lines=3,BackgroundColor = Color.Transparent,FontAttributes=FontAttributes.None,HorizontalOptions=LayoutOptions.Fill,HeightRequest=Device.OnPlatform<int>(55,60,60),TextColor=Color.FromHex("000"),FontSize=Device.OnPlatform<int>(14,16,16),FontFamily="k010"};

					verticalStack.GestureRecognizers.Add(itemTapped);
					// A transparent spacer of GlobalVariables._doubleTwo height separates one card
					// from the next card in the same column.
					var lineSeperator4 = new BoxView () {BackgroundColor=Color.Transparent,HeightRequest=GlobalVariables._doubleTwo,HorizontalOptions=LayoutOptions.FillAndExpand,VerticalOptions=LayoutOptions.FillAndExpand};
					// Videos get the overlay and play icon. Types "43" and "42" get the overlay
					// plus an optional photo count. Every branch adds gridGallery to stackImage
					// exactly once, above the title.
					if (item.content_type_id == "44") {
						var ImgVideoGalleryOverlay=new CachedImage { IsOpaque=RPConstants._BooleanTrue,Source="overlay.png",Aspect=Aspect.AspectFill};
						gridGallery.Children.Add (ImgVideoGalleryOverlay);
						var stkGalleryIcon=new  FontAwesomeLabel ()
						{
							Text = Controls.Icon.video_player,
							TextColor = Color.White,
							FontSize = RPConstants._doubleTwenty,
							HorizontalOptions=LayoutOptions.Center,
							VerticalOptions=LayoutOptions.Center,
							FontFamily="fontello"
						};
						gridGallery.Children.Add (stkGalleryIcon);
						stackImage.Children.Add (gridGallery);
					}
					else if (item.content_type_id == "43" || item.content_type_id == "42") {
						var ImgVideoGalleryOverlay=new CachedImage { IsOpaque=RPConstants._BooleanTrue,Source="overlay.png",Aspect=Aspect.AspectFill};
						gridGallery.Children.Add (ImgVideoGalleryOverlay);
						if (! string.IsNullOrWhiteSpace (item.photo_gallery_count)) {
							gridGallery.Children.Add (GetPhotoCount (item.photo_gallery_count));
						}
						stackImage.Children.Add (gridGallery);
					} else {
						stackImage.Children.Add (gridGallery);
					}
					stkTitleContainerMain.Children.Add(lblTopicTitle);
					stackImage.Children.Add(stkTitleContainerMain);
					verticalStack.Children.Add(stackImage);
					verticalStack.Children.Add(lineSeperator4);
					// Placement uses the per-segment pos, not the list index. For example, the 5th
					// item in the list becomes (0,0) of the grid that follows the first ad.
					int col = pos % 2;
					int rowIndex = pos / 2;
					grdMaster1.Children.Add(verticalStack, col, rowIndex);
					// itemIndex is the item's zero-based index in the list and itemPosition is its one-based
					// position. An ad follows when itemPosition is exactly 4 or exactly 10, so at most two
					// ads are inserted however long the list is.
					decimal itemIndex = list.IndexOf (item);
					decimal itemPosition = itemIndex + GlobalVariables._decimalOne;
					pos++;
					// Decimal division is exact here. For example, position 8 gives 8/4 = 2, which
					// does not match, so multiples beyond 4 and 10 never trigger an ad.
					if ((itemPosition/new decimal(4)==GlobalVariables._decimalOne||itemPosition/new decimal(10)==GlobalVariables._decimalOne) && itemPosition>GlobalVariables._decimalZero) {
						string adPosition = "";
						// Index 3 is the 4th item. The only other position that passes the check
						// is the 10th, which gets the second ad slot.
						if (itemIndex == new decimal (3)) {
							adPosition = "after4articles";

						} else {
							adPosition = "after10articles";
						}
						// The current segment is flushed, then the ad goes after it. With 12 items
						// the result is grid (items 1–4), ad, grid (items 5–10), ad, then grid
						// (items 11–12).
						PhotoVideobycatlocVerticalStack.Children.Add (grdMaster1);
						PhotoVideobycatlocVerticalStack.Children.Add (CommonFunctions.AdReturn (adPosition));
						// The Contains check keeps the collecting stack from being added to the
						// outer stack more than once.
						if (!grp_News_Grid.Children.Contains (PhotoVideobycatlocVerticalStack))
							grp_News_Grid.Children.Add (PhotoVideobycatlocVerticalStack);
						// A new grid and a reset pos make the items after the ad start a fresh
						// two-column block.
						grdMaster1 = _grid ();
						pos = 0;
					} else if (new decimal (list.Count) == itemIndex + GlobalVariables._decimalOne) {
						PhotoVideobycatlocVerticalStack.Children.Add (grdMaster1);
						if (!grp_News_Grid.Children.Contains (PhotoVideobycatlocVerticalStack))
							grp_News_Grid.Children.Add (PhotoVideobycatlocVerticalStack);
					}
				}
			} catch {

			}
			// The outer stack is returned in every case, even when the list is empty or an
			// exception occurred partway through.
			return grp_News_Grid;
		}
	}
}
