/*
 * Tests the Android start-up and two custom renderers, running all UI work through OnUiThread,
 * which AppScreen and the other test classes also import. The first test starts MainActivity and
 * reads the Forms page and the renderers attached to its tree. The second builds an ExtendedLabel
 * renderer directly and records its line settings before and after a text change.
 */
using System;
using System.Threading;
using Android.OS;
using Android.Text;
using CalriNor.Controls;
using CalriNor.Droid;
using CalriNor.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace CalriNor.Tests
{
    /// <summary>
    /// The Android start and the renderers, on the stand-in Android host. Work is done on its UI thread.
    /// </summary>
    public class AndroidHostTests
    {
        /// <summary>
        /// Runs the work on the UI thread and blocks the test thread until it has finished. Any
        /// exception is captured and rethrown on the caller's thread, so xUnit reports it as a
        /// failure of the test.
        /// </summary>
        internal static T OnUiThread<T>(Func<T> work)
        {
            T result = default(T);
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                // The finally block sets the event even when the work throws, so the wait below
                // never hangs on an exception.
                new Handler().Post(() =>
                {
                    try
                    {
                        result = work();
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                // If the UI thread has not run the work within 30 seconds, the test fails here.
                // The result and the error are read only after the wait returns.
                Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
            }
            if (error != null)
                throw error;
            return result;
        }

        [Fact]
        public void MainActivityOnCreateShowsFirstpageThroughItsRenderers()
        {
            // StartActivity returns nothing, so the lambda returns 0 only to fit Func<T>.
            OnUiThread(() =>
            {
                Android.App.Application.Context.StartActivity(typeof(MainActivity));
                return 0;
            });
            // The activity's OnCreate was posted before this, so it has run.
            var shown = OnUiThread(() =>
            {
                Page page = Xamarin.Forms.Application.Current.MainPage;
                // The cast chain expects the main page to be a ContentPage whose Content is a
                // StackLayout with the logo label as its first child; any other shape throws, and
                // OnUiThread rethrows that on the test thread.
                View logo = ((StackLayout)((ContentPage)page).Content).Children[0];
                return (Page: page, PageRenderer: Platform.GetRenderer(page), Logo: Platform.GetRenderer(logo) as LabelRenderer);
            });

            Assert.IsType<Firstpage>(shown.Page);
            Assert.IsType<ExtendedPageRender>(shown.PageRenderer);
            // The logo's text is the icon glyph string, read from the native TextView that the
            // LabelRenderer created.
            Assert.Equal(Icon.logo_with_text, shown.Logo.Control.Text);
        }

        [Fact]
        public void ExtendedLabelRenderSetsLinesOnItsTextView()
        {
            var lines = OnUiThread(() =>
            {
                // Forms.Init runs at most once per process, and another test may already have run
                // it.
                if (!Forms.IsInitialized)
                    Forms.Init(Android.App.Application.Context, null);
                var label = new ExtendedLabel { Text = "Budget passes", Lines = 3 };
                var renderer = (ExtendedLabelRender)Platform.CreateRendererWithContext(label, Android.App.Application.Context);
                // MinLines is captured right after creation, before any property change; the text
                // change on the next line then drives the renderer's property-changed path.
                int minLinesAfterElementChanged = renderer.Control.MinLines;
                label.Text = "Budget passes the house";
                return (MinAfterElementChanged: minLinesAfterElementChanged, renderer.Control.MinLines, renderer.Control.MaxLines, renderer.Control.Ellipsize);
            });

            // OnElementChanged: SetLines(3); the first property change: at most 3 lines, at least 1, ending in an ellipsis.
            Assert.Equal(3, lines.MinAfterElementChanged);
            Assert.Equal(1, lines.MinLines);
            Assert.Equal(3, lines.MaxLines);
            Assert.Same(TextUtils.TruncateAt.End, lines.Ellipsize);
        }
    }
}
