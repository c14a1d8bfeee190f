// A local replacement of the publisher's news server: it answers what the app requests, computed
// from data/. This file names the part of the data a request is limited to.
using System.Text.Json.Nodes;

namespace NewsServer
{
    /// <summary>
    /// A category, subcategory or location that a request's slug, cid or id names. Type is
    /// "category", "subcategory" or "location"; Entity is its row in data/.
    /// </summary>
    public sealed record Scope(string Type, JsonObject Entity);
}
