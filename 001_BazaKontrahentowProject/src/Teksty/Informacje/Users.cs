/*
 * Informational user-account texts: a notice that a user being deleted has stale data, and a
 * confirmation of a password change.
 */
namespace BazaKontrahentowProject.Teksty.Informacje
{
    public static class Users
    {
        #region Metody

        public static string UserDeleteOldData
        {
            get { return "Dane usuwanego użytkownika zostały zmienione przez innego użytkownika bazy danych. Tabela z listą użytkowników zostanie zaktualizowana."; }
        }

        /// <summary>
        /// userName is concatenated as given, so the text names exactly that string, and a null
        /// name leaves two spaces where the name would be.
        /// </summary>
        public static string UserPasswordChanged(string userName)
        {
            return "Hasło użytkownika " + userName + " zostało zmienione."; 
        }

        #endregion Metody
    }
}
