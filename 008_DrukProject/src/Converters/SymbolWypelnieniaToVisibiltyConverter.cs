/*
 * Multi-binding converter that shows an element only when the first bound value, a fill kind,
 * equals the integer in the converter parameter and the second bound value, a window tag, is
 * empty; ConvertBack returns null, so it works one way.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Globalization;
using DrukProject.Enums;

namespace DrukProject.Converters
{
    public class SymbolWypelnieniaToVisibiltyConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter,
            CultureInfo culture)
        {
            if (values == null)
                return Visibility.Collapsed;

            // Null bindings fall back to Brak and an empty tag, so a null tag never hides the
            // element on a match.
            var symbolWypelnienia = RodzajWypelnienia.Brak;
            var tagOkna = string.Empty;

            if (values[0] != null)
                symbolWypelnienia = (RodzajWypelnienia) values[0];

            if (values[1] != null)
                tagOkna = values[1].ToString();

            var temp = parameter == null ? "20244".LogujObciety() : parameter.ToString();

            int property;
            // An unparsable parameter leaves property at 0, which then matches only a fill kind
            // whose value is 0.
            int.TryParse(temp, out property);

            if (property != (int) symbolWypelnienia)
                return Visibility.Collapsed;

            return string.IsNullOrEmpty(tagOkna) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter,
            CultureInfo culture)
        {
            return null;
        }
    }
}
