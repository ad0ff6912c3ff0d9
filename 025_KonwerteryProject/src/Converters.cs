/*
 * WPF binding converters that map booleans, strings, flag enums and integers to Visibility,
 * booleans and enum values. BoolVisibilityConverter and FlagsEnumValueConverter work in both
 * directions, IntToEnumConverter casts back to int, and the rest return null from ConvertBack.
 * FlagsEnumValueConverter keeps the last converted enum in a field, so ConvertBack needs an
 * earlier Convert, and bindings sharing one instance share that field.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace KonwerteryProject
{
    public class BoolVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int convParam;
            // The value must be a bool, or the cast throws.
            bool booleanValue = (bool)value;

            // Only a parameter parsing to 1 inverts the result. Null or any other text means no
            // inversion, e.g. true with "1" gives Collapsed.
            if (parameter == null)
            {
                convParam = 0;
            }
            else
            {
                if (!int.TryParse(parameter.ToString(), out convParam))
                {
                    convParam = 0;
                }
            }

            if (convParam == 1)
            {
                booleanValue = !booleanValue;
            }

            if (booleanValue == true)
            {
                return Visibility.Visible;
            }

            // False maps to Collapsed, not Hidden.
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool boolValue;
            int convParam;
            if (parameter == null)
            {
                convParam = 0;
            }
            else
            {
                if (!int.TryParse(parameter.ToString(), out convParam))
                {
                    convParam = 0;
                }
            }

            // Hidden and Collapsed both read as false before any inversion.
            if ((Visibility)value == Visibility.Visible)
            {
                boolValue = true;
            }
            else
            {
                boolValue = false;
            }

            if (convParam == 1)
            {
                boolValue = !boolValue;
            }

            return boolValue;
        }
    }

    public class EmptyStringToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null and values whose text is empty give false, while whitespace such as " " gives
            // true.
            if (value != null)
            {
                if (!string.IsNullOrEmpty(value.ToString()))
                {
                    return true;
                }
            }

            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    [ValueConversion(typeof(Enum), typeof(Visibility))]
    public class FlagsEnumVisibilityConverter : IValueConverter
    {
        #region Implementation of IValueConverter

        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Visible only when every bit of the parameter flag is set in the value, and a
            // zero-valued flag counts as set.
            if ((value as Enum).HasFlag(parameter as Enum))
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Collapsed;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            return null;
        }

        #endregion
    }

    public class FlagsEnumValueConverter : IValueConverter
    {
        /// <summary>
        /// Holds the enum from the last Convert call, which ConvertBack edits.
        /// </summary>
        private Enum _current;

        #region Implementation of IValueConverter

        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            _current = value as Enum;
            // The checkbox-style result is true when all of the parameter's bits are present.
            return _current.HasFlag(parameter as Enum);
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Sets or clears the parameter flag in the last converted value, keeping other flags.
            long current = System.Convert.ToInt64(_current);
            // The flag is read by its integer value, so it must be convertible to Int64.
            long flag = System.Convert.ToInt64(parameter);
            // With current 0101 and flag 0010, true gives 0111; with flag 0100, false gives 0001.
            long combined = (value is bool && (bool)value) ? (current | flag) : (current & ~flag);
            // The bits are rebuilt into the same enum type as the stored value and kept for the
            // next toggle.
            _current = (Enum)Enum.ToObject(_current.GetType(), combined);
            return _current;
        }

        #endregion
    }


    public class IntToEnumConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            Enum result = null;

            // The parameter must be a Type, and a non-enum type yields null. Enum.Parse accepts a
            // member name or a numeric string, e.g. "2" gives the member with value 2.
            if (((Type)parameter).IsEnum)
                result = (Enum)Enum.Parse((Type)parameter, value.ToString());

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Unboxing works for a boxed int, or for an enum whose underlying type is int.
            return (int)value;
        }
    }
}
