using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using CalriNor.Interface;
using CalriNor.Model;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace CalriNor.Helpers
{
    /// <summary>
    /// Reads a page of an author's stories for AuthorViewModel. The calls block until the reply
    /// is read, and never return null: with nothing to read, the model has no stories and an
    /// empty jsondata.
    /// </summary>
    public static class CommonAllStoryViewMethod
    {
        static HttpClient client = new HttpClient();

        /// <summary>
        /// Online, the page (start, limit) of AppUrl.AuthorDetailAPI; offline, when readCache is
        /// set, the copy cached under folderName/fileName. jsondata holds the text it was read
        /// from.
        /// </summary>
        public static AutherDetailsModel GetStorylistByAuthorData(string id, int start, int limit, string folderName, string fileName, bool readCache)
        {
            string json = string.Empty;
            if (AppHelpers.CheckConnectivity(false))
            {
                json = GetAuthorStories(id, start, limit);
            }
            else if (readCache)
            {
                json = DependencyService.Get<ISessionService>().GetOfflineJsonData(folderName, fileName);
            }
            return ToModel(json);
        }

        /// <summary>
        /// The next page (start, limit) of the author's stories, fetched; offline there is none.
        /// The author feed has one address, so pageName and apiType do not change the request.
        /// </summary>
        public static AutherDetailsModel Getpaggingcmn(string id, int start, int limit, string pageName, string apiType)
        {
            string json = string.Empty;
            if (AppHelpers.CheckConnectivity(false))
            {
                json = GetAuthorStories(id, start, limit);
            }
            return ToModel(json);
        }

        /// <summary>
        /// The body of an HTTP 200 reply, else an empty string.
        /// </summary>
        static string GetAuthorStories(string id, int start, int limit)
        {
            try
            {
                string requestUri = String.Format(AppUrl.AuthorDetailAPI, id, start, limit);
                HttpResponseMessage response = Task.Run(() => client.GetAsync(requestUri)).Result;
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    return Task.Run(() => response.Content.ReadAsStringAsync()).Result;
                }
            }
            catch
            {
            }
            return string.Empty;
        }

        static AutherDetailsModel ToModel(string json)
        {
            AutherDetailsModel objAutherDetailsModel = null;
            if (!string.IsNullOrWhiteSpace(json))
            {
                try
                {
                    objAutherDetailsModel = JsonConvert.DeserializeObject<AutherDetailsModel>(json);
                }
                catch
                {
                }
            }
            if (objAutherDetailsModel == null)
            {
                objAutherDetailsModel = new AutherDetailsModel();
            }
            objAutherDetailsModel.jsondata = json ?? string.Empty;
            return objAutherDetailsModel;
        }
    }
}
