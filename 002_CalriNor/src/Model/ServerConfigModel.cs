/*
 * Holds app-wide settings received with the server reply: minimum app versions, API server and
 * version, ad, analytics and weather keys, live TV links, messages and limits. Many settings come
 * as a pair of Android and iOS fields, so the reader picks the one for the running platform.
 */
namespace CalriNor.Model
{
    public class ServerConfigModel : APIStatus
    {
        public string ios_minimum { get; set; }

        public string android_minimum { get; set; }

        public string APIServer { get; set; }
        public string channel_id { get; set; }
        public string apiVersion { get; set; }
        public string ComScore_Customer { get; set; }
        public string ComScore_Secret { get; set; }
        /// <summary>
        /// isShowAds, isTagDetailShare and isTopicDetailShare are flags kept as strings.
        /// RefreshDBTime and BookmarkMaxCount are the only int members.
        /// </summary>
        public string isShowAds { get; set; }
        public string Android_AdUnitID { get; set; }
        public string iOS_AdUnitID { get; set; }

        public string GTMTrackingId_Android { get; set; }

        public string GTMTrackingId_IOS { get; set; }

        public int RefreshDBTime { get; set; }

        public int BookmarkMaxCount { get; set; }

        public string OpenWeatherMap_ApiKey { get; set; }

        public string isTagDetailShare { get; set; }

        public string isTopicDetailShare { get; set; }

        public string Message_no_internet { get; set; }

        public string message { get; set; }

        public string LivetvAndroid { get; set; }

        public string LivetviOS { get; set; }

        public string saveDate { get; set; }

        public string FCMDeviceToken { get; set; }

        public string MaphtmlURl { get; set; }

        /// <summary>The ad unit ids of the app configuration.</summary>
        public ServerConfigData data { get; set; }
        

    }
    /// <summary>
    /// Three ad ids read through ServerConfigModel.data.
    /// </summary>
    public class ServerConfigData
    {
        public string Google_Admob_Infeed_Ads_ID { get; set; }
        public string Google_Admob_InArticle_ID { get; set; }
        public string Google_Admob_App_ID { get; set; }
    }
}
