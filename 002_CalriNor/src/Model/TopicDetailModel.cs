/*
 * Describes a topic page: its ids, names, SEO text, photo and share links, a list of describing
 * key and value lines, and the stories filed under it as NewsDetailsModel items.
 */
using System;
using System.Collections.Generic;

namespace CalriNor.Model
{
    public class TopicDetailModel : APIStatus
    {
        public String id { get; set; }
        public String tag_id { get; set; }
        public String name { get; set; }
        public String slug { get; set; }
        public String name_lng { get; set; }
        public String seo_description { get; set; }
        public String seo_keyword { get; set; }
        public String seo_title { get; set; }
        public String description { get; set; }
        public String url { get; set; }
        public String photo { get; set; }

        public String shorten_url { get; set; }
        public String share_facebook_url { get; set; }
        public String share_twitter_url { get; set; }
        /// <summary>
        /// An ordered list of key and value pairs rather than a dictionary, so repeated keys and
        /// their order are kept.
        /// </summary>
        public List<TopicSubDescription> topicSubDescription { get; set; }

        public List<NewsDetailsModel> topicData { get; set; }

        

    }

    public class TopicSubDescription
    {
        public string key { get; set; }

        public string value { get; set; }
    }
}
