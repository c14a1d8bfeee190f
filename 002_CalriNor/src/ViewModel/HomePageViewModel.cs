/*
 * Fetches news, gallery, horoscope, tag and most-read data from JSON endpoints and turns each
 * reply into a model object. Most methods hand that model to listeners through an event for its
 * kind of data instead of returning it. Each fetch builds its URL from ServerAPIConfig and
 * CommonFunctions, appends only the optional query parameters that hold text, and sends a GET
 * through a fresh HttpClient stored in the shared client field. Failures become text in the
 * model's msg. Several methods can parse a saved response string instead of fetching, and some
 * write the raw reply back through the session service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using CalriNor.Common;
using CalriNor.Model;
using CalriNor.Interface;
using Xamarin.Forms;

namespace CalriNor.ViewModel
{
    /// <summary>
    /// Every fetch except the two SaveJSON methods and GetHoroscopeOffline is async void, so a
    /// caller cannot await it or catch its exceptions. The only way to see a result is to subscribe
    /// to the matching event before calling. GetNetworkFeedHandle is shared by four home-feed
    /// methods, so a subscriber cannot tell from the event alone which call produced a model. Each
    /// model travels as the EventArgs argument and has to be cast back to its own type before its
    /// fields can be read.
    /// </summary>
    public class HomePageViewModel
    {
        /// <summary>
        /// Set once in the constructor and used only to persist results. SaveOfflineData takes a
        /// folder name, a file name and raw JSON text. SaveHomeoffData takes a HomePageModel that
        /// has already been deserialized.
        /// </summary>
        private ISessionService _sessionService;
        /// <summary>
        /// Every fetch method assigns a new HttpClient to this field before configuring and using
        /// it. A default header added here therefore never carries over from one call to the next.
        /// </summary>
        HttpClient client = new HttpClient();

        /// <summary>
        /// Raised with a HomePageModel through GetNetworkFeedData by GetHomeNews, GetHomeNewsData,
        /// GetHomeNewsPagging and GetHomeFirstNewsData.
        /// </summary>
        public event EventHandler GetNetworkFeedHandle;
        /// <summary>
        /// Raised with a NewsModel by GetBreakingNews, on success, on no connection and on failure
        /// alike.
        /// </summary>
        public event EventHandler GetBreakingNewsHandle;
        /// <summary>
        /// Raised with a VideoPhotoGalleryModel by the public GetVideoPhotoGalleryData through its
        /// private one-argument overload.
        /// </summary>
        public event EventHandler GetVideoPhotoGalleryHandle;
        /// <summary>
        /// Raised with a HoroscopeMainModel by both GetHoroscope and GetHoroscopeOffline, so lists
        /// built from the server and from a supplied string arrive on the same event.
        /// </summary>
        public event EventHandler GetHoroscopeHandle;
        /// <summary>
        /// Raised with a HoroscopeDetals model by GetHoroscopeDetailsData, whether the text came
        /// from offlineData or from the server.
        /// </summary>
        public event EventHandler GetHoroscopeDetalsHandle;
        public event EventHandler GetTrendingHandle;
        /// <summary>
        /// Raised by GetTopicStoriesData. GetTagStoriesData fills the same TopicDetailModel type
        /// but raises GetTagDetailHandle instead.
        /// </summary>
        public event EventHandler GetTopicDetailHandle;
        /// <summary>
        /// Raised by GetTagStoriesData before it attempts to save the reply.
        /// </summary>
        public event EventHandler GetTagDetailHandle;
        /// <summary>
        /// Raised once per GetMostReadStoriesData call, after its optional save.
        /// </summary>
        public event EventHandler GetMostReadStoriesHandle;

        public HomePageViewModel()
        {
            // Resolved through the Xamarin.Forms DependencyService, so an ISessionService
            // implementation has to be registered before this view model is built. Every save in
            // this class goes through this field. Most saves sit inside their own try with an
            // empty catch, so a failure there does not reach subscribers; GetHomeFirstNewsData and
            // GetMostReadStoriesData are the exceptions.
            _sessionService = DependencyService.Get<ISessionService>();
        }

        /// <summary>
        /// Fetches the home feed with no connectivity check and no offline fallback, then raises
        /// GetNetworkFeedHandle once. The model is replaced by the deserialized reply only when the
        /// body is neither blank nor exactly "[]". A failure in the request or the parse keeps the
        /// empty model and sets only its msg.
        /// </summary>
        public async void GetHomeNews(string keys, string slug, string cid, string source, string story_type, string pageName, string ApiType, bool doSave, string pageid)
        {
            // Created before the request so the catch always has an object to put msg on. It is
            // also what subscribers receive when the reply is blank or "[]".
            CalriNor.Model.HomePageModel objHomePageModel = new CalriNor.Model.HomePageModel();
            // The base URL already contains "?channel_id=" plus whatever
            // CommonFunctions.appCurrentVersion adds. That is why every parameter below starts
            // with an ampersand rather than a question mark.
            string StrURL = ServerAPIConfig.APIServer + CommonFunctions.API_Home + "?channel_id="+ServerAPIConfig.channel_id + CommonFunctions.appCurrentVersion;

            try
            {
                {
                    // A new client per call matters because DefaultRequestHeaders.Add appends a
                    // value. Reusing one client would give it one more device_type value on every
                    // call.
                    client = new HttpClient();
                    // HttpClient will not buffer a body larger than this many bytes. A larger
                    // reply makes the request throw, and the catch turns that into msg on the
                    // empty model.
                    client.MaxResponseContentBufferSize = 256000;
                    // device_type goes out as a request header, separately from the device=app
                    // query parameter added further down.
                    client.DefaultRequestHeaders.Add("device_type", CalriNor.Common.CommonFunctions.DeviceType);

                    var uri = new Uri(StrURL);
                    string parameter="";
                    // Blank or whitespace keys are left out entirely. If keys contains eod_home
                    // anywhere, ty=home is appended right after it: keys "eod_home" yields
                    // "&keys=eod_home&ty=home". Trim only affects this test; the untrimmed value
                    // is what gets sent. Values are concatenated as given, so callers pass text
                    // that is already valid inside a query string.
                    if (!string.IsNullOrWhiteSpace(keys))
                    {
                        parameter = parameter + "&keys=" + keys;
                        if (keys.Trim().Contains("eod_home"))
                        {
                            parameter = parameter + "&ty=home";
                        }
                    }
                    // slug, cid, source and story_type follow the same rule as keys. Each is
                    // appended only when it has non-whitespace text, always in this fixed order.
                    if (!string.IsNullOrWhiteSpace(slug))
                    {
                        parameter = parameter + "&slug=" + slug;
                    }
                    if (!string.IsNullOrWhiteSpace(cid))
                    {
                        parameter = parameter + "&cid=" + cid;
                    }
                    if (!string.IsNullOrWhiteSpace(source))
                    {
                        parameter = parameter + "&source=" + source;
                    }
                    if (!string.IsNullOrWhiteSpace(story_type))
                    {
                        parameter = parameter + "&story_type=" + story_type;
                    }
                    // fld, size and device are always sent. With only keys "eod_home" given, the
                    // URL ends with "&keys=eod_home&ty=home&fld=" followed by Constant.fields,
                    // then "&size=425_278,280_183&device=app".
                    parameter = parameter + "&fld=" + Constant.fields;
                    parameter = parameter + "&size=425_278,280_183";
                    parameter = parameter + "&device=app";
                    // The status code is not examined. An error body is read like any other and
                    // handed to the deserializer, which throws into the catch if the text does not
                    // fit HomePageModel.
                    var response = await client.GetAsync(StrURL + parameter);
                    var content = await response.Content.ReadAsStringAsync();
                    // content is already a string, so ToString returns it unchanged. The "[]" test
                    // is an exact comparison, so a body such as "[ ]" is still passed to the
                    // deserializer.
                    if (!string.IsNullOrWhiteSpace(content.ToString()) && content.ToString() != "[]")
                    {
                        // CustomJsonConverter takes part in this deserialization. A body that is
                        // the literal null makes DeserializeObject return null without throwing,
                        // and that null is then what subscribers receive.
                        objHomePageModel = JsonConvert.DeserializeObject<CalriNor.Model.HomePageModel>(content.ToString(), new CustomJsonConverter());
                    }

                }

            }
            catch (Exception ex)
            {
                // Only msg is set here and status keeps its initial value. GetHomeFirstNewsData
                // differs: it also writes 463 into status on failure.
                objHomePageModel.msg = ex.Message;
            }

            // Reached on success, on an empty reply and after the catch. Each call therefore
            // produces exactly one GetNetworkFeedHandle notification.
            GetNetworkFeedData(objHomePageModel);

        }

        /// <summary>
        /// Sends the same request as GetHomeNews but adds a fallback: when any step throws,
        /// offlineData is parsed in place of the reply. The fallback is tied to an exception, not
        /// to an empty result. A reply that succeeds with a blank or "[]" body still delivers the
        /// empty model rather than the saved copy.
        /// </summary>
        public async void GetHomeNewsData(string keys, string slug, string cid, string source, string story_type, string folderName, string fileName, bool doSave, string offlineData, string pageid)
        {
            // If the fallback yields nothing usable, this is the model that is delivered, carrying
            // msg from the catch.
            CalriNor.Model.HomePageModel objHomePageModel = new CalriNor.Model.HomePageModel();
            string StrURL = ServerAPIConfig.APIServer + CommonFunctions.API_Home + "?channel_id=" + ServerAPIConfig.channel_id + CommonFunctions.appCurrentVersion;

            try
            {
                {
                    client = new HttpClient();
                    client.MaxResponseContentBufferSize = 256000;
                    client.DefaultRequestHeaders.Add("device_type", CalriNor.Common.CommonFunctions.DeviceType);

                    var uri = new Uri(StrURL);
                    string parameter = "";
                    if (!string.IsNullOrWhiteSpace(keys))
                    {
                        parameter = parameter + "&keys=" + keys;
                        if (keys.Trim().Contains("eod_home"))
                        {
                            parameter = parameter + "&ty=home";
                        }
                    }
                    if (!string.IsNullOrWhiteSpace(slug))
                    {
                        parameter = parameter + "&slug=" + slug;
                    }
                    if (!string.IsNullOrWhiteSpace(cid))
                    {
                        parameter = parameter + "&cid=" + cid;
                    }
                    if (!string.IsNullOrWhiteSpace(source))
                    {
                        parameter = parameter + "&source=" + source;
                    }
                    if (!string.IsNullOrWhiteSpace(story_type))
                    {
                        parameter = parameter + "&story_type=" + story_type;
                    }
                    parameter = parameter + "&fld=" + Constant.fields;
                    parameter = parameter + "&size=425_278,280_183";
                    parameter = parameter + "&device=app";
                    // With no network, GetAsync fails with an exception. That exception is what
                    // routes control into the offline branch of the catch, since this method does
                    // not check connectivity first.
                    var response = await client.GetAsync(StrURL + parameter);
                    var content = await response.Content.ReadAsStringAsync();
                    // An empty or "[]" reply is not an exception, so it keeps the fresh model and
                    // never reaches the offline branch below.
                    if (!string.IsNullOrWhiteSpace(content.ToString()) && content.ToString() != "[]")
                    {
                        objHomePageModel = JsonConvert.DeserializeObject<CalriNor.Model.HomePageModel>(content.ToString(), new CustomJsonConverter());
                    }
                }
            }
            catch (Exception ex)
            {
                // msg is set first, so if the fallback cannot be used, subscribers still see why
                // the request failed. If offlineData parses to a model, that new object replaces
                // this one and the exception text is not carried over. A null or unparsable
                // offlineData throws inside the empty catch and leaves this model in place; a
                // string that parses to null does the same through the null-coalescing operator.
                objHomePageModel.msg = ex.Message;
                // Without the network, the copy the page passed in is shown.
                try { objHomePageModel = JsonConvert.DeserializeObject<CalriNor.Model.HomePageModel>(offlineData, new CustomJsonConverter()) ?? objHomePageModel; } catch { }
            }
            // One event per call. It carries the server's model, the model rebuilt from
            // offlineData, or the empty model with msg set.
            GetNetworkFeedData(objHomePageModel);
        }


        /// <summary>
        /// Fetches breaking news only when Plugin.Connectivity reports a connection. Without one,
        /// no request is made and the model carries status 463 and
        /// CommonFunctions.Error_InternetMissing. Unlike the home methods, it requests a fixed
        /// field list instead of Constant.fields, sends no size parameter and deserializes with
        /// default settings, without CustomJsonConverter.
        /// </summary>
        public async void GetBreakingNews(string keys)
        {
            CalriNor.Model.NewsModel objBreakingNewsModel = new CalriNor.Model.NewsModel();
            // Same base and channel query as the other endpoints; only the path constant differs,
            // so the optional parameters again begin with an ampersand.
            string StrURL = ServerAPIConfig.APIServer + CommonFunctions.API_BreakingNews + "?channel_id=" + ServerAPIConfig.channel_id + CommonFunctions.appCurrentVersion;
            try
            {
                // IsConnected reflects the reported state at this moment. A connection that drops
                // during the request still ends in the catch, with msg set and status left at its
                // initial value.
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    client = new HttpClient();
                    client.MaxResponseContentBufferSize = 256000;
                    client.DefaultRequestHeaders.Add("device_type", CalriNor.Common.CommonFunctions.DeviceType);

                    var uri = new Uri(StrURL);
                    string parameter = "";
                    // keys is the only optional parameter here. When it is blank, the server
                    // receives just the fixed field list and device=app after the base query.
                    if (!string.IsNullOrWhiteSpace(keys))
                    {
                        parameter = parameter + "&keys=" + keys;
                    }
                    parameter = parameter + "&fld=id,title,content_type_id,image,url,author,primary_category,slug,share_facebook_url,share_twitter_url,shorten_url";
                    parameter = parameter + "&device=app";
                    // The response status is not checked. Whatever body comes back either fills
                    // the NewsModel or throws into the catch.
                    var response = await client.GetAsync(StrURL + parameter);
                    var content = await response.Content.ReadAsStringAsync();
                    // A blank or exactly "[]" body leaves the NewsModel created at the top
                    // untouched, with neither status nor msg set.
                    if (!string.IsNullOrWhiteSpace(content.ToString()) && content.ToString() != "[]")
                    {
                        objBreakingNewsModel = JsonConvert.DeserializeObject<CalriNor.Model.NewsModel>(content.ToString());
                    }

                }
                else
                {
                    // 463 is stored as text in status. Every method here that checks connectivity
                    // writes this same value on the no-connection path.
                    objBreakingNewsModel.status = "463";
                    objBreakingNewsModel.msg = CommonFunctions.Error_InternetMissing;
                }

            }
            catch (Exception ex)
            {
                objBreakingNewsModel.msg = ex.Message;
            }
            GetBreakingNewsData(objBreakingNewsModel);
        }

        /// <summary>
        /// Fetches gallery items with the connectivity check of GetBreakingNews and the field and
        /// size parameters of the home feed. The reply is deserialized into VideoPhotoGalleryModel
        /// with default settings. The one-argument call at the end binds to the private overload of
        /// the same name, which raises GetVideoPhotoGalleryHandle, rather than recursing into this
        /// method.
        /// </summary>
        public async void GetVideoPhotoGalleryData(string keys, string slug, string source, string folderName, string fileName, string offlineData, bool doSave)
        {
            CalriNor.Model.VideoPhotoGalleryModel objVideoPhotoGalleryModel = new CalriNor.Model.VideoPhotoGalleryModel();
            string StrURL = ServerAPIConfig.APIServer + CommonFunctions.API_MultimediaNews + "?channel_id=" + ServerAPIConfig.channel_id + CommonFunctions.appCurrentVersion;
            {
                try
                {
                    // With no connection, nothing is fetched and the model goes out with status
                    // 463 and Error_InternetMissing.
                    if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                    {
                        client = new HttpClient();
                        client.MaxResponseContentBufferSize = 256000;
                        client.DefaultRequestHeaders.Add("device_type", CalriNor.Common.CommonFunctions.DeviceType);

                        var uri = new Uri(StrURL);
                        string parameter = "";
                        // keys, slug and source are each optional and appended in that order.
                        // There is no eod_home special case on this endpoint.
                        if (!string.IsNullOrWhiteSpace(keys))
                        {
                            parameter = parameter + "&keys=" + keys;
                        }
                        if (!string.IsNullOrWhiteSpace(slug))
                        {
                            parameter = parameter + "&slug=" + slug;
                        }
                        if (!string.IsNullOrWhiteSpace(source))
                        {
                            parameter = parameter + "&source=" + source;
                        }
                        parameter = parameter + "&fld=" + Constant.fields;
                        parameter = parameter + "&size=425_278,280_183";
                        parameter = parameter + "&device=app";
                        var response = await client.GetAsync(StrURL + parameter);
                        var content = await response.Content.ReadAsStringAsync();
                        // Deserialized without CustomJsonConverter, so only Json.NET's default
                        // mapping applies to gallery replies.
                        if (!string.IsNullOrWhiteSpace(content.ToString()) && content.ToString() != "[]")
                        {
                            objVideoPhotoGalleryModel = JsonConvert.DeserializeObject<CalriNor.Model.VideoPhotoGalleryModel>(content.ToString());
                        }

                    }
                    else
                    {
                        objVideoPhotoGalleryModel.status = "463";
                        objVideoPhotoGalleryModel.msg = CommonFunctions.Error_InternetMissing;
                    }

                }
                catch (Exception ex)
                {
                    objVideoPhotoGalleryModel.msg = ex.Message;
                }
                // The single model argument makes this call bind to the private raiser. It sits
                // after the try, so the event fires on success, on no connection and on failure.
                GetVideoPhotoGalleryData(objVideoPhotoGalleryModel);
            }
        }

        /// <summary>
        /// Fetches the horoscope list and walks the JSON by hand instead of deserializing into a
        /// type. Top-level property names are matched case-insensitively; names inside each entry
        /// must match exactly. A failure outside a single property's handling ends in the outer
        /// catch with msg set, including a reply whose top level is an array or a bare value.
        /// GetHoroscopeHandle is raised once at the end in every case.
        /// </summary>
        public async void GetHoroscope(string pageName, string apiName)
        {
            CalriNor.Model.HoroscopeMainModel objHoroscopeMainModel = new CalriNor.Model.HoroscopeMainModel();
            string StrURL = ServerAPIConfig.APIServer + CommonFunctions.API_Horoscope + "?channel_id=" + ServerAPIConfig.channel_id + CommonFunctions.appCurrentVersion;
            try
            {
                // Offline, the request is skipped and the walk below never runs, so horoscopeModel
                // keeps its initial value.
                if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    objHoroscopeMainModel.status = "463";
                    objHoroscopeMainModel.msg = CommonFunctions.Error_InternetMissing;
                }
                else
                {
                    client = new HttpClient();
                    client.MaxResponseContentBufferSize = 256000;
                    client.DefaultRequestHeaders.Add("device_type", CalriNor.Common.CommonFunctions.DeviceType);

                    // This endpoint takes no filters. The query is always the base URL followed by
                    // "&device_type=app&device=app".
                    string parameter = "";
                    parameter = parameter + "&device_type=app";
                    parameter = parameter + "&device=app";

                    // The response status is not examined. An error reply is walked like any
                    // other, and only its status or errorMessage properties can signal a problem.
                    var response = await client.GetAsync(StrURL + parameter);
                    var content = await response.Content.ReadAsStringAsync();
                    // Parsed untyped into a JToken through dynamic. An empty body gives null, and
                    // a top-level {} has Count 0. Both skip the walk and leave the model as
                    // created, with no msg.
                    dynamic data = JsonConvert.DeserializeObject(content);
                    // The cast to JContainer throws for a bare value such as a number or a string,
                    // and that exception lands in the outer catch.
                    if (data != null && ((JContainer)data).Count > 0)
                    {
                        // Each top-level property is handled inside its own try. A failure in one,
                        // for example in data, is recorded in msg and the loop moves on.
                        // Properties are visited in document order, which decides which assignment
                        // to status wins.
                        foreach (JProperty item in data)
                        {
                            try
                            {
                                if (item != null)
                                {
                                    // With {"status":"1","errorMessage":"x"}, status ends as
                                    // "error". With the two in the opposite order, status ends as
                                    // "1" while msg still holds ApiErrorMsg, because each property
                                    // overwrites what earlier ones set.
                                    if (item.Name.ToLower() == "status")
                                    {
                                        objHoroscopeMainModel.status = item.Value.ToString();
                                    }
                                    try
                                    {
                                        // Only the presence of errorMessage matters. Its value is
                                        // never read, and msg always gets the fixed
                                        // CommonFunctions.ApiErrorMsg text.
                                        if (item.Name.ToLower() == "errorMessage".ToLower())
                                        {
                                            objHoroscopeMainModel.status = "error";
                                            objHoroscopeMainModel.msg = CalriNor.Common.CommonFunctions.ApiErrorMsg;
                                        }
                                    }
                                    catch { }
                                    // A data property replaces horoscopeModel with a new empty
                                    // list. A reply without data leaves the field at its initial
                                    // value.
                                    if (item.Name.ToLower() == "data")
                                    {
                                        objHoroscopeMainModel.horoscopeModel = new List<HoroscopeModel>();
                                        // Enumerating a JProperty yields its single value. This
                                        // loop body therefore runs once, with rows set to the
                                        // value of data.
                                        foreach (var rows in item)
                                        {
                                            try
                                            {
                                                if (rows != null)
                                                {
                                                    // data is expected to be an array of objects. If it
                                                    // is an object instead, its first child is a
                                                    // JProperty, the JObject cast below throws, and the
                                                    // catch copies rows["msg"]. For example,
                                                    // {"data":{"msg":"No data"}} gives an empty list and
                                                    // msg "No data". Entries added before a failing
                                                    // element stay in the list.
                                                    foreach (var itemDetails in (JContainer)rows)
                                                    {
                                                        JToken o = (JObject)itemDetails;
                                                        // A new entry per array element. It is added even
                                                        // when none of its properties are recognized, so the
                                                        // list holds one entry for every element processed
                                                        // before any failure.
                                                        var objSymbols = new HoroscopeModel();

                                                        foreach (JProperty prop in o)
                                                        {
                                                            // Each property name is compared against every known
                                                            // name, and unknown names are ignored.
                                                            // Value.ToString gives a string value's text without
                                                            // quotes, an empty string for JSON null, and
                                                            // indented JSON text for objects and arrays.
                                                            if (prop.Name != null && prop.Name.ToString() == "id")
                                                            {
                                                                objSymbols.id = prop.Value.ToString();
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "title")
                                                            {
                                                                // In the list parses, title is the only field passed
                                                                // through GetHTMLfreeStringWithSpace. content and
                                                                // short_description are stored as received, unlike
                                                                // in GetHoroscopeDetailsData.
                                                                objSymbols.title = CommonFunctions.GetHTMLfreeStringWithSpace(prop.Value.ToString());
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "slug")
                                                            {
                                                                objSymbols.slug = prop.Value.ToString();
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "content")
                                                            {
                                                                objSymbols.content = prop.Value.ToString();
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "short_description")
                                                            {
                                                                objSymbols.short_description = prop.Value.ToString();
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "url")
                                                            {
                                                                objSymbols.url = prop.Value.ToString();
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "featured_image")
                                                            {
                                                                objSymbols.featured_image = prop.Value.ToString();
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "modified")
                                                            {
                                                                objSymbols.modified = prop.Value.ToString();
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "horoscope_icon")
                                                            {
                                                                objSymbols.horoscope_icon = prop.Value.ToString();
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "seo_title")
                                                            {
                                                                objSymbols.seo_title = prop.Value.ToString();
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "seo_keyword")
                                                            {
                                                                objSymbols.seo_keyword = prop.Value.ToString();
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "seo_description")
                                                            {
                                                                objSymbols.seo_description = prop.Value.ToString();
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "seo_news_keyword")
                                                            {
                                                                objSymbols.seo_news_keyword = prop.Value.ToString();
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "author_id")
                                                            {
                                                                objSymbols.author_id = prop.Value.ToString();
                                                            }
                                                            // author is turned back into text, parsed again and
                                                            // iterated, so it must be an array of objects. A
                                                            // single author object yields JProperty children,
                                                            // the JObject cast throws, the empty catch swallows
                                                            // it, and the entry keeps an AuthorDetails with
                                                            // nothing filled in. With several author objects,
                                                            // later ones overwrite the earlier ones' fields.
                                                            if (prop.Name != null && prop.Name.ToString() == "author")
                                                            {
                                                                objSymbols.author = new AuthorDetails();
                                                                try
                                                                {
                                                                    dynamic author = JsonConvert.DeserializeObject(prop.Value.ToString());
                                                                    foreach (var itemAuthor in author)
                                                                    {
                                                                        JToken authorRows = (JObject)itemAuthor;
                                                                        foreach (JProperty authorProp in authorRows)
                                                                        {
                                                                            if (authorProp.Name != null && authorProp.Name.ToString() == "slug")
                                                                            {
                                                                                objSymbols.author.slug = authorProp.Value.ToString();
                                                                            }
                                                                            if (authorProp.Name != null && authorProp.Name.ToString() == "name")
                                                                            {
                                                                                objSymbols.author.name = authorProp.Value.ToString();
                                                                            }
                                                                            if (authorProp.Name != null && authorProp.Name.ToString() == "alternate_name")
                                                                            {
                                                                                objSymbols.author.alternate_name = authorProp.Value.ToString();
                                                                            }
                                                                            // In this online parse, user_id is assigned whenever
                                                                            // that property appears, and id only while user_id
                                                                            // is still blank. So {"id":"5","user_id":"9"} gives
                                                                            // 9 in either order. GetHoroscopeOffline and
                                                                            // GetHoroscopeDetailsData keep whichever non-blank
                                                                            // value comes first and give 5 for this order.
                                                                            if (authorProp.Name != null && authorProp.Name.ToString() == "user_id")
                                                                            {
                                                                                objSymbols.author.user_id = authorProp.Value.ToString();
                                                                            }
                                                                            if (authorProp.Name != null && authorProp.Name.ToString() == "id" && string.IsNullOrWhiteSpace(objSymbols.author.user_id))
                                                                            {
                                                                                objSymbols.author.user_id = authorProp.Value.ToString();
                                                                            }

                                                                            if (authorProp.Name != null && authorProp.Name.ToString() == "user_id" && string.IsNullOrWhiteSpace(objSymbols.author.user_id))
                                                                            {
                                                                                objSymbols.author.user_id = authorProp.Value.ToString();
                                                                            }
                                                                            if (authorProp.Name != null && authorProp.Name.ToString() == "author_byline")
                                                                            {
                                                                                objSymbols.author.author_byline = authorProp.Value.ToString();
                                                                            }
                                                                            if (authorProp.Name != null && authorProp.Name.ToString() == "photo")
                                                                            {
                                                                                objSymbols.author.photo = authorProp.Value.ToString();
                                                                            }
                                                                            if (authorProp.Name != null && authorProp.Name.ToString() == "biography")
                                                                            {
                                                                                objSymbols.author.biography = authorProp.Value.ToString();
                                                                            }
                                                                            if (authorProp.Name != null && authorProp.Name.ToString() == "twitter")
                                                                            {
                                                                                objSymbols.author.twitter = authorProp.Value.ToString();
                                                                            }
                                                                            if (authorProp.Name != null && authorProp.Name.ToString() == "facebook")
                                                                            {
                                                                                objSymbols.author.facebook = authorProp.Value.ToString();
                                                                            }
                                                                            if (authorProp.Name != null && authorProp.Name.ToString() == "googleplus")
                                                                            {
                                                                                objSymbols.author.googleplus = authorProp.Value.ToString();
                                                                            }
                                                                            if (authorProp.Name != null && authorProp.Name.ToString() == "linkedin")
                                                                            {
                                                                                objSymbols.author.linkedin = authorProp.Value.ToString();
                                                                            }

                                                                        }
                                                                    }
                                                                }
                                                                catch (Exception e) { }
                                                            }

                                                        }
                                                        // Added only after all of the element's properties
                                                        // are read. A failure inside the author block is
                                                        // swallowed and does not stop the entry from being
                                                        // added.
                                                        objHoroscopeMainModel.horoscopeModel.Add(objSymbols);
                                                    }
                                                }
                                            }
                                            catch
                                            {
                                                // rows is the value of data. When it is an object
                                                // with a msg property, that text becomes msg. When
                                                // it has no msg, or is an array, the lookup itself
                                                // throws and the enclosing per-property catch
                                                // records that exception's message instead.
                                                objHoroscopeMainModel.msg = rows["msg"].ToString();
                                            }
                                        }
                                    }

                                }
                            }
                            catch (Exception e)
                            {
                                // Records a failure from one top-level property, including a
                                // failing msg lookup above. Later properties are still processed,
                                // so a later status can still overwrite the model.
                                objHoroscopeMainModel.msg = e.Message;
                            }
                        }
                    }


                }
            }
            catch (Exception ex)
            {
                // Reached for failures outside the per-property handling. These are the request
                // itself, text that is not JSON, a bare value, or a top-level array whose elements
                // cannot be cast to JProperty.
                objHoroscopeMainModel.msg = ex.Message;
            }
            // Raised after both catches, so subscribers always get a model. With no connection it
            // carries status 463, and horoscopeModel keeps its initial value.
            GetHoroscopeData(objHoroscopeMainModel);
        }

        /// <summary>
        /// Synchronous counterpart of GetHoroscope for a response string the caller supplies; it
        /// makes no request. GetHoroscopeHandle is raised before the method returns. The walk
        /// matches GetHoroscope except for two points: there is no errorMessage check, so that
        /// property is ignored, and author ids follow the first-non-blank rule.
        /// </summary>
        public void GetHoroscopeOffline(string _strResponse)
        {
            CalriNor.Model.HoroscopeMainModel objHoroscopeMainModel = new CalriNor.Model.HoroscopeMainModel();
            // A new model per call, so nothing from an earlier call leaks into this one's list or
            // msg.
            try
            {
                // Json.NET throws on a null string, so a null _strResponse ends in the outer catch
                // with msg set. Text that is not valid JSON does the same.
                dynamic data = JsonConvert.DeserializeObject(_strResponse);
                // A top-level array passes this check and then fails on the JProperty cast in the
                // foreach. That exception is caught by the outer catch.
                if (data != null && ((JContainer)data).Count > 0)
                {
                    foreach (JProperty item in data)
                    {
                        try
                        {
                            if (item != null)
                            {
                                // Only status and data are read at the top level here. msg is set
                                // only by the catches.
                                if (item.Name.ToLower() == "status")
                                {
                                    objHoroscopeMainModel.status = item.Value.ToString();
                                }
                                if (item.Name.ToLower() == "data")
                                {
                                    objHoroscopeMainModel.horoscopeModel = new List<HoroscopeModel>();
                                    // As in GetHoroscope, this runs once with the value of data.
                                    // That value must be an array of objects for any entries to be
                                    // built.
                                    foreach (var rows in item)
                                    {
                                        try
                                        {
                                            if (rows != null)
                                            {
                                                foreach (var itemDetails in (JContainer)rows)
                                                {
                                                    JToken o = (JObject)itemDetails;
                                                    var objSymbols = new HoroscopeModel();

                                                    foreach (JProperty prop in o)
                                                    {
                                                        if (prop.Name != null && prop.Name.ToString() == "id")
                                                        {
                                                            objSymbols.id = prop.Value.ToString();
                                                        }
                                                        if (prop.Name != null && prop.Name.ToString() == "title")
                                                        {
                                                            objSymbols.title = CommonFunctions.GetHTMLfreeStringWithSpace(prop.Value.ToString());
                                                        }
                                                        if (prop.Name != null && prop.Name.ToString() == "slug")
                                                        {
                                                            objSymbols.slug = prop.Value.ToString();
                                                        }
                                                        if (prop.Name != null && prop.Name.ToString() == "content")
                                                        {
                                                            objSymbols.content = prop.Value.ToString();
                                                        }
                                                        if (prop.Name != null && prop.Name.ToString() == "short_description")
                                                        {
                                                            objSymbols.short_description = prop.Value.ToString();
                                                        }
                                                        if (prop.Name != null && prop.Name.ToString() == "url")
                                                        {
                                                            objSymbols.url = prop.Value.ToString();
                                                        }
                                                        if (prop.Name != null && prop.Name.ToString() == "featured_image")
                                                        {
                                                            objSymbols.featured_image = prop.Value.ToString();
                                                        }
                                                        if (prop.Name != null && prop.Name.ToString() == "modified")
                                                        {
                                                            objSymbols.modified = prop.Value.ToString();
                                                        }
                                                        if (prop.Name != null && prop.Name.ToString() == "horoscope_icon")
                                                        {
                                                            objSymbols.horoscope_icon = prop.Value.ToString();
                                                        }
                                                        if (prop.Name != null && prop.Name.ToString() == "seo_title")
                                                        {
                                                            objSymbols.seo_title = prop.Value.ToString();
                                                        }
                                                        if (prop.Name != null && prop.Name.ToString() == "seo_keyword")
                                                        {
                                                            objSymbols.seo_keyword = prop.Value.ToString();
                                                        }
                                                        if (prop.Name != null && prop.Name.ToString() == "seo_description")
                                                        {
                                                            objSymbols.seo_description = prop.Value.ToString();
                                                        }
                                                        if (prop.Name != null && prop.Name.ToString() == "seo_news_keyword")
                                                        {
                                                            objSymbols.seo_news_keyword = prop.Value.ToString();
                                                        }
                                                        if (prop.Name != null && prop.Name.ToString() == "author_id")
                                                        {
                                                            objSymbols.author_id = prop.Value.ToString();
                                                        }
                                                        if (prop.Name != null && prop.Name.ToString() == "author")
                                                        {
                                                            objSymbols.author = new AuthorDetails();
                                                            try
                                                            {
                                                                dynamic author = JsonConvert.DeserializeObject(prop.Value.ToString());
                                                                foreach (var itemAuthor in author)
                                                                {
                                                                    JToken authorRows = (JObject)itemAuthor;
                                                                    foreach (JProperty authorProp in authorRows)
                                                                    {
                                                                        if (authorProp.Name != null && authorProp.Name.ToString() == "slug")
                                                                        {
                                                                            objSymbols.author.slug = authorProp.Value.ToString();
                                                                        }
                                                                        if (authorProp.Name != null && authorProp.Name.ToString() == "name")
                                                                        {
                                                                            objSymbols.author.name = authorProp.Value.ToString();
                                                                        }
                                                                        if (authorProp.Name != null && authorProp.Name.ToString() == "alternate_name")
                                                                        {
                                                                            objSymbols.author.alternate_name = authorProp.Value.ToString();
                                                                        }
                                                                        // id and user_id both fill user_id only while it is
                                                                        // blank. The first non-blank of the two wins, and
                                                                        // once an earlier author object has set it, later
                                                                        // ones cannot change it. For example,
                                                                        // [{"id":"5"},{"user_id":"9"}] gives 5.
                                                                        if (authorProp.Name != null && authorProp.Name.ToString() == "id" && string.IsNullOrWhiteSpace(objSymbols.author.user_id))
                                                                        {
                                                                            objSymbols.author.user_id = authorProp.Value.ToString();
                                                                        }

                                                                        if (authorProp.Name != null && authorProp.Name.ToString() == "user_id" && string.IsNullOrWhiteSpace(objSymbols.author.user_id))
                                                                        {
                                                                            objSymbols.author.user_id = authorProp.Value.ToString();
                                                                        }
                                                                        if (authorProp.Name != null && authorProp.Name.ToString() == "author_byline")
                                                                        {
                                                                            objSymbols.author.author_byline = authorProp.Value.ToString();
                                                                        }
                                                                        if (authorProp.Name != null && authorProp.Name.ToString() == "photo")
                                                                        {
                                                                            objSymbols.author.photo = authorProp.Value.ToString();
                                                                        }
                                                                        if (authorProp.Name != null && authorProp.Name.ToString() == "biography")
                                                                        {
                                                                            objSymbols.author.biography = authorProp.Value.ToString();
                                                                        }
                                                                        if (authorProp.Name != null && authorProp.Name.ToString() == "twitter")
                                                                        {
                                                                            objSymbols.author.twitter = authorProp.Value.ToString();
                                                                        }
                                                                        if (authorProp.Name != null && authorProp.Name.ToString() == "facebook")
                                                                        {
                                                                            objSymbols.author.facebook = authorProp.Value.ToString();
                                                                        }
                                                                        if (authorProp.Name != null && authorProp.Name.ToString() == "googleplus")
                                                                        {
                                                                            objSymbols.author.googleplus = authorProp.Value.ToString();
                                                                        }
                                                                        if (authorProp.Name != null && authorProp.Name.ToString() == "linkedin")
                                                                        {
                                                                            objSymbols.author.linkedin = authorProp.Value.ToString();
                                                                        }

                                                                    }
                                                                }
                                                            }
                                                            catch (Exception e) { }
                                                        }

                                                    }
                                                    // Entries are added in array order. Since a new
                                                    // model is created at the top, the list is rebuilt
                                                    // from scratch on every call.
                                                    objHoroscopeMainModel.horoscopeModel.Add(objSymbols);
                                                }
                                            }
                                        }
                                        catch
                                        {
                                            objHoroscopeMainModel.msg = rows["msg"].ToString();
                                        }
                                    }
                                }

                            }
                        }
                        catch (Exception e)
                        {
                            objHoroscopeMainModel.msg = e.Message;
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                objHoroscopeMainModel.msg = ex.Message;
            }

            // Raised synchronously, so every subscriber's handler has run by the time this method
            // returns to its caller.
            GetHoroscopeData(objHoroscopeMainModel);
        }

        /// <summary>
        /// Loads one horoscope from offlineData when it has text, otherwise from the server with
        /// fileName sent as the id. The reply is walked into a single HoroscopeModel on a
        /// HoroscopeDetals, and GetHoroscopeDetalsHandle is raised before any saving. After that, a
        /// freshly fetched reply is written under folderName and fileName as raw text. A saved
        /// string passed back in as offlineData skips both the request and the write.
        /// </summary>
        public async void GetHoroscopeDetailsData(string folderName, string fileName, string offlineData)
        {
            CalriNor.Model.HoroscopeDetals objHoroscopeDetals = new CalriNor.Model.HoroscopeDetals();
            string StrURL = ServerAPIConfig.APIServer + CommonFunctions.API_Horoscope + "?channel_id=" + ServerAPIConfig.channel_id + CommonFunctions.appCurrentVersion;
            // response_str starts as the offline copy and is replaced only by a successful fetch.
            // The same parsing code below therefore serves both sources.
            string response_str = offlineData;
            {
                try
                {
                    // Connectivity is checked only when there is no offline copy. A non-blank
                    // offlineData is used even while the device is online.
                    if (string.IsNullOrWhiteSpace(offlineData))
                    {
                        // With no copy and no connection, response_str keeps the blank
                        // offlineData. A null value then makes DeserializeObject throw, and the
                        // outer catch replaces the Error_InternetMissing text in msg with the
                        // exception's message while status stays 463. An empty string parses to
                        // null and keeps the original message.
                        if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                        {
                            objHoroscopeDetals.status = "463";
                            objHoroscopeDetals.msg = CommonFunctions.Error_InternetMissing;
                        }
                        else
                        {
                            {
                                client = new HttpClient();
                                client.MaxResponseContentBufferSize = 256000;
                                client.DefaultRequestHeaders.Add("device_type", CalriNor.Common.CommonFunctions.DeviceType);

                                string parameter = "";
                                // fileName is both the horoscope id in the query and the file name
                                // for the saved copy, so a saved reply is stored under the id it
                                // was fetched with.
                                parameter = parameter + "&id=" + fileName;
                                parameter = parameter + "&device_type=app";
                                parameter = parameter + "&device=app";

                                var response = await client.GetAsync(StrURL + parameter);
                                var content = await response.Content.ReadAsStringAsync();
                                response_str = content;
                            }
                        }
                    }
                    // Parsed the same way whether the text came from the server or from
                    // offlineData. Shape failures therefore behave identically for both sources.
                    dynamic data = JsonConvert.DeserializeObject(response_str);
                    if (data != null && ((JContainer)data).Count > 0)
                    {
                        foreach (JProperty item in data)
                        {
                            try
                            {
                                if (item != null)
                                {
                                    // Top-level names are lower-cased before comparison, so
                                    // Status, STATUS and status all match. Names inside each entry
                                    // are compared exactly.
                                    if (item.Name.ToLower() == "status")
                                    {
                                        objHoroscopeDetals.status = item.Value.ToString();
                                    }
                                    try
                                    {
                                        // As in GetHoroscope, the mere presence of errorMessage
                                        // sets status to "error" and msg to ApiErrorMsg. A status
                                        // property that comes later can still overwrite that
                                        // status.
                                        if (item.Name.ToLower() == "errorMessage".ToLower())
                                        {
                                            objHoroscopeDetals.status = "error";
                                            objHoroscopeDetals.msg = CalriNor.Common.CommonFunctions.ApiErrorMsg;
                                        }
                                    }
                                    catch { }

                                    if (item.Name.ToLower() == "data")
                                    {
                                        // Runs once with the value of data. Each element of that
                                        // array rebuilds horoscopeModel from nothing, so when data
                                        // holds several objects, only the last one survives.
                                        foreach (var rows in item)
                                        {
                                            try
                                            {
                                                if (rows != null)
                                                {
                                                    foreach (var itemDetails in (JContainer)rows)
                                                    {
                                                        JToken o = (JObject)itemDetails;
                                                        objHoroscopeDetals.horoscopeModel = new HoroscopeModel();
                                                        foreach (JProperty prop in o)
                                                        {
                                                            if (prop.Name != null && prop.Name.ToString() == "id")
                                                            {
                                                                objHoroscopeDetals.horoscopeModel.id = prop.Value.ToString();
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "title")
                                                            {
                                                                objHoroscopeDetals.horoscopeModel.title = CalriNor.Common.CommonFunctions.GetHTMLfreeStringWithSpace(prop.Value.ToString());
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "slug")
                                                            {
                                                                objHoroscopeDetals.horoscopeModel.slug = prop.Value.ToString();
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "content")
                                                            {
                                                                // Unlike the list parses, content and
                                                                // short_description are also passed through
                                                                // GetHTMLfreeStringWithSpace here, along with title.
                                                                objHoroscopeDetals.horoscopeModel.content = CalriNor.Common.CommonFunctions.GetHTMLfreeStringWithSpace(prop.Value.ToString());
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "short_description")
                                                            {
                                                                objHoroscopeDetals.horoscopeModel.short_description = CalriNor.Common.CommonFunctions.GetHTMLfreeStringWithSpace(prop.Value.ToString());
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "url")
                                                            {
                                                                objHoroscopeDetals.horoscopeModel.url = prop.Value.ToString();
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "featured_image")
                                                            {
                                                                objHoroscopeDetals.horoscopeModel.featured_image = prop.Value.ToString();
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "modified")
                                                            {
                                                                objHoroscopeDetals.horoscopeModel.modified = prop.Value.ToString();
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "horoscope_icon")
                                                            {
                                                                objHoroscopeDetals.horoscopeModel.horoscope_icon = prop.Value.ToString();
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "seo_title")
                                                            {
                                                                objHoroscopeDetals.horoscopeModel.seo_title = prop.Value.ToString();
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "seo_keyword")
                                                            {
                                                                objHoroscopeDetals.horoscopeModel.seo_keyword = prop.Value.ToString();
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "seo_description")
                                                            {
                                                                objHoroscopeDetals.horoscopeModel.seo_description = prop.Value.ToString();
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "seo_news_keyword")
                                                            {
                                                                objHoroscopeDetals.horoscopeModel.seo_news_keyword = prop.Value.ToString();
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "author_id")
                                                            {
                                                                objHoroscopeDetals.horoscopeModel.author_id = prop.Value.ToString();
                                                            }
                                                            // The share URLs, shorten_url and sub_title are read
                                                            // only in this detail parse. The two list parses
                                                            // skip these names.
                                                            if (prop.Name != null && prop.Name.ToString() == "share_facebook_url")
                                                            {
                                                                objHoroscopeDetals.horoscopeModel.share_facebook_url = prop.Value.ToString();
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "share_twitter_url")
                                                            {
                                                                objHoroscopeDetals.horoscopeModel.share_twitter_url = prop.Value.ToString();
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "shorten_url")
                                                            {
                                                                objHoroscopeDetals.horoscopeModel.shorten_url = prop.Value.ToString();
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "sub_title")
                                                            {
                                                                objHoroscopeDetals.horoscopeModel.sub_title = prop.Value.ToString();
                                                            }
                                                            // author has the same array-of-objects requirement
                                                            // as in the list parses. A failure is swallowed and
                                                            // leaves an empty AuthorDetails on the model.
                                                            if (prop.Name != null && prop.Name.ToString() == "author")
                                                            {
                                                                objHoroscopeDetals.horoscopeModel.author = new AuthorDetails();
                                                                try
                                                                {
                                                                    dynamic author = JsonConvert.DeserializeObject(prop.Value.ToString());
                                                                    foreach (var itemAuthor in author)
                                                                    {
                                                                        JToken authorRows = (JObject)itemAuthor;
                                                                        foreach (JProperty authorProp in authorRows)
                                                                        {
                                                                            if (authorProp.Name != null && authorProp.Name.ToString() == "slug")
                                                                            {
                                                                                objHoroscopeDetals.horoscopeModel.author.slug = authorProp.Value.ToString();
                                                                            }
                                                                            if (authorProp.Name != null && authorProp.Name.ToString() == "name")
                                                                            {
                                                                                objHoroscopeDetals.horoscopeModel.author.name = authorProp.Value.ToString();
                                                                            }
                                                                            if (authorProp.Name != null && authorProp.Name.ToString() == "alternate_name")
                                                                            {
                                                                                objHoroscopeDetals.horoscopeModel.author.alternate_name = authorProp.Value.ToString();
                                                                            }
                                                                            if (authorProp.Name != null && authorProp.Name.ToString() == "id" && string.IsNullOrWhiteSpace(objHoroscopeDetals.horoscopeModel.author.user_id))
                                                                            {
                                                                                objHoroscopeDetals.horoscopeModel.author.user_id = authorProp.Value.ToString();
                                                                            }
                                                                            if (authorProp.Name != null && authorProp.Name.ToString() == "user_id" && string.IsNullOrWhiteSpace(objHoroscopeDetals.horoscopeModel.author.user_id))
                                                                            {
                                                                                objHoroscopeDetals.horoscopeModel.author.user_id = authorProp.Value.ToString();
                                                                            }
                                                                            if (authorProp.Name != null && authorProp.Name.ToString() == "author_byline")
                                                                            {
                                                                                objHoroscopeDetals.horoscopeModel.author.author_byline = authorProp.Value.ToString();
                                                                            }
                                                                            if (authorProp.Name != null && authorProp.Name.ToString() == "photo")
                                                                            {
                                                                                objHoroscopeDetals.horoscopeModel.author.photo = authorProp.Value.ToString();
                                                                            }
                                                                            if (authorProp.Name != null && authorProp.Name.ToString() == "biography")
                                                                            {
                                                                                objHoroscopeDetals.horoscopeModel.author.biography = authorProp.Value.ToString();
                                                                            }
                                                                            if (authorProp.Name != null && authorProp.Name.ToString() == "twitter")
                                                                            {
                                                                                objHoroscopeDetals.horoscopeModel.author.twitter = authorProp.Value.ToString();
                                                                            }
                                                                            if (authorProp.Name != null && authorProp.Name.ToString() == "facebook")
                                                                            {
                                                                                objHoroscopeDetals.horoscopeModel.author.facebook = authorProp.Value.ToString();
                                                                            }
                                                                            if (authorProp.Name != null && authorProp.Name.ToString() == "googleplus")
                                                                            {
                                                                                objHoroscopeDetals.horoscopeModel.author.googleplus = authorProp.Value.ToString();
                                                                            }
                                                                            if (authorProp.Name != null && authorProp.Name.ToString() == "linkedin")
                                                                            {
                                                                                objHoroscopeDetals.horoscopeModel.author.linkedin = authorProp.Value.ToString();
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                                catch (Exception e) { }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            catch
                                            {
                                                // rows["msg"] is copied when data's value is an
                                                // object carrying msg. Otherwise the lookup throws,
                                                // and the per-property catch records that exception
                                                // instead.
                                                objHoroscopeDetals.msg = rows["msg"].ToString();
                                            }
                                        }

                                    }

                                }
                            }
                            catch (Exception e)
                            {
                                objHoroscopeDetals.msg = e.Message;
                            }
                        }

                    }
                }

                catch (Exception ex)
                {
                    // Covers a failed request, a null response_str, text that is not JSON, and a
                    // reply whose top level is not an object.
                    objHoroscopeDetals.msg = ex.Message;
                }
                // Raised before the save below. Subscribers see the model even if writing the copy
                // fails, and the write starts only after their handlers return.
                GetHoroscopeDetals(objHoroscopeDetals);
                try
                {
                    // The copy is written only when all of these hold: the reply was freshly
                    // fetched (offlineData blank), RefreshDBTime is above zero, horoscopeModel is
                    // non-null, and the reply has text. The raw reply is stored, not the parsed
                    // model, so a later call can pass it back as offlineData. A failing write is
                    // swallowed.
                    if (string.IsNullOrWhiteSpace(offlineData) && ServerAPIConfig.RefreshDBTime > 0 && objHoroscopeDetals.horoscopeModel != null && !string.IsNullOrWhiteSpace(response_str))
                    {
                        _sessionService.SaveOfflineData(folderName, fileName, response_str);
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Loads stories for a tag or topic page from offlineData or from the tag-stories endpoint.
        /// It fills tag header fields and a story list on a TopicDetailModel, then raises
        /// GetTopicDetailHandle. Unlike GetTagStoriesData, the whole property walk sits in one try,
        /// so an exception in one top-level property stops the walk, and the copy is saved before
        /// the event rather than after. is_topic is sent under the query name is_tag.
        /// </summary>
        public async void GetTopicStoriesData(string ty, string size, string stories, int start, int limit, string slug, string type, string is_topic,string folderName, string fileName, string offlineData)
        {
            CalriNor.Model.TopicDetailModel objTopicDetailModel = new CalriNor.Model.TopicDetailModel();
            string response_str = offlineData;
            string StrURL = ServerAPIConfig.APIServer + CommonFunctions.API_TagStories + "?channel_id=" + ServerAPIConfig.channel_id + CommonFunctions.appCurrentVersion;
            {
                try
                {
                    if (string.IsNullOrWhiteSpace(offlineData))
                    {
                        // With no offline copy and no connection, status becomes 463 and
                        // response_str stays blank. The parse below then either throws on null,
                        // which replaces msg, or yields null and leaves the model untouched.
                        if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                        {
                            objTopicDetailModel.status = "463";
                            objTopicDetailModel.msg = CommonFunctions.Error_InternetMissing;
                        }
                        else
                        {
                                // Each fetch creates its own client with a single device_type
                                // header, as the home methods do.
                                client = new HttpClient();
                                client.MaxResponseContentBufferSize = 256000;
                                client.DefaultRequestHeaders.Add("device_type", CalriNor.Common.CommonFunctions.DeviceType);

                                string parameter = "";
                                if (!string.IsNullOrWhiteSpace(slug))
                                {
                                    parameter = parameter + "&slug=" + slug;
                                }
                                if (!string.IsNullOrWhiteSpace(is_topic))
                                {
                                    parameter = parameter + "&is_tag=" + is_topic;
                                }
                                if (!string.IsNullOrWhiteSpace(type))
                                {
                                    parameter = parameter + "&story_type=" + type;
                                }
                                // start and limit are sent only when positive, so 0 leaves either
                                // parameter out. start 20 with limit 10 adds "&start=20&limit=10".
                                if (start > 0)
                                {
                                    parameter = parameter + "&start=" + start;
                                }
                                if (limit > 0)
                                {
                                    parameter = parameter + "&limit=" + limit;
                                }
                                // Only the smaller size value is requested here, and there is no
                                // fld list, unlike the home feed.
                                parameter = parameter + "&size=280_183";
                                parameter = parameter + "&device=app";
                                var response = await client.GetAsync(StrURL + parameter);
                                var content = await response.Content.ReadAsStringAsync();
                                response_str = content;
                        }
                    }
                    // Deserialization runs before the blank check below. A null response_str
                    // throws into the outer catch, while a blank or "[]" reply is parsed and then
                    // skipped.
                    dynamic data = JsonConvert.DeserializeObject(response_str);
                    // There is no Count check here. A top-level array other than "[]" makes the
                    // JProperty cast in the loop throw, and the catch after the loop records that
                    // in msg.
                    if (!string.IsNullOrWhiteSpace(response_str.ToString()) && response_str.ToString() != "[]")
                    {
                        if (data != null)
                        {
                            try
                            {
                                // One try covers the whole loop. If the tag part throws, for
                                // example when its msg lookup fails, data is never reached and
                                // topicData stays unset, which also rules out the save.
                                foreach (JProperty item in data)
                                {
                                    if (item != null)
                                    {
                                        if (item.Name.ToLower() == "status")
                                        {
                                            objTopicDetailModel.status = item.Value.ToString();
                                        }
                                        try
                                        {
                                            if (item.Name.ToLower() == "errorMessage".ToLower())
                                            {
                                                objTopicDetailModel.status = "error";
                                                objTopicDetailModel.msg = CalriNor.Common.CommonFunctions.ApiErrorMsg;
                                            }
                                        }
                                        catch { }
                                        // tag holds an array of objects whose fields are written
                                        // straight onto the model itself, not into a list. With
                                        // several tag objects, each field keeps the value from the
                                        // last object that has it.
                                        if (item.Name.ToLower() == "tag")
                                        {
                                            foreach (var rows in item)
                                            {
                                                try
                                                {
                                                    if (rows != null)
                                                    {
                                                        foreach (var itemDetails in (JContainer)rows)
                                                        {
                                                            JToken o = (JObject)itemDetails;
                                                            foreach (JProperty prop in o)
                                                            {
                                                                if (prop.Name != null && prop.Name.ToString() == "id")
                                                                {
                                                                    objTopicDetailModel.id = prop.Value.ToString();
                                                                }
                                                                if (prop.Name != null && prop.Name.ToString() == "tag_id")
                                                                {
                                                                    objTopicDetailModel.tag_id = prop.Value.ToString();
                                                                }
                                                                if (prop.Name != null && prop.Name.ToString() == "name")
                                                                {
                                                                    objTopicDetailModel.name = prop.Value.ToString();
                                                                }
                                                                if (prop.Name != null && prop.Name.ToString() == "slug")
                                                                {
                                                                    objTopicDetailModel.slug = prop.Value.ToString();
                                                                }
                                                                if (prop.Name != null && prop.Name.ToString() == "name_lng")
                                                                {
                                                                    objTopicDetailModel.name_lng = prop.Value.ToString();
                                                                }
                                                                if (prop.Name != null && prop.Name.ToString() == "seo_description")
                                                                {
                                                                    objTopicDetailModel.seo_description = prop.Value.ToString();
                                                                }
                                                                if (prop.Name != null && prop.Name.ToString() == "seo_keyword")
                                                                {
                                                                    objTopicDetailModel.seo_keyword = prop.Value.ToString();
                                                                }
                                                                if (prop.Name != null && prop.Name.ToString() == "seo_title")
                                                                {
                                                                    objTopicDetailModel.seo_title = prop.Value.ToString();
                                                                }
                                                                if (prop.Name != null && prop.Name.ToString() == "description")
                                                                {
                                                                    // description is the only tag field passed through
                                                                    // GetHTMLfreeStringWithSpace; the rest are stored as
                                                                    // received.
                                                                    objTopicDetailModel.description = CommonFunctions.GetHTMLfreeStringWithSpace(prop.Value.ToString());
                                                                }
                                                                if (prop.Name != null && prop.Name.ToString() == "url")
                                                                {
                                                                    objTopicDetailModel.url = prop.Value.ToString();
                                                                }
                                                                if (prop.Name != null && prop.Name.ToString() == "photo")
                                                                {
                                                                    objTopicDetailModel.photo = prop.Value.ToString();
                                                                }
                                                                if (prop.Name != null && prop.Name.ToString() == "share_facebook_url")
                                                                {
                                                                    objTopicDetailModel.share_facebook_url = prop.Value.ToString();
                                                                }
                                                                if (prop.Name != null && prop.Name.ToString() == "share_twitter_url")
                                                                {
                                                                    objTopicDetailModel.share_twitter_url = prop.Value.ToString();
                                                                }
                                                                if (prop.Name != null && prop.Name.ToString() == "shorten_url")
                                                                {
                                                                    objTopicDetailModel.shorten_url = prop.Value.ToString();
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                catch
                                                {
                                                    objTopicDetailModel.msg = rows["msg"].ToString();
                                                }
                                            }
                                        }
                                        // data holds an array of story objects. topicData is
                                        // created only inside this branch, so it stays unset when
                                        // the reply has no data property.
                                        if (item.Name.ToLower() == "data")
                                        {
                                            foreach (var rows in item)
                                            {
                                                try
                                                {
                                                    if (rows != null)
                                                    {
                                                        // Created per data value. The save below requires at
                                                        // least one story in this list, not merely its
                                                        // existence.
                                                        objTopicDetailModel.topicData = new List<NewsDetailsModel>();
                                                        foreach (var itemDetails in (JContainer)rows)
                                                        {
                                                            JToken o = (JObject)itemDetails;
                                                            // One NewsDetailsModel per element, kept in the
                                                            // reply's order.
                                                            var objStory = new NewsDetailsModel();

                                                            foreach (JProperty prop in o)
                                                            {
                                                                if (prop.Name != null && prop.Name.ToString() == "id")
                                                                {
                                                                    objStory.id = prop.Value.ToString();
                                                                }
                                                                if (prop.Name != null && prop.Name.ToString() == "title")
                                                                {
                                                                    objStory.title = CommonFunctions.GetHTMLfreeStringWithSpace(prop.Value.ToString());
                                                                }
                                                                if (prop.Name != null && prop.Name.ToString() == "slug")
                                                                {
                                                                    objStory.slug = prop.Value.ToString();
                                                                }
                                                                if (prop.Name != null && prop.Name.ToString() == "published_date")
                                                                {
                                                                    objStory.published_date = prop.Value.ToString();
                                                                }
                                                                if (prop.Name != null && prop.Name.ToString() == "content_type_id")
                                                                {
                                                                    objStory.content_type_id = prop.Value.ToString();
                                                                }
                                                                // primary_category is reparsed from its text and
                                                                // must be an array of objects. A single object makes
                                                                // the JObject cast throw, the empty catch swallows
                                                                // it, and the story keeps an empty CategoryDetails.
                                                                // The category name is upper-cased here and in
                                                                // GetMostReadStoriesData, but not in
                                                                // GetTagStoriesData.
                                                                if (prop.Name != null && prop.Name.ToString() == "primary_category")
                                                                {
                                                                    try
                                                                    {
                                                                        objStory.primary_category = new CategoryDetails();
                                                                        dynamic primaryCategory = JsonConvert.DeserializeObject(prop.Value.ToString());
                                                                        foreach (var itemCategory in primaryCategory)
                                                                        {
                                                                            JToken categoryRows = (JObject)itemCategory;
                                                                            foreach (JProperty prop1 in categoryRows)
                                                                            {
                                                                                if (prop1.Name != null && prop1.Name.ToString() == "id")
                                                                                {
                                                                                    objStory.primary_category.id = prop1.Value.ToString();
                                                                                }
                                                                                if (prop1.Name != null && prop1.Name.ToString() == "name")
                                                                                {
                                                                                    objStory.primary_category.name = prop1.Value.ToString().ToUpper();
                                                                                }
                                                                                if (prop1.Name != null && prop1.Name.ToString() == "url")
                                                                                {
                                                                                    objStory.primary_category.url = prop1.Value.ToString();
                                                                                }
                                                                                if (prop1.Name != null && prop1.Name.ToString() == "slug")
                                                                                {
                                                                                    objStory.primary_category.slug = prop1.Value.ToString();
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                    catch (Exception inExp)
                                                                    {
                                                                    }
                                                                }
                                                                if (prop.Name != null && prop.Name.ToString() == "url")
                                                                {
                                                                    objStory.url = prop.Value.ToString();
                                                                }
                                                                // image, by contrast, must be an object. Enumerating
                                                                // the JProperty yields its value, which is cast to
                                                                // JObject, and only the property named 280_183_m is
                                                                // kept. A string or array value makes the cast fail,
                                                                // the empty catch swallows it, and image stays
                                                                // unset.
                                                                if (prop.Name != null && prop.Name.ToString() == "image")
                                                                {
                                                                    try
                                                                    {
                                                                        foreach (JObject item1 in prop)
                                                                        {
                                                                            foreach (JProperty prop1 in (JToken)item1)
                                                                            {
                                                                                if (prop1.Name != null && prop1.Name.ToString() == "280_183_m")
                                                                                {
                                                                                    objStory.image = prop1.Value.ToString();
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                    catch (Exception inExp)
                                                                    {
                                                                    }
                                                                }
                                                            }
                                                            // Each story is added after all its properties are
                                                            // read, even if its category or image parse failed.
                                                            objTopicDetailModel.topicData.Add(objStory);
                                                        }
                                                    }
                                                }
                                                catch (Exception ina)
                                                {
                                                    // An object-valued data with a msg property supplies
                                                    // the message, as in the horoscope parses. Otherwise
                                                    // this lookup throws, and since that escapes the
                                                    // per-row handling, the loop-wide catch records it
                                                    // and ends the walk.
                                                    objTopicDetailModel.msg = rows["msg"].ToString();
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Records the first failure and ends the walk. Properties after
                                // the failing one are not read.
                                objTopicDetailModel.msg = ex.Message;
                            }
                        }
                    }
                    try
                    {
                        // The raw reply is saved only when it was freshly fetched, RefreshDBTime
                        // is above zero, at least one story was parsed, and start is 0 or 1. A
                        // call with start 20 therefore never replaces the first page's copy. A
                        // failing write is swallowed and the event still follows.
                        if (string.IsNullOrWhiteSpace(offlineData) && ServerAPIConfig.RefreshDBTime > 0 && objTopicDetailModel.topicData != null && objTopicDetailModel.topicData.Count > 0 && start <= 1 && !string.IsNullOrWhiteSpace(response_str))
                        {
                            _sessionService.SaveOfflineData(folderName, fileName, response_str);
                        }
                    }
                    catch { }
                }
                catch (Exception outex)
                {
                    // Catches failures in the request itself and text that is not valid JSON,
                    // including a null response_str.
                    objTopicDetailModel.msg = outex.Message;
                }
                // Raised after the try, as in GetTagStoriesData, so subscribers get a model on
                // every path.
                GetTopicData(objTopicDetailModel);
            }
        }

        /// <summary>
        /// Loads tag stories like GetTopicStoriesData, with three differences. A failure in one
        /// top-level property is recorded and the walk moves on; category names keep the server's
        /// case; and the save runs after GetTagDetailHandle is raised. Text in offlineData is
        /// parsed instead of fetching, and is then not written back.
        /// </summary>
        public async void GetTagStoriesData(string slug, string is_tag, string type, int start, int limit, string folderName, string fileName, string offlineData)
        {
            CalriNor.Model.TopicDetailModel objTopicDetailModel = new CalriNor.Model.TopicDetailModel();
            string response_str = offlineData;
            string StrURL = ServerAPIConfig.APIServer + CommonFunctions.API_TagStories + "?channel_id=" + ServerAPIConfig.channel_id + CommonFunctions.appCurrentVersion;
            {
                try
                {
                    // A non-blank offlineData is parsed without a connectivity check and without a
                    // request.
                    if (string.IsNullOrWhiteSpace(offlineData))
                    {
                        if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                        {
                            objTopicDetailModel.status = "463";
                            objTopicDetailModel.msg = CommonFunctions.Error_InternetMissing;
                        }
                        else
                        {
                            {
                                client = new HttpClient();
                                client.MaxResponseContentBufferSize = 256000;
                                client.DefaultRequestHeaders.Add("device_type", CalriNor.Common.CommonFunctions.DeviceType);

                                string parameter = "";
                                if (!string.IsNullOrWhiteSpace(slug))
                                {
                                    parameter = parameter + "&slug=" + slug;
                                }
                                // is_tag is passed through as given. GetTopicStoriesData sends its
                                // is_topic value under this same query name.
                                if (!string.IsNullOrWhiteSpace(is_tag))
                                {
                                    parameter = parameter + "&is_tag=" + is_tag;
                                }
                                if (!string.IsNullOrWhiteSpace(type))
                                {
                                    parameter = parameter + "&story_type=" + type;
                                }
                                if (start > 0)
                                {
                                    parameter = parameter + "&start=" + start;
                                }
                                if (limit > 0)
                                {
                                    parameter = parameter + "&limit=" + limit;
                                }
                                parameter = parameter + "&size=280_183";
                                parameter = parameter + "&device=app";
                                // The response status is not checked. Whatever body comes back is
                                // parsed and, on a fresh fetch, may be saved.
                                var response = await client.GetAsync(StrURL + parameter);
                                var content = await response.Content.ReadAsStringAsync();
                                response_str = content;
                            }
                        }
                    }
                    // An empty reply parses to null, and a {} reply has Count 0. Both skip the
                    // walk and deliver the fresh model without msg.
                    dynamic data = JsonConvert.DeserializeObject(response_str);
                    if (data != null && ((JContainer)data).Count > 0)
                    {
                        foreach (JProperty item in data)
                        {
                            try
                            {
                                if (item != null)
                                {
                                    if (item.Name.ToLower() == "status")
                                    {
                                        objTopicDetailModel.status = item.Value.ToString();
                                    }
                                    try
                                    {
                                        if (item.Name.ToLower() == "errorMessage".ToLower())
                                        {
                                            objTopicDetailModel.status = "error";
                                            objTopicDetailModel.msg = CalriNor.Common.CommonFunctions.ApiErrorMsg;
                                        }
                                    }
                                    catch { }

                                    // tag and data are handled in separate iterations, each inside
                                    // its own try. A failing tag lookup therefore does not stop
                                    // data from being read, unlike in GetTopicStoriesData.
                                    if (item.Name.ToLower() == "tag")
                                    {
                                        foreach (var rows in item)
                                        {
                                            try
                                            {
                                                if (rows != null)
                                                {
                                                    foreach (var itemDetails in (JContainer)rows)
                                                    {
                                                        JToken o = (JObject)itemDetails;
                                                        foreach (JProperty prop in o)
                                                        {
                                                            if (prop.Name != null && prop.Name.ToString() == "id")
                                                            {
                                                                objTopicDetailModel.id = prop.Value.ToString();
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "tag_id")
                                                            {
                                                                objTopicDetailModel.tag_id = prop.Value.ToString();
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "name")
                                                            {
                                                                objTopicDetailModel.name = prop.Value.ToString();
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "slug")
                                                            {
                                                                objTopicDetailModel.slug = prop.Value.ToString();
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "name_lng")
                                                            {
                                                                objTopicDetailModel.name_lng = prop.Value.ToString();
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "seo_description")
                                                            {
                                                                objTopicDetailModel.seo_description = prop.Value.ToString();
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "seo_keyword")
                                                            {
                                                                objTopicDetailModel.seo_keyword = prop.Value.ToString();
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "seo_title")
                                                            {
                                                                objTopicDetailModel.seo_title = prop.Value.ToString();
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "description")
                                                            {
                                                                objTopicDetailModel.description = CommonFunctions.GetHTMLfreeStringWithSpace(prop.Value.ToString());
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "url")
                                                            {
                                                                objTopicDetailModel.url = prop.Value.ToString();
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "photo")
                                                            {
                                                                objTopicDetailModel.photo = prop.Value.ToString();
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "share_facebook_url")
                                                            {
                                                                objTopicDetailModel.share_facebook_url = prop.Value.ToString();
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "share_twitter_url")
                                                            {
                                                                objTopicDetailModel.share_twitter_url = prop.Value.ToString();
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "shorten_url")
                                                            {
                                                                objTopicDetailModel.shorten_url = prop.Value.ToString();
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            catch
                                            {
                                                // Same fallback as for data: if tag is an object
                                                // with a msg property, that text becomes msg.
                                                // Otherwise the lookup throws and the per-property
                                                // catch records it.
                                                objTopicDetailModel.msg = rows["msg"].ToString();
                                            }
                                        }
                                    }
                                    if (item.Name.ToLower() == "data")
                                    {
                                        foreach (var rows in item)
                                        {
                                            try
                                            {
                                                if (rows != null)
                                                {
                                                    // Created when the data value is present. A reply
                                                    // without data leaves topicData unset, and the save
                                                    // below is then skipped.
                                                    objTopicDetailModel.topicData = new List<NewsDetailsModel>();
                                                    foreach (var itemDetails in (JContainer)rows)
                                                    {
                                                        JToken o = (JObject)itemDetails;
                                                        var objStory = new NewsDetailsModel();

                                                        foreach (JProperty prop in o)
                                                        {
                                                            if (prop.Name != null && prop.Name.ToString() == "id")
                                                            {
                                                                objStory.id = prop.Value.ToString();
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "title")
                                                            {
                                                                objStory.title = CommonFunctions.GetHTMLfreeStringWithSpace(prop.Value.ToString());
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "slug")
                                                            {
                                                                objStory.slug = prop.Value.ToString();
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "published_date")
                                                            {
                                                                objStory.published_date = prop.Value.ToString();
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "content_type_id")
                                                            {
                                                                objStory.content_type_id = prop.Value.ToString();
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "primary_category")
                                                            {
                                                                try
                                                                {
                                                                    objStory.primary_category = new CategoryDetails();
                                                                    dynamic primaryCategory = JsonConvert.DeserializeObject(prop.Value.ToString());
                                                                    foreach (var itemCategory in primaryCategory)
                                                                    {
                                                                        JToken categoryRows = (JObject)itemCategory;
                                                                        foreach (JProperty prop1 in categoryRows)
                                                                        {
                                                                            if (prop1.Name != null && prop1.Name.ToString() == "id")
                                                                            {
                                                                                objStory.primary_category.id = prop1.Value.ToString();
                                                                            }
                                                                            if (prop1.Name != null && prop1.Name.ToString() == "name")
                                                                            {
                                                                                // The category name is kept exactly as received
                                                                                // here. The topic and most-read parses upper-case
                                                                                // it.
                                                                                objStory.primary_category.name = prop1.Value.ToString();
                                                                            }
                                                                            if (prop1.Name != null && prop1.Name.ToString() == "url")
                                                                            {
                                                                                objStory.primary_category.url = prop1.Value.ToString();
                                                                            }
                                                                            if (prop1.Name != null && prop1.Name.ToString() == "slug")
                                                                            {
                                                                                objStory.primary_category.slug = prop1.Value.ToString();
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                                catch (Exception inExp)
                                                                {
                                                                }
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "url")
                                                            {
                                                                objStory.url = prop.Value.ToString();
                                                            }
                                                            if (prop.Name != null && prop.Name.ToString() == "image")
                                                            {
                                                                try
                                                                {
                                                                    foreach (JObject item1 in prop)
                                                                    {
                                                                        foreach (JProperty prop1 in (JToken)item1)
                                                                        {
                                                                            if (prop1.Name != null && prop1.Name.ToString() == "280_183_m")
                                                                            {
                                                                                objStory.image = prop1.Value.ToString();
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                                catch (Exception inExp)
                                                                {
                                                                }
                                                            }

                                                        }
                                                        objTopicDetailModel.topicData.Add(objStory);
                                                    }
                                                }
                                            }
                                            catch (Exception ina)
                                            {
                                                // An exception from this lookup is caught by the
                                                // per-property catch below, so later top-level
                                                // properties are still processed.
                                                objTopicDetailModel.msg = rows["msg"].ToString();
                                            }
                                        }
                                    }

                                }
                            }
                            catch (Exception ex)
                            {
                                objTopicDetailModel.msg = ex.Message;
                            }
                        }
                    }
                }
                catch (Exception outex)
                {
                    objTopicDetailModel.msg = outex.Message;
                }
                // Raised outside every try, so subscribers get a model on every path. Failures
                // caught by the outer catch above, such as a top-level array, arrive with
                // msg set.
                GetTagData(objTopicDetailModel);
                try
                {
                    // Runs after subscribers have been notified. It uses the same conditions as
                    // GetTopicStoriesData, including start no greater than 1, and a failing write
                    // is swallowed.
                    if (string.IsNullOrWhiteSpace(offlineData) && ServerAPIConfig.RefreshDBTime > 0 && objTopicDetailModel.topicData != null && objTopicDetailModel.topicData.Count > 0 && start <= 1 && !string.IsNullOrWhiteSpace(response_str))
                    {
                        _sessionService.SaveOfflineData(folderName, fileName, response_str);
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Loads most-read stories from offlineData or the most-read endpoint into
        /// MostReadStoriesModel.data and raises GetMostReadStoriesHandle once. A top-level msg
        /// property is copied straight into msg. Failures inside the property walk are swallowed
        /// without setting msg. The save depends on ServerAPIConfig.RefreshMostRead and a non-blank
        /// folderName rather than on RefreshDBTime.
        /// </summary>
        public async void GetMostReadStoriesData(string story_type, string source, string folderName, string fileName, string offlineData, bool doSave = true)
        {
            CalriNor.Model.MostReadStoriesModel objMostReadStoriesModel = new CalriNor.Model.MostReadStoriesModel();
            string StrURL = ServerAPIConfig.APIServer + CommonFunctions.API_MostReadStories + "?channel_id=" + ServerAPIConfig.channel_id + CommonFunctions.appCurrentVersion;

            string response_str = offlineData;
            {
                try
                {
                    // A non-blank offline copy replaces the request entirely. The write further
                    // down can still run for it.
                    if (string.IsNullOrWhiteSpace(offlineData))
                    {
                        if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                        {
                            objMostReadStoriesModel.status = "463";
                            objMostReadStoriesModel.msg = CommonFunctions.Error_InternetMissing;
                        }
                        else
                        {
                            {
                                client = new HttpClient();
                                client.MaxResponseContentBufferSize = 256000;
                                client.DefaultRequestHeaders.Add("device_type", CalriNor.Common.CommonFunctions.DeviceType);

                                var uri = new Uri(StrURL);
                                string parameter = "";
                                // story_type and source are optional and appended in that order.
                                // No start or limit parameters are sent.
                                if (!string.IsNullOrWhiteSpace(story_type))
                                {
                                    parameter = parameter + "&story_type=" + story_type;
                                }

                                if (!string.IsNullOrWhiteSpace(source))
                                {
                                    parameter = parameter + "&source=" + source;
                                }
                                parameter = parameter + "&size=280_183";
                                parameter = parameter + "&device=app";
                                var response = await client.GetAsync(StrURL + parameter);
                                var content = await response.Content.ReadAsStringAsync();
                                response_str = content;

                            }
                        }
                    }
                    // Parsed before the blank check. A null response_str, which happens offline
                    // when no copy was passed, throws into the outer catch and replaces the
                    // Error_InternetMissing message.
                    dynamic data = JsonConvert.DeserializeObject(response_str);
                    if (!string.IsNullOrWhiteSpace(response_str.ToString()) && response_str.ToString() != "[]")
                    {
                        if (data != null)
                        {
                            // Unlike GetTopicStoriesData, failures that escape the per-row
                            // handling, such as a top-level array or a failing msg lookup, end in
                            // an empty catch that leaves msg untouched.
                            try
                            {
                                foreach (JProperty item in data)
                                {
                                    if (item != null)
                                    {
                                        if (item.Name.ToLower() == "status")
                                        {
                                            objMostReadStoriesModel.status = item.Value.ToString();
                                        }
                                        // A top-level msg from the reply is copied in. If data
                                        // then fails on an object value, the msg lookup in its
                                        // catch overwrites this text.
                                        if (item.Name.ToLower() == "msg")
                                        {
                                            objMostReadStoriesModel.msg = item.Value.ToString();
                                        }
                                        if (item.Name.ToLower() == "data")
                                        {
                                            foreach (var rows in item)
                                            {
                                                try
                                                {
                                                    if (rows != null)
                                                    {
                                                        // data is created before any element is read, so a
                                                        // data value that fails on its first element still
                                                        // leaves an empty list. For example,
                                                        // {"data":{"msg":"none"}} yields an empty list and
                                                        // msg "none", and still passes the non-null test
                                                        // that guards the save.
                                                        objMostReadStoriesModel.data = new List<NewsDetailsModel>();
                                                        foreach (var itemDetails in (JContainer)rows)
                                                        {
                                                            JToken o = (JObject)itemDetails;
                                                            var objStory = new NewsDetailsModel();

                                                            foreach (JProperty prop in o)
                                                            {
                                                                if (prop.Name != null && prop.Name.ToString() == "id")
                                                                {
                                                                    objStory.id = prop.Value.ToString();
                                                                }
                                                                if (prop.Name != null && prop.Name.ToString() == "title")
                                                                {
                                                                    objStory.title = CommonFunctions.GetHTMLfreeStringWithSpace(prop.Value.ToString());
                                                                }
                                                                if (prop.Name != null && prop.Name.ToString() == "slug")
                                                                {
                                                                    objStory.slug = prop.Value.ToString();
                                                                }
                                                                if (prop.Name != null && prop.Name.ToString() == "published_date")
                                                                {
                                                                    objStory.published_date = prop.Value.ToString();
                                                                }
                                                                if (prop.Name != null && prop.Name.ToString() == "content_type_id")
                                                                {
                                                                    objStory.content_type_id = prop.Value.ToString();
                                                                }
                                                                if (prop.Name != null && prop.Name.ToString() == "primary_category")
                                                                {
                                                                    try
                                                                    {
                                                                        objStory.primary_category = new CategoryDetails();
                                                                        dynamic primaryCategory = JsonConvert.DeserializeObject(prop.Value.ToString());
                                                                        foreach (var itemCategory in primaryCategory)
                                                                        {
                                                                            JToken categoryRows = (JObject)itemCategory;
                                                                            foreach (JProperty prop1 in categoryRows)
                                                                            {
                                                                                if (prop1.Name != null && prop1.Name.ToString() == "id")
                                                                                {
                                                                                    objStory.primary_category.id = prop1.Value.ToString();
                                                                                }
                                                                                if (prop1.Name != null && prop1.Name.ToString() == "name")
                                                                                {
                                                                                    // Upper-cased, as in GetTopicStoriesData; the tag
                                                                                    // parse keeps the original case.
                                                                                    objStory.primary_category.name = prop1.Value.ToString().ToUpper();
                                                                                }
                                                                                if (prop1.Name != null && prop1.Name.ToString() == "url")
                                                                                {
                                                                                    objStory.primary_category.url = prop1.Value.ToString();
                                                                                }
                                                                                if (prop1.Name != null && prop1.Name.ToString() == "slug")
                                                                                {
                                                                                    objStory.primary_category.slug = prop1.Value.ToString();
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                    catch (Exception inExp)
                                                                    {
                                                                    }
                                                                }

                                                                if (prop.Name != null && prop.Name.ToString() == "url")
                                                                {
                                                                    objStory.url = prop.Value.ToString();
                                                                }

                                                                if (prop.Name != null && prop.Name.ToString() == "image")
                                                                {
                                                                    try
                                                                    {
                                                                        // image must be an object here too. Any other shape
                                                                        // is swallowed and leaves image unset.
                                                                        foreach (JObject item1 in prop)
                                                                        {
                                                                            foreach (JProperty prop1 in (JToken)item1)
                                                                            {
                                                                                if (prop1.Name != null && prop1.Name.ToString() == "280_183_m")
                                                                                {
                                                                                    objStory.image = prop1.Value.ToString();
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                    catch (Exception inExp)
                                                                    {

                                                                    }
                                                                }
                                                            }
                                                            objMostReadStoriesModel.data.Add(objStory);
                                                        }
                                                    }
                                                }
                                                catch
                                                {
                                                    objMostReadStoriesModel.msg = rows["msg"].ToString();
                                                }
                                            }

                                        }
                                    }
                                }
                            }
                            catch { }
                        }
                    }
                    // The save depends on data existing, not on how many stories it holds.
                    if (objMostReadStoriesModel.data != null)
                    {
                        // The write needs a non-blank folderName, RefreshMostRead set, and
                        // non-blank text. offlineData is not consulted, so cached text passed in
                        // is written again under the same names.
                        if (!string.IsNullOrWhiteSpace(folderName) && ServerAPIConfig.RefreshMostRead && !string.IsNullOrWhiteSpace(response_str))
                        {
                            // The write comes before the event and sits inside the try. If
                            // SaveOfflineData throws, the catch sets msg and
                            // GetMostReadStoriesHandle is still raised after it.
                            _sessionService.SaveOfflineData(folderName, fileName, response_str);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Reached by a failed request, text that is not valid JSON, or a null
                    // response_str.
                    objMostReadStoriesModel.msg = ex.Message;
                }
                // Raised exactly once per call, after the save attempt.
                GetMostReadStoriesData(objMostReadStoriesModel);
            }
        }

        /// <summary>
        /// Each private raiser checks for subscribers before invoking. With no handler attached, a
        /// fetch does its work and the result is dropped. Handlers run synchronously in the order
        /// they subscribed, with this view model as the sender.
        /// </summary>
        private void GetNetworkFeedData(CalriNor.Model.HomePageModel objHomePageModel)
        {
            if (GetNetworkFeedHandle != null)
            {
                GetNetworkFeedHandle(this, objHomePageModel);
            }
        }
        /// <summary>
        /// The single model parameter distinguishes this raiser from the public
        /// GetMostReadStoriesData during overload resolution.
        /// </summary>
        private void GetMostReadStoriesData(CalriNor.Model.MostReadStoriesModel objMostReadStoriesModel)
        {
            if (GetMostReadStoriesHandle != null)
            {
                GetMostReadStoriesHandle(this, objMostReadStoriesModel);
            }
        }
        private void GetBreakingNewsData(CalriNor.Model.NewsModel objBreakingNewsModel)
        {
            if (GetBreakingNewsHandle != null)
            {
                GetBreakingNewsHandle(this, objBreakingNewsModel);
            }
        }
        private void GetVideoPhotoGalleryData(CalriNor.Model.VideoPhotoGalleryModel objVideoPhotoGalleryModel)
        {
            if (GetVideoPhotoGalleryHandle != null)
            {
                GetVideoPhotoGalleryHandle(this, objVideoPhotoGalleryModel);
            }
        }
        /// <summary>
        /// Notifies detail subscribers. GetHoroscopeDetailsData calls it before attempting to write
        /// its copy.
        /// </summary>
        private void GetHoroscopeDetals(CalriNor.Model.HoroscopeDetals objHoroscopeDetals)
        {
            if (GetHoroscopeDetalsHandle != null)
            {
                GetHoroscopeDetalsHandle(this, objHoroscopeDetals);
            }
        }
        private void GetHoroscopeData(CalriNor.Model.HoroscopeMainModel objHoroscopeMainModel)
        {
            if (GetHoroscopeHandle != null)
            {
                GetHoroscopeHandle(this, objHoroscopeMainModel);
            }
        }
        private void GetTopicData(CalriNor.Model.TopicDetailModel objTopicDetailModel)
        {
            if (GetTopicDetailHandle != null)
            {
                GetTopicDetailHandle(this, objTopicDetailModel);
            }
        }

        /// <summary>
        /// Shares TopicDetailModel with GetTopicData but uses its own event, so a subscriber to one
        /// does not receive the other's models.
        /// </summary>
        private void GetTagData(CalriNor.Model.TopicDetailModel objTopicDetailModel)
        {
            if (GetTagDetailHandle != null)
            {
                GetTagDetailHandle(this, objTopicDetailModel);
            }
        }

        /// <summary>
        /// Pages through the home feed: page and limit become start and limit query parameters, and
        /// the reply is deserialized without CustomJsonConverter. Any non-blank raw body is written
        /// through SaveOfflineData before GetNetworkFeedHandle is raised. That includes a "[]"
        /// reply or a body that failed to deserialize, and the write is not gated on RefreshDBTime.
        /// </summary>
        public async void GetHomeNewsPagging(string keys, string slug, string cid, string source, string story_type, string folderName, string fileName, bool doSave, string offlineData, int limit, int page)
        {
            CalriNor.Model.HomePageModel objHomePageModel = new CalriNor.Model.HomePageModel();
            string StrURL = ServerAPIConfig.APIServer + CommonFunctions.API_Home + "?channel_id=" + ServerAPIConfig.channel_id + CommonFunctions.appCurrentVersion;
            // Declared outside the try so the save step can see the body even when deserialization
            // threw. It stays empty when the request itself fails.
            string content = "";
            {
                try
                {
                    {
                        client = new HttpClient();
                        client.MaxResponseContentBufferSize = 256000;
                        client.DefaultRequestHeaders.Add("device_type", CalriNor.Common.CommonFunctions.DeviceType);

                        var uri = new Uri(StrURL);
                        string parameter = "";
                        if (!string.IsNullOrWhiteSpace(keys))
                        {
                            parameter = parameter + "&keys=" + keys;
                            if (keys.Trim().Contains("eod_home"))
                            {
                                parameter = parameter + "&ty=home";
                            }
                        }
                        if (!string.IsNullOrWhiteSpace(slug))
                        {
                            parameter = parameter + "&slug=" + slug;
                        }
                        if (!string.IsNullOrWhiteSpace(cid))
                        {
                            parameter = parameter + "&cid=" + cid;
                        }
                        if (!string.IsNullOrWhiteSpace(source))
                        {
                            parameter = parameter + "&source=" + source;
                        }
                        if (!string.IsNullOrWhiteSpace(story_type))
                        {
                            parameter = parameter + "&story_type=" + story_type;
                        }
                        parameter = parameter + "&fld=" + Constant.fields;
                        parameter = parameter + "&size=425_278,280_183";
                        parameter = parameter + "&device=app";
                        // Pages are numbered from 1: page 3 with limit 10 sends start=20, and page
                        // 1 sends start=0. Page 0 or below sends no start. A limit of 0 with a
                        // positive page gives start=0 and no limit parameter.
                        if(page > 0)
                        {
                            parameter = parameter + "&start=" + ((page - 1) * limit);
                        }
                        if(limit > 0)
                        {
                            parameter = parameter + "&limit=" + limit;
                        }
                        var response = await client.GetAsync(StrURL + parameter);
                        content = await response.Content.ReadAsStringAsync();
                        if (!string.IsNullOrWhiteSpace(content.ToString()) && content.ToString() != "[]")
                        {
                            // Deserialized without CustomJsonConverter, unlike the other home-feed
                            // methods. Whatever that converter does during deserialization does
                            // not apply to paged results.
                            objHomePageModel = JsonConvert.DeserializeObject<CalriNor.Model.HomePageModel>(content.ToString());
                        }

                    }

                }
                catch (Exception ex)
                {
                    objHomePageModel.msg = ex.Message;
                }

                try
                {
                    // Runs before the event. A failing write is swallowed and the event still
                    // fires.
                    if (!string.IsNullOrWhiteSpace(content.ToString()))
                    {
                        _sessionService.SaveOfflineData(folderName, fileName, content.ToString());
                    }
                }
                catch
                {
                }

                GetNetworkFeedData(objHomePageModel);
            }
        }

        /// <summary>
        /// Fetches the home feed like GetHomeNews. When doSave is true, it passes the deserialized
        /// model to SaveHomeoffData inside the same try. Any exception, whether from the request,
        /// the parse or that save, sets status to 463 as well as msg. If the save throws, the model
        /// already holds the server's data, so subscribers get a populated model marked 463.
        /// </summary>
        public async void GetHomeFirstNewsData(string keys, string slug, string cid, string source, string story_type, string folderName, string fileName, bool doSave, string offlineData, string pageid)
        {
            CalriNor.Model.HomePageModel objHomePageModel = new CalriNor.Model.HomePageModel();
            string StrURL = ServerAPIConfig.APIServer + CommonFunctions.API_Home + "?channel_id=" + ServerAPIConfig.channel_id + CommonFunctions.appCurrentVersion;

            {
                try
                {
                    {
                        client = new HttpClient();
                        client.MaxResponseContentBufferSize = 256000;
                        client.DefaultRequestHeaders.Add("device_type", CalriNor.Common.CommonFunctions.DeviceType);

                        var uri = new Uri(StrURL);
                        string parameter = "";
                        if (!string.IsNullOrWhiteSpace(keys))
                        {
                            parameter = parameter + "&keys=" + keys;
                            if (keys.Trim().Contains("eod_home"))
                            {
                                parameter = parameter + "&ty=home";
                            }
                        }
                        if (!string.IsNullOrWhiteSpace(slug))
                        {
                            parameter = parameter + "&slug=" + slug;
                        }
                        if (!string.IsNullOrWhiteSpace(cid))
                        {
                            parameter = parameter + "&cid=" + cid;
                        }
                        if (!string.IsNullOrWhiteSpace(source))
                        {
                            parameter = parameter + "&source=" + source;
                        }
                        if (!string.IsNullOrWhiteSpace(story_type))
                        {
                            parameter = parameter + "&story_type=" + story_type;
                        }
                        parameter = parameter + "&fld=" + Constant.fields;
                        parameter = parameter + "&size=425_278,280_183";
                        parameter = parameter + "&device=app";
                        var response = await client.GetAsync(StrURL + parameter);
                        var content = await response.Content.ReadAsStringAsync();
                        if (!string.IsNullOrWhiteSpace(content.ToString()) && content.ToString() != "[]")
                        {
                            objHomePageModel = JsonConvert.DeserializeObject<CalriNor.Model.HomePageModel>(content.ToString(), new CustomJsonConverter());
                            // Only a reply that passed the blank and "[]" checks is saved. What is
                            // saved is the parsed model, not raw text as in the other save paths.
                            if (doSave)
                                _sessionService.SaveHomeoffData(objHomePageModel);
                        }

                    }
                }
                catch (Exception ex)
                {
                    // 463 is set here for any failure, including a server or parse error while
                    // connected. The other methods set it only when their connectivity check
                    // fails.
                    objHomePageModel.status = "463";
                    objHomePageModel.msg = ex.Message;
                }

                // Raised once after the try. With doSave false, this behaves like GetHomeNews
                // apart from the 463 status on failure.
                GetNetworkFeedData(objHomePageModel);
            }
        }

        /// <summary>
        /// Synchronous variant that returns the home feed's raw text instead of raising an event.
        /// It blocks on the request, optionally writes the text through SaveOfflineData, and
        /// returns it. Every failure is swallowed, and the method then returns the empty string it
        /// started with. Callers can tell a failed request only by the empty result.
        /// </summary>
        public string SaveJSONHomeNewsData(string keys, string slug, string cid, string source, string story_type, string folderName, string fileName, bool doSave, string offlineData)
        {
            string content = "";
            try
            {
                {
                    // The URL is built inside the try, so nothing in this method can throw out to
                    // the caller.
                    string StrURL = ServerAPIConfig.APIServer + CommonFunctions.API_Home + "?channel_id=" + ServerAPIConfig.channel_id + CommonFunctions.appCurrentVersion;
                    client = new HttpClient();
                    client.MaxResponseContentBufferSize = 256000;
                    client.DefaultRequestHeaders.Add("device_type", CalriNor.Common.CommonFunctions.DeviceType);

                    string parameter = "";
                    if (!string.IsNullOrWhiteSpace(keys))
                    {
                        parameter = parameter + "&keys=" + keys;
                        if (keys.Trim().Contains("eod_home"))
                        {
                            parameter = parameter + "&ty=home";
                        }
                    }
                    if (!string.IsNullOrWhiteSpace(slug))
                    {
                        parameter = parameter + "&slug=" + slug;
                    }
                    if (!string.IsNullOrWhiteSpace(cid))
                    {
                        parameter = parameter + "&cid=" + cid;
                    }
                    if (!string.IsNullOrWhiteSpace(source))
                    {
                        parameter = parameter + "&source=" + source;
                    }
                    if (!string.IsNullOrWhiteSpace(story_type))
                    {
                        parameter = parameter + "&story_type=" + story_type;
                    }
                    parameter = parameter + "&fld=" + Constant.fields;
                    parameter = parameter + "&size=425_278,280_183";
                    parameter = parameter + "&device=app";
                    // Result blocks the calling thread until the body has been read. An exception
                    // from either step surfaces wrapped in AggregateException and is caught by the
                    // outer catch, leaving content empty.
                    content = client.GetAsync(StrURL + parameter).Result.Content.ReadAsStringAsync().Result;
                    try
                    {
                        // The copy is written only when no offlineData was passed, doSave is true,
                        // RefreshDBTime is above zero and the body has text. A failed write is
                        // swallowed here, so the fetched content is still returned.
                        if (string.IsNullOrWhiteSpace(offlineData) & doSave && ServerAPIConfig.RefreshDBTime > 0 && !string.IsNullOrWhiteSpace(content))
                        {
                            _sessionService.SaveOfflineData(folderName, fileName, content);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
            return content;
        }

        /// <summary>
        /// Synchronous fetch of a subcategory page that returns the raw text and saves it only for
        /// the first page. Unlike the home builders, every parameter is always sent, even when
        /// empty. The keys value goes under the query name key.
        /// </summary>
        public string SaveJSONSubCategoryNewData(string keys, string slug, int start, int Limit, string filter_stories, string folderName, string fileName, string offlineData)
        {
            string content = "";
            try
            {
                {
                    string StrURL = ServerAPIConfig.APIServer + CommonFunctions.API_SubCategory + "?channel_id=" + ServerAPIConfig.channel_id + CommonFunctions.appCurrentVersion;
                    client = new HttpClient();
                    client.MaxResponseContentBufferSize = 256000;
                    client.DefaultRequestHeaders.Add("device_type", CalriNor.Common.CommonFunctions.DeviceType);

                    // Concatenating a null string gives empty text. keys null, slug "x",
                    // filter_stories null, start 1 and Limit 10 produce
                    // "&key=&slug=x&filter_stories=&start=1&limit=10" before size and device are
                    // added.
                    string parameter = "&key=" + keys + "&slug=" + slug + "&filter_stories=" + filter_stories + "&start=" + start + "&limit=" + Limit;
                    parameter = parameter + "&size=425_278,280_183";
                    parameter = parameter + "&device=app";
                    // Blocks on Result like SaveJSONHomeNewsData. An exception, wrapped in
                    // AggregateException, leaves content empty and skips the save.
                    content = client.GetAsync(StrURL + parameter).Result.Content.ReadAsStringAsync().Result;
                    try
                    {
                        // The write requires start to be exactly 1, unlike the start <= 1 test in
                        // the tag and topic methods. A call with start 0 returns the text without
                        // saving it.
                        if (string.IsNullOrWhiteSpace(offlineData) && ServerAPIConfig.RefreshDBTime > 0 && !string.IsNullOrWhiteSpace(content) && start == 1)
                        {

                            _sessionService.SaveOfflineData(folderName, fileName, content);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
            // Returns whatever text was read, including an error body. If anything fails before
            // the read completes, it returns an empty string.
            return content;
        }
    }
}
