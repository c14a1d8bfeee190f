// Stands in for the Android phone's screen: it reads what the Xamarin.Forms pages on top show. It is not the real thing.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Application = Xamarin.Forms.Application;

namespace Launcher
{
    /// <summary>
    /// The screen: the page on top, its title, and its visible texts, buttons and entries in tree order.
    /// Read it on the UI thread.
    /// </summary>
    internal static class Screen
    {
        /// <summary>
        /// One thing the screen shows, with the element that shows it.
        /// </summary>
        internal sealed class Item
        {
            public Element Element;
            public string Text;
            public string Line;
        }

        /// <summary>
        /// The page the user sees: the top modal page or the main page, down through navigation and tabbed
        /// pages to their current page; of a flyout page its detail, or its drawer while that is open.
        /// </summary>
        public static Page PageOnScreen(out bool drawer)
        {
            drawer = false;
            Page page = Application.Current?.MainPage;
            if (page == null)
                return null;
            var modals = page.Navigation.ModalStack;
            if (modals.Count > 0)
                page = modals[modals.Count - 1];
            while (true)
            {
                if (page is FlyoutPage flyout)
                {
                    drawer = flyout.IsPresented;
                    page = flyout.IsPresented ? flyout.Flyout : flyout.Detail;
                }
                else if (page is IPageContainer<Page> container && container.CurrentPage != null)
                    page = container.CurrentPage;
                else
                    return page;
            }
        }

        /// <summary>
        /// The visible texts, buttons and entries of the page (or of any element on it), in tree order.
        /// </summary>
        public static List<Item> Items(Element element)
        {
            var items = new List<Item>();
            if (element != null)
                Walk(element, items);
            return items;
        }

        /// <summary>
        /// The screen as text: a heading with the page and its title, then one line per item. Before a Forms
        /// page shows, the heading names the activity on top.
        /// </summary>
        public static string Render()
        {
            Activity activity = CrossCurrentActivity.Current.Activity;
            bool drawer = false;
            Page page = activity is FormsApplicationActivity ? PageOnScreen(out drawer) : null;
            if (page == null)
                return activity == null ? "=== (nothing on screen) ===" : "=== " + activity.GetType().Name + " ===";
            // A page of a carousel or tabbed page is named with it.
            var multiPage = page.Parent as Page;
            bool inMultiPage = multiPage != null && !(multiPage is NavigationPage) && !(multiPage is FlyoutPage);
            var text = new StringBuilder("=== " + (inMultiPage ? multiPage.GetType().Name + " / " : "") + page.GetType().Name);
            string title = Clean(string.IsNullOrEmpty(page.Title) && inMultiPage ? multiPage.Title : page.Title);
            if (title.Length > 0)
                text.Append(" — " + title);
            if (drawer)
                text.Append(" (drawer)");
            text.Append(" ===");
            foreach (var item in Items(page))
                text.Append("\n  " + item.Line);
            return text.ToString();
        }

        /// <summary>
        /// A tap on the element: a button is clicked, an entry takes focus; otherwise the innermost view with a
        /// tap gesture gets the tap, or else the list row holding it. False when nothing reacts.
        /// </summary>
        public static bool Tap(Element element)
        {
            if (element is Button button)
            {
                if (button.IsEnabled)
                    ((IButtonController)button).SendClicked();
                return true;
            }
            if (element is InputView input)
            {
                input.Focus();
                return true;
            }
            for (; element != null && !(element is Page); element = element.Parent)
            {
                if (element is View view)
                {
                    var taps = view.GestureRecognizers.OfType<TapGestureRecognizer>().Where(g => g.NumberOfTapsRequired == 1).ToList();
                    if (taps.Count > 0)
                    {
                        if (view.IsEnabled)
                            foreach (var tap in taps)
                                tap.SendTapped(view);
                        return true;
                    }
                }
                if (element is Cell cell && cell.Parent is ListView list)
                {
                    TapRow(list, cell);
                    return true;
                }
            }
            return false;
        }

