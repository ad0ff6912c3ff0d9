using System;
using BazaKontrahentowProject.Enums;
using KonwerteryProject;

namespace IxraVo.Converters
{
    public partial class DeclarationTypeTextConverter
    {
        /// <summary>
        /// A declaration kind shows as its description ("e-Deklaracja", "JPK"...); anything else as
        /// an empty text.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value is DeclarationType ? EnumToDescriptionConverter.PobierzDescription(typeof(DeclarationType).GetField(value.ToString())) : string.Empty;
        }
    }
}
