// A local replacement of the publisher's news server: it answers what the app requests, computed
// from data/. This file computes the reply of each endpoint from the request's parameters.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;
using static NewsServer.NewsData;

namespace NewsServer
{
    /// <summary>
    /// One method per endpoint family. Each reads the query, filters and pages the data, and returns
    /// the JSON the app's parser of that endpoint reads.
    /// A reply whose status is "error" is sent with HTTP 404. Lists page with start counted from 1
    /// (the app sends 1, 11, 21, ...) except the home feed, whose start is 0-based.
    /// </summary>
    public sealed class Replies
    {
        readonly NewsData data;
        readonly StoryJson json;
        readonly IQueryCollection q;

        public Replies(NewsData data, HttpRequest request)
        {
            this.data = data;
            json = new StoryJson(data, request.Scheme + "://" + request.Host);
            q = request.Query;
        }

        string P(string name) => q[name].ToString().Trim();

        static JsonObject Error(string msg) => new JsonObject { ["status"] = "error", ["msg"] = msg };

        /// <summary>The ads of a details page (every slot but the listing, interstitial and head banner).</summary>
        JsonArray StoryAds() => json.AdModels(a => !new[] { "listing", "interstitial", "head_banner" }.Contains(Str(a, "position")));

        JsonArray ListingAds() => json.AdModels(a => Str(a, "position") == "listing");

        string AdUnit(string position) => Str(data.Ads.FirstOrDefault(a => Str(a, "position") == position), "unit");

        JsonArray Items(IEnumerable<JsonObject> stories) => StoryJson.Array(stories.Select(json.ListItem));

        /// <summary>/api/v3/home: one section per key of "keys", in the order asked.</summary>
        public JsonObject Home()
        {
            var keys = P("keys").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            var sections = keys.Select(k => (JsonNode)HomeSections.Build(data, json, k, P("slug"), P("cid"), P("source"), P("story_type"), P("start"), P("limit")));
            return new JsonObject
            {
                ["status"] = "success",
                ["msg"] = "",
                ["sectionsModel"] = new JsonArray(sections.ToArray()),
                ["bimage"] = "",
                ["burl"] = "",
                ["bname"] = "",
                ["bstatus"] = "",
                ["bid"] = "",
                ["Android_InterstitialUnitId"] = AdUnit("interstitial"),
                ["IOS_InterstitialUnitId"] = AdUnit("interstitial"),
                ["Android_HeadBanner_ListingUnitId"] = AdUnit("head_banner"),
                ["iOS_HeadBanner_ListingUnitId"] = AdUnit("head_banner"),
            };
        }

        /// <summary>/api/v3/breaking-news: the stories flagged breaking, newest first.</summary>
        public JsonObject Breaking() => new JsonObject
        {
            ["status"] = "success",
            ["msg"] = "",
            ["searchText"] = "",
            ["newsDetailsModel"] = Items(data.Stories.Where(s => Flag(s, "breaking"))),
        };

        /// <summary>
        /// /api/v3/multimedia: a key with "video" lists videos, any other galleries and
        /// sliders, of the scope slug names (a location first when source=location). data has one
        /// group "All"; categories offers it ("#", switched in the app) and every category that has
        /// such stories (opened through photo-video).
        /// </summary>
        public JsonObject Multimedia()
        {
            string type = P("keys").ToLowerInvariant().Contains("video") ? "video" : "photo";
            var scope = data.Resolve(P("slug"), "", P("source").ToLowerInvariant() == "location" || P("keys").Contains("_location"));
            var media = OfType(data.Stories, type).ToList();
            var inScope = OfType(data.InScope(scope), type).Take(10);
            var categories = new List<JsonNode> { new JsonObject { ["id"] = "#", ["name"] = "All", ["url"] = "", ["slug"] = "", ["flag"] = "" } };
            categories.AddRange(data.Categories.Where(c => media.Any(s => Str(s, "category") == Str(c, "id") || Str(data.Category(Str(s, "category")), "parent") == Str(c, "id"))).Select(c => (JsonNode)json.CategoryObject(c)));
            return new JsonObject
            {
                ["status"] = "success",
                ["msg"] = "",
                ["data"] = new JsonArray(new JsonObject { ["key"] = "All", ["item"] = Items(inScope) }),
                ["categories"] = new JsonArray(categories.ToArray()),
            };
        }