        static void TapRow(ListView list, Cell cell)
        {
            var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            if (!list.IsGroupingEnabled)
            {
                list.NotifyRowTapped(cells.IndexOf(cell), cell);
                return;
            }
            for (int g = 0; g < cells.Count; g++)
            {
                int index = cells.GetGroup(g).IndexOf(cell);
                if (index >= 0)
                {
                    list.NotifyRowTapped(g, index, cell);
                    return;
                }
            }
        }

        static void Walk(Element element, List<Item> items)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return;
            switch (element)
            {
                case Button button:
                    Add(items, button, button.Text, t => "[" + t + "]");
                    return;
                case Entry entry:
                    Add(items, entry, string.IsNullOrEmpty(entry.Text) ? entry.Placeholder : entry.Text, t => "[Entry: " + t + "]");
                    return;
                case Editor editor:
                    Add(items, editor, string.IsNullOrEmpty(editor.Text) ? editor.Placeholder : editor.Text, t => "[Entry: " + t + "]");
                    return;
                case SearchBar searchBar:
                    Add(items, searchBar, string.IsNullOrEmpty(searchBar.Text) ? searchBar.Placeholder : searchBar.Text, t => "[Entry: " + t + "]");
                    return;
                case Label label:
                    Add(items, label, label.FormattedText?.ToString() ?? label.Text, t => t);
                    return;
                case ListView list:
                    WalkList(list, items);
                    return;
                case TextCell cell:
                    Add(items, cell, cell.Text, t => t);
                    Add(items, cell, cell.Detail, t => t);
                    return;
                case ViewCell cell:
                    if (cell.View != null)
                        Walk(cell.View, items);
                    return;
            }
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
                Walk(child, items);
        }

        static void WalkList(ListView list, List<Item> items)
        {
            var controller = (IListViewController)list;
            if (controller.HeaderElement != null)
                Walk(controller.HeaderElement, items);
            var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            if (list.IsGroupingEnabled)
            {
                for (int g = 0; g < cells.Count; g++)
                {
                    var group = cells.GetGroup(g);
                    if (group.HeaderContent != null)
                        Walk(group.HeaderContent, items);
                    foreach (Cell cell in group)
                        Walk(cell, items);
                }
            }
            else
            {
                foreach (Cell cell in cells)
                    Walk(cell, items);
            }
            if (controller.FooterElement != null)
                Walk(controller.FooterElement, items);
        }

        static void Add(List<Item> items, Element element, string text, System.Func<string, string> line)
        {
            text = Clean(text);
            if (text.Length > 0)
                items.Add(new Item { Element = element, Text = text, Line = line(text) });
        }

        /// <summary>
        /// The names of the app's icon-font glyphs (Unicode private use area), by glyph.
        /// </summary>
        static readonly Dictionary<char, string> IconNames = typeof(CalriNor.Controls.Icon).GetFields()
            .Where(f => f.IsLiteral && f.GetRawConstantValue() is string glyph && glyph.Length == 1)
            .GroupBy(f => ((string)f.GetRawConstantValue())[0])
            .ToDictionary(g => g.Key, g => g.First().Name);

        /// <summary>
        /// The text on one line; an icon-font glyph is shown by its name in braces, e.g. {search_icon}, and
        /// other private-use glyphs are left out.
        /// </summary>
        public static string Clean(string text)
        {
            if (string.IsNullOrEmpty(text))
                return "";
            var clean = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (char.IsHighSurrogate(c) && i + 1 < text.Length)
                {
                    if (char.ConvertToUtf32(c, text[i + 1]) < 0xF0000)
                        clean.Append(c).Append(text[i + 1]);
                    i++;
                }
                else if (c >= '\uE000' && c <= '\uF8FF')
                {
                    if (IconNames.TryGetValue(c, out string name))
                        clean.Append(" {" + name + "} ");
                }
                else
                    clean.Append(char.IsControl(c) ? ' ' : c);
            }
            return string.Join(" ", clean.ToString().Split(' ', System.StringSplitOptions.RemoveEmptyEntries));
        }
    }
}
