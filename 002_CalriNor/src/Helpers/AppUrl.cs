using CalriNor.Common;

namespace CalriNor.Helpers
{
    public static class AppUrl
    {
        /// <summary>
        /// An author's stories; format arguments 0, 1 and 2 are the author id, start and limit.
        /// </summary>
        public static string AuthorDetailAPI => ServerAPIConfig.APIServer + "api/v3/author?id={0}&start={1}&limit={2}";
    }
}
