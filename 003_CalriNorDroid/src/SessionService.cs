/*
 * Stores app state on the device for the shared Forms code, and opens Android intents for rating,
 * sharing and links. Each cached server reply is kept as one file per id, named id_stamp.txt and
 * holding a BinaryFormatter-wrapped JSON string; GetOfflineJsonData compares that stamp with the
 * clock and RefreshDBTime to decide whether the copy is fresh. Bookmarks and search words each use
 * one fixed-name file per list, and every call reads that file, changes the list and writes it
 * back. Server settings are plain JSON in their own file. LoadServerSettings copies them into the
 * static ServerAPIConfig and asks JsonData for new settings when the saved date is missing or more
 * than a day old.
 */
using Plugin.CurrentActivity;
using CalriNor.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using CalriNor.Model;
using System.Timers;
using Newtonsoft.Json;
using CalriNor.Common;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Plugin.Connectivity;

[assembly: Xamarin.Forms.Dependency(typeof(CalriNor.Droid.SessionService))]
namespace CalriNor.Droid
{
   /// <summary>
   /// Android implementation of ISessionService. Offline caches and bookmarks live under a
   /// "Bridelin" folder in the app's personal directory. Server settings live in a separate
   /// "serverConfigModel.txt" there. Almost every method swallows exceptions, so callers see an
   /// empty, null, false or zero result rather than an error.
   /// </summary>
   public class SessionService : ISessionService
    {
        /// <summary>
        /// Makes the personal folder when it is missing, so that no file lands in the working directory, and turns on
        /// BinaryFormatter, which the offline store is written with and which net10.0 runs only with this switch.
        /// </summary>
        static SessionService()
        {
            Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create);
            AppContext.SetSwitch("System.Runtime.Serialization.EnableUnsafeBinaryFormatterSerialization", true);
        }

