/*
 * Defines the story record that the list models in these files hold, plus a flattened copy of it
 * for keeping stories on the device. NewsDetailsModel carries nested category, location, author,
 * photo and video objects. NewsDetailsOfflineModel keeps only names and ids in place of those
 * nested objects, and moves photos and the video into PhotoDetailsOfflineModel and
 * VideoDetailOfflineModel. Each of those two carries a long OfflineNewsDetailslId, the same name
 * and type as the story's key. Data has to be moved between the two shapes field by field, because
 * several names and types differ.
 */
using System.Collections.Generic;

namespace CalriNor.Model
{
   /// <summary>
   /// One class serves several kinds of item. Besides the story fields it has name, name_lng,
   /// parent and alias_name for category or place entries, and video and photo members for media
   /// items. Any one reply sets only part of it, and the reference members it does not set keep
   /// their default of null. Flags, counts, dates and coordinates such as is_standout, view_count,
   /// published_date and story_location_longitude are all strings, so callers must parse them.
   /// </summary>
   public class NewsDetailsModel : APIStatus
    {

        #region CommonFields
        public string id { get; set; }
        public string title { get; set; }
        public string alternate_title { get; set; }
        public string slug { get; set; }
        public string content_type_id { get; set; }
        public string url { get; set; }
        public string featured_image { get; set; }
        public string story_location_longitude { get; set; }
        public string seo_title { get; set; }
        public string seo_keyword { get; set; }
        public string seo_description { get; set; }
        public string seo_news_keyword { get; set; }
        public string is_standout { get; set; }
        public string twitter_title { get; set; }
        public string twitter_title_url { get; set; }
        public string twitter_title_2 { get; set; }
        public string twitter_title_2_url { get; set; }
        public string shorten_url { get; set; }
        public string  share_facebook_url { get; set; }
        public string share_twitter_url { get; set; }
        public string published_date { get; set; }
        public string modified_date { get; set; }
        public string tags { get; set; }
        /// <summary>
        /// These are the only nested objects among the common fields. The offline copy reduces them
        /// to primary_categoryName, primary_locationName, authorName and authorId.
        /// </summary>
        public CategoryDetails primary_category { get; set; }
        public PrimaryLocationDetails primary_location { get; set; }
        public AuthorDetails author { get; set; }
        public string location { get; set; }
        public string related_story { get; set; }

        #endregion

        #region TextStory

        public string body { get; set; }
        public string media { get; set; }
        public string wire { get; set; }
        public string skim { get; set; }
        public string audio { get; set; }
        public string live_blog_list { get; set; }
        public string media_with_content { get; set; }
        public string featured_image_properties { get; set; }
        public string home_image_properties { get; set; }
        public string image { get; set; }
        /// <summary>
        /// The offline counterpart of each photo is a PhotoDetailsOfflineModel, which repeats every
        /// PhotoDetailsModel field.
        /// </summary>
        public List<PhotoDetailsModel> photo_gallery { get; set; }

        /// <summary>
        /// NewsDetailsOfflineModel has no field for this list; it keeps a single
        /// VideoDetailOfflineModel, matching video below.
        /// </summary>
        public List<VideoDetailsModel> video_gallery { get; set; }

        #endregion

        public string description { get; set; }
        public string name { get; set; }
        public string name_lng { get; set; }
        public string parent { get; set; }
        public string alias_name { get; set; }
        public string location_map { get; set; }
        public string location_longitude { get; set; }
        public string location_lattitude { get; set; }      
        public string is_main_story { get; set; }
        public string view_count { get; set; }
        public string photo_gallery_count { get; set; }
        public VideoDetailsModel video { get; set; }
         /// <summary>
         /// WidthRequest, HeightRequest, IsVisibleVideoIcon and DISTANCE are the only numeric and
         /// bool members of this class, and none of them has a field in NewsDetailsOfflineModel.
         /// </summary>
         public double WidthRequest { get; set; }

         public double HeightRequest { get; set; }

         public string story_location { get; set; }

         public string story_location_lattitude { get; set; }
       
         public string photo { get; set; }

        public string bodyHtml { get; set; }

        public string Rating { get; set; }

        public string ShareCount { get; set; }

        public string category_slug { get; set; }

        public string story_id { get; set; }
        public bool IsVisibleVideoIcon { get; set; }

        /// <summary>
        /// Only its video_app_html has a place offline, as NewsDetailsOfflineModel.video_app_html;
        /// the other six strings have no offline field.
        /// </summary>
        public Featured_video_properties featured_video_properties { get; set; }

        public string featured_video { get; set; }

        public string show_datetime { get; set; }
        public string home_page_title { get; set; }
        
        public string is_visible_on_front { get; set; }

        public string featured_video_flag { get; set; }

        /// <summary>
        /// Distance of a near-by story, by which the near-by list is ordered; null (first) when
        /// the reply has none.
        /// </summary>
        public double? DISTANCE { get; set; }

    }

    

