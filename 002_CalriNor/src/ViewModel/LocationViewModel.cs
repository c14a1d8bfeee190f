/*
 * Loads nearby locations and location categories, taking cached JSON first and an HTTP GET
 * otherwise, then passes the parsed LocationModel to listeners through one event per method. Each
 * public method is async void, so results arrive only through GetLocationHandle or
 * GetLocationCategoryHandle, which must be subscribed before the call. Location lists are sorted
 * and paged, and category lists lose unnamed entries. Both methods share one HttpClient and the
 * session service resolved in the constructor.
 */
using Newtonsoft.Json;
using CalriNor.Global;
using CalriNor.Interface;
using CalriNor.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;

namespace CalriNor.ViewModel
{
    public class LocationViewModel
    {
        #region Variables

        HttpClient client = new HttpClient();
        private ISessionService _sessionService;

        #endregion

        public LocationViewModel()
        {
            _sessionService = DependencyService.Get<ISessionService>();
        }

        #region Events

        public event EventHandler GetLocationHandle;

        public event EventHandler GetLocationCategoryHandle;

        #endregion

        #region Service Call

        /// <summary>
        /// start and limit are a zero-based offset and page size as strings, and paging runs only
        /// when both are non-empty. offlineData, when it parses, is used instead of the request.
        /// </summary>
        public async void GetNearbyLocationData(string from, string to, string filter, string lat, string lon, string cid, string lid, string folderName, string fileName, bool doSave, string start, string limit, string offlineData)
        {
            LocationModel objLocationModel = null;
            string response = string.Empty;
            // Malformed cached JSON is treated as no cache, so the method falls through to the
            // network request.
            if (!string.IsNullOrEmpty(offlineData))
            {
                try
                {
                    objLocationModel = JsonConvert.DeserializeObject<LocationModel>(offlineData);
                }
                catch (JsonException)
                {
                    objLocationModel = null;
                }
            }
            if (objLocationModel == null)
            {
                string action = string.Format(Constants.LOCATION_MASTER, from, to, filter, lat, lon, cid, lid);

                try
                {
                    // Only HttpRequestException is caught, which leaves response empty. The body
                    // of a non-success reply is still read and parsed.
                    var result = await client.GetAsync(AppSettings.RequestPath + action);

                    response = await result.Content.ReadAsStringAsync();
                }
                catch (HttpRequestException)
                {
                    response = string.Empty;
                }
                if (!string.IsNullOrEmpty(response))
                {
                    // The raw response is saved before it is parsed, so the saved file holds
                    // exactly what the server returned.
                    if (doSave)
                    {
                        _sessionService.SaveFile(folderName, fileName, response);
                    }
                    objLocationModel = JsonConvert.DeserializeObject<LocationModel>(response);
                }
            }

            // Count is 0 when the model or its list is null, which skips sorting and paging and
            // passes the model on as it is.
            int count = objLocationModel != null && objLocationModel.data != null ? objLocationModel.data.Count : 0;
            if (count > 0)
            {
                // Sorting by DISTANCE ascending before slicing makes each page hold the nearest
                // remaining entries.
                objLocationModel.data = objLocationModel.data.OrderBy(x => x.DISTANCE).ToList();
                if (!string.IsNullOrEmpty(start) && !string.IsNullOrEmpty(limit))
                {
                    int startNo = Convert.ToInt32(start);
                    int limitCount = Convert.ToInt32(limit);

                    // Example: with count 10, start 8 and limit 5, availableCount is 2, so
                    // GetRange(8, 2) returns the last two entries. With start 10, data becomes
                    // null.
                    if (startNo < count)
                    {                        
                        int availableCount = count - startNo;
                        if (limitCount <= availableCount)
                        {                            
                            List<NewsDetailsModel> lstLocation = objLocationModel.data.GetRange(startNo, limitCount);
                            objLocationModel.data = lstLocation;
                        }
                        else
                        {                            
                            List<NewsDetailsModel> lstLocation = objLocationModel.data.GetRange(startNo, availableCount);
                            objLocationModel.data = lstLocation;
                        }
                    }
                    else
                    {
                        // An offset past the end yields null data, not an empty list, so listeners
                        // must check for null.
                        objLocationModel.data = null;
                    }
                }
            }

            this.GetLocationData(objLocationModel);
        }

        public async void GetNearbyLocationCategory(string filter, string pageName, string apiName, string lid, bool doSave)
        {
            // The key is KEY_CAT_FILTER plus the language code plus lid. It matches the key
            // written at the save below, so a saved response is reused on the next call.
            string offlinedata = _sessionService.GetData(Constants.KEY_CAT_FILTER + (Constants.GetAppLanguage() == Constants.LANGUAGE.EN ? Constants.LANGUAGE_EN : Constants.LANGUAGE_HI) + lid);
            LocationModel objNearbyModel = null;
            string response = string.Empty;
            if (!string.IsNullOrEmpty(offlinedata))
            {
                objNearbyModel = JsonConvert.DeserializeObject<LocationModel>(offlinedata);
            }
            if (objNearbyModel == null)
            {
                string action = string.Format(Constants.NEARBY_CATEGORY_FILTER, filter);

                try
                {
                    var result = await client.GetAsync(AppSettings.RequestPath + action);

                    response = await result.Content.ReadAsStringAsync();
                }
                catch (HttpRequestException)
                {
                    // Null rather than empty marks a failed request, so that case skips parsing
                    // and caching.
                    response = null;
                }

                if (response != null)
                {
                    objNearbyModel = JsonConvert.DeserializeObject<LocationModel>(response);
                    if (objNearbyModel != null)
                    {
                        if (doSave)
                        {
                            // The response is cached only when it parsed to a model, and only when
                            // doSave is set.
                            Constants.SetData(Constants.KEY_CAT_FILTER + (Constants.GetAppLanguage() == Constants.LANGUAGE.EN ? Constants.LANGUAGE_EN : Constants.LANGUAGE_HI) + lid, response);
                        }
                    }
                }
            }

            if (objNearbyModel != null && objNearbyModel.data != null)
            {
                // Entries with a null name are dropped from both cached and fresh data.
                objNearbyModel.data = objNearbyModel.data.Where(x => x.name != null).ToList();
            }
            this.GetLocationDataCategory(objNearbyModel);
        }

        #endregion

        #region Event Handling

        private void GetLocationData(LocationModel objLocationModel)
        {
            // The event is raised even when the model is null.
            if (GetLocationHandle != null)
            {
                GetLocationHandle(this, objLocationModel);
            }
        }

        private void GetLocationDataCategory(LocationModel objLocationModel)
        {
            if (GetLocationCategoryHandle != null)
            {
                GetLocationCategoryHandle(this, objLocationModel);
            }
        }

        #endregion
    }
}
