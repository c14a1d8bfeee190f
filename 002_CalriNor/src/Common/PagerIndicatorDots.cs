/*
 * Draws pager dots in a row. Any change to ItemsSource or SelectedItem rebuilds every dot,
 * colouring the one whose item equals SelectedItem.
 */
using System.Collections;
using Xamarin.Forms;

namespace CalriNor.Common
{
    /// <summary>
    /// One dot for each item of ItemsSource; the dot of SelectedItem takes SelectedDotColor.
    /// </summary>
    public class PagerIndicatorDots : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IList), typeof(PagerIndicatorDots),
            propertyChanged: (b, o, n) => ((PagerIndicatorDots)b).Draw());
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(PagerIndicatorDots),
            propertyChanged: (b, o, n) => ((PagerIndicatorDots)b).Draw());

        public IList ItemsSource { get => (IList)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        /// <summary>
        /// These two colours are plain properties, so changing them redraws nothing until a bound
        /// value changes.
        /// </summary>
        public Color DotColor { get; set; }
        public Color SelectedDotColor { get; set; }

        public PagerIndicatorDots()
        {
            Orientation = StackOrientation.Horizontal;
            Spacing = 5;
        }

        void Draw()
        {
            // Clearing first keeps repeated draws from stacking dots, and a null list leaves the
            // row empty.
            Children.Clear();
            if (ItemsSource == null) return;
            foreach (var item in ItemsSource)
            {
                // A radius of half the 7-unit size makes each box a circle; the static Equals also
                // treats a null item as matching a null SelectedItem.
                Children.Add(new BoxView { WidthRequest = 7, HeightRequest = 7, CornerRadius = 3.5, Color = Equals(item, SelectedItem) ? SelectedDotColor : DotColor });
            }
        }
    }
}
