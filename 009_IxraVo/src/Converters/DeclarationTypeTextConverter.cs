/*
 * The reverse direction of the declaration type text converter returns null, so a bound target
 * value is never written back to the source.
 */
using BazaKontrahentowProject.Enums;
using System;
using System.Windows.Data;
using System.Windows.Markup;

namespace IxraVo.Converters
{
    public partial class DeclarationTypeTextConverter : IValueConverter
    {
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
