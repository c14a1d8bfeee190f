/*
 * Groups gallery stories into keyed sets, each a Data entry holding its items, and lists the
 * categories alongside them.
 */
using System.Collections.Generic;

namespace CalriNor.Model
{
    public class VideoPhotoGalleryModel : APIStatus
    {
        public List<Data> data { get; set; }

        public List<CategoryDetails> categories { get; set; }
    }
    public class Data
    {

        public string key { get; set; }

        public List<NewsDetailsModel> item { get; set; }
    }
}