    /// <summary>
    /// Properties of a story's featured video, all held as text. video_duration is a string too, so
    /// any arithmetic on it needs parsing first.
    /// </summary>
    public class Featured_video_properties {
	
	   public string video_title { get; set; }

	   public string video_description { get; set; }

	   public string video_iframe { get; set; }

	   public string video_image { get; set; }

	   public string video_duration { get; set; }

	   public string video_type { get; set; }

	   public string video_app_html { get; set; }   

    }


    /// <summary>
    /// Flat form of a story for storage on the device. It drops the layout members, video_gallery
    /// and DISTANCE of NewsDetailsModel. Its nested objects become plain name and id strings, and
    /// its photos and video move into their own models.
    /// </summary>
    public class NewsDetailsOfflineModel
    {
        /// <summary>
        /// Storage key of the stored story. The photo and video models carry a long
        /// OfflineNewsDetailslId of the same name, so a child can be matched to its story by equal
        /// values.
        /// </summary>
        public long OfflineNewsDetailslId { get; set; }
        public string id { get; set; }
        public string title { get; set; }
        public string status { get; set; }
        public string alternate_title { get; set; }
        public string slug { get; set; }
        public string content_type_id { get; set; }
        public string url { get; set; }
        public string featured_image { get; set; }
        public string story_location_longitude { get; set; }
        public string seo_title { get; set; }
        public string seo_keyword { get; set; }
        public string seo_description { get; set; }
        public string seo_news_keyword { get; set; }
        public string is_standout { get; set; }
        public string twitter_title { get; set; }
        public string twitter_title_url { get; set; }
        public string twitter_title_2 { get; set; }
        public string twitter_title_2_url { get; set; }
        public string shorten_url { get; set; }
        public string share_facebook_url { get; set; }
        public string share_twitter_url { get; set; }
        public string published_date { get; set; }
        public string modified_date { get; set; }
        public string tags { get; set; }
        public string location { get; set; }
        public string related_story { get; set; }
        public string body { get; set; }
        public string bodyHtml { get; set; }
        public string media { get; set; }
        public string wire { get; set; }
        public string skim { get; set; }
        public string audio { get; set; }
        public string live_blog_list { get; set; }
        public string media_with_content { get; set; }
        public string featured_image_properties { get; set; }
        public string home_image_properties { get; set; }
        public string image { get; set; }
        public string description { get; set; }
        public string name { get; set; }
        public string name_lng { get; set; }
        public string parent { get; set; }
        public string alias_name { get; set; }
        public string location_map { get; set; }
        public string location_longitude { get; set; }
        public string location_lattitude { get; set; }        
        public string is_main_story { get; set; }
        public string view_count { get; set; }
        public string photo_gallery_count { get; set; }
        public string permalink_type { get; set; }
        public string show_datetime { get; set; }

        /// <summary>
        /// Names and ids taken from primary_location, primary_category and author, so the stored
        /// row needs no nested objects; the location's url has no field here.
        /// </summary>
        public string primary_locationName { get; set; }
        public string primary_categoryName { get; set; }
        public string authorName { get; set; }
        public string authorId { get; set; }
        public string video_app_html { get; set; }

        public string featured_video_flag { get; set; }

        /// <summary>
        /// The single video of the stored story, the counterpart of NewsDetailsModel.video rather
        /// than of video_gallery.
        /// </summary>
        public VideoDetailOfflineModel VideoDetailOfflineModel { get; set; }

        /// <summary>
        /// Counterpart of NewsDetailsModel.photo_gallery.
        /// </summary>
        public List<PhotoDetailsOfflineModel> PhotoDetailsOfflineModel { get; set; }

    }

    /// <summary>
    /// Copy of PhotoDetailsModel with every field kept under the same name and type, plus its own
    /// long key and the key of its story. Counts such as TotalCount and Likecount stay strings,
    /// while current is an int.
    /// </summary>
    public class PhotoDetailsOfflineModel
    {
        public long OfflinePhotoDetailslId { get; set; }
        public long  OfflineNewsDetailslId { get; set; }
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
        public int current { get; set; }
        public string published_date { get; set; }
        public string modified_date { get; set; }
    }

    /// <summary>
    /// Stored counterpart of VideoDetailsModel, but with different names. title and image sit where
    /// VideoDetailsModel has video_title and video_image, video_iframe has no field, and
    /// published_date, slug and content_type_id are added. Copying between the two must therefore
    /// map each field by hand.
    /// </summary>
    public class VideoDetailOfflineModel
    {
        public long OfflineVideoDetaillId { get; set; }
        public long OfflineNewsDetailslId { get; set; }
        public string title { get; set; }
        public string video_desc { get; set; }
        public string image { get; set; }
        public string video_url { get; set; }
        public string video_embed { get; set; }
        public string published_date { get; set; }
        public string slug { get; set; }
        public string content_type_id { get; set; }

    }
}
