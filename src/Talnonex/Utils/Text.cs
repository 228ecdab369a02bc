using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Talnonex.Utils
{
    public static class XMLUtils
    {
        /// <summary>
        /// Turns the XML escapes of a text (&amp;lt; &amp;#xA; ...) back into their characters.
        /// </summary>
        public static string RemoveAutoProtection(string text)
        {
            return Regex.Replace(text, "&(lt|gt|amp|quot|apos|#x[0-9a-fA-F]+|#[0-9]+);", m =>
            {
                string name = m.Groups[1].Value;
                switch (name)
                {
                    case "lt": return "<";
                    case "gt": return ">";
                    case "amp": return "&";
                    case "quot": return "\"";
                    case "apos": return "'";
                }
                return char.ConvertFromUtf32(name.StartsWith("#x") ? int.Parse(name.Substring(2), NumberStyles.HexNumber) : int.Parse(name.Substring(1)));
            });
        }
    }

    public static class Wildcard
    {
        /// <summary>
        /// Whether the text matches the pattern, where * stands for any run of characters and ?
        /// for one; case is ignored.
        /// </summary>
        public static bool Match(string pattern, string text)
        {
            string regex = "^" + Regex.Escape(pattern).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
            return Regex.IsMatch(text, regex, RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }
    }

    /// <summary>
    /// A W3C date-time (YYYY, YYYY-MM, YYYY-MM-DD, or with hh:mm[:ss[.s]] and a zone).
    /// </summary>
    public class W3CDateTime
    {
        private static readonly string[] Formats =
        {
            "yyyy", "yyyy-MM", "yyyy-MM-dd", "yyyy-MM-dd'T'HH:mmK", "yyyy-MM-dd'T'HH:mm:ssK", "yyyy-MM-dd'T'HH:mm:ss.FFFFFFFK",
        };

        private W3CDateTime(DateTime dateTime)
        {
            DateTime = dateTime;
        }

        /// <summary>
        /// The time in UTC.
        /// </summary>
        public DateTime DateTime { get; private set; }

        public static W3CDateTime Parse(string text)
        {
            DateTimeOffset time = DateTimeOffset.ParseExact(text, Formats, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal);
            return new W3CDateTime(time.UtcDateTime);
        }
    }
}
