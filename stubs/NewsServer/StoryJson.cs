// A local replacement of the publisher's news server: it answers what the app requests, computed
// from data/. This file turns rows of data/ into the JSON objects the app's parsers read.
using System;
using System.Linq;
using System.Net;
using System.Text.Json.Nodes;
using static NewsServer.NewsData;

namespace NewsServer
{
    /// <summary>
    /// Builds story, category, author, topic and horoscope objects for one request. Every absolute
    /// URL starts with the request's own scheme://host:port (BaseUrl). Scalars are strings, as
    /// the app's models expect.
    /// </summary>
    public sealed class StoryJson
    {
        readonly NewsData data;

        public string BaseUrl { get; }

        public StoryJson(NewsData data, string baseUrl)
        {
            this.data = data;
            BaseUrl = baseUrl;
        }

        /// <summary>An image on this server (/media/...), answered with a small generated PNG.</summary>
        public string Image(string kind, string name) => BaseUrl + "/media/" + kind + "/" + name + ".png";

        /// <summary>The story's path: its category path, then its slug.</summary>
        public string StoryUrl(JsonObject story) => data.CategoryUrl(data.Category(Str(story, "category"))) + "/" + Str(story, "slug");

        public JsonObject CategoryObject(JsonObject category) => new JsonObject
        {
            ["id"] = Str(category, "id"),
            ["name"] = Str(category, "name"),
            ["url"] = data.CategoryUrl(category),
            ["slug"] = Str(category, "slug"),
            ["flag"] = "1",
        };

        public JsonObject LocationObject(JsonObject location) => new JsonObject
        {
            ["id"] = Str(location, "id"),
            ["name"] = Str(location, "name"),
            ["url"] = Str(location, "slug"),
        };

        public JsonObject AuthorObject(JsonObject author) => new JsonObject
        {
            ["id"] = Str(author, "id"),
            ["user_id"] = Str(author, "id"),
            ["slug"] = Str(author, "slug"),
            ["name"] = Str(author, "name"),
            ["alternate_name"] = Str(author, "name"),
            ["author_byline"] = Str(author, "byline"),
            ["photo"] = Image("author", Str(author, "slug")),
            ["biography"] = Str(author, "biography"),
            ["twitter"] = "",
            ["facebook"] = "",
            ["googleplus"] = "",
            ["linkedin"] = "",
            ["first_name"] = Str(author, "first_name"),
            ["last_name"] = Str(author, "last_name"),
            ["first_name_lng"] = Str(author, "first_name"),
            ["last_name_lng"] = Str(author, "last_name"),
        };

        /// <summary>Adds shorten_url and the two share URLs of a page at path.</summary>
        void AddShareUrls(JsonObject o, string path, string title)
        {
            string shorten = BaseUrl + "/" + path;
            o["shorten_url"] = shorten;
            o["share_twitter_url"] = BaseUrl + "/share/twitter?url=" + Uri.EscapeDataString(shorten) + "&text=" + Uri.EscapeDataString(title);
            o["share_facebook_url"] = BaseUrl + "/share/facebook?u=" + Uri.EscapeDataString(shorten);
        }

        int GalleryCount(JsonObject story) => story["gallery"] is JsonArray g ? g.Count : 0;

        /// <summary>
        /// A story as the typed parsers read it (NewsDetailsModel): image is a URL string,
        /// primary_category, primary_location and author are objects.
        /// </summary>
        public JsonObject ListItem(JsonObject story)
        {
            var o = new JsonObject
            {
                ["id"] = Str(story, "id"),
                ["story_id"] = Str(story, "id"),
                ["title"] = Str(story, "title"),
                ["slug"] = Str(story, "slug"),
                ["content_type_id"] = Str(story, "content_type_id"),
                ["url"] = StoryUrl(story),
                ["image"] = Image("story", Str(story, "slug")),
                ["description"] = Str(story, "description"),
                ["published_date"] = Str(story, "published"),
                ["modified_date"] = Str(story, "modified"),
                ["show_datetime"] = "yes",
                ["photo_gallery_count"] = GalleryCount(story).ToString(),
                ["view_count"] = Str(story, "views"),
                ["primary_category"] = CategoryObject(data.Category(Str(story, "category"))),
            };
            var location = data.Location(Str(story, "location"));
            if (location != null) o["primary_location"] = LocationObject(location);
            var author = data.Author(Str(story, "author"));
            if (author != null) o["author"] = AuthorObject(author);
            AddShareUrls(o, StoryUrl(story), Str(story, "title"));
            return o;
        }