        /// <summary>
        /// /api/v3/horoscope: every sign, or the sign of "id". Authors are arrays here, as the
        /// hand-written parser reads them. An unknown id answers data {"msg"}.
        /// </summary>
        public JsonObject Horoscope()
        {
            string id = P("id");
            var signs = id == "" ? data.Horoscope : data.Horoscope.Where(h => Str(h, "id") == id).ToList();
            if (signs.Count == 0)
                return new JsonObject { ["status"] = "error", ["msg"] = "No horoscope with id " + id, ["data"] = new JsonObject { ["msg"] = "No horoscope with id " + id } };
            return new JsonObject { ["status"] = "success", ["data"] = new JsonArray(signs.Select(h => (JsonNode)json.HoroscopeItem(h, true)).ToArray()) };
        }

        /// <summary>
        /// /api/v3/tag-stories: the topic or tag of "slug" (tag[] holds its header) and its
        /// stories (data[], image as {"280_183_m": url}), of story_type if given, paged by
        /// start/limit (10).
        /// </summary>
        public JsonObject TagStories()
        {
            var topic = data.Topics.FirstOrDefault(t => Str(t, "slug") == P("slug"));
            if (topic == null)
                return new JsonObject { ["status"] = "error", ["msg"] = "No topic or tag " + P("slug"), ["tag"] = new JsonArray(), ["data"] = new JsonObject { ["msg"] = "No topic or tag " + P("slug") } };
            string id = Str(topic, "id");
            var stories = OfType(data.Stories.Where(s => (s["topics"] as JsonArray ?? new JsonArray()).Any(t => t.ToString() == id)), P("story_type"));
            return new JsonObject
            {
                ["status"] = "success",
                ["tag"] = new JsonArray(json.TopicHeader(topic)),
                ["data"] = StoryJson.Array(Page(stories, P("start"), P("limit"), 10).Select(json.ParsedItem)),
            };
        }

        /// <summary>
        /// /api/v3/most-read: stories of story_type (photos: 42/43, videos: 44, else all),
        /// ordered by view count, highest first; limit (10).
        /// </summary>
        public JsonObject MostRead()
        {
            var stories = OfType(data.Stories, P("story_type")).OrderByDescending(s => int.TryParse(Str(s, "views"), out int v) ? v : 0);
            return new JsonObject
            {
                ["status"] = "success",
                ["msg"] = "",
                ["data"] = StoryJson.Array(Page(stories, "", P("limit"), 10).Select(json.ParsedItem)),
            };
        }

        /// <summary>
        /// /api/v3/story: the story of "slug" with its neighbours of the same content type
        /// (previous_story newer, next_story older), up to 4 related stories of its category, its
        /// topics and tags, and the ads of a details page.
        /// </summary>
        public JsonObject Story()
        {
            var story = data.StoryBySlug(P("slug"));
            if (story == null) return Error("No story " + P("slug"));
            var sameType = data.Stories.Where(s => Str(s, "content_type_id") == Str(story, "content_type_id")).ToList();
            int at = sameType.IndexOf(story);
            var category = data.Category(Str(story, "category"));
            string family = Str(category, "parent") == "" ? Str(category, "id") : Str(category, "parent");
            var related = data.Stories.Where(s => s != story && (Str(s, "category") == family || Str(data.Category(Str(s, "category")), "parent") == family)).Take(4);
            var reply = new JsonObject
            {
                ["status"] = "success",
                ["msg"] = "",
                ["permalink_type"] = Str(story, "location") == "" ? "category" : "location",
                ["data"] = json.Detail(story),
                ["related_stories"] = Items(related),
                ["topics"] = StoryJson.Array((story["topics"] as JsonArray ?? new JsonArray()).Select(t => data.Topic(t.ToString())).Where(t => t != null).Select(json.TopicItem)),
                ["adModels"] = StoryAds(),
            };
            if (at > 0) reply["previous_story"] = json.ListItem(sameType[at - 1]);
            if (at < sameType.Count - 1) reply["next_story"] = json.ListItem(sameType[at + 1]);
            return reply;
        }

