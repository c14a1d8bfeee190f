/*
 * Builds two kinds of card for a page, each a titled header row above a two-column grid with one
 * tile per NewsDetailsModel, where a tile is a 150-high image over a two-line title. ParentingBind
 * makes plain picture tiles, and ParentingBind_Videos layers an overlay image and a centred video
 * icon over each picture. Both wire one caller-supplied handler to the header, only when a link
 * name is given, and one shared handler to every tile, whose tapped view carries its item as
 * BindingContext. Image sources are assigned later on the main thread, and an exception leaves the
 * returned stack without content.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using CalriNor.Model;
using FFImageLoading.Forms;
using CalriNor.Controls;

namespace CalriNor.Common
{
public partial class CardsLibrary:ContentPage
{
    /// <summary>
    /// Returns the card as a vertical StackLayout holding the header row and then the tile grid.
    /// Header_Click may be null, in which case the header gets no tap; ParentingItem_Click is
    /// attached to every tile as given. storyId and _is_visible_on_front only reach the header's
    /// tap handler, as its parameter and as the tapped view's BindingContext.
    /// </summary>
    public StackLayout ParentingBind(string Cardtitle, EventHandler Header_Click, EventHandler ParentingItem_Click, List<NewsDetailsModel> list, string display_name_url,string url_type,string storyId,string _is_visible_on_front)
	{

		// Created before the try so the method returns a stack in every case; its children are
		// added only at the very end, so a failure anywhere leaves it with padding but no content.
		StackLayout mainnews = new StackLayout();
		try
		{
            mainnews.Padding = new Thickness(0, 5, 10, 0);

            StackLayout columnstack = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.StartAndExpand
            };

            // Device.OnPlatform picks the iOS, Android and Windows Phone size in that order, so
            // the header is 12 on iOS and 14 elsewhere.
            ExtendedLabel headertitle = new ExtendedLabel()
            {
                Text = Cardtitle,
                BackgroundColor = Color.Transparent,
                FontAttributes = FontAttributes.Bold,
                LetterSpacing = true,
                HorizontalOptions = LayoutOptions.Fill,
                TextColor = Color.FromHex("000"),
                FontSize = Device.OnPlatform(12, 14, 14),
                FontFamily = "Montserrat-Regular",
                VerticalOptions = LayoutOptions.End,
            };

            // Kept at zero height and invisible so it takes no room; it holds the link name as
            // Text and url_type as ClassId, where anything walking stack2's children can read
            // them.
            ExtendedLabel headerlink = new ExtendedLabel
            {
                Text = display_name_url,
                ClassId=url_type,
                BackgroundColor = Color.Transparent,
                HeightRequest=0,
                IsVisible=false,

            };



            StackLayout stack2 = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Orientation = StackOrientation.Horizontal
            };


            StackLayout headerright = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0, 0, 10, 0)

            };
            stack2.Children.Add(headertitle);
            stack2.Children.Add(headerlink);


			// The header is tappable only when a handler exists and the link name has
			// non-whitespace text; an empty or blank display_name_url leaves a static title.
			if( Header_Click != null && !string.IsNullOrWhiteSpace(display_name_url))
            {
                TapGestureRecognizer _headerop = new TapGestureRecognizer();
                // A TapGestureRecognizer passes its CommandParameter to Tapped handlers as
                // TappedEventArgs.Parameter, so Header_Click receives storyId there.
                _headerop.CommandParameter = storyId;
                _headerop.Tapped += Header_Click;
                stack2.GestureRecognizers.Add(_headerop);

            
                // The flag string rides on the tapped view itself, so the handler can read it
                // through the sender's BindingContext next to storyId in the event args.
                stack2.BindingContext= _is_visible_on_front;

            }

            // headerright is added empty and sits at the row's end with 10 units of right padding.
            columnstack.Children.Add(stack2);
            //left conent


            columnstack.Children.Add(headerright);



            //main outer stack

            StackLayout outerstack = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
            };

            // Two star columns split the width evenly, with 10 units between them.
            Grid gridInstance = new Grid()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ColumnSpacing = 10,
                Padding = new Thickness(0, 5, 0, 0),
            };


            ColumnDefinition col1 = new ColumnDefinition()
            {
                Width = new GridLength(1, GridUnitType.Star)
            };

            ColumnDefinition col2 = new ColumnDefinition()
            {
                Width = new GridLength(1, GridUnitType.Star)
            };

            gridInstance.ColumnDefinitions.Add(col1);
            gridInstance.ColumnDefinitions.Add(col2);

            RowDefinition rowDefinition = new RowDefinition()
            {
                Height = GridLength.Auto
            };

            // Only the first row gets an explicit Auto height; rows after it come into being
            // solely from the row indexes used when tiles are placed.
            gridInstance.RowDefinitions.Add(rowDefinition);






            // Running count of tiles placed, used to compute each tile's column and row.
            int a = 0;
            foreach (NewsDetailsModel item in list)
            {
                // A new recognizer per tile, since each gesture recognizer is added to a single
                // view here; all of them raise the same ParentingItem_Click.
                TapGestureRecognizer ParentingGesture = new TapGestureRecognizer();
                ParentingGesture.Tapped += ParentingItem_Click;
                // The tile's item is its BindingContext, so the shared tap handler can tell tiles
                // apart through the sender.
                StackLayout ParentStack = new StackLayout()
                {
                    BindingContext = item,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Padding = new Thickness(0, 0, 0, 0),
                    Spacing = 0,
                    BackgroundColor = Color.White,
                };

                StackLayout ChildParentStack = new StackLayout()
                {
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Padding = new Thickness(0, 0, 0, 0),
                };



				// The cache entry is invalidated, and the tile image is always added.
				CachedImage.InvalidateCache(item.image, FFImageLoading.Cache.CacheType.All, true);
                {
                    // No retries and a zero cache duration; the image is downsampled to its
                    // 150-high view and cropped to fill it.
                    CachedImage objImage = new CachedImage()
                    {
                        IsOpaque = true,
                        RetryCount = 0,
                        RetryDelay = 250,
                        CacheDuration = TimeSpan.FromSeconds(0),
                        DownsampleToViewSize = true,
                        Aspect = Aspect.AspectFill,
                        HeightRequest = 150,

                    };

					// The source is queued onto the main thread and so may be set after this
					// method has returned. The foreach variable is a fresh variable per iteration
					// in C# 5 and later, so each queued lambda sees its own item.
					Device.BeginInvokeOnMainThread(() =>
					{
						// A null or blank image path leaves the image with no source, but it keeps
						// its place and 150 height in the tile.
						if (!string.IsNullOrWhiteSpace(item.image))
						{
							objImage.Source = getImages(item.image);
						}
					});



					ChildParentStack.Children.Add(objImage);
                };

				// Fixed at 45 high, so the two-line title is clipped to that band whatever its
				// length.
				StackLayout innerChildParent = new StackLayout()
				{   
					HeightRequest=45,
					HorizontalOptions = LayoutOptions.Fill,
                   	VerticalOptions = LayoutOptions.Start,
					Padding = new Thickness(10, 5, 10, 5),
                  
				};

                ExtendedLabel objLabel = new ExtendedLabel()
                {
                    Text = item.title,
                    Lines = 2,
                    BackgroundColor = Color.Transparent,
                    HorizontalOptions = LayoutOptions.Fill,
                    TextColor = Color.FromHex("000"),
                    FontSize = Device.OnPlatform(14, 16, 16),
                    FontAttributes=FontAttributes.None,
                    FontFamily = "k010",
                };


                ParentStack.GestureRecognizers.Add(ParentingGesture);

                // A transparent two-unit strip under each tile acts only as spacing.
                BoxView boxview = new BoxView()
                {
					BackgroundColor = Color.Transparent,
					HeightRequest = 2,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                };

					innerChildParent.Children.Add(objLabel);
                  

                  
               
                ChildParentStack.Children.Add(innerChildParent);

                ParentStack.Children.Add(ChildParentStack);
                ParentStack.Children.Add(boxview);


                // Tiles fill left to right, then down: with five items, indexes 0 to 4 go to
                // (column, row) (0,0), (1,0), (0,1), (1,1), (0,2), leaving the last row half
                // filled. An empty list produces a grid with no tiles.
                int childIndex = a % 2;
                int childRIndex = a / 2;


                gridInstance.Children.Add(ParentStack, childIndex, childRIndex);
                a++;
            };


            outerstack.Children.Add(gridInstance);

      
            // The header row goes first, so it sits above the grid in the vertical stack.
            mainnews.Children.Add(columnstack);
             mainnews.Children.Add(outerstack);


		}
		catch (Exception e)
		{
		}
		return mainnews;

	}


    /// <summary>
    /// Builds the same card as ParentingBind, but each tile's picture is covered by an overlay
    /// image and a video icon. It takes no visibility flag, and the header gets no BindingContext.
    /// </summary>
    public StackLayout ParentingBind_Videos(string Cardtitle, EventHandler Header_Click, EventHandler ParentingItem_Click, List<NewsDetailsModel> list, string display_name_url, string url_type, string storyId)
    {

        StackLayout mainnews = new StackLayout();
        try
        {
      

            // Set inside the try, so if anything fails the returned stack is an empty one with
            // this padding already set.
            mainnews.Padding = new Thickness(0, 5, 10, 0);

            StackLayout columnstack = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.StartAndExpand
            };

            ExtendedLabel headertitle = new ExtendedLabel()
            {
                Text = Cardtitle,
                BackgroundColor = Color.Transparent,
                FontAttributes = FontAttributes.Bold,
                LetterSpacing = true,
                HorizontalOptions = LayoutOptions.Fill,
                TextColor = Color.FromHex("000"),
                FontSize = Device.OnPlatform(12, 14, 14),
                FontFamily = "Montserrat-Regular",
                VerticalOptions = LayoutOptions.End,
            };

            ExtendedLabel headerlink = new ExtendedLabel
            {
                Text = display_name_url,
                ClassId = url_type,
                BackgroundColor = Color.Transparent,
                HeightRequest = 0,
                IsVisible = false,

            };



            StackLayout stack2 = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Orientation = StackOrientation.Horizontal
            };


            StackLayout headerright = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0, 0, 10, 0)

            };
            stack2.Children.Add(headertitle);
            stack2.Children.Add(headerlink);


            // The header tap is set up exactly as in ParentingBind, without assigning a
            // BindingContext to stack2.
            if (Header_Click != null && !string.IsNullOrWhiteSpace(display_name_url))
            {
                TapGestureRecognizer _headerop = new TapGestureRecognizer();
                _headerop.CommandParameter = storyId;
                _headerop.Tapped += Header_Click;
                stack2.GestureRecognizers.Add(_headerop);
            }

            columnstack.Children.Add(stack2);
            //left conent


            columnstack.Children.Add(headerright);




            //main outer stack

            StackLayout outerstack = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
            };

            Grid gridInstance = new Grid()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ColumnSpacing = 10,
                Padding = new Thickness(0, 5, 0, 0),
            };


            ColumnDefinition col1 = new ColumnDefinition()
            {
                Width = new GridLength(1, GridUnitType.Star)
            };

            ColumnDefinition col2 = new ColumnDefinition()
            {
                Width = new GridLength(1, GridUnitType.Star)
            };

            gridInstance.ColumnDefinitions.Add(col1);
            gridInstance.ColumnDefinitions.Add(col2);

            RowDefinition rowDefinition = new RowDefinition()
            {
                Height = GridLength.Auto
            };

            gridInstance.RowDefinitions.Add(rowDefinition);






            int a = 0;
            foreach (NewsDetailsModel item in list)
            {
                TapGestureRecognizer ParentingGesture = new TapGestureRecognizer();
                ParentingGesture.Tapped += ParentingItem_Click;
                StackLayout ParentStack = new StackLayout()
                {
                    BindingContext = item,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Padding = new Thickness(0, 0, 0, 0),
                    Spacing = 0,
                    BackgroundColor = Color.White
                };

                StackLayout ChildParentStack = new StackLayout()
                {
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Padding = new Thickness(0, 0, 0, 0)
                };

				// A grid with no row or column definitions, so every child lands in the same cell
				// and each later child draws over the earlier ones.
				Grid gridpe = new Grid()
				{
					VerticalOptions = LayoutOptions.FillAndExpand,
					HorizontalOptions = LayoutOptions.FillAndExpand,
				};

                // The cache entry is invalidated, and the picture is always added under the
                // overlay and the icon.
                CachedImage.InvalidateCache(item.image, FFImageLoading.Cache.CacheType.All, true);
                {
                    CachedImage objImage = new CachedImage()
                    {
                        IsOpaque = true,
                        RetryCount = 0,
                        RetryDelay = 250,
                        CacheDuration = TimeSpan.FromSeconds(0),
                        DownsampleToViewSize = true,
                        Aspect = Aspect.AspectFill,
                        HeightRequest = 150,

                    };

					Device.BeginInvokeOnMainThread(() =>
					{
						if (!string.IsNullOrWhiteSpace(item.image))
						{
							objImage.Source = getImages(item.image);

						}
					});



					gridpe.Children.Add(objImage);
                };

				// Added after the picture so it lies on top of it; it is given no height of its
				// own.
				CachedImage overlay = new CachedImage()
				{
					IsOpaque = true,
					Source = "overlay.png",
					Aspect = Aspect.AspectFill,

				};

				gridpe.Children.Add(overlay);


				// Added last so the icon sits above both the picture and the overlay, centred in
				// the cell.
				FontAwesomeLabel video_icon = new FontAwesomeLabel()
				{
					Text = CalriNor.Controls.Icon.video_player,
					TextColor = Color.White,
					FontSize = 20,
					HorizontalOptions = LayoutOptions.Center,
					VerticalOptions = LayoutOptions.Center,
					FontFamily = "fontello",
				};

				gridpe.Children.Add(video_icon);

				// The layered picture replaces the single image that ParentingBind places directly
				// in ChildParentStack.
				ChildParentStack.Children.Add(gridpe);

                StackLayout innerChildParent = new StackLayout()
                {
                    HeightRequest = 45,
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.Start,
                    Padding = new Thickness(10, 5, 10, 5),
           
                };

                ExtendedLabel objLabel = new ExtendedLabel()
                {
                    Text = item.title,
                    Lines = 2,
                    BackgroundColor = Color.Transparent,
                    HorizontalOptions = LayoutOptions.Fill,
                    TextColor = Color.FromHex("000"),
                    FontSize = Device.OnPlatform(14, 16, 16),
                    FontAttributes =  FontAttributes.None,
                    FontFamily = "k010",
                };


                ParentStack.GestureRecognizers.Add(ParentingGesture);

                BoxView boxview = new BoxView()
                {
                    BackgroundColor= Color.Transparent,
					HeightRequest = 2,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                };

                innerChildParent.Children.Add(objLabel);



                ChildParentStack.Children.Add(innerChildParent);

                ParentStack.Children.Add(ChildParentStack);
                ParentStack.Children.Add(boxview);


                // Same placement as ParentingBind: even indexes go to the left column, odd ones to
                // the right, and every pair of tiles starts a new row.
                int childIndex = a % 2;
                int childRIndex = a / 2;


                gridInstance.Children.Add(ParentStack, childIndex, childRIndex);
                a++;
            };


            outerstack.Children.Add(gridInstance);


            mainnews.Children.Add(columnstack);
            mainnews.Children.Add(outerstack);


        }
        catch (Exception e)
        {
        }
        // Any exception is caught and dropped without logging, so callers get the bare stack and
        // no sign that anything went wrong.
        return mainnews;

    }
	
}



}
