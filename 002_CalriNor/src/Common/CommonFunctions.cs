using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using CalriNor.Controls;
using CalriNor.Model;
using Xamarin.Forms;

namespace CalriNor.Common
{
    /// <summary>
    /// State shared by the pages: the API paths, device details, ad unit ids and the ads of the
    /// current story, and the home reply the splash loaded.
    /// </summary>
    public static class CommonFunctions
    {
        #region API paths, appended to ServerAPIConfig.APIServer
        public static string API_Home = "api/v3/home";
        public static string API_BreakingNews = "api/v3/breaking-news";
        public static string API_MultimediaNews = "api/v3/multimedia";
        public static string API_Horoscope = "api/v3/horoscope";
        public static string API_TagStories = "api/v3/tag-stories";
        public static string API_MostReadStories = "api/v3/most-read";
        public static string API_SubCategory = "api/v3/sub-category";
        public static string API_StatesList = "api/v3/states";
        public static string API_OpenWeatherMap = "api/v3/weather";
        public static string API_NetworkFeed = "api/v3/network-feed";
        public static string API_GetStaticPages = "api/v3/static-pages";
        public static string API_StorybyDetails = "api/v3/story";
        public static string API_Category = "api/v3/category";
        /// <summary>Appended right after the channel id of every API query.</summary>
        public static string appCurrentVersion = "&version=1.0";
        public static string ImageSize = "425_278";
        /// <summary>The app-configuration address is BaseURL + CommonParameter + its path.</summary>
        public static string BaseURL => ServerAPIConfig.APIServer.TrimEnd('/');
        public static string CommonParameter = "";
        public static HttpClient client = new HttpClient();
        public static ServerConfigModel Configuration;
        #endregion

        #region Device and session
        public static string DeviceType;
        public static string SystemVersion;
        public static string NetworkName;
        public static string NetworkNameType;
        public static string FCMDeviceToken;
        public static string Latitude;
        public static string Longitude;
        public static string DCAddress;
        public static string DCAddressMain;
        public static INavigation _Navigation;
        public static HomePageModel objcHomePageModel;
        public static string catJson = "";
        public static string TagPage;
        public static string sStorySlug;
        public static string StoryDetailsJson;
        public static string appCategoryID = "";
        public static string appSubCategoryID = "";
        public static string appGoogleStoriesCategory = "";
        public static string Selectedtaboola_Recommended = "";
        #endregion

        #region Messages
        public static string ErrorMessage = "No stories found.";
        public static string ApiErrorMsg = "Something went wrong. Please try again.";
        public static string Error_InternetMissing = "No internet connection";
        #endregion

        #region Ads
        public static string Android_HeadBanner_ListingUnitId = "";
        public static string IOS_HeadBanner_ListingUnitId = "";
        public static string Android_InterstitialUnitId = "";
        public static string IOS_InterstitialUnitId = "";
        public static string HeadBanner_adSize = "";
        /// <summary>The ads of the story on screen, by position.</summary>
        public static List<AdModel> adModels;
        public static int interstitialCount;
        public static int interstitialAPICount;
        public static bool isTerminatedAds;

        /// <summary>The ad pages the story API accepts in adpage.</summary>
        public static class Ads
        {
            public const string GSTHome = "GSTHome";
            public const string GSTSection = "GSTSection";
            public const string GSTArticle = "GSTArticle";
        }

        /// <summary>
        /// The ad that the current story places at this position, or an empty view when it has none.
        /// </summary>
        public static View AdReturn(string position)
        {
            var ad = adModels?.FirstOrDefault(a => a != null && a.position == position);
            return ad == null ? new StackLayout() : AdType(ad.adTypeSize, ad.android_UnitId, ad.iOS_UnitId);
        }

        /// <summary>
        /// A banner of the given size ("320x50", "300x250" or "320x100") with the platform's unit id.
        /// </summary>
        public static View AdType(string adTypeSize, string android_UnitId, string iOS_UnitId)
        {
            var stkAd = new StackLayout { HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.Start };
            var banner = new AdBanner { unitId = Device.RuntimePlatform == Device.iOS ? iOS_UnitId : android_UnitId };
            if (adTypeSize != null && adTypeSize.Contains("300x250"))
                banner.Size = AdBanner.Sizes.MediumRectangle;
            else if (adTypeSize != null && adTypeSize.Contains("320x100"))
                banner.Size = AdBanner.Sizes.LargeBanner;
            stkAd.Children.Add(banner);
            banner.ParentControl = stkAd;
            return stkAd;
        }
        #endregion

        /// <summary>
        /// The text of an HTML fragment: each tag becomes a space, entities are decoded and runs of
        /// white space fold to one.
        /// </summary>
        public static string GetHTMLfreeStringWithSpace(string html)
        {
            if (string.IsNullOrEmpty(html)) return "";
            string text = WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", " "));
            return Regex.Replace(text, @"\s+", " ").Trim();
        }
    }
}
