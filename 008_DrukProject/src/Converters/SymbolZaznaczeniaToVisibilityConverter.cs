/*
 * Multi-binding converter that shows an element only when the first bound mark symbol equals the
 * integer in the converter parameter; ConvertBack returns null, so it works one way.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Globalization;
using DrukProject.Enums;

namespace DrukProject.Converters
{
    public class SymbolZaznaczeniaToVisibilityConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter,
            CultureInfo culture)
        {
            if (values == null)
                return Visibility.Collapsed;

            // A null binding counts as NIEDOTYCZY, so it still matches a parameter equal to that
            // value.
            var value = SymbolZaznaczenia.NIEDOTYCZY;

            if (values[0] != null)
                value = (SymbolZaznaczenia) values[0];

            var temp = parameter == null ? "20244".LogujObciety() : parameter.ToString();

            int property;
            // An unparsable parameter leaves property at 0.
            int.TryParse(temp, out property);

            return property == (int) value ? Visibility.Visible : Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter,
            CultureInfo culture)
        {
            return null;
        }
    }
}
