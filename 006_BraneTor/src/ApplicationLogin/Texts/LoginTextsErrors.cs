/*
 * Polish validation and login error messages. The class is abstract and has only static members,
 * so it is never instantiated, only read through its type name.
 */
namespace BraneTor.ApplicationLogin.Texts
{
    public abstract class LoginTextsErrors
    {
        public static string UserNameEmpty { get { return "Nazwa użytkownika jest pusta."; } }
        public static string UserNotFound{ get { return "Użytkownik nie został odnaleziony."; } }
        /// <summary>
        /// This expression-bodied property behaves the same as the block getters around it.
        /// </summary>
        public static string UserEditFailed => "Nie udało się odczytać konta użytkownika do edycji.";
        public static string EmailEmpty { get { return "Adres e-mail jest pusty."; } }
        public static string EmailRepeatEmpty { get { return "Powtórzony adres e-mail jest pusty."; } }
        public static string PasswordEmpty { get { return "Hasło jest puste."; } }
        public static string RepeatedPasswordEmpty { get { return "Powtórzone hasło jest puste."; } }
        public static string AccountTypeNotDefined { get { return "Pole typ konta nie jest zaznaczone."; } }
        public static string EmailWrongFormat { get { return "Pole e-mail jest w nieprawidłowym formacie."; } }
        public static string PasswordsNotTheSame { get { return "Hasło i powtórzone hasło nie zgadzają się."; } }
        public static string EmailsNotTheSame { get { return "Adres e-mail i powtórzony adres e-mail nie zgadzają się."; } }
        public static string LoginFailes { get { return "Nie udało się zalogować, spróbuj ponownie."; } }
        /// <summary>
        /// The literal ends with a conjunction followed by a space, so it reads as the first part
        /// of a longer message.
        /// </summary>
        public static string CredentialsFails { get { return "Podałeś nieprawidłową nazwę użytkownika lub hasło lub "; } }
        /// <summary>
        /// A method rather than a property because it quotes the given name, e.g. "abc" gives '…:
        /// 'abc' już istnieje.'; a null name concatenates as empty quotes.
        /// </summary>
        public static string UserAlreadyExist(string userName) { return "Użytkownik o takiej nazwie: '" + userName + "' już istnieje."; }

        public static string UserWithEmailAlreadyExist { get { return "Użytkownik z takim adresem e-mail już istnieje."; } }

    }
}
