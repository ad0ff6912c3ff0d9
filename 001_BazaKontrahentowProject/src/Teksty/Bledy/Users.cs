/*
 * Gathers Polish error messages for user accounts. They cover password and e-mail handling,
 * account type handling, adding, deleting, loading and saving users, connection failures, and
 * new-password checks. Each property returns a constant literal, so the class holds no state.
 */
namespace BazaKontrahentowProject.Teksty.Bledy
{
    public static class Users
    {
        #region Metody

        public static string PasswordDecriptionFailed
        {
            get { return "Podczas szyfrowywania hasła użytkownika wystąpił błąd."; }
        }

        public static string PasswordEncryptionFailed
        {
            get { return "Podczas odszyfrowywania hasła użytkownika wystąpił błąd."; }
        }

        public static string PasswordCheckCredentialFailed
        {
            get { return "Podczas sprawdzania poprawności hasła użytkownika wystąpił błąd."; }
        }

        public static string AddingUserFailed
        {
            get { return "Podczas tworzenia nowego użytkownika wystąpił błąd."; }
        }

        public static string DeletingUserFailed
        {
            get { return "Podczas usuwania użytkownika wystąpił błąd."; }
        }

        public static string EmptyUser
        {
            get { return "Nie znaleziono użytkownika."; }
        }

        public static string GettingUserInfoFailed
        {
            get { return "Podczas pobierania informacji o użytkownikach wystąpił błąd."; }
        }

        /// <summary>
        /// Unlike Bledy.Connection.ConnectionError, this text also asks the user to try again
        /// later.
        /// </summary>
        public static string ConnectionError
        {
            get { return "Podczas próby połączenia z bazą danych wystąpił błąd. Spróbuj ponownie później."; }
        }

        /// <summary>
        /// Returns the same text as DeletingUserFailed, but as a separate literal, so changing one
        /// does not change the other.
        /// </summary>
        public static string UserDelete
        {
            get { return "Podczas usuwania użytkownika wystąpił błąd."; }
        }

        /// <summary>
        /// Explains a refused user deletion: at least one administrator account with an assigned
        /// e-mail address must remain. UserCantChangeAdminType gives the same reason for refusing
        /// an account type change.
        /// </summary>
        public static string UserCantDeleteAdmin
        {
            get { return "Nie można usunąć użytkownika. W systemie musi znajdować się przynajmniej jeden użytkownik o uprawnieniach administratora i przypisanym adresie e-mail."; }
        }

        public static string UserCantChangeAdminType
        {
            get { return "Nie można zmienić typu konta użytkownika. W systemie musi znajdować się przynajmniej jeden użytkownik o uprawnieniach administratora i przypisanym adresie e-mail."; }
        }

        /// <summary>
        /// This text and the three after it pair decryption and encryption errors for the user's
        /// e-mail address and account type.
        /// </summary>
        public static string EmailDecryptionError
        {
            get { return "Podczas odszyfrowywania adresu e-mail użytkownika pojawił się błąd."; }
        }

        public static string EmailEncryptionError
        {
            get { return "Podczas szyfrowania adresu e-mail użytkownika pojawił się błąd."; }
        }

        public static string AccountTypeDecryptionError
        {
            get { return "Podczas odszyfrowywania typu konta użytkownika pojawił się błąd."; }
        }

        public static string AccountTypeEncryptionError
        {
            get { return "Podczas szyfrowania typou konta użytkownika pojawił się błąd."; }
        }

        public static string DataSave
        {
            get { return "Podczas zapisu danych użytkownika pojawił się błąd."; }
        }

        /// <summary>
        /// Reports an error that occurred while checking a new password.
        /// </summary>
        public static string NewPasswordValidationError
        {
            get { return "Podczas sprawdzania nowego hasła pojawił się błąd."; }
        }

        #endregion Metody
    }
}
