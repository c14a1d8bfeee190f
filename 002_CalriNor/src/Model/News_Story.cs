namespace CalriNor.Model
{
    /// <summary>
    /// One story of the "data.News_Story" search reply shape, as SearchViewModel reads it. Its
    /// parts are built here, since the parser only writes into them.
    /// </summary>
    public class News_Story
    {
        public string Type { get; set; }
        public News_StoryChildren Children { get; set; } = new News_StoryChildren();
    }
}
