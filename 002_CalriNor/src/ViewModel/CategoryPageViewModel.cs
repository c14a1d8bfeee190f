/*
 * Fetches category news, photo/video listings and notification settings over HTTP GET, and hands
 * each result back through an event instead of a return value. Each public method builds a query
 * string and stores it in a shared static field on StaticDataService, which the next call
 * overwrites. It then awaits the request, parses the JSON into a model and raises the matching
 * event through a private helper. Non-200 responses and exceptions raise the same event with a
 * null payload field. Listeners must subscribe before calling, because the async void methods give
 * the caller nothing to await.
 */
using System;
using System.Net.Http;
using System.Runtime;
using Xamarin.Forms;
using CalriNor.Interface;
using System.Net.Http.Headers;
using System.Net;
using Newtonsoft.Json;
using CalriNor.Model;
using CalriNor.Common;

namespace CalriNor.ViewModel
{
    /// <summary>
    /// One instance can serve several pages, but each event goes to every subscriber, so a page
    /// cannot tell which of two overlapping calls a given event answers.
    /// </summary>
    public class CategoryPageViewModel
    {
        #region Declare Global Variable
        HttpClient client;
        /// <summary>
        /// Resolved once per instance through Xamarin's DependencyService, so the platform project
        /// supplies the implementation. It is used only to write raw responses to the cache.
        /// </summary>
        ISessionService _sessionService;
        #endregion
        #region  Constructor
        public CategoryPageViewModel()
        {
            client = new HttpClient();
            _sessionService = DependencyService.Get<ISessionService>();
        }
        #endregion
        #region End Point for Api
        public event EventHandler GetNetworkFeedHandle;
        /// <summary>
        /// Passing the model as the event's EventArgs compiles only because the model type derives
        /// from EventArgs, so listeners cast e back to CategoryPageModel. The null check skips
        /// raising the event when no page has subscribed.
        /// </summary>
        private void GetNetworkFeedData(CategoryPageModel objCategoryPageModel)
        {
            if (GetNetworkFeedHandle != null)
            {
                GetNetworkFeedHandle(this, objCategoryPageModel);
            }
        }

        public event EventHandler GetSubCategoryLatestPagingHandle;
        /// <summary>
        /// This private overload takes a model, while the public method of the same name takes
        /// strings. Overload resolution picks between them by argument types.
        /// </summary>
        private void GetSubCategoryLatestPagingData(CategoryPageModel objCategoryPageModel)
        {
            if (GetSubCategoryLatestPagingHandle != null)
            {
                GetSubCategoryLatestPagingHandle(this, objCategoryPageModel);
            }
        }


        public event EventHandler GetphotovideobycatlocHandle;
        private void GetphotovideobycatlocData(PhotoVideobyCatLocModel objPhotoVideobyCatLocModel)
        {
            if (GetphotovideobycatlocHandle != null)
            {
                GetphotovideobycatlocHandle(this, objPhotoVideobyCatLocModel);
            }
        }

        #endregion

        #region
        public event EventHandler GetCategoriesModelSettingHandle;
        /// <summary>
        /// Raised by GetappSetting both for the parsed server reply and for the status "0" failure
        /// model.
        /// </summary>
        private void GetCategoriesModelSettingData(CategoriesModel objCategoriesModel)
        {
            if (GetCategoriesModelSettingHandle != null)
            {
                GetCategoriesModelSettingHandle(this, objCategoriesModel);
            }
        }
        #endregion




