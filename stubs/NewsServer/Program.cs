// A local replacement of the publisher's news server: it answers what the app requests, computed
// from data/. Start it with `dotnet run --project stubs/NewsServer -- --urls http://127.0.0.1:5080`
// (any address; absolute URLs in replies follow the address each request came to).
using System;
using System.IO;
using System.Net;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using NewsServer;

var builder = WebApplication.CreateBuilder(args);
var app = builder.Build();
var data = NewsData.Load(Path.Combine(AppContext.BaseDirectory, "data"));
var notifications = new NotificationSettings();
var options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

// A reply whose status is "error" goes out as 404, the others as 200.
IResult Send(JsonObject reply) => Results.Text(reply.ToJsonString(options), "application/json; charset=utf-8", null,
    reply["status"]?.ToString() == "error" ? StatusCodes.Status404NotFound : StatusCodes.Status200OK);
void Api(string path, Func<Replies, JsonObject> reply) => app.MapGet(path, (HttpRequest request) => Send(reply(new Replies(data, request))));

Api("/api/v3/home", r => r.Home());
Api("/api/v3/breaking-news", r => r.Breaking());
Api("/api/v3/multimedia", r => r.Multimedia());
Api("/api/v3/horoscope", r => r.Horoscope());
Api("/api/v3/tag-stories", r => r.TagStories());
Api("/api/v3/most-read", r => r.MostRead());
Api("/api/v3/story", r => r.Story());
Api("/api/v3/category", r => r.Category());
Api("/api/v3/sub-category", r => r.SubCategory());
Api("/api/v3/category-news", r => r.CategoryNews(""));
app.MapGet("/api/v3/category-news/{keys}", (HttpRequest request, string keys) => Send(new Replies(data, request).CategoryNews(keys)));
Api("/api/v3/states", r => r.States());
Api("/api/v3/weather", r => r.Weather());
Api("/api/v3/photo-video", r => r.PhotoVideo());
Api("/api/v3/author", r => r.Author());
Api("/api/v3/network-feed", r => r.NetworkFeed());
Api("/api/v3/menu", r => r.Menu());
Api("/api/v3/nearby", r => r.Nearby());
Api("/api/v3/nearby-categories", r => r.NearbyCategories());
Api("/api/v3/static-pages", r => r.StaticPage());
Api("/app/api/v3/extra/app-configuration", r => r.AppConfiguration());
app.MapGet("/mobileservice/set-device-notification-settings.php", (HttpRequest request) => Send(notifications.Apply(data,
    request.Query["device_id"], request.Query["id"], request.Query["catonoff"], request.Query["device_sound"])));

// What the absolute URLs of the replies point at: images, the video player, the web pages.
app.MapGet("/media/{**path}", (string path) => Results.Bytes(TinyPng.For(path), "image/png"));
app.MapGet("/player/{slug}", (string slug) =>
{
    var story = data.StoryBySlug(slug);
    return story == null ? Results.NotFound() : Results.Content("<html><body><h3>" + WebUtility.HtmlEncode(NewsData.Str(story, "title"))
        + "</h3><p>" + WebUtility.HtmlEncode(NewsData.Str(story, "description")) + "</p></body></html>", "text/html; charset=utf-8");
});
app.MapGet("/pages/{name}", (string name) =>
{
    var html = data.Pages[name];
    return html == null ? Results.NotFound() : Results.Content("<html><body>" + html + "</body></html>", "text/html; charset=utf-8");
});

// The footer's E-Paper page (WebViewPage: APIServer + "epaper").
app.MapGet("/epaper", () => Results.Content("<html><body>" + data.Pages["epaper"] + "</body></html>", "text/html; charset=utf-8"));

app.Run();
