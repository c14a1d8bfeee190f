/*
 * Tests three rules against the shared news server fixture: which page each menu item or row
 * opens, which page a story tap opens, and when the offline store returns a saved reply. The menu
 * test builds a MenuPage on the UI thread and waits for the served list. It then taps the arrows
 * of three groups and checks their rows. The story test fires the home page's click handler for
 * each story and records the page on top of the navigation stack. The store test saves, reads back
 * and lets a copy go stale, restoring the shared refresh setting afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using CalriNor.Common;
using CalriNor.Controls;
using CalriNor.Interface;
using CalriNor.Menu;
using CalriNor.Model;
using CalriNor.Pages;
using Xamarin.Forms;
using Xunit;
using static CalriNor.Tests.AndroidHostTests;
using static CalriNor.Tests.AppScreen;
using MenuItem = CalriNor.Menu.MenuItem;

namespace CalriNor.Tests
{
    /// <summary>
    /// The rules the start jobs rest on: which page a menu item's type opens, which page a story's content type
    /// opens, and when the offline store gives a saved reply back.
    /// </summary>
    [Collection(NewsServerFixture.Name)]
    public class StartRulesTests
    {
        readonly NewsServerFixture server;

        public StartRulesTests(NewsServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void MenuItemTypeSetsThePageItOpens()
        {
            // Removes any menu saved by an earlier run, so an old copy cannot stand in for the
            // menu the fixture serves.
            string cache = Path.Combine(server.Personal, "Bridelin", "MenuFolder");
            if (Directory.Exists(cache))
                Directory.Delete(cache, true);
            // The page is built and filled on the UI thread, and the finished page is handed back
            // to the test.
            var menu = OnUiThread(() =>
            {
                var page = new MenuPage();
                page.SetContents();
                return page;
            });
            // Polls until ItemsSource is a list with more than seven items and snapshots it with
            // ToList. A null result keeps the wait going, and the text names what was awaited.
            var items = WaitFor(() => menu.Menu.ItemsSource is IList<MenuItem> list && list.Count > 7 ? list.ToList() : null, "the served menu");

            // static by id; category, location, subcategory, topic, tag and custom by type; then the fixed items.
            Assert.Equal(new (string, Type)[]
            {
                ("Top News", typeof(HomePage)), ("Photos", typeof(Photos)), ("Videos", typeof(Videos)), ("Live TV", typeof(LiveTV)),
                ("National", typeof(CategoryPage)), ("World", typeof(CategoryPage)), ("Sports", typeof(CategoryPage)), ("राज्य", typeof(CategoryPage)),
                ("Norvale", typeof(LocationPage)), ("Westmarch", typeof(LocationPage)), ("Larkford", typeof(LocationPage)), ("Cricket", typeof(CategoryListing)),
                ("Elections", typeof(TopicDetails)), ("Water", typeof(TopicDetails)), ("E-Paper", typeof(WebViewPage)),
                ("", null), ("About", typeof(AboutUs)), ("Settings", typeof(SettingsPage)), ("Help", typeof(Help)), ("Legal", typeof(Legal)),
                ("Share App", typeof(CategoryPage)), ("Rate App", typeof(CategoryPage)),
            }, items.Select(i => (i.Title, i.TargetType)));

            // A group's rows show once it is expanded (its arrow).
            OnUiThread(() =>
            {
                // Only these three groups are expanded. The arrow is looked for among the texts
                // under the title's parent, not under the title itself.
                foreach (string group in new[] { "National", "Sports", "राज्य" })
                {
                    var title = Texts(menu).First(t => t.Text == group).Element;
                    // The arrow is matched by its cleaned icon glyph text, the same form the menu
                    // row shows.
                    Tap(Texts(title.Parent).First(t => t.Text == Launcher.Screen.Clean(Icon.down_arrorw)).Element);
                }
                // Returns a dummy value because OnUiThread hands a result back.
                return 0;
            });
            // A group counts as expanded once its Count is above zero. Waiting for exactly three
            // means every tap has taken effect before the rows are flattened in group order.
            var groups = WaitFor(() => ((IList<MenuItem>)menu.Menu.ItemsSource).Where(i => i.Count > 0).ToList() is var g && g.Count == 3 ? g : null, "three groups expanded");

            // Rows: location → LocationPage, topic/tag → TopicDetails; a visible row of another type (Cricket, a
            // subcategory) and a hidden subcategory (Courts) → CategoryListing; another hidden row (Ellenmoor) →
            // LocationCategoryIsNotVisible.
            Assert.Equal(new (string, Type)[]
            {
                ("Courts", typeof(CategoryListing)), ("Elections", typeof(TopicDetails)),
                ("Cricket", typeof(CategoryListing)), ("Cup Final", typeof(TopicDetails)),
                ("Larkford", typeof(LocationPage)), ("Ellenmoor", typeof(LocationCategoryIsNotVisible)), ("Water", typeof(TopicDetails)),
            }, groups.SelectMany(g => g).Select(s => (s.name, s.TargetType)));
        }

        [Fact]
        public void StoryContentTypeSetsThePageATapOpens()
        {
            var opened = OnUiThread(() =>
            {
                // Wrapping the home page in a NavigationPage lets the click handler push a page
                // and expose it as CurrentPage.
                var home = new HomePage("");
                var navigation = new NavigationPage(home);
                var pages = new List<Type>();
                foreach (var story in new[] { ("41", "parliament-passes-water-bill"), ("42", "spring-festival-lights-up-old-harbour"),
                    ("43", "ten-moments-from-the-city-marathon"), ("44", "larkford-clinch-the-cup-final"), ("", "high-court-hears-school-fees-case") })
                {
                    // A bare StackLayout is enough as the tapped card, since the handler reads the
                    // story from the sender's BindingContext. The last story has an empty content
                    // type id.
                    var card = new StackLayout { BindingContext = new NewsDetailsModel { content_type_id = story.Item1, slug = story.Item2 } };
                    home.EodListItem_Click(card, EventArgs.Empty);
                    // Each click pushes onto the same stack, so CurrentPage is the page that click
                    // opened.
                    pages.Add(navigation.CurrentPage.GetType());
                }
                return pages;
            });

            // Ids 41 to 44 open StoryDetails, PhotoDetails, PhotoSlider and VideoDetails. The
            // empty id falls back to StoryDetails.
            Assert.Equal(new[] { typeof(StoryDetails), typeof(PhotoDetails), typeof(PhotoSlider), typeof(VideoDetails), typeof(StoryDetails) }, opened);
        }

        [Fact]
        public void SavedReplyComesBackWhileFreshAndNotOnceRefreshDBTimeHasPassed()
        {
            var store = DependencyService.Get<ISessionService>();
            // RefreshDBTime is static and shared, so its value is kept for the finally block.
            int refresh = ServerAPIConfig.RefreshDBTime;
            try
            {
                ServerAPIConfig.RefreshDBTime = 60;
                store.SaveOfflineData("RulesFolder", "reply", "{\"page\":1}");
                // A second save under the same folder and key replaces the first, which the next
                // read confirms.
                store.SaveOfflineData("RulesFolder", "reply", "{\"page\":2}");
                Assert.Equal("{\"page\":2}", store.GetOfflineJsonData("RulesFolder", "reply"));

                // The stamp counts whole seconds: after one, a copy 0 minutes fresh is stale.
                ServerAPIConfig.RefreshDBTime = 0;
                // Waits just over a second so the saved stamp is at least one whole second old.
                Thread.Sleep(1100);
                // An empty string is how the store reports a stale or missing reply.
                Assert.Equal("", store.GetOfflineJsonData("RulesFolder", "reply"));
            }
            finally
            {
                // Restored even if an assertion fails, so other tests see the normal freshness
                // window.
                ServerAPIConfig.RefreshDBTime = refresh;
            }
        }
    }
}
