// A local replacement of the publisher's news server: it answers what the app requests, computed
// from data/. This file keeps the notification settings each device has set, in memory.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using static NewsServer.NewsData;

namespace NewsServer
{
    /// <summary>
    /// Per device: which top-level categories send notifications and whether they sound. A new
    /// device has every category on and sound on. Kept in memory until the server stops.
    /// </summary>
    public sealed class NotificationSettings
    {
        readonly object gate = new object();
        readonly Dictionary<string, (HashSet<string> off, bool sound)> devices = new Dictionary<string, (HashSet<string>, bool)>();

        /// <summary>
        /// Applies one request of set-device-notification-settings.php and answers the device's
        /// settings as CategoriesModel. id with catonoff "1"/"0" switches a category; device_sound
        /// "1"/"0" switches the sound; empty values change nothing.
        /// </summary>
        public JsonObject Apply(NewsData data, string deviceId, string id, string catOnOff, string deviceSound)
        {
            lock (gate)
            {
                string key = deviceId ?? "";
                if (!devices.TryGetValue(key, out var state)) state = (new HashSet<string>(), true);
                if (!string.IsNullOrEmpty(id) && data.Category(id) != null)
                {
                    if (catOnOff == "0") state.off.Add(id);
                    else if (catOnOff == "1") state.off.Remove(id);
                }
                if (deviceSound == "0" || deviceSound == "1") state.sound = deviceSound == "1";
                devices[key] = state;
                var categories = data.Categories.Where(c => Str(c, "parent") == "").Select(c => (JsonNode)new JsonObject
                {
                    ["id"] = Str(c, "id"),
                    ["name"] = Str(c, "name"),
                    ["url"] = data.CategoryUrl(c),
                    ["slug"] = Str(c, "slug"),
                    ["flag"] = state.off.Contains(Str(c, "id")) ? "0" : "1",
                });
                return new JsonObject
                {
                    ["status"] = "success",
                    ["msg"] = "",
                    ["sound"] = state.sound ? "1" : "0",
                    ["categoryDetails"] = new JsonArray(categories.ToArray()),
                };
            }
        }
    }
}
