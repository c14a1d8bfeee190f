using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Android.Views.InputMethods;
using CalriNor.Common;
using CalriNor.Controls;
using CalriNor.Menu;
using CalriNor.Model;
using CalriNor.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;
using static CalriNor.Tests.AndroidHostTests;
using static CalriNor.Tests.AppScreen;

namespace CalriNor.Tests
{
    /// <summary>
    /// The listing jobs (section fronts, listings, places, galleries, topics, authors, horoscope, search), each from the
    /// launcher activity through MainActivity on the stand-in device against the local news server, and the rules
    /// they were mended for. Expected texts follow from stubs/NewsServer/data: the Ellenmoor cricket stories fill a
    /// second page of each paged list.
    /// </summary>
    [Collection(NewsServerFixture.Name)]
    public class ListingJobsTests
    {
        /// <summary>The oldest Ellenmoor cricket story: the last item of every list the new stories page.</summary>
        const string LastStory = "Ellenmoor finish the first round top of the table";

        readonly NewsServerFixture server;

        public ListingJobsTests(NewsServerFixture server)
        {
            this.server = server;
        }

        /// <summary>
        /// Starts the app without a saved home reply (another test saves a made-up one) and waits for the home screen.
        /// </summary>
        void StartAtHome()
        {
            string home = Path.Combine(server.Personal, "Bridelin", "HomeFolder");
            if (Directory.Exists(home))
                Directory.Delete(home, true);
            Start();
            WaitForPage<HomePage>("LATEST NEWS");
        }

        /// <summary>Opens the drawer with the header's menu icon and taps an item.</summary>
        static void FromDrawer(string item)
        {
            Tap(Icon.icon_menu);
            WaitForPage<MenuPage>(item);
            Tap(item);
        }

        /// <summary>
        /// Moves the vertical scroll view around the text through its native view 80 further towards its end, as a
        /// finger does. Call it on the UI thread.
        /// </summary>
        static int Scroll(string anchor)
        {
            Element e = Texts(PageOnScreen()).First(t => t.Text == anchor).Element;
            while (!(e is ScrollView view && view.Orientation != ScrollOrientation.Horizontal))
                e = e.Parent;
            var scroll = (ScrollView)e;
            var native = Platform.GetRenderer(scroll).View;
            double y = Math.Min(scroll.ContentSize.Height - scroll.Height, scroll.ScrollY + 80);
            native.ScrollTo(0, (int)(y * native.Context.Resources.DisplayMetrics.Density));
            return 0;
        }

        /// <summary>Whether the app has asked the server for an address holding all these parts.</summary>
        bool Requested(params string[] parts)
        {
            lock (server.Requests)
                return server.Requests.Any(r => parts.All(r.Contains));
        }

        /// <summary>Whether a running activity indicator shows in the element.</summary>
        static bool Spinning(Element e) => !(e is VisualElement v && !v.IsVisible)
            && (e is ActivityIndicator a ? a.IsRunning : ((IElementController)e).LogicalChildren.Any(Spinning));

        /// <summary>Scrolls step by step, a moment apart, until the wanted text shows.</summary>
        static void ScrollUntil(string anchor, string wanted)
        {
            for (var deadline = DateTime.UtcNow + AppScreen.Timeout; !OnUiThread(() => TextsOnScreen().Contains(wanted)); Thread.Sleep(200))
            {
                Assert.True(DateTime.UtcNow < deadline, "\"" + wanted + "\" does not show after a scroll: " + string.Join(" | ", OnUiThread(TextsOnScreen)));
                OnUiThread(() => Scroll(anchor));
            }
        }

        /// <summary>Types the word into the search box and presses the keyboard's search key.</summary>
        static void Search(string word) => OnUiThread(() =>
        {
            var entry = Texts(PageOnScreen()).Select(t => t.Element).OfType<Entry>().First();
            ((IElementController)entry).SetValueFromRenderer(Entry.TextProperty, word);
            ((EntryRenderer)Platform.GetRenderer(entry)).Control.OnEditorAction(ImeAction.Search);
            return 0;
        });

