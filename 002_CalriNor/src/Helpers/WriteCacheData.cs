using CalriNor.Interface;
using Xamarin.Forms;

namespace CalriNor.Helpers
{
    public static class WriteCacheData
    {
        /// <summary>
        /// Caches content under file in folder of the offline store, where
        /// GetOfflineJsonData(folder, file) reads it back. Empty content is not written.
        /// </summary>
        public static void WriteStoryFileInRoot(string folder, string file, string content)
        {
            if (!string.IsNullOrEmpty(content))
            {
                DependencyService.Get<ISessionService>().SaveOfflineData(folder, file, content);
            }
        }
    }
}
