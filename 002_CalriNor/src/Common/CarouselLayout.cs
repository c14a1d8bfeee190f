/*
 * A carousel that builds a fresh view from ItemTemplate for the current item and swaps it in as
 * Content. ItemsSource, SelectedIndex and SelectedItem each feed back into Show, which keeps the
 * other two in step.
 */
using System.Collections;
using Xamarin.Forms;

namespace CalriNor.Common
{
    /// <summary>
    /// Shows one item of ItemsSource at a time through ItemTemplate; a swipe or a change of
    /// SelectedIndex moves to another item, and SelectedItem follows.
    /// </summary>
    public class CarouselLayout : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IList), typeof(CarouselLayout),
            propertyChanged: (b, o, n) => ((CarouselLayout)b).Show(0));
        /// <summary>
        /// An item that is not in ItemsSource is ignored. For a list holding one item at 0 and 2,
        /// IndexOf gives 0, so that item always resolves to the first position.
        /// </summary>
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(CarouselLayout), null, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => { var c = (CarouselLayout)b; if (c.ItemsSource != null && c.ItemsSource.Contains(n)) c.SelectedIndex = c.ItemsSource.IndexOf(n); });
        /// <summary>
        /// The default of -1 means nothing is selected until ItemsSource is set and Show(0) runs.
        /// </summary>
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(CarouselLayout), -1,
            propertyChanged: (b, o, n) => ((CarouselLayout)b).Show((int)n));

        public IList ItemsSource { get => (IList)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }
        public DataTemplate ItemTemplate { get; set; }

        public CarouselLayout()
        {
            var left = new SwipeGestureRecognizer { Direction = SwipeDirection.Left };
            // The bounds checks stop swiping past either end: with 3 items, a left swipe at index
            // 2 does nothing.
            left.Swiped += (s, e) => { if (ItemsSource != null && SelectedIndex < ItemsSource.Count - 1) SelectedIndex++; };
            var right = new SwipeGestureRecognizer { Direction = SwipeDirection.Right };
            right.Swiped += (s, e) => { if (SelectedIndex > 0) SelectedIndex--; };
            GestureRecognizers.Add(left);
            GestureRecognizers.Add(right);
        }

        void Show(int index)
        {
            // Empty or missing data clears the view but leaves SelectedIndex unchanged.
            if (ItemsSource == null || ItemsSource.Count == 0 || ItemTemplate == null)
            {
                Content = null;
                return;
            }
            // An out-of-range index becomes 0, and the change callback then runs Show(0); from 5
            // with 3 items, the carousel shows item 0.
            if (index < 0 || index >= ItemsSource.Count)
            {
                SelectedIndex = 0;
                return;
            }
            var item = ItemsSource[index];
            var view = (View)ItemTemplate.CreateContent();
            view.BindingContext = item;
            Content = view;
            // Setting the same value again raises no change, so this line ends the chain of
            // callbacks.
            SelectedIndex = index;
            SelectedItem = item;
        }
    }
}
