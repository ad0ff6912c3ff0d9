/*
 * WPF one-way converter that turns an enum value into the text of its DescriptionAttribute for
 * display. Convert looks up the enum member's field by name and passes it to PobierzDescription,
 * which reads the attribute.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Windows.Data;

namespace CheckingVatStatus.AccountsStatus.Converters
{
    public class AccountResultFromDescriptionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string description = null;
            // Anything that is not an enum, including null, falls through and yields null.
            if (value is Enum)
            {
                // ToString gives the member name, and GetField finds the field by that name. For a
                // value with no named member, such as a numeric value cast to the enum, ToString
                // gives only digits, GetField returns null, and the result is null.
                string descriptionTemp = PobierzDescription(value.GetType().GetField(value.ToString()));
                if (!string.IsNullOrWhiteSpace(descriptionTemp))
                {
                    description = descriptionTemp;
                }
            }
            return description;
        }
        
        /// <summary>
        /// Returns an empty string rather than null when the member is null, has no
        /// DescriptionAttribute, or has an empty description.
        /// </summary>
        public static string PobierzDescription(MemberInfo info)
        {
            string description = string.Empty;

            if (info != null)
            {
                // Inherited attributes are ignored, and only the first DescriptionAttribute found
                // is used.
                object[] attributes = info.GetCustomAttributes(typeof(DescriptionAttribute), false);

                if (attributes.Length > 0 && !string.IsNullOrEmpty(((DescriptionAttribute)attributes[0]).Description))
                {
                    description = ((DescriptionAttribute)attributes[0]).Description;
                }
            }

            return description;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