        #region all method
        /// <summary>
        /// Fire-and-forget: the caller gets no task to await, and every outcome arrives through
        /// GetNetworkFeedHandle, which the listing pages wait on for their first load.
        /// </summary>
        public async void GetSubCategoryNewData(string keys,string slug,int start,int Limit, string filter_stories,string folderName, string fileName, string offlineData)
        {
            HttpClient client = new HttpClient();
            HttpResponseMessage response = new HttpResponseMessage();
            // Values are concatenated as given, with no escaping. For example, start 0 and Limit
            // 10 give "&start=0&limit=10&story_order=created&slug=" followed by the slug.
            StaticDataService.CategoryBasedNewsURL = StaticDataService.CategoryBasedNewsWithStart + keys + "?fields=" + Constant.fields + "&start=" + start + "&limit=" + Limit + "&story_order=created&slug=" + slug + "&story_type=&filter_stories=" + filter_stories + "&secure_user=1";
            try
            {
                response = await client.GetAsync(StaticDataService.CategoryBasedNewsURL);
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    CategoryPageModel objCategoryPageModel = new CategoryPageModel();
                    var content = await response.Content.ReadAsStringAsync();
                    if(fileName != null)
                    {
                        // The raw JSON is saved before it is parsed, so the cache can hold a body
                        // that later fails to deserialize. The returned path is not read.
                        var path = await _sessionService.SaveCacheFile(folderName, fileName, content);
                    }
                    objCategoryPageModel = JsonConvert.DeserializeObject<CategoryPageModel>(content);
                    // OfflineStatus receives the offlineData string unchanged, even on a live
                    // network result.
                    objCategoryPageModel.OfflineStatus = offlineData;
                    GetNetworkFeedData(objCategoryPageModel);
                }
                else
                {
                    // Failure is signalled by data being null, not by an empty list, so
                    // listeners must null-check data.
                    CategoryPageModel objCategoryPageModel400 = new CategoryPageModel();
                    objCategoryPageModel400.data = null;
                    GetNetworkFeedData(objCategoryPageModel400);
                }

            }
            catch (Exception ex)
            {
                // Any exception, including a JSON parse error or a cache write failure, is turned
                // into the same null-data event, unless the page passed in a copy: without the
                // network, that copy is shown.
                CategoryPageModel objCategoryPageModel401 = new CategoryPageModel();
                objCategoryPageModel401.data = null;
                try { objCategoryPageModel401 = JsonConvert.DeserializeObject<CategoryPageModel>(offlineData) ?? objCategoryPageModel401; } catch { }
                GetNetworkFeedData(objCategoryPageModel401);                
            }
        }
        /// <summary>
        /// This method works like GetSubCategoryNewData but adds eod_logic to the query. It writes
        /// no cache and has no offline fallback, so every failure reaches listeners as null data.
        /// </summary>
        public async void GetSubCategoryLatestPagingData(string keys,string slug,int start,int Limit,string filter_stories,string eod_logic, string pageName,string ApiType)
        {
            HttpClient client = new HttpClient();
            HttpResponseMessage response = new HttpResponseMessage();
            StaticDataService.CategoryBasedNewsURL = StaticDataService.CategoryBasedNewsWithStart + keys + "?fields=" + Constant.fields + "&start=" + start + "&limit=" + Limit + "&story_order=created&slug=" + slug + "&story_type=&filter_stories=" + filter_stories + "&eod_logic=" + eod_logic + "&secure_user=1";
            try
            {
                // ResponseContentRead buffers the whole body before the await completes. That is
                // also what the plain GetAsync overload does.
                response = await client.GetAsync(StaticDataService.CategoryBasedNewsURL, HttpCompletionOption.ResponseContentRead);

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    CategoryPageModel objCategoryPageModel = new CategoryPageModel();
                    var content = await response.Content.ReadAsStringAsync();
                    objCategoryPageModel = JsonConvert.DeserializeObject<CategoryPageModel>(content);
                    // This call passes a CategoryPageModel, so it goes to the private
                    // event-raising overload and does not recurse into this method.
                    GetSubCategoryLatestPagingData(objCategoryPageModel); 
                }
                else
                {
                    CategoryPageModel objCategoryPageModel400 = new CategoryPageModel();
                    objCategoryPageModel400.data = null;
                    GetSubCategoryLatestPagingData(objCategoryPageModel400);
                }

            }
            catch (Exception ex)
            {
                CategoryPageModel objCategoryPageModel401 = new CategoryPageModel();
                objCategoryPageModel401.data = null;
                GetSubCategoryLatestPagingData(objCategoryPageModel401);
            }
        }
        /// <summary>
        /// Reports through GetphotovideobycatlocHandle, using the same null-list convention for
        /// failures, unless the page passed in a copy: without the network, that copy is shown.
        /// </summary>
        public async void GetphotovideobycatlocData(string slug, string cid, string source,string story_type,string filter_stories,int start,int limit,string folderName, string fileName, string offlineData)
        {

            HttpClient client = new HttpClient();
            HttpResponseMessage response = new HttpResponseMessage();
            // The query begins directly after the base address with "?", so that base must not
            // already hold a query string. The result goes into a separate static field from the
            // category URL.
            StaticDataService.PhotoVidebyCatLocURL = StaticDataService.PhotoVidebyCatLocWithStart + "?slug=" + slug + "&cid=" + cid + "&source=" + source + "&story_type=" + story_type + "&filter_stories=" + filter_stories + "&start=" + start + "&limit=" + limit + "&secure_user=1";
            try
            {
                response = await client.GetAsync(StaticDataService.PhotoVidebyCatLocURL);
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    PhotoVideobyCatLocModel objPhotoVideobyCatLocModel = new PhotoVideobyCatLocModel();
                    var content = await response.Content.ReadAsStringAsync();

                    if(fileName != null)
                    {
                        // As in the category method, caching happens only when fileName is
                        // non-null, and it comes before parsing.
                        var path = await _sessionService.SaveCacheFile(folderName, fileName, content);
                    }
                    objPhotoVideobyCatLocModel = JsonConvert.DeserializeObject<PhotoVideobyCatLocModel>(content);
                    objPhotoVideobyCatLocModel.OfflineStatus = offlineData;
                    GetphotovideobycatlocData(objPhotoVideobyCatLocModel);
                }
                else
                {
                    // For this model, failure is marked by newsDetailsModel being null, not data.
                    PhotoVideobyCatLocModel objPhotoVideobyCatLocModelForPagingData = new PhotoVideobyCatLocModel();
                    objPhotoVideobyCatLocModelForPagingData.newsDetailsModel = null;
                    GetphotovideobycatlocData(objPhotoVideobyCatLocModelForPagingData);
                }

            }
            catch (Exception ex)
            {
                PhotoVideobyCatLocModel objPhotoVideobyCatLocModelForPagingData = new PhotoVideobyCatLocModel();
                objPhotoVideobyCatLocModelForPagingData.newsDetailsModel = null;
                try { objPhotoVideobyCatLocModelForPagingData = JsonConvert.DeserializeObject<PhotoVideobyCatLocModel>(offlineData) ?? objPhotoVideobyCatLocModelForPagingData; } catch { }
                GetphotovideobycatlocData(objPhotoVideobyCatLocModelForPagingData);
            }
        }
        
        public async void GetappSetting(string device_id, string id, string catonoff, string device_sound)
        {

            HttpClient client = new HttpClient();
            HttpResponseMessage response = new HttpResponseMessage();
            string noti_mode = string.Empty;
            // Any catonoff other than Constant.ONStatus, including null, selects Nonoti_mode.
            if (catonoff == Constant.ONStatus)
            {
                noti_mode = Constant.noti_mode;

            }
            else
            {
                noti_mode = Constant.Nonoti_mode;
            }

            // This sets the global Constant.os as a side effect. On any platform other than
            // Android or iOS it keeps whatever value it held before.
            if (Device.OS == TargetPlatform.Android)
            {
                Constant.os = Constant.androidOS;
            }
            else if (Device.OS == TargetPlatform.iOS)
            {
                Constant.os = Constant.iosOS;

            }
            string notifiaction_uri = ServerAPIConfig.APIServer + "mobileservice/set-device-notification-settings.php?secure_user=1";
            // The trailing empty string adds nothing. Values are sent unescaped, as in the other
            // request builders.
            StaticDataService.CategoriesUri = notifiaction_uri + "&device_id=" + device_id + "&id=" + id + "&catonoff=" + catonoff + "&os=" + Constant.os + "&device_sound=" + device_sound + "&noti_mode=" + noti_mode + "";
            try
            {
                CategoriesModel objCategoriesModel = new CategoriesModel();
                // The status code is not checked here, so any body that parses, even from an error
                // response, is raised as a normal result. Only an exception leads to the status
                // "0" model.
                response = await client.GetAsync(StaticDataService.CategoriesUri);
                var content = await response.Content.ReadAsStringAsync();
                objCategoriesModel = JsonConvert.DeserializeObject<CategoriesModel>(content);
                GetCategoriesModelSettingData(objCategoriesModel);
            }
            catch (Exception ex)
            {
                CategoriesModel objCategoriesModel400 = new CategoriesModel();
                // status set to "0" marks the failure for listeners, since no response data is
                // available.
                objCategoriesModel400.status = "0";

                GetCategoriesModelSettingData(objCategoriesModel400);
            }
        }
        #endregion
    }
}
