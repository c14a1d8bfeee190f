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
    }
}
