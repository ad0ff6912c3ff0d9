/*
 * Decides whether an element is shown by combining two bound values and an optional numeric
 * parameter into a Visibility. Convert reads the first value through ConvertToBoolean and the
 * second through ConvertToAdminCheckBoolean. It shows the element when either of them yields true,
 * then inverts the result when the parameter parses to 1. Missing values count as false, so a null
 * or empty array gives Collapsed, or Visible when inverted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using DostawcaDrukowProject.FormsManager.Update;

namespace BraneTor.PackageForms.Converters
{
    /// <summary>
    /// Konwersja jest na Visibility, czy zarządzanie informacjami dodatkowymi do wzoru jest dostępne
    /// </summary>
    public class PackageFormAdditionalInformationManagementIsAvailableConverter : IMultiValueConverter
    {
        /// <summary>
        /// Example: values [false, an empty list] with parameter "1" give false or false, which is
        /// Collapsed, and the inversion turns that into Visible.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public object Convert(object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var adminCheckToVisibility = System.Windows.Visibility.Collapsed;

            // A null or empty array gives zero, so neither value is read and both flags stay
            // false.
            int numberOfValues = (values != null && values.Any()) ? values.Length : 0;
            bool hasThumbnail = false;
            bool hasAdminCheck = false;

            if (numberOfValues > 0)
            {
                hasThumbnail = ConvertToBoolean(values[0]);
            }

            if (numberOfValues > 1)
            {
                hasAdminCheck = ConvertToAdminCheckBoolean(values[1]);
            }

            int intParameter = 0;

            if (parameter != null)
            {
                // A parameter that is not an integer leaves intParameter at 0, the same as no
                // parameter, so no inversion happens.
                Int32.TryParse(parameter.ToString(), out intParameter);
            }

            if (hasThumbnail || hasAdminCheck)
            {
                adminCheckToVisibility = System.Windows.Visibility.Visible;
            }
            else
            {
                adminCheckToVisibility = System.Windows.Visibility.Collapsed;
            }

            if (intParameter == 1)
            {
                if (adminCheckToVisibility == System.Windows.Visibility.Visible)
                {
                    adminCheckToVisibility = System.Windows.Visibility.Collapsed;
                }
                else
                {
                    adminCheckToVisibility = System.Windows.Visibility.Visible;
                }
            }

            return adminCheckToVisibility;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool ConvertToBoolean(object e)
        {
            var defaultResult = false;

            if (e != null)
            {
                if (e is bool)
                {
                    // Only a boxed bool reaches this point, and its text is "True" or "False", so
                    // the parse returns its own value; any other type, such as the string "true",
                    // stays false.
                    bool.TryParse(e.ToString(), out defaultResult);
                }
            }

            return defaultResult;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool ConvertToAdminCheckBoolean(object e)
        {
            var defaultResult = false;

            if (e != null)
            {
                // Through interface covariance, collections of reference types match
                // IEnumerable<object>, but collections of value types such as List<int> do not and
                // count as empty.
                IEnumerable<object> result = e as IEnumerable<object>;
                bool hasElements = (result != null) ? result.Any() : false;

                return hasElements;
            }

            return defaultResult;
        }

        /// <summary>
        /// Conversion back is not supported and always returns an empty array.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return new object[] { };
        }
    }
}
