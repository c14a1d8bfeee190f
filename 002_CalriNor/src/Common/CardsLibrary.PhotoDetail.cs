/*
 * Builds Xamarin.Forms view trees for photo content on the CardsLibrary page. PhotoDetail_Multiple
 * lays out one photo as an optional title, a tappable image, an optional description and a
 * previous/next bar with a position counter. Its three click handlers come from the caller, so
 * which photo is current is tracked outside this code. PhotoSlider_Multiple turns a list of photos
 * into HomeModel pages on a SwitcherPageViewModel, binds that model to the outer layout and lays
 * wrap-around arrow buttons over a carousel from CarouselMethod. Both methods swallow any
 * exception and return whatever layout had been built by then, which may be empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CalriNor.Model;
using FFImageLoading.Forms;
using CalriNor.Common;
using CalriNor.ViewModel;
using CalriNor.Controls;

namespace CalriNor.Common
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CardsLibrary : ContentPage
	{
		/// <summary>
		/// Each section is added only when its model field is non-null and not blank after Trim.
		/// The title block is gated on altText, but the text it shows is title. A null photoDetail
		/// gives a wrapper holding one empty white stack. current is zero-based and is shown plus
		/// one.
		/// </summary>
		public StackLayout PhotoDetail_Multiple(PhotoDetailsModel photoDetail, int current, EventHandler PhotoDetailItem_Click, EventHandler PrevItemClick, EventHandler NextItemClick)
		{
			// This outer wrapper is returned in every case; if an exception is thrown before the
			// inner stack is attached, it comes back with no children.
			StackLayout stackLayouts = new StackLayout();
			try
			{
				#region main
				StackLayout stackLayout = new StackLayout
				{
					BackgroundColor = Color.White,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.StartAndExpand,
					Spacing = 0,
					Padding = new Thickness(0, 0, 0, 10) 
				};
				
				if (photoDetail != null && photoDetail.altText != null && photoDetail.altText.Trim() != ""){
				StackLayout _grdIndexName = new StackLayout
				{
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.StartAndExpand,
					BackgroundColor = Color.Transparent,
					Padding = new Thickness(5, 5, 5, 5)
				};

				StackLayout _stkIndexName = new StackLayout
				{
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.CenterAndExpand
				};

				ExtendedLabel lblindexname = new ExtendedLabel
				{
					Text = photoDetail.title,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					BackgroundColor = Color.Transparent,

				};
				lblindexname.HorizontalOptions = LayoutOptions.FillAndExpand;
				lblindexname.TextColor = Color.FromHex("000");
				// OnPlatform takes the iOS, Android and WinPhone values in that order, so the size
				// is 12 on iOS and 14 elsewhere.
				lblindexname.FontSize = (Device.OnPlatform<int>(12, 14, 14));
				lblindexname.FontFamily = "Lohit-Devanagari";
				lblindexname.VerticalOptions = LayoutOptions.CenterAndExpand;

				_stkIndexName.Children.Add(lblindexname);
				_grdIndexName.Children.Add(_stkIndexName);
				stackLayout.Children.Add(_grdIndexName);
				 }
					// The recognizer is created every time but attached only when there is a
					// source. Its sender is the image grid, whose BindingContext is set to
					// photoDetail below, so the handler can reach the model through the sender.
					var IndexTap = new TapGestureRecognizer();
					IndexTap.Tapped += PhotoDetailItem_Click;
					if (photoDetail != null && photoDetail.source != null && photoDetail.source.Trim() != "")
					{
						Grid _grdIndex = new Grid
						{
							HeightRequest = 200,
							HorizontalOptions = LayoutOptions.FillAndExpand,
							VerticalOptions = LayoutOptions.Start,
							Padding = new Thickness(0, 10, 0, 0)
						};
						// The cache entry for this source is invalidated, then the image is
						// always added to the 200-high grid.
						CachedImage.InvalidateCache(photoDetail.source, FFImageLoading.Cache.CacheType.All, true);
						{

							// With RetryCount 0 a failed load is not retried, so RetryDelay does
							// not come into play. Aspect.Fill stretches the picture to the grid's
							// full width and 200 height without keeping its ratio.
							var ImagePhoto = new CachedImage
							{
								IsOpaque = true,
								RetryCount = 0,
								RetryDelay = 250,
								CacheDuration = TimeSpan.FromSeconds(0),
								DownsampleToViewSize = true,
								HorizontalOptions = LayoutOptions.FillAndExpand,
								VerticalOptions = LayoutOptions.Start,
								Aspect = Aspect.Fill
							};
							// Setting the source is queued to the UI thread, so the image is in
							// the grid before it has a source. The whitespace check runs again
							// when the queued action executes.
							Device.BeginInvokeOnMainThread(() =>
							   {
								   if (!string.IsNullOrWhiteSpace(photoDetail.source))
								   {
									   ImagePhoto.Source = getImages(photoDetail.source);

								   }
							   });

							_grdIndex.Children.Add(ImagePhoto);
						}
						_grdIndex.BindingContext = photoDetail;
						_grdIndex.GestureRecognizers.Add(IndexTap);
						stackLayout.Children.Add(_grdIndex);
					}
					 
					if (photoDetail != null && photoDetail.description != null && photoDetail.description.Trim() != "")
					{
						StackLayout _grdIndexDesc = new StackLayout
						{
							HorizontalOptions = LayoutOptions.FillAndExpand,
							VerticalOptions = LayoutOptions.StartAndExpand,
							Padding = new Thickness(0, 5, 0, 0)
						};

	 
						ExtendedLabel lblindexdesc = new ExtendedLabel
						{
							Text = photoDetail.description,
							HorizontalOptions = LayoutOptions.FillAndExpand,
							VerticalOptions = LayoutOptions.CenterAndExpand,
							BackgroundColor = Color.Transparent,

						};
						// These assignments replace the layout options set in the initializer:
						// Fill without expansion here, and End for the vertical option.
						lblindexdesc.HorizontalOptions = LayoutOptions.Fill;
						lblindexdesc.TextColor = Color.FromHex("000");

						lblindexdesc.FontSize = (Device.OnPlatform<int>(12, 14, 14));
						lblindexdesc.FontFamily = "Lohit-Devanagari";
						lblindexdesc.VerticalOptions = LayoutOptions.End;
						 
						_grdIndexDesc.Children.Add(lblindexdesc);

						stackLayout.Children.Add(_grdIndexDesc);
					}
					// The navigation bar uses the same source test as the image, so it never
					// appears without a picture. Its children go in the order left arrow, counter,
					// right arrow.
					if (photoDetail != null && photoDetail.source != null && photoDetail.source.Trim() != "")
					{

						var stackPhotoHeader = new StackLayout() { Spacing = 30, Orientation = StackOrientation.Horizontal,
						 HorizontalOptions = LayoutOptions.CenterAndExpand,
						 VerticalOptions = LayoutOptions.StartAndExpand,
						 Padding = new Thickness(0, 10, 0, 0) };

						var leftLabel = new FontAwesomeLabel
						{
							Text = Controls.Icon.left_arrow,
							HorizontalOptions = LayoutOptions.FillAndExpand,
							VerticalOptions = LayoutOptions.CenterAndExpand,
							TextColor = Color.Black,
							FontSize = 20,
							WidthRequest = 50,
							FontFamily = "fontello"
						};

						var leftTap = new TapGestureRecognizer();
						// PrevItemClick receives the left arrow label as sender. No bounds check
						// is made here, so any clamping or wrapping of current is left to the
						// handler.
						leftTap.Tapped += PrevItemClick;


						leftLabel.GestureRecognizers.Add(leftTap);

						var rightLabel = new FontAwesomeLabel
						{
							Text = Controls.Icon.right_arrow,
							HorizontalOptions = LayoutOptions.FillAndExpand,
							VerticalOptions = LayoutOptions.CenterAndExpand,
							TextColor = Color.Black,
							FontSize = 20,
							WidthRequest = 50,
							FontFamily = "fontello" 
		
						};
						  
						var rightTap = new TapGestureRecognizer();
						rightTap.Tapped += NextItemClick;

						rightLabel.GestureRecognizers.Add(rightTap);

						stackPhotoHeader.Children.Add(leftLabel);
		
						var lblText = new ExtendedLabel
						{
							Text = (current + 1) + " of  " + photoDetail.TotalCount,
							HorizontalOptions = LayoutOptions.FillAndExpand,
							VerticalOptions = LayoutOptions.Start,
							BackgroundColor = Color.Transparent
							 
						};
						lblText.HorizontalOptions = LayoutOptions.Start;
						lblText.FontAttributes = FontAttributes.Bold;
						lblText.TextColor = Color.FromHex("000");

						lblText.FontSize = (Device.OnPlatform<int>(12, 14, 14));
						lblText.FontFamily = "Montserrat-Light";

						stackPhotoHeader.Children.Add(lblText);
						stackPhotoHeader.Children.Add(rightLabel);


						stackLayout.Children.Add(stackPhotoHeader);

					}

				#endregion main


				stackLayouts.Children.Add(stackLayout);

			}
			catch
			{
			 
			}
			return stackLayouts;
		}
		/// <summary>
		/// A null or empty list still returns the dark outer stack and its carousel, bound to a
		/// view model with no pages.
		/// </summary>
		public StackLayout PhotoSlider_Multiple(List<PhotoDetailsModel> objList)
		{
			var viewModel = new SwitcherPageViewModel();
			viewModel.Pages = new List<HomeModel>();

			if (objList !=null && objList.Count > 0)
			{
				foreach (var item in objList)
				{
					// Each item yields one image page. isDateTime is the string "True" or "False",
					// and the counter text is the list position plus one over the item's own
					// TotalCount, so the third item with TotalCount 10 gets "3/10". IndexOf
					// returns the first equal entry, so a duplicated item gets the first position.
					viewModel.Pages.Add(new HomeModel { sTitle = item.title, sDateTime = item.published_date != null ? item.published_date : "", isDateTime = item.published_date != null && item.published_date.Trim() != "" ? "True" : "False", sImageSource = item.source, current = item.current, description = item.description, TotalCount = (objList.IndexOf(item) + 1) + "/" + item.TotalCount, isImageShow = "True", isBannerShow = "False" });
					// A banner copy of the item follows every item at index 3, 6, 9 and so on;
					// index 0 is excluded. Seven items therefore give nine pages: 0, 1, 2, 3,
					// banner 3, 4, 5, 6, banner 6.
					if (objList.IndexOf(item) > 0 && objList.IndexOf(item) % 3 == 0)
					{
						viewModel.Pages.Add(new HomeModel { sTitle = item.title, sDateTime = item.published_date != null ? item.published_date : "", isDateTime = item.published_date != null && item.published_date.Trim() != "" ? "True" : "False", sImageSource = item.source, current = item.current, description = item.description, TotalCount = (objList.IndexOf(item) + 1) + "/" + item.TotalCount, isImageShow = "False", isBannerShow = "True" });

					}
				}
				// CurrentPage is set only when the list had items.
				viewModel.CurrentPage = viewModel.Pages[0];
			}
			
			var stackLayout = new StackLayout()
			{
				Spacing = 0,
				BackgroundColor = Color.FromHex("#172e45"),
				Padding = new Thickness(0, 0, 0, 0),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.StartAndExpand
			};
			var layoutHeader = new Grid
			{
				Padding = new Thickness(10, 10, 10, 0),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.StartAndExpand

			};
			try
			{
				// The carousel is added below this stack, so it inherits this binding context.
				stackLayout.BindingContext = viewModel;
				CarouselMethod carouselBuilder = new CarouselMethod();
				var pagesCarousel = carouselBuilder.CreatePagesCarouselPhotoSlider();
				// The grid has no row or column definitions, so the carousel and both arrow boxes
				// share one cell. The boxes are 30 by 30, half transparent and 80 down, so they
				// float over the carousel.
				var leftView = new StackLayout
				{
					HorizontalOptions = LayoutOptions.StartAndExpand,
					VerticalOptions = LayoutOptions.StartAndExpand,
					BackgroundColor = Color.FromHex("#000"),
					WidthRequest = 30,
					HeightRequest = 30,
					Opacity = 0.5,
					Margin = new Thickness(0, 80, 0, 0)
				};

				var rightView = new StackLayout()
				{
					HorizontalOptions = LayoutOptions.End,
					VerticalOptions = LayoutOptions.StartAndExpand,
					BackgroundColor = Color.FromHex("#000"),
					WidthRequest = 30,
					HeightRequest = 30,
					Opacity = 0.5,
					Margin = new Thickness(0, 80, 0, 0)
				};


				var Leftimage = new FontAwesomeLabel
				{
					Text = Controls.Icon.left_arrow,
					HorizontalOptions = LayoutOptions.Center,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					TextColor = Color.White,
					FontSize = 20,
					Opacity = 1,
					FontFamily = "fontello"
				};

				var Rightimage = new FontAwesomeLabel
				{
					Text = Controls.Icon.right_arrow,
					HorizontalOptions = LayoutOptions.Center,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					TextColor = Color.White,
					FontSize = 20,
					Opacity = 1,
					FontFamily = "fontello"
				};

				leftView.Children.Add(Leftimage);
				rightView.Children.Add(Rightimage);

				var leftTap = new TapGestureRecognizer();
				leftTap.Tapped += (o2, e2) =>
				{
					// Going back from index 0, or from -1, wraps to the last page. Pages.Count
					// includes banner pages, so with nine pages this selects index 8. With no
					// pages it sets -1.
					if (pagesCarousel.SelectedIndex <= 0)
					{
						pagesCarousel.SelectedIndex = viewModel.Pages.Count - 1;
					}
					else
					{
						pagesCarousel.SelectedIndex = pagesCarousel.SelectedIndex - 1;
					}
				};

				leftView.GestureRecognizers.Add(leftTap);

				var rightTap = new TapGestureRecognizer();
				rightTap.Tapped += (o2, e2) =>
				{
					// Going forward from the last page wraps to 0. With no pages, Count - 1 is -1,
					// so any index passes this test and 0 is set.
					if (pagesCarousel.SelectedIndex >= viewModel.Pages.Count - 1)
					{
						pagesCarousel.SelectedIndex = 0;
					}
					else
					{
						pagesCarousel.SelectedIndex = pagesCarousel.SelectedIndex + 1;
					}
				};

				rightView.GestureRecognizers.Add(rightTap);

				// The carousel is added first so that the arrow boxes added after it are drawn on
				// top.
				layoutHeader.Children.Add(pagesCarousel);
				layoutHeader.Children.Add(leftView);
				layoutHeader.Children.Add(rightView);


				 



				stackLayout.Children.Add(layoutHeader);

			}
			catch
			{
			 
			}
			return stackLayout;
		}

	}
}
