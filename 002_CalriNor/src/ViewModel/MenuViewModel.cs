using Newtonsoft.Json;
using CalriNor.Global;
using CalriNor.Interface;
using CalriNor.Model;
using System;
using System.Net.Http;
using Xamarin.Forms;

namespace CalriNor.ViewModel
{
    public class MenuViewModel
    {
        #region Variables

        HttpClient client = new HttpClient();
        private ISessionService _sessionService;

        #endregion

        public MenuViewModel()
        {
            _sessionService = DependencyService.Get<ISessionService>();
        }

        #region Events

        public event EventHandler GetNetworkFeedHandle;

        #endregion

        #region Service Call

        /// <summary>
        /// This method is used to get home screen sections data
        /// </summary>
        /// <param name="folderName"></param>
        /// <param name="fileName"></param>
        /// <param name="device"></param>
        /// <param name="offlineData"></param>
        public async void GetMenuData(string folderName, string fileName, string device, string offlineData)
        {
            string response = string.Empty;
            MenuModel objMenuModel = null;

            // An exception from the request or from parsing falls back to offlineData, and
            // GetNetworkFeedHandle is raised after the try either way.
            try
            {
                // Here fileName selects the feed in the request URL. Nothing is saved by this
                // method.
                string action = string.Format(Constants.GET_NETWORK_FEED, device, fileName);

                var result = await client.GetAsync(AppSettings.RequestPath + action);

                response = await result.Content.ReadAsStringAsync();
                if (!string.IsNullOrEmpty(response))
                {
                    objMenuModel = JsonConvert.DeserializeObject<MenuModel>(response);
                    // Live data wins. offlineData replaces it when the response yields no model or
                    // has no apppancakeMenuModel entries.
                    if (objMenuModel == null || objMenuModel.apppancakeMenuModel == null || objMenuModel.apppancakeMenuModel.Count == 0)
                    {
                        if (!string.IsNullOrEmpty(offlineData))
                        {
                            objMenuModel = JsonConvert.DeserializeObject<MenuModel>(offlineData);
                        }
                    }
                }
                else
                {
                    // An empty response also falls back to offlineData.
                    if (!string.IsNullOrEmpty(offlineData))
                    {
                        objMenuModel = JsonConvert.DeserializeObject<MenuModel>(offlineData);
                    }
                }

            }

            catch (Exception)
            {
                try
                {
                    if (!string.IsNullOrEmpty(offlineData))
                    {
                        objMenuModel = JsonConvert.DeserializeObject<MenuModel>(offlineData);
                    }
                }
                catch (Exception)
                {
                }
            }

            // Raised once, with null when neither source gives a model, so listeners must handle
            // null. A listener's exception is swallowed here.
            try
            {
                this.GetNetworkFeedData(objMenuModel);
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Event Handling

        private void GetNetworkFeedData(MenuModel objMenuModel)
        {
            if (GetNetworkFeedHandle != null)
            {
                GetNetworkFeedHandle(this, objMenuModel);
            }
        }

        #endregion
    }
}
