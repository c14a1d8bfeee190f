/*
 * Models the category list reply: the shared status fields from APIStatus plus a list of
 * CategoryDetails entries and a single sound value, all held as strings.
 */
using System.Collections.Generic;

namespace CalriNor.Model
{
   public class CategoriesModel : APIStatus
    {
        public List<CategoryDetails> categoryDetails { get; set; }
        public string sound { get; set; }
    }

    public class CategoryDetails
    {
        public string id { get; set; }
        public string name { get; set; }
        public string url { get; set; }
        public string slug { get; set; }
        public string flag { get; set; }
    }

}
