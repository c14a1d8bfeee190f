// Stands in for the Xamarin.Forms Android platform (Xamarin.Forms.Platform.Android.dll); it is not the real thing.
using System;
using System.Linq;
using AViewGroup = Android.Views.ViewGroup;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// Keeps a renderer's native children in step with its element's children: a renderer for each child
    /// that is added, disposed when the child is removed.
    /// </summary>
    internal class VisualElementPackager : IDisposable
    {
        readonly IVisualElementRenderer _renderer;
        VisualElement _element;

        public VisualElementPackager(IVisualElementRenderer renderer)
        {
            _renderer = renderer;
        }

        public void Load()
        {
            _element = _renderer.Element;
            _element.ChildAdded += OnChildAdded;
            // Unlike Xamarin.Forms, which also listens for ChildrenReordered and reorders the
            // native views, this stub keeps native children in the order they were added.
            _element.ChildRemoved += OnChildRemoved;
            foreach (var child in ((IElementController)_element).LogicalChildren.ToList())
                if (child is VisualElement view)
                    AddChild(view);
        }

        public void Dispose()
        {
            if (_element == null)
                return;
            _element.ChildAdded -= OnChildAdded;
            _element.ChildRemoved -= OnChildRemoved;
            foreach (var child in ((IElementController)_element).LogicalChildren.ToList())
                if (child is VisualElement view)
                    RemoveChild(view);
            _element = null;
        }

        void OnChildAdded(object sender, ElementEventArgs e)
        {
            if (e.Element is VisualElement view)
                AddChild(view);
        }

        void OnChildRemoved(object sender, ElementEventArgs e)
        {
            if (e.Element is VisualElement view)
                RemoveChild(view);
        }

        void AddChild(VisualElement view)
        {
            if (Platform.GetRenderer(view) != null)
                return;
            var renderer = Platform.CreateRenderer(view, _renderer.View.Context);
            ((AViewGroup)_renderer.View).AddView(renderer.View);
        }

        void RemoveChild(VisualElement view)
        {
            var renderer = Platform.GetRenderer(view);
            if (renderer == null)
                return;
            ((AViewGroup)_renderer.View).RemoveView(renderer.View);
            renderer.Dispose();
        }
    }
}
