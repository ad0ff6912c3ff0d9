/*
 * Multi-binding converter that joins the non-empty bound values into one string, using the
 * converter parameter as delimiter, and otherwise passes the first value through unchanged.
 */
using System;
using System.Linq;
using System.Windows.Data;
using System.Globalization;

namespace KonwerteryProject
{
    public class StringConcatenateConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            object ret;            
            try
            {
                // Joining only happens when a second value exists and its text is non-empty; for
                // example, values {"Jan", ""} return "Jan" as-is, with no delimiter added.
                if (values.Count() > 1 && values[1] != null && !string.IsNullOrEmpty(values[1].ToString()))
                {
                    string delimiter;
                    // A null parameter means the values are concatenated with no separator.
                    if (parameter != null)
                    {
                        delimiter = parameter.ToString();
                    }
                    else
                    {
                        delimiter = string.Empty;
                    }

                    // Nulls and values whose ToString is empty are dropped, so {"A", null, "B"}
                    // with parameter ", " gives "A, B".
                    ret = string.Join(delimiter, values.Where(s => { return s != null && !string.IsNullOrEmpty(s.ToString()); }));
                                        
                }
                else
                {
                    ret = values[0];
                }
            }
            catch 
            {
                // Any exception raised while joining falls back to the first value.
                ret = values[0];
            }
            return ret;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
