namespace BraneTor.ApplicationLogin.Texts
{
    /// <summary>
    /// Titles of the sign-in window's views and of the delete confirmation.
    /// </summary>
    public static class LoginWindowTitle
    {
        public static string WindowTitleLogin { get { return "Logowanie"; } }
        public static string WindowTitleNewUser { get { return "Nowe konto użytkownika"; } }
        public static string WindowTitleEditUser { get { return "Edycja konta użytkownika"; } }
        public static string WindowTitleDeleteUser { get { return "Usuwanie konta użytkownika"; } }
        public static string ConfirmDelete { get { return "Czy na pewno usunąć konto użytkownika?"; } }
    }

    /// <summary>
    /// General texts of the account screens.
    /// </summary>
    public static class LoginTextsGeneral
    {
        public static string Error { get { return "Błąd"; } }
    }

    /// <summary>
    /// Information texts of the account screens.
    /// </summary>
    public static class LoginTextsInformations
    {
        public static string UserDataSaved { get { return "Dane użytkownika zostały zapisane."; } }
        public static string SetAdminTypeForUser { get { return "Czy nadać temu użytkownikowi uprawnienia administratora?"; } }
    }
}
