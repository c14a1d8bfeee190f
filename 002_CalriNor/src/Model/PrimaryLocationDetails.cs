/*
 * Id, name and url of a story's main location, all as text.
 */
namespace CalriNor.Model
{
   public class PrimaryLocationDetails
    {
        public string id { get; set; }

        public string name { get; set; }

        public string url { get; set; }
    }
}