        [Fact]
        public void FooterStatesPageShowsItsStoriesAndItsSubMenuStrip()
        {
            StartAtHome();
            Tap(Icon.state_footer);

            // The strip is the children of the menu entry named as the footer's title (राज्य).
            WaitForPage<CategoryPage>("Ellenmoor council approves new bus lanes");
            AssertInOrder(TextsOnScreen(), "राज्य", "LARKFORD", "ELLENMOOR", "WATER");
        }

        [Fact]
        public void CategoryListingShowsTheLeadCardAndPagesItsLatestNews()
        {
            StartAtHome();
            FromDrawer("Cricket");

            // Cricket's lead card (eod2) lists its three lead stories; the latest news leaves out what is shown above.
            WaitForPage<CategoryListing>("LATEST NEWS");
            Assert.Contains("Young bowler named in the national squad", TextsOnScreen());
            Assert.DoesNotContain(LastStory, TextsOnScreen());
            ScrollUntil("LATEST NEWS", LastStory);
        }

        [Fact]
        public void HiddenCityListsItsStoriesAndPagesOnScroll()
        {
            StartAtHome();
            Tap(Icon.state_footer);
            WaitForPage<CategoryPage>("ELLENMOOR");
            Tap("ELLENMOOR");

            WaitForPage<LocationCategoryIsNotVisible>("Ellenmoor ground gets new covers before the winter");
            Assert.DoesNotContain(LastStory, TextsOnScreen());
            ScrollUntil("Ellenmoor flower show in pictures", LastStory);
        }

        [Fact]
        public void CountryPageOffersItsStatesAndAPickShowsTheStateWithItsCities()
        {
            StartAtHome();
            FromDrawer("Norvale");
            var country = WaitForPage<LocationPage>("Select State");

            // The popup's row (the strip's button reads WESTMARCH) turns the same page to the state.
            Tap("Select State");
            Tap("Westmarch");

            Assert.Same(country, WaitForPage<LocationPage>("Select City"));
            WaitForPage<LocationPage>("BREAKING");
        }

        [Fact]
        public void CityFromAnExpandedDrawerGroupShowsItsWeatherAndNearbyStories()
        {
            StartAtHome();
            Tap(Icon.icon_menu);
            WaitForPage<MenuPage>("राज्य");
            OnUiThread(() =>
            {
                var title = Texts(PageOnScreen()).First(t => t.Text == "राज्य").Element;
                Tap(Texts(title.Parent).First(t => t.Text == Launcher.Screen.Clean(Icon.down_arrorw)).Element);
                return 0;
            });
            // The group's row comes before the drawer's own Larkford item.
            WaitForPage<MenuPage>("Ellenmoor");
            Tap("Larkford");

            WaitForPage<LocationPage>("Today's temp in Larkford");
            WaitForPage<LocationPage>("14°C");
            WaitForPage<LocationPage>("NEWS NEAR BY");
        }

        [Fact]
        public void GalleryCategoryPickOnACityOpensThatCategorysPage()
        {
            StartAtHome();
            Tap(Icon.state_footer);
            WaitForPage<CategoryPage>("LARKFORD");
            Tap("LARKFORD");
            WaitForPage<LocationPage>("Larkford opens its new city library");
            ScrollUntil("Larkford opens its new city library", "PHOTO GALLERY");

            Tap("All");
            Tap("Sports");

            // The category page's own photo gallery holds Sports' photos only, not every photo.
            WaitForPage<CategoryPage>("Young bowler named in the national squad");
            ScrollUntil("Young bowler named in the national squad", "PHOTO GALLERY");
            var texts = WaitFor(() => TextsOnScreen() is var t && t.Skip(t.IndexOf("PHOTO GALLERY")).Contains("Ten moments from the city marathon") ? t : null, "Sports' photo gallery");
            Assert.DoesNotContain("Lantern festival lights up the old harbour", texts);
        }

