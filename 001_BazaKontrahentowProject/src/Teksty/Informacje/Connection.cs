/*
 * Polish success messages for connecting: one confirms that the database server was reached, the
 * other that the database itself was connected.
 */
namespace BazaKontrahentowProject.Teksty.Informacje
{
    public static class Connection
    {
        #region Properties

        public static string ConnectionWithServerSucess
        {
            get { return "Poprawnie połączono z serwerem bazy danych."; }
        }

        public static string ConnectionWithDatabaseSucess
        {
            get { return "Poprawnie połączono z bazą danych."; }
        }

        #endregion Properties
    }
}