        /// <summary>
        /// A story as the hand-written parsers of tag-stories and most-read read it: image is an
        /// object keyed by size ("280_183_m" is the one read) and primary_category an array.
        /// </summary>
        public JsonObject ParsedItem(JsonObject story)
        {
            string image = Image("story", Str(story, "slug"));
            return new JsonObject
            {
                ["id"] = Str(story, "id"),
                ["title"] = Str(story, "title"),
                ["slug"] = Str(story, "slug"),
                ["published_date"] = Str(story, "published"),
                ["content_type_id"] = Str(story, "content_type_id"),
                ["photo_gallery_count"] = GalleryCount(story).ToString(),
                ["primary_category"] = new JsonArray(CategoryObject(data.Category(Str(story, "category")))),
                ["url"] = StoryUrl(story),
                ["image"] = new JsonObject { ["280_183_m"] = image, ["425_278_m"] = image },
            };
        }

        /// <summary>
        /// The full story of the story endpoint: the list fields plus body (HTML), bodyHtml (the
        /// same HTML entity-encoded), tags, the photo gallery of 42/43 and the player of 44.
        /// </summary>
        public JsonObject Detail(JsonObject story)
        {
            var o = ListItem(story);
            string slug = Str(story, "slug");
            string body = string.Concat((story["body"] as JsonArray ?? new JsonArray()).Select(p => "<p>" + WebUtility.HtmlEncode(p.ToString()) + "</p>"));
            o["alternate_title"] = Str(story, "title");
            o["featured_image"] = Image("story", slug);
            o["body"] = body;
            o["bodyHtml"] = WebUtility.HtmlEncode(body);
            o["seo_title"] = Str(story, "title");
            o["seo_description"] = Str(story, "description");
            o["category_slug"] = Str(data.Category(Str(story, "category")), "slug");
            o["tags"] = string.Join(",", (story["topics"] as JsonArray ?? new JsonArray()).Select(t => Str(data.Topic(t.ToString()), "name")));
            if (story["gallery"] is JsonArray gallery)
            {
                var photos = new JsonArray();
                for (int i = 0; i < gallery.Count; i++)
                {
                    photos.Add(new JsonObject
                    {
                        ["url"] = Image("gallery", slug + "-" + (i + 1)),
                        ["title"] = Str(gallery[i], "title"),
                        ["caption"] = Str(gallery[i], "caption"),
                        ["description"] = Str(gallery[i], "caption"),
                        ["altText"] = Str(gallery[i], "title"),
                        ["TotalCount"] = gallery.Count.ToString(),
                        ["current"] = i + 1,
                        ["published_date"] = Str(story, "published"),
                        ["modified_date"] = Str(story, "modified"),
                    });
                }
                o["photo_gallery"] = photos;
            }
            var video = story["video"];
            o["featured_video_flag"] = video == null ? "0" : "1";
            if (video != null)
            {
                string player = BaseUrl + "/player/" + slug;
                string iframe = "<iframe src=\"" + player + "\" width=\"100%\" height=\"240\" frameborder=\"0\" allowfullscreen></iframe>";
                o["featured_video_properties"] = new JsonObject
                {
                    ["video_title"] = Str(video, "title"),
                    ["video_description"] = Str(story, "description"),
                    ["video_iframe"] = iframe,
                    ["video_image"] = Image("story", slug),
                    ["video_duration"] = Str(video, "duration"),
                    ["video_type"] = "iframe",
                    ["video_app_html"] = WebUtility.HtmlEncode(iframe),
                };
                o["video"] = new JsonObject
                {
                    ["video_title"] = Str(video, "title"),
                    ["video_desc"] = Str(story, "description"),
                    ["video_image"] = Image("story", slug),
                    ["video_url"] = player,
                    ["video_embed"] = iframe,
                    ["video_iframe"] = iframe,
                };
            }
            return o;
        }

