namespace CalriNor.Model
{
    /// <summary>
    /// A category of a CoverStory.
    /// </summary>
    public class Category
    {
        public string id { get; set; }
        public string name { get; set; }
        public string name_hi { get; set; }
        public string lang { get; set; }
    }
}
