/*
 * One cover story's text, dates, links and audio, as strings, with its image, tags, authors and
 * categories.
 */
using System.Collections.Generic;

namespace CalriNor.Model
{
    /// <summary>
    /// The "CoverStory" object of a News_Story: its text, image, tags, authors and categories.
    /// </summary>
    public class CoverStory
    {
        public string title { get; set; }
        public string title_hi { get; set; }
        public string content { get; set; }
        public string content_hi { get; set; }
        public string keywords { get; set; }
        public string creation_date { get; set; }
        public string update_date { get; set; }
        public string page { get; set; }
        public string currenttime { get; set; }
        public string link { get; set; }
        public string weblink { get; set; }
        public string CoverAudio { get; set; }
        /// <summary>
        /// The nested image, tag and lists start filled, so when a reply leaves them out, code
        /// reading a story finds empty objects and lists rather than null.
        /// </summary>
        public CoverStoryImages images { get; set; } = new CoverStoryImages();
        public Tag tag { get; set; } = new Tag();
        public List<Tag> tags { get; set; } = new List<Tag>();
        public List<Author> authors { get; set; } = new List<Author>();
        public List<Category> Categories { get; set; } = new List<Category>();
    }
}
