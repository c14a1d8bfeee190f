/*
 * Lists platform services that callers get through DependencyService: files, the offline store,
 * bookmarks, search history and sharing. Folder and file names pair writes with reads.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CalriNor.Model;

namespace CalriNor.Interface
{
    /// <summary>
    /// Platform services reached through DependencyService: the offline store, bookmarks, search
    /// history, settings file, sharing and rating.
    /// </summary>
    public interface ISessionService
    {
        string GetLocalDBFilePath(string filename);
        void RateThisApp();
        /// <summary>
        /// HomePage passes a card's short, Twitter and Facebook URLs and its title, any of which
        /// may be empty strings, and a fixed app name.
        /// </summary>
        void ShareThisApp(string shorten_url, string share_twitter_url, string share_facebook_url, string title, string appname);
        void SessionFacebookShare(string url, string postText);
        void SessionTwitterShare(string url, string postText);
        void Comscore(string customerC2, string publisherSecret);
        void OpenExternalUrl(string url);
        void DeleteConfigData();
        void SaveConfigData(ServerConfigModel serverConfigModel);
        /// <summary>
        /// WriteCacheData.WriteStoryFileInRoot writes here and skips empty content.
        /// GetOfflineJsonData with the same folder and file name reads it back.
        /// </summary>
        void SaveOfflineData(string folderName, string fileNameId, string json);
        /// <summary>
        /// CommonAllStoryViewMethod and HomePage read cached JSON through this method. A blank
        /// result is treated as nothing cached.
        /// </summary>
        string GetOfflineJsonData(string folderName, string fileName);
        void DeleteOfflineData(string folderName, string fileNameId);
        bool SaveBookmarkData(string folderName, string fileName, NewsDetailsOfflineModel model1);
        int BookmarkCount(string folderName, string fileName);
        bool IsExist(string folderName, string fileName, string slug);
        List<NewsDetailsOfflineModel> GetAllBookMarked(string folderName, string fileName);
        List<string> GetAllSearchedWords(string folderName, string fileName, string word);
        void LoadServerSettings();
        void SaveHomeoffData(HomePageModel homePageModel);
        HomePageModel GetSaveHomeoffData();
        void SaveMenuoffData(MenuModel menuModel, string fileName);
        MenuModel GetSaveMenuoffData(string fileName);
        /// <summary>
        /// Constants.SetData saves here, under its data folder, with the key as the file name.
        /// GetData then takes only that key.
        /// </summary>
        void SaveFile(string folderName, string fileName, string json);
        string GetData(string key);
        Task<string> SaveCacheFile(string folderName, string fileName, string json);
    }
}
