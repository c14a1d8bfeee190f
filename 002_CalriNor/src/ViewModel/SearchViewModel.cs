/*
 * Fetches three kinds of server data (a state and city list, current weather, and news search
 * results) and turns each JSON reply into a model that is handed to listeners through an event.
 * Each public method either parses text passed in as offlineData or, when that is blank and the
 * device is online, builds a query URL, sends a GET through a fresh HttpClient and reads the body.
 * Parsing walks the root object's properties by lowercased name and fills the model field by
 * field, keeping any exception's message in msg. After the event fires, freshly fetched text can
 * be stored through the session service.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using CalriNor.Model;
using CalriNor.Common;
using CalriNor.Interface;
using Plugin.Connectivity;

namespace CalriNor.ViewModel
{
    /// <summary>
    /// Holds one HttpClient field that each networked call replaces, and exposes one event per
    /// lookup. Callers subscribe before calling a Get method, since results arrive only through the
    /// event. The methods are async void, so there is no task to await, and nothing they throw
    /// reaches the caller.
    /// </summary>
    public class SearchViewModel
    {
        /// <summary>
        /// Set in the constructor to the global ISessionService instance. The save steps below look
        /// the service up again through DependencyService.Get.
        /// </summary>
        ISessionService _sessionService;
        /// <summary>
        /// Starts as a client with default settings. Every request path assigns a new one with a
        /// 256000-byte response limit and a device_type header before sending, so the field holds
        /// the client of the latest request made by this instance.
        /// </summary>
        HttpClient client = new HttpClient();
        /// <summary>
        /// Resolves the session service with DependencyFetchTarget.GlobalInstance, so view models
        /// built this way share one service instance instead of each getting a new one.
        /// </summary>
        public SearchViewModel()
        {
            this._sessionService = DependencyService.Get<ISessionService>(DependencyFetchTarget.GlobalInstance);
        }

        /// <summary>
        /// Carries a StateCityModel as its event args, which means StateCityModel derives from
        /// EventArgs; listeners cast the args back to read status, msg, level and stateCity. It is
        /// not raised when something outside the inner catches throws first, such as the
        /// connectivity check or building the URL.
        /// </summary>
        public event EventHandler GetNetworkFeedHandle=null;
        /// <summary>
        /// When offlineData holds text it is parsed as the reply and no request is made; otherwise
        /// the server is asked. One GetNetworkFeedHandle call follows; a request or read that throws
        /// leaves the reply blank and its message in msg. Example query tail for level "1", action
        /// "list", blank id and q:
        /// "&amp;level=1&amp;action=list&amp;device=app".
        /// </summary>
        public async void GetStatesListData(string level, string id, string action, string q, string folderName, string fileName, bool doSave, string offlineData)
        {
            // Built before any work, so every later path (offline text, no network, failed request
            // or failed parse) has a model to report. Fields the reply never mentions stay as the
            // model's constructor left them.
            StateCityModel objStateCityModel = new StateCityModel();
            // Starts as the caller's offline text, and only a successful network read replaces it.
            // The save step later tests it to decide whether there is anything new to store.
            string strData = offlineData;
            try
            {
                // Blank or whitespace-only offlineData sends the call down the network path. Any
                // other text, even text that is not JSON, is used as is, and the parse catch
                // records the failure.
                if (string.IsNullOrWhiteSpace(offlineData))
                {
                    // Checked before building the request. When offline, no request is attempted
                    // and the model is marked with status 463 instead.
                    if (CrossConnectivity.Current.IsConnected)
                    {
                        // Fixed part of the URL. The query starts here with channel_id, and
                        // appCurrentVersion is appended directly after its value, so every
                        // parameter added below begins with an ampersand.
                        string apiBaseUrl = ServerAPIConfig.APIServer + CommonFunctions.API_StatesList + "?channel_id=" + ServerAPIConfig.channel_id + CommonFunctions.appCurrentVersion + "";
                        // A new client per call keeps DefaultRequestHeaders to one device_type
                        // entry; adding the same header name to a reused client appends another
                        // value each time.
                        this.client = new HttpClient();
                        // 256000 bytes. A larger reply makes the request throw, which the catch
                        // around the request below takes.
                        this.client.MaxResponseContentBufferSize = 256000;
                        client.DefaultRequestHeaders.Add("device_type", CommonFunctions.DeviceType);

                        // level is always sent, even when blank, while id, action and q are added
                        // only when they hold non-whitespace text. Values are appended as given;
                        // nothing here URL-encodes them. Example: level "1", id "5", action blank
                        // and q "del" give "&level=1&id=5&q=del&device=app".
                        string urlParameters = "&level=" + level;
                        if (!string.IsNullOrWhiteSpace(id))
                        {
                            urlParameters = urlParameters + "&id=" + id;
                        }
                        if (!string.IsNullOrWhiteSpace(action))
                        {
                            urlParameters = urlParameters + "&action=" + action;
                        }
                        if (!string.IsNullOrWhiteSpace(q))
                        {
                            urlParameters = urlParameters + "&q=" + q;
                        }
                        // Always the last parameter, whatever was added before it.
                        urlParameters = urlParameters + "&device=app";

                        // The body is read whatever the HTTP status. Success or failure is judged
                        // only from the JSON, through its status or errorMessage properties.
                        // A request that fails, times out or outgrows the buffer leaves strData
                        // blank, and listeners get the model with the error in msg.
                        try
                        {
                            HttpResponseMessage response = await client.GetAsync(apiBaseUrl + urlParameters);
                            string resultdata = await response.Content.ReadAsStringAsync();
                            // Reached only when both awaits succeed. From here strData holds the
                            // raw body, which is both parsed below and, because it was fetched in
                            // this call, eligible for saving.
                            strData = resultdata; // For offline save
                        }
                        catch (Exception ex) { objStateCityModel.msg = ex.Message; }
                    }
                    else
                    {
                        // 463 marks the no-connection case for listeners. strData keeps the blank
                        // offlineData, so the parse below has nothing to read, and msg may be
                        // replaced by the parse catch's message.
                        objStateCityModel.status = "463";
                        objStateCityModel.msg = CommonFunctions.Error_InternetMissing;
                    }
                }
                // Parse step, reached on every path. Its catch keeps the failure in msg instead of
                // leaving the method, so the event below still fires with whatever fields were
                // filled before the failure.
                try
                {
                    // For a JSON object root this yields a JObject, whose enumeration below gives
                    // its JProperty children in the order they appear in the text.
                    dynamic parsed = JsonConvert.DeserializeObject(strData);

                    // An empty object skips parsing, and listeners get the model with only the
                    // fields set above. A root that parses to a bare value is not a container, so
                    // the cast throws into the catch below. (A dynamic .Count on a JObject would read
                    // a JSON property named "Count" instead, and skip every reply.)
                    if (parsed != null && ((JContainer)parsed).Count > 0)
                    {
                        // Each item is cast to JProperty before the per-property try. A root
                        // array, whose children are not properties, therefore throws into the
                        // parse catch and ends the walk at its first element.
                        foreach (var item in parsed)
                        {
                            JProperty compareVersion = (JProperty)item;
                            // Per-property guard. An exception while handling one top-level
                            // property records its message in msg and moves on to the next, so
                            // later properties are still read and msg ends as the last failure's
                            // message.
                            try
                            {
                                if (compareVersion != null)
                                {
                                    try
                                    {
                                        // Only the key is tested, whatever its value holds.
                                        // Properties are read in order, so a status key after
                                        // errorMessage overwrites "error" with the server's status
                                        // while msg keeps ApiErrorMsg; a status key before it is
                                        // overwritten by "error".
                                        if (compareVersion.Name.ToLower() == "errorMessage".ToLower())
                                        {
                                            objStateCityModel.status = "error";
                                            objStateCityModel.msg = CommonFunctions.ApiErrorMsg;
                                        }
                                    }
                                    catch { }
                                    // The value is stored as its text, so a number 200 becomes
                                    // "200".
                                    if (compareVersion.Name.ToLower() == "status")
                                    {
                                        objStateCityModel.status = compareVersion.Value.ToString();
                                    }
                                    // The server sends the list at the top level: level, and
                                    // stateCity as an array of StateCity objects.
                                    if (compareVersion.Name.ToLower() == "level")
                                    {
                                        objStateCityModel.level = compareVersion.Value.ToString();
                                    }
                                    // ToObject maps the array into StateCity items with the
                                    // serializer's default rules and replaces any list built
                                    // earlier. An entry appended from a data block listed before
                                    // this key is lost, while one listed after it appends to this
                                    // list.
                                    if (compareVersion.Name.ToLower() == "statecity")
                                    {
                                        objStateCityModel.stateCity = compareVersion.Value.ToObject<List<StateCity>>();
                                    }
                                    // The data value must be a single object. Enumerating the
                                    // property yields its value, and the foreach cast to JObject
                                    // throws for an array, which ends this property in the
                                    // per-property catch with nothing from it added.
                                    if (compareVersion.Name.ToLower() == "data")
                                    {
                                        foreach (JObject incomingValuesObj in compareVersion)
                                        {
                                            // Each key of the data object is compared against both
                                            // names below, and keys that match neither are
                                            // ignored. "State" and "state" are distinct keys that
                                            // both match, giving two entries.
                                            foreach (JProperty incomingValue in incomingValuesObj.Properties())
                                            {
                                                #region "level"
                                                // A level here and a top-level level both write the
                                                // same field, and whichever comes last in the reply
                                                // wins.
                                                if (incomingValue.Name.ToLower() == "Level".ToLower())
                                                {
                                                    objStateCityModel.level = incomingValue.Value.ToString();
                                                }
                                                #endregion

                                                #region "State"
                                                if (incomingValue.Name.ToLower() == "State".ToLower())
                                                {
                                                    // One StateCity per "State" key. It is added even
                                                    // when none of its members matched, and members
                                                    // other than id, name, name_hi and lang are ignored.
                                                    StateCity obj_Entity_State = new StateCity();
                                                    // The State value must itself be an object. An array
                                                    // makes this cast throw, which skips the Add below
                                                    // and every later key of the data object.
                                                    foreach (JObject ColorObj_State in incomingValue)
                                                    {
                                                        foreach (JProperty ColorObj_StateMember in ColorObj_State.Properties())
                                                        {
                                                            // Each member is tested against all four names;
                                                            // since the names differ, at most one matches.
                                                            // name_hi is stored in name_lng.
                                                            if (ColorObj_StateMember.Name.ToLower() == "id".ToLower())
                                                            {
                                                                obj_Entity_State.id = ColorObj_StateMember.Value.ToString();
                                                            }

                                                            if (ColorObj_StateMember.Name.ToLower() == "name".ToLower())
                                                            {
                                                                obj_Entity_State.name = ColorObj_StateMember.Value.ToString();
                                                            }
                                                            if (ColorObj_StateMember.Name.ToLower() == "name_hi".ToLower())
                                                            {
                                                                obj_Entity_State.name_lng = ColorObj_StateMember.Value.ToString();
                                                            }
                                                            if (ColorObj_StateMember.Name.ToLower() == "lang".ToLower())
                                                            {
                                                                obj_Entity_State.lang = ColorObj_StateMember.Value.ToString();
                                                            }
                                                        }
                                                    }
                                                    // Appended, never deduplicated; the list is created
                                                    // with the first one.
                                                    if (objStateCityModel.stateCity == null) objStateCityModel.stateCity = new List<StateCity>();
                                                    objStateCityModel.stateCity.Add(obj_Entity_State);
                                                }
                                                #endregion
                                            }

                                        }
                                    }
                                }
                            }
                            catch (Exception ex) { objStateCityModel.msg = ex.Message; }
                        }

                    }

                }
                catch (Exception ex) { objStateCityModel.msg = ex.Message; }
                // Fired before the save step, so listeners see the result first. The event runs
                // synchronously here; a handler that throws lands in the outer catch, which sets
                // msg on a model already handed out and skips the save below.
                GetNetworkFeedData(objStateCityModel);
                // Saves only text fetched in this call: RefreshDBTime must be positive, doSave
                // true, offlineData blank and strData non-blank. Replayed offline text is never
                // written back, and a failed or offline request leaves nothing to store. Only
                // blankness is tested, so a reply carrying errorMessage is stored like any other.
                if (ServerAPIConfig.RefreshDBTime > 0 & doSave & string.IsNullOrWhiteSpace(offlineData) & (!string.IsNullOrWhiteSpace(strData) & !string.IsNullOrWhiteSpace(strData)))
                {
                    // The raw reply is stored under folderName and fileName as the same JSON text
                    // that offlineData accepts.
                    DependencyService.Get<ISessionService>().SaveOfflineData(folderName, fileName, strData);
                }
            }
            catch (Exception ex) { objStateCityModel.msg = ex.Message; }
        }

        /// <summary>
        /// Carries a WeatherModel as its event args, so WeatherModel derives from EventArgs;
        /// listeners read main, wind, clouds, weather, status and msg from it.
        /// </summary>
        public event EventHandler GetWeatherHandle = null;
        /// <summary>
        /// Same flow as the states lookup, for weather. Offline text or a GET with lat, lon and
        /// location is parsed from its data object into a WeatherModel, one GetWeatherHandle event
        /// follows, and freshly fetched text is saved when doSave is set and RefreshDBTime is
        /// positive.
        /// </summary>
        public async void GetWeatherNewData(string folderName, string fileName, string lat, string lon, string location, bool doSave, string offlineData)
        {
            // Blocks the reply lacks leave their fields as the constructor left them, so listeners
            // cannot assume main, wind, clouds or weather were filled from the server.
            WeatherModel objWeatherModel = new WeatherModel();
            string strData = offlineData;
            try
            {
                // Any non-blank offlineData is parsed instead of requesting, so lat, lon and
                // location are ignored on that path.
                if (string.IsNullOrWhiteSpace(offlineData))
                {
                    if (CrossConnectivity.Current.IsConnected)
                    {
                        // Built like the states URL, but against API_OpenWeatherMap.
                        string apiBaseUrl = ServerAPIConfig.APIServer + CommonFunctions.API_OpenWeatherMap + "?channel_id=" + ServerAPIConfig.channel_id + CommonFunctions.appCurrentVersion + "";
                        this.client = new HttpClient();
                        // Same 256000-byte cap as the states request. A larger weather reply
                        // throws into the request catch, and nothing is parsed or saved.
                        this.client.MaxResponseContentBufferSize = 256000;
                        client.DefaultRequestHeaders.Add("device_type", CommonFunctions.DeviceType);

                        // Unlike the states lookup, no parameter is mandatory: lat, lon and
                        // location are each added only when non-blank. Example: lat "28.6", lon
                        // "77.2" and blank location give "&lat=28.6&lon=77.2&device=app"; all
                        // three blank give just "&device=app".
                        string urlParameters = "";
                        if (!string.IsNullOrWhiteSpace(lat))
                        {
                            urlParameters = urlParameters + "&lat=" + lat;
                        }
                        if (!string.IsNullOrWhiteSpace(lon))
                        {
                            urlParameters = urlParameters + "&lon=" + lon;
                        }
                        if (!string.IsNullOrWhiteSpace(location))
                        {
                            urlParameters = urlParameters + "&location=" + location;
                        }
                        urlParameters = urlParameters + "&device=app";

                        // As in the states lookup, a failed request leaves strData blank.
                        try
                        {
                            // On success strData changes from the blank offlineData to the body,
                            // which is what lets the save step below run.
                            HttpResponseMessage response = await client.GetAsync(apiBaseUrl + urlParameters);
                            string resultdata = await response.Content.ReadAsStringAsync();
                            strData = resultdata; // For offline save
                        }
                        catch (Exception ex) { objWeatherModel.msg = ex.Message; }
                    }
                    else
                    {
                        // Same no-connection marker as the states lookup; the parse step still
                        // runs on the blank text.
                        objWeatherModel.status = "463";
                        objWeatherModel.msg = CommonFunctions.Error_InternetMissing;
                    }
                }
                try
                {
                    // Parsed under the same rules as the states reply: the root must be an object,
                    // its properties are read in order, and each one is guarded on its own.
                    dynamic parsed = JsonConvert.DeserializeObject(strData);
                    if (parsed != null && ((JContainer)parsed).Count > 0)
                    {
                        // Each root property is cast to JProperty before its own try, so a root
                        // array ends the parse at its first element.
                        foreach (var item in parsed)
                        {
                            JProperty compareVersion = (JProperty)item;
                            try
                            {
                                if (compareVersion != null)
                                {
                                    try
                                    {
                                        // As in the states parse, errorMessage sets status and
                                        // msg, and a later status key replaces status.
                                        if (compareVersion.Name.ToLower() == "errorMessage".ToLower())
                                        {
                                            objWeatherModel.status = "error";
                                            objWeatherModel.msg = CommonFunctions.ApiErrorMsg;
                                        }
                                    }
                                    catch { }
                                    if (compareVersion.Name.ToLower() == "status")
                                    {
                                        objWeatherModel.status = compareVersion.Value.ToString();
                                    }
                                    // Weather blocks are read only from inside the data object;
                                    // top-level main or wind keys are ignored.
                                    if (compareVersion.Name.ToLower() == "data")
                                    {
                                        // data must be an object here as well; an array ends this
                                        // property in the per-property catch.
                                        foreach (JObject incomingValuesObj in compareVersion)
                                        {
                                            foreach (JProperty incomingValue in incomingValuesObj.Properties())
                                            {
                                                #region "Main"
                                                // Each block key builds a fresh object and assigns
                                                // it, so a block fully replaces what the model held
                                                // before. The value must be an object; an array
                                                // throws on the cast below and abandons the rest of
                                                // the data object.
                                                if (incomingValue.Name.ToLower() == "Main".ToLower())
                                                {
                                                    objWeatherModel.main = new Main();
                                                    foreach (JObject incomingObj in incomingValue)
                                                    {
                                                        foreach (JProperty Obj_Member in incomingObj.Properties())
                                                        {
                                                            // Members are kept as text via ToString, so a
                                                            // humidity of 80 is stored as "80"; members not
                                                            // named here are skipped.
                                                            if (Obj_Member.Name.ToLower() == "temp".ToLower())
                                                            {
                                                                objWeatherModel.main.temp = Obj_Member.Value.ToString();
                                                            }
                                                            if (Obj_Member.Name.ToLower() == "pressure".ToLower())
                                                            {
                                                                objWeatherModel.main.pressure = Obj_Member.Value.ToString();
                                                            }
                                                            if (Obj_Member.Name.ToLower() == "humidity".ToLower())
                                                            {
                                                                objWeatherModel.main.humidity = Obj_Member.Value.ToString();
                                                            }
                                                            if (Obj_Member.Name.ToLower() == "temp_min".ToLower())
                                                            {
                                                                objWeatherModel.main.temp_min = Obj_Member.Value.ToString();
                                                            }
                                                            if (Obj_Member.Name.ToLower() == "temp_max".ToLower())
                                                            {
                                                                objWeatherModel.main.temp_max = Obj_Member.Value.ToString();
                                                            }
                                                            if (Obj_Member.Name.ToLower() == "sea_level".ToLower())
                                                            {
                                                                objWeatherModel.main.sea_level = Obj_Member.Value.ToString();
                                                            }
                                                            if (Obj_Member.Name.ToLower() == "grnd_level".ToLower())
                                                            {
                                                                objWeatherModel.main.grnd_level = Obj_Member.Value.ToString();
                                                            }
                                                        }
                                                    }
                                                }
                                                #endregion

                                                #region "Wind"
                                                // Only speed and deg are read from the wind object.
                                                if (incomingValue.Name.ToLower() == "Wind".ToLower())
                                                {
                                                    objWeatherModel.wind = new Wind();
                                                    foreach (JObject incomingObj in incomingValue)
                                                    {
                                                        foreach (JProperty Obj_Member in incomingObj.Properties())
                                                        {
                                                            if (Obj_Member.Name.ToLower() == "speed".ToLower())
                                                            {
                                                                objWeatherModel.wind.speed = Obj_Member.Value.ToString();
                                                            }
                                                            if (Obj_Member.Name.ToLower() == "deg".ToLower())
                                                            {
                                                                objWeatherModel.wind.deg = Obj_Member.Value.ToString();
                                                            }
                                                        }
                                                    }
                                                }
                                                #endregion

                                                #region "Clouds"
                                                // Only the all member of the clouds object is read.
                                                if (incomingValue.Name.ToLower() == "Clouds".ToLower())
                                                {
                                                    objWeatherModel.clouds = new Clouds();
                                                    foreach (JObject incomingObj in incomingValue)
                                                    {
                                                        foreach (JProperty Obj_Member in incomingObj.Properties())
                                                        {
                                                            if (Obj_Member.Name.ToLower() == "all".ToLower())
                                                            {
                                                                objWeatherModel.clouds.all = Obj_Member.Value.ToString();
                                                            }
                                                        }
                                                    }
                                                }
                                                #endregion

                                                #region "Weather"
                                                // The weather value must be a single object here. A
                                                // JSON array in its place throws on the foreach
                                                // cast, which drops this block and any data keys
                                                // after it, while blocks already read stay on the
                                                // model.
                                                if (incomingValue.Name.ToLower() == "Weather".ToLower())
                                                {
                                                    objWeatherModel.weather = new Weather();
                                                    foreach (JObject incomingObj in incomingValue)
                                                    {
                                                        foreach (JProperty Obj_Member in incomingObj.Properties())
                                                        {
                                                            // Matching is per level, so this "main" is the
                                                            // weather object's own member and does not touch the
                                                            // Main block read above.
                                                            if (Obj_Member.Name.ToLower() == "id".ToLower())
                                                            {
                                                                objWeatherModel.weather.id = Obj_Member.Value.ToString();
                                                            }
                                                            if (Obj_Member.Name.ToLower() == "main".ToLower())
                                                            {
                                                                objWeatherModel.weather.main = Obj_Member.Value.ToString();
                                                            }
                                                            if (Obj_Member.Name.ToLower() == "description".ToLower())
                                                            {
                                                                objWeatherModel.weather.description = Obj_Member.Value.ToString();
                                                            }
                                                            if (Obj_Member.Name.ToLower() == "icon".ToLower())
                                                            {
                                                                objWeatherModel.weather.icon = Obj_Member.Value.ToString();
                                                            }
                                                            if (Obj_Member.Name.ToLower() == "icon_url".ToLower())
                                                            {
                                                                objWeatherModel.weather.icon_url = Obj_Member.Value.ToString();
                                                            }
                                                        }
                                                    }
                                                }
                                                #endregion
                                            }

                                        }
                                    }
                                }
                            }
                            catch (Exception ex) { objWeatherModel.msg = ex.Message; }
                        }

                    }

                }
                catch (Exception ex) { objWeatherModel.msg = ex.Message; }
                // As in the states lookup, the event fires before the save, and a throwing handler
                // skips the save.
                GetWeatherData(objWeatherModel);
                // Same save rule as the states lookup: a positive RefreshDBTime, doSave set, no
                // offline text and a non-blank fetched body.
                if (ServerAPIConfig.RefreshDBTime > 0 & doSave & string.IsNullOrWhiteSpace(offlineData) & (!string.IsNullOrWhiteSpace(strData) & !string.IsNullOrWhiteSpace(strData)))
                {
                    DependencyService.Get<ISessionService>().SaveOfflineData(folderName, fileName, strData);
                }
            }
            catch (Exception ex) { objWeatherModel.msg = ex.Message; }
        }

        /// <summary>
        /// Carries a NewsModel as its event args, so NewsModel derives from EventArgs.
        /// </summary>
        public event EventHandler GetSearchHandle = null;
        /// <summary>
        /// Search flow: offline text or a GET for level search with q, paging and story_type, then
        /// a parse that fills searchText and newsDetailsModel, one GetSearchHandle event, and a
        /// save of the fetched text. Unlike the two lookups above, it takes no doSave flag.
        /// </summary>
        public async void GetSearchResultData(string q, int start, int limit, string story_type,string folderName,string fileName,string offlineData)
        {
            NewsModel objNewsModel = new NewsModel();
            // Copied from the argument before any request, so the model carries the requested
            // story type on every path, including offline replay and failure.
            objNewsModel.story_type = story_type;
            string strData = offlineData;
            try
            {
                if (string.IsNullOrWhiteSpace(offlineData))
                {
                    if (CrossConnectivity.Current.IsConnected)
                    {
                        // Search uses the API_NetworkFeed endpoint with the same channel_id prefix
                        // as the lookups.
                        string apiBaseUrl = ServerAPIConfig.APIServer + CommonFunctions.API_NetworkFeed + "?channel_id=" + ServerAPIConfig.channel_id + CommonFunctions.appCurrentVersion + "";
                        this.client = new HttpClient();
                        this.client.MaxResponseContentBufferSize = 256000;
                        client.DefaultRequestHeaders.Add("device_type", CommonFunctions.DeviceType);

                        // level=search is fixed. q and story_type are added when non-blank, and
                        // start and limit only when above zero, so zero or negative values leave
                        // those parameters out. Example: q "rain", start 0, limit 10 and blank
                        // story_type give "&level=search&q=rain&limit=10&device=app".
                        string urlParameters = "&level=search";
                        if (!string.IsNullOrWhiteSpace(q))
                        {
                            urlParameters = urlParameters + "&q=" + q;
                        }
                        if (start >0)
                        {
                            urlParameters = urlParameters + "&start=" + start;
                        }
                        if (limit >0)
                        {
                            urlParameters = urlParameters + "&limit=" + limit;
                        }
                        if (!string.IsNullOrWhiteSpace(story_type))
                        {
                            urlParameters = urlParameters + "&story_type=" + story_type;
                        }
                        urlParameters = urlParameters + "&device=app";
                        // As in the states lookup, a failed request leaves strData blank.
                        try
                        {
                            HttpResponseMessage response = await client.GetAsync(apiBaseUrl + urlParameters);
                            string resultdata = await response.Content.ReadAsStringAsync();
                            strData = resultdata; // For offline save
                        }
                        catch (Exception ex) { objNewsModel.msg = ex.Message; }
                    }
                    else
                    {
                        objNewsModel.status = "463";
                        objNewsModel.msg = CommonFunctions.Error_InternetMissing;
                    }
                }
                try
                {
                    dynamic parsed = JsonConvert.DeserializeObject(strData);
                    // An empty root object leaves story_type as the only field set, with
                    // searchText and newsDetailsModel as the constructor left them.
                    if (parsed != null && ((JContainer)parsed).Count > 0)
                    {
                        foreach (var item in parsed)
                        {
                            JProperty compareVersion = (JProperty)item;
                            try
                            {
                                if (compareVersion != null)
                                {
                                    try
                                    {
                                        // errorMessage and status are handled as in the lookups,
                                        // with later keys overwriting status.
                                        if (compareVersion.Name.ToLower() == "errorMessage".ToLower())
                                        {
                                            objNewsModel.status = "error";
                                            objNewsModel.msg = CommonFunctions.ApiErrorMsg;
                                        }
                                    }
                                    catch { }
                                    if (compareVersion.Name.ToLower() == "status")
                                    {
                                        objNewsModel.status = compareVersion.Value.ToString();
                                    }
                                    // The server sends the results at the top level: searchText,
                                    // and newsDetailsModel as an array of stories.
                                    if (compareVersion.Name.ToLower() == "searchtext")
                                    {
                                        objNewsModel.searchText = compareVersion.Value.ToString();
                                    }
                                    // Replaces newsDetailsModel with the deserialized array.
                                    // Entries appended from a data block read earlier are dropped,
                                    // while one read after appends to this list.
                                    if (compareVersion.Name.ToLower() == "newsdetailsmodel")
                                    {
                                        objNewsModel.newsDetailsModel = compareVersion.Value.ToObject<List<NewsDetailsModel>>();
                                    }
                                    // Besides the flat fields, a data object can carry a single
                                    // News_Story, from which one summary entry is built.
                                    if (compareVersion.Name.ToLower() == "data")
                                    {
                                        foreach (JObject incomingValuesObj in compareVersion)
                                        {
                                            foreach (JProperty incomingValue in incomingValuesObj.Properties())
                                            {
                                                #region "level"
                                                // Sets level from the data object; this method reads
                                                // no top-level level key.
                                                if (incomingValue.Name.ToLower() == "Level".ToLower())
                                                {
                                                    objNewsModel.level = incomingValue.Value.ToString();
                                                }
                                                #endregion

                                                #region "News_Story"
                                                // Builds one News_Story from the object under this
                                                // key. It must be an object; an array throws on the
                                                // foreach cast, and the per-property catch then
                                                // drops this story along with the rest of the data
                                                // object.
                                                if (incomingValue.Name.ToLower() == "News_Story".ToLower())
                                                {
                                                    News_Story objNewContent = new News_Story();
                                                    // Enumerating the property gives its one value, so
                                                    // this loop runs once when that value is an object.
                                                    foreach (JObject contentMainObj in incomingValue)
                                                    {
                                                        foreach (JProperty incomingContentObj in contentMainObj.Properties())
                                                        {
                                                            #region "News_Story"

                                                            // Type is kept on the News_Story but not carried
                                                            // into the summary entry built below.
                                                            if (incomingContentObj.Name.ToLower() == "Type".ToLower())
                                                            {
                                                                objNewContent.Type = incomingContentObj.Value.ToString();
                                                            }

                                                            // Children must be an object. Its members are
                                                            // written into objNewContent.Children and the
                                                            // objects it holds, so that chain has to be non-null
                                                            // after new News_Story(); a null link throws into
                                                            // the per-property catch and the story is not
                                                            // listed.
                                                            if (incomingContentObj.Name.ToLower() == "Children".ToLower())
                                                            {

                                                                foreach (JObject contentObj in incomingContentObj)
                                                                {
                                                                    foreach (JProperty content in contentObj.Properties())
                                                                    {
                                                                        // id, Story_name and story_name_url feed the summary
                                                                        // entry's id, title and slug. The other members are
                                                                        // kept only on the News_Story, which is not stored
                                                                        // anywhere after the summary is built.
                                                                        if (content.Name.ToLower() == "id".ToLower())
                                                                        {
                                                                            objNewContent.Children.id = content.Value.ToString();
                                                                        }
                                                                        if (content.Name.ToLower() == "Story_name".ToLower())
                                                                        {
                                                                            objNewContent.Children.Story_name = content.Value.ToString();
                                                                        }
                                                                        if (content.Name.ToLower() == "story_name_url".ToLower())
                                                                        {
                                                                            objNewContent.Children.story_name_url = content.Value.ToString();
                                                                        }
                                                                        if (content.Name.ToLower() == "story_name_hi".ToLower())
                                                                        {
                                                                            objNewContent.Children.story_name_hi = content.Value.ToString();
                                                                        }
                                                                        if (content.Name.ToLower() == "story_name_url_hi".ToLower())
                                                                        {
                                                                            objNewContent.Children.story_name_url_hi = content.Value.ToString();
                                                                        }
                                                                        if (content.Name.ToLower() == "Page".ToLower())
                                                                        {
                                                                            objNewContent.Children.Page = content.Value.ToString();
                                                                        }
                                                                        if (content.Name.ToLower() == "creation_date".ToLower())
                                                                        {
                                                                            objNewContent.Children.creation_date = content.Value.ToString();
                                                                        }
                                                                        if (content.Name.ToLower() == "update_date".ToLower())
                                                                        {
                                                                            objNewContent.Children.update_date = content.Value.ToString();
                                                                        }
                                                                        if (content.Name.ToLower() == "lang".ToLower())
                                                                        {
                                                                            objNewContent.Children.lang = content.Value.ToString();
                                                                        }

                                                                        if (content.Name.ToLower() == "page_url".ToLower())
                                                                        {
                                                                            objNewContent.Children.page_url = content.Value.ToString();
                                                                        }
                                                                        // CoverStory must be an object. Its members fill
                                                                        // Children.CoverStory, and only images.url from it
                                                                        // reaches the summary, as image.
                                                                        if (content.Name.ToLower() == "CoverStory".ToLower())
                                                                        {
                                                                            foreach (JObject incomingCvrObj in content)
                                                                            {
                                                                                foreach (JProperty incomingCvrMember in incomingCvrObj.Properties())
                                                                                {
                                                                                    if (incomingCvrMember.Name.ToLower() == "title".ToLower())
                                                                                    {
                                                                                        objNewContent.Children.CoverStory.title = incomingCvrMember.Value.ToString();
                                                                                    }
                                                                                    if (incomingCvrMember.Name.ToLower() == "title_hi".ToLower())
                                                                                    {
                                                                                        objNewContent.Children.CoverStory.title_hi = incomingCvrMember.Value.ToString();
                                                                                    }
                                                                                    if (incomingCvrMember.Name.ToLower() == "content".ToLower())
                                                                                    {
                                                                                        objNewContent.Children.CoverStory.content = incomingCvrMember.Value.ToString();
                                                                                    }
                                                                                    if (incomingCvrMember.Name.ToLower() == "content_hi".ToLower())
                                                                                    {
                                                                                        objNewContent.Children.CoverStory.content_hi = incomingCvrMember.Value.ToString();
                                                                                    }
                                                                                    if (incomingCvrMember.Name.ToLower() == "keywords".ToLower())
                                                                                    {
                                                                                        objNewContent.Children.CoverStory.keywords = incomingCvrMember.Value.ToString();
                                                                                    }
                                                                                    if (incomingCvrMember.Name.ToLower() == "creation_date".ToLower())
                                                                                    {
                                                                                        objNewContent.Children.CoverStory.creation_date = incomingCvrMember.Value.ToString();
                                                                                    }
                                                                                    if (incomingCvrMember.Name.ToLower() == "update_date".ToLower())
                                                                                    {
                                                                                        objNewContent.Children.CoverStory.update_date = incomingCvrMember.Value.ToString();
                                                                                    }
                                                                                    if (incomingCvrMember.Name.ToLower() == "page".ToLower())
                                                                                    {
                                                                                        objNewContent.Children.CoverStory.page = incomingCvrMember.Value.ToString();
                                                                                    }
                                                                                    // images is read as a single object whose members go
                                                                                    // into CoverStory.images; an array here throws and
                                                                                    // drops the story.
                                                                                    if (incomingCvrMember.Name.ToLower() == "images".ToLower())
                                                                                    {
                                                                                        foreach (JObject incomingImgObj in incomingCvrMember)
                                                                                        {
                                                                                            foreach (JProperty incomingImgMember in incomingImgObj.Properties())
                                                                                            {
                                                                                                if (incomingImgMember.Name.ToLower() == "url".ToLower())
                                                                                                {
                                                                                                    objNewContent.Children.CoverStory.images.url = incomingImgMember.Value.ToString();
                                                                                                }
                                                                                                if (incomingImgMember.Name.ToLower() == "width".ToLower())
                                                                                                {
                                                                                                    objNewContent.Children.CoverStory.images.width = incomingImgMember.Value.ToString();
                                                                                                }
                                                                                                if (incomingImgMember.Name.ToLower() == "height".ToLower())
                                                                                                {
                                                                                                    objNewContent.Children.CoverStory.images.height = incomingImgMember.Value.ToString();
                                                                                                }
                                                                                                if (incomingImgMember.Name.ToLower() == "caption".ToLower())
                                                                                                {
                                                                                                    objNewContent.Children.CoverStory.images.caption = incomingImgMember.Value.ToString();
                                                                                                }

                                                                                                if (incomingImgMember.Name.ToLower() == "id".ToLower())
                                                                                                {
                                                                                                    objNewContent.Children.CoverStory.images.id = incomingImgMember.Value.ToString();
                                                                                                }
                                                                                                if (incomingImgMember.Name.ToLower() == "creation_date".ToLower())
                                                                                                {
                                                                                                    objNewContent.Children.CoverStory.images.creation_date = incomingImgMember.Value.ToString();
                                                                                                }
                                                                                                if (incomingImgMember.Name.ToLower() == "update_date".ToLower())
                                                                                                {
                                                                                                    objNewContent.Children.CoverStory.images.update_date = incomingImgMember.Value.ToString();
                                                                                                }
                                                                                                if (incomingImgMember.Name.ToLower() == "lang".ToLower())
                                                                                                {
                                                                                                    objNewContent.Children.CoverStory.images.lang = incomingImgMember.Value.ToString();
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                    // The plural tags key fills the single
                                                                                    // CoverStory.tag object member by member, while the
                                                                                    // singular tag key below builds a new Tag and
                                                                                    // appends it to CoverStory.tags.
                                                                                    if (incomingCvrMember.Name.ToLower() == "tags".ToLower())
                                                                                    {
                                                                                        foreach (JObject incomingTagObj in incomingCvrMember)
                                                                                        {
                                                                                            foreach (JProperty incomingTagMember in incomingTagObj.Properties())
                                                                                            {
                                                                                                if (incomingTagMember.Name.ToLower() == "id".ToLower())
                                                                                                {
                                                                                                    objNewContent.Children.CoverStory.tag.id = incomingTagMember.Value.ToString();
                                                                                                }
                                                                                                if (incomingTagMember.Name.ToLower() == "title".ToLower())
                                                                                                {
                                                                                                    objNewContent.Children.CoverStory.tag.title = incomingTagMember.Value.ToString();
                                                                                                }
                                                                                                if (incomingTagMember.Name.ToLower() == "title_hi".ToLower())
                                                                                                {
                                                                                                    objNewContent.Children.CoverStory.tag.title_hi = incomingTagMember.Value.ToString();
                                                                                                }
                                                                                                if (incomingTagMember.Name.ToLower() == "creation_date".ToLower())
                                                                                                {
                                                                                                    objNewContent.Children.CoverStory.tag.creation_date = incomingTagMember.Value.ToString();
                                                                                                }
                                                                                                if (incomingTagMember.Name.ToLower() == "update_date".ToLower())
                                                                                                {
                                                                                                    objNewContent.Children.CoverStory.tag.update_date = incomingTagMember.Value.ToString();
                                                                                                }
                                                                                                if (incomingTagMember.Name.ToLower() == "lang".ToLower())
                                                                                                {
                                                                                                    objNewContent.Children.CoverStory.tag.lang = incomingTagMember.Value.ToString();
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                    // Appends one Tag per tag key, even if none of its
                                                                                    // members matched. CoverStory.tags must already
                                                                                    // exist, or Add throws into the per-property catch.
                                                                                    if (incomingCvrMember.Name.ToLower() == "tag".ToLower())
                                                                                    {
                                                                                        Tag TagObj = new Tag();
                                                                                        foreach (JObject tagObj in incomingCvrMember)
                                                                                        {
                                                                                            foreach (JProperty incomingTagMember in tagObj.Properties())
                                                                                            {
                                                                                                if (incomingTagMember.Name.ToLower() == "id".ToLower())
                                                                                                {
                                                                                                    TagObj.id = incomingTagMember.Value.ToString();
                                                                                                }
                                                                                                if (incomingTagMember.Name.ToLower() == "title".ToLower())
                                                                                                {
                                                                                                    TagObj.title = incomingTagMember.Value.ToString();
                                                                                                }
                                                                                                if (incomingTagMember.Name.ToLower() == "title_hi".ToLower())
                                                                                                {
                                                                                                    TagObj.title_hi = incomingTagMember.Value.ToString();
                                                                                                }
                                                                                                if (incomingTagMember.Name.ToLower() == "creation_date".ToLower())
                                                                                                {
                                                                                                    TagObj.creation_date = incomingTagMember.Value.ToString();
                                                                                                }
                                                                                                if (incomingTagMember.Name.ToLower() == "update_date".ToLower())
                                                                                                {
                                                                                                    TagObj.update_date = incomingTagMember.Value.ToString();
                                                                                                }
                                                                                                if (incomingTagMember.Name.ToLower() == "lang".ToLower())
                                                                                                {
                                                                                                    TagObj.lang = incomingTagMember.Value.ToString();
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                        objNewContent.Children.CoverStory.tags.Add(TagObj);
                                                                                    }

                                                                                    // Same pattern for authors: one Author per Author
                                                                                    // key, appended to CoverStory.authors whether or not
                                                                                    // any member matched.
                                                                                    if (incomingCvrMember.Name.ToLower() == "Author".ToLower())
                                                                                    {
                                                                                        Author AuthorObj = new Author();
                                                                                        foreach (JObject authorObj in incomingCvrMember)
                                                                                        {
                                                                                            foreach (JProperty authorMember in authorObj.Properties())
                                                                                            {

                                                                                                if (authorMember.Name.ToLower() == "id".ToLower())
                                                                                                {
                                                                                                    AuthorObj.id = authorMember.Value.ToString();
                                                                                                }
                                                                                                if (authorMember.Name.ToLower() == "author_type".ToLower())
                                                                                                {
                                                                                                    AuthorObj.author_type = authorMember.Value.ToString();
                                                                                                }
                                                                                                if (authorMember.Name.ToLower() == "full_name".ToLower())
                                                                                                {
                                                                                                    AuthorObj.full_name = authorMember.Value.ToString();
                                                                                                }
                                                                                                if (authorMember.Name.ToLower() == "image".ToLower())
                                                                                                {
                                                                                                    AuthorObj.image = authorMember.Value.ToString();
                                                                                                }

                                                                                                if (authorMember.Name.ToLower() == "short_content".ToLower())
                                                                                                {
                                                                                                    AuthorObj.short_content = authorMember.Value.ToString();
                                                                                                }

                                                                                                if (authorMember.Name.ToLower() == "mobile_content".ToLower())
                                                                                                {
                                                                                                    AuthorObj.mobile_content = authorMember.Value.ToString();
                                                                                                }

                                                                                                if (authorMember.Name.ToLower() == "mobile_content_hi".ToLower())
                                                                                                {
                                                                                                    AuthorObj.mobile_content_hi = authorMember.Value.ToString();
                                                                                                }

                                                                                                if (authorMember.Name.ToLower() == "creation_date".ToLower())
                                                                                                {
                                                                                                    AuthorObj.creation_date = authorMember.Value.ToString();
                                                                                                }
                                                                                                if (authorMember.Name.ToLower() == "update_date".ToLower())
                                                                                                {
                                                                                                    AuthorObj.update_date = authorMember.Value.ToString();
                                                                                                }
                                                                                                if (authorMember.Name.ToLower() == "lang".ToLower())
                                                                                                {
                                                                                                    AuthorObj.lang = authorMember.Value.ToString();
                                                                                                }

                                                                                            }
                                                                                        }
                                                                                        objNewContent.Children.CoverStory.authors.Add(AuthorObj);
                                                                                    }

                                                                                    // Categories are appended the same way, one per
                                                                                    // Category key; its Name member is stored in name.
                                                                                    if (incomingCvrMember.Name.ToLower() == "Category".ToLower())
                                                                                    {

                                                                                        Category CategoryObj = new Category();
                                                                                        foreach (JObject categoryObj in incomingCvrMember)
                                                                                        {
                                                                                            foreach (JProperty Cmember in categoryObj.Properties())
                                                                                            {
                                                                                                if (Cmember.Name.ToLower() == "id".ToLower())
                                                                                                {
                                                                                                    CategoryObj.id = Cmember.Value.ToString();
                                                                                                }
                                                                                                if (Cmember.Name.ToLower() == "Name".ToLower())
                                                                                                {
                                                                                                    CategoryObj.name = Cmember.Value.ToString();
                                                                                                }
                                                                                                if (Cmember.Name.ToLower() == "name_hi".ToLower())
                                                                                                {
                                                                                                    CategoryObj.name_hi = Cmember.Value.ToString();
                                                                                                }
                                                                                                if (Cmember.Name.ToLower() == "lang".ToLower())
                                                                                                {
                                                                                                    CategoryObj.lang = Cmember.Value.ToString();
                                                                                                }
                                                                                            }
                                                                                        }

                                                                                        objNewContent.Children.CoverStory.Categories.Add(CategoryObj);
                                                                                    }

                                                                                    // The remaining members are copied as text. A value
                                                                                    // that is an object, such as CoverAudio holding one,
                                                                                    // is kept as its JSON text.
                                                                                    if (incomingCvrMember.Name.ToLower() == "currenttime".ToLower())
                                                                                    {
                                                                                        objNewContent.Children.CoverStory.currenttime = incomingCvrMember.Value.ToString();
                                                                                    }
                                                                                    if (incomingCvrMember.Name.ToLower() == "link".ToLower())
                                                                                    {
                                                                                        objNewContent.Children.CoverStory.link = incomingCvrMember.Value.ToString();
                                                                                    }
                                                                                    if (incomingCvrMember.Name.ToLower() == "weblink".ToLower())
                                                                                    {
                                                                                        objNewContent.Children.CoverStory.weblink = incomingCvrMember.Value.ToString();
                                                                                    }
                                                                                    if (incomingCvrMember.Name.ToLower() == "CoverAudio".ToLower())
                                                                                    {
                                                                                        objNewContent.Children.CoverStory.CoverAudio = incomingCvrMember.Value.ToString();
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }

                                                            #endregion
                                                        }
                                                    }
                                                    // Listed as the story the page shows: its id, name,
                                                    // url name and cover image.
                                                    if (objNewsModel.newsDetailsModel == null) objNewsModel.newsDetailsModel = new List<NewsDetailsModel>();
                                                    // Example: a story with id "12", Story_name "Flood",
                                                    // story_name_url "flood" and image url "a.jpg" adds
                                                    // an entry with id "12", title "Flood", slug "flood"
                                                    // and image "a.jpg".
                                                    objNewsModel.newsDetailsModel.Add(new NewsDetailsModel { id = objNewContent.Children.id, title = objNewContent.Children.Story_name, slug = objNewContent.Children.story_name_url, image = objNewContent.Children.CoverStory.images.url });
                                                }
                                                #endregion
                                            }

                                        }
                                    }
                                }
                            }
                            catch (Exception ex) { objNewsModel.msg = ex.Message; }
                        }

                    }

                }
                catch (Exception ex) { objNewsModel.msg = ex.Message; }
                // Raised before the save; as in the lookups, a handler that throws skips it.
                GetSearchData(objNewsModel);
                // Same save rule as the lookups without a doSave check: any freshly fetched
                // non-blank body is stored when RefreshDBTime is positive.
                if (ServerAPIConfig.RefreshDBTime > 0 & string.IsNullOrWhiteSpace(offlineData) & ( !string.IsNullOrWhiteSpace(strData) & !string.IsNullOrWhiteSpace(strData)))
                {
                    DependencyService.Get<ISessionService>().SaveOfflineData(folderName, fileName, strData);
                }
            }
            catch (Exception ex) { objNewsModel.msg = ex.Message; }
        }

        /// <summary>
        /// Raises GetNetworkFeedHandle with this view model as sender and the model as args. With
        /// no subscribers the result is dropped.
        /// </summary>
        private void GetNetworkFeedData(StateCityModel objStateCityModel)
        {
            if (GetNetworkFeedHandle != null)
                GetNetworkFeedHandle(this, objStateCityModel);
        }
        /// <summary>
        /// Raises GetWeatherHandle the same way, passing the WeatherModel as args; with no
        /// subscribers nothing happens.
        /// </summary>
        private void GetWeatherData(WeatherModel objWeatherModel)
        {
            if (GetWeatherHandle != null)
                GetWeatherHandle(this, objWeatherModel);
        }
        /// <summary>
        /// Raises GetSearchHandle with the NewsModel as args; with no subscribers nothing happens.
        /// </summary>
        private void GetSearchData(NewsModel objNewsModel)
        {
            if (GetSearchHandle != null)
                GetSearchHandle(this, objNewsModel);
        }
    }
}
