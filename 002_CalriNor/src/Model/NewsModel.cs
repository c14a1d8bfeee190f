using System.Collections.Generic;

namespace CalriNor.Model
{
    public class NewsModel : APIStatus
    {
        /// <summary>
        /// Unlike sibling replies, this list is named newsDetailsModel rather than data.
        /// </summary>
        public List<NewsDetailsModel> newsDetailsModel { get; set; }
        public string searchText { get; set; }
        /// <summary>
        /// The story type the request asked for (blank for all stories), which tells the search
        /// page the tab a reply belongs to.
        /// </summary>
        public string story_type { get; set; }
    }
}
