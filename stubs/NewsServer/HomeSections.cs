// A local replacement of the publisher's news server: it answers what the app requests, computed
// from data/. This file maps a section key of the home-family feed to the section it shows.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using static NewsServer.NewsData;

namespace NewsServer
{
    /// <summary>
    /// Builds one section of /api/v3/home per requested key. The rule, on the lower-cased key:
    /// <list type="bullet">
    /// <item>"adsnode": an ad section (the "listing" ad of data/ads.json), no stories.</item>
    /// <item>"breaking": the stories flagged breaking, newest first, 10 a slice.</item>
    /// <item>"horoscope": every sign in horoscopeModel; data stays empty.</item>
    /// <item>"opinion": stories that have an author, newest first.</item>
    /// <item>"topic" or "trending": the topics (not the tags) as items with name, photo, url.</item>
    /// <item>starts with "eod": lead stories first, then the newest; 3 a slice, card_type "eod", eodtype
    /// that of the category (NewsData.EodType).</item>
    /// <item>"recommeded" or "recommended": the most viewed first.</item>
    /// <item>anything else: the newest first.</item>
    /// </list>
    /// Stories are limited to 44 (videos) when the key contains "video" or story_type is video,
    /// and to 42/43 (galleries, sliders) when it contains "photo" or "image_of_the_day" or
    /// story_type is photo. slug and cid limit them to a category (with its subcategories) or a
    /// location (a state with its cities); locations are tried first for source=location or a key
    /// containing "_location". The trailing _N of a key picks slice N (default 1) of the list, 4
    /// stories a slice unless said above; a request's start (0-based, as the app's paging sends
    /// (page-1)*limit) and limit page on from the start of that slice. card_type is the key without its trailing _N and
    /// its page suffix (_home, _cat, _subcat, _location, _video, _photo), e.g.
    /// small_vertical_engage_home_1 → small_vertical_engage. A section with neither slug nor cid links
    /// (display_name_url, url_type, id) to the category of its first story, as its header and MORE open.
    /// </summary>
    public static class HomeSections
    {
        static readonly Regex Slice = new Regex(@"_(\d+)$");
        static readonly Regex PageSuffix = new Regex(@"_(home|cat|subcat|location|video|photo)$");

        public static JsonObject Build(NewsData data, StoryJson json, string key, string slug, string cid, string source, string storyType, string start, string limit)
        {
            string k = key.ToLowerInvariant();
            var m = Slice.Match(k);
            int n = m.Success ? int.Parse(m.Groups[1].Value) : 1;
            string cardType = PageSuffix.Replace(Slice.Replace(k, ""), "");
            var scope = data.Resolve(slug, cid, (source ?? "").ToLowerInvariant() == "location" || k.Contains("_location"));

            var section = new JsonObject
            {
                ["key"] = key,
                ["display_name"] = "",
                ["display_name_url"] = scope == null ? "" : (scope.Type == "location" ? Str(scope.Entity, "slug") : data.CategoryUrl(scope.Entity)),
                ["eodtype"] = "",
                ["display_logic"] = "latest",
                ["card_type"] = cardType,
                ["url_type"] = scope?.Type ?? "",
                ["id"] = scope == null ? "" : Str(scope.Entity, "id"),
                ["is_visible_on_front"] = scope == null ? "yes" : Str(scope.Entity, "is_visible_on_front"),
                ["adTypeSize"] = "",
                ["android_UnitId"] = "",
                ["iOS_UnitId"] = "",
            };

            if (k.Contains("adsnode"))
            {
                var ad = data.Ads.FirstOrDefault(a => Str(a, "position") == "listing");
                section["display_name"] = "Advertisement";
                section["adTypeSize"] = Str(ad, "adTypeSize");
                section["android_UnitId"] = Str(ad, "unit");
                section["iOS_UnitId"] = Str(ad, "unit");
                section["data"] = new JsonArray();
                return section;
            }
            if (k.Contains("horoscope"))
            {
                section["display_name"] = "Horoscope";
                section["data"] = new JsonArray();
                section["horoscopeModel"] = new JsonArray(data.Horoscope.Select(h => (JsonNode)json.HoroscopeItem(h, false)).ToArray());
                return section;
            }

            int size = 4;
            IEnumerable<JsonObject> pool = data.InScope(scope);
            string label = "Latest News";
            if (k.Contains("topic") || k.Contains("trending"))
            {
                var topics = data.Topics.Where(t => Str(t, "kind") == "topic");
                section["display_name"] = "Trending Topics";
                section["data"] = new JsonArray(Take(topics, n, size, start, limit).Select(t => (JsonNode)json.TopicItem(t)).ToArray());
                return section;
            }
            if (k.Contains("breaking"))
            {
                pool = pool.Where(s => Flag(s, "breaking"));
                label = "Breaking News";
                size = 10;
            }
            else if (k.Contains("opinion"))
            {
                pool = pool.Where(s => Str(s, "author") != "");
                label = "Opinion";
            }
            else if (k.StartsWith("eod"))
            {
                pool = pool.OrderByDescending(s => Flag(s, "lead"));
                label = "Top Stories";
                size = 3;
                section["card_type"] = "eod";
            }
            else if (k.Contains("recommeded") || k.Contains("recommended"))
            {
                pool = pool.OrderByDescending(s => int.TryParse(Str(s, "views"), out int v) ? v : 0);
                label = "Recommended For You";
            }

            string type = (storyType ?? "").ToLowerInvariant();
            if (k.Contains("video") || type.StartsWith("video"))
            {
                pool = OfType(pool, "video");
                if (label == "Latest News") label = "Videos";
            }
            else if (k.Contains("photo") || k.Contains("image_of_the_day") || type.StartsWith("photo"))
            {
                pool = OfType(pool, "photo");
                if (label == "Latest News") label = "Photo Gallery";
            }
            section["display_name"] = label == "Latest News" && scope != null ? Str(scope.Entity, "name") : label;
            var stories = Take(pool, n, size, start, limit).ToList();
            var link = scope == null ? data.Resolve("", Str(stories.FirstOrDefault(), "category"), false) : null;
            if (link != null)
            {
                section["display_name_url"] = data.CategoryUrl(link.Entity);
                section["url_type"] = link.Type;
                section["id"] = Str(link.Entity, "id");
                section["is_visible_on_front"] = Str(link.Entity, "is_visible_on_front");
            }
            if (k.StartsWith("eod"))
                section["eodtype"] = data.EodType(scope, stories.FirstOrDefault());
            section["data"] = StoryJson.Array(stories.Select(json.ListItem));
            return section;
        }

        /// <summary>Slice n of the given size; with start (0-based) and limit, limit items from start on, counted from slice n.</summary>
        static IEnumerable<T> Take<T>(IEnumerable<T> items, int n, int size, string start, string limit)
        {
            if (int.TryParse(limit, out int l) && l > 0)
                return items.Skip((n - 1) * size + (int.TryParse(start, out int s) && s > 0 ? s : 0)).Take(l);
            return items.Skip((n - 1) * size).Take(size);
        }
    }
}
