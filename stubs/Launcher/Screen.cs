// Stands in for the Android phone's screen: it reads what the Xamarin.Forms pages on top show. It is not the real thing.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Android.App;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Application = Xamarin.Forms.Application;

namespace Launcher
{
    /// <summary>
    /// The screen: the page on top, its title, and its visible texts, buttons, entries, switches, web pages and the
    /// pictures that react to a tap without showing a text, in tree order. Read it on the UI thread.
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
        /// What the page (or any element on it) shows, in tree order.
        /// </summary>
        public static List<Item> Items(Element element)
        {
            var items = new List<Item>();
            if (element != null)
                Walk(element, items, true);
            return items;
        }

        /// <summary>
        /// The element and its visible descendants, in tree order.
        /// </summary>
        public static IEnumerable<Element> Visible(Element element)
        {
            if (element == null || element is VisualElement visual && !visual.IsVisible)
                yield break;
            yield return element;
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
                foreach (var shown in Visible(child))
                    yield return shown;
        }

        /// <summary>
        /// The item a tap on the text goes to: of the items showing it exactly (else containing it), the one drawn
        /// on top, else the first.
        /// </summary>
        public static Item Find(List<Item> items, string text)
        {
            var shown = items.Where(i => string.Equals(i.Text, text, System.StringComparison.OrdinalIgnoreCase)).ToList();
            if (shown.Count == 0)
                shown = items.Where(i => i.Text.IndexOf(text, System.StringComparison.OrdinalIgnoreCase) >= 0).ToList();
            Item top = null;
            foreach (var item in shown)
                if (top == null || DrawnOver(item.Element, top.Element))
                    top = item;
            return top;
        }

        /// <summary>
        /// Whether a is drawn over b: a's branch is a later child of their nearest common parent (drawn after b's),
        /// and it covers b on the screen.
        /// </summary>
        static bool DrawnOver(Element a, Element b)
        {
            var above = Ancestors(a);
            var below = Ancestors(b);
            int i = 0;
            while (i < above.Count && i < below.Count && above[i] == below[i])
                i++;
            if (i == 0 || i == above.Count || i == below.Count || !(above[i] is VisualElement cover))
                return false;
            var children = ((IElementController)above[i - 1]).LogicalChildren;
            var shown = below.OfType<VisualElement>().LastOrDefault();
            return children.IndexOf(cover) > children.IndexOf(below[i]) && shown != null && OnScreen(cover).IntersectsWith(OnScreen(shown));
        }

        /// <summary>
        /// Where the element is on the page, scroll views' offsets taken off.
        /// </summary>
        static Rectangle OnScreen(VisualElement element)
        {
            double x = 0, y = 0;
            for (Element e = element; e != null && !(e is Page); e = e.Parent)
            {
                if (e is VisualElement visual)
                {
                    x += visual.X;
                    y += visual.Y;
                }
                if (e.Parent is ScrollView scroll)
                {
                    x -= scroll.ScrollX;
                    y -= scroll.ScrollY;
                }
            }
            return new Rectangle(x, y, element.Width, element.Height);
        }