        [Fact]
        public void VideosSectionHeaderOpensTheVideosOfItsCategory()
        {
            StartAtHome();
            Tap(Icon.video_footer);
            WaitForPage<Videos>("VIDEOS");

            // The section's first story is the Westmarch floods video (राज्य).
            Tap("VIDEOS");

            var page = WaitForPage<PhotoVideobycatlocPage>("Westmarch floods: rescue teams at work through the night");
            Assert.DoesNotContain("Highlights: Larkford clinch the cup final in the last over", Texts(page).Select(t => t.Text));
        }

        [Fact]
        public void PhotosMoreOpensThePhotosOfItsCategory()
        {
            StartAtHome();
            FromDrawer("Photos");
            WaitForPage<Photos>("MORE");

            Tap("MORE");

            var page = WaitForPage<PhotoVideobycatlocPage>("Lantern festival lights up the old harbour");
            Assert.DoesNotContain("Ten moments from the city marathon", Texts(page).Select(t => t.Text));
        }

        [Fact]
        public void VideosOfACategoryPageOnScroll()
        {
            StartAtHome();
            Tap(Icon.video_footer);
            WaitForPage<Videos>("VIDEOS");
            ScrollUntil("VIDEOS", "MORE");

            // The first MORE is under Cricket's videos: ten on the first page, two on the next.
            Tap("MORE");

            WaitForPage<PhotoVideobycatlocPage>("Ellenmoor bowl out the leaders for 92");
            Assert.DoesNotContain(LastStory, TextsOnScreen());
            ScrollUntil("Ellenmoor bowl out the leaders for 92", LastStory);
        }

        [Fact]
        public void TrendingTopicListsItsStoriesAndPagesOnScroll()
        {
            StartAtHome();
            ScrollUntil("LATEST NEWS", "County League");

            Tap("County League");

            var topic = WaitForPage<TopicDetails>("Every round of the county cricket league, from the first ball to the final table.");
            Assert.DoesNotContain(LastStory, TextsOnScreen());
            ScrollUntil("NEWS", LastStory);

            // The page after the last comes back empty: the loader goes and no error shows.
            WaitFor(() => Scroll("NEWS") == 0 && Requested("tag-stories?", "start=21"), "the page after the last");
            WaitFor(() => !Spinning(topic), "the loader gone");
            Assert.DoesNotContain(CommonFunctions.ErrorMessage, TextsOnScreen());
        }

        [Fact]
        public void HoroscopeSignShowsItsReading()
        {
            StartAtHome();
            ScrollUntil("LATEST NEWS", "LEO");

            Tap("LEO");

            WaitForPage<HoroscopePage>("Your idea gets noticed; share the credit.");
            Assert.Contains("Tobias Renn", TextsOnScreen());
        }

        [Fact]
        public void VerticalCardGivesTheAdSlotBeforeTheThirdStoryADividerOfItsOwn()
        {
            // The author's and the listings' story card; its ad slots are built while connected.
            var slot = OnUiThread(() =>
            {
                var stories = Enumerable.Range(1, 3).Select(i => new NewsDetailsModel { id = i.ToString(), title = "Story " + i, image = server.Server + i + ".jpg" }).ToList();
                IEnumerable<Element> Tree(Element e) => new[] { e }.Concat(((IElementController)e).LogicalChildren.SelectMany(Tree));
                return Tree(new CardsLibrary().VerticalCard("", null, null, null, stories)).OfType<StackLayout>().Single(s => s.Children.OfType<AdBanner>().Any());
            });

            // The banner, then the divider under it.
            Assert.Equal(2, slot.Children.Count);
        }

