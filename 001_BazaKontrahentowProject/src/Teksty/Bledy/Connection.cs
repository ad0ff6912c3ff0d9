/*
 * Holds the Polish user-facing message shown when an attempt to connect to the database fails.
 */
namespace BazaKontrahentowProject.Teksty.Bledy
{
    public static class Connection
    {
        #region Properties

        public static string ConnectionError
        {
            get { return "Podczas połączenia z bazą danych wystąpił błąd."; }
        }

        #endregion Properties
    }
}
