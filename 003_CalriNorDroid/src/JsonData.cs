/*
 * Fetches the app configuration from the server, keeps it in CommonFunctions.Configuration, copies
 * its ad unit IDs into ServerAPIConfig and writes a time-stamped copy to a local file.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using CalriNor.Common;
using CalriNor.Model;

namespace CalriNor.Droid
{
    public class JsonData
    {
        /// <summary>
        /// As async void, callers can't await this or observe failures. An error in the request,
        /// parsing or copying is swallowed and stops at the failing step, so values assigned before
        /// it stay set.
        /// </summary>
        public async void GetSettings()
        {
            ServerConfigModel serverConfigModel;

            try
            {
                string url = CommonFunctions.BaseURL + CommonFunctions.CommonParameter + "/app/api/v3/extra/app-configuration";
                var apiData = await CommonFunctions.client.GetAsync(url);
                string json = await apiData.Content.ReadAsStringAsync();
                serverConfigModel = JsonConvert.DeserializeObject<ServerConfigModel>(json);
                CommonFunctions.Configuration = serverConfigModel;
                ServerAPIConfig.InFeedAd_Unit_Id = CommonFunctions.Configuration.data.Google_Admob_Infeed_Ads_ID;
                ServerAPIConfig.BannerAd_Unit_Id = CommonFunctions.Configuration.data.Google_Admob_Infeed_Ads_ID;
                ServerAPIConfig.InFeed_Test_AdMobId = CommonFunctions.Configuration.data.Google_Admob_Infeed_Ads_ID;
                ServerAPIConfig.InArticle_AdMob_ID = CommonFunctions.Configuration.data.Google_Admob_InArticle_ID;
                ServerAPIConfig.Android_AdUnitID = CommonFunctions.Configuration.data.Google_Admob_App_ID;
                SaveConfigData(serverConfigModel);
            }
            catch (Exception ex)
            {

            }
        }

        private void SaveConfigData(ServerConfigModel serverConfigModel)
        {
            try
            {
                // The file is overwritten on each save, and saveDate holds the local time
                // formatted with the current culture.
                var filename = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "serverConfigModel.txt");
                serverConfigModel.saveDate = DateTime.Now.ToString();
                var jsonConfigData = JsonConvert.SerializeObject(serverConfigModel);
                File.WriteAllText(filename, jsonConfigData);
            }
            catch { }
        }
    }
}
