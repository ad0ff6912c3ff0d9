/*
 * WPF converter that picks a brush colour for an AccountStatusKind: green when the account is
 * assigned to the taxpayer, red when it is not, black otherwise.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using BazaKontrahentowProject.Enums;

namespace CheckingVatStatus.AccountsStatus.Converters
{
    public class AccountStatusToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Black is the fallback for any other enum member, a non-AccountStatusKind value,
            // null, or an exception thrown inside the try block.
            SolidColorBrush colorToReturn = new SolidColorBrush(Colors.Black);
            
            try
            {
                if (value is AccountStatusKind kind)
                {
                    switch (kind)
                    {
                        case AccountStatusKind.RACHUNEK_PRZYPISANY_DO_PODATNIKA:
                            colorToReturn = new SolidColorBrush(Colors.Green);
                            break;
                        case AccountStatusKind.RACHUNEK_NIE_JEST_PRZYPISANY_DO_PODATNIKA:
                            colorToReturn = new SolidColorBrush(Colors.Red);
                            break;
                    }
                }
            }
            catch
            {
            }

            return colorToReturn;
        }

        /// <summary>
        /// Returns null, so bindings can only convert from status to colour.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
