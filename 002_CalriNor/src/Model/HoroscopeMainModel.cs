/*
 * Models horoscope replies: HoroscopeMainModel carries a list of HoroscopeModel entries and
 * HoroscopeDetals carries a single one, both on top of the shared status fields.
 */
using System.Collections.Generic;

namespace CalriNor.Model
{
    public class HoroscopeMainModel : APIStatus
    {
        public List<HoroscopeModel> horoscopeModel { get; set; }  
    }

    /// <summary>
    /// One horoscope entry with its text, images, SEO fields, share links and an embedded author;
    /// author_id is kept as its own string beside that author object.
    /// </summary>
    public class HoroscopeModel
    {
        public string id { get; set; }
        public string title { get; set; }
        public string slug { get; set; }
        public string content { get; set; }
        public string short_description { get; set; }
        public string url { get; set; }
        public string featured_image { get; set; }
        public string modified { get; set; }
        public string horoscope_icon { get; set; }
        public string seo_title { get; set; }
        public string seo_keyword { get; set; }
        public string seo_description { get; set; }
        public string seo_news_keyword { get; set; }
        public string author_id { get; set; }
        public AuthorDetails author { get; set; }
        public string share_facebook_url { get; set; }
        public string share_twitter_url { get; set; }
        public string shorten_url { get; set; }
        public string sub_title { get; set; }

    }

    /// <summary>
    /// Single-entry counterpart of HoroscopeMainModel: its property has the same name but holds one
    /// HoroscopeModel rather than a list, so code must know which reply type it has.
    /// </summary>
    public class HoroscopeDetals : APIStatus
    {
        public HoroscopeModel horoscopeModel { get; set; }
    }
}
