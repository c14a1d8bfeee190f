/*
 * Reads sample home replies through CustomJsonConverter and checks how it reshapes irregular story
 * fields. Reply wraps one story in a single-section envelope and FirstStory returns that section's
 * first story, so each test changes only the story JSON. The last test checks that well-formed
 * input reads the same with and without the converter.
 */
using CalriNor.Model;
using Newtonsoft.Json;
using Xunit;

namespace CalriNor.Tests
{
    /// <summary>
    /// The home reply as HomePageViewModel reads it, through CustomJsonConverter.
    /// </summary>
    public class HomeReplyTests
    {
        static HomePageModel Read(string json) => JsonConvert.DeserializeObject<HomePageModel>(json, new CustomJsonConverter());

        static string Reply(string story) => "{\"status\":\"success\",\"msg\":\"\",\"totalRecords\":1,\"sectionsModel\":[{\"key\":\"eod_home\",\"display_name\":\"Top\",\"data\":[" + story + "]}]}";

        static NewsDetailsModel FirstStory(string story) => Read(Reply(story)).sectionsModel[0].data[0];

        [Fact]
        public void ImageSentAsSizesBecomesTheUrlOfTheFirstSizeAsked()
        {
            // The expected address is the 425_278 entry, although the reply lists it second, so
            // the reply's order of sizes does not decide which one is kept.
            var story = FirstStory("{\"id\":\"1\",\"image\":{\"280_183\":\"http://h/small.png\",\"425_278\":\"http://h/large.png\"}}");

            Assert.Equal("http://h/large.png", story.image);
        }

        [Fact]
        public void EmptyValuesWhereObjectsListsOrStringsAreExpectedBecomeNull()
        {
            // An empty string or an empty array stands where an object, list or string belongs;
            // only id keeps its value.
            var story = FirstStory("{\"id\":\"1\",\"primary_category\":\"\",\"author\":[],\"photo_gallery\":\"\",\"image\":[]}");

            Assert.Equal("1", story.id);
            Assert.Null(story.primary_category);
            Assert.Null(story.author);
            Assert.Null(story.photo_gallery);
            Assert.Null(story.image);
        }

        [Fact]
        public void ArrayWhereOneObjectIsExpectedGivesItsFirstElement()
        {
            // Two categories are sent, and only India, the first, is kept.
            var story = FirstStory("{\"id\":\"1\",\"primary_category\":[{\"id\":\"7\",\"name\":\"India\"},{\"id\":\"8\",\"name\":\"World\"}]}");

            Assert.Equal("India", story.primary_category.name);
        }

        [Fact]
        public void PlainReplyReadsAsWithoutTheConverter()
        {
            string json = Reply("{\"id\":\"1\",\"title\":\"T\",\"image\":\"http://h/large.png\",\"published_date\":\"2024-05-01T10:20:00\","
                + "\"photo_gallery_count\":5,\"view_count\":1.50,\"primary_category\":{\"id\":\"7\",\"name\":\"India\"},\"author\":{\"name\":\"A\"},"
                + "\"photo_gallery\":[{\"url\":\"http://h/1.png\"}]}");

            // Comparing the serialized forms checks every field at once.
            Assert.Equal(JsonConvert.SerializeObject(JsonConvert.DeserializeObject<HomePageModel>(json)), JsonConvert.SerializeObject(Read(json)));
            // The date-like text must come back exactly as it was sent.
            Assert.Equal("2024-05-01T10:20:00", Read(json).sectionsModel[0].data[0].published_date);
        }
    }
}