        /// <summary>The path of a topic or tag page: "topic/slug" or "tag/slug".</summary>
        public static string TopicUrl(JsonObject topic) => Str(topic, "kind") + "/" + Str(topic, "slug");

        /// <summary>
        /// A topic or tag as an item of a story list (related topics, topic strips): name and photo
        /// for the strip, image and title for the cards that read those.
        /// </summary>
        public JsonObject TopicItem(JsonObject topic) => new JsonObject
        {
            ["id"] = Str(topic, "id"),
            ["name"] = Str(topic, "name"),
            ["name_lng"] = Str(topic, "name"),
            ["title"] = Str(topic, "name"),
            ["slug"] = Str(topic, "slug"),
            ["url"] = TopicUrl(topic),
            ["photo"] = Image("topic", Str(topic, "slug")),
            ["image"] = Image("topic", Str(topic, "slug")),
            ["description"] = Str(topic, "description"),
        };

        /// <summary>The header of a topic or tag page (an element of tag-stories' "tag" array).</summary>
        public JsonObject TopicHeader(JsonObject topic)
        {
            var o = new JsonObject
            {
                ["id"] = Str(topic, "id"),
                ["tag_id"] = Str(topic, "id"),
                ["name"] = Str(topic, "name"),
                ["slug"] = Str(topic, "slug"),
                ["name_lng"] = Str(topic, "name"),
                ["seo_description"] = "",
                ["seo_keyword"] = Str(topic, "name"),
                ["seo_title"] = Str(topic, "name"),
                ["description"] = Str(topic, "description"),
                ["url"] = TopicUrl(topic),
                ["photo"] = Image("topic", Str(topic, "slug")),
            };
            AddShareUrls(o, TopicUrl(topic), Str(topic, "name"));
            return o;
        }

        /// <summary>
        /// A horoscope sign. The typed home reply wants author as an object, the hand-written
        /// horoscope parser wants an array of objects.
        /// </summary>
        public JsonObject HoroscopeItem(JsonObject sign, bool authorAsArray)
        {
            var author = data.Author(Str(sign, "author"));
            string slug = Str(sign, "slug");
            var o = new JsonObject
            {
                ["id"] = Str(sign, "id"),
                ["title"] = Str(sign, "title"),
                ["slug"] = slug,
                ["content"] = Str(sign, "content"),
                ["short_description"] = Str(sign, "short_description"),
                ["url"] = "horoscope/" + slug,
                ["featured_image"] = Image("horoscope", slug),
                ["modified"] = Str(sign, "modified"),
                ["horoscope_icon"] = Image("horoscope", slug + "-icon"),
                ["seo_title"] = Str(sign, "title"),
                ["seo_keyword"] = Str(sign, "title"),
                ["seo_description"] = Str(sign, "short_description"),
                ["seo_news_keyword"] = "",
                ["author_id"] = Str(sign, "author"),
                ["sub_title"] = Str(sign, "short_description"),
            };
            if (author != null) o["author"] = authorAsArray ? new JsonArray(AuthorObject(author)) : AuthorObject(author);
            AddShareUrls(o, "horoscope/" + slug, Str(sign, "title"));
            return o;
        }

        /// <summary>The ad slots of data/ads.json as AdModel objects (show_count is an int).</summary>
        public JsonArray AdModels(Func<JsonObject, bool> which) => new JsonArray(data.Ads.Where(which).Select(a => (JsonNode)AdModel(a)).ToArray());

        public static JsonObject AdModel(JsonObject ad) => new JsonObject
        {
            ["adTypeSize"] = Str(ad, "adTypeSize"),
            ["position"] = Str(ad, "position"),
            ["show_count"] = int.TryParse(Str(ad, "show_count"), out int n) ? n : 1,
            ["android_UnitId"] = Str(ad, "unit"),
            ["iOS_UnitId"] = Str(ad, "unit"),
        };

        /// <summary>A JSON array of the given objects.</summary>
        public static JsonArray Array(System.Collections.Generic.IEnumerable<JsonObject> items) => new JsonArray(items.Select(i => (JsonNode)i).ToArray());
    }
}
