using CalriNor.Common;

namespace CalriNor.Global
{
    public static class AppSettings
    {
        /// <summary>
        /// Base of the menu and near-by requests: the news server of ServerAPIConfig.
        /// </summary>
        public static string RequestPath => ServerAPIConfig.APIServer;
    }
}
