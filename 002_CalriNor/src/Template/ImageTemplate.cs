/*
 * Builds a black, full-width tile with a picture above a white title, filled from bindings on the
 * view's BindingContext: Image gives the picture, ImageTitle the text and FontFamily the title's
 * font. The picture box is 16:9 of the screen width and the title box is 13/16 of it. Both boxes
 * are stacked with no spacing inside two outer stacks.
 */
using FFImageLoading.Cache;
using FFImageLoading.Forms;
using Plugin.Connectivity;
using CalriNor.Controls;
using CalriNor.Model;
using CalriNor.Pages;
using CalriNor.ViewModel;
using System;
using System.Linq;
using Xamarin.Forms;

namespace CalriNor.Template
{
    public class ImageTemplate : ContentView
    {
        public ImageTemplate()
        {
            try
            {
                BackgroundColor = Color.Black;
                // Zero retries and a zero cache duration mean a failed load is not tried again.
                // With a screen width of 320 the height request is 320 / 16 * 9 = 180.
                var Image1 = new CachedImage
                {
                    RetryCount = 0,
                    RetryDelay = 250,
                    CacheDuration = TimeSpan.FromSeconds(0),
                    DownsampleToViewSize = true,
                    TransparencyEnabled = false,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    WidthRequest = App.ScreenWidth,
                    HeightRequest = (App.ScreenWidth / 16) * 9
                };
                Image1.SetBinding(CachedImage.SourceProperty, new Binding("Image"));
                // Fill stretches the picture to the 16:9 box, so a source of another ratio is
                // distorted rather than cropped.
                Image1.Aspect = Aspect.Fill;
                var ImageTitle = new Label
                {
                    TextColor = Color.FromHex("ffffff"),
                    FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label))
                };
                ImageTitle.SetBinding(Label.TextProperty, new Binding("ImageTitle"));
                ImageTitle.SetBinding(Label.FontFamilyProperty, new Binding("FontFamily"));
                var slayout = new StackLayout
                {
                    HeightRequest = (App.ScreenWidth / 16 * 9),
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(0, 0, 0, 0),
                    Spacing = 0
                };
                // The cache is invalidated, and the picture is always added.
                CachedImage.InvalidateCache("ImageTemp", CacheType.All, true);
                {
                    slayout.Children.Add(Image1);
                }
                // The title box asks for 13/16 of the screen width, so a width of 320 gives 260,
                // taller than the picture above it.
                var slayout1 = new StackLayout
                {
                    HeightRequest = ((App.ScreenWidth / 16) * 13),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.EndAndExpand,
                    Padding = new Thickness(10, 5, 10, 5),
                    Children = { ImageTitle }
                };
                var sub_layout = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Children = { slayout, slayout1 },
                    Padding = new Thickness(0, 0, 0, 0),
                    Spacing = 0
                };
                var main_layout = new StackLayout
                {
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Children = { sub_layout },
                    Padding = new Thickness(0, 0, 0, 0),
                    Spacing = 0
                };
                // Content is set only here, at the end of the try. If anything above throws, the
                // empty catch swallows it and the view shows just its black background.
                this.Content = main_layout;
            }
            catch { }
        }
    }
}
