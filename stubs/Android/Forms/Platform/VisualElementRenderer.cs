// Stands in for the Xamarin.Forms Android platform (Xamarin.Forms.Platform.Android.dll); it is not the real thing.
using System;
using System.ComponentModel;
using Android.Content;
using AView = Android.Views.View;
using AViewGroup = Android.Views.ViewGroup;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// A native view group that shows one element, holds the renderers of its children and hears its
    /// property changes.
    /// </summary>
    public abstract class VisualElementRenderer<TElement> : AViewGroup, IVisualElementRenderer where TElement : VisualElement
    {
        readonly PropertyChangedEventHandler _propertyChangeHandler;
        VisualElementPackager _packager;
        bool _disposed;

        protected VisualElementRenderer(Context context) : base(context)
        {
            _propertyChangeHandler = OnElementPropertyChanged;
        }

        [Obsolete("This constructor is obsolete as of version 2.5. Please use VisualElementRenderer(Context) instead.")]
        protected VisualElementRenderer() : this(Forms.Context)
        {
        }

        public TElement Element { get; private set; }

        VisualElement IVisualElementRenderer.Element => Element;

        AView IVisualElementRenderer.View => this;

        /// <summary>
        /// Whether the renderers of the element's children are made here; a list view makes its rows itself.
        /// </summary>
        internal virtual bool PackagesChildren => true;

        void IVisualElementRenderer.SetElement(VisualElement element)
        {
            if (!(element is TElement typed))
                throw new ArgumentException("element is not of type " + typeof(TElement), nameof(element));
            SetElement(typed);
        }

        public void SetElement(TElement element)
        {
            if (element == null)
                throw new ArgumentNullException(nameof(element));
            TElement oldElement = Element;
            Element = element;
            if (oldElement != null)
            {
                oldElement.PropertyChanged -= _propertyChangeHandler;
                oldElement.PropertyChanged -= OnBoundsChanged;
                ((IVisualElementController)oldElement).FocusChangeRequested -= OnFocusChangeRequested;
            }
            element.PropertyChanged += _propertyChangeHandler;
            element.PropertyChanged += OnBoundsChanged;
            ((IVisualElementController)element).FocusChangeRequested += OnFocusChangeRequested;
            if (_packager == null && PackagesChildren)
            {
                _packager = new VisualElementPackager(this);
                _packager.Load();
            }
            OnElementChanged(new ElementChangedEventArgs<TElement>(oldElement, element));
        }

        /// <summary>
        /// Places the native view where the element's bounds are, in pixels.
        /// </summary>
        public void UpdateLayout()
        {
            if (Element == null)
                return;
            float density = Context.Resources.DisplayMetrics.Density;
            var bounds = Element.Bounds;
            Layout((int)(bounds.X * density), (int)(bounds.Y * density), (int)(bounds.Right * density), (int)(bounds.Bottom * density));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
        {
        }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Whether the native view takes focus when the element asks for it, as text fields do.
        /// </summary>
        internal virtual bool Focusable => false;

        void OnFocusChangeRequested(object sender, VisualElement.FocusRequestArgs e)
        {
            if (!Focusable)
                return;
            Platform.MoveFocus(Element, e.Focus);
            e.Result = true;
        }

        void OnBoundsChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == VisualElement.XProperty.PropertyName || e.PropertyName == VisualElement.YProperty.PropertyName
                || e.PropertyName == VisualElement.WidthProperty.PropertyName || e.PropertyName == VisualElement.HeightProperty.PropertyName)
                UpdateLayout();
        }

        /// <summary>
        /// Empty in this stub, unlike Xamarin.Forms, where a renderer's layout pass updates the
        /// layout of each child's renderer. Here each renderer places itself through
        /// OnBoundsChanged instead.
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
                if (Element != null)
                {
                    Element.PropertyChanged -= _propertyChangeHandler;
                    Element.PropertyChanged -= OnBoundsChanged;
                    ((IVisualElementController)Element).FocusChangeRequested -= OnFocusChangeRequested;
                    if (Platform.GetRenderer(Element) == this)
                        Platform.SetRenderer(Element, null);
                }
            }
            base.Dispose(disposing);
        }
    }
}
