/*
 * Builds two labels, both bound to the same Title property, and stacks them inside a padded,
 * vertically centred layout. That layout becomes Content, and a tap recognizer is then attached to
 * it.
 */
using Xamarin.Forms;
using CalriNor.Pages;
using CalriNor.Controls;

namespace CalriNor.Template
{
    public class HomeViewTopPopup : ContentView
    {
        public HomeViewTopPopup()
        {
            var TopBarLabel = new Label();
            var TopBarLabel1 = new Label();

            TopBarLabel.SetBinding(Label.TextProperty, "Title");
            TopBarLabel.SetBinding(Label.TextColorProperty, "#FFF");

            TopBarLabel1.SetBinding(Label.TextProperty, "Title");
            TopBarLabel1.SetBinding(Label.TextColorProperty, "#FFF");

            var texttopbarStack = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Padding = new Thickness(10, 10, 10, 10),

                Children = {
                        TopBarLabel,
                        TopBarLabel1}
            };

            var mainlayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Children =
                        {
                            texttopbarStack
                     }
            };

            Content = mainlayout;

            TapGestureRecognizer topbarTap = new TapGestureRecognizer();
            topbarTap.Tapped += (s, e) => { };

            // This runs after Content is assigned, so the recognizer sits on mainlayout and covers
            // both labels.
            this.Content.GestureRecognizers.Add(topbarTap);

        }

    }
};
