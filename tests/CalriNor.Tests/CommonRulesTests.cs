/*
 * Tests shared helpers of the app: HTML stripping, ad lookup by position, the breaking-news
 * carousel and two controls. Only the ad test touches views that need Forms initialised, so only
 * it runs on the UI thread. The carousel and control tests build plain Forms objects on the test
 * thread.
 */
using System.Collections.Generic;
using System.Linq;
using CalriNor.Common;
using CalriNor.Controls;
using CalriNor.Model;
using CalriNor.ViewModel;
using Xamarin.Forms;
using Xunit;
using static CalriNor.Tests.AndroidHostTests;

namespace CalriNor.Tests
{
    /// <summary>
    /// Rules of the app's shared code: text from HTML, ads by position, the carousels and the controls.
    /// </summary>
    public class CommonRulesTests
    {
        /// <summary>
        /// Forms.Init needs the application context; the flag check makes repeat calls across tests
        /// harmless.
        /// </summary>
        static void InitForms()
        {
            if (!Forms.IsInitialized)
                Forms.Init(Android.App.Application.Context, null);
        }

        [Fact]
        public void HtmlBecomesItsTextWithTagsAsSpaces()
        {
            // Tags and the newline act as separators, entities are decoded, and the trailing space
            // is trimmed. For example, "<p>Rain&nbsp;today</p><br/>in\n" yields "Rain today in".
            Assert.Equal("Rain today in Larkford & Ellenmoor",
                CommonFunctions.GetHTMLfreeStringWithSpace("<p>Rain&nbsp;today</p><br/>in\n<b>Larkford</b> &amp; Ellenmoor "));
            // A null input yields an empty string, not an exception.
            Assert.Equal("", CommonFunctions.GetHTMLfreeStringWithSpace(null));
        }

        [Fact]
        public void AdReturnPlacesTheStorysAdOfThatPositionOnly()
        {
            var ads = OnUiThread(() =>
            {
                InitForms();
                // adModels is static, so this list stays in effect for every later AdReturn call
                // in the process.
                CommonFunctions.adModels = new List<AdModel>
                {
                    new AdModel { position = "belowpagination", adTypeSize = "300x250", android_UnitId = "unit-a" },
                    new AdModel { position = "belowthesummary", adTypeSize = "320x50", android_UnitId = "unit-b", iOS_UnitId = "unit-i" },
                };
                // A position with no model ("abovelateststories") still returns a StackLayout,
                // just an empty one.
                return (Summary: (StackLayout)CommonFunctions.AdReturn("belowthesummary"), Pagination: (StackLayout)CommonFunctions.AdReturn("belowpagination"),
                    None: (StackLayout)CommonFunctions.AdReturn("abovelateststories"));
            });

            var banner = Assert.IsType<AdBanner>(Assert.Single(ads.Summary.Children));
            Assert.Equal("unit-b", banner.unitId);
            // The size string "320x50" maps to Standardbanner and "300x250" to MediumRectangle.
            // unitId takes the Android unit id, not the iOS one.
            Assert.Equal(AdBanner.Sizes.Standardbanner, banner.Size);
            // The banner keeps a reference to the StackLayout that holds it.
            Assert.Same(ads.Summary, banner.ParentControl);
            Assert.Equal(AdBanner.Sizes.MediumRectangle, ((AdBanner)ads.Pagination.Children[0]).Size);
            Assert.Empty(ads.None.Children);
        }

        [Fact]
        public void CarouselShowsTheCurrentPageAndASwipeMovesItWithinThePages()
        {
            var pages = new List<HomeModel> { new HomeModel { Title = "First" }, new HomeModel { Title = "Second" } };
            var viewModel = new SwitcherPageViewModel { Pages = pages };
            // The carousel's Content takes as its binding context the entry of Pages at
            // SelectedIndex, starting at 0.
            var carousel = new CarouselMethod().CreateBreakingNewsCarousel();
            carousel.BindingContext = viewModel;
            Assert.Same(pages[0], carousel.Content.BindingContext);

            // Each left-swipe recognizer gets two swipes, but with two pages the index goes from 0
            // to 1 and then stays at 1: it neither wraps nor passes the last page.
            foreach (var swipe in carousel.GestureRecognizers.OfType<SwipeGestureRecognizer>().Where(g => g.Direction == SwipeDirection.Left))
            {
                swipe.SendSwiped(carousel, SwipeDirection.Left);
                swipe.SendSwiped(carousel, SwipeDirection.Left);
            }

            Assert.Equal(1, carousel.SelectedIndex);
            Assert.Same(pages[1], carousel.Content.BindingContext);
            // The selection flows back to the view model's CurrentPage.
            Assert.Same(pages[1], viewModel.CurrentPage);
        }

        [Fact]
        public void ControlsKeepTheirRules()
        {
            var progress = new CircularProgress { Progress = 98 };
            // Progress is capped: 98 + 5 = 103 is stored as 100.
            progress.Progress += 5;
            Assert.Equal(100, progress.Progress);

            var scroll = new ExtendedScrollView();
            double scrolledTo = -1;
            scroll.Scrolled += (s, e) => scrolledTo = e.ScrollY;
            // Setting bounds raises Scrolled with ScrollY equal to the rectangle's Y, here 120.
            scroll.UpdateBounds(new Rectangle(0, 120, 360, 900));
            Assert.Equal(120, scrolledTo);
        }
    }
}
