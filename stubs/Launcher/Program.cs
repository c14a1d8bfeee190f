// Stands in for the Android launcher and the user's hands on the phone: it starts the app's launcher activity,
// prints the screen after each change and plays the user's actions read from standard input. It is not the real
// thing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views.InputMethods;
using Android.Widget;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Application = Xamarin.Forms.Application;
using Button = Xamarin.Forms.Button;
using ListView = Xamarin.Forms.ListView;
using Switch = Xamarin.Forms.Switch;

namespace Launcher
{
    /// <summary>
    /// Commands, one a line: tap &lt;text&gt;, type &lt;text&gt;, search, back, scroll, swipe left|right, pull, toggle &lt;text&gt;,
    /// menu, network off|on, wait &lt;seconds&gt;, quit.
    /// All app work runs on the UI thread; the screen is read there every 50 ms and printed when it changed.
    /// </summary>
    internal static class Program
    {
        static readonly object Output = new object();
        static readonly Handler UiThread = new Handler();
        static string _lastScreen;
        static int _intentsPrinted;
        static int _toastsPrinted;
        static bool _started;

        static void Main()
        {
            Type launcherActivity = typeof(CalriNor.Droid.MainActivity).Assembly.GetTypes()
                .First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            // The device's connection is in place before the app's first request.
            GC.KeepAlive(Plugin.Connectivity.CrossConnectivity.Current);
            OnUiThread(() => Android.App.Application.Context.StartActivity(launcherActivity));
            UiThread.PostDelayed(Watch, 50);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0)
                    continue;
                if (line == "quit")
                    break;
                Print("> " + line);
                if (line == "scroll")
                    Scroll();
                else if (line.StartsWith("wait"))
                {
                    if (double.TryParse(line.Substring(4).Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double seconds))
                        Thread.Sleep(TimeSpan.FromSeconds(seconds));
                    else
                        Print("(wait takes a number of seconds)");
                }
                else
                    OnUiThread(() => Act(line));
            }
            OnUiThread(Check);
            Environment.Exit(0);
        }

        /// <summary>
        /// Runs the action on the UI thread and waits for it. An exception from the app stops it there, as on a
        /// device.
        /// </summary>
        static void OnUiThread(Action action)
        {
            using (var done = new ManualResetEventSlim())
            {
                UiThread.Post(() =>
                {
                    try
                    {
                        action();
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                done.Wait();
            }
        }

        static void Watch()
        {
            try
            {
                Check();
            }
            catch (Exception e) when (e is InvalidOperationException || e is ArgumentOutOfRangeException)
            {
                // The app changed a page from another thread while it was read; the next look reads it again.
            }
            UiThread.PostDelayed(Watch, 50);
        }

        /// <summary>
        /// Prints the screen when it changed, and what the device handed to other apps or toasted since the
        /// last look; leaves when the app has no activity left on screen.
        /// </summary>
        static void Check()
        {
            bool onScreen = CrossCurrentActivity.Current.Activity != null;
            _started |= onScreen;
            bool left = _started && !onScreen;
            string screen = left ? _lastScreen : Screen.Render();
            if (screen != _lastScreen)
            {
                _lastScreen = screen;
                Print(screen);
            }
            List<Intent> intents;
            lock (Context.StartedIntents)
                intents = Context.StartedIntents.ToList();
            for (; _intentsPrinted < intents.Count; _intentsPrinted++)
                Print("[handed to another app] " + intents[_intentsPrinted]);
            List<string> toasts;
            lock (Toast.Shown)
                toasts = Toast.Shown.ToList();
            for (; _toastsPrinted < toasts.Count; _toastsPrinted++)
                Print("[toast] " + toasts[_toastsPrinted]);
            if (left)
            {
                Print("--- the app left the screen ---");
                Environment.Exit(0);
            }
        }

        static void Print(string text)
        {
            lock (Output)
                Console.WriteLine(text);
        }

        static void Act(string line)
        {
            int space = line.IndexOf(' ');
            string command = space < 0 ? line : line.Substring(0, space);
            string argument = space < 0 ? "" : line.Substring(space + 1).Trim();
            switch (command)
            {
                case "tap":
                    Tap(argument);
                    break;
                case "type":
                    Type(argument);
                    break;
                case "search":
                    Search();
                    break;
                case "back":
                    CrossCurrentActivity.Current.Activity?.OnBackPressed();
                    break;
                case "menu":
                    Menu();
                    break;
                case "network" when argument == "off" || argument == "on":
                    Plugin.Connectivity.CrossConnectivity.SetNetwork(argument == "on");
                    break;
                case "swipe" when argument == "left" || argument == "right":
                    Swipe(argument == "left" ? SwipeDirection.Left : SwipeDirection.Right);
                    break;
                case "pull":
                    Pull();
                    break;
                case "toggle":
                    Toggle(argument);
                    break;
                default:
                    Print("(unknown command; use tap, type, search, back, scroll, swipe left, swipe right, pull, toggle, menu, network off, network on, wait, quit)");
                    break;
            }
            Check();
        }

        static List<Screen.Item> ItemsOnScreen() => Screen.Items(Screen.PageOnScreen(out _));

        /// <summary>
        /// Taps the visible thing showing the text (an exact match first, else one containing it) that is drawn on
        /// top, else the first.
        /// </summary>
        static void Tap(string text)
        {
            var item = Screen.Find(ItemsOnScreen(), text);
            if (item == null)
                Print("(nothing on screen shows \"" + text + "\")");
            else if (!Screen.Tap(item.Element))
                Print("(\"" + item.Text + "\" does not react to a tap)");
        }

        /// <summary>
        /// The entry the keyboard types into: the focused one, else the first on screen, which then takes focus.
        /// </summary>
        static InputView FocusedEntry()
        {
            var entries = ItemsOnScreen().Select(i => i.Element).OfType<InputView>().ToList();
            var entry = entries.FirstOrDefault(e => e.IsFocused) ?? entries.FirstOrDefault();
            if (entry == null)
                Print("(no entry on screen)");
            else if (!entry.IsFocused)
                entry.Focus();
            return entry;
        }

        /// <summary>
        /// The keyboard adds the text to what the entry's text field shows, and the field reports its new text to
        /// the element.
        /// </summary>
        static void Type(string text)
        {
            var entry = FocusedEntry();
            if (entry == null)
                return;
            var renderer = Platform.GetRenderer(entry);
            FormsEditText field = (renderer as EntryRenderer)?.Control ?? (renderer as EditorRenderer)?.Control;
            string shown = field != null ? field.Text : entry.Text ?? "";
            BindableProperty property = entry is Editor ? Editor.TextProperty : Entry.TextProperty;
            ((IElementController)entry).SetValueFromRenderer(property, shown + text);
        }

        /// <summary>
        /// The keyboard's search key: the entry's text field gets the Search editor action.
        /// </summary>
        static void Search()
        {
            var entry = FocusedEntry();
            if (entry == null)
                return;
            if (Platform.GetRenderer(entry) is EntryRenderer renderer)
                renderer.Control.OnEditorAction(ImeAction.Search);
            else
                Print("(the keyboard of this field has no search key)");
        }

        /// <summary>
        /// Scrolls the innermost vertical scroll view on screen to the end it has now, through its native view, which tells
        /// the scroll view where it now is: as a fling does, in steps that shrink towards the end, each given the time
        /// the app's scroll handlers take (a fifth of a second). Runs on the input thread; each step on the UI thread.
        /// </summary>
        static void Scroll()
        {
            ScrollView innermost = null;
            OnUiThread(() => innermost = InnermostScrollView());
            if (innermost == null)
            {
                Print("(nothing on screen scrolls)");
                return;
            }
            double end = 0, y = 0;
            OnUiThread(() =>
            {
                end = Math.Max(0, innermost.ContentSize.Height - innermost.Height);
                y = innermost.ScrollY;
            });
            while (y < end)
            {
                y = Math.Min(end, y + Math.Max(60, (end - y) / 3));
                OnUiThread(() =>
                {
                    if (Platform.GetRenderer(innermost)?.View is Android.Views.View native)
                        native.ScrollTo(0, (int)(y * native.Context.Resources.DisplayMetrics.Density));
                    else
                        ((IScrollViewController)innermost).SetScrolledPosition(0, y);
                });
                Thread.Sleep(200);
            }
            OnUiThread(Check);
        }

        static ScrollView InnermostScrollView()
        {
            ScrollView innermost = null;
            int depth = -1;
            foreach (var item in ItemsOnScreen())
            {
                for (Element e = item.Element; e != null; e = e.Parent)
                {
                    if (e is ScrollView scroll && scroll.Orientation != ScrollOrientation.Horizontal)
                    {
                        int level = 0;
                        for (Element up = scroll; up != null; up = up.Parent)
                            level++;
                        if (level > depth)
                        {
                            innermost = scroll;
                            depth = level;
                        }
                        break;
                    }
                }
            }
            return innermost;
        }

        /// <summary>
        /// A swipe across the screen: the first view on screen that takes a swipe in that direction gets it; else a
        /// page of a carousel moves to the next (left) or previous (right) page, as its pager does.
        /// </summary>
        static void Swipe(SwipeDirection direction)
        {
            Page page = Screen.PageOnScreen(out _);
            foreach (var view in Screen.Visible(page).OfType<View>())
            {
                var swipe = view.GestureRecognizers.OfType<SwipeGestureRecognizer>().FirstOrDefault(g => g.Direction.HasFlag(direction));
                if (swipe != null)
                {
                    swipe.SendSwiped(view, direction);
                    return;
                }
            }
            if (page is ContentPage content && page.Parent is CarouselPage carousel)
            {
                int index = carousel.Children.IndexOf(content) + (direction == SwipeDirection.Left ? 1 : -1);
                if (index >= 0 && index < carousel.Children.Count)
                    carousel.CurrentPage = carousel.Children[index];
            }
            else
                Print("(nothing on screen takes a swipe)");
        }

        /// <summary>
        /// Pulls down the first pull-to-refresh layout on screen.
        /// </summary>
        static void Pull()
        {
            var layout = Screen.Visible(Screen.PageOnScreen(out _)).OfType<Refractored.XamForms.PullToRefresh.PullToRefreshLayout>().FirstOrDefault();
            if (layout == null)
                Print("(nothing on screen refreshes on a pull)");
            else if (!layout.IsPullToRefreshEnabled)
                Print("(this page's pull-to-refresh is switched off)");
            else
                layout.Pull();
        }

        /// <summary>
        /// Flips the switch on the row that shows the text, as the native switch reports a finger's flip.
        /// </summary>
        static void Toggle(string text)
        {
            var toggle = Screen.Find(ItemsOnScreen().Where(i => i.Element is Switch).ToList(), text)?.Element as Switch;
            if (toggle == null)
                Print("(no switch on screen beside \"" + text + "\")");
            else if (toggle.IsEnabled)
                ((IElementController)toggle).SetValueFromRenderer(Switch.IsToggledProperty, !toggle.IsToggled);
        }

        /// <summary>
        /// Opens the drawer of the flyout page on screen, as a swipe from the edge does.
        /// </summary>
        static void Menu()
        {
            Page page = Application.Current?.MainPage;
            if (page?.Navigation.ModalStack.Count == 0 && page is FlyoutPage flyout)
                ((IElementController)flyout).SetValueFromRenderer(FlyoutPage.IsPresentedProperty, true);
            else
                Print("(this screen has no drawer)");
        }
    }
}