        /// <summary>
        /// Only joins the personal folder and filename. Nothing is created or checked, so the
        /// returned path may name a file that does not exist yet.
        /// </summary>
        public string GetLocalDBFilePath(string filename)
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            return Path.Combine(path, filename);
        }


        /// <summary>
        /// Opens the app's store listing. If no installed app handles the market scheme,
        /// StartActivity throws, the catch swallows it, and nothing happens.
        /// </summary>
        public void RateThisApp()
        {
            try
            {
                Android.Content.Intent i = new Android.Content.Intent(Android.Content.Intent.ActionView);
                // The activity is started from the application context rather than from an
                // Activity, and Android requires NewTask for that. Without this flag StartActivity
                // throws, and the catch would hide the failure.
                i.SetFlags(Android.Content.ActivityFlags.NewTask);
                i.SetData(Android.Net.Uri.Parse("market://details?id=com.pelledor.bridelin&hl=en"));
                Android.App.Application.Context.StartActivity(i);
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Builds a share chooser limited to the apps that accept plain-text ACTION_SEND, with one
        /// tailored intent per app. Twitter gets a view of share_twitter_url, and Facebook gets
        /// shorten_url alone. WhatsApp and all unmatched apps get title and shorten_url on two
        /// lines, and unmatched apps also get title as the subject.
        /// </summary>
        public void ShareThisApp(string shorten_url, string share_twitter_url, string share_facebook_url, string title, string appname)
        {
            try
            {
                Intent sharingIntent = new Intent(Intent.ActionSend);
                sharingIntent.SetType("text/plain");

                // Forms.Context is cast to Activity to reach its PackageManager. If the current
                // context is not an Activity, the cast throws and the catch drops the whole share.
                var resInfo = ((Android.App.Activity)Xamarin.Forms.Forms.Context).PackageManager.QueryIntentActivities(sharingIntent, 0);

                var targetedShareIntents = new List<Intent>();
                // Only the first activity whose package name contains twitter gets an intent.
                // Later Twitter activities match none of the inner branches, so they are left out
                // of the chooser.
                bool twitteradded = false;

                for (int i = 0; i < resInfo.Count; i++)
                {
                    var info = resInfo[i];
                    // Package names are lower-cased before matching, so these are case-insensitive
                    // substring tests. A package whose name contains Facebook in any casing takes
                    // the facebook branch.
                    if (info.ActivityInfo.PackageName.ToLower().Contains("whatsapp") || info.ActivityInfo.PackageName.ToLower().Contains("twitter") || info.ActivityInfo.PackageName.ToLower().Contains("facebook"))
                    {
                        sharingIntent.SetPackage(info.ActivityInfo.PackageName);

                        if (info.ActivityInfo.PackageName.ToLower().Contains("twitter") && !twitteradded)
                        {
                            string url = string.Format(share_twitter_url ?? string.Empty);

                            // Twitter is opened with ACTION_VIEW on the supplied URL rather than
                            // with ACTION_SEND. Any text to post must therefore already be carried
                            // inside share_twitter_url.
                            Intent sharingIntent1 = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
                            sharingIntent1.SetPackage(info.ActivityInfo.PackageName);
                            targetedShareIntents.Add(sharingIntent1);
                            twitteradded = true;
                        }
                        else if (info.ActivityInfo.PackageName.ToLower().Contains("facebook"))
                        {
                            #region Facebok Started Here 
                            string FacebookShared = string.Format(shorten_url ?? string.Empty, Array.Empty<object>());// send msg
                            sharingIntent = new Intent();
                            sharingIntent.SetAction(Android.Content.Intent.ActionSend);

                            sharingIntent.SetType("text/plain");
                            sharingIntent.PutExtra(Android.Content.Intent.ExtraText, FacebookShared);
                            // SetComponent pins the intent to this exact activity, so the chooser
                            // lists that activity rather than every handler in the package.
                            sharingIntent.SetComponent(new Android.Content.ComponentName(
                                    info.ActivityInfo.PackageName, info.ActivityInfo.Name));
                            targetedShareIntents.Add(sharingIntent);
                            #endregion
                        }
                        else if (info.ActivityInfo.PackageName.ToLower().Contains("whatsapp"))
                        {
                            sharingIntent = new Intent();
                            sharingIntent.SetAction(Android.Content.Intent.ActionSend);

                            sharingIntent.SetType("text/plain");
                            sharingIntent.SetComponent(new Android.Content.ComponentName(
                                 info.ActivityInfo.PackageName, info.ActivityInfo.Name));
                            sharingIntent.PutExtra(Intent.ExtraText, title + Environment.NewLine + shorten_url ?? string.Empty);
                            targetedShareIntents.Add(sharingIntent);


                        }
                    }
                    else
                    {
                        // Apps not matched by name get a fresh intent on each pass, so extras set
                        // for one app never carry over to the next.
                        sharingIntent = new Intent();
                        sharingIntent.SetType("text/plain");
                        sharingIntent.SetAction(Android.Content.Intent.ActionSend);
                        sharingIntent.SetComponent(new Android.Content.ComponentName(
                              info.ActivityInfo.PackageName, info.ActivityInfo.Name));
                        sharingIntent.PutExtra(Intent.ExtraSubject, title ?? string.Empty);//SUBJECT
                        sharingIntent.PutExtra(Intent.ExtraText, title + Environment.NewLine + shorten_url ?? string.Empty);//MESSAGE SHARED
                        sharingIntent.SetPackage(info.ActivityInfo.PackageName);
                        targetedShareIntents.Add(sharingIntent);

                    }
                }

                // The first targeted intent becomes the chooser's main intent, and the whole list
                // is added as initial intents. If no app was found, the list is empty, indexing
                // throws, and no chooser opens.
                var chooserIntent = Intent.CreateChooser(targetedShareIntents[0], appname);

                chooserIntent.SetFlags(ActivityFlags.GrantReadUriPermission);
                chooserIntent.SetFlags(ActivityFlags.NewTask);
                chooserIntent.PutExtra(Intent.ExtraInitialIntents, targetedShareIntents.ToArray());
                Android.App.Application.Context.StartActivity(chooserIntent);

            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Encodes with Java's URLEncoder, which uses form encoding, so a space becomes '+' rather
        /// than %20. If UTF-8 is reported as unsupported, the method returns an empty string.
        /// </summary>
        public static string urlEncode(string s)
        {
            try
            {
                return Java.Net.URLEncoder.Encode(s, "UTF-8");
            }
            catch (Java.IO.UnsupportedEncodingException e)
            {
                return "";
            }
        }

        public void SessionFacebookShare(string url, string postText)
        {

        }

        public void SessionTwitterShare(string url, string postText)
        {

        }


        public void Comscore(string customerC2, string publisherSecret)
        {
        }

        /// <summary>
        /// A null or empty url does nothing.
        /// </summary>
        public void OpenExternalUrl(string url)
        {
            try
            {
                if (string.IsNullOrEmpty(url))
                    return;

                if (!url.StartsWith("http://") && !url.StartsWith("https://"))
                    url = "http://" + url;

                Android.Content.Intent browserIntent = new Android.Content.Intent(Android.Content.Intent.ActionView, Android.Net.Uri.Parse(url));
                browserIntent.AddFlags(Android.Content.ActivityFlags.NewTask);
                Android.App.Application.Context.StartActivity(browserIntent);
            }
            catch
            {

            }
        }
        #region Home Sync for Internet Connectivity lose

        public void DeleteConfigData()
        {
            try
            {
                string fileserverModel = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "serverConfigModel.txt");

                // File.Delete does not throw for a missing file, so this does nothing when no
                // settings were saved. After it, GetConfigData finds no file and leaves
                // ServerAPIConfig as it is.
                File.Delete(fileserverModel);
            }
            catch
            {

            }
        }

        public void SaveConfigData(ServerConfigModel serverConfigModel)
        {
            try
            {
                string fileserverModel = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "serverConfigModel.txt");
                // Create the file, or overwrite if the file exists.  
                string json = JsonConvert.SerializeObject(serverConfigModel);
                // The whole model is written as JSON and replaces any earlier file. Null fields
                // are written too, and GetConfigData later skips the blank string fields when
                // copying.
                File.WriteAllText(fileserverModel, json);
            }
            catch
            {

            }
        }

        //------------------------ Offline Sync-----------------------------------
        public void SaveOfflineData(string folderName, string fileNameId, string json)
        {
            try
            {
                string webFolderDirName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Bridelin");
                // CreateDirectory does nothing when the folder already exists, so these calls just
                // make sure both folders are present before the listing below.
                Directory.CreateDirectory(webFolderDirName);
                string folderDirName = Path.Combine(webFolderDirName, folderName);
                Directory.CreateDirectory(folderDirName);
                // Every earlier copy for the same id is removed before the new file is written.
                // Normally one file per id remains, so a reader does not have to choose between
                // stamps.
                var filePaths = Directory.GetFiles(folderDirName);
                //delete old file
                foreach (var filePath in filePaths)
                {
                    string name = Path.GetFileName(filePath);
                    // The id is everything before the last underscore, so ids may themselves
                    // contain underscores. A file with no underscore (the search history) is skipped.
                    int index = name.LastIndexOf('_');
                    if (index < 0) continue;
                    string dbNameFile = name.Substring(0, index);
                    // Ids are compared exactly, so Home and home are separate entries. A
                    // SearchWord file is never deleted here, even when that id is passed.
                    if (dbNameFile == fileNameId && fileNameId != "SearchWord")
                        File.Delete(filePath);
                }


                DateTime dt = DateTime.Now.ToLocalTime();
                // The timestamp is Year, the two-digit Month and the minutes elapsed in the month
                // (five digits before the point) concatenated, so a later month or year always
                // gives a larger number. For example, on day 5 at 14:30:20 in month 3 of year Y, the
                // TimeSpan is 5d 14:30:20. TotalMinutes is then 5*1440 + 870 + 0.333 = 8070.333…,
                // and the stamp is "Y03" followed by "08070.3333333333".
                TimeSpan ts = new TimeSpan(dt.Day, dt.Hour, dt.Minute, dt.Second);
                var stamp = dt.Year.ToString() + dt.Month.ToString("00") + ts.TotalMinutes.ToString("00000.##########");
                string fileName = fileNameId + "_" + stamp + ".txt";

                // The JSON is wrapped by BinaryFormatter rather than written as text. Every reader
                // in this class therefore deserializes the file back into a string before using
                // it.
                System.IO.Stream stream = System.IO.File.OpenWrite(System.IO.Path.Combine(folderDirName, fileName));
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, json);
                stream.Flush();
                stream.Close();
                stream.Dispose();


            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Returns the cached JSON for fileName, or an empty string. A copy is returned when it is
        /// still fresh, or whenever the device reports no connection, so offline the app serves
        /// data of any age. When online and the copy has expired, the file stays in place but empty
        /// is returned, which the callers here treat as a miss.
        /// </summary>
        public string GetOfflineJsonData(string folderName, string fileName)
        {
            try
            {
                string webFolderDirName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Bridelin");
                string folderDirName = Path.Combine(webFolderDirName, folderName);

                DateTime dt = DateTime.Now.ToLocalTime();
                TimeSpan ts = new TimeSpan(dt.Day, dt.Hour, dt.Minute, dt.Second);

                // A missing folder makes GetFiles throw, which lands in the catch and gives the
                // empty result.
                var filePaths = Directory.GetFiles(folderDirName);

                foreach (var filePath in filePaths)
                {
                    string name = Path.GetFileName(filePath);
                    int index = name.LastIndexOf('_');
                    // Because index must be positive, a name that starts with '_' is skipped here,
                    // as well as one with no underscore.
                    if (index > 0)
                    {
                        string name1 = name.Substring(0, index);
                        if (name1 == fileName)
                        {
                            // Expiry is the saved stamp plus RefreshDBTime, added numerically to
                            // the same concatenated value. For example, a stamp of "Y0308070.33"
                            // with a RefreshDBTime of 60 is still fresh until the current stamp
                            // passes "Y0308130.33".
                            double newTime = Convert.ToDouble(name.Substring(name.LastIndexOf('_') + 1).Replace(".txt", "")) + Convert.ToDouble(ServerAPIConfig.RefreshDBTime);
                            // The current stamp is built exactly as SaveOfflineData builds the
                            // saved one, so the two numbers can be compared directly.
                            double newDateTime = Convert.ToDouble(dt.Year.ToString() + dt.Month.ToString("00") + ts.TotalMinutes.ToString("00000.##########"));

                            // When IsConnected is false, the age test is not evaluated at all.
                            if (CrossConnectivity.Current.IsConnected == false || newDateTime <= newTime)
                            {
                                BinaryFormatter formatter1 = new BinaryFormatter();
                                formatter1.Binder = new StringOnlyBinder();
                                FileStream stream1 = File.Open(filePath, FileMode.Open);
                                var result = formatter1.Deserialize(stream1);
                                stream1.Flush();
                                stream1.Close();
                                stream1.Dispose();
                                // The first matching file that passes the test is returned, and
                                // the loop does not look further.
                                return result.ToString();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
            return string.Empty;
        }

        /// <summary>
        /// Deletes every file in the folder and then the folder itself. Directory.Delete is not
        /// recursive, so if a subfolder exists that step throws, and the files already removed stay
        /// removed.
        /// </summary>
        public void DeleteOfflineData(string folderName, string fileNameId)
        {
            try
            {
                string webFolderDirName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Bridelin");
                string folderDirName = Path.Combine(webFolderDirName, folderName);
                DirectoryInfo di = new DirectoryInfo(folderDirName);
                foreach (FileInfo file in di.GetFiles())
                {
                    file.Delete();
                }
                Directory.Delete(folderDirName);
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Toggles a bookmark. It returns true when model1's id was absent and has been added, and
        /// false when entries with that id were removed or when anything failed. The list is kept
        /// as a JSON array inside the BinaryFormatter string and is rewritten whole on each call.
        /// Any limit on the number of bookmarks is left to the caller, since this method adds
        /// without counting.
        /// </summary>
        public bool SaveBookmarkData(string folderName, string fileName, NewsDetailsOfflineModel model1)
        {
            bool result = false;
            try
            {
                List<NewsDetailsOfflineModel> newsModel = new List<NewsDetailsOfflineModel>();
                string webFolderDirName = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Bridelin");
                System.IO.Directory.CreateDirectory(webFolderDirName);
                string folderDirName = System.IO.Path.Combine(webFolderDirName, folderName);
                System.IO.Directory.CreateDirectory(folderDirName);

                string filePath = System.IO.Path.Combine(folderDirName, fileName);
                // An empty file is created on first use so the read below can open it. A
                // zero-length file is then treated as an empty list.
                if (!File.Exists(filePath))
                {
                    System.IO.Stream stream1 = System.IO.File.Create(filePath);
                    stream1.Flush();
                    stream1.Close();
                    stream1.Dispose();
                }
                try
                {

                    BinaryFormatter formatter = new BinaryFormatter();
                    formatter.Binder = new StringOnlyBinder();

                    FileStream stream = System.IO.File.Open(filePath, FileMode.Open);
                    if (stream.Length != 0)
                    {
                        var stream2 = formatter.Deserialize(stream);
                        stream.Flush();
                        stream.Close();
                        stream.Dispose();
                        newsModel = JsonConvert.DeserializeObject<List<NewsDetailsOfflineModel>>(stream2.ToString());
                        // Entries are matched by id, so saving the same article a second time
                        // removes it. RemoveAll drops every entry with that id, not just the
                        // first.
                        if (newsModel.Where(i => i.id == model1.id).FirstOrDefault() == null)
                        {
                            newsModel.Add(model1);
                            result = true;
                        }
                        else
                        {
                            //mark as not bookmark
                            newsModel.RemoveAll(x => x.id == model1.id);
                            result = false;
                        }
                    }
                    else
                    {
                        // With an empty file the model is added without an id check, giving a
                        // one-item list.
                        newsModel.Add(model1);
                        result = true;
                        stream.Flush();
                        stream.Close();
                        stream.Dispose();
                    }
                    try
                    {
                        // The file is reopened for writing only after the reader stream has been
                        // closed, since both use the same path.
                        System.IO.Stream stream3 = System.IO.File.Open(filePath, FileMode.Open, FileAccess.Write);

                        BinaryFormatter formatter2 = new BinaryFormatter();

                        var jsonString = JsonConvert.SerializeObject(newsModel);
                        formatter2.Serialize(stream3, jsonString);
                        stream3.Flush();
                        stream3.Close();
                        stream3.Dispose();

                    }
                    catch (Exception ex)
                    {

                    }
                }
                catch (Exception ex)
                {

                }


                return result;
            }
            catch
            {


            }
            return result;
        }

        /// <summary>
        /// Returns the number of stored bookmarks. It returns 0 when the file is missing, empty or
        /// unreadable, or when it holds a JSON null.
        /// </summary>
        public int BookmarkCount(string folderName, string fileName)
        {
            try
            {
                string webFolderDirName = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Bridelin");
                string folderDirName = System.IO.Path.Combine(webFolderDirName, folderName);
                string filePath = System.IO.Path.Combine(folderDirName, fileName);

                if (System.IO.File.Exists(filePath))
                {
                    try
                    {
                        BinaryFormatter formatter = new BinaryFormatter();
                        formatter.Binder = new StringOnlyBinder();

                        FileStream stream = System.IO.File.Open(filePath, FileMode.Open);
                        if (stream.Length != 0)
                        {
                            var stream1 = formatter.Deserialize(stream);
                            stream.Flush();
                            stream.Close();
                            stream.Dispose();
                            List<NewsDetailsOfflineModel> newsModel = JsonConvert.DeserializeObject<List<NewsDetailsOfflineModel>>(stream1.ToString());
                            if (newsModel != null)
                            {
                                return newsModel.Count();
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
            }
            catch
            {


            }
            return 0;
        }
        /// <summary>
        /// Matches on slug, while SaveBookmarkData adds and removes by id. An entry is found here
        /// only when its stored slug equals slug exactly. The method returns false for a missing,
        /// empty or unreadable file.
        /// </summary>
        public bool IsExist(string folderName, string fileName, string slug)
        {
            try
            {
                string webFolderDirName = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Bridelin");
                string folderDirName = System.IO.Path.Combine(webFolderDirName, folderName);
                string filePath = System.IO.Path.Combine(folderDirName, fileName);

                if (System.IO.File.Exists(filePath))
                {
                    try
                    {
                        BinaryFormatter formatter = new BinaryFormatter();
                        formatter.Binder = new StringOnlyBinder();

                        FileStream stream = System.IO.File.Open(filePath, FileMode.Open);
                        if (stream.Length != 0)
                        {
                            var stream1 = formatter.Deserialize(stream);
                            stream.Flush();
                            stream.Close();
                            stream.Dispose();

                            List<NewsDetailsOfflineModel> newsModel = JsonConvert.DeserializeObject<List<NewsDetailsOfflineModel>>(stream1.ToString());
                            if (newsModel != null)
                            {
                                if (newsModel.Where(i => i.slug == slug).FirstOrDefault() != null)
                                {
                                    return true;
                                }
                                else
                                    return false;
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
            }
            catch
            {


            }
            return false;
        }

        /// <summary>
        /// Returns the stored list as it is. It returns null rather than an empty list when the
        /// file is missing, empty or unreadable, so callers must handle null.
        /// </summary>
        public List<NewsDetailsOfflineModel> GetAllBookMarked(string folderName, string fileName)
        {
            List<NewsDetailsOfflineModel> newsModel = null;
            try
            {
                string webFolderDirName = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Bridelin");
                string folderDirName = System.IO.Path.Combine(webFolderDirName, folderName);
                string filePath = System.IO.Path.Combine(folderDirName, fileName);

                if (System.IO.File.Exists(filePath))
                {
                    try
                    {
                        BinaryFormatter formatter = new BinaryFormatter();
                        formatter.Binder = new StringOnlyBinder();

                        FileStream stream = System.IO.File.Open(filePath, FileMode.Open);
                        if (stream.Length != 0)
                        {
                            var stream1 = formatter.Deserialize(stream);
                            stream.Flush();
                            stream.Close();
                            stream.Dispose();

                            newsModel = JsonConvert.DeserializeObject<List<NewsDetailsOfflineModel>>(stream1.ToString());

                            return newsModel;
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
            }
            catch
            {


            }
            return newsModel;
        }

        /// <summary>
        /// Reads the stored search words, appends word when it is non-blank and not yet present,
        /// writes the list back and returns it. A blank word returns the stored list without
        /// writing anything, except on an empty file, where an empty array is written. Matching is
        /// exact and case-sensitive, so 'News' and 'news' are both kept.
        /// </summary>
        public List<string> GetAllSearchedWords(string folderName, string fileName, string word)
        {
            List<string> newsModel = new List<string>();
            try
            {
                string webFolderDirName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Bridelin");
                string folderDirName = Path.Combine(webFolderDirName, folderName);
                string filePath = Path.Combine(folderDirName, fileName);
                // CreateDirectory also creates the missing Bridelin parent, so one call covers
                // both levels.
                Directory.CreateDirectory(folderDirName);
                if (!File.Exists(filePath))
                {
                    Stream stream = System.IO.File.Create(filePath);
                    stream.Flush();
                    stream.Close();
                    stream.Dispose();
                }
                try
                {

                    BinaryFormatter formatter = new BinaryFormatter();
                    formatter.Binder = new StringOnlyBinder();

                    FileStream stream = System.IO.File.Open(filePath, FileMode.Open);
                    if (stream.Length != 0)
                    {
                        var stream2 = formatter.Deserialize(stream);
                        stream.Flush();
                        stream.Close();
                        stream.Dispose();

                        newsModel = JsonConvert.DeserializeObject<List<string>>(stream2.ToString());
                        if (string.IsNullOrWhiteSpace(word))
                        {
                           return newsModel;
                        }
                        if (newsModel.Where(i => i == word).FirstOrDefault() == null)
                        {                           
                            newsModel.Add(word);
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrWhiteSpace(word))
                        {
                             newsModel.Add(word);
                        }
                       
                        stream.Flush();
                        stream.Close();
                        stream.Dispose();
                    }
                    try
                    {

                        System.IO.Stream stream3 = System.IO.File.Open(filePath, FileMode.Open, FileAccess.Write);

                        BinaryFormatter formatter2 = new BinaryFormatter();

                        var jsonString = JsonConvert.SerializeObject(newsModel);
                        formatter2.Serialize(stream3, jsonString);
                        stream3.Flush();

                        stream3.Close();
                        stream3.Dispose();

                    }
                    catch (Exception ex)
                    {

                    }

                }
                catch (Exception ex)
                {

                }

                // If a read or write fails inside the inner try, the list as it stood at that
                // point is still returned. The caller may then see a word that was not saved.
                return newsModel;
            }
            catch (Exception ex)
            {

            }
            return newsModel;
        }
        /// <summary>
        /// Copies each non-blank string field from the saved settings into the static
        /// ServerAPIConfig, so a blank or missing field keeps the value already in memory. A
        /// missing, empty or unreadable file leaves everything unchanged.
        /// </summary>
        private void GetConfigData()
        {
            try
            {
                string fileserverModel = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "serverConfigModel.txt");
                string serverConfigData = System.IO.File.ReadAllText(fileserverModel);
                if (!string.IsNullOrWhiteSpace(serverConfigData))
                {
                    ServerConfigModel serverConfigModel = JsonConvert.DeserializeObject<ServerConfigModel>(serverConfigData);
                    if (serverConfigModel != null)
                    {
                        if (!string.IsNullOrWhiteSpace(serverConfigModel.ios_minimum))
                        {
                            ServerAPIConfig.ios_minimum = serverConfigModel.ios_minimum;
                        }
                        if (!string.IsNullOrWhiteSpace(serverConfigModel.android_minimum))
                        {
                            ServerAPIConfig.android_minimum = serverConfigModel.android_minimum;
                        }
                        if (!string.IsNullOrWhiteSpace(serverConfigModel.APIServer))
                        {
                            ServerAPIConfig.APIServer = serverConfigModel.APIServer;
                        }
                        if (!string.IsNullOrWhiteSpace(serverConfigModel.channel_id))
                        {
                            ServerAPIConfig.channel_id = serverConfigModel.channel_id;
                        }
                        if (!string.IsNullOrWhiteSpace(serverConfigModel.apiVersion))
                        {
                            ServerAPIConfig.apiVersion = serverConfigModel.apiVersion;
                        }
                        if (!string.IsNullOrWhiteSpace(serverConfigModel.ComScore_Customer))
                        {
                            ServerAPIConfig.ComScore_Customer = serverConfigModel.ComScore_Customer;
                        }
                        if (!string.IsNullOrWhiteSpace(serverConfigModel.ComScore_Secret))
                        {
                            ServerAPIConfig.ComScore_Secret = serverConfigModel.ComScore_Secret;
                        }
                        if (!string.IsNullOrWhiteSpace(serverConfigModel.isShowAds))
                        {
                            ServerAPIConfig.isShowAds = serverConfigModel.isShowAds;
                        }
                        if (!string.IsNullOrWhiteSpace(serverConfigModel.Android_AdUnitID))
                        {
                            ServerAPIConfig.Android_AdUnitID = serverConfigModel.Android_AdUnitID;
                        }
                        if (!string.IsNullOrWhiteSpace(serverConfigModel.iOS_AdUnitID))
                        {
                            ServerAPIConfig.iOS_AdUnitID = serverConfigModel.iOS_AdUnitID;
                        }
                        if (!string.IsNullOrWhiteSpace(serverConfigModel.GTMTrackingId_Android))
                        {
                            ServerAPIConfig.GTMTrackingId_Android = serverConfigModel.GTMTrackingId_Android;
                        }
                        if (!string.IsNullOrWhiteSpace(serverConfigModel.GTMTrackingId_IOS))
                        {
                            ServerAPIConfig.GTMTrackingId_IOS = serverConfigModel.GTMTrackingId_IOS;
                        }
                        // These three fields are copied without a blank check, so they overwrite
                        // the current values with whatever the file holds.
                        ServerAPIConfig.RefreshDBTime = serverConfigModel.RefreshDBTime;
                        ServerAPIConfig.BookmarkMaxCount = serverConfigModel.BookmarkMaxCount;
                        ServerAPIConfig.OpenWeatherMap_ApiKey = serverConfigModel.OpenWeatherMap_ApiKey;
                        if (!string.IsNullOrWhiteSpace(serverConfigModel.isTagDetailShare))
                        {
                            ServerAPIConfig.isTagDetailShare = serverConfigModel.isTagDetailShare;
                        }
                        if (!string.IsNullOrWhiteSpace(serverConfigModel.isTopicDetailShare))
                        {
                            ServerAPIConfig.isTopicDetailShare = serverConfigModel.isTopicDetailShare;
                        }
                        if (!string.IsNullOrWhiteSpace(serverConfigModel.Message_no_internet))
                        {
                            ServerAPIConfig.Message_no_internet = serverConfigModel.Message_no_internet;
                        }
                        if (!string.IsNullOrWhiteSpace(serverConfigModel.message))
                        {
                            ServerAPIConfig.message = serverConfigModel.message;
                        }
                        if (!string.IsNullOrWhiteSpace(serverConfigModel.LivetvAndroid))
                        {
                            ServerAPIConfig.LivetvAndroid = serverConfigModel.LivetvAndroid;
                        }
                        if (!string.IsNullOrWhiteSpace(serverConfigModel.MaphtmlURl))
                        {
                            ServerAPIConfig.MaphtmlURl = serverConfigModel.MaphtmlURl;
                        }
                        if (!string.IsNullOrWhiteSpace(serverConfigModel.LivetviOS))
                        {
                            ServerAPIConfig.LivetviOS = serverConfigModel.LivetviOS;
                        }
                        if (!string.IsNullOrWhiteSpace(serverConfigModel.FCMDeviceToken))
                        {
                            ServerAPIConfig.FCMDeviceToken = serverConfigModel.FCMDeviceToken;
                            // The device token is also copied into CommonFunctions, so code that
                            // reads it from there sees the saved value.
                            CommonFunctions.FCMDeviceToken = serverConfigModel.FCMDeviceToken;
                        }
                        if (!string.IsNullOrWhiteSpace(serverConfigModel.saveDate))
                        {
                            ServerAPIConfig.saveDate = serverConfigModel.saveDate;
                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Public entry point. All the work happens in RefreshServerSettings, and any failure is
        /// swallowed.
        /// </summary>
        public void LoadServerSettings()
        {
            try
            {
                RefreshServerSettings();
            }
            catch
            {
            }
        }
        private void RefreshServerSettings()
        {
            try
            {
                // The saved settings are applied first, so ServerAPIConfig holds the cached values
                // even when no new request follows.
                GetConfigData();
                if (!string.IsNullOrWhiteSpace(ServerAPIConfig.saveDate))
                {
                    DateTime curDate = DateTime.Now;
                    DateTime savedDate = Convert.ToDateTime(ServerAPIConfig.saveDate);
                    TimeSpan tm = curDate - savedDate;
                    // New settings are requested when the saved date is more than a day old. Saved
                    // 30 hours ago gives 1.25 days and a request, while 20 hours gives about 0.83
                    // days and none. A saveDate that Convert.ToDateTime cannot parse throws into
                    // the catch, so then no request is made.
                    if (tm.TotalDays > 1)
                    {
                        JsonData jsonData = new JsonData();
                        jsonData.GetSettings();
                    }
                }
                else
                {
                    // When saveDate is blank, settings are always requested.
                    JsonData jsonData = new JsonData();
                    jsonData.GetSettings();
                }
            }
            catch
            {

            }
        }
        #endregion

        #region Home Page
        public void SaveHomeoffData(HomePageModel homePageModel)
        {
            try
            {
                string json_Data = JsonConvert.SerializeObject(homePageModel);

                // Each save replaces the single Home entry in HomeFolder, because SaveOfflineData
                // deletes older files with the same id.
                SaveOfflineData("HomeFolder", "Home", json_Data);
            }
            catch
            {

            }
        }
        public HomePageModel GetSaveHomeoffData()
        {
            try
            {
                // An empty result means the copy is missing, expired while online, or unreadable,
                // and all of these return null.
                string Result = GetOfflineJsonData("HomeFolder", "Home");
                if (!string.IsNullOrWhiteSpace(Result))
                {
                    return JsonConvert.DeserializeObject<HomePageModel>(Result);
                }
            }
            catch
            {


            }
            return null;
        }
        #endregion

        #region Menu Data
        public void SaveMenuoffData(MenuModel menuModel, string fileName)
        {
            try
            {
                string json_Data = JsonConvert.SerializeObject(menuModel);

                // fileName is used as the cache id, so each menu variant is kept separately and
                // replaces only its own earlier copy.
                SaveOfflineData("MenuFolder", fileName, json_Data);
            }
            catch
            {

            }
        }
        public MenuModel GetSaveMenuoffData(string fileName)
        {
            try
            {
                string Result = GetOfflineJsonData("MenuFolder", fileName);
                if (!string.IsNullOrWhiteSpace(Result))
                {
                    return JsonConvert.DeserializeObject<MenuModel>(Result);
                }
            }
            catch
            {

            }
            return null;
        }
        #endregion

        #region Raw server replies
        /// <summary>
        /// Caches a raw server reply under folderName/fileName, replacing the previous copy.
        /// </summary>
        public void SaveFile(string folderName, string fileName, string json)
        {
            SaveOfflineData(folderName, fileName, json);
        }

        /// <summary>
        /// Returns what Constants.SetData saved under key, on the same terms as GetOfflineJsonData.
        /// </summary>
        public string GetData(string key)
        {
            return GetOfflineJsonData("DataFolder", key);
        }

        /// <summary>
        /// Caches a raw server reply as SaveFile does and returns the folder that holds it.
        /// </summary>
        public System.Threading.Tasks.Task<string> SaveCacheFile(string folderName, string fileName, string json)
        {
            // The save runs synchronously before the task is created, so the returned task is
            // already complete. The folder path is returned even if the save failed.
            SaveOfflineData(folderName, fileName, json);
            return System.Threading.Tasks.Task.FromResult(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Bridelin", folderName));
        }
        #endregion

        // Stored files only ever hold a serialized string; any other type is rejected.
        private sealed class StringOnlyBinder : System.Runtime.Serialization.SerializationBinder
        {
            /// <summary>
            /// Throwing for every name makes Deserialize fail whenever the stream asks for a type
            /// to be resolved. The callers' catch blocks turn that failure into their empty, null,
            /// false or zero result.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                throw new System.Runtime.Serialization.SerializationException("Unexpected type in stored data.");
            }
        }
    }
}
