/*
 * A horizontal tab strip. SegmentedControl builds one SegmentedButton for each string in Segments
 * and keeps the chosen index in the two-way bindable SelectedSegment. Changing SelectedSegment
 * marks only the button at that index as selected. When the control sits directly inside an
 * ExtendedScrollView, it also scrolls that button into view. Each button's inner ExtendedButton
 * raises the sTapGestureRecognizer handler on click, so that handler should be assigned before
 * Segments is set.
 */
using System;
using Xamarin.Forms;
using System.Collections.Generic;

namespace CalriNor.Controls
{
    public class SegmentedControl : StackLayout
    {
        /// <summary>
        /// This is the default for SelectedSegment, so no button starts selected. Any index outside
        /// 0..count-1 also selects none.
        /// </summary>
        public const int NO_SEGMENT = -1;
        /// <summary>
        /// This is read when Segments is assigned and added to each new button's Clicked event.
        /// Changing it later does not reach buttons already built.
        /// </summary>
        public EventHandler sTapGestureRecognizer;

        public static BindableProperty SelectedSegmentProperty = BindableProperty.Create("SelectedSegment", typeof(int), typeof(SegmentedControl), NO_SEGMENT, BindingMode.TwoWay, null, (bindable, oldValue, newValue) =>
        {
            var segmentedControl = (SegmentedControl)bindable;
            var selectedSegment = (int)newValue;
            // With 3 buttons and a new value of 1, button 1 gets IsSelected true and buttons 0 and
            // 2 get false.
            for (var i = 0; i < segmentedControl._buttons.Count; i++)
            {
                var button = segmentedControl._buttons[i];
                button.IsSelected = i == selectedSegment;
            }

            // Scrolling needs the immediate Parent to be an ExtendedScrollView and an in-range
            // index. The returned task is not awaited, so the callback returns before the
            // animation ends.
            var scroll = segmentedControl.Parent as ExtendedScrollView;
            if (scroll != null && selectedSegment >= 0 && selectedSegment < segmentedControl._buttons.Count)
            {
                // Index 0 is aligned to the start of the scroll view, and every other index is
                // centred.
                if (selectedSegment == 0)
                {
                    scroll.ScrollToAsync(segmentedControl._buttons[selectedSegment], ScrollToPosition.Start, true);
                }
                else
                {
                    scroll.ScrollToAsync(segmentedControl._buttons[selectedSegment], ScrollToPosition.Center, true);
                }
            }
        });

        public int SelectedSegment
        {
            get { return (int)GetValue(SelectedSegmentProperty); }
            set { SetValue(SelectedSegmentProperty, value); }
        }

        private List<string> _segments;
        private List<SegmentedButton> _buttons;

        public List<string> Segments
        {
            get
            {
                return _segments;
            }
            set
            {
                _segments = value;
                // Old buttons leave both Children and _buttons before the rebuild, so a null list
                // leaves the control empty.
                foreach (var oldButton in _buttons)
                {
                    Children.Remove(oldButton);
                }
                _buttons.Clear();
                if (_segments == null)
                {
                    return;
                }
                for (var i = 0; i < _segments.Count; i++)
                {
                    // IsSelected is seeded from the current SelectedSegment because the change
                    // callback only runs when that value changes. The click hookup reaches the
                    // ExtendedButton through Children[0] twice, which relies on the
                    // SegmentedButton constructor's child order.
                    var button = new SegmentedButton(_segments[i])
                    {
                        IsSelected = i == SelectedSegment,
                        CommandParameter = i,
                        sText = _segments[i]
                    };
                    ((button.Children[0] as StackLayout).Children[0] as ExtendedButton).Clicked += sTapGestureRecognizer;
                    _buttons.Add(button);
                    Children.Add(button);
                }
            }
        }
        public SegmentedControl()
        {
            // _buttons must exist before the Segments setter or the SelectedSegment callback
            // iterate it.
            _buttons = new List<SegmentedButton>();
            Orientation = StackOrientation.Horizontal;
            HorizontalOptions = LayoutOptions.FillAndExpand;
            VerticalOptions = LayoutOptions.CenterAndExpand;
            Padding = new Thickness(5, 10, 0, 10);
            BackgroundColor = Color.FromHex("172e45");
            Spacing = 10;
            HeightRequest = 60;
        }
    }

    /// <summary>
    /// A single tab made of a text button above a 2-unit underline, with the selected state shown
    /// by colour.
    /// </summary>
    public class SegmentedButton : StackLayout
    {
        private int _iCommandParameter;
        private bool _isSelected;
        private string _sText;

        public int CommandParameter
        {
            get
            {
                return _iCommandParameter;
            }
            set
            {
                _iCommandParameter = value;
            }
        }
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // Setting this restyles the button at once, even if the value is unchanged.
                _isSelected = value;
                UpdateSelected();
            }
        }
        public string sText
        {
            get
            {
                return _sText;
            }
            set
            {
                _sText = value;
            }
        }
        BoxView boxVMukhya;
        ExtendedButton btnFirstMenu;
        public SegmentedButton(string sText)
        {
            var mainStkLayout = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };
            // This control's CommandParameter is the segment text, while
            // SegmentedButton.CommandParameter holds the index.
            btnFirstMenu = new ExtendedButton()
            {
                HeightRequest = 25,
                Margin = new Thickness(0, 0, 0, 0),
                BackgroundColor = Color.Transparent,
                FontFamily = "Lohit-Devanagari",
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(ExtendedLabel)),
                Text = sText,
                CommandParameter = sText,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            btnFirstMenu.TextColor = Color.FromHex("#fff");
            boxVMukhya = new BoxView { HeightRequest = 2, BackgroundColor = Color.FromHex("#222627") };
            // The button must be the first child and the inner stack the first child of this
            // layout, or SegmentedControl's lookup breaks.
            mainStkLayout.Children.Add(btnFirstMenu);
            mainStkLayout.Children.Add(boxVMukhya);
            this.Children.Add(mainStkLayout);
        }

        /// <summary>
        /// Selected gives white text and a white underline, and unselected gives grey text and a
        /// transparent underline. The height stays 2 in both cases so the layout does not shift.
        /// </summary>
        void UpdateSelected()
        {
            if (IsSelected)
            {
                //Primary : active
                btnFirstMenu.TextColor = Color.FromHex("#fff");
                boxVMukhya.HeightRequest = 2;
                boxVMukhya.BackgroundColor = Color.FromHex("#fff");
            }
            else
            {
                //Secondary : light
                btnFirstMenu.TextColor = Color.FromHex("#a7acb2");
                boxVMukhya.HeightRequest = 2;
                boxVMukhya.BackgroundColor = Color.Transparent;
            }
        }
    }
}
