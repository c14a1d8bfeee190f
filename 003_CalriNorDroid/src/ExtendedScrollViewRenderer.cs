/*
 * Renders ExtendedScrollView. On every native scroll it reports the scroll position and content
 * size back to the element, and for each gesture it decides whether an enclosing view may take
 * over the touch. IsHorizontal is 1 for horizontal scrolling and -1 otherwise, which flips the
 * comparison in DispatchTouchEvent.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.Views;
using Android.Widget;
using CalriNor.Controls;
using CalriNor.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(ExtendedScrollView), typeof(ExtendedScrollViewRenderer))]
namespace CalriNor.Droid
{
    [Android.Runtime.Preserve(AllMembers = true)]
    public class ExtendedScrollViewRenderer : ScrollViewRenderer
    {
        private const double Epsilon = 0.1;
        private int IsHorizontal = -1;
        private float StartX;
        private float StartY;

        protected override void OnElementChanged(VisualElementChangedEventArgs e)
        {
            try
            {
                base.OnElementChanged(e);
                if (((ExtendedScrollView)e.NewElement).Orientation == ScrollOrientation.Horizontal)
                {
                    IsHorizontal = 1;
                }
                // Each scroll reports ScrollX, ScrollY and the first child's width and height,
                // which is the content size, through UpdateBounds.
                ViewTreeObserver.ScrollChanged += (sender, ev) =>
                {
                    var extendedScrollview = (ExtendedScrollView)Element;
                    if (extendedScrollview == null)
                        return;
                    var bounds = new Rectangle(ScrollX, ScrollY, GetChildAt(0).Width, GetChildAt(0).Height);
                    extendedScrollview.UpdateBounds(bounds);
                };
                // Subscribes only on a fresh attachment; for a swapped element the method returns
                // here.
                if (e.OldElement != null || Element == null)
                    return;
                if (e.OldElement != null)
                    e.OldElement.PropertyChanged -= OnElementPropertyChanged;

                e.NewElement.PropertyChanged += OnElementPropertyChanged;

            }
            catch
            {
            }
        }
        public override bool DispatchTouchEvent(MotionEvent e)
        {
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    StartX = e.RawX;
                    StartY = e.RawY;
                    // On touch down, the parent is kept from intercepting, so this view gets the
                    // whole gesture by default.
                    Parent.RequestDisallowInterceptTouchEvent(true);
                    break;
                case MotionEventActions.Move:
                    // Hands the gesture to the parent when the movement runs across this view's
                    // axis. For a horizontal view, Down at (100,100) and Move to (110,150) gives
                    // 10 < 50, so the parent may intercept. For a vertical view, -10 < -50 is
                    // false, so this view keeps the touch.
                    if (IsHorizontal * Math.Abs(StartX - e.RawX) < IsHorizontal * Math.Abs(StartY - e.RawY))
                    {
                        Parent.RequestDisallowInterceptTouchEvent(false);
                    }
                    break;
                case MotionEventActions.Up:
                    Parent.RequestDisallowInterceptTouchEvent(false);
                    break;
            }
            return base.DispatchTouchEvent(e);
        }

        /// <summary>
        /// On any element property change, hides both scrollbars of the first child, once the view
        /// has a child.
        /// </summary>
        protected void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (Element == null || ChildCount <= 0) return;
                var mChildView = GetChildAt(0);
                mChildView.HorizontalScrollBarEnabled = false;
                mChildView.VerticalScrollBarEnabled = false;
            }
            catch
            {
            }
        }
    }
}
