/*
 * Defines a state or city entry with its slug, coordinates and language, and the list of such
 * entries returned with the searchWord it belongs to. Coordinates and the visibility flag are
 * strings.
 */
using System.Collections.Generic;

namespace CalriNor.Model
{
    public class StateCity
    {
        public string id { get; set; }

        public string name { get; set; }

        public string name_lng { get; set; }

        public string slug { get; set; }

        public string location_longitude { get; set; }

        public string location_lattitude { get; set; }

        public string is_visible_on_front { get; set; }

        public string lang { get; set; }

    }

    public class StateCityModel : APIStatus
    {
        public List<StateCity> stateCity { get; set; }

        public string searchWord { get; set; }
    }
}
