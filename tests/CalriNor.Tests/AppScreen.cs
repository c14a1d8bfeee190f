using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.Content;
using CalriNor.Droid;
using Launcher;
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
        /// Waits until the page on screen is a T that shows the text.
        /// </summary>
        internal static T WaitForPage<T>(string text) where T : Page =>
            WaitFor(() => PageOnScreen() is T page && Texts(page).Any(t => t.Text == text) ? page : null, typeof(T).Name + " showing \"" + text + "\"");

        /// <summary>
        /// Opens the drawer of the flyout page as a swipe from the edge does.
        /// </summary>
        internal static void OpenDrawer(FlyoutPage master) => OnUiThread(() =>
        {
            ((IElementController)master).SetValueFromRenderer(FlyoutPage.IsPresentedProperty, true);
            return 0;
        });

        /// <summary>
        /// The page the user sees, as the launcher's screen reads it.
        /// </summary>
        internal static Page PageOnScreen() => Screen.PageOnScreen(out _);

        /// <summary>
        /// The visible texts of the element (labels, buttons, entries, list rows and group headers) with the elements
        /// that show them, in tree order; icon glyphs read as {name}, as on the launcher's screen.
        /// </summary>
        internal static List<Screen.Item> Texts(Element element) => Screen.Items(element);

        /// <summary>
        /// The visible texts of the page on screen.
        /// </summary>
        internal static List<string> TextsOnScreen() => Texts(PageOnScreen()).Select(t => t.Text).ToList();

        /// <summary>
        /// Taps the first thing on screen that shows exactly this text (or icon glyph).
        /// </summary>
        internal static void Tap(string text)
        {
            OnUiThread(() =>
            {
                var shown = Texts(PageOnScreen()).FirstOrDefault(t => t.Text == Screen.Clean(text));
                Assert.True(shown != null, "Nothing on screen shows \"" + text + "\".");
                Tap(shown.Element);
                return 0;
            });
        }

        /// <summary>
        /// A tap as the launcher gives it. Call it on the UI thread.
        /// </summary>
        internal static void Tap(Element element) => Assert.True(Screen.Tap(element), "Nothing reacts to a tap there.");

        /// <summary>
        /// Asserts that the expected texts appear in this order among the texts (others may come between).
        /// </summary>
        internal static void AssertInOrder(IList<string> texts, params string[] expected)
        {
            int at = -1;
            foreach (string text in expected)
            {
                int next = texts.Skip(at + 1).ToList().IndexOf(text);
                Assert.True(next >= 0, "\"" + text + "\" does not follow in: " + string.Join(" | ", texts));
                at += next + 1;
            }
        }

        /// <summary>
        /// The intents the app handed to the device after the first count of them.
        /// </summary>
        internal static List<Intent> IntentsAfter(int count)
        {
            lock (Context.StartedIntents)
                return Context.StartedIntents.Skip(count).ToList();
        }
    }
}
