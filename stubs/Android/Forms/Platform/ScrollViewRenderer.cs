// Stands in for the Xamarin.Forms Android platform (Xamarin.Forms.Platform.Android.dll); it is not the real thing.
using System;
using System.ComponentModel;
using Android.Content;
using AView = Android.Views.View;
using AViewGroup = Android.Views.ViewGroup;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// The native scrolling view of a ScrollView; its first child holds the content. Native scrolling moves the
    /// scroll view's position, and ScrollToAsync scrolls the native view.
    /// </summary>
    public class ScrollViewRenderer : AViewGroup, IVisualElementRenderer
    {
        VisualElementPackager _packager;
        ScrollView _view;
        bool _disposed;

        public ScrollViewRenderer(Context context) : base(context)
        {
        }

        [Obsolete("This constructor is obsolete as of version 2.5. Please use ScrollViewRenderer(Context) instead.")]
        public ScrollViewRenderer() : this(Forms.Context)
        {
        }

        public VisualElement Element => _view;

        AView IVisualElementRenderer.View => this;

        public void SetElement(VisualElement element)
        {
            ScrollView oldElement = _view;
            _view = (ScrollView)element;
            if (oldElement != null)
            {
                oldElement.PropertyChanged -= HandleBoundsChanged;
                oldElement.ScrollToRequested -= OnScrollToRequested;
            }
            _view.PropertyChanged += HandleBoundsChanged;
            _view.ScrollToRequested += OnScrollToRequested;
            if (_packager == null)
            {
                _packager = new VisualElementPackager(this);
                _packager.Load();
            }
            OnElementChanged(new VisualElementChangedEventArgs(oldElement, element));
        }

        protected virtual void OnElementChanged(VisualElementChangedEventArgs e)
        {
        }

        public void UpdateLayout()
        {
            if (_view == null)
                return;
            float density = Context.Resources.DisplayMetrics.Density;
            var bounds = _view.Bounds;
            Layout((int)(bounds.X * density), (int)(bounds.Y * density), (int)(bounds.Right * density), (int)(bounds.Bottom * density));
        }

        /// <summary>
        /// The native view scrolled: the scroll view gets the new position in device-independent units.
        /// </summary>
        protected override void OnScrollChanged(int l, int t, int oldl, int oldt)
        {
            base.OnScrollChanged(l, t, oldl, oldt);
            float density = Context.Resources.DisplayMetrics.Density;
            ((IScrollViewController)_view)?.SetScrolledPosition(l / density, t / density);
        }

        void OnScrollToRequested(object sender, ScrollToRequestedEventArgs e)
        {
            Point position = e.Mode == ScrollToMode.Element
                ? ((IScrollViewController)_view).GetScrollPositionForElement((VisualElement)e.Element, e.Position)
                : new Point(e.ScrollX, e.ScrollY);
            float density = Context.Resources.DisplayMetrics.Density;
            // Animation is ignored in this stub: it jumps straight to the position and reports the
            // scroll finished at once. Xamarin.Forms instead animates when the request asks for it
            // and reports the finish when the animation ends.
            ScrollTo((int)(position.X * density), (int)(position.Y * density));
            ((IScrollViewController)_view).SendScrollFinished();
        }

        void HandleBoundsChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == VisualElement.XProperty.PropertyName || e.PropertyName == VisualElement.YProperty.PropertyName
                || e.PropertyName == VisualElement.WidthProperty.PropertyName || e.PropertyName == VisualElement.HeightProperty.PropertyName)
                UpdateLayout();
        }

        /// <summary>
        /// Does nothing in this stub, unlike Xamarin.Forms, which lays out the scrolled content
        /// here. Here the view is placed only by UpdateLayout, when X, Y, Width or Height changes.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !_disposed)
            {
                _disposed = true;
                _packager?.Dispose();
                _packager = null;
                if (_view != null)
                {
                    _view.PropertyChanged -= HandleBoundsChanged;
                    _view.ScrollToRequested -= OnScrollToRequested;
                    if (Platform.GetRenderer(_view) == this)
                        Platform.SetRenderer(_view, null);
                }
            }
            base.Dispose(disposing);
        }
    }
}
