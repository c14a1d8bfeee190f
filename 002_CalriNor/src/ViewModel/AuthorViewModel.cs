/*
 * Loads an author's story list and later pages of it, and delivers the results only through two
 * events, because both public methods are async void and callers cannot await them. When online,
 * each method requests the author-detail URL just to check that the reply holds a non-empty
 * "item"; the model that is raised comes from CommonAllStoryViewMethod instead. The story-list
 * method also writes that model's JSON to the cache. When offline, both methods fall back to
 * CommonAllStoryViewMethod loads, and paging runs only if a cached author list exists. All
 * requests share one HttpClient per instance.
 */
using Newtonsoft.Json.Linq;
using CalriNor.Helpers;
using CalriNor.Interface;
using CalriNor.Model;
using System;
using Xamarin.Forms;
using System.Net.Http;
using System.Net;

namespace CalriNor.ViewModel
{
    public class AuthorViewModel
    {
        /// <summary>
        /// Handlers receive the AutherDetailsModel as the event args, so that type must derive from
        /// EventArgs for the raise below to compile.
        /// </summary>
        public event EventHandler GetNetworkFeedHandle;
        public event EventHandler GetStorylistPagingByAuthorHandle;

        ISessionService _sessionService;
        HttpClient client = new HttpClient();
        public AuthorViewModel()
        {
            _sessionService = DependencyService.Get<ISessionService>();
        }

