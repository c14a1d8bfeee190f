/*
 * Builds Xamarin.Forms card views in code for three sections: a tappable grid of horoscope icons,
 * a banner holding an author's photo and name, and a paged list of that author's items. Each
 * builder creates its views in memory and returns the outer StackLayout for the caller to place on
 * the page. Remote images are loaded through CachedImage after their disk cache entry is
 * invalidated, and each Source is set on the main thread. Tap handlers come from the caller and
 * are attached unchanged; the model item for a tapped view sits in that view's BindingContext. Any
 * exception while building is swallowed, and the layout built up to that point is returned.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Forms;
using CalriNor.Model;
using CalriNor.Controls;

namespace CalriNor.Common
{
    public partial class CardsLibrary : ContentPage
    {
        /// <summary>
        /// Returns a titled card whose body is a four-column grid with one tappable cell per
        /// horoscope. A null dataList gives an empty, unpadded StackLayout; an empty list gives the
        /// title bar over an empty grid.
        /// </summary>
        public StackLayout HoroscopeBind(string CardTitle, EventHandler HoroscopeItem_Click, List<HoroscopeModel> dataList)
        {
            // The outer container exists before the null check, so callers always get a non-null
            // view back.
            var Carditem = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };
            if (dataList != null)
            {
                try
                {
                    // Right padding is applied only when there is data to show.
                    Carditem.Padding = new Thickness(0, 0, 10, 0);

                    var main_stack = new StackLayout
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Orientation = StackOrientation.Vertical,
                        VerticalOptions = LayoutOptions.StartAndExpand,
                    };

                    var text_bar = new StackLayout
                    {
                        HorizontalOptions = LayoutOptions.StartAndExpand,
                        VerticalOptions = LayoutOptions.StartAndExpand,
                        Orientation = StackOrientation.Vertical,
                        Children =
                                {
                                    new ExtendedLabel
                                    {
                                        // A null CardTitle makes ToUpper throw, and the catch then
                                        // returns Carditem with its padding set but no children.
                                        Text = CardTitle.ToUpper(),
                                        BackgroundColor = Color.Transparent,
                                        FontAttributes = FontAttributes.Bold,
                                        HorizontalOptions = LayoutOptions.FillAndExpand,
                                        TextColor = Color.FromHex("000"),
                                        FontSize =Device.OnPlatform<int>(12,14,14),
                                     FontFamily="Montserrat-Regular",
                                        VerticalOptions = LayoutOptions.End,
                            
                                    },
                                },
                    };

                    main_stack.Children.Add(text_bar);

                    var Horoscopeloop = new StackLayout
                    {
                        Orientation = StackOrientation.Vertical,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.StartAndExpand,
                        Padding = new Thickness(0, 0, 0, 0),
                        BackgroundColor = Color.White,
                        Spacing = 10,
                    };

                    // Column spacing is tighter on iOS (6 against 10), which leaves room for the
                    // four equal star-width columns.
                    Grid grid = new Grid
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        RowSpacing = 10,
                        ColumnSpacing = Device.OnPlatform<int>(6,10,10),
                        Padding = new Thickness(9, 9, 9, 9),
                    };
                    // column
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                    // row
                    grid.RowDefinitions.Add(new RowDefinition { Height = 95 });
                    // Three fixed 95-unit rows are defined, which covers the first twelve items at
                    // four per row.
                    grid.RowDefinitions.Add(new RowDefinition { Height = 95 });
                    grid.RowDefinitions.Add(new RowDefinition { Height = 95 });

                    // Running index of the item, used below to work out its grid cell.
                    var id = 0;
                    foreach (var item in dataList)
                    {
                        var Tap = new TapGestureRecognizer();
                        // Every cell shares the caller's handler; the handler can tell the cells
                        // apart through the BindingContext of the tapped view.
                        Tap.Tapped+= HoroscopeItem_Click;

                        // The item is set as BindingContext so that the tap handler can reach the
                        // horoscope model from the sender.
                        var imgStack = new StackLayout
                        {
                            BindingContext = item,
                            HorizontalOptions = LayoutOptions.Center,
                            VerticalOptions = LayoutOptions.Start,
                        };

                        // The icon view is always created. Its source is set once the
                        // invalidation task has completed.
                        var iconInvalidation = CachedImage.InvalidateCache(item.horoscope_icon, FFImageLoading.Cache.CacheType.Disk, true);
                        {
                            // With CacheDuration zero and RetryCount zero, the icon is kept for no
                            // time in the cache and a failed download is not tried again.
                            var CircleImg = new CachedImage()
                            {
                                IsOpaque = true,
                                RetryCount = 0,
                                RetryDelay = 250,
                                CacheDuration = TimeSpan.FromSeconds(0.0),
                                DownsampleToViewSize = true,
                                Aspect = Aspect.AspectFit,
                            };

                            // iOS icons are 70 square, other platforms 76, which matches the
                            // smaller iOS column spacing.
                            CircleImg.HeightRequest = Device.OnPlatform<int>(70, 76, 76);
                            CircleImg.WidthRequest = Device.OnPlatform<int>(70, 76, 76);

                            // The continuation runs when the invalidation task ends, whatever its
                            // outcome, and possibly on a pool thread, so Source is assigned
                            // through BeginInvokeOnMainThread. The image view is already in the
                            // tree, so the icon appears when this runs.
                            iconInvalidation.ContinueWith(_ => Device.BeginInvokeOnMainThread( () =>{
                                // A blank or null icon path leaves the image view empty rather
                                // than calling getImages.
                                if (!string.IsNullOrWhiteSpace(item.horoscope_icon))
                                {
                                    CircleImg.Source =  getImages(item.horoscope_icon);
                                }
                            }));
                            imgStack.Children.Add(CircleImg);
                        }

                        var textstack = new StackLayout
                        {
                            HorizontalOptions = LayoutOptions.Center,
                            VerticalOptions = LayoutOptions.Start,

                        };

                        // A null item.title throws here, which ends the loop; the catch then
                        // returns Carditem without the grid or the title bar.
                        var textGrid = new ExtendedLabel()
                        {
                            HorizontalOptions = LayoutOptions.Center,
                            VerticalOptions = LayoutOptions.Start,
                            Text = item.title.ToUpper(),
                            HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center,
                            BackgroundColor = Color.Transparent,
                        };

                        textGrid.HorizontalOptions = LayoutOptions.Fill;
                        textGrid.TextColor = Color.FromHex("000");
                        // label
                        textGrid.FontSize = Device.OnPlatform(10,11,9);
                        textGrid.FontFamily = "Montserrat-Light";
                        textGrid.VerticalOptions = LayoutOptions.End;
                        imgStack.BindingContext = item;
                        textstack.Children.Add(textGrid);

                        imgStack.Children.Add(textstack);
                        imgStack.GestureRecognizers.Add(Tap);

                        // Items fill the grid row by row, four to a row: index 5 gives column 5 %
                        // 4 = 1 and row 5 / 4 = 1, which is the second cell of the second row.
                        var x = id % 4;
                        var y = id / 4;

                        grid.Children.Add(imgStack, x, y);

                        id++;
                    }
                    // The grid and the title stack are attached only after the loop ends, so an
                    // exception inside the loop leaves both off the card.
                    Horoscopeloop.Children.Add(grid);
                    Carditem.Children.Add(main_stack);
                    Carditem.Children.Add(Horoscopeloop);
                }
                catch
                {

                }
            }
            return Carditem;
        }

        /// <summary>
        /// Builds the author banner, a wide photo above the author's name, from
        /// objAutherDetailsModel.info. When info is null, only the empty white horizontal
        /// MainLayout is added.
        /// </summary>
        public StackLayout Author_Vertical(EventHandler AuthorListItem_Click, AutherDetailsModel objAutherDetailsModel)
        {
         
            // Created before the try so that a non-null view is returned even if the first
            // statement inside it throws.
            var AutherItem = new StackLayout();
            try
            {
                AutherItem = new StackLayout
                {
                    Padding = new Thickness(0, 5, 0, 0),
                };
                var MainLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    BackgroundColor = Color.White,
                    Spacing = 10,
                };
                if (objAutherDetailsModel.info != null)
                {
                    var authorImage = new Grid
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.Start
                    };
                    // image content
                    CachedImage.InvalidateCache(objAutherDetailsModel.info.photo, FFImageLoading.Cache.CacheType.Disk, true);
                    {
                        var ImagePhoto = new CachedImage
                        {
                            HeightRequest = App.ScreenWidth / 16 * 9,
                            WidthRequest = App.ScreenWidth,
                            IsOpaque = true,
                            RetryCount = 0,
                            RetryDelay = 250,
                            TransparencyEnabled = false,
                            CacheDuration = TimeSpan.FromSeconds(0.0),
                            DownsampleToViewSize = true,
                            Aspect = Aspect.AspectFill,
                            HorizontalOptions = LayoutOptions.StartAndExpand,
                            VerticalOptions = LayoutOptions.Start,
                        };
                        // The Source assignment is queued on the main thread rather than made
                        // inline, so the photo is set after this method has returned.
                        Device.BeginInvokeOnMainThread(() =>{
                            if (!string.IsNullOrWhiteSpace(objAutherDetailsModel.info.photo))
                            {
                                ImagePhoto.Source = getImages(objAutherDetailsModel.info.photo);
                            }
                        });
                        authorImage.Children.Add(ImagePhoto);
                    }
                    //text panel
                    var txtPanel = new StackLayout
                    {
                        HorizontalOptions = LayoutOptions.StartAndExpand,
                        VerticalOptions = LayoutOptions.Start,
                        Padding = new Thickness(0, 0, 10, 20)
                    };
                    //Title
                    var ItemTitle = new ExtendedLabel
                    {

                        Text = objAutherDetailsModel.info.name,
                        HorizontalOptions = LayoutOptions.Start,
                        TextColor = Color.FromHex("000"),
                        FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(ExtendedLabel)),
                        FontAttributes = FontAttributes.Bold,
                     FontFamily="Montserrat-Regular",
                    };

                    txtPanel.Children.Add(ItemTitle);
                    // The photo grid comes before the name panel, so the image sits above the
                    // name.
                    AutherItem.Children.Add(authorImage);
                    AutherItem.Children.Add(txtPanel);
                }
                // MainLayout is added last and is empty, so it only adds white space below the
                // banner.
                AutherItem.Children.Add(MainLayout);
            }
            catch
            {
            }
            return AutherItem;
        }
        /// <summary>
        /// Builds a vertical list with one tappable row for each entry in
        /// objAutherDetailsModel.data: the title on the left and an 80-unit thumbnail on the right,
        /// with thin separator lines between rows. A null data list throws in the foreach, and the
        /// catch then returns the outer stack with nothing in it.
        /// </summary>
        public StackLayout Author_VerticalPaging(EventHandler AuthorListItem_Click, AutherDetailsModel objAutherDetailsModel,int pageNo)
        {
            var MainLayoutStack = new StackLayout
            {
                Padding = new Thickness(0),
            };
            try
            {
                var MainLayout = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Spacing = 10,                    
                };
                foreach (var item in objAutherDetailsModel.data)
                {
                    // A fresh recognizer is made for each row, but all rows share the caller's
                    // single handler.
                    var rowTap = new TapGestureRecognizer();
                    rowTap.Tapped += AuthorListItem_Click;
                    var Item = new Grid
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        ColumnSpacing = 10,
                        Padding = new Thickness(10, 5, 10, 0)
                    };

                    // column
                    Item.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                    // The left column takes all width left over, and the thumbnail column is fixed
                    // at 80, which matches the panel's HeightRequest and keeps the thumbnail
                    // square.
                    Item.ColumnDefinitions.Add(new ColumnDefinition { Width = 80 });
                    // row
                    Item.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                    // HorizontalOptions End keeps the thumbnail flush with the right edge of its
                    // column.
                    var txtimgPanel = new Grid
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.End,
                        HeightRequest = 80,
                        Padding = new Thickness(0, 0, 0, 0)
                    };
                    var txtimgPanel_stack = new StackLayout
                    {
                        BindingContext = item,
                    };
                   

                    // As above, the thumbnail is always created, and its source is set once
                    // invalidation has completed.
                    var imageInvalidation = CachedImage.InvalidateCache(item.image, FFImageLoading.Cache.CacheType.Disk, true);
                    {
                        var objImage = new CachedImage()
                        {
                            IsOpaque = true,
                            RetryCount = 0,
                            RetryDelay = 250,
                            CacheDuration = TimeSpan.FromSeconds(0.0),
                            DownsampleToViewSize = true,
                            Aspect = Aspect.AspectFill,
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            VerticalOptions = LayoutOptions.FillAndExpand,
                        };
                        // As in HoroscopeBind, the continuation runs after invalidation ends and
                        // assigns Source on the main thread; a blank item.image leaves the
                        // thumbnail empty.
                        imageInvalidation.ContinueWith(_ => Device.BeginInvokeOnMainThread(() => {
                            if (!string.IsNullOrWhiteSpace(item.image))
                            {
                                objImage.Source = getImages(item.image);
                            }
                        }));
                        txtimgPanel_stack.Children.Add(objImage);        
                    }
                   
                    txtimgPanel.Children.Add(txtimgPanel_stack);
                   
                           
                    var TextLayout = new StackLayout
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions=LayoutOptions.FillAndExpand,     
                    };
                    var stk_text = new StackLayout
                    {
                        BindingContext = item,
                    };
                
                    //Title
                    var ItemTitle = new ExtendedLabel
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        Text = item.title,
                        Lines = 3,
                        FontAttributes = FontAttributes.None,
                        TextColor = Color.FromHex("000"),
                        FontSize = Device.OnPlatform(14, 16, 16),
                        BackgroundColor = Color.Transparent,
                        FontFamily = "k010",
                    };
                    ItemTitle.HorizontalOptions = LayoutOptions.Fill;

                     stk_text.Children.Add(ItemTitle);
                    TextLayout.Children.Add(stk_text);
                    // Text goes in column 0 and the thumbnail in column 1, both in the single
                    // Auto-height row.
                    Item.Children.Add(TextLayout, 0, 0);
                    Item.Children.Add(txtimgPanel, 1, 0);
                    // Row-level BindingContext and tap recognizer let the handler read the item
                    // from whichever row was tapped.
                    Item.BindingContext = item;
                    Item.GestureRecognizers.Add(rowTap);

                    var break_line = new StackLayout
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(10, 0, 10, 0),
                    };

                    // A half-unit light grey BoxView, inset 10 on each side by break_line's
                    // padding, serves as the row separator.
                    var strLine = new BoxView
                    {
                        BackgroundColor = Color.FromHex("#ebebeb"),
                        HeightRequest = 0.5,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,                    
                    };

                    break_line.Children.Add(strLine);

                    if(pageNo != 0)
                        MainLayout.Children.Add(break_line);

                    // On page 0, each row is followed by its separator, so the list begins
                    // directly with the first row.
                    MainLayout.Children.Add(Item);
                    MainLayout.Children.Add(break_line);
                }
                // MainLayout is attached only after every row is built, so an exception part way
                // through returns an empty MainLayoutStack rather than a partial list.
                MainLayoutStack.Children.Add(MainLayout);             
            }
            catch
            {
            }
            return MainLayoutStack;
        }

    }
}
