namespace CalriNor.ViewModel
{
    /// <summary>
    /// Values CategoryPageViewModel puts into its requests.
    /// </summary>
    public static class Constant
    {
        /// <summary>The story fields a listing asks for, as the home requests' fld list.</summary>
        public static string fields = "id,title,content_type_id,image,url,author,primary_category,slug,share_facebook_url,share_twitter_url,shorten_url,photo_gallery_count";
        /// <summary>The catonoff value that switches a category's notifications on.</summary>
        public static string ONStatus = "1";
        /// <summary>noti_mode sent with a category switched on, and with any other choice.</summary>
        public static string noti_mode = "1";
        public static string Nonoti_mode = "0";
        /// <summary>The device's OS sent with the notification settings; set to androidOS or iosOS.</summary>
        public static string os = "";
        public static string androidOS = "android";
        public static string iosOS = "ios";
    }
}
