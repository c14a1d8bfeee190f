using CalriNor.Common;

namespace CalriNor.ViewModel
{
    /// <summary>
    /// Addresses of the listing, photo/video and notification-settings requests. The bases follow
    /// ServerAPIConfig.APIServer; the *URL and CategoriesUri fields hold the last address built.
    /// </summary>
    public static class StaticDataService
    {
        /// <summary>Base of the category listing; the keys go right after it, then "?fields=".</summary>
        public static string CategoryBasedNewsWithStart => ServerAPIConfig.APIServer + "api/v3/category-news/";
        public static string CategoryBasedNewsURL;
        /// <summary>Base of the photo/video list by category or location; the query follows.</summary>
        public static string PhotoVidebyCatLocWithStart => ServerAPIConfig.APIServer + "api/v3/photo-video";
        public static string PhotoVidebyCatLocURL;
        public static string CategoriesUri;
    }
}