        /// <summary>
        /// /api/v3/category: the latest stories of the category or location of slug (or
        /// detailSlug), without filter_stories, paged by offset (from 1) and limit (5).
        /// </summary>
        public JsonObject Category()
        {
            string slug = P("slug") != "" ? P("slug") : P("detailSlug");
            var scope = data.Resolve(slug, P("category_id"), false);
            if (scope == null && slug != "") return Error("No category " + slug);
            var stories = Except(data.InScope(scope), P("filter_stories"));
            return new JsonObject
            {
                ["status"] = "success",
                ["msg"] = "",
                ["url_type"] = scope?.Type ?? "",
                ["id"] = scope == null ? "" : Str(scope.Entity, "id"),
                ["data"] = Items(Page(stories, P("offset"), P("limit"), 5)),
            };
        }

        /// <summary>/api/v3/sub-category: the listing of /api/v3/category-news, its key in the "key" parameter.</summary>
        public JsonObject SubCategory() => CategoryNews(P("key"));

        /// <summary>
        /// /api/v3/category-news/{keys}: the listing of the category, subcategory or location
        /// of slug, without filter_stories.
        /// With eod_logic present (paging): data is one page by start (from 1) and limit (5).
        /// With key eod_subcat (first load): eod_subcat holds the 3 lead-first stories, data the
        /// next 4 (the recommended strip).
        /// With no key: type ("category", "loc", "subcategory") and type_info tell the app where
        /// to redirect a visible item; data is one page by start and limit (10).
        /// </summary>
        public JsonObject CategoryNews(string keys)
        {
            var scope = data.Resolve(P("slug"), "", false);
            if (scope == null) return Error("No category or location " + P("slug"));
            var entity = scope.Entity;
            var stories = Except(data.InScope(scope), P("filter_stories"));
            var reply = new JsonObject
            {
                ["status"] = "success",
                ["msg"] = "",
                ["type"] = scope.Type == "location" ? "loc" : scope.Type,
                ["Cattype"] = scope.Type,
                ["url_type"] = scope.Type,
                ["id"] = Str(entity, "id"),
                ["type_info"] = new JsonArray(new JsonObject
                {
                    ["id"] = Str(entity, "id"),
                    ["name"] = Str(entity, "name"),
                    ["slug"] = Str(entity, "slug"),
                    ["url"] = scope.Type == "location" ? Str(entity, "slug") : data.CategoryUrl(entity),
                    ["is_visible_on_front"] = Str(entity, "is_visible_on_front"),
                }),
                ["adModels"] = ListingAds(),
            };
            if (q.ContainsKey("eod_logic"))
            {
                reply["data"] = Items(Page(stories, P("start"), P("limit"), 5));
            }
            else if ((keys ?? "").Trim() == "eod_subcat")
            {
                var ordered = stories.OrderByDescending(s => Flag(s, "lead")).ToList();
                reply["eod_subcat"] = new JsonObject
                {
                    ["key"] = "eod_subcat",
                    ["display_name"] = Str(entity, "name"),
                    ["display_name_url"] = reply["type_info"][0]["url"].ToString(),
                    ["eodtype"] = data.EodType(scope, ordered.FirstOrDefault()),
                    ["display_logic"] = "latest",
                    ["card_type"] = "eod",
                    ["url_type"] = scope.Type,
                    ["id"] = Str(entity, "id"),
                    ["is_visible_on_front"] = Str(entity, "is_visible_on_front"),
                    ["data"] = Items(ordered.Take(3)),
                };
                reply["data"] = Items(ordered.Skip(3).Take(4));
            }
            else
            {
                reply["data"] = Items(Page(stories, P("start"), P("limit"), 10));
            }
            return reply;
        }

