/*
 * One author of a cover story. Every member, dates included, is a string, so values keep the text
 * sent. Under CustomJsonConverter, an image sent as an object of sizes becomes one URL.
 */
namespace CalriNor.Model
{
    /// <summary>
    /// An author of a CoverStory.
    /// </summary>
    public class Author
    {
        public string id { get; set; }
        public string author_type { get; set; }
        public string full_name { get; set; }
        public string image { get; set; }
        public string short_content { get; set; }
        public string mobile_content { get; set; }
        public string mobile_content_hi { get; set; }
        public string creation_date { get; set; }
        public string update_date { get; set; }
        public string lang { get; set; }
    }
}
