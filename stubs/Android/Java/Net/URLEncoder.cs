// Stands in for the Android device's Java runtime (Mono.Android/JNI): java.net.URLEncoder.
using System;
using System.Text;

namespace Java.Net
{
    /// <summary>
    /// HTML form encoding (application/x-www-form-urlencoded).
    /// </summary>
    public static class URLEncoder
    {
        /// <summary>
        /// Keeps letters, digits and ".-*_", turns spaces into "+" and every other character into "%XX" per byte of
        /// the named encoding.
        /// </summary>
        public static string Encode(string s, string enc)
        {
            Encoding encoding;
            try {
                encoding = Encoding.GetEncoding(enc);
            } catch (ArgumentException) {
                throw new Java.IO.UnsupportedEncodingException(enc);
            }
            var result = new StringBuilder();
            for (int i = 0; i < s.Length; i++) {
                char c = s[i];
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '.' || c == '-' || c == '*' || c == '_')
                    result.Append(c);
                else if (c == ' ')
                    result.Append('+');
                else {
                    int length = char.IsHighSurrogate(c) && i + 1 < s.Length && char.IsLowSurrogate(s[i + 1]) ? 2 : 1;
                    foreach (byte b in encoding.GetBytes(s.Substring(i, length)))
                        result.Append('%').Append(b.ToString("X2"));
                    i += length - 1;
                }
            }
            return result.ToString();
        }
    }
}