        /// <summary>
        /// A null offlineData counts as present, because only string.Empty is tested. Null skips
        /// both empty-only branches and goes to the final block.
        /// </summary>
        public async void GetStorylistByAuthorData(string id, int start, int limit,string folderName,string fileName,string offlineData)
        {
            if (AppHelpers.CheckConnectivity(false))
            {
                AutherDetailsModel objnav = new AutherDetailsModel();
                // Fills the URL template with id, start and limit, in that order.
                System.Uri requestUri = new System.Uri(String.Format(AppUrl.AuthorDetailAPI, id, start, limit));
                // A request that fails or times out, or a body that is not JSON, ends here and raises
                // no event, as a status other than 200 does.
                try
                {
                    HttpResponseMessage response = await client.GetAsync(requestUri);
                    // Any other status, including other 2xx codes, raises nothing.
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        var createContent = await response.Content.ReadAsStringAsync();
                        var storylist = JObject.Parse(createContent);
                        if ((storylist != null) && (storylist.HasValues))
                        {
                            // An "item" that is an empty array or object, or a plain value, has no
                            // child tokens. In that case nothing is cached or raised.
                            if (storylist.ContainsKey("item") && storylist["item"].HasValues)
                            {
                                objnav = CommonAllStoryViewMethod.GetStorylistByAuthorData(id, start, limit, folderName, fileName,true);
                                // The copy is cached under fileName, the key the page reads it back by.
                                // With no offlineData the caller has nothing to show, so the list is
                                // raised here; otherwise the comparison block below raises it.
                                WriteCacheData.WriteStoryFileInRoot(folderName, fileName, objnav.jsondata);
                                if (offlineData == string.Empty)
                                    GetStoryDetailsData(objnav);

                            }
                        }
                    }
                }
                catch
                {
                }
            }
            else
            {
                // With offlineData present, nothing happens here, and the final block below does
                // the raising.
                if (offlineData == string.Empty)
                {
                    try
                    {
                        AutherDetailsModel objnav = CommonAllStoryViewMethod.GetStorylistByAuthorData(id, start, limit, folderName, fileName,true);
                        // An empty or missing list raises nothing, so the page keeps whatever it
                        // already shows.
                        if (objnav != null && objnav.data != null && objnav.data.Count > 0)
                            GetStoryDetailsData(objnav);
                    }
                    catch
                    {

                    }
                }
            }
            // The page shows only what this event brings, not offlineData, so the latest copy is
            // raised whenever there is one, changed or not.
            if (offlineData != string.Empty)
            {
                try
                {
                    AutherDetailsModel objnav = CommonAllStoryViewMethod.GetStorylistByAuthorData(id, start, limit, folderName, fileName,true);
                    // This first load serves only to test that the cached JSON is non-empty. The
                    // model that is raised comes from a second load with the same arguments.
                    string cacheJson = objnav.jsondata;
                    if (!string.IsNullOrEmpty(cacheJson))
                    {
                        objnav = CommonAllStoryViewMethod.GetStorylistByAuthorData(id, start, limit, folderName, fileName,true);
                        if (objnav != null && objnav.data != null && objnav.data.Count > 0)
                            GetStoryDetailsData(objnav);
                    }
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// The pageName and ApiType arguments are passed unchanged to Getpaggingcmn. The id, start
        /// and limit arguments form the request URL.
        /// </summary>
        public async void GetStorylistPagingByAuthor(string id, int start, int limit,string pageName,string ApiType)
        {
            if (AppHelpers.CheckConnectivity(false))
            {
                AutherDetailsModel objAutherDetailsModel = new AutherDetailsModel();
                System.Uri requestUri = new System.Uri(String.Format(AppUrl.AuthorDetailAPI, id, start, limit));
                // A failed request or a body that is not JSON raises no event, as above.
                try
                {
                    HttpResponseMessage response = await client.GetAsync(requestUri);
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        var createContent = await response.Content.ReadAsStringAsync();
                        var storylist = JObject.Parse(createContent);
                        if ((storylist != null) && (storylist.HasValues))
                        {
                            if (storylist.ContainsKey("item") && storylist["item"].HasValues)
                            {
                                // Only a usable online reply leads to this page load. A failed
                                // request leaves the page with no event and no alert.
                                objAutherDetailsModel = CommonAllStoryViewMethod.Getpaggingcmn(id, start, limit, pageName, ApiType);
                                GetStorylistPagingByAuthorData(objAutherDetailsModel);
                            }
                        }
                    }
                }
                catch
                {
                }
            }
            else
            {
                // The cache location is fixed here, not passed in, so offline paging only finds a
                // copy stored under "data" and "CacheStoryByAuthor".
                String folderName = "data";
                String fileName = "CacheStoryByAuthor";
                AutherDetailsModel objAutherDetailsModel = new AutherDetailsModel();
                // The probe reads the list at start 0 and limit 20, whatever page is asked for. It
                // only decides whether any cached list exists before Getpaggingcmn builds the
                // requested page.
                AutherDetailsModel oldFile = CommonAllStoryViewMethod.GetStorylistByAuthorData(id, 0, 20, folderName, fileName,true);
                if (oldFile != null && oldFile.data != null && oldFile.data.Count > 0)
                {
                    objAutherDetailsModel = CommonAllStoryViewMethod.Getpaggingcmn(id, start, limit, pageName, ApiType);
                    GetStorylistPagingByAuthorData(objAutherDetailsModel);
                }
                else
                {
                    // The user is alerted only when offline with no cached list. Online failures
                    // stay silent.
                    AppHelpers.DisplayAlert("Connectivity", "Internet connection can not be found");
                }
            }
        }

        void GetStoryDetailsData(AutherDetailsModel objAutherDetailsModel)
        {
            // With no subscriber the model is dropped, so a handler attached after the call
            // completes never sees it.
            if (this.GetNetworkFeedHandle != null)
                this.GetNetworkFeedHandle(this, objAutherDetailsModel);
        }

        /// <summary>
        /// Raises the paging result on its own event, so page handlers can append rather than
        /// replace the list raised by GetNetworkFeedHandle.
        /// </summary>
        void GetStorylistPagingByAuthorData(AutherDetailsModel objAutherDetailsModel)
        {
            if (this.GetStorylistPagingByAuthorHandle != null)
                this.GetStorylistPagingByAuthorHandle(this, objAutherDetailsModel);
        }
    }
}
