/*
 * Models a comments reply: CommentList adds one comment, a list of comments and a resource id to
 * the shared status fields. Each Comments entry holds author, text, time, vote and reply fields.
 */
using System.Collections.Generic;

namespace CalriNor.Model
{
    public class CommentList : APIStatus
    {
        public Comments commentDetails { get; set; }
        public List<Comments> commentInfo { get; set; }
        public string resourceId { get; set; }
    }

    public class Comments
    {
        public string picture { get; set; }
        public string ProfileNameIcon { get; set; }
        public string full_name { get; set; }
        public string created { get; set; }
        public string comment { get; set; }
        /// <summary>
        /// Counts such as likes, replies and votes are strings, so a caller must parse them before
        /// doing arithmetic.
        /// </summary>
        public string total_likes { get; set; }
        public string total_replies { get; set; }
        /// <summary>
        /// The only non-string member; it stays false until code sets it.
        /// </summary>
        public bool IsVisibleProfileNameIcon { get; set; }
        public string name { get; set; }
        public string ts { get; set; }
        public string up_votes { get; set; }
        public string down_votes { get; set; }
        public string comment_id { get; set; }
        public string user_id { get; set; }
        public string replies { get; set; }
        public string user_points { get; set; }
        public string avatar_url { get; set; }
        public string parent_id { get; set; }
        public string email { get; set; }
    }
}
