/*
 * A cover story's image; width and height are strings and need parsing before use as numbers.
 */
namespace CalriNor.Model
{
    /// <summary>
    /// The "images" object of a CoverStory.
    /// </summary>
    public class CoverStoryImages
    {
        public string url { get; set; }
        public string width { get; set; }
        public string height { get; set; }
        public string caption { get; set; }
        public string id { get; set; }
        public string creation_date { get; set; }
        public string update_date { get; set; }
        public string lang { get; set; }
    }
}
