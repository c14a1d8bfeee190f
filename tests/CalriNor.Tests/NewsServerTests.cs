/*
 * Runs each view model request against the local news server fixture shared by the collection, and
 * checks the model that the request's completion event carries. Raised turns an event-based
 * request into an awaitable task. It subscribes first, then starts the request, and completes with
 * the event argument cast to the expected model, or throws once the shared timeout passes. The
 * failure tests point the static ServerAPIConfig.APIServer at a closed local port. They restore
 * the old value in a finally block so that it does not leak into other tests. The configuration
 * test polls the saved settings file until it parses.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CalriNor.Common;
using CalriNor.Droid;
using CalriNor.Model;
using CalriNor.ViewModel;
using Newtonsoft.Json;
using Xunit;

namespace CalriNor.Tests
{
    /// <summary>
    /// Each job's request through the app's own view model, with the arguments its page passes, against the local
    /// news server; the expected values follow from stubs/NewsServer/data.
    /// </summary>
    [Collection(NewsServerFixture.Name)]
    public class NewsServerTests
    {
        /// <summary>
        /// Upper bound for each awaited event and for the settings file poll. A request that never
        /// raises its event fails after 30 seconds instead of hanging the run.
        /// </summary>
        static readonly TimeSpan Timeout = TimeSpan.FromSeconds(30);

        /// <summary>
        /// The collection's single fixture instance. Server gives the base address the replies
        /// point at, and Personal gives the folder the app writes its files under.
        /// </summary>
        readonly NewsServerFixture server;

        /// <summary>
        /// xunit injects the same fixture into every class of the collection, so all of them talk
        /// to one server.
        /// </summary>
        public NewsServerTests(NewsServerFixture server)
        {
            this.server = server;
        }

        /// <summary>
        /// Subscribes to a view model's event, starts its request and returns the model the event carries.
        /// </summary>
        static Task<T> Raised<T>(Action<EventHandler> subscribe, Action start) where T : class
        {
            // RunContinuationsAsynchronously keeps the awaiting test off the thread that raises
            // the event, so the view model's event invocation returns before test code resumes.
            var raised = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            // TrySetResult is used because the handler stays subscribed after the first raise, and
            // a later raise then does nothing instead of throwing. The as cast yields null for an
            // argument of another type, and the test's first dereference of that null fails it.
            subscribe((sender, e) => raised.TrySetResult(e as T));
            // Subscribing before starting matters: a request that answers at once, for example
            // from the offline store, would otherwise raise its event with no listener, and the
            // task would only time out.
            start();
            // WaitAsync throws TimeoutException after Timeout. The request itself is not
            // cancelled.
            return raised.Task.WaitAsync(Timeout);
        }

        /// <summary>
        /// Ids keep list order, so the assertions compare ordering as well as membership.
        /// </summary>
        static string[] Ids(System.Collections.Generic.IEnumerable<NewsDetailsModel> stories) => stories.Select(s => s.id).ToArray();

        [Fact]
        public async Task SplashHomeRequestReturnsTheSectionsOfTheKeysAskedInOrder()
        {
            var vm = new HomePageViewModel();
            // The call takes the splash arguments: comma-separated section keys, the offline
            // folder and file names, and a query for page 1. The sections must come back in the
            // order of the keys asked.
            var home = await Raised<HomePageModel>(h => vm.GetNetworkFeedHandle += h,
                () => vm.GetHomeFirstNewsData("breaking_news,eod_home,recommeded_for_you_home,small_vertical_engage_home_1", "", "", "", "", "HomeFolder", "Home", true, "", "&page_id=1&pageno=1"));

            // A failed save to the offline store would have turned the status into "463".
            Assert.Equal("success", home.status);
            Assert.Equal(new[] { "breaking_news", "eod_home", "recommeded_for_you_home", "small_vertical_engage_home_1" }, home.sectionsModel.Select(s => s.key));
            // The first section repeats the two breaking stories, in the same order the breaking
            // news request gives them.
            Assert.Equal(new[] { "101", "110" }, Ids(home.sectionsModel[0].data));
            Assert.Equal(new[] { "101", "108", "104" }, Ids(home.sectionsModel[1].data));
            Assert.Equal(new[] { "105", "110", "103", "101" }, Ids(home.sectionsModel[2].data));
            Assert.Equal(new[] { "101", "110", "102", "103" }, Ids(home.sectionsModel[3].data));
        }

        [Fact]
        public async Task BreakingNewsListsTheBreakingStoriesNewestFirst()
        {
            var vm = new HomePageViewModel();
            var breaking = await Raised<NewsModel>(h => vm.GetBreakingNewsHandle += h, () => vm.GetBreakingNews(""));

            Assert.Equal(new[] { "101", "110" }, Ids(breaking.newsDetailsModel));
            // The first story's title confirms which breaking story counts as newest.
            Assert.Equal("Parliament passes new water bill after long night debate", breaking.newsDetailsModel[0].title);
        }

        [Fact]
        public async Task CategoryGalleriesHoldTheCategorysPhotosAndVideos()
        {
            var vm = new HomePageViewModel();
            // Both calls share one view model and one event. The second Raised adds another
            // handler, and when the first handler sees the second reply, its TrySetResult on the
            // finished task does nothing, so each await gets its own reply.
            var photos = await Raised<VideoPhotoGalleryModel>(h => vm.GetVideoPhotoGalleryHandle += h,
                () => vm.GetVideoPhotoGalleryData("photo_gallery_cat", "world", "", "CategoryFolder", "PhotoVideo", "", false));
            var videos = await Raised<VideoPhotoGalleryModel>(h => vm.GetVideoPhotoGalleryHandle += h,
                () => vm.GetVideoPhotoGalleryData("video_gallery_cat", "world", "", "CategoryFolder", "PhotoVideo", "", false));

            Assert.Equal("All", photos.data[0].key);
            Assert.Equal(new[] { "103" }, Ids(photos.data[0].item));
            Assert.Equal(new[] { "113" }, Ids(videos.data[0].item));
            // Category ids are compared as strings in the server's order, and "#" is the first
            // entry.
            Assert.Equal(new[] { "#", "12", "13", "119", "45" }, videos.categories.Select(c => c.id));
        }

        [Fact]
        public async Task HoroscopeListOnTheHomePageAndOneSign()
        {
            var vm = new HomePageViewModel();
            // A page size of 10 and page 1 are passed for the second group of home keys. The
            // horoscope section is then found by its key, not by its position.
            var paging = await Raised<HomePageModel>(h => vm.GetNetworkFeedHandle += h,
                () => vm.GetHomeNewsPagging("small_vertical_engage_home_2,opinion_home,horoscope_home,topics_home", "", "", "", "", "HomeFolder", "HomePaging", true, "", 10, 1));
            // Sign id 5 is fetched separately. Its title matches the list's fifth entry (index 4),
            // so the two requests agree on the sign.
            var sign = await Raised<HoroscopeDetals>(h => vm.GetHoroscopeDetalsHandle += h, () => vm.GetHoroscopeDetailsData("HoroscopeFolder", "5", ""));

            var signs = paging.sectionsModel.Single(s => s.key == "horoscope_home").horoscopeModel;
            // All twelve signs must be present, and the first, fifth and last are checked by
            // title.
            Assert.Equal(12, signs.Count);
            Assert.Equal(new[] { "Aries", "Leo", "Pisces" }, new[] { signs[0].title, signs[4].title, signs[11].title });
            Assert.Equal("Leo", sign.horoscopeModel.title);
            Assert.Equal("Your idea gets noticed; share the credit.", sign.horoscopeModel.content);
            Assert.Equal("Tobias Renn", sign.horoscopeModel.author.name);
        }

        [Fact]
        public async Task TopicAndTagPagesListTheirStories()
        {
            var vm = new HomePageViewModel();
            // The topic request takes page 1 with size 10 and the topic slug as the offline file
            // name. The tag request below takes the same shape with the tag slug.
            var topic = await Raised<TopicDetailModel>(h => vm.GetTopicDetailHandle += h,
                () => vm.GetTopicStoriesData("featured", "original", "4", 1, 10, "climate", "", "true", "TopicDetailFolder", "climate", ""));
            var tag = await Raised<TopicDetailModel>(h => vm.GetTagDetailHandle += h,
                () => vm.GetTagStoriesData("cup-final", "true", "", 1, 10, "TopicDetailFolder", "cup-final", ""));

            // Each reply's name is the display form of its slug, and its stories keep the server's
            // order.
            Assert.Equal("Climate", topic.name);
            Assert.Equal(new[] { "110", "104", "112" }, Ids(topic.topicData));
            Assert.Equal("Cup Final", tag.name);
            Assert.Equal(new[] { "105", "107" }, Ids(tag.topicData));
        }

        [Fact]
        public async Task MostReadPhotosAreOrderedByViews()
        {
            var vm = new HomePageViewModel();
            var popular = await Raised<MostReadStoriesModel>(h => vm.GetMostReadStoriesHandle += h,
                () => vm.GetMostReadStoriesData("photos", "", "PopularFolder", "photos", "", true));

            // Exactly three photo stories come back, in the server's view order.
            Assert.Equal(new[] { "103", "106", "109" }, Ids(popular.data));
        }

        [Fact]
        public async Task StoryBySlugComesWithItsNeighboursRelatedStoriesAndTopics()
        {
            const string slug = "young-bowler-named-in-national-squad";
            var vm = new StoryDetailsViewModel();
            // The JSON string that SaveJSONStoryDetailsData returns goes into GetStoryDetailsData
            // as its last argument. The slug serves both as the request key and as the offline
            // file name.
            string json = vm.SaveJSONStoryDetailsData(slug, "StoryDetailsFolder", slug, "");
            var story = await Raised<StoryDetalsModel>(h => vm.GetNetworkFeedHandle += h, () => vm.GetStoryDetailsData(slug, "StoryDetailsFolder", slug, json));

            Assert.Equal("107", story.data.id);
            Assert.Equal(slug, story.data.slug);
            Assert.Equal("Young bowler named in the national squad", story.data.title);
            Assert.Equal("category", story.permalink_type);
            Assert.Equal("sports/cricket", story.data.primary_category.url);
            // Story 107 sits between 104 and 111. The neighbours, the related list and the single
            // topic all follow from the server data.
            Assert.Equal("104", story.previous_story.id);
            Assert.Equal("111", story.next_story.id);
            Assert.Equal(new[] { "105", "106", "114", "115" }, Ids(story.related_stories));
            Assert.Equal("Cup Final", story.topics.Single().name);
            Assert.Equal("tag/cup-final", story.topics.Single().url);
        }

        [Fact]
        public async Task LatestNewsUnderAStoryLeavesTheStoryOut()
        {
            var vm = new StoryDetailsViewModel();
            // The current story's id 107 is passed along, and the five ids returned for page 1 at
            // size 5 leave it out.
            var latest = await Raised<CategoryPageModel>(h => vm.GetSubCategoryLatestPagingHandle += h,
                () => vm.GetLatestStoriesforDetailsData("sports/cricket", 1, 5, "107", "StoryDetailsFolder", "latestNews_young-bowler-named-in-national-squad", ""));

            Assert.Equal(new[] { "105", "114", "115", "116", "117" }, Ids(latest.data));
        }

        [Fact]
        public async Task SubCategoryListingsHoldTheirStories()
        {
            var vm = new CategoryPageViewModel();
            var listing = await Raised<CategoryPageModel>(h => vm.GetNetworkFeedHandle += h,
                () => vm.GetSubCategoryNewData("eod_subcat", "state-news", 0, 10, "", "CategoryListingFolder", "state-news", ""));
            // A menu item not visible on front: MasterPage's pre-fetch, then the page's own request.
            string catJson = new HomePageViewModel().SaveJSONSubCategoryNewData("", "courts", 1, 10, "", "LocationCategoryIsNotVisibleFolder", "courts", "");
            // The pre-fetched JSON goes in as the last argument, the way the page receives it from
            // MasterPage.
            var hidden = await Raised<CategoryPageModel>(h => vm.GetNetworkFeedHandle += h,
                () => vm.GetSubCategoryNewData("", "courts", 1, 10, "", "LocationCategoryIsNotVisibleFolder", "courts", catJson));

            // The eod_subcat block comes apart from the plain listing data and keeps its own key
            // and stories.
            Assert.Equal("eod_subcat", listing.eod_subcat.key);
            Assert.Equal(new[] { "108", "110", "109" }, Ids(listing.eod_subcat.data));
            Assert.Equal(new[] { "111" }, Ids(listing.data));
            // The pre-fetched reply holds the same single story, 102, as the page's own request.
            Assert.Equal(new[] { "102" }, Ids(JsonConvert.DeserializeObject<CategoryPageModel>(catJson).data));
            Assert.Equal("subcategory", hidden.type);
            // A type_info value of "no" marks the subcategory as hidden on front, which is the
            // case the menu pre-fetch exists for.
            Assert.Equal("no", hidden.type_info[0].is_visible_on_front);
            Assert.Equal(new[] { "102" }, Ids(hidden.data));
        }

        [Fact]
        public async Task StatesListGivesTheCitiesOfAState()
        {
            var vm = new SearchViewModel();
            // The "city" level for state id 20 gives that state's cities in the server's order.
            var cities = await Raised<StateCityModel>(h => vm.GetNetworkFeedHandle += h,
                () => vm.GetStatesListData("city", "20", string.Empty, string.Empty, "LocationFolder", "20", true, ""));

            Assert.Equal("city", cities.level);
            Assert.Equal(new[] { "Larkford", "Ellenmoor" }, cities.stateCity.Select(c => c.name));
        }

        [Fact]
        public async Task WeatherOfACity()
        {
            var vm = new SearchViewModel();
            var weather = await Raised<WeatherModel>(h => vm.GetWeatherHandle += h,
                () => vm.GetWeatherNewData("LocationFolder", "weather_Larkford", "45.10", "12.20", "Larkford", true, ""));

            Assert.Equal("14", weather.main.temp);
            Assert.Equal("scattered clouds", weather.weather.description);
            // The icon address must start with the local server's base address, not with another
            // host.
            Assert.StartsWith(server.Server, weather.weather.icon_url);
        }

        [Fact]
        public async Task PhotosAndVideosByCategoryAndByLocation()
        {
            var vm = new CategoryPageViewModel();
            // By category, category 12 with the "videos" filter gives the single video story.
            var videos = await Raised<PhotoVideobyCatLocModel>(h => vm.GetphotovideobycatlocHandle += h,
                () => vm.GetphotovideobycatlocData("world", "12", "", "videos", "", 1, 10, "PhotoVideobycatlocPageFolder", "world", ""));
            // By location, id 20 with type "location", page 1 and size 5 give five stories and the
            // location's country.
            var place = await Raised<PhotoVideobyCatLocModel>(h => vm.GetphotovideobycatlocHandle += h,
                () => vm.GetphotovideobycatlocData("", "20", "location", "", "", 1, 5, "LocationFolder", "PhotoVideobycatLoc", ""));

            Assert.Equal(new[] { "113" }, Ids(videos.newsDetailsModel));
            Assert.Equal("location", place.type_info.type);
            Assert.Equal("Westmarch", place.type_info.country.name);
            Assert.Equal(new[] { "110", "108", "109", "111", "114" }, Ids(place.newsDetailsModel));
        }

        [Fact]
        public async Task AuthorPageListsTheAuthorsStories()
        {
            var vm = new AuthorViewModel();
            // Author id 7, page 1, size 10. The reply carries the author's info together with
            // their stories.
            var author = await Raised<AutherDetailsModel>(h => vm.GetNetworkFeedHandle += h, () => vm.GetStorylistByAuthorData("7", 1, 10, "AutherFolder", "7", string.Empty));

            Assert.Equal("Mira Holloway", author.info.name);
            Assert.Equal(new[] { "101", "104", "111", "112" }, Ids(author.data));
        }

        [Fact]
        public async Task SearchForAWordOfOneTitleFindsOnlyThatStory()
        {
            var vm = new SearchViewModel();
            // The searched word occurs in only one story's title, so a single id comes back and
            // the reply echoes the search text.
            var found = await Raised<NewsModel>(h => vm.GetSearchHandle += h, () => vm.GetSearchResultData("library", 1, 10, "", "SearchFolder", "Top_library", ""));

            Assert.Equal("library", found.searchText);
            Assert.Equal(new[] { "108" }, Ids(found.newsDetailsModel));
        }

        /// <summary>Nothing listens on port 1 of this machine, so a request to this server fails at once.</summary>
        const string NoServer = "http://127.0.0.1:1/";

        [Fact]
        public async Task AFailedSearchRequestStillTellsTheListenersWithTheError()
        {
            // APIServer is static, so the original value is saved here and put back in finally
            // even when an assertion throws.
            string saved = ServerAPIConfig.APIServer;
            ServerAPIConfig.APIServer = NoServer;
            try
            {
                var vm = new SearchViewModel();
                // Each event still fires when its request fails, and the awaited model carries the
                // error in msg.
                var cities = await Raised<StateCityModel>(h => vm.GetNetworkFeedHandle += h, () => vm.GetStatesListData("city", "20", "", "", "LocationFolder", "20", false, ""));
                var weather = await Raised<WeatherModel>(h => vm.GetWeatherHandle += h, () => vm.GetWeatherNewData("LocationFolder", "weather_Larkford", "45.10", "12.20", "Larkford", false, ""));
                var found = await Raised<NewsModel>(h => vm.GetSearchHandle += h, () => vm.GetSearchResultData("library", 1, 10, "", "SearchFolder", "Top_library", ""));
                // All three models are APIStatus, so msg is read through that shared base type.
                Assert.All(new APIStatus[] { cities, weather, found }, m => Assert.False(string.IsNullOrEmpty(m.msg)));
            }
            finally
            {
                ServerAPIConfig.APIServer = saved;
            }
        }

        /// <summary>
        /// xunit fails a test that is not async on what escapes an async void call it made, as the app crashes on it.
        /// </summary>
        [Fact]
        public void AFailedAuthorRequestStaysInsideTheViewModel()
        {
            string saved = ServerAPIConfig.APIServer;
            ServerAPIConfig.APIServer = NoServer;
            try
            {
                var vm = new AuthorViewModel();
                // Neither call is awaited. The test passes only if no exception escapes from
                // either one.
                vm.GetStorylistByAuthorData("7", 1, 10, "AutherFolder", "7", string.Empty);
                vm.GetStorylistPagingByAuthor("7", 11, 10, "Author", "");
            }
            finally
            {
                ServerAPIConfig.APIServer = saved;
            }
        }

        [Fact]
        public async Task NotificationCategorySwitchedOffReadsBackOff()
        {
            // A device id of its own keeps this test's notification settings apart from those of
            // any other device on the server.
            const string device = "news-server-tests";
            var vm = new CategoryPageViewModel();
            // Empty category, flag and sound arguments only read the current settings.
            var before = await Raised<CategoriesModel>(h => vm.GetCategoriesModelSettingHandle += h, () => vm.GetappSetting(device, "", "", ""));
            // Category "12" is written with flag "0" and sound "1", and the read that follows
            // shows the result.
            await Raised<CategoriesModel>(h => vm.GetCategoriesModelSettingHandle += h, () => vm.GetappSetting(device, "12", "0", "1"));
            var after = await Raised<CategoriesModel>(h => vm.GetCategoriesModelSettingHandle += h, () => vm.GetappSetting(device, "", "", ""));

            Assert.Equal(new[] { "National", "World", "Sports", "राज्य" }, before.categoryDetails.Select(c => c.name));
            Assert.All(before.categoryDetails, c => Assert.Equal("1", c.flag));
            // After the write only the second category reads "0"; the others keep "1", and the
            // sound stays "1".
            Assert.Equal(new[] { "1", "0", "1", "1" }, after.categoryDetails.Select(c => c.flag));
            Assert.Equal("1", after.sound);
        }

        [Fact]
        public async Task MenuHoldsTheDrawerAndTheSubMenuStrips()
        {
            var vm = new MenuViewModel();
            var menu = await Raised<MenuModel>(h => vm.GetNetworkFeedHandle += h, () => vm.GetMenuData("MenuFolder", "MenuAppPancake", "app", ""));

            Assert.Equal(new[] { "Top News", "Photos", "Videos", "Live TV", "National", "World", "Sports", "राज्य", "Norvale", "Westmarch", "Larkford", "Cricket", "Elections", "Water", "E-Paper" },
                menu.apppancakeMenuModel.Select(m => m.name));
            // Index 4 is National, whose children are the two rows of its group.
            Assert.Equal(new[] { "Courts", "Elections" }, menu.apppancakeMenuModel[4].children.Select(c => c.name));
            // The main menu strip holds only the categories and places, without the fixed items
            // such as Top News or E-Paper.
            Assert.Equal(new[] { "National", "World", "Sports", "राज्य", "Norvale", "Westmarch", "Larkford" }, menu.mainMenuModel.Select(m => m.name));
        }

        [Fact]
        public async Task NearbyStoriesAndCategoriesOfACity()
        {
            var vm = new LocationViewModel();
            // Coordinates and city id 21 go in, with Location21 as the offline file name. The
            // reply lists ten nearby stories in the server's order.
            var nearby = await Raised<LocationModel>(h => vm.GetLocationHandle += h,
                () => vm.GetNearbyLocationData("", "", "", "45.10", "12.20", "", "21", "NearByFeedFolder", "Location21", false, "", "", ""));
            var categories = await Raised<LocationModel>(h => vm.GetLocationCategoryHandle += h, () => vm.GetNearbyLocationCategory("category", "", "", "21", true));

            Assert.Equal(new[] { "108", "110", "109", "111", "114", "115", "116", "117", "118", "119" }, Ids(nearby.data));
            // The category list for city 21 starts with "All", followed by the city's own
            // categories.
            Assert.Equal(new[] { "All", "Sports", "राज्य" }, categories.data.Select(c => c.name));
        }

        [Fact]
        public async Task AboutPageIsTheServersHtml()
        {
            var vm = new StaticPagesViewModel();
            var about = await Raised<StaticPagesModel>(h => vm.GetStaticAboutHandle += h, () => vm.GetStaticPages("about"));

            // The static page's HTML is compared verbatim, markup included.
            Assert.Equal("<h2>About us</h2><p>We are a small news team that reports on the country, the world, sport and the towns of Westmarch.</p><p>Write to us at feedback@news.example.</p>", about.Data);
        }

        [Fact]
        public async Task AppConfigurationIsSavedAndSetsTheAdIds()
        {
            string file = Path.Combine(server.Personal, "serverConfigModel.txt");
            // The file is deleted first, so the poll below can only see a file that this
            // GetSettings call wrote.
            File.Delete(file);

            new JsonData().GetSettings();

            ServerConfigModel saved = null;
            var deadline = DateTime.UtcNow + Timeout;
            // The loop checks every 50 ms until the file parses or Timeout passes; after that,
            // saved stays null and the NotNull assertion fails.
            while (saved == null && DateTime.UtcNow < deadline)
            {
                await Task.Delay(50);
                try
                {
                    // A file caught mid-write may fail to open or to parse. Those two exception
                    // kinds are swallowed and the next round tries again.
                    saved = File.Exists(file) ? JsonConvert.DeserializeObject<ServerConfigModel>(File.ReadAllText(file)) : null;
                }
                catch (Exception e) when (e is IOException || e is JsonException)
                {
                }
            }
            Assert.NotNull(saved);
            // Besides the saved APIServer and the refresh time in minutes, the same reply sets the
            // three static ad unit ids.
            Assert.Equal(server.Server, saved.APIServer);
            Assert.Equal(60, saved.RefreshDBTime);
            Assert.Equal("local-infeed", ServerAPIConfig.InFeedAd_Unit_Id);
            Assert.Equal("local-inarticle", ServerAPIConfig.InArticle_AdMob_ID);
            Assert.Equal("local-app", ServerAPIConfig.Android_AdUnitID);
        }
    }
}
