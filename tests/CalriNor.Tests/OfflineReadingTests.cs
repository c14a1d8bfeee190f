using System.IO;
using System.Linq;
using System.Threading;
using CalriNor.Common;
using CalriNor.Interface;
using CalriNor.Pages;
using Plugin.Connectivity;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using Xunit;
using static CalriNor.Tests.AndroidHostTests;
using static CalriNor.Tests.AppScreen;

namespace CalriNor.Tests
{
    /// <summary>
    /// Offline reading: what the app cached while online opens again with the device's connection off (the
    /// launcher's `network off`), and the offline store's freshness rule gives a stale copy back without a connection.
    /// </summary>
    [Collection(NewsServerFixture.Name)]
    public class OfflineReadingTests
    {
        readonly NewsServerFixture server;

        public OfflineReadingTests(NewsServerFixture server)
        {
            this.server = server;
        }

        /// <summary>
        /// Switches the device's connection on the UI thread, where a phone's broadcast raises ConnectivityChanged: the
        /// pages' handlers change views, which the UI thread may be measuring.
        /// </summary>
        internal static void Network(bool on) => OnUiThread(() =>
        {
            CrossConnectivity.SetNetwork(on);
            return 0;
        });

        /// <summary>
        /// Opens the drawer as a swipe from the edge does, taps the item and waits for the page it puts in place.
        /// </summary>
        static void OpenDrawerAndTap(MasterPage master, string item)
        {
            var before = OnUiThread(() => master.Detail);
            OpenDrawer(master);
            WaitFor(() => Texts(PageOnScreen()).Any(t => t.Text == item), item + " in the drawer");
            Tap(item);
            WaitFor(() => master.Detail != before, item + " opened");
        }

        [Fact]
        public void CachedLocationStoryCategoryAndListingOpenWithoutAConnectionAndTheAppKeepsRunning()
        {
            int refresh = ServerAPIConfig.RefreshDBTime;
            foreach (string folder in new[] { "StoryDetailsFolder", "CategoryFolder", "CategoryListingFolder" })
                if (Directory.Exists(Path.Combine(server.Personal, "Bridelin", folder)))
                    Directory.Delete(Path.Combine(server.Personal, "Bridelin", folder), true);
            try
            {
                // Online: the location story, the National category and the Cricket listing are opened, and so cached.
                ServerAPIConfig.RefreshDBTime = 60;
                var main = Start();
                var master = WaitFor(() => Xamarin.Forms.Application.Current.MainPage as MasterPage, "MasterPage");
                WaitForPage<HomePage>("Larkford opens its new city library");
                Tap("Larkford opens its new city library");
                WaitForPage<StoryDetails>("The library has a reading garden and a room for homework clubs.");
                OpenDrawerAndTap(master, "National");
                WaitForPage<CategoryPage>("High court hears parents in school fees case");
                OpenDrawerAndTap(master, "Cricket");
                WaitForPage<CategoryListing>("Young bowler named in the national squad");

                Network(false);
                OpenDrawerAndTap(master, "Cricket");
                WaitForPage<CategoryListing>("Young bowler named in the national squad");
                OpenDrawerAndTap(master, "Top News");
                WaitForPage<HomePage>("Larkford opens its new city library");
                Tap("Larkford opens its new city library");
                var story = WaitForPage<StoryDetails>("The library has a reading garden and a room for homework clubs.");
                WaitFor(() => Texts(story).Any(t => t.Text == "LATEST NEWS"), "the location's cached latest news");
                OpenDrawerAndTap(master, "National");
                var category = WaitForPage<CategoryPage>("High court hears parents in school fees case");

                Assert.Contains("No internet connection", OnUiThread(() => Texts(category).Select(t => t.Text).ToList()));
                Assert.Same(main, OnUiThread(() => CrossCurrentActivity.Current.Activity));
                Assert.False(main.IsFinishing);
            }
            finally
            {
                Network(true);
                ServerAPIConfig.RefreshDBTime = refresh;
            }
        }

        [Fact]
        public void StaleSavedReplyIsStillReadWithoutAConnection()
        {
            var store = DependencyService.Get<ISessionService>();
            int refresh = ServerAPIConfig.RefreshDBTime;
            try
            {
                // A copy 0 minutes fresh is stale a second after it was saved.
                ServerAPIConfig.RefreshDBTime = 0;
                store.SaveOfflineData("OfflineFolder", "reply", "{\"page\":1}");
                Thread.Sleep(1100);

                Network(false);
                Assert.Equal("{\"page\":1}", store.GetOfflineJsonData("OfflineFolder", "reply"));
            }
            finally
            {
                Network(true);
                ServerAPIConfig.RefreshDBTime = refresh;
            }
        }
    }
}
