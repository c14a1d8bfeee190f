// A local replacement of the publisher's news server: it answers what the app requests, computed
// from data/. This file loads data/*.json and holds the lookups and filters every reply shares.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace NewsServer
{
    /// <summary>
    /// The hand-written data of data/: stories, categories, locations, topics and tags, authors,
    /// horoscope signs, weather, static pages, the menu, ads and the app configuration.
    /// </summary>
    public sealed class NewsData
    {
        public List<JsonObject> Stories { get; private set; }
        public List<JsonObject> Categories { get; private set; }
        public List<JsonObject> Locations { get; private set; }
        public List<JsonObject> Topics { get; private set; }
        public List<JsonObject> Authors { get; private set; }
        public List<JsonObject> Horoscope { get; private set; }
        public List<JsonObject> Weather { get; private set; }
        public List<JsonObject> Menu { get; private set; }
        public List<JsonObject> Ads { get; private set; }
        public JsonObject Pages { get; private set; }
        public JsonObject Config { get; private set; }

        /// <summary>Reads every file of the data folder; stories are kept newest first.</summary>
        public static NewsData Load(string folder)
        {
            List<JsonObject> list(string name) => JsonNode.Parse(File.ReadAllText(Path.Combine(folder, name + ".json"))).AsArray().Select(n => n.AsObject()).ToList();
            JsonObject obj(string name) => JsonNode.Parse(File.ReadAllText(Path.Combine(folder, name + ".json"))).AsObject();
            return new NewsData
            {
                Stories = list("stories").OrderByDescending(s => Str(s, "published"), StringComparer.Ordinal).ToList(),
                Categories = list("categories"),
                Locations = list("locations"),
                Topics = list("topics"),
                Authors = list("authors"),
                Horoscope = list("horoscope"),
                Weather = list("weather"),
                Menu = list("menu"),
                Ads = list("ads"),
                Pages = obj("pages"),
                Config = obj("config"),
            };
        }

        /// <summary>The string value of a field, or "" when it is missing.</summary>
        public static string Str(JsonNode node, string key)
        {
            var value = node?[key];
            return value == null ? "" : value.ToString();
        }

        public static bool Flag(JsonNode node, string key) => node?[key] is JsonValue v && v.TryGetValue(out bool b) && b;

        public JsonObject Category(string id) => Categories.FirstOrDefault(c => Str(c, "id") == id);
        public JsonObject Location(string id) => Locations.FirstOrDefault(l => Str(l, "id") == id);
        public JsonObject Topic(string id) => Topics.FirstOrDefault(t => Str(t, "id") == id);
        public JsonObject Author(string id) => string.IsNullOrEmpty(id) ? null : Authors.FirstOrDefault(a => Str(a, "id") == id);
        public JsonObject StoryBySlug(string slug) => Stories.FirstOrDefault(s => Str(s, "slug") == slug);

        /// <summary>The URL path of a category: its slug, under its parent's slug for a subcategory.</summary>
        public string CategoryUrl(JsonObject category)
        {
            var parent = Category(Str(category, "parent"));
            return parent == null ? Str(category, "slug") : Str(parent, "slug") + "/" + Str(category, "slug");
        }

        /// <summary>
        /// The category, subcategory or location a request names. A slug may be a path
        /// ("sports/cricket"): its last segment is matched. Locations are tried first when
        /// preferLocation is set (source=location or a _location key), categories first otherwise.
        /// </summary>
        public Scope Resolve(string slug, string id, bool preferLocation)
        {
            string last = (slug ?? "").Trim('/').Split('/').Last();
            id = id ?? "";
            Scope find(Func<JsonObject, bool> match)
            {
                var c = Categories.FirstOrDefault(match);
                var l = Locations.FirstOrDefault(match);
                var category = c == null ? null : new Scope(Str(c, "parent") == "" ? "category" : "subcategory", c);
                var location = l == null ? null : new Scope("location", l);
                return preferLocation ? location ?? category : category ?? location;
            }
            return (last == "" ? null : find(x => Str(x, "slug") == last)) ?? (id == "" ? null : find(x => Str(x, "id") == id));
        }

        /// <summary>
        /// The stories of a scope, newest first: a category includes its subcategories, a place the
        /// places under it (a country its states and their cities). No scope means every story.
        /// </summary>
        public IEnumerable<JsonObject> InScope(Scope scope)
        {
            if (scope == null) return Stories;
            string id = Str(scope.Entity, "id");
            if (scope.Type == "location")
                return Stories.Where(s => Within(Str(s, "location"), id));
            return Stories.Where(s => Str(s, "category") == id || Str(Category(Str(s, "category")), "parent") == id);
        }

        /// <summary>Whether location place is location id or lies under it (a city under its state and country).</summary>
        bool Within(string place, string id) => place != "" && (place == id || Within(Str(Location(place), "parent"), id));

        /// <summary>
        /// The lead-card type (eod1-eod5, data/categories.json) of a category or subcategory scope;
        /// for a location or no scope, that of the category of the first story.
        /// </summary>
        public string EodType(Scope scope, JsonObject first) =>
            Str(scope != null && scope.Type != "location" ? scope.Entity : Category(Str(first, "category")), "eodtype");

        /// <summary>
        /// Keeps the stories of a story_type: "photo"/"photos" are galleries and sliders (42, 43),
        /// "video"/"videos" are videos (44); anything else keeps all.
        /// </summary>
        public static IEnumerable<JsonObject> OfType(IEnumerable<JsonObject> stories, string storyType)
        {
            string t = (storyType ?? "").ToLowerInvariant();
            if (t.StartsWith("photo")) return stories.Where(s => Str(s, "content_type_id") == "42" || Str(s, "content_type_id") == "43");
            if (t.StartsWith("video")) return stories.Where(s => Str(s, "content_type_id") == "44");
            return stories;
        }

        /// <summary>Drops the stories whose ids are in the comma list filter_stories.</summary>
        public static IEnumerable<JsonObject> Except(IEnumerable<JsonObject> stories, string filterStories)
        {
            var ids = new HashSet<string>((filterStories ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries));
            return stories.Where(s => !ids.Contains(Str(s, "id")));
        }

        /// <summary>
        /// One page of a list. start counts from 1 (the app sends 1, 11, 21, ...); 0 or a missing
        /// start is the first item. A missing or non-positive limit gives defaultLimit items.
        /// </summary>
        public static List<JsonObject> Page(IEnumerable<JsonObject> items, string start, string limit, int defaultLimit)
        {
            int from = int.TryParse(start, out int s) && s > 1 ? s - 1 : 0;
            int count = int.TryParse(limit, out int l) && l > 0 ? l : defaultLimit;
            return items.Skip(from).Take(count).ToList();
        }
    }
}