        static JsonObject StateCity(JsonObject location) => new JsonObject
        {
            ["id"] = Str(location, "id"),
            ["name"] = Str(location, "name"),
            ["name_lng"] = Str(location, "name"),
            ["slug"] = Str(location, "slug"),
            ["location_longitude"] = Str(location, "lon"),
            ["location_lattitude"] = Str(location, "lat"),
            ["is_visible_on_front"] = Str(location, "is_visible_on_front"),
        };

        /// <summary>
        /// /api/v3/states: for a state's id, its cities (level "city"); for a city's id, no
        /// list and an empty level; otherwise every state (level "state"). q keeps the names that
        /// contain it. data.Level repeats the level.
        /// </summary>
        public JsonObject States()
        {
            var place = data.Location(P("id"));
            string level = Str(place, "level") == "state" ? "city" : Str(place, "level") == "city" ? "" : "state";
            var list = level == "city" ? data.Locations.Where(l => Str(l, "parent") == Str(place, "id"))
                : level == "state" ? data.Locations.Where(l => Str(l, "level") == "state")
                : Enumerable.Empty<JsonObject>();
            if (P("q") != "") list = list.Where(l => Str(l, "name").Contains(P("q"), StringComparison.OrdinalIgnoreCase));
            return new JsonObject
            {
                ["status"] = "success",
                ["msg"] = "",
                ["level"] = level,
                ["stateCity"] = StoryJson.Array(list.Select(StateCity)),
                ["data"] = new JsonObject { ["Level"] = level },
            };
        }

        static double Number(string text) => double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : double.NaN;

        /// <summary>Kilometres between two points (haversine).</summary>
        static double Distance(double lat1, double lon1, double lat2, double lon2)
        {
            double rad(double x) => x * Math.PI / 180;
            double a = Math.Pow(Math.Sin(rad(lat2 - lat1) / 2), 2) + Math.Cos(rad(lat1)) * Math.Cos(rad(lat2)) * Math.Pow(Math.Sin(rad(lon2 - lon1) / 2), 2);
            return 6371 * 2 * Math.Asin(Math.Sqrt(a));
        }

        /// <summary>
        /// /api/v3/weather: the weather of the city named by "location" (any case), else of the
        /// city with weather nearest to lat/lon. data holds main, wind, clouds and a single
        /// weather object with icon_url.
        /// </summary>
        public JsonObject Weather()
        {
            var city = data.Locations.FirstOrDefault(l => Str(l, "name").Equals(P("location"), StringComparison.OrdinalIgnoreCase) && data.Weather.Any(w => Str(w, "location") == Str(l, "id")));
            double lat = Number(P("lat")), lon = Number(P("lon"));
            if (city == null && !double.IsNaN(lat) && !double.IsNaN(lon))
                city = data.Locations.Where(l => data.Weather.Any(w => Str(w, "location") == Str(l, "id")))
                    .OrderBy(l => Distance(lat, lon, Number(Str(l, "lat")), Number(Str(l, "lon")))).FirstOrDefault();
            var w = city == null ? null : data.Weather.First(x => Str(x, "location") == Str(city, "id"));
            if (w == null) return new JsonObject { ["status"] = "error", ["msg"] = "No weather for this place", ["errorMessage"] = "No weather for this place" };
            return new JsonObject
            {
                ["status"] = "success",
                ["name"] = Str(city, "name"),
                ["data"] = new JsonObject
                {
                    ["main"] = new JsonObject
                    {
                        ["temp"] = Str(w, "temp"),
                        ["pressure"] = Str(w, "pressure"),
                        ["humidity"] = Str(w, "humidity"),
                        ["temp_min"] = Str(w, "temp_min"),
                        ["temp_max"] = Str(w, "temp_max"),
                        ["sea_level"] = "",
                        ["grnd_level"] = "",
                    },
                    ["wind"] = new JsonObject { ["speed"] = Str(w, "wind_speed"), ["deg"] = Str(w, "wind_deg") },
                    ["clouds"] = new JsonObject { ["all"] = Str(w, "clouds") },
                    ["weather"] = new JsonObject
                    {
                        ["id"] = Str(w, "condition_id"),
                        ["main"] = Str(w, "main"),
                        ["description"] = Str(w, "description"),
                        ["icon"] = Str(w, "icon"),
                        ["icon_url"] = json.Image("weather", Str(w, "icon")),
                    },
                },
            };
        }

