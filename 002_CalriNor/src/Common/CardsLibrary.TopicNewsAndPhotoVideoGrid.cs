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
			var grp_News_Grid = new StackLayout{
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			try{
				grp_News_Grid.Padding = new Thickness(0,0,10,0);
				StackLayout strack_News_Headeer = new StackLayout {Orientation = StackOrientation.Horizontal,HorizontalOptions = LayoutOptions.StartAndExpand,VerticalOptions = LayoutOptions.StartAndExpand,BackgroundColor=Color.Transparent};
				ExtendedLabel lblTopicHeaderText = new ExtendedLabel{Text=TopicTitle, BackgroundColor=Color.Transparent,FontAttributes=FontAttributes.Bold,HorizontalOptions=LayoutOptions.Fill,TextColor=Color.FromHex("000"),FontSize=Device.OnPlatform<int>(12,14,14)
					,FontFamily="Montserrat-Regular",VerticalOptions=LayoutOptions.End
				};
				TapGestureRecognizer thikanaHeaderTapped = new TapGestureRecognizer();
				strack_News_Headeer.Children.Add(lblTopicHeaderText);
				thikanaHeaderTapped.Tapped += Header_Click;
				strack_News_Headeer.GestureRecognizers.Add(thikanaHeaderTapped);


				var grdMaster = new Grid {VerticalOptions = LayoutOptions.FillAndExpand,HorizontalOptions = LayoutOptions.FillAndExpand,RowSpacing=GlobalVariables._doubleTen,ColumnSpacing=GlobalVariables._doubleTen};

				//Define Columns
				ColumnDefinition thikanaColum0 = new ColumnDefinition { Width = new GridLength(GlobalVariables._doubleOne, GridUnitType.Star) };
				ColumnDefinition thikanaColum1 = new ColumnDefinition { Width = new GridLength(GlobalVariables._doubleOne, GridUnitType.Star)};
				grdMaster.ColumnDefinitions.Add(thikanaColum0);
				grdMaster.ColumnDefinitions.Add(thikanaColum1);

				// The row count is Count divided by two, rounded up, so each pair of items shares
				// one row. For example, 5 items give 5/2 = 2 rows plus 1 for the remainder, which
				// is 3. An empty list or a single item still gets one row.
				int Count=list.Count();
				int rowCount = GlobalVariables._IntOne;
				if (Count > GlobalVariables._IntOne) {
					rowCount = Count/2;
					if (Count % 2 > 0){
						rowCount++;
					}
				} 
				for (int j = 0; j < rowCount; j++) {
					RowDefinition thikanaRow0 = new RowDefinition { Height = GridLength.Auto};
					grdMaster.RowDefinitions.Add(thikanaRow0);
				}
				int count = 0;
				foreach (NewsDetailsModel item in list) {
					// Each item gets its own recognizer, which is attached to several of its
					// views, so a tap on the image, title or card raises NewsItem_Click. Each of
					// those views carries the item as BindingContext, so the handler can recover
					// the tapped story from the sender.
					var timaDetailTapped = new TapGestureRecognizer();
					timaDetailTapped.Tapped += NewsItem_Click;
					//*********************************grid
					var grdMaster1 = new Grid {BindingContext=item,BackgroundColor=Color.White,HorizontalOptions = LayoutOptions.FillAndExpand,VerticalOptions=LayoutOptions.FillAndExpand,WidthRequest=RPConstants._doubleTwoFiftyDoubleNumber};
					var videoIcon = new StackLayout {BindingContext=item,VerticalOptions=LayoutOptions.End,HorizontalOptions=LayoutOptions.FillAndExpand};
					var strackGalleryIcon=new StackLayout (){VerticalOptions=LayoutOptions.Center,HorizontalOptions=LayoutOptions.Center};
					// Content type "44" gets the play icon and the overlay image. Types "43" and
					// "42" get the photo count further down.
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
						strackGalleryIcon.Children.Add (lblVideoGallery);
						var ImgVideoGalleryOerlay=new Grid {VerticalOptions=LayoutOptions.FillAndExpand,HorizontalOptions=LayoutOptions.FillAndExpand};
						var ImgVideoGalleryOverlayLoaded=new Image { Source="overlay.png",Aspect=Aspect.AspectFill};
						ImgVideoGalleryOerlay.Children.Add (ImgVideoGalleryOverlayLoaded);
						videoIcon.Children.Add(ImgVideoGalleryOerlay);
						videoIcon.GestureRecognizers.Add(timaDetailTapped);
					}
					var stackImage = new StackLayout {BindingContext=item,BackgroundColor=Color.White,HorizontalOptions=LayoutOptions.FillAndExpand,VerticalOptions=LayoutOptions.FillAndExpand,HeightRequest=RPConstants._doubleOneFiftyDoubleNumber,Padding=new Thickness(RPConstants._doubleZeroDoubleNumber,RPConstants._doubleZeroDoubleNumber,RPConstants._doubleZeroDoubleNumber,RPConstants._doubleZeroDoubleNumber),Spacing=RPConstants._doubleZeroDoubleNumber};

					// The image view is only created when the item has an image. Otherwise the
					// card is built without an image, and only the overlay, icons and title remain.
					if (!string.IsNullOrWhiteSpace(item.image)) {
						var ImgVideoGallery = new CachedImage {IsOpaque=RPConstants._BooleanTrue,RetryCount=0,RetryDelay=250,CacheDuration=TimeSpan.FromDays(30),DownsampleToViewSize=RPConstants._BooleanTrue,TransparencyEnabled=RPConstants._BooleanFalse,Aspect=Aspect.Fill,LoadingPlaceholder="LoaderCard.png",HeightRequest=RPConstants._doubleNinetyFiveDoubleNumber};
						// The source is assigned on the main thread, and any exception from
						// getImages is swallowed so that one bad image does not stop the grid
						// being built.
						Device.BeginInvokeOnMainThread(() => {
							try{
								ImgVideoGallery.Source =  getImages(item.image);
							}
							catch{

							}return;
						});
						ImgVideoGallery.GestureRecognizers.Add(timaDetailTapped);
						grdMaster1.Children.Add (ImgVideoGallery);
					}
					if (item.content_type_id == "43" || item.content_type_id == "42") {
						if (! string.IsNullOrWhiteSpace (item.photo_gallery_count)) {
							grdMaster1.Children.Add (GetPhotoCount (item.photo_gallery_count));
						}
					} 
					// Grid children without a row or column share one cell, and later children
					// draw above earlier ones. Adding the icon and overlay after the image keeps
					// them on top of it.
					grdMaster1.Children.Add (strackGalleryIcon);
					grdMaster1.Children.Add (videoIcon);
					grdMaster1.BindingContext=item;
					var StracColorContainor = new StackLayout {BindingContext=item,BackgroundColor = Color.White,HorizontalOptions=LayoutOptions.FillAndExpand,HeightRequest=RPConstants._doubleFiftyFive,VerticalOptions=LayoutOptions.FillAndExpand,Padding=new Thickness(RPConstants._doubleTen,RPConstants._doubleFive,RPConstants._doubleTen,RPConstants._doubleTen)};
					var nmblRecommended = new ExtendedLabel{BindingContext=item,Text = item.title,Lines=RPConstants._IntThree,BackgroundColor = Color.Transparent,FontAttributes=FontAttributes.None,HorizontalOptions=LayoutOptions.Fill,TextColor=Color.FromHex("000"),FontSize=Device.OnPlatform<int>(14,16,16),FontFamily="k010"};
					nmblRecommended.GestureRecognizers.Add(timaDetailTapped);
					StracColorContainor.Children.Add(nmblRecommended);
					StracColorContainor.GestureRecognizers.Add(timaDetailTapped);
					stackImage.Children.Add(grdMaster1);
					stackImage.Children.Add(StracColorContainor);
					stackImage.BindingContext=item;
					stackImage.GestureRecognizers.Add(timaDetailTapped);
					grdMaster1.GestureRecognizers.Add(timaDetailTapped);
					// Items fill the grid left to right, then top to bottom: the column is count %
					// 2 and the row is count / 2. For example, the fourth item (count 3) lands in
					// column 1, row 1.
					int dumr = count % 2;
					int intNUmberr = count / 2;
					grdMaster.Children.Add(stackImage, dumr, intNUmberr);
					count++;
				}
				// The header is only shown for a non-blank title, and it always sits above the
				// cards.
				if (!string.IsNullOrWhiteSpace (TopicTitle)) {
					grp_News_Grid.Children.Add(strack_News_Headeer);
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

			try {
				var strack_News_Headeer_Image = new StackLayout { HorizontalOptions= LayoutOptions.FillAndExpand,Orientation=StackOrientation.Horizontal,VerticalOptions=LayoutOptions.StartAndExpand};
				var strack_News_Headeer_Left= new StackLayout { HorizontalOptions= LayoutOptions.StartAndExpand,VerticalOptions=LayoutOptions.StartAndExpand,Orientation=StackOrientation.Horizontal};
				ExtendedLabel lblTopicHeaderText = new ExtendedLabel{Text=Cardtitle, BackgroundColor=Color.Transparent,FontAttributes=FontAttributes.Bold,HorizontalOptions=LayoutOptions.Fill,TextColor=Color.FromHex("000"),FontSize=Device.OnPlatform<int>(12,14,14),
				FontFamily="Montserrat-Regular",VerticalOptions=LayoutOptions.End,LetterSpacing=true
				};
				strack_News_Headeer_Left.Children.Add (lblTopicHeaderText);
				var strack_News_Headeer_right= new StackLayout {Padding=new Thickness(0,0,10,0),HorizontalOptions= LayoutOptions.End,VerticalOptions=LayoutOptions.StartAndExpand,Orientation=StackOrientation.Horizontal};
				if (!string.IsNullOrWhiteSpace (Cardtitle)) {
					strack_News_Headeer_Image.Children.Add (strack_News_Headeer_Left);
					strack_News_Headeer_Image.Children.Add (strack_News_Headeer_right);
				}
				var PhotoVideobycatlocHorizontaStack = new StackLayout { HorizontalOptions= LayoutOptions.Fill,VerticalOptions=LayoutOptions.StartAndExpand,Padding=new Thickness(0),Spacing=0,Orientation=StackOrientation.Horizontal};
				int pos = 0;
				Grid grdMaster1 = _grid ();
				var PhotoVideobycatlocVerticlStack = new StackLayout { VerticalOptions= LayoutOptions.Fill,HorizontalOptions=LayoutOptions.FillAndExpand};
				// The header stack is always added, but it only has children when Cardtitle is
				// non-blank, so a blank title leaves an empty row above the cards.
				grp_News_Grid.Children.Add (strack_News_Headeer_Image);
				foreach (NewsDetailsModel item in list) {
					var timaDetailTapped = new TapGestureRecognizer();
					timaDetailTapped.Tapped += PhotoVideobycatlocItem_Click;
					var verticalStack = new StackLayout { BindingContext=item,Padding=new Thickness(0),Spacing=0,HorizontalOptions= LayoutOptions.StartAndExpand,VerticalOptions=LayoutOptions.StartAndExpand,BackgroundColor=Color.White};
					var stackImage=new StackLayout { HorizontalOptions= LayoutOptions.Fill,VerticalOptions=LayoutOptions.StartAndExpand,Padding=new Thickness(0)};
					var griGallery = new Grid {VerticalOptions=LayoutOptions.FillAndExpand,HorizontalOptions=LayoutOptions.FillAndExpand};
					// The image is only added when the item has an image. In the other case, the
					// gallery cell shows only the overlay, icon or count.
					if (!string.IsNullOrWhiteSpace(item.image)) {
						CachedImage.InvalidateCache(item.image, CacheType.All, true);
						var objImage = new CachedImage { 
							HeightRequest=RPConstants._doubleOneFiftyDoubleNumber,
							WidthRequest=RPConstants._doubleOneFiftyDoubleNumber,
							IsOpaque=RPConstants._BooleanTrue,
							CacheDuration=TimeSpan.FromSeconds(0),
							DownsampleToViewSize=RPConstants._BooleanTrue,
							Aspect=Aspect.AspectFill,
						};
						Device.BeginInvokeOnMainThread(() => {
							if(!string.IsNullOrWhiteSpace (item.image)){
								objImage.Source = getImages (item.image);
							}return;	
						});
						griGallery.Children.Add (objImage);
					}
					var StracColorContainorMain = new StackLayout {HorizontalOptions=LayoutOptions.Fill,VerticalOptions=LayoutOptions.Start,Padding=new Thickness(10,5,10,5)};
					// The title is limited to three lines and given a fixed height, so the cards
					// in a row keep an even height.
					var lblsecTopicTitle = new ExtendedLabel{Text = item.title,Lines=3,BackgroundColor = Color.Transparent,FontAttributes=FontAttributes.None,HorizontalOptions=LayoutOptions.Fill,HeightRequest=Device.OnPlatform<int>(55,60,60),TextColor=Color.FromHex("000"),FontSize=Device.OnPlatform<int>(14,16,16),FontFamily="k010"};

					verticalStack.GestureRecognizers.Add(timaDetailTapped);
					var lineSeperator4 = new BoxView () {BackgroundColor=Color.Transparent,HeightRequest=GlobalVariables._doubleTwo,HorizontalOptions=LayoutOptions.FillAndExpand,VerticalOptions=LayoutOptions.FillAndExpand};
					// Videos get the overlay and play icon. Types "43" and "42" get the overlay
					// plus an optional photo count. Every branch adds griGallery to stackImage
					// exactly once, above the title.
					if (item.content_type_id == "44") {
						var ImgVideoGalleryOverlay=new CachedImage { IsOpaque=RPConstants._BooleanTrue,Source="overlay.png",Aspect=Aspect.AspectFill};
						griGallery.Children.Add (ImgVideoGalleryOverlay);
						var strackGalleryIcon=new  FontAwesomeLabel ()
						{
							Text = Controls.Icon.video_player,
							TextColor = Color.White,
							FontSize = RPConstants._doubleTwenty,
							HorizontalOptions=LayoutOptions.Center,
							VerticalOptions=LayoutOptions.Center,
							FontFamily="fontello"
						};
						griGallery.Children.Add (strackGalleryIcon);
						stackImage.Children.Add (griGallery);
					}
					else if (item.content_type_id == "43" || item.content_type_id == "42") {
						var ImgVideoGalleryOverlay=new CachedImage { IsOpaque=RPConstants._BooleanTrue,Source="overlay.png",Aspect=Aspect.AspectFill};
						griGallery.Children.Add (ImgVideoGalleryOverlay);
						if (! string.IsNullOrWhiteSpace (item.photo_gallery_count)) {
							griGallery.Children.Add (GetPhotoCount (item.photo_gallery_count));
						}
						stackImage.Children.Add (griGallery);
					} else {
						stackImage.Children.Add (griGallery);
					}
					StracColorContainorMain.Children.Add(lblsecTopicTitle);
					stackImage.Children.Add(StracColorContainorMain);
					verticalStack.Children.Add(stackImage);
					verticalStack.Children.Add(lineSeperator4);
					int dumr = pos % 2;
					int intNUmber = pos / 2;
					grdMaster1.Children.Add(verticalStack, dumr, intNUmber);
					// cc is the item's zero-based index in the list and ff is its one-based
					// position. An ad follows when ff is exactly 4 or exactly 10, so at most two
					// ads are inserted however long the list is.
					decimal cc = list.IndexOf (item);
					decimal ff = cc + GlobalVariables._decimalOne;
					pos++;
					if ((ff/new decimal(4)==GlobalVariables._decimalOne||ff/new decimal(10)==GlobalVariables._decimalOne) && ff>GlobalVariables._decimalZero) {
						string af = "";
						// Index 3 is the fourth item. The only other value that reaches this
						// branch is index 9, the tenth item.
						if (cc == new decimal (3)) {
							af = "after4articles";

						} else {
							af = "after10articles";
						}
						// The current grid is flushed into the vertical stack together with its
						// ad. A new grid is then started and pos is reset, so the next item begins
						// at column 0, row 0 below the ad.
						PhotoVideobycatlocVerticlStack.Children.Add (grdMaster1);
						PhotoVideobycatlocVerticlStack.Children.Add (CommonFunctions.AdReturn (af));
						if (!grp_News_Grid.Children.Contains (PhotoVideobycatlocVerticlStack))
							grp_News_Grid.Children.Add (PhotoVideobycatlocVerticlStack);
						grdMaster1 = _grid ();
						pos = 0;
					} else if (new decimal (list.Count) == cc + GlobalVariables._decimalOne) {
						PhotoVideobycatlocVerticlStack.Children.Add (grdMaster1);
						if (!grp_News_Grid.Children.Contains (PhotoVideobycatlocVerticlStack))
							grp_News_Grid.Children.Add (PhotoVideobycatlocVerticlStack);
					}
				}
			} catch {

			}
			return grp_News_Grid;
		}
	}
}
