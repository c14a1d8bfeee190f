// Stands in for the Android device/OS (Mono.Android): reading HTML into styled text. It is not the real thing.
using System;
using System.Net;
using System.Text.RegularExpressions;

namespace Android.Text
{
    /// <summary>
    /// Turns HTML into text.
    /// </summary>
    public static class Html
    {
        /// <summary>
        /// The text of the HTML without its tags: white space runs become one space, a line break a new line, the
        /// end of a paragraph a blank line, and entities their characters. No styles are kept.
        /// </summary>
        public static ISpanned FromHtml(string source)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));
            string text = Regex.Replace(source, @"\s+", " ");
            text = Regex.Replace(text, @"<br\s*/?>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"</p\s*>", "\n\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<[^>]*>", "");
            return new SpannedString(WebUtility.HtmlDecode(text));
        }
    }
}