        /// <summary>
        /// /api/v3/photo-video: stories of the category or location of slug or cid (a location
        /// first when source=location; neither means all), of story_type (photos, videos or any),
        /// without filter_stories, paged by start (from 1) and limit (10).
        /// </summary>
        public JsonObject PhotoVideo()
        {
            bool byLocation = P("source").ToLowerInvariant() == "location";
            var scope = data.Resolve(P("slug"), P("cid"), byLocation);
            if (scope == null && (P("slug") != "" || P("cid") != "")) return Error("No category or location " + P("slug") + P("cid"));
            var stories = Except(OfType(data.InScope(scope), P("story_type")), P("filter_stories"));
            var typeInfo = new JsonObject { ["type"] = scope?.Type == "location" ? "location" : "category" };
            if (scope?.Type == "location")
            {
                typeInfo["country"] = new JsonObject
                {
                    ["id"] = Str(scope.Entity, "id"),
                    ["name"] = Str(scope.Entity, "name"),
                    ["slug"] = Str(scope.Entity, "slug"),
                    ["location_longitude"] = Str(scope.Entity, "lon"),
                    ["location_lattitude"] = Str(scope.Entity, "lat"),
                    ["is_visible_on_front"] = Str(scope.Entity, "is_visible_on_front"),
                };
            }
            return new JsonObject
            {
                ["status"] = "success",
                ["msg"] = "",
                ["type_info"] = typeInfo,
                ["newsDetailsModel"] = Items(Page(stories, P("start"), P("limit"), 10)),
                ["adModels"] = ListingAds(),
            };
        }

        /// <summary>
        /// /api/v3/author: the author of "id" (info) and the stories they wrote (data, and the
        /// same list in item, which the app's view model checks), paged by start (from 1) and
        /// limit (10).
        /// </summary>
        public JsonObject Author()
        {
            var author = data.Author(P("id"));
            if (author == null) return Error("No author " + P("id"));
            var stories = Items(Page(data.Stories.Where(s => Str(s, "author") == P("id")), P("start"), P("limit"), 10));
            return new JsonObject
            {
                ["status"] = "success",
                ["msg"] = "",
                ["info"] = json.AuthorObject(author),
                ["data"] = stories,
                ["item"] = stories.DeepClone(),
            };
        }

        /// <summary>
        /// /api/v3/network-feed (level=search): stories whose title or description contains
        /// q, ignoring case, of story_type (photo, video or any), paged by start (from 1) and
        /// limit (10). searchText echoes the trimmed q, as the search page compares it.
        /// </summary>
        public JsonObject NetworkFeed()
        {
            string word = P("q");
            var found = word == "" ? Enumerable.Empty<JsonObject>()
                : data.Stories.Where(s => Str(s, "title").Contains(word, StringComparison.OrdinalIgnoreCase) || Str(s, "description").Contains(word, StringComparison.OrdinalIgnoreCase));
            return new JsonObject
            {
                ["status"] = "success",
                ["msg"] = "",
                ["level"] = P("level"),
                ["searchText"] = word,
                ["newsDetailsModel"] = Items(Page(OfType(found, P("story_type")), P("start"), P("limit"), 10)),
            };
        }

