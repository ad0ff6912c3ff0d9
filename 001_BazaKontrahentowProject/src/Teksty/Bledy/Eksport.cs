/*
 * Provides Polish error messages for exporting the subject database: one for an unsupported export
 * format, and one for a failure while generating the output file that asks the user to retry.
 */
namespace BazaKontrahentowProject.Teksty.Bledy
{
    public static class Eksport
    {
        #region Metody

        public static string NieobslugiwanyFormatEksportu
        {
            get
            {
                return "Wybrany format eksportu bazy podmiotów nie jest obsługiwany.";
            }
        }

        public static string ZapisPliku
        {
            get
            {
                return "W trakcie generowania pliku z danymi podmiotów pojawił się błąd. Prosimy spróbować ponowmie.";
            }
        }

        #endregion Metody
    }
}
