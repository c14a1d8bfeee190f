/*
 * Runs the details pages end to end. Each test starts the app with AppScreen.Start, waits for the
 * home page, taps a title and waits for the page that opens. It then checks the page's texts in
 * tree order with AssertInOrder, which allows other texts between the expected ones. The
 * collection fixture shares one news server for all these tests, with its base address, its
 * request log and the app's personal folder. Every expected title and caption comes from the
 * server's data, so changing that data means changing these strings.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CalriNor.Controls;
using CalriNor.Pages;
using CalriNor.ViewModel;
using Xamarin.Forms;
using Xunit;
using static CalriNor.Tests.AndroidHostTests;
using static CalriNor.Tests.AppScreen;

namespace CalriNor.Tests
{
    /// <summary>
    /// The details pages (text story, photo gallery, photo slider and its full-screen photo, video) and Live TV, each
    /// opened from the start through MainActivity on the stand-in device against the local news server. Expected
    /// texts follow from stubs/NewsServer/data.
    /// </summary>
    [Collection(NewsServerFixture.Name)]
    public class DetailsJobsTests
    {
        /// <summary>
        /// Titles used both to tap on screen and to check page texts; they must match the server's
        /// data exactly.
        /// </summary>
        const string Story = "Ministers meet for two days of climate talks";
        const string Video = "Highlights: Larkford clinch the cup final in the last over";
        const string Slider = "Ten moments from the city marathon";

        /// <summary>
        /// Gives the base URL (Server), the log of request paths (Requests) and the app's personal
        /// folder (Personal).
        /// </summary>
        readonly NewsServerFixture server;

        public DetailsJobsTests(NewsServerFixture server)
        {
            this.server = server;
        }

        /// <summary>
        /// Starts the app, taps the story on the home screen and waits for the page it opens.
        /// </summary>
        static List<string> Open<T>(string story, params string[] shows) where T : Page
        {
            // Start waits for a MainActivity different from the one on screen before, so each test
            // begins on a new activity.
            Start();
            WaitForTexts<HomePage>(story);
            Tap(story);
            return WaitForTexts<T>(shows);
        }

        /// <summary>
        /// Waits until the page on screen is a T (or a page of a T carousel) that shows all the texts; gives its texts.
        /// </summary>
        static List<string> WaitForTexts<T>(params string[] texts) where T : Page =>
            WaitFor(() => PageOnScreen() is Page page && (page is T || page.Parent is T) && Texts(page).Select(t => t.Text).ToList() is var shown && texts.All(shown.Contains) ? shown : null,
                typeof(T).Name + " showing " + string.Join(" | ", texts));

        /// <summary>
        /// Walks the logical tree depth first, the element before its children's subtrees. This
        /// finds views such as images, which Texts does not list.
        /// </summary>
        static IEnumerable<Element> All(Element e) => new[] { e }.Concat(((IElementController)e).LogicalChildren.SelectMany(All));

        [Fact]
        public void StoryShowsItsArticleRelatedTopicsLatestAndSharesItsTitleAndShortLink()
        {
            // Waiting for the lower sections to appear ensures they have loaded before their order
            // is checked.
            var shown = Open<StoryDetails>(Story, "LATEST NEWS", "POPULAR PHOTOS");

            AssertInOrder(shown, Story, "World", "Mira Holloway", "| Fri, 11 December 2026, 20:15 PM", "Delegates hope to agree on a shared plan for cleaner ports.",
                "RELATED STORY", "Lantern festival lights up the old harbour", "RELATED TOPICS", "Climate", "POPULAR VIDEOS", "POPULAR PHOTOS", "LATEST NEWS");
            // The intent count before the tap lets IntentsAfter isolate exactly the one intent
            // that the share starts.
            int count = IntentsAfter(0).Count;
            Tap(Icon.share_header);
            // The shared text is the title, a newline and the server's base address followed by
            // the story's path.
            Assert.Contains("android.intent.extra.TEXT=" + Story + "\n" + server.Server + "world/ministers-meet-for-climate-talks}", Assert.Single(IntentsAfter(count)).ToString());
        }

        [Fact]
        public void PopularListsAskForVideosThenPhotosAndShowBothByViews()
        {
            // The test deletes this folder under the personal directory so the run starts without
            // it, and the two most-read requests checked below are then expected.
            string popular = Path.Combine(server.Personal, "Bridelin", "PopularFolder");
            if (Directory.Exists(popular))
                Directory.Delete(popular, true);
            int count;
            // Requests is written from server threads, so it is read under its lock; count marks
            // where this test's requests begin.
            lock (server.Requests)
                count = server.Requests.Count;

            var shown = Open<StoryDetails>(Story, "POPULAR PHOTOS");

            AssertInOrder(shown, "POPULAR VIDEOS", Video, "Westmarch floods: rescue teams at work through the night", "Explained: how the new trade deal works",
                "POPULAR PHOTOS", "Lantern festival lights up the old harbour", Slider, "Ellenmoor flower show in pictures");
            // Polls until exactly two most-read requests follow the mark: the first for videos,
            // the second for photos.
            var mostRead = WaitFor(() =>
            {
                lock (server.Requests)
                    return server.Requests.Skip(count).Where(r => r.Contains("/api/v3/most-read?")).ToList() is var m && m.Count == 2 ? m : null;
            }, "two most-read requests");
            Assert.Contains("story_type=videos", mostRead[0]);
            Assert.Contains("story_type=photos", mostRead[1]);
        }

        [Fact]
        public void GalleryPagesThroughItsPhotosAndASwipeLoadsTheNextStory()
        {
            // "1 of 4" is the counter of the first of four photos; it and the caption change with
            // each arrow tap.
            Open<PhotoDetails>("Lantern festival lights up the old harbour", "Lanterns on the water", "1 of 4", "POPULAR PHOTOS");

            // The arrow glyphs move one photo forward or back, and the caption and counter follow,
            // so back and forward again lands on "2 of 4".
            Tap(Icon.right_arrow);
            WaitForTexts<PhotoDetails>("Crowds on the quay", "Families wait for the signal to light up.", "2 of 4");
            Tap(Icon.left_arrow);
            WaitForTexts<PhotoDetails>("Lanterns on the water", "1 of 4");
            Tap(Icon.right_arrow);
            WaitForTexts<PhotoDetails>("2 of 4");

            // A swipe to the next page of the carousel, as the platform sets it; the next story starts at its first photo.
            OnUiThread(() =>
            {
                // The page on screen is a child of the PhotoDetails carousel. Choosing its last
                // child makes the gallery load the next story, whose counter starts again at 1.
                var gallery = (PhotoDetails)PageOnScreen().Parent;
                gallery.CurrentPage = gallery.Children.Last();
                return 0;
            });
            WaitForTexts<PhotoDetails>("Ellenmoor flower show in pictures", "Rose tent", "1 of 3", "RELATED STORY");
        }

        /// <summary>
        /// Opens the slider from the popular photos of a story.
        /// </summary>
        static void OpenSlider()
        {
            // The slider is reached only from a story's popular photos, and the wait ends on its
            // first slide, "1/3".
            Open<StoryDetails>(Story, "POPULAR PHOTOS");
            Tap(Slider);
            WaitForTexts<PhotoSlider>("The start", "1/3", "Runners set off in light rain.", "LATEST NEWS");
        }

        [Fact]
        public void SliderShowsItsSlidesWithCountAndCaption()
        {
            OpenSlider();

            // Waiting again for POPULAR VIDEOS lets that section load before the full order is
            // checked.
            AssertInOrder(WaitForTexts<PhotoSlider>("POPULAR VIDEOS"), Slider, "Thu, 10 December 2026, 17:00 PM", "The start", "1/3", "Runners set off in light rain.",
                "RELATED STORY", Video, "POPULAR VIDEOS", "POPULAR PHOTOS", "LATEST NEWS");
        }

        [Fact]
        public void SliderPictureOpensTheFullScreenPhotoWithItsCaptionCountAndShare()
        {
            OpenSlider();

            OnUiThread(() =>
            {
                // The slide picture is found as the first visible Image bound to a HomeModel.
                // Tap(Element) is called inside this lambda because it must run on the UI thread.
                Tap(All(PageOnScreen()).OfType<Image>().First(i => i.IsVisible && i.BindingContext is HomeModel));
                return 0;
            });

            // Screen.Clean turns the share glyph into the {name} form that Texts reports, so the
            // two can be compared.
            AssertInOrder(WaitForTexts<PhotoDetailsFull>("Runners set off in light rain."), "Runners set off in light rain.", "1 of 1/3", Launcher.Screen.Clean(Icon.share));
        }

        [Fact]
        public void VideoShowsItsStoryUprightAndATapOnAnotherVideoOpensItInItsPlace()
        {
            var shown = Open<VideoDetails>(Video, "LATEST NEWS", "POPULAR PHOTOS");

            AssertInOrder(shown, Video, "Cricket", "Tobias Renn", "A six off the final ball settled a tense final.", "RELATED STORY",
                "RELATED TOPICS", "Cup Final", "POPULAR VIDEOS", "Westmarch floods: rescue teams at work through the night", "LATEST NEWS");
            // Tapping another popular video must swap the story in place rather than open a second
            // page.
            Tap("Westmarch floods: rescue teams at work through the night");

            WaitForTexts<VideoDetails>("Boats carried families from low streets after the river burst its banks.");
            var stack = OnUiThread(() => ((Page)PageOnScreen().Parent).Navigation.NavigationStack.ToList());
            // The stack still holds only HomePage and one VideoDetails, so the new video replaced
            // the current one.
            Assert.Equal(new[] { typeof(HomePage), typeof(VideoDetails) }, stack.Select(p => p.GetType()));
        }

        [Fact]
        public void LiveTvOpensUprightWithHeaderAndFooterAndExpandTurnsTheScreenWithoutThem()
        {
            Start();
            WaitForTexts<HomePage>("LATEST NEWS");
            // The inactive Live TV glyph is the footer tab; once Live TV is open, the active glyph
            // shows instead.
            Tap(Icon.live_tv_deactive);
            WaitForTexts<LiveTV>("Live TV", Launcher.Screen.Clean(Icon.live_tv_active));
            var liveTv = (LiveTV)OnUiThread(PageOnScreen);
            // Width below height means the page is upright.
            Assert.True(OnUiThread(() => liveTv.Width < liveTv.Height));

            Tap(Icon.collapsing);

            // Done once the page is wider than tall and shows neither a Label reading "Live TV"
            // nor any item with the active glyph; && binds before ||, so the glyph check applies
            // to every item.
            WaitFor(() => liveTv.Width > liveTv.Height && !Texts(liveTv).Any(t => t.Element is Label && t.Text == "Live TV" || t.Text == Launcher.Screen.Clean(Icon.live_tv_active)), "Live TV turned, without header and footer");
        }
    }
}
