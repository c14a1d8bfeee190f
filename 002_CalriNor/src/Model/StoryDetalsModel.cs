/*
 * Full reply for one story: the story in data, the stories before and after it, topics, related
 * stories, the permalink type and the ads to place among them.
 */
using System.Collections.Generic;

namespace CalriNor.Model
{
    public class StoryDetalsModel : APIStatus 
    {
        public NewsDetailsModel data { get; set; }

        public NewsDetailsModel next_story { get; set; }
        
        public NewsDetailsModel previous_story { get; set; }

        public List<NewsDetailsModel> topics { get; set; }

        public List<NewsDetailsModel> related_stories { get; set; }

        public string permalink_type { get; set; }

        public List<AdModel> adModels { get; set; }
    }

   
}
