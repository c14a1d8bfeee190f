/*
 * One tag of a cover story; used both as its single tag and as an item of its tags.
 */
namespace CalriNor.Model
{
    /// <summary>
    /// A tag of a CoverStory.
    /// </summary>
    public class Tag
    {
        public string id { get; set; }
        public string title { get; set; }
        public string title_hi { get; set; }
        public string creation_date { get; set; }
        public string update_date { get; set; }
        public string lang { get; set; }
    }
}
