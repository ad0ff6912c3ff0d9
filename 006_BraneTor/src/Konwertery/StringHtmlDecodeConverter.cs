/*
 * A one-way WPF value converter that HTML-decodes the text of a bound value. It returns an empty
 * string for null, empty or failing input.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Net;

namespace BraneTor.Konwertery
{
    public class StringHtmlDecodeConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string result = string.Empty;
            try
            {
                // Only non-empty text reaches HtmlDecode; otherwise result stays empty.
                if (value != null)
                    if (!String.IsNullOrEmpty(value.ToString()))
                        result = System.Net.WebUtility.HtmlDecode(value.ToString());
            }
            catch (Exception)
            {
                return string.Empty;
            }
            return result;
        }

        /// <summary>
        /// Reverse conversion is not supported and returns null.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}
