using System.Collections.Generic;

namespace CalriNor.Model
{
    public class CategoryPageModel : APIStatus
    {
        public List<NewsDetailsModel> type_info { get; set; }
        /// <summary>
        /// A single section object, unlike the list-valued fields around it.
        /// </summary>
        public SectionsModel eod_subcat { get; set; }
        public List<NewsDetailsModel> data { get; set; }
        public List<AdModel> adModels { get; set; }
        public string Cattype { get; set; }
        public string url_type { get; set; }
        public string id { get; set; }
        /// <summary>
        /// The cached text the caller passed in with the request (set by the app, not sent).
        /// </summary>
        public string OfflineStatus { get; set; }
    }
}
