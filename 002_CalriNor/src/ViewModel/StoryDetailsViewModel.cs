/*
 * Loads a story's details and the related latest-story list from the API, caching raw responses on
 * disk for offline use. Both async methods build a query string from shared CommonFunctions
 * settings and deserialize the body into a typed model. They save the body through ISessionService
 * when conditions allow, and on any exception they fall back to the offlineData JSON the caller
 * supplied. Results leave only through GetNetworkFeedHandle and GetSubCategoryLatestPagingHandle,
 * each raised once at the end of its method. SaveJSONStoryDetailsData is a blocking variant that
 * returns the raw body instead of raising an event.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using CalriNor.Common;
using CalriNor.Interface;
using CalriNor.Model;
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using Xamarin.Forms;
using System.Collections.Generic;

namespace CalriNor.ViewModel
{
    public class StoryDetailsViewModel
    {
        /// <summary>
        /// This field is reassigned to a new HttpClient at the start of every request method, so
        /// the constructor's instance is never used for a call.
        /// </summary>
        HttpClient client;
        ISessionService _sessionService;
        public StoryDetailsViewModel()
        {
            _sessionService = DependencyService.Get<ISessionService>();
            client = new HttpClient();
        }

        public event EventHandler GetNetworkFeedHandle;

        public event EventHandler GetSubCategoryLatestPagingHandle;

        //Story Details Start
        public async void GetStoryDetailsData(string slug, string folderName, string fileName, string offlineData)
        {

            // Starting from an empty model means subscribers still get a non-null object when both
            // the request and the offline copy fail.
            StoryDetalsModel objStoryDetalsModel = new StoryDetalsModel();
            try
            {
                string url = ServerAPIConfig.APIServer + CommonFunctions.API_StorybyDetails
                             + "?channel_id=" + ServerAPIConfig.channel_id
                             + CommonFunctions.appCurrentVersion;

                client = new HttpClient();
                client.MaxResponseContentBufferSize = 256000;
                client.DefaultRequestHeaders.Add("device_type", CommonFunctions.DeviceType);

                // With slug abc, this produces &slug=abc&device=app&size= followed by ImageSize
                // and &device=app, appended after the URL's own channel_id and version part.
                var content = "&slug=" + slug + "&device=app";
                content += "&size="+ CommonFunctions.ImageSize + "&device=app";
                // adpage is sent only when the current stories category equals one of the three
                // known ad pages, and its value is that same category; otherwise the parameter is
                // omitted.
                if (new List<string> { CommonFunctions.Ads.GSTHome, CommonFunctions.Ads.GSTSection, CommonFunctions.Ads.GSTArticle }.Contains(CommonFunctions.appGoogleStoriesCategory))
                {
                    content += "&adpage=";
                    if (CommonFunctions.appGoogleStoriesCategory == CommonFunctions.Ads.GSTHome)
                    {
                        content += CommonFunctions.Ads.GSTHome;
                    }
                    else if(CommonFunctions.appGoogleStoriesCategory == CommonFunctions.Ads.GSTSection)
                    {
                        content += CommonFunctions.Ads.GSTSection;
                    }
                    else if (CommonFunctions.appGoogleStoriesCategory == CommonFunctions.Ads.GSTArticle)
                    {
                        content += CommonFunctions.Ads.GSTArticle;
                    }
                }
                var HttpResponse = await client.GetAsync(url + content);
                var response = await HttpResponse.Content.ReadAsStringAsync();
                objStoryDetalsModel = JsonConvert.DeserializeObject<StoryDetalsModel>(response);

                try
                {
                    // The fresh body is cached only when the caller had no offline copy,
                    // RefreshDBTime is positive and the body is not blank; a save failure is
                    // ignored so the event still fires.
                    if (string.IsNullOrWhiteSpace(offlineData))
                    {
                        if (ServerAPIConfig.RefreshDBTime > 0)
                        {
                            if (!string.IsNullOrWhiteSpace(response))
                            {
                                DependencyService.Get<ISessionService>().SaveOfflineData(folderName, fileName, response);
                            }
                        }
                    }
                }
                catch { }
            }
            catch (Exception ex)
            {
                ex.ToString();
                // Without the network, the copy the page passed in is shown.
                try { objStoryDetalsModel = JsonConvert.DeserializeObject<StoryDetalsModel>(offlineData) ?? objStoryDetalsModel; } catch { }
            }
            // This calls the private overload below, which raises GetNetworkFeedHandle on success
            // and failure alike.
            GetStoryDetailsData(objStoryDetalsModel);
        }
        //Story Details End

        private void GetStoryDetailsData(StoryDetalsModel objStoryDetalsModel)
        {
            if (GetNetworkFeedHandle != null)
                GetNetworkFeedHandle(this, objStoryDetalsModel);
        }

        private void GetSubCategoryLatestPagingData(CategoryPageModel objCategoryPageModel)
        {
            if (GetSubCategoryLatestPagingHandle != null)
                GetSubCategoryLatestPagingHandle(this, objCategoryPageModel);
        }

        /// <summary>
        /// Synchronous twin of GetStoryDetailsData: it blocks on .Result for both the request and
        /// the body read, always asks for size 425_278, sends no adpage and returns the raw text.
        /// Any error leaves the return value as the empty string.
        /// </summary>
        public string SaveJSONStoryDetailsData(string slug, string folderName, string fileName, string offlineData)
        {
            string response = "";
            try
            {
                client = new HttpClient();
                string url = ServerAPIConfig.APIServer + CommonFunctions.API_StorybyDetails
                             + "?channel_id=" + ServerAPIConfig.channel_id
                             + CommonFunctions.appCurrentVersion;
                client.MaxResponseContentBufferSize = 256000;
                client.DefaultRequestHeaders.Add("device_type", CommonFunctions.DeviceType);

                var content = "&slug=" + slug + "&device=app";
                content += "&size=425_278&device=app";
                response = client.GetAsync(url + content).Result.Content.ReadAsStringAsync().Result;

                try
                {
                    // The same three caching conditions as the async detail request apply here.
                    if (string.IsNullOrWhiteSpace(offlineData) && ServerAPIConfig.RefreshDBTime > 0 && !string.IsNullOrWhiteSpace(response))
                    {
                        DependencyService.Get<ISessionService>().SaveOfflineData(folderName, fileName, response);
                    }
                }
                catch { }
            }
            catch { }
            return response;
        }

        /// <summary>
        /// Loads a page of latest stories for a detail page; for example, start 20 and limit 10 are
        /// sent as &amp;limit=10&amp;offset=20.
        /// </summary>
        public async void GetLatestStoriesforDetailsData(string slug, int start, int limit, string filter_stories, string folderName, string fileName, string offlineData)
        {

            CategoryPageModel objCategoryPageModel = new CategoryPageModel();
            try
            {
                string url = ServerAPIConfig.APIServer + CommonFunctions.API_Category;

                client = new HttpClient();

                client.MaxResponseContentBufferSize = 256000;
                client.DefaultRequestHeaders.Add("device_type", CommonFunctions.DeviceType);
                var content = "channel_id=" + ServerAPIConfig.channel_id;
                content += "&limit=" + limit;
                content += "&offset=" + start;
                content += "&slug=" + slug;
                // The same slug is sent as both slug and detailSlug.
                content += "&detailSlug=" + slug;
                content += "&category_id=" + CommonFunctions.appCategoryID;
                content += "&device=app";
                // subCategoryId is added only when a subcategory is set, while category_id is
                // always sent.
                if (!string.IsNullOrEmpty(CommonFunctions.appSubCategoryID))
                {
                    content += "&subCategoryId=" + CommonFunctions.appSubCategoryID;
                }
                content += "&filter_stories=" + filter_stories;
                content += CommonFunctions.appCurrentVersion;
                // The taboola placement is appended only when the selected value is non-blank
                // after trimming.
                if (!string.IsNullOrEmpty(CommonFunctions.Selectedtaboola_Recommended.Trim()))
                {
                    content += "&taboola_placement="+ CommonFunctions.Selectedtaboola_Recommended;
                }
                content += "&size=" + CommonFunctions.ImageSize;

                // This follows the same adpage rule as the detail request, written as a plain
                // if-chain, so at most one value is appended.
                if (CommonFunctions.appGoogleStoriesCategory == CommonFunctions.Ads.GSTHome)
                {
                    content += "&adpage=" + CommonFunctions.Ads.GSTHome;
                }
                else if (CommonFunctions.appGoogleStoriesCategory == CommonFunctions.Ads.GSTSection)
                {
                    content += "&adpage=" + CommonFunctions.Ads.GSTSection;
                }
                else if (CommonFunctions.appGoogleStoriesCategory == CommonFunctions.Ads.GSTArticle)
                {
                    content += "&adpage=" + CommonFunctions.Ads.GSTArticle;
                }

                // This base URL carries no query part of its own, so the question mark is added
                // here, whereas the detail URLs already include ?channel_id=.
                var HttpResponse = await client.GetAsync(url + "?" + content);
                var response = await HttpResponse.Content.ReadAsStringAsync();
                objCategoryPageModel = JsonConvert.DeserializeObject<CategoryPageModel>(response);

            try
            {
                // Caching follows the same three conditions as the detail request.
                if (string.IsNullOrWhiteSpace(offlineData))
                {
                    if (ServerAPIConfig.RefreshDBTime > 0)
                    {
                        if (!string.IsNullOrWhiteSpace(response))
                        {
                            DependencyService.Get<ISessionService>().SaveOfflineData(folderName, fileName, response);
                        }
                    }
                }
            }
            catch { }
        }
            catch (Exception ex)
            {
                ex.ToString();
                // Falls back to the caller's offline JSON, keeping the empty model if that copy is
                // missing or unparsable.
                try { objCategoryPageModel = JsonConvert.DeserializeObject<CategoryPageModel>(offlineData) ?? objCategoryPageModel; } catch { }
            }
            // Raises GetSubCategoryLatestPagingHandle exactly once, whether the call succeeded or
            // failed.
            GetSubCategoryLatestPagingData(objCategoryPageModel);
        }
    }
}