        static List<Element> Ancestors(Element element)
        {
            var chain = new List<Element>();
            for (; element != null; element = element.Parent)
                chain.Insert(0, element);
            return chain;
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
            switch (TapArea(element))
            {
                case View view:
                    if (view.IsEnabled)
                        foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>().Where(g => g.NumberOfTapsRequired == 1).ToList())
                            tap.SendTapped(view);
                    return true;
                case Cell cell:
                    TapRow((ListView)cell.Parent, cell);
                    return true;
            }
            return false;
        }

        /// <summary>
        /// What a tap on the element reaches: the innermost view with a tap gesture, or else the list row holding it.
        /// </summary>
        static Element TapArea(Element element)
        {
            for (; element != null && !(element is Page); element = element.Parent)
            {
                if (element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any(g => g.NumberOfTapsRequired == 1)
                    || element is Cell && element.Parent is ListView)
                    return element;
            }
            return null;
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

        /// <summary>
        /// Adds what the element shows; pictures only when asked for.
        /// </summary>
        static void Walk(Element element, List<Item> items, bool pictures)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return;
            switch (element)
            {
                case Button button when string.IsNullOrEmpty(button.Text):
                    if (pictures)
                        AddPicture(items, button, button.ImageSource);
                    return;
                case Button button:
                    Add(items, button, button.Text, t => "[" + t + "]");
                    return;
                case Image image:
                    if (pictures)
                        AddPicture(items, image, image.Source);
                    return;
                case FFImageLoading.Forms.CachedImage image:
                    if (pictures)
                        AddPicture(items, image, image.Source);
                    return;
                case WebView web:
                    AddWebPage(items, web);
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
                    WalkList(list, items, pictures);
                    return;
                case TextCell cell:
                    Add(items, cell, cell.Text, t => t);
                    Add(items, cell, cell.Detail, t => t);
                    return;
                case ViewCell cell:
                    if (cell.View != null)
                        Walk(cell.View, items, pictures);
                    return;
            }
            var children = ((IElementController)element).LogicalChildren.ToList();
            int start = items.Count;
            foreach (var child in children)
                Walk(child, items, pictures);
            // A switch shows its state beside the text of its row, and the row is toggled by that text.
            var toggle = children.OfType<Switch>().FirstOrDefault(s => s.IsVisible);
            if (toggle != null)
            {
                string row = string.Join(" ", items.Skip(start).Select(i => i.Text));
                items.RemoveRange(start, items.Count - start);
                items.Add(new Item { Element = toggle, Text = row, Line = (row + " [switch: " + (toggle.IsToggled ? "on" : "off") + "]").Trim() });
            }
        }

        /// <summary>
        /// A picture that reacts to a tap and shows no text in its tap area, by its image file's name.
        /// </summary>
        static void AddPicture(List<Item> items, View picture, ImageSource source)
        {
            string file = (source as FileImageSource)?.File ?? (source as UriImageSource)?.Uri?.AbsolutePath;
            var area = picture is Button ? picture : TapArea(picture);
            if (string.IsNullOrEmpty(file) || area == null)
                return;
            var texts = new List<Item>();
            Walk(area, texts, false);
            if (texts.Count == 0)
                Add(items, picture, Path.GetFileNameWithoutExtension(file), t => "[picture: " + t + "]");
        }

        /// <summary>
        /// A web view: its address, then the text of the page it shows with the tags dropped, a line per block.
        /// </summary>
        static void AddWebPage(List<Item> items, WebView web)
        {
            var shown = Platform.GetRenderer(web)?.View as Android.Views.ViewGroup;
            Android.Webkit.WebView page = null;
            for (int i = 0; shown != null && i < shown.ChildCount && page == null; i++)
                page = shown.GetChildAt(i) as Android.Webkit.WebView;
            Add(items, web, page?.Url, t => "[web: " + t + "]");
            string html = Regex.Replace(page?.Html ?? "", "<(script|style|head)\\b.*?</\\1>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            html = Regex.Replace(html, "<(br|/?(p|div|h[1-6]|li|tr|table|ul|ol|body))\\b[^>]*>", "\n", RegexOptions.IgnoreCase);
            foreach (string line in WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", "")).Split('\n'))
                Add(items, web, line, t => "  " + t);
        }

        static void WalkList(ListView list, List<Item> items, bool pictures)
        {
            var controller = (IListViewController)list;
            if (controller.HeaderElement != null)
                Walk(controller.HeaderElement, items, pictures);
            var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            if (list.IsGroupingEnabled)
            {
                for (int g = 0; g < cells.Count; g++)
                {
                    var group = cells.GetGroup(g);
                    if (group.HeaderContent != null)
                        Walk(group.HeaderContent, items, pictures);
                    foreach (Cell cell in group)
                        Walk(cell, items, pictures);
                }
            }
            else
            {
                foreach (Cell cell in cells)
                    Walk(cell, items, pictures);
            }
            if (controller.FooterElement != null)
                Walk(controller.FooterElement, items, pictures);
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
