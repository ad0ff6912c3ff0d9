using System;
using System.Globalization;
using System.Windows.Data;

namespace KonwerteryProject
{
    /// <summary>
    /// Checks an option (a radio button) when the bound enum value equals the parameter; checking it sets the
    /// bound value to the parameter, unchecking leaves the value as it is.
    /// </summary>
    public class EnumToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null && value.Equals(parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return true.Equals(value) ? parameter : Binding.DoNothing;
        }
    }
}
