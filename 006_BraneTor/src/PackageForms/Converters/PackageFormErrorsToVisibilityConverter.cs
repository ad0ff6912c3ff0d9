/*
 * Shows an element when either of two bound flags, a form structure error or an attachment flag,
 * is true, and collapses it otherwise. It reads its inputs the same way as
 * PackageFormErrorsToTextConverter, so the two converters can be bound to the same pair of values.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace BraneTor.PackageForms.Converters
{
    /// <summary>
    /// Klasa, która konwertuje wykryte problemy w szablonie na widoczność.
    /// </summary>
    public class PackageFormErrorsToVisibilityConverter : IMultiValueConverter
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public object Convert(object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var returnVisibility = Visibility.Collapsed;

            if (values != null)
            {
                // Any count other than two leaves the default Collapsed.
                if (values.Count() == 2)
                {
                    bool formSchemaStructureError;
                    bool formIsAttachment;

                    // Text other than "True" or "False", in any letter case, parses as false.
                    if (!bool.TryParse(values[0].ToString(), out formSchemaStructureError))
                    {
                        formSchemaStructureError = false;
                    }

                    if (!bool.TryParse(values[1].ToString(), out formIsAttachment))
                    {
                        formIsAttachment = false;
                    }

                    if (formSchemaStructureError || formIsAttachment)
                    {
                        returnVisibility = Visibility.Visible;
                    }
                }
            }
            return returnVisibility;
        }

        /// <summary>
        /// Conversion back is not supported and returns null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
