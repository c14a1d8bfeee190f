using CalriNor.Interface;
using Xamarin.Forms;

namespace CalriNor.Global
{
    public static class Constants
    {
        /// <summary>
        /// Request paths after AppSettings.RequestPath. GET_NETWORK_FEED: device, feed file.
        /// LOCATION_MASTER: from, to, filter, lat, lon, category id, location id.
        /// NEARBY_CATEGORY_FILTER: filter.
        /// </summary>
        public static string GET_NETWORK_FEED = "api/v3/menu?device={0}&file={1}";
        public static string LOCATION_MASTER = "api/v3/nearby?from={0}&to={1}&filter={2}&lat={3}&lon={4}&cid={5}&lid={6}";
        public static string NEARBY_CATEGORY_FILTER = "api/v3/nearby-categories?filter={0}";

        /// <summary>
        /// Start of the key the near-by categories are saved under, followed by the language and
        /// the location id.
        /// </summary>
        public static string KEY_CAT_FILTER = "NearbyCategoryFilter";
        public static string LANGUAGE_EN = "EN";
        public static string LANGUAGE_HI = "HI";

        /// <summary>
        /// Folder of the offline store that SetData writes into.
        /// </summary>
        const string DataFolder = "DataFolder";

        public enum LANGUAGE
        {
            EN,
            HI
        }

        /// <summary>
        /// The app's language; the app is in English.
        /// </summary>
        public static LANGUAGE GetAppLanguage()
        {
            return LANGUAGE.EN;
        }

        /// <summary>
        /// Saves value under key in the offline store, where ISessionService.GetData(key) reads it
        /// back.
        /// </summary>
        public static void SetData(string key, string value)
        {
            DependencyService.Get<ISessionService>().SaveFile(DataFolder, key, value);
        }
    }
}
