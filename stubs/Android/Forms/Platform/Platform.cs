// Stands in for the Xamarin.Forms Android platform (Xamarin.Forms.Platform.Android.dll); it is not the real thing.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// The pages an activity shows: the root page and the modal pages over it, with a renderer for every
    /// element. Pages that come on screen get Appearing, pages that leave it Disappearing.
    /// </summary>
    public class Platform : INavigation
    {
        internal static readonly BindableProperty RendererProperty = BindableProperty.CreateAttached("Renderer", typeof(IVisualElementRenderer), typeof(Platform), default(IVisualElementRenderer),
            propertyChanged: (bindable, oldvalue, newvalue) => ((VisualElement)bindable).IsPlatformEnabled = newvalue != null);

        readonly Context _context;
        readonly List<Page> _modals = new List<Page>();
        List<Page> _shown = new List<Page>();
        Page _root;
        bool _updating;
        bool _again;

        internal Platform(Context context)
        {
            _context = context;
        }

        IReadOnlyList<Page> INavigation.ModalStack => _modals.ToList();

        IReadOnlyList<Page> INavigation.NavigationStack => new List<Page>();

        public static IVisualElementRenderer GetRenderer(VisualElement bindable)
        {
            return (IVisualElementRenderer)bindable.GetValue(RendererProperty);
        }

        internal static void SetRenderer(VisualElement bindable, IVisualElementRenderer value)
        {
            bindable.SetValue(RendererProperty, value);
        }

        /// <summary>
        /// Makes the renderer registered for the element's type (a plain one when none is), with the element set.
        /// </summary>
        public static IVisualElementRenderer CreateRendererWithContext(VisualElement element, Context context)
        {
            Type type = Registrar.Registered.GetHandlerTypeForObject(element);
            IVisualElementRenderer renderer = type == null ? new DefaultRenderer(context) : Instantiate(type, context);
            renderer.SetElement(element);
            return renderer;
        }

        /// <summary>
        /// A renderer for an element on screen: recorded on the element, and a page's renderer is told that
        /// its window is visible, as when a view is attached to a shown window.
        /// </summary>
        internal static IVisualElementRenderer CreateRenderer(VisualElement element, Context context)
        {
            var renderer = CreateRendererWithContext(element, context);
            SetRenderer(element, renderer);
            (renderer as PageRenderer)?.DispatchWindowVisibility(true);
            return renderer;
        }

        static VisualElement s_focused;

        /// <summary>
        /// Focus is on one element at a time: the one that takes it, the one that had it loses it.
        /// </summary>
        internal static void MoveFocus(VisualElement element, bool focus)
        {
            if (focus)
            {
                if (s_focused != null && s_focused != element)
                    ((IElementController)s_focused).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
                s_focused = element;
            }
            else if (s_focused == element)
                s_focused = null;
            ((IElementController)element).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, focus);
        }

        static IVisualElementRenderer Instantiate(Type type, Context context)
        {
            var withContext = type.GetConstructor(new[] { typeof(Context) });
            if (withContext != null)
                return (IVisualElementRenderer)withContext.Invoke(new object[] { context });
            return (IVisualElementRenderer)Activator.CreateInstance(type, true);
        }

        /// <summary>
        /// Shows a new root page in place of the old one and its modal pages.
        /// </summary>
        internal void SetPage(Page newRoot)
        {
            if (newRoot == _root)
                return;
            var old = new List<Page>(_modals);
            if (_root != null)
                old.Insert(0, _root);
            _modals.Clear();
            _root = newRoot;
            if (newRoot != null)
            {
                if (newRoot.RealParent is Application application)
                    application.NavigationProxy.Inner = this;
                if (GetRenderer(newRoot) == null)
                    CreateRenderer(newRoot, _context);
            }
            UpdateShownPages();
            foreach (var page in old)
                if (page != newRoot)
                    GetRenderer(page)?.Dispose();
        }

        /// <summary>
        /// The back button goes to the top page first; false when nothing took it.
        /// </summary>
        internal bool SendBackButtonPressed()
        {
            Page top = _modals.Count > 0 ? _modals[_modals.Count - 1] : _root;
            return top != null && top.SendBackButtonPressed();
        }

        Task INavigation.PushModalAsync(Page modal) => ((INavigation)this).PushModalAsync(modal, true);

        Task INavigation.PushModalAsync(Page modal, bool animated)
        {
            _modals.Add(modal);
            if (GetRenderer(modal) == null)
                CreateRenderer(modal, _context);
            UpdateShownPages();
            return Task.CompletedTask;
        }

        Task<Page> INavigation.PopModalAsync() => ((INavigation)this).PopModalAsync(true);

        Task<Page> INavigation.PopModalAsync(bool animated)
        {
            if (_modals.Count == 0)
                throw new InvalidOperationException("PopModalAsync failed because modal stack is currently empty.");
            Page modal = _modals[_modals.Count - 1];
            _modals.RemoveAt(_modals.Count - 1);
            UpdateShownPages();
            GetRenderer(modal)?.Dispose();
            return Task.FromResult(modal);
        }

        void INavigation.InsertPageBefore(Page page, Page before) => throw NotGlobal("InsertPageBefore");

        Task<Page> INavigation.PopAsync() => throw NotGlobal("PopAsync");

        Task<Page> INavigation.PopAsync(bool animated) => throw NotGlobal("PopAsync");

        Task INavigation.PopToRootAsync() => throw NotGlobal("PopToRootAsync");

        Task INavigation.PopToRootAsync(bool animated) => throw NotGlobal("PopToRootAsync");

        Task INavigation.PushAsync(Page root) => throw NotGlobal("PushAsync");

        Task INavigation.PushAsync(Page root, bool animated) => throw NotGlobal("PushAsync");

        void INavigation.RemovePage(Page page) => throw NotGlobal("RemovePage");

        static Exception NotGlobal(string method) => new InvalidOperationException(method + " is not supported globally on Android, please use a NavigationPage.");

        /// <summary>
        /// Works out which pages are on screen (the top page, with the flyout and detail of a flyout page and
        /// the current page of a navigation or tabbed page), lays them out on the screen and sends Disappearing
        /// to the pages that left it and Appearing to those that came.
        /// </summary>
        void UpdateShownPages()
        {
            if (_updating)
            {
                _again = true;
                return;
            }
            _updating = true;
            try
            {
                do
                {
                    _again = false;
                    Page top = _modals.Count > 0 ? _modals[_modals.Count - 1] : _root;
                    var now = new List<Page>();
                    Collect(top, now);
                    foreach (var page in _shown.Where(p => !now.Contains(p)))
                        page.PropertyChanged -= OnShownPagePropertyChanged;
                    foreach (var page in now.Where(p => !_shown.Contains(p)))
                        page.PropertyChanged += OnShownPagePropertyChanged;
                    var gone = _shown.Where(p => !now.Contains(p)).Reverse().ToList();
                    var come = now.Where(p => !_shown.Contains(p)).ToList();
                    _shown = now;
                    UpdateLayout();
                    foreach (var page in gone)
                        page.SendDisappearing();
                    foreach (var page in come)
                    {
                        if (_again)
                            break;
                        page.SendAppearing();
                    }
                } while (_again);
            }
            finally
            {
                _updating = false;
            }
        }

        /// <summary>
        /// Lays out the top page on the screen, as it is now turned.
        /// </summary>
        internal void UpdateLayout()
        {
            Page top = _modals.Count > 0 ? _modals[_modals.Count - 1] : _root;
            if (top != null)
                LayoutPage(top, ScreenBounds());
        }

        static void Collect(Page page, List<Page> pages)
        {
            if (page == null)
                return;
            pages.Add(page);
            if (page is FlyoutPage flyout)
            {
                Collect(flyout.Flyout, pages);
                Collect(flyout.Detail, pages);
            }
            else if (page is IPageContainer<Page> container)
                Collect(container.CurrentPage, pages);
        }

        void OnShownPagePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentPage" || e.PropertyName == "Detail" || e.PropertyName == "Flyout" || e.PropertyName == "Master")
                UpdateShownPages();
        }

        Rectangle ScreenBounds()
        {
            var metrics = _context.Resources.DisplayMetrics;
            return new Rectangle(0, 0, metrics.WidthPixels / metrics.Density, metrics.HeightPixels / metrics.Density);
        }

        /// <summary>
        /// Gives a page its bounds, as the native containers do: a drawer for the flyout, the space under the
        /// navigation bar for the pages of a navigation page.
        /// </summary>
        static void LayoutPage(Page page, Rectangle bounds)
        {
            page.Layout(bounds);
            if (page is FlyoutPage flyout)
            {
                var controller = (IFlyoutPageController)flyout;
                controller.FlyoutBounds = new Rectangle(0, 0, Math.Min(bounds.Width - 56, 320), bounds.Height);
                controller.DetailBounds = bounds;
                if (flyout.Flyout != null)
                    LayoutPage(flyout.Flyout, controller.FlyoutBounds);
                if (flyout.Detail != null)
                    LayoutPage(flyout.Detail, bounds);
            }
            else if (page is NavigationPage navigation && navigation.CurrentPage != null)
            {
                double bar = NavigationPage.GetHasNavigationBar(navigation.CurrentPage) ? 56 : 0;
                var area = new Rectangle(0, bar, bounds.Width, bounds.Height - bar);
                ((IPageController)navigation).ContainerArea = area;
                LayoutPage(navigation.CurrentPage, area);
            }
            else if (page is IPageContainer<Page> container && container.CurrentPage != null)
                LayoutPage(container.CurrentPage, new Rectangle(0, 0, bounds.Width, bounds.Height));
        }
    }
}
