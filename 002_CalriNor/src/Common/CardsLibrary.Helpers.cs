using System;
using Xamarin.Forms;
using CalriNor.Controls;

namespace CalriNor.Common
{
	public partial class CardsLibrary : ContentPage
	{
		/// <summary>
		/// The image at imgUrl, loaded without URI caching (the cards cache through CachedImage).
		/// </summary>
		public ImageSource getImages(string imgUrl)
		{
			return new UriImageSource
			{
				CachingEnabled = false,
				Uri = new Uri(imgUrl),
			};
		}

		/// <summary>
		/// The gallery badge laid over a 42/43 card's image: a photo icon and the number of photos.
		/// </summary>
		public View GetPhotoCount(string photo_gallery_count)
		{
			var stkCount = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.End,
				BackgroundColor = Color.FromRgba(0, 0, 0, 0.6),
				Padding = new Thickness(5, 2, 5, 2),
				Spacing = 3
			};
			stkCount.Children.Add(new FontAwesomeLabel { Text = Controls.Icon.photo_add, FontFamily = "fontello", FontSize = 12, TextColor = Color.White, VerticalOptions = LayoutOptions.Center });
			stkCount.Children.Add(new ExtendedLabel { Text = photo_gallery_count, FontFamily = "Montserrat-Regular", FontSize = 12, TextColor = Color.White, VerticalOptions = LayoutOptions.Center });
			return stkCount;
		}

		/// <summary>
		/// The "MORE" link under a section. Its grid carries what More_Click reads: child 1 the
		/// section title, child 2 the section's url (Text) and url type (ClassId); the tap
		/// parameter is the section id.
		/// </summary>
		View GetStkMore(EventHandler More_Click, string CardTitle, string display_name_url, string url_type, string storyId)
		{
			var grid = new Grid { HorizontalOptions = LayoutOptions.FillAndExpand, Padding = new Thickness(10, 5, 10, 10) };
			grid.Children.Add(new ExtendedLabel { Text = "MORE", FontFamily = "Montserrat-Bold", FontSize = 12, TextColor = Color.FromHex("b71709"), HorizontalOptions = LayoutOptions.End });
			grid.Children.Add(new Label { Text = CardTitle, IsVisible = false });
			grid.Children.Add(new Label { Text = display_name_url, ClassId = url_type, IsVisible = false });
			var stkMore = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand };
			stkMore.Children.Add(grid);
			var tapMore = new TapGestureRecognizer { CommandParameter = storyId };
			if (More_Click != null)
			{
				tapMore.Tapped += More_Click;
			}
			stkMore.GestureRecognizers.Add(tapMore);
			return stkMore;
		}

		/// <summary>
		/// The thin grey divider under a story or an ad row, inside the given padding. Each row gets
		/// its own, because a view can have only one parent in Xamarin.Forms.
		/// </summary>
		StackLayout Divider(Thickness padding)
		{
			return new StackLayout
			{
				Padding = padding,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Children = { new BoxView { BackgroundColor = Color.FromHex("#ebebeb"), HeightRequest = 0.5, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand } }
			};
		}

		/// <summary>
		/// A two-column grid; cards go in column pos % 2, row pos / 2.
		/// </summary>
		Grid _grid()
		{
			return new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				ColumnSpacing = 5,
				RowSpacing = 5,
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
					new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
				}
			};
		}
	}
}