        /// <summary>One menu entry of data/menu.json with its names, slugs and places filled in (a city with its state).</summary>
        JsonObject MenuEntry(JsonObject entry, bool withChildren)
        {
            string type = Str(entry, "type"), id = Str(entry, "id");
            var o = new JsonObject
            {
                ["name"] = Str(entry, "name"),
                ["url"] = "",
                ["slug"] = "",
                ["type"] = type,
                ["id"] = id,
                ["icon"] = "",
                ["location_lattitude"] = "",
                ["location_longitude"] = "",
                ["state_id"] = "",
                ["state_name"] = "",
                ["state_slug"] = "",
                ["is_visible_on_front"] = "yes",
            };
            if (type == "custom")
            {
                o["id"] = Str(entry, "page");
                o["url"] = json.BaseUrl + "/pages/" + Str(entry, "page");
            }
            else if (type == "category" || type == "subcategory")
            {
                var c = data.Category(id);
                o["name"] = Str(c, "name");
                o["slug"] = Str(c, "slug");
                o["url"] = data.CategoryUrl(c);
                o["is_visible_on_front"] = Str(c, "is_visible_on_front");
            }
            else if (type == "location")
            {
                var l = data.Location(id);
                var state = Str(l, "level") == "city" ? data.Location(Str(l, "parent")) : null;
                o["name"] = Str(l, "name");
                o["slug"] = Str(l, "slug");
                o["url"] = Str(l, "slug");
                o["location_lattitude"] = Str(l, "lat");
                o["location_longitude"] = Str(l, "lon");
                o["state_id"] = Str(state, "id");
                o["state_name"] = Str(state, "name");
                o["state_slug"] = Str(state, "slug");
                o["is_visible_on_front"] = Str(l, "is_visible_on_front");
            }
            else if (type == "topic" || type == "topics" || type == "tag" || type == "tags")
            {
                var t = data.Topic(id);
                o["name"] = Str(t, "name");
                o["slug"] = Str(t, "slug");
                o["url"] = StoryJson.TopicUrl(t);
                o["icon"] = json.Image("topic", Str(t, "slug"));
            }
            if (withChildren)
                o["children"] = StoryJson.Array((entry["children"] as JsonArray ?? new JsonArray()).Select(c => MenuEntry(c.AsObject(), false)));
            return o;
        }

        /// <summary>
        /// /api/v3/menu: apppancakeMenuModel is the whole drawer of data/menu.json;
        /// mainMenuModel (the sub-menu strips) is its category and location entries.
        /// </summary>
        public JsonObject Menu() => new JsonObject
        {
            ["status"] = "success",
            ["msg"] = "",
            ["apppancakeMenuModel"] = StoryJson.Array(data.Menu.Select(m => MenuEntry(m, true))),
            ["mainMenuModel"] = StoryJson.Array(data.Menu.Where(m => Str(m, "type") == "category" || Str(m, "type") == "location").Select(m => MenuEntry(m, true))),
        };

        /// <summary>
        /// /api/v3/nearby: stories with a place, within 50 km of lat/lon (nearest first) or,
        /// without a position, of location lid (a state with its cities); cid keeps one category
        /// (with its subcategories). loc_points are the places of the stories listed.
        /// </summary>
        public JsonObject Nearby()
        {
            double lat = Number(P("lat")), lon = Number(P("lon"));
            var located = data.Stories.Where(s => data.Location(Str(s, "location")) != null);
            IEnumerable<JsonObject> stories;
            double away(JsonObject s) => Distance(lat, lon, Number(Str(data.Location(Str(s, "location")), "lat")), Number(Str(data.Location(Str(s, "location")), "lon")));
            if (!double.IsNaN(lat) && !double.IsNaN(lon))
                stories = located.Where(s => away(s) <= 50).OrderBy(away);
            else
                stories = data.InScope(data.Resolve("", P("lid"), true)).Where(s => located.Contains(s));
            if (P("cid") != "")
                stories = stories.Where(s => Str(s, "category") == P("cid") || Str(data.Category(Str(s, "category")), "parent") == P("cid"));
            var list = stories.Take(10).ToList();
            var points = list.Select(s => data.Location(Str(s, "location"))).Distinct()
                .Select(l => (JsonNode)new JsonObject { ["lat"] = Str(l, "lat"), ["lng"] = Str(l, "lon") }).ToArray();
            return new JsonObject
            {
                ["status"] = "success",
                ["msg"] = "",
                ["data"] = Items(list),
                ["loc_points"] = new JsonArray(points),
                ["loc_points_length"] = points.Length.ToString(),
            };
        }

