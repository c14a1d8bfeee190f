/*
 * Shapes a weather reply: the main readings, wind, cloud cover, and one weather condition with its
 * icon. Every reading, including temperatures and pressure, is a string.
 */
namespace CalriNor.Model
{
	public class Main
	{
		public string temp { get; set; }

		public string pressure { get; set; }

		public string humidity { get; set; }

		public string temp_min { get; set; }

		public string temp_max { get; set; }

		public string sea_level { get; set; }

		public string grnd_level { get; set; }
	}

	public class Wind
	{
		public string speed { get; set; }

		public string deg { get; set; }

	}

	public class Clouds
	{

		public string all { get; set; }	
	}

    public class WeatherModel : APIStatus
    {
        public Main main { get; set; }

        public Wind wind { get; set; }

        public Clouds clouds { get; set; }

        /// <summary>
        /// A single Weather object, not a list, so only one condition is held.
        /// </summary>
        public Weather weather { get; set; }

    }

    public class Weather
    {
        public string id { get; set; }

        public string main { get; set; }

        public string description { get; set; }

        public string icon { get; set; }

        public string icon_url { get; set; }
    }
	
}
