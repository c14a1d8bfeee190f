using System.Collections.Generic;

namespace CalriNor.Model
{
    public class AutherDetailsModel : APIStatus
    {
        public AuthorDetails info { get; set; }
        public List<NewsDetailsModel> data { get; set; }
        /// <summary>
        /// The JSON text this model was read from (set by the app, not sent): the author view
        /// model caches it and compares it with the cached copy.
        /// </summary>
        public string jsondata { get; set; }
    }

    /// <summary>
    /// Also embedded as HoroscopeModel.author. Every id, including id and user_id, is a string as
    /// sent, so compare ids as text rather than parsing them.
    /// </summary>
    public class AuthorDetails
    {
        public string slug { get; set; }
        public string name { get; set; }
        public string alternate_name { get; set; }
        public string user_id { get; set; }
        public string author_byline { get; set; }
        public string photo { get; set; }
        public string biography { get; set; }
        public string twitter { get; set; }
        public string facebook { get; set; }
        public string googleplus { get; set; }
        public string linkedin { get; set; }
        public string id { get; set; }
        public string first_name { get; set; }
        public string last_name { get; set; }
        public string first_name_lng { get; set; }
        public string last_name_lng { get; set; }
    }
}
