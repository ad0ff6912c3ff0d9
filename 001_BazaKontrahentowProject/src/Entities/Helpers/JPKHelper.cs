using BazaKontrahentowProject.Entities.Helpers;

namespace BazaKontrahentowProject.Entities.Helpers
{
    /// <summary>
    /// Scales amounts by a power of ten between the stored form and the form written to tax-office
    /// files.
    /// </summary>
    public static class JPKHelper
    {
        /// <summary>
        /// Konwertuje wartość zwróconą przez aplikację na taką którą będzie uznawał urząd skarboby. Jeżeli dany numer kwoty posiada mniej cyfr po przecinku to wartość pozostanie bez zmian. 
        /// Przykładowo aplikacja zwróci za kwotę 100.56 wartość 1005600000, a urząd może przyjąć wartość 1005600000 z dokładnością do liczby po przecinku. 
        /// Dla wszystkich wartości nie posiadających liczby po przecinku wartość pozostanie bez zmian.
        /// </summary>
        /// <param name="value">Wartość do konwersji.</param>
        /// <param name="numberOfDigitsAfterSeparator">Ilość cyfr po przecinku</param>
        /// <returns>Skonwertowana wartość.</returns>
        public static decimal? ValueConverterGet(decimal? value, int numberOfDigitsAfterSeparator)
        {
            if (value != null)
            {
                // With 2 digits the factor is 100, so 100560 becomes 1005.6; with 0 or 1 digits
                // the factor is 1 and the value is returned unchanged.
                var applicationReturnValueNumberOfNumbersAfterDecimalAdded = ValueConverter(numberOfDigitsAfterSeparator);
                return value / applicationReturnValueNumberOfNumbersAfterDecimalAdded;
            }
            else
            {
                return value;
            }
        }

        /// <summary>
        /// Konwertuje wartość zwróconą z bazy danych na taką którą będzie uznawała aplikacja. Jeżeli dany numer kwoty posiada mniej cyfr po przecinku to wartość pozostanie bez zmian. 
        /// Przykładowo aplikacja zwróci za kwotę 100.56 wartość 1005600000, a urząd może przyjąć wartość 1005600000 z dokładnością do liczby po przecinku. 
        /// Dla wszystkich wartości nie posiadających liczby po przecinku wartość pozostanie bez zmian.
        /// </summary>
        /// <param name="value">Wartość do konwersji.</param>
        /// <param name="numberOfDigitsAfterSeparator">Ilość cyfr po przecinku</param>
        /// <returns>Skonwertowana wartość.</returns>
        public static decimal? ValueConverterSet(decimal? value, int numberOfDigitsAfterSeparator)
        {
            // The inverse of ValueConverterGet for the same digit count; for example 100.56 with 2
            // digits becomes 10056.
            if (value != null)
            {
                var applicationReturnValueNumberOfNumbersAfterDecimalAdded = ValueConverter(numberOfDigitsAfterSeparator);
                return value * applicationReturnValueNumberOfNumbersAfterDecimalAdded;
            }
            else
            {
                return value;
            }
        }


        private static int ValueConverter(int numberOfDigitsAfterSeparator)
        {
            int applicationReturnValueNumberOfNumbersAfterDecimalAdded = 1;
            // Only 2 to 9 digits scale; 0, 1, negative and 10 or more give 1. The upper limit
            // keeps 10^9 within int, since 10^10 would overflow.
            if (numberOfDigitsAfterSeparator > 1 && numberOfDigitsAfterSeparator < 10)
            {
                for (int i = 0; i < numberOfDigitsAfterSeparator; i++)
                {
                    applicationReturnValueNumberOfNumbersAfterDecimalAdded = applicationReturnValueNumberOfNumbersAfterDecimalAdded * 10;
                }
            }

            return applicationReturnValueNumberOfNumbersAfterDecimalAdded;
        }
    }
}
