/*
 * A Kraje enum value can be shown and converted as a KrajWrapper. The wrapper's ToString gives the
 * country name read from the enum value's attribute. The TypeConverter unwraps a KrajWrapper to
 * its Kraje value, wraps a Kraje value in a new KrajWrapper, and passes every other type to the
 * base converter.
 */
using System;
using KrajEdeklaracjeAttributeProject;
using BazaKontrahentowProject.Enums;
using System.ComponentModel;

namespace BazaKontrahentowProject.Entities.Helpers
{
    public class KrajWrapper
    {
        public Kraje Kraj { get; set; }

        /// <summary>
        /// Zwrócenie wartości atrybutu nazwa kraju
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The displayed text is the name from the Kraje value's attribute, not the enum member
            // name.
            return
                KrajEdeklaracjeAttribute.PobierzNazwaKraju<Kraje>(Kraj);
        }
    }

    public class KrajKrajWrapperConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(KrajWrapper))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(KrajWrapper))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value is KrajWrapper && value != null)
            {
                // Unwrapping returns the boxed Kraje value held by the wrapper.
                return (value as KrajWrapper).Kraj;
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(KrajWrapper))
            {
                // The value must unbox to Kraje, otherwise the cast throws. Each call creates a
                // new wrapper.
                return new KrajWrapper { Kraj = (Kraje)value };
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
