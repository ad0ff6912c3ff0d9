/*
 * A set of WPF value converters for XAML bindings. DivisionConverter divides a bound number by the
 * converter parameter, and DoubleUndoScaleConverter divides the first of two bound values by the
 * second. The enum converters compare a bound enum value with a member name passed as the
 * parameter to produce a bool or a Visibility, or they show an enum member's Description attribute
 * text. IntToBoolConverter maps positive ints to true, and MaxLengthConverter picks between two
 * bound integers. The classes share no state, and five of the seven return null from ConvertBack.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;

namespace KonwerteryProject
{
    public class DivisionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // val starts at 0, and TryParse leaves it at 0 on failure, so a null or non-numeric
            // value yields 0 instead of an error. Parsing goes through ToString() and ignores the
            // culture argument.
            decimal val = 0;
            decimal divider;



            if (value != null)
                decimal.TryParse(value.ToString(), out val);

            // A missing, non-numeric or zero parameter falls back to a divider of 1, which passes
            // the value through unchanged. For example, value "10" with parameter "4" gives 2.5,
            // and with parameter "0" it gives 10.
            if (parameter!=null)
            {
                if (!decimal.TryParse(parameter.ToString(), out divider))
                    divider = 1;
            }
            else
            {
                divider = 1;
            }


            if (divider == 0)
                divider = decimal.One;


            return (val / divider);
            
        }

        public object ConvertBack(object value, Type targetType, object parameter,  CultureInfo culture)
        {
            return null;
        }
    }

    public class DoubleUndoScaleConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double val;
            double scale;

            // When either bound value is missing, UnsetValue is returned so that WPF uses the
            // binding's fallback value.
            if(values==null || values[0]==null || values[1]==null)
                return System.Windows.DependencyProperty.UnsetValue;
                
            // An unparseable first value becomes 0. For example, 200 with a scale of 2 gives 100.
            double.TryParse(values[0].ToString(), out val);

            // A zero or unparseable scale returns UnsetValue, so the division below never runs
            // with a zero divisor.
            if(!double.TryParse(values[1].ToString(), out scale) || scale==0)
                return System.Windows.DependencyProperty.UnsetValue;

            return(val/scale);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // No need for back conversion
            return null;
        }
    }

    [ValueConversion(typeof(Enum), typeof(bool))]
    public class EnumBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The parameter is an enum member name such as "Second". The result is true only when
            // the bound value equals the member parsed from that name.
            string checkValue = parameter as string;

            if (checkValue != null)
                if (Enum.IsDefined(value.GetType(), value))
                    return Enum.Parse(value.GetType(), checkValue).Equals(value);
            return DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter,  CultureInfo culture)
        {
            string checkValue = parameter as string;

            if (checkValue != null)
                return (value is bool && (bool)value) ? Enum.Parse(targetType, checkValue) : Binding.DoNothing;
            return DependencyProperty.UnsetValue;
        }
    }


    public class EnumToDescriptionConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Sprawdzenie, czy wartoœæ jest wartoœci¹ Enum
            if (value is Enum)
            {
                // Uzyskanie DescriptionAttribute
                string description = PobierzDescription(value.GetType().GetField(value.ToString()));
                if (!string.IsNullOrEmpty(description))
                {
                    return description;
                }
                return value.ToString(); // Domyœlnie ToString, jeœli nie znaleziono opisu
            }
            // Null and values that are not enums display as empty text.
            return string.Empty;
        }

        /// <summary>
        /// Returns an empty string when info is null, when no DescriptionAttribute is present
        /// (inherited ones are not searched), or when the Description is empty. Only the first
        /// attribute found is used.
        /// </summary>
        public static string PobierzDescription(System.Reflection.MemberInfo info)
        {
            string result = string.Empty;

            if (info != null)
            {
                DescriptionAttribute[] attributes = (DescriptionAttribute[])info.GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (attributes.Length > 0)
                {
                    if (!string.IsNullOrEmpty(attributes[0].Description))
                    {
                        result = attributes[0].Description;
                    }
                }
            }
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Implementacja, jeœli potrzebna; w przeciwnym razie zwróæ null.
            return null;
        }
    }




    [ValueConversion(typeof(Enum), typeof(Visibility))]
    public class EnumVisibilityConverter : IValueConverter
    {
        private static EnumVisibilityConverter _instance;

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string checkValue = parameter as string;

            // Matching works as in EnumBooleanConverter, but the result is Visible or Collapsed,
            // and Collapsed also frees the element's layout space. A null value gives UnsetValue.
            if (checkValue != null && value != null)
                if (Enum.IsDefined(value.GetType(), value))
                    if (Enum.Parse(value.GetType(), checkValue).Equals(value))
                        return Visibility.Visible; //if current value is expect object value from xaml - return visible
                    else
                        return Visibility.Collapsed; //if is not, hide the object
            return DependencyProperty.UnsetValue;


        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    public class IntToBoolConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // The exact type must be Int32, so a long or the string "5" gives false. For
                // example, 3 gives true, while 0 and -2 give false.
                if (value.GetType() != typeof(System.Int32))
                {
                    return false;
                }
                return (int)value > 0 ? true : false;
            }
            return false;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // True maps back to 1. False, null and non-bool values all map to 0.
            if (value != null)
            {
                if (value.GetType() != typeof(System.Boolean))
                {
                    return 0;
                }
                return (bool)value ? 1 : 0;
            }
            return 0;
        }
    }


    public class MaxLengthConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int oldCaretPosition = 0;
            int val = 0;

            // Only an array of exactly two values is read. Otherwise both numbers stay 0 and the
            // result is 0.
            if (values != null && values.Count() == 2)
            {
                if (values[0] != null)
                {
                    int.TryParse(values[0].ToString(), out oldCaretPosition);
                    // Negative and unparseable entries are clamped or left at 0, so they never win
                    // the choice below.
                    if (oldCaretPosition < 0)
                        oldCaretPosition = 0;
                }
                else
                {
                    oldCaretPosition = 0;
                }

                if (values[1] != null)
                {
                    int.TryParse(values[1].ToString(), out val);
                    if (val < 0)
                        val = 0;
                }
            }

            // A positive second value takes priority, then a positive first value, then 0. For
            // example, [5, 0] gives 5 and [5, 12] gives 12.
            if (val > 0)
            {
                return val;
            }
            else if (oldCaretPosition > 0)
            {
                return oldCaretPosition;
            }
            else
            {
                return 0;
            }

        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
