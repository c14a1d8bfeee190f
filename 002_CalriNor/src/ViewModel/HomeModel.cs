/*
 * Holds the display, sharing and visibility values for one item as plain settable properties with
 * no logic of its own, so all filling and reading happens in other code.
 */
using Newtonsoft.Json;
using CalriNor.Common;
using CalriNor.Pages;
using Xamarin.Forms;

namespace CalriNor.ViewModel
{
	/// <summary>
	/// Every member is an auto-property, so setting one runs no code in this class.
	/// </summary>
	public class HomeModel: BaseViewModel
	{
		public HomeModel ()
		{
		}

        public string ID { get; set; }

        public string Title { get; set; }

		public Color Background { get; set; }

		public string ImageSource { get; set; }

		public Aspect Fill { get; set; }

		public string FontFamily { get; set; }

        public bool LoadingProperty { get; set; }

        public string content_type_id { get; set; }

        public string ImageSourcebg { get; set; }

        public string Slug { get; set; }

        public string share_facebook_url { get; set; }

        public string share_twitter_url { get; set; }

        public string shorten_url { get; set; }

        public string sDateTime { get; set; }

        public string sImageSource { get; set; }

        public int current { get; set; }

        public string PublishDate { get; set; }

        public string playicon { get; set; }

        public string sPageName { get; set; }

        public string description { get; set; }

        /// <summary>
        /// Counts and flags such as this one, photo_gallery_count, isImageShow and isBannerShow are
        /// stored as text, so assigning them involves no numeric parsing or range check.
        /// </summary>
        public string TotalCount { get; set; }

        public string sTitle { get; set; }

        public string isDateTime { get; set; }

        public string photo_gallery_count { get; set; }

        public bool VisibilityPhotoGalleryCount { get; set; }

        public string story_id { get; set; }

        public bool VisibilityVideoThumbnail { get; set; }

        public string GASource { get; set; }   
        
        public string isImageShow { get; set; }

        public string isBannerShow { get; set; }
    }
}
