/*
 * One-way converter that inverts visibility: Collapsed and Hidden both become Visible, and every
 * other value becomes Collapsed.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace KonwerteryProject
{
    public class VisibilityInvertConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only a Visibility target is accepted; any other target type throws instead of
            // converting.
            if (targetType != typeof(Visibility))
            {
                throw new InvalidOperationException("The target must be a Visibility");
            }

            // A value that is not a boxed Visibility makes this unboxing cast throw.
            if ((Visibility)value == Visibility.Collapsed) return Visibility.Visible;

            if ((Visibility)value == Visibility.Hidden) return Visibility.Visible;

            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
    System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
