/*
 * Polish messages for contact data: errors for deleting, loading and saving contacts, one
 * validation text, and a header that introduces a list of errors.
 */
namespace BazaKontrahentowProject.Teksty.Bledy
{
    public static class Kontakt
    {
        #region Metody

        public static string UsuwanieDanych
        {
            get
            {
                return "Błąd usuwania danych kontaktowych.";
            }
        }

        public static string PobieranieDanych
        {
            get
            {
                return "Błąd pobierania danych kontaktowych.";
            }
        }

        public static string ZapisDanych
        {
            get
            {
                return "Błąd zapisu danych kontaktowych.";
            }
        }

        /// <summary>
        /// Starts in lowercase with no final period, so it reads as one item in a list of
        /// validation errors rather than as a standalone sentence.
        /// </summary>
        public static string WypelnijPrzynajmniejJednoPole
        {
            get
            {
                return "konieczne jest wypełnienie przynajmniej jednego pola charakteryzującego kontakt";
            }
        }

        /// <summary>
        /// Ends with a colon, which suits it as the intro line that Wspolne.ValidationErrorMessage
        /// places above the bulleted errors.
        /// </summary>
        public static string NaprawBledy
        {
            get
            {
                return "Proszę poprawić wskazane błędy:";
            }
        }

        #endregion Metody
    }
}
