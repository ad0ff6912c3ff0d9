/*
 * Converts an object to T by trying three steps in order: T's TypeConverter reading from the
 * value's type, then the value's own TypeConverter writing to T, then IConvertible for the listed
 * primitive types and DateTime. Each step swallows its exceptions and falls through to the next.
 * If every step fails, or the value is null, default(T) is returned. All conversions use the
 * current culture.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace KonwerteryProject
{
    public static class TypesConverter
    {
        public static T Convert<T>(object value)
        {
            Type expectedType = typeof(T);
            CultureInfo culture = CultureInfo.CurrentCulture;
            // ret starts as default(T), which is what comes back for null input or when no step
            // succeeds; for a reference type that is null.
            object ret = default(T);
            Type sourceType = null;

            if (value != null)
            {
                sourceType = value.GetType();
            }

            if (sourceType != null)
            {
                TypeConverter tc1 = TypeDescriptor.GetConverter(expectedType);

                if (tc1 != null && tc1.CanConvertFrom(sourceType))
                {
                    try
                    {
                        return (T)tc1.ConvertFrom(null, culture, value);
                    }
                    catch { }
                }

                // The converter is looked up from the value instance and is tried only when T's
                // converter could not convert from the source type or threw.
                TypeConverter tc2 = TypeDescriptor.GetConverter(value);
                if (tc2 != null && tc2.CanConvertTo(expectedType))
                {
                    try
                    {
                        return (T)tc2.ConvertTo(null, culture, value, expectedType);
                    }
                    catch { }
                }

                IConvertible convertibleValue = value as IConvertible;

                if (convertibleValue != null)
                {
                    try
                    {
                        // At most one of these checks matches; for a T not listed, such as string
                        // or Guid, ret stays default(T).
                        if (expectedType == typeof(bool)) ret = convertibleValue.ToBoolean(culture);
                        if (expectedType == typeof(byte)) ret = convertibleValue.ToByte(culture);
                        if (expectedType == typeof(char)) ret = convertibleValue.ToChar(culture);
                        if (expectedType == typeof(DateTime)) ret = convertibleValue.ToDateTime(culture);
                        if (expectedType == typeof(decimal)) ret = convertibleValue.ToDecimal(culture);
                        if (expectedType == typeof(double)) ret = convertibleValue.ToDouble(culture);
                        if (expectedType == typeof(Int16)) ret = convertibleValue.ToInt16(culture);
                        if (expectedType == typeof(Int32)) ret = convertibleValue.ToInt32(culture);
                        if (expectedType == typeof(Int64)) ret = convertibleValue.ToInt64(culture);
                        if (expectedType == typeof(sbyte)) ret = convertibleValue.ToSByte(culture);
                        if (expectedType == typeof(float)) ret = convertibleValue.ToSingle(culture);
                        if (expectedType == typeof(UInt16)) ret = convertibleValue.ToUInt16(culture);
                        if (expectedType == typeof(UInt32)) ret = convertibleValue.ToUInt32(culture);
                        if (expectedType == typeof(UInt64)) ret = convertibleValue.ToUInt64(culture);
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            return (T)ret;
        }
    }
}
