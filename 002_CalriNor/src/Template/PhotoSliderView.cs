/*
 * Builds one dark-blue feed card for a photo item, filled from bindings on the BindingContext.
 * From top to bottom it stacks a bold title, a row whose visibility follows isDateTime, the
 * picture with an optional ad banner, a gallery count, a thin divider and a description. Tapping
 * the picture row copies fields of the bound HomeModel into a PhotoDetailsModel and opens
 * PhotoDetailsFull as a modal page. A static flag shared by every instance lets only one such tap
 * open a page until other code clears it.
 */
using Plugin.Connectivity;
using CalriNor.Controls;
using CalriNor.Model;
using CalriNor.Pages;
using CalriNor.ViewModel;
using Xamarin.Forms;

namespace CalriNor.Template
{
    public class PhotoSliderView : ContentView
    {
        /// <summary>
        /// This flag is shared by all cards, not held per instance. The tap handler refuses to
        /// navigate while it is true and sets it before navigating, so repeated taps on any card
        /// open a single detail page.
        /// </summary>
        public static bool isPhotoSliderViewItemClick = false;

        public PhotoSliderView()
        {
            try
            {
                var main_layout = new StackLayout { Spacing = 0, BackgroundColor = Color.FromHex("#172e45"), HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.StartAndExpand };
                var sub_layout = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, Padding = new Thickness(0, 0, 0, 0) };

                // OnPlatform picks 12 on iOS and 14 on Android and Windows Phone. The same sizes
                // recur on the count and description labels.
                var sTitle = new ExtendedLabel
                {
                    BackgroundColor = Color.Transparent,
                    HorizontalOptions = LayoutOptions.Fill,
                    TextColor = Color.FromHex("FFF"),
                    FontSize = Device.OnPlatform<int>(12, 14, 14),
                    FontFamily = "Lohit-Devanagari",
                    FontAttributes = FontAttributes.Bold,
                    LineHeight = 4
                };

                sTitle.SetBinding(Label.TextProperty, new Binding("sTitle"));

                sub_layout.Children.Add(sTitle);
                main_layout.Children.Add(sub_layout);

                var sub_layout1 = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.StartAndExpand, Padding = new Thickness(0, 0, 0, 10) };

                var sub_layoutImage = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.StartAndExpand, Padding = new Thickness(0) };

                sub_layout1.Children.Add(sub_layoutImage);

                // Image Date-Time Start

                sub_layout1.SetBinding(Xamarin.Forms.VisualElement.IsVisibleProperty, new Binding("isDateTime"));
                main_layout.Children.Add(sub_layout1);

                //Sub Layout2
                var sub_layout2 = new StackLayout { HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.StartAndExpand, Padding = new Thickness(0, 0, 0, 0) };

                // Image Start

                var ImagePhoto = new Image
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    WidthRequest = App.ScreenWidth - 20,
                    HeightRequest = (App.ScreenWidth / 16) * 9,
                    Aspect = Aspect.Fill
                };

                // Source and visibility come from sImageSource and isImageShow. The picture is 20
                // narrower than the screen but its height is 16:9 of the full width, so a width of
                // 320 asks for 300 by 180.
                ImagePhoto.SetBinding(Image.SourceProperty, new Binding("sImageSource"));
                ImagePhoto.SetBinding(Xamarin.Forms.VisualElement.IsVisibleProperty, new Binding("isImageShow"));
                sub_layout2.Children.Add(ImagePhoto);

                // Connectivity is checked once, while the card is built. A card made offline never
                // gets a banner, even if the connection returns later. A card made online still
                // hides its banner while isBannerShow is false.
                if (CrossConnectivity.Current.IsConnected)
                {
                    var bannerAdViewD = new AdBanner { Size = AdBanner.Sizes.MediumRectangle };
                    bannerAdViewD.SetBinding(Xamarin.Forms.VisualElement.IsVisibleProperty, new Binding("isBannerShow"));

                    sub_layout2.Children.Add(bannerAdViewD);
                }

                var tapGestureRecognizerMain = new TapGestureRecognizer();

                // Tapped Event
                tapGestureRecognizerMain.Tapped += (o2, e2) =>
                {
                    // The HomeModel is read from the image's BindingContext at tap time. A context
                    // of any other type leaves objTemp null and the tap is ignored.
                    HomeModel objTemp = ImagePhoto.BindingContext as HomeModel;

                    if (objTemp != null && !isPhotoSliderViewItemClick)
                    {
                        // The flag is raised before the page is pushed, so a second tap arriving
                        // before navigation finishes already sees it set.
                        isPhotoSliderViewItemClick = true;
                        // Only the image source, description and TotalCount are carried to the
                        // detail page; the title is not passed.
                        PhotoDetailsModel objPhotoDetailsModel = new PhotoDetailsModel() { source = objTemp.sImageSource, description = objTemp.description, TotalCount = objTemp.TotalCount };
                        Navigation.PushModalAsync(new PhotoDetailsFull(objPhotoDetailsModel));
                    }
                };
                // Tapped Event End

                //Set Item tap
                sub_layout2.GestureRecognizers.Add(tapGestureRecognizerMain);
                main_layout.Children.Add(sub_layout2);

                var galley_count = new ExtendedLabel
                {
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center,
                    BackgroundColor = Color.Transparent,
                    TextColor = Color.FromHex("FFF"),
                    FontSize = Device.OnPlatform<int>(12, 14, 14),
                    FontFamily = "k010",
                    FontAttributes = FontAttributes.Bold,
                    Margin = new Thickness(0, 8, 0, 0)
                };

                galley_count.SetBinding(Label.TextProperty, new Binding("TotalCount"));

                main_layout.Children.Add(galley_count);

                var separator1 = new StackLayout { Padding = new Thickness(0, 10, 0, 10), HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };
                // A box 0.3 high at half opacity draws a faint divider, with 10 of padding above
                // and below from its stack.
                BoxView bg_one = new BoxView { BackgroundColor = Color.FromHex("#ebebeb"), HeightRequest = 0.3, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, Opacity = 0.5 };
                separator1.Children.Add(bg_one);
                main_layout.Children.Add(separator1);

                var sub_layout3 = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.StartAndExpand, Padding = new Thickness(0, 0, 0, 10) };
                var sDescription = new ExtendedLabel
                {
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.End,
                    BackgroundColor = Color.Transparent,
                    TextColor = Color.FromHex("FFF"),
                    FontSize = Device.OnPlatform<int>(12, 14, 14),
                    FontFamily = "Lohit-Devanagari",
                    LineHeight = 4
                };

                sDescription.SetBinding(Label.TextProperty, new Binding("description"));

                sub_layout3.Children.Add(sDescription);
                main_layout.Children.Add(sub_layout3);
                //SubLayout_5
                var sublayout5 = new StackLayout
                {
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Children = { main_layout },
                    Padding = new Thickness(0, 0, 0, 0)
                };
                // Content is assigned last, so an exception anywhere above is swallowed by the
                // empty catch and the card stays blank.
                this.Content = sublayout5;
            }
            catch { }
        }
    }
}
