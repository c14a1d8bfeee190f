/*
 * Models a location reply: stories in data plus map points, where each latitude, longitude and the
 * point count are strings.
 */
using System.Collections.Generic;

namespace CalriNor.Model
{
    public class LocationModel : APIStatus
    {
        public List<NewsDetailsModel> data { get; set; }
        public List<LocPoints> loc_points { get; set; }
        public string loc_points_length { get; set; }
    }

    public class LocPoints
    {
        public string lat { get; set; }
        public string lng { get; set; }
    }
}
