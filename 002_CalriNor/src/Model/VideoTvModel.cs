/*
 * Defines the video and photo records nested in stories, and the section model that groups stories
 * for display. A SectionsModel carries its key and display names, display and card settings, the
 * stories or horoscope entries it shows, and one ad unit id for each platform.
 */
using System.Collections.Generic;

namespace CalriNor.Model
{
    public class VideoDetailsModel
    {
        public string video_title { get; set; }

        public string video_desc { get; set; }

        public string video_image { get; set; }

        public string video_url { get; set; }

        public string video_embed { get; set; }

        /// <summary>
        /// Unlike the other five fields, this one has neither a same-named nor a renamed field in
        /// VideoDetailOfflineModel.
        /// </summary>
        public  string  video_iframe{ get; set; }

    }

    public class PhotoDetailsModel
    {
        public string url { get; set; }
        public string caption { get; set; }
        public string title { get; set; }
        public string imageSlug { get; set; }
        public string imageSlugTitle { get; set; }
        public string altText { get; set; }
        public string description { get; set; }
        public string source { get; set; }
        public string TotalCount { get; set; }
        public string ShareCount { get; set; }
        public string CommentCount { get; set; }
        public string Likecount { get; set; }
        /// <summary>
        /// current is the only int here; the counts stay strings, and PhotoDetailsOfflineModel
        /// repeats all of these fields.
        /// </summary>
        public int current { get; set; }
        public string published_date { get; set; }
        public string modified_date { get; set; }
    }   

    public class SectionsModel
    {
        public string key { get; set; }

        public string display_name { get; set; }

        public string display_name_url { get; set; }

        public string eodtype { get; set; }

        /// <summary>
        /// Stories and horoscope entries are separate lists, so a reader must check which one a
        /// section filled.
        /// </summary>
        public List<NewsDetailsModel> data { get; set; }

        public List<HoroscopeModel> horoscopeModel { get; set; }         

        public string display_logic { get; set; }

        public string card_type { get; set; }

        public string url_type { get; set; }

        public string id { get; set; }

        public string is_visible_on_front { get; set; }

        /// <summary>
        /// adTypeSize goes with the two unit ids below, one id for each platform.
        /// </summary>
        public string adTypeSize { get; set; }

        public string android_UnitId { get; set; }

        public string iOS_UnitId { get; set; }

    }


}
