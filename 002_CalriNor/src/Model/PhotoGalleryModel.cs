using System.Collections.Generic;

namespace CalriNor.Model
{
    /// <summary>
    /// Photo and video list for a category or location. type_info says which one was asked for.
    /// </summary>
    public class PhotoVideobyCatLocModel : APIStatus
    {
        public Type_Info type_info { get; set; }

        public List<NewsDetailsModel> newsDetailsModel { get; set; }
        public List<AdModel> adModels { get; set; }
        /// <summary>
        /// The cached text the caller passed in with the request (set by the app, not sent).
        /// </summary>
        public string OfflineStatus { get; set; }
    }
    public class Type_Info
    {
        public string type { get; set; }

        /// <summary>
        /// Filled only when the listing is by location. It is null otherwise.
        /// </summary>
        public Country country { get; set; }
    }

    public class Country
    {
        public string id { get; set; }

        public string name { get; set; }

        public string slug { get; set; }

        public string location_longitude { get; set; }

        public string location_lattitude { get; set; }

        public string is_visible_on_front { get; set; }

    }
}