        /// <summary>
        /// /api/v3/nearby-categories: "#" (all) and each top-level category that has stories
        /// with a place, as {id, name, slug}.
        /// </summary>
        public JsonObject NearbyCategories()
        {
            var withPlace = data.Stories.Where(s => data.Location(Str(s, "location")) != null).ToList();
            var items = new List<JsonObject> { new JsonObject { ["id"] = "#", ["name"] = "All", ["slug"] = "" } };
            items.AddRange(data.Categories.Where(c => Str(c, "parent") == "" && withPlace.Any(s => Str(s, "category") == Str(c, "id") || Str(data.Category(Str(s, "category")), "parent") == Str(c, "id")))
                .Select(c => new JsonObject { ["id"] = Str(c, "id"), ["name"] = Str(c, "name"), ["slug"] = Str(c, "slug") }));
            return new JsonObject { ["status"] = "success", ["msg"] = "", ["filter"] = P("filter"), ["data"] = StoryJson.Array(items) };
        }

        /// <summary>/api/v3/static-pages: the HTML of page (about, legal) as the data string.</summary>
        public JsonObject StaticPage()
        {
            var html = data.Pages[P("page")];
            if (html == null || P("page") == "") return Error("No page " + P("page"));
            return new JsonObject { ["status"] = "success", ["data"] = html.ToString() };
        }

        /// <summary>
        /// /app/api/v3/extra/app-configuration: data/config.json, with APIServer and the live
        /// TV pages on this server, and the AdMob ids nested in "data".
        /// </summary>
        public JsonObject AppConfiguration()
        {
            var c = data.Config;
            string live = json.BaseUrl + "/pages/live";
            return new JsonObject
            {
                ["status"] = "success",
                ["msg"] = "",
                ["APIServer"] = json.BaseUrl + "/",
                ["channel_id"] = Str(c, "channel_id"),
                ["apiVersion"] = Str(c, "apiVersion"),
                ["ios_minimum"] = Str(c, "ios_minimum"),
                ["android_minimum"] = Str(c, "android_minimum"),
                ["RefreshDBTime"] = int.TryParse(Str(c, "RefreshDBTime"), out int refresh) ? refresh : 0,
                ["BookmarkMaxCount"] = int.TryParse(Str(c, "BookmarkMaxCount"), out int bookmarks) ? bookmarks : 0,
                ["isShowAds"] = Str(c, "isShowAds"),
                ["Android_AdUnitID"] = Str(c["admob"], "Google_Admob_App_ID"),
                ["iOS_AdUnitID"] = Str(c["admob"], "Google_Admob_App_ID"),
                ["GTMTrackingId_Android"] = "",
                ["GTMTrackingId_IOS"] = "",
                ["ComScore_Customer"] = "",
                ["ComScore_Secret"] = "",
                ["OpenWeatherMap_ApiKey"] = "",
                ["isTagDetailShare"] = Str(c, "isTagDetailShare"),
                ["isTopicDetailShare"] = Str(c, "isTopicDetailShare"),
                ["Message_no_internet"] = Str(c, "Message_no_internet"),
                ["message"] = Str(c, "message"),
                ["LivetvAndroid"] = live,
                ["LivetviOS"] = live,
                ["MaphtmlURl"] = "",
                ["FCMDeviceToken"] = "",
                ["saveDate"] = "",
                ["data"] = c["admob"]?.DeepClone() ?? new JsonObject(),
            };
        }
    }
}
