// Stands in for the Xamarin.Forms Android platform (Xamarin.Forms.Platform.Android.dll); it is not the real thing.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using Android.Content;
using Xamarin.Forms.Internals;
using AListView = Android.Widget.ListView;
using AView = Android.Views.View;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// Shows a ListView in a native list: the header, then a row for each group header and cell, then the footer.
    /// The rows are made again when the items change.
    /// </summary>
    public class ListViewRenderer : ViewRenderer<ListView, AListView>
    {
        readonly List<AView> _rows = new List<AView>();
        readonly List<IVisualElementRenderer> _rowRenderers = new List<IVisualElementRenderer>();
        ITemplatedItemsList<Cell> _items;

        public ListViewRenderer(Context context) : base(context)
        {
        }

        [Obsolete("This constructor is obsolete as of version 2.5. Please use ListViewRenderer(Context) instead.")]
        public ListViewRenderer()
        {
        }

        internal override bool PackagesChildren => false;

        protected override void OnElementChanged(ElementChangedEventArgs<ListView> e)
        {
            base.OnElementChanged(e);
            if (_items != null)
            {
                _items.CollectionChanged -= OnItemsChanged;
                _items.GroupedCollectionChanged -= OnItemsChanged;
                _items = null;
            }
            if (e.OldElement != null)
                e.OldElement.PropertyChanged -= OnListPropertyChanged;
            if (e.NewElement == null)
                return;
            // Rows here never report taps or selection; the real renderer sends ItemTapped and
            // sets SelectedItem when a row is clicked.
            if (Control == null)
                SetNativeControl(new AListView(Context));
            _items = ((ITemplatedItemsView<Cell>)e.NewElement).TemplatedItems;
            _items.CollectionChanged += OnItemsChanged;
            _items.GroupedCollectionChanged += OnItemsChanged;
            e.NewElement.PropertyChanged += OnListPropertyChanged;
            UpdateRows();
        }

        void OnListPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only header, footer and grouping changes are followed here; the real renderer also
            // applies row height, separators and pull-to-refresh.
            if (e.PropertyName == "HeaderElement" || e.PropertyName == "FooterElement" || e.PropertyName == ListView.IsGroupingEnabledProperty.PropertyName)
                UpdateRows();
        }

        void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateRows();
        }

        /// <summary>
        /// Every change rebuilds all rows at once; the real renderer feeds rows through an adapter
        /// that makes them as they scroll into view and recycles them.
        /// </summary>
        void UpdateRows()
        {
            ClearRows();
            var controller = (IListViewController)Element;
            AddElementRow(controller.HeaderElement as VisualElement);
            if (Element.IsGroupingEnabled)
            {
                for (int g = 0; g < _items.Count; g++)
                {
                    var group = _items.GetGroup(g);
                    AddCellRow(group.HeaderContent);
                    foreach (Cell cell in group)
                        AddCellRow(cell);
                }
            }
            else
            {
                foreach (Cell cell in _items)
                    AddCellRow(cell);
            }
            AddElementRow(controller.FooterElement as VisualElement);
        }

        void AddElementRow(VisualElement element)
        {
            if (element == null)
                return;
            var renderer = Platform.CreateRenderer(element, Context);
            _rowRenderers.Add(renderer);
            AddRow(renderer.View);
        }

        void AddCellRow(Cell cell)
        {
            if (cell == null)
                return;
            Type type = Registrar.Registered.GetHandlerTypeForObject(cell);
            var renderer = type == null ? new CellRenderer() : (CellRenderer)Activator.CreateInstance(type);
            AddRow(renderer.GetCell(cell, null, Control, Context));
            if (cell is ViewCell viewCell && viewCell.View != null && Platform.GetRenderer(viewCell.View) is IVisualElementRenderer cellRenderer)
                _rowRenderers.Add(cellRenderer);
        }

        void AddRow(AView row)
        {
            _rows.Add(row);
            Control.AddView(row);
        }

        void ClearRows()
        {
            foreach (var row in _rows)
            {
                Control.RemoveView(row);
                if (!_rowRenderers.Exists(r => r.View == row))
                    row.Dispose();
            }
            _rows.Clear();
            foreach (var renderer in _rowRenderers)
                renderer.Dispose();
            _rowRenderers.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_items != null)
                {
                    _items.CollectionChanged -= OnItemsChanged;
                    _items.GroupedCollectionChanged -= OnItemsChanged;
                    _items = null;
                }
                if (Element != null)
                    Element.PropertyChanged -= OnListPropertyChanged;
                if (Control != null)
                    ClearRows();
            }
            base.Dispose(disposing);
        }
    }
}
