/*
 * Holds string constants that show icons when set as the Text of a label using the fontello font.
 * FontAwesomeLabel is one such label. The font file decides which picture a code point draws, so a
 * name and its picture stay matched only through that font.
 */
namespace CalriNor.Controls
{
    /// <summary>
    /// Glyphs of the fontello icon font, in its private-use code points.
    /// </summary>
    public static class Icon
    {
        /// <summary>
        /// Each value is a single character, so it can be compared or concatenated like any string.
        /// A glyph added to the font needs its own constant here with its code point.
        /// </summary>
        public const string collapsing = "\ue800";
        public const string detail_bookmark = "\ue801";
        public const string down_arrorw = "\ue802";
        public const string epaper_active = "\ue803";
        public const string epaper_deactive = "\ue804";
        public const string expand = "\ue805";
        public const string home_active = "\ue806";
        public const string home_deactive = "\ue807";
        public const string icon_menu = "\ue808";
        public const string left_arrow = "\ue809";
        public const string live_tv_active = "\ue80a";
        public const string live_tv_deactive = "\ue80b";
        public const string location = "\ue80c";
        public const string logo_with_text = "\ue80d";
        public const string photo_add = "\ue80e";
        public const string right_arrow = "\ue80f";
        public const string search_icon = "\ue810";
        public const string share = "\ue811";
        public const string share_header = "\ue812";
        public const string state_active_footer = "\ue813";
        public const string state_footer = "\ue814";
        public const string up_arrow = "\ue815";
        public const string video_active_footer = "\ue816";
        public const string video_add = "\ue817";
        public const string video_footer = "\ue818";
        public const string video_player = "\ue819";
    }
}
