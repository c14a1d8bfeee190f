/*
 * Runs the app's start-up and navigation jobs through the launched activity, and checks what
 * reaches the screen, the offline store and the outgoing intents. Most tests begin with
 * StartWithNothingCached, which clears the home folder of the offline store so the splash has to
 * ask the server, and then waits for the MasterPage. Reads and actions on views go through
 * OnUiThread, while WaitFor and WaitForPage hold the test until a condition or a page with a given
 * text appears. Drawer items, footer icons and back presses are driven the way a user would, and
 * the texts seen are compared in order against the server data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Android.Content;
using CalriNor.Common;
using CalriNor.Controls;
using CalriNor.Droid;
using CalriNor.Interface;
using CalriNor.Model;
using CalriNor.Pages;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;
using static CalriNor.Tests.AndroidHostTests;
using static CalriNor.Tests.AppScreen;

namespace CalriNor.Tests
{
    /// <summary>
    /// The jobs from the start (splash, home screen, left menu, footer, back, share, rate and help), each through the
    /// launcher activity and MainActivity on the stand-in device against the local news server. Expected texts
    /// follow from stubs/NewsServer/data.
    /// </summary>
    [Collection(NewsServerFixture.Name)]
    public class StartJobsTests
    {
        /// <summary>
        /// The four section keys the splash asks for, in the order the reply must keep them.
        /// </summary>
        static readonly string[] HomeKeys = { "breaking_news", "eod_home", "recommeded_for_you_home", "small_vertical_engage_home_1" };

        readonly NewsServerFixture server;

        public StartJobsTests(NewsServerFixture server)
        {
            this.server = server;
        }

        /// <summary>
        /// Starts the app with no home reply in the offline store and waits for the MasterPage the splash opens.
        /// </summary>
        MasterPage StartWithNothingCached()
        {
            // Only the HomeFolder under the app's Bridelin folder is removed. Other cached folders
            // stay in place.
            string home = Path.Combine(server.Personal, "Bridelin", "HomeFolder");
            if (Directory.Exists(home))
                Directory.Delete(home, true);
            Start();
            // MainPage is waited on until it is a MasterPage, and that page is returned for
            // opening the drawer.
            return WaitFor(() => Xamarin.Forms.Application.Current.MainPage as MasterPage, "MasterPage");
        }

        /// <summary>
        /// Back calls the current activity's OnBackPressed on the UI thread, as the hardware key
        /// does. The 0 only gives OnUiThread a value to return.
        /// </summary>
        internal static void Back() => OnUiThread(() =>
        {
            CrossCurrentActivity.Current.Activity.OnBackPressed();
            return 0;
        });

        [Fact]
        public void SplashWithNothingCachedAsksForTheHomeSectionsAndOpensMasterPageWithTheReply()
        {
            // The server's setting (data/config.json), which a start with saved settings loads: a cached reply stays
            // fresh for an hour.
            ServerAPIConfig.RefreshDBTime = 60;
            var master = StartWithNothingCached();

            Assert.IsType<HomePage>(OnUiThread(() => ((NavigationPage)master.Detail).RootPage));
            // The static CommonFunctions.objcHomePageModel holds the reply that MasterPage opened
            // with.
            Assert.Equal(HomeKeys, CommonFunctions.objcHomePageModel.sectionsModel.Select(s => s.key));
            // The offline save can end after MasterPage shows, so the test waits until
            // GetSaveHomeoffData gives a model.
            var cached = WaitFor(() => DependencyService.Get<ISessionService>().GetSaveHomeoffData(), "the home reply in the offline store");
            Assert.Equal(HomeKeys, cached.sectionsModel.Select(s => s.key));
            // Index 1 is eod_home, and its first story is the lead story.
            Assert.Equal("Parliament passes new water bill after long night debate", cached.sectionsModel[1].data[0].title);
        }

        [Fact]
        public void SplashWithTheHomeReplyCachedOpensWithIt()
        {
            // A saved home reply, fresh for the server's hour: MasterPage opens with it, and the server's stories
            // (which a request would bring) do not show.
            ServerAPIConfig.RefreshDBTime = 60;
            // One eod section with one story. A reply from the server would show four sections and
            // other titles instead.
            var saved = new HomePageModel
            {
                status = "success",
                sectionsModel = new List<SectionsModel>
                {
                    new SectionsModel { key = "eod_home", card_type = "eod", eodtype = "eod1", data = new List<NewsDetailsModel> { new NewsDetailsModel { id = "1", title = "Saved lead story", content_type_id = "41" } } }
                }
            };
            // The reply is stored before Start, so the splash finds it fresh under the 60-minute
            // rule set above.
            DependencyService.Get<ISessionService>().SaveHomeoffData(saved);

            Start();
            // The pattern variable t carries the screen's texts out of the condition once they
            // hold the saved title.
            var texts = WaitFor(() => TextsOnScreen() is var t && t.Contains("Saved lead story") ? t : null, "the saved lead story");

            Assert.Equal("Saved lead story", CommonFunctions.objcHomePageModel.sectionsModel.Single().data.Single().title);
            // The server's lead title is absent, which shows that no request replaced the saved
            // reply on screen.
            Assert.DoesNotContain("Parliament passes new water bill after long night debate", texts);
        }

        [Fact]
        public void HomeShowsTheSectionCardsAndLoadsMoreOnScroll()
        {
            StartWithNothingCached();
            // The test waits for a HomePage that shows the LATEST NEWS header and keeps its texts
            // for the order check below.
            var first = WaitFor(() => PageOnScreen() is HomePage page && Texts(page).Any(t => t.Text == "LATEST NEWS") ? Texts(page) : null, "the home sections");

            // The breaking news ticker, the lead story card (lead stories first), recommended (most viewed first) and
            // the latest news (newest first).
            AssertInOrder(first.Select(t => t.Text).ToList(), "BREAKING", "NEWS",
                "Parliament passes new water bill after long night debate", "Larkford opens its new city library", "Ministers meet for two days of climate talks",
                "RECOMMENDED FOR YOU", "Highlights: Larkford clinch the cup final in the last over", "Westmarch floods: rescue teams at work through the night",
                "Lantern festival lights up the old harbour", "Parliament passes new water bill after long night debate",
                "LATEST NEWS", "Parliament passes new water bill after long night debate", "Westmarch floods: rescue teams at work through the night",
                "High court hears parents in school fees case", "Lantern festival lights up the old harbour");

            // The user scrolls to the bottom: the native view moves in steps and tells the scroll view where it is.
            var scroll = OnUiThread(() =>
            {
                // The walk starts at the header's element and climbs parents until it reaches the
                // enclosing ScrollView.
                Element e = first.First(t => t.Text == "LATEST NEWS").Element;
                while (!(e is ScrollView))
                    e = e.Parent;
                return (ScrollView)e;
            });
            // Two moves are made, first to 60 units short of the end and then to the end itself,
            // so the native view reports two positions as a finger's scroll does.
            foreach (int step in new[] { 60, 0 })
            {
                OnUiThread(() =>
                {
                    var native = Platform.GetRenderer(scroll).View;
                    // end is the furthest offset in Forms units. With a content height of 3000 and
                    // a view height of 800 it is 2200, and it never drops below 0 when the content
                    // is shorter than the view.
                    double end = Math.Max(0, scroll.ContentSize.Height - scroll.Height);
                    // Native scrolling takes pixels, so the offset is scaled by the density. At
                    // density 2, the step of 60 gives (2200 - 60) * 2 = 4280.
                    native.ScrollTo(0, (int)((end - step) * native.Context.Resources.DisplayMetrics.Density));
                    return 0;
                });
                // Half a second between moves lets each scroll position reach the ScrollView
                // before the next one.
                Thread.Sleep(500);
            }
            // The TRENDING header appears only once the next page of sections has loaded.
            var more = WaitFor(() => TextsOnScreen() is var t && t.Contains("TRENDING") ? t : null, "the next page of the home sections");

            // The second page follows LATEST NEWS: opinion with its author and title, horoscope
            // from the first sign to the last, and the trending topics.
            AssertInOrder(more, "LATEST NEWS", "OPINION", "Mira Holloway", "Opinion: why our towns need more trees",
                "HOROSCOPE", "ARIES", "PISCES", "TRENDING", "Elections", "Climate");
        }

        [Fact]
        public void TapOnAStoryOpensItsDetails()
        {
            StartWithNothingCached();
            WaitForPage<HomePage>("Ministers meet for two days of climate talks");

            Tap("Ministers meet for two days of climate talks");

            // The story's body text, not its title, shows that StoryDetails loaded the story's
            // content.
            WaitForPage<StoryDetails>("Delegates hope to agree on a shared plan for cleaner ports.");
        }

        [Fact]
        public void LeftMenuShowsTheServersItemsAndTheFixedOnesAndEachTypeOpensItsPage()
        {
            var master = StartWithNothingCached();
            WaitForPage<HomePage>("LATEST NEWS");
            // The menu icon opens the drawer. The test waits until the last fixed item, Rate App,
            // shows on the MenuPage.
            Tap(Icon.icon_menu);
            var menu = WaitFor(() => PageOnScreen() is CalriNor.Menu.MenuPage page && Texts(page).Any(t => t.Text == "Rate App") ? Texts(page) : null, "the menu");

            // Only ExtendedLabels bound to a MenuItem count, which leaves arrows and other texts
            // out. The server's 15 items come first, then the six fixed ones.
            Assert.Equal(new[] { "Top News", "Photos", "Videos", "Live TV", "National", "World", "Sports", "राज्य", "Norvale", "Westmarch", "Larkford",
                "Cricket", "Elections", "Water", "E-Paper", "About", "Settings", "Help", "Legal", "Share App", "Rate App" },
                menu.Where(t => t.Element is ExtendedLabel && t.Element.BindingContext is CalriNor.Menu.MenuItem).Select(t => t.Text));

            // Menu item (its type) → the page MasterPage builds with the item's arguments, and a text that shows them.
            var items = new (string Item, Type Page, string Shows)[]
            {
                ("Photos", typeof(Photos), "Lantern festival lights up the old harbour"),
                ("Videos", typeof(Videos), "Highlights: Larkford clinch the cup final in the last over"),
                ("Live TV", typeof(LiveTV), null),
                ("Top News", typeof(HomePage), "LATEST NEWS"),
                ("National", typeof(CategoryPage), "High court hears parents in school fees case"),
                ("Westmarch", typeof(LocationPage), "Ellenmoor council approves new bus lanes"),
                ("Cricket", typeof(CategoryListing), "Young bowler named in the national squad"),
                ("Elections", typeof(TopicDetails), "Candidates, polls and results from every vote in the country."),
                ("E-Paper", typeof(WebViewPage), "E-Paper"),
            };
            // Each pass remembers the current Detail, so a page counts only when Detail changes
            // and its root page has the expected type.
            foreach (var item in items)
            {
                var before = OnUiThread(() => master.Detail);
                OpenDrawer(master);
                Tap(item.Item);
                var page = WaitFor(() => master.Detail != before && ((NavigationPage)master.Detail).RootPage is Page root && root.GetType() == item.Page ? root : null, item.Item + " → " + item.Page.Name);
                // A null Shows, as for Live TV, skips the text check.
                if (item.Shows != null)
                    WaitFor(() => Texts(page).Any(t => t.Text == item.Shows), item.Item + " showing \"" + item.Shows + "\"");
            }
            // The E-Paper page's WebView must load the server's pages/epaper address.
            var web = WaitFor(() => FindWebView(((NavigationPage)master.Detail).RootPage), "the E-Paper's web view");
            Assert.Equal(server.Server + "pages/epaper", ((UrlWebViewSource)web.Source).Url);
        }

        /// <summary>
        /// The search goes depth first through the logical children and returns the first WebView
        /// found, or null when there is none.
        /// </summary>
        static WebView FindWebView(Element element) => element as WebView
            ?? ((IElementController)element).LogicalChildren.Select(FindWebView).FirstOrDefault(w => w != null);

        [Fact]
        public void LeftMenuGroupExpandsAndCollapsesAndItsRowsOpenTheirPages()
        {
            var master = StartWithNothingCached();
            WaitForPage<HomePage>("LATEST NEWS");
            OpenDrawer(master);
            WaitForPage<CalriNor.Menu.MenuPage>("National");

            // Tapping the title opens the category page, so the arrow beside it is tapped instead.
            TapArrowOf("National");
            var expanded = WaitFor(() => TextsOnScreen() is var t && t.Contains("Courts") ? t : null, "National expanded");
            // The group's rows appear between National and the next top item, World.
            AssertInOrder(expanded, "National", "Courts", "Elections", "World");

            // A row of the group: Courts, a subcategory not visible on front, opens its listing.
            Tap("Courts");
            // Courts opens a CategoryListing, although its category is hidden on front.
            WaitForPage<CategoryListing>("High court hears parents in school fees case");

            OpenDrawer(master);
            TapArrowOf("National");
            // The group counts as collapsed once Courts is gone from the MenuPage.
            WaitFor(() => PageOnScreen() is CalriNor.Menu.MenuPage page && !Texts(page).Any(t => t.Text == "Courts"), "National collapsed");
        }

        /// <summary>
        /// Taps the arrow beside a group's title in the drawer.
        /// </summary>
        static void TapArrowOf(string group) => OnUiThread(() =>
        {
            var title = Texts(PageOnScreen()).First(t => t.Text == group).Element;
            // The arrow is a text beside the title inside the title's parent. Each Icon value goes
            // through Clean to match the text as the screen reports it, and either arrow direction
            // is accepted, so the same helper expands and collapses.
            var arrow = Texts(title.Parent).First(t => t.Text == Launcher.Screen.Clean(Icon.down_arrorw) || t.Text == Launcher.Screen.Clean(Icon.up_arrow)).Element;
            Tap(arrow);
            return 0;
        });

        [Fact]
        public void FooterOpensVideosHomeStatesEPaperAndLiveTv()
        {
            StartWithNothingCached();
            WaitForPage<HomePage>("LATEST NEWS");

            // Videos is left through the home icon, while the state and E-Paper pages are left
            // with Back. Each of these routes must land on home again.
            Tap(Icon.video_footer);
            WaitForPage<Videos>("Highlights: Larkford clinch the cup final in the last over");
            Tap(Icon.home_deactive);
            WaitForPage<HomePage>("LATEST NEWS");

            Tap(Icon.state_footer);
            WaitForPage<CategoryPage>("Ellenmoor council approves new bus lanes");
            Back();
            WaitForPage<HomePage>("LATEST NEWS");

            Tap(Icon.epaper_deactive);
            WaitFor(() => PageOnScreen() as WebViewPage, "WebViewPage");
            Back();
            WaitForPage<HomePage>("LATEST NEWS");

            Tap(Icon.live_tv_deactive);
            WaitFor(() => PageOnScreen() as LiveTV, "LiveTV");
        }

        [Fact]
        public void EPaperShowsThePageAtItsAddress()
        {
            StartWithNothingCached();
            WaitForPage<HomePage>("LATEST NEWS");

            Tap(Icon.epaper_deactive);

            var epaper = WaitForPage<WebViewPage>("Today's printed pages are not available in this local copy.");
            // The page lists the server's epaper address among its texts, besides the fallback
            // message.
            Assert.Contains(server.Server + "epaper", OnUiThread(() => Texts(epaper).Select(t => t.Text).ToList()));
        }

        [Fact]
        public void LiveTvPlaysTheAddressFromTheServersConfigurationFromTheNextStart()
        {
            // The first start saves the server's configuration; the next start loads it.
            StartWithNothingCached();
            WaitForPage<HomePage>("LATEST NEWS");
            // The second start keeps the offline store and the saved settings from the first
            // start.
            Start();
            WaitForPage<HomePage>("LATEST NEWS");

            Tap(Icon.live_tv_deactive);

            var live = WaitForPage<LiveTV>("The live channel is off the air in this local copy.");
            // The live page's texts include the server's pages/live address.
            Assert.Contains(server.Server + "pages/live", OnUiThread(() => Texts(live).Select(t => t.Text).ToList()));
        }

        /// <summary>
        /// Starts the app and opens the drawer's item; returns its page once it shows the text.
        /// </summary>
        T OpenFromMenu<T>(string item, string text) where T : Page
        {
            // The helper clears the cached home reply, opens the drawer, and waits for the item to
            // show before tapping it.
            var master = StartWithNothingCached();
            WaitForPage<HomePage>("LATEST NEWS");
            OpenDrawer(master);
            WaitForPage<CalriNor.Menu.MenuPage>(item);
            Tap(item);
            return WaitForPage<T>(text);
        }

        [Fact]
        public void AboutShowsTheServersAboutPage() =>
            OpenFromMenu<AboutUs>("About", "We are a small news team that reports on the country, the world, sport and the towns of Westmarch.");

        [Fact]
        public void LegalShowsTheServersTermsAndPrivacy()
        {
            var legal = OpenFromMenu<Legal>("Legal", "Terms of use");
            AssertInOrder(OnUiThread(() => Texts(legal).Select(t => t.Text).ToList()), "Terms of use",
                "The stories in this app are for personal reading. Do not copy them for sale.", "Privacy",
                "We keep no personal data beyond the notification settings of your device.");
        }

        [Fact]
        public void SettingsShowTheServersSwitchesAndTheServerKeepsAFlip()
        {
            var settings = OpenFromMenu<SettingsPage>("Settings", "National");
            // Switch rows are keyed by their label text: the sound switch comes first, then one
            // row per category.
            var rows = OnUiThread(() => Texts(settings).Where(t => t.Element is Switch).ToDictionary(t => t.Text, t => (Switch)t.Element));
            Assert.Equal(new[] { "Notification Sound:", "National", "World", "Sports", "राज्य" }, rows.Keys);
            // Every switch starts on, as the server's settings for this device hold.
            Assert.All(rows.Values, s => Assert.True(s.IsToggled));

            // A finger flips National off: the native switch reports it to the element.
            OnUiThread(() =>
            {
                ((IElementController)rows["National"]).SetValueFromRenderer(Switch.IsToggledProperty, false);
                return 0;
            });
            using (var client = new System.Net.Http.HttpClient())
                WaitFor(() => Newtonsoft.Json.Linq.JObject.Parse(client.GetStringAsync(server.Server + "mobileservice/set-device-notification-settings.php?device_id=" + CommonFunctions.FCMDeviceToken).Result)
                    ["categoryDetails"].Any(c => (string)c["name"] == "National" && (string)c["flag"] == "0"), "the server to keep National off");
            Back();
            WaitForPage<HomePage>("LATEST NEWS");
            OpenDrawer((MasterPage)OnUiThread(() => Xamarin.Forms.Application.Current.MainPage));
            Tap("Settings");

            // A new SettingsPage instance, reopened from the drawer, must show National off as
            // read back from the server.
            WaitFor(() => PageOnScreen() is SettingsPage page && page != settings && Texts(page).Any(t => t.Text == "National" && t.Element is Switch s && !s.IsToggled), "Settings reopened with National off");
        }

        [Fact]
        public void BackGoesHomeFromAnotherRootPageAndTwiceOnHomeLeavesTheApp()
        {
            var master = StartWithNothingCached();
            // The first activity is kept so the test can check later that it finishes and is
            // replaced.
            var main = OnUiThread(() => CrossCurrentActivity.Current.Activity);
            WaitForPage<HomePage>("LATEST NEWS");
            OpenDrawer(master);
            WaitForPage<CalriNor.Menu.MenuPage>("Videos");
            Tap("Videos");
            WaitForPage<Videos>("Highlights: Larkford clinch the cup final in the last over");

            Back();
            WaitForPage<HomePage>("LATEST NEWS");
            // The toast count before the second Back lets the assertion look only at the toasts
            // that this press raised.
            int toasts;
            lock (Android.Widget.Toast.Shown)
                toasts = Android.Widget.Toast.Shown.Count;
            // The first Back on home only raises the exit toast and leaves the activity running.
            Back();
            lock (Android.Widget.Toast.Shown)
                Assert.Equal(new[] { "Click again to exit" }, Android.Widget.Toast.Shown.Skip(toasts));
            Assert.False(main.IsFinishing);
            // A further Back right after the toast finishes MainActivity.
            Back();

            Assert.True(main.IsFinishing);
            Assert.NotSame(main, OnUiThread(() => CrossCurrentActivity.Current.Activity));
        }

        [Fact]
        public void ShareAppAndRateAppHandTheChooserAndTheStoreToTheDevice()
        {
            var master = StartWithNothingCached();
            WaitForPage<HomePage>("LATEST NEWS");
            var detail = OnUiThread(() => master.Detail);
            OpenDrawer(master);
            WaitForPage<CalriNor.Menu.MenuPage>("Share App");
            // Intents recorded earlier are counted, so only the two raised by the taps are
            // checked.
            int count = IntentsAfter(0).Count;

            Tap("Share App");
            Tap("Rate App");

            var intents = IntentsAfter(count);
            Assert.Equal(2, intents.Count);
            Assert.Equal(Intent.ActionChooser, intents[0].Action);
            // The chooser intent carries the app name and the store link as its share text, and
            // the app name as its title.
            Assert.Contains("android.intent.extra.TEXT=Bridelin\nhttps://play.google.com/store/apps/details?id=com.example.news&hl=en", intents[0].ToString());
            Assert.Contains("android.intent.extra.TITLE=Bridelin", intents[0].ToString());
            Assert.Equal(Intent.ActionView, intents[1].Action);
            // Rate App opens the app's own store entry as a view intent.
            Assert.Equal("market://details?id=com.pelledor.bridelin&hl=en", intents[1].Data.ToString());
            // Neither tap replaces the page in MasterPage's Detail.
            Assert.Same(detail, OnUiThread(() => master.Detail));
        }

        [Fact]
        public void HelpOpensTheFeedbackMailWithTheDeviceDetails()
        {
            var master = StartWithNothingCached();
            WaitForPage<HomePage>("LATEST NEWS");
            OpenDrawer(master);
            WaitForPage<CalriNor.Menu.MenuPage>("Help");
            int count = IntentsAfter(0).Count;

            Tap("Help");

            // Help raises exactly one intent, a view of a mail address.
            var mail = Assert.Single(IntentsAfter(count));
            Assert.Equal(Intent.ActionView, mail.Action);
            string uri = mail.Data.ToString();
            // The mail address, subject and body start are fixed. The body lines after them carry
            // the device type, the OS release and ServerAPIConfig.android_minimum as the app
            // version.
            Assert.StartsWith("mailto:feedback@news.example?subject=Bridelin android App &body=Please share your feedback", uri);
            Assert.Contains("\nDevice Type : android\n", uri);
            Assert.Contains("\nDevice OS : " + Android.OS.Build.VERSION.Release + "\n", uri);
            Assert.Contains("\nApp Version : " + ServerAPIConfig.android_minimum + "\n", uri);
            Assert.EndsWith("Sent via Bridelin android App\n-----", uri);
        }
    }
}
