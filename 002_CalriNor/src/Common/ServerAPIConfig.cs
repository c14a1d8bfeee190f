namespace CalriNor.Common
{
    /// <summary>
    /// Settings from the server's app configuration. The platform loads them from the saved settings
    /// file (ServerConfigModel); until then these defaults hold.
    /// </summary>
    public static class ServerAPIConfig
    {
        /// <summary>Base address of every news API; the API_* paths are appended to it.</summary>
        public static string APIServer = "https://www.newsportal.example/";
        public static string channel_id = "1";
        public static string apiVersion = "v3";
        public static string ios_minimum = "";
        public static string android_minimum = "";
        public static string ComScore_Customer = "";
        public static string ComScore_Secret = "";
        public static string isShowAds = "";
        public static string Android_AdUnitID = "";
        public static string iOS_AdUnitID = "";
        public static string GTMTrackingId_Android = "";
        public static string GTMTrackingId_IOS = "";
        public static string OpenWeatherMap_ApiKey = "";
        public static string isTagDetailShare = "";
        public static string isTopicDetailShare = "";
        public static string Message_no_internet = "No internet connection";
        public static string message = "";
        public static string LivetvAndroid = "";
        public static string LivetviOS = "";
        public static string MaphtmlURl = "";
        public static string FCMDeviceToken = "";
        public static string saveDate = "";
        public static string InFeedAd_Unit_Id = "";
        public static string BannerAd_Unit_Id = "";
        public static string InFeed_Test_AdMobId = "";
        public static string InArticle_AdMob_ID = "";
        /// <summary>Minutes a cached reply stays fresh while online; 0 turns caching off.</summary>
        public static int RefreshDBTime = 0;
        public static int BookmarkMaxCount = 50;
        /// <summary>Whether the most-read lists are cached.</summary>
        public static bool RefreshMostRead = true;
    }
}