        [Fact]
        public void AuthorPageLoadsTheNextPageOnASmallStepDownNearTheEnd()
        {
            StartAtHome();
            FromDrawer("Cricket");
            WaitForPage<CategoryListing>("Young bowler named in the national squad");
            Tap("Young bowler named in the national squad");
            WaitForPage<StoryDetails>("Tobias Renn");
            Tap("Tobias Renn");
            WaitForPage<Auther>("Ellenmoor ground gets new covers before the winter");
            Assert.DoesNotContain(LastStory, TextsOnScreen());

            // Steps of 80, less than the 100 the page counts as a move down, reach its paging check near the end.
            ScrollUntil("Tobias Renn", LastStory);

            // Opened again without a connection, the page shows its saved first page; after a reconnect it pages on.
            StartJobsTests.Back();
            WaitForPage<StoryDetails>("Tobias Renn");
            try
            {
                OfflineReadingTests.Network(false);
                Tap("Tobias Renn");
                WaitForPage<Auther>("Ellenmoor ground gets new covers before the winter");
            }
            finally
            {
                OfflineReadingTests.Network(true);
            }
            ScrollUntil("Tobias Renn", LastStory);
        }

        [Fact]
        public void SearchPagesItsResultsAndItsTabsFilterThem()
        {
            StartAtHome();
            Tap(Icon.search_icon);
            WaitForPage<SearchPage>("Search");

            Search("Ellenmoor");
            WaitForPage<SearchPage>("Ellenmoor ground gets new covers before the winter");
            Assert.DoesNotContain(LastStory, TextsOnScreen());
            ScrollUntil("Ellenmoor flower show in pictures", LastStory);

            Tap("Photos");
            WaitFor(() => TextsOnScreen() is var t && t.Contains("Ellenmoor flower show in pictures") && !t.Contains("Ellenmoor council approves new bus lanes"), "the photo results");

            // Back on the scrolled tab, the same word lists from its first page again.
            Tap("Top News");
            WaitForPage<SearchPage>("Ellenmoor ground gets new covers before the winter");

            // Photos tapped before the Top News reply comes (both asked of the server): that reply stays out of its list.
            int refresh = ServerAPIConfig.RefreshDBTime;
            int asked;
            lock (server.Requests)
                asked = server.Requests.Count;
            try
            {
                ServerAPIConfig.RefreshDBTime = 0;
                OnUiThread(() =>
                {
                    Tap(Texts(PageOnScreen()).First(t => t.Text == "Top News").Element);
                    Tap(Texts(PageOnScreen()).First(t => t.Text == "Photos").Element);
                    return 0;
                });
            }
            finally
            {
                ServerAPIConfig.RefreshDBTime = refresh;
            }
            WaitFor(() => { lock (server.Requests) return server.Requests.Skip(asked).Count(r => r.Contains("level=search")) == 2; }, "both tabs' requests");
            WaitFor(() => TextsOnScreen().Contains("Ellenmoor flower show in pictures"), "the photo results");
            Thread.Sleep(500);
            Assert.DoesNotContain("Ellenmoor council approves new bus lanes", OnUiThread(TextsOnScreen));
        }

        [Fact]
        public void SearchHistoryStartsOnANewDeviceAndLaterResultsAreSaved()
        {
            string folder = Path.Combine(server.Personal, "Bridelin", "SearchFolder");
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
            // A new device: no saved settings, so no caching until the next start applies the server's.
            File.Delete(Path.Combine(server.Personal, "serverConfigModel.txt"));
            ServerAPIConfig.saveDate = "";
            ServerAPIConfig.RefreshDBTime = 0;
            StartAtHome();
            Tap(Icon.search_icon);
            WaitForPage<SearchPage>("Search");
            Search("library");
            WaitForPage<SearchPage>("Larkford opens its new city library");
            // The page records the word on a worker thread once the results show (reading the file here would lock it).
            Thread.Sleep(1000);

            // The header back goes to the recent words, which keep the word searched.
            Tap(Icon.left_arrow);
            WaitForPage<SearchPage>("Recent Searches");
            Assert.Contains("library", TextsOnScreen());

            // At the next start caching is on; a search from the recent words is saved beside the history.
            StartAtHome();
            Tap(Icon.search_icon);
            WaitForPage<SearchPage>("library");
            Tap("library");
            WaitForPage<SearchPage>("Larkford opens its new city library");
            WaitFor(() => Directory.GetFiles(folder, "Top_library_*").Length == 1, "the saved result");
        }
    }
}
