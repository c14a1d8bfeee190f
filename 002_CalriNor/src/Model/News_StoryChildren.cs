namespace CalriNor.Model
{
    /// <summary>
    /// The "Children" object of a News_Story: the story's names, page and cover story.
    /// </summary>
    public class News_StoryChildren
    {
        public string id { get; set; }
        public string Story_name { get; set; }
        public string story_name_url { get; set; }
        public string story_name_hi { get; set; }
        public string story_name_url_hi { get; set; }
        public string Page { get; set; }
        public string page_url { get; set; }
        public string creation_date { get; set; }
        public string update_date { get; set; }
        public string lang { get; set; }
        public CoverStory CoverStory { get; set; } = new CoverStory();
    }
}
