using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CalriNor.Droid;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using Xunit;
using static CalriNor.Tests.AndroidHostTests;

namespace CalriNor.Tests
{
    /// <summary>
    /// The app on the stand-in device, driven as stubs/Launcher drives it: the launcher activity is started through the
    /// app's context, the page on screen is read on the UI thread, and a tap goes to the gesture recognizer of the view
    /// that shows a text (a button is clicked). Call it from the test thread.
    /// </summary>
    internal static class AppScreen
    {
        internal static readonly TimeSpan Timeout = TimeSpan.FromSeconds(20);

        /// <summary>
        /// Starts the launcher activity (StartActivity, which hands over to MainActivity) and returns the MainActivity
        /// it opened; its App shows Firstpage until the splash swaps MainPage.
        /// </summary>
        internal static MainActivity Start()
        {
            var before = OnUiThread(() => CrossCurrentActivity.Current.Activity);
            OnUiThread(() =>
            {
                Android.App.Application.Context.StartActivity(typeof(StartActivity));
                return 0;
            });
            return WaitFor(() => CrossCurrentActivity.Current.Activity is MainActivity main && main != before ? main : null, "MainActivity on screen");
        }

        /// <summary>
        /// Asks the probe on the UI thread every 50 ms until it gives something (not null, not false); fails after
        /// Timeout. A probe that meets pages the app is changing from another thread is asked again.
        /// </summary>
        internal static T WaitFor<T>(Func<T> probe, string what)
        {
            var deadline = DateTime.UtcNow + Timeout;
            while (true)
            {
                T result = default(T);
                try
                {
                    result = OnUiThread(probe);
                }
                catch (Exception e) when (e is InvalidOperationException || e is ArgumentOutOfRangeException || e is NullReferenceException)
                {
                }
                if (result != null && !(result is bool done && !done))
                    return result;
                if (DateTime.UtcNow > deadline)
                    Assert.Fail("Timed out waiting for " + what + ". On screen: " + OnUiThread(() => PageOnScreen()?.GetType().Name + ": " + string.Join(" | ", TextsOnScreen())));
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// The page the user sees: the top modal page or the main page, down through navigation pages to their
        /// current page; of a flyout page its drawer while that is open, else its detail.
        /// </summary>
        internal static Page PageOnScreen()
        {
            Page page = Xamarin.Forms.Application.Current?.MainPage;
            if (page == null)
                return null;
            var modals = page.Navigation.ModalStack;
            if (modals.Count > 0)
                page = modals[modals.Count - 1];
            while (true)
            {
                if (page is FlyoutPage flyout)
                    page = flyout.IsPresented ? flyout.Flyout : flyout.Detail;
                else if (page is IPageContainer<Page> container && container.CurrentPage != null)
                    page = container.CurrentPage;
                else
                    return page;
            }
        }

        /// <summary>
        /// The visible texts of the element (labels, buttons, list rows and group headers) with the elements that show
        /// them, in tree order.
        /// </summary>
        internal static List<(Element Element, string Text)> Texts(Element element)
        {
            var texts = new List<(Element, string)>();
            Walk(element, texts);
            return texts;
        }

        /// <summary>
        /// The visible texts of the page on screen.
        /// </summary>
        internal static List<string> TextsOnScreen() => Texts(PageOnScreen()).Select(t => t.Text).ToList();

        static void Walk(Element element, List<(Element, string)> texts)
        {
            if (element == null || element is VisualElement visual && !visual.IsVisible)
                return;
            switch (element)
            {
                case Button button:
                    texts.Add((button, button.Text));
                    return;
                case Label label:
                    if (!string.IsNullOrEmpty(label.Text))
                        texts.Add((label, label.Text));
                    return;
                case ListView list:
                    var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
                    Walk((Element)((IListViewController)list).HeaderElement, texts);
                    for (int g = 0; list.IsGroupingEnabled && g < cells.Count; g++)
                    {
                        var group = cells.GetGroup(g);
                        Walk(group.HeaderContent, texts);
                        foreach (Cell cell in group)
                            Walk(cell, texts);
                    }
                    if (!list.IsGroupingEnabled)
                        foreach (Cell cell in cells)
                            Walk(cell, texts);
                    return;
                case ViewCell cell:
                    Walk(cell.View, texts);
                    return;
            }
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
                Walk(child, texts);
        }

        /// <summary>
        /// Taps the first thing on screen that shows exactly this text.
        /// </summary>
        internal static void Tap(string text)
        {
            OnUiThread(() =>
            {
                var shown = Texts(PageOnScreen()).FirstOrDefault(t => t.Text == text);
                Assert.True(shown.Element != null, "Nothing on screen shows \"" + text + "\".");
                Tap(shown.Element);
                return 0;
            });
        }

        /// <summary>
        /// A button is clicked; otherwise the innermost view up from the element with a single-tap recognizer gets the
        /// tap. Call it on the UI thread.
        /// </summary>
        internal static void Tap(Element element)
        {
            if (element is Button button)
            {
                ((IButtonController)button).SendClicked();
                return;
            }
            for (; element != null && !(element is Page); element = element.Parent)
            {
                var taps = (element as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().Where(g => g.NumberOfTapsRequired == 1).ToList();
                if (taps?.Count > 0)
                {
                    foreach (var tap in taps)
                        tap.SendTapped((View)element);
                    return;
                }
            }
            Assert.Fail("Nothing reacts to a tap there.");
        }
    }
}
