/*
 * Models the most-read stories reply: the shared status fields plus a list of stories.
 */
using System.Collections.Generic;

namespace CalriNor.Model
{
    public class MostReadStoriesModel : APIStatus
    {
        public List<NewsDetailsModel> data { get; set; }
    }
}
