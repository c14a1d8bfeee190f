/*
 * Shows, on a white background, a single vertically centred image whose source is bound to the
 * ImageSource property of the view's BindingContext.
 */
using Xamarin.Forms;
using CalriNor.Pages;
using CalriNor.Controls;

namespace CalriNor.Template
{
    public class DetailsView : ContentView
    {
        public DetailsView()
        {
            BackgroundColor = Color.White;

            var imgPick = new Image();
            imgPick.SetBinding(Image.SourceProperty, "ImageSource");

            Content = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Children =
                    {
                          imgPick
                  }
            };
        }

    }
}
