using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace KonwerteryProject
{
    /// <summary>
    /// Folds all bound bool values with CombineValues; true gives Visible, false Collapsed.
    /// A value that is not a bool counts as false.
    /// </summary>
    public abstract class MultipleBoolVisibilityConverter : IMultiValueConverter
    {
        protected abstract bool CombineValues(bool firstValue, bool secondValue);

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null || values.Length == 0)
            {
                return Visibility.Collapsed;
            }

            bool result = values.Select(x => x is bool && (bool)x).Aggregate(CombineValues);

            return result ? Visibility.Visible : Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
