/*
 * Fetches one static page from the API and hands the result to listeners through an event rather
 * than a return value. GetStaticPages checks connectivity first, then sends a GET and walks the
 * top-level JSON properties into a StaticPagesModel. It then calls GetStaticAboutData, which
 * raises GetStaticAboutHandle. The event fires once per call, whether the request succeeded,
 * failed or was skipped offline, so subscribers should be attached before the call and must
 * inspect status and msg.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using CalriNor.Common;
using CalriNor.Model;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using Xamarin.Forms;

namespace CalriNor.ViewModel
{
    public class StaticPagesViewModel
    {
        /// <summary>
        /// This instance is replaced by a fresh client on each online call, before any request is
        /// sent, so the initial one is never used.
        /// </summary>
        HttpClient client = new HttpClient();
        public event EventHandler GetStaticAboutHandle;
        /// <summary>
        /// Because the method is async void, callers cannot await it and receive the outcome only
        /// through GetStaticAboutHandle.
        /// </summary>
        public async void GetStaticPages(string page)
        {
            StaticPagesModel objStaticPagesModel = new StaticPagesModel();
            string url = ServerAPIConfig.APIServer + CommonFunctions.API_GetStaticPages 
                         + "?channel_id=" +ServerAPIConfig.channel_id
                         + CommonFunctions.appCurrentVersion;
            try
            {
                // When offline, no request is made and the model carries status 463 together with
                // the missing-internet message.
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected == false)
                {
                    objStaticPagesModel.status = "463";
                    objStaticPagesModel.msg = CommonFunctions.Error_InternetMissing;
                }
                else
                {
                    client = new HttpClient();
                    client.MaxResponseContentBufferSize = 256000;
                    client.DefaultRequestHeaders.Add("device_type", CommonFunctions.DeviceType);

                    var content = "&page=" + page
                              + "&device=app";
                    var HttpResponse = await client.GetAsync(url + content);
                    var response = await HttpResponse.Content.ReadAsStringAsync();

                    // The body is parsed untyped so its keys can be scanned without a fixed
                    // schema; a null result skips the loop and an empty model is raised.
                    dynamic data = JsonConvert.DeserializeObject(response);

                    if (data != null && ((JContainer)data).Count > 0)
                    {
                        foreach (JProperty j_data in data)
                        {
                            try
                            {
                                if (j_data is JProperty)
                                {
                                    // Properties are handled in JSON order, so
                                    // {"errorMessage":..,"status":"200"} ends with status 200,
                                    // while the reverse order leaves status as error.
                                    if (j_data.Name.ToLower() == "status")
                                    {
                                        objStaticPagesModel.status = j_data.Value.ToString();
                                    }
                                    try
                                    {
                                        if (j_data.Name.ToLower() == "errorMessage".ToLower())
                                        {
                                            objStaticPagesModel.status = "error";
                                            objStaticPagesModel.msg = CommonFunctions.ApiErrorMsg;
                                        }
                                    }
                                    catch { }
                                    if (j_data.Name.ToLower() == "data")
                                    {
                                        // The data value is kept as raw JSON text for the
                                        // subscriber to interpret.
                                        objStaticPagesModel.Data = j_data.Value.ToString();
                                    }                                    
                                }                                    
                            }
                            catch (Exception e)
                            {
                                objStaticPagesModel.msg = e.Message;
                            }                               
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, including a body that is not a JSON object, keeps the fields set so
                // far and records the exception message.
                objStaticPagesModel.msg = e.Message;
            }
            GetStaticAboutData(objStaticPagesModel);                
        }

        private void GetStaticAboutData(StaticPagesModel objStaticPagesModel)
        {
            if (GetStaticAboutHandle != null)
                GetStaticAboutHandle(this, objStaticPagesModel);
        }
    }
}
