/*
 * Holds the list of trending entries, each with an id, name, name_lng, slug, url and photo, all as
 * text.
 */
using System.Collections.Generic;

namespace CalriNor.Model
{
    public class TrendingMainModel : APIStatus
    {
        public List<TrendingModel> trendingModel { get; set; }

    }

    public class TrendingModel
    {
        public string id { get; set; }

        public string name { get; set; }

        public string name_lng { get; set; }

        public string slug { get; set; }

        public string url { get; set; }

        public string photo { get; set; }

    }
}
