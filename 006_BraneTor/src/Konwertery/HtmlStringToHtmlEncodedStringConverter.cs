/*
 * A one-way WPF value converter that HTML-decodes a bound value but keeps selected numeric
 * character references as literal text. A regex finds every numeric reference. Each reference
 * listed in repl is rewritten to its ampersand-escaped form through a marker pass, and then the
 * whole string is decoded. Null, empty or failing input yields an empty string.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Net;
using System.Text.RegularExpressions;

namespace BraneTor.Konwertery
{
    public class HtmlStringToHtmlEncodedStringConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                string result = string.Empty;
                // The value is read through ToString, so a binding that is not a string is decoded
                // as its text.
                if (value != null)
                {
                    if (!String.IsNullOrEmpty(value.ToString()))
                    {
                        string s = value.ToString();
                        // Captures a whole numeric character reference, semicolon included;
                        // for "&#33;" the match is "&#33;".
                        MatchCollection matches = new Regex("(&#x?[0-9a-fA-F]+;)").Matches(s);
                        // res collects the rewrites, while s stays unchanged, so the matches still
                        // describe the original text.
                        string res = s;
                        // repl, markers and toRepl are parallel arrays: index i in each of them
                        // describes the same reference. Both loops use repl.Length to index
                        // markers and toRepl, so all three arrays must keep the same length.
                        string[] repl = new string[15] {
                            "&#33;",
                            "&#x21;",
                            "&#34;",
                            "&#x22;",
                            "&#35;",
                            "&#x23;",
                            "&#36;",
                            "&#x24;",
                            "&#37;",
                            "&#x25;",
                            "&#160;",
                            "&#x60;",
                            "&#38;",
                            "&#x26;",
                            "&#0;"
                        };
                        string[] markers = new string[15] {
                            "{{ENT:33}}",
                            "{{ENT:x21}}",
                            "{{ENT:34}}",
                            "{{ENT:x22}}",
                            "{{ENT:35}}",
                            "{{ENT:x23}}",
                            "{{ENT:36}}",
                            "{{ENT:x24}}",
                            "{{ENT:37}}",
                            "{{ENT:x25}}",
                            "{{ENT:160}}",
                            "{{ENT:x60}}",
                            "{{ENT:38}}",
                            "{{ENT:x26}}",
                            "{{ENT:0}}"
                        };
                        string[] toRepl = new string[15] {
                            "&amp;#33;",
                            "&amp;#x21;",
                            "&amp;#34;",
                            "&amp;#x22;",
                            "&amp;#35;",
                            "&amp;#x23;",
                            "&amp;#36;",
                            "&amp;#x24;",
                            "&amp;#37;",
                            "&amp;#x25;",
                            "&amp;#160;",
                            "&amp;#x60;",
                            "&amp;#38;",
                            "&amp;#x26;",
                            "&amp;#0;"
                        };
                        // Trace for "a&#33;b": the match "&#33;" becomes "{{ENT:33}}" and then
                        // "&amp;#33;", giving "a&amp;#33;b" before decoding. A reference not
                        // listed in repl passes both loops unchanged.
                        foreach (Match match in matches)
                        {
                            if (match.Groups == null)
                            {
                                continue;
                            }
                            if (match.Groups.Count > 0)
                            {
                                // Group 1 wraps the whole pattern, so its value equals
                                // match.Value.
                                string firstGroupValue = match.Groups[1].Value;
                                for (int j = 0; j < repl.Length; j++)
                                {
                                    firstGroupValue = firstGroupValue.Replace(repl[j], markers[j]);
                                }
                                for (int k = 0; k < repl.Length; k++)
                                {
                                    firstGroupValue = firstGroupValue.Replace(markers[k], toRepl[k]);
                                }
                                // Replace swaps every occurrence, so a repeated reference is fully
                                // rewritten at its first match. Later matches for it find nothing,
                                // because no escaped form contains the sequence "&#".
                                res = res.Replace(match.Value, firstGroupValue);
                            }
                        }
                        // Escaped forms survive decoding as literal text: "&amp;#33;" decodes to
                        // "&#33;", not "!".
                        res = System.Net.WebUtility.HtmlDecode(res);
                        result = res;
                    }

                }
                return result;
            }
            catch (Exception)
            {
                // Any exception from matching, replacing or decoding turns the result into an
                // empty string.
                return string.Empty;
            }

        }

        /// <summary>
        /// Conversion is one-way only: this returns null for every value.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}
