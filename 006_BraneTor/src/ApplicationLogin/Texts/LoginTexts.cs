/*
 * Polish interface labels and messages for the login, account, password-reset and login-reminder
 * views, exposed as read-only static properties. Each getter returns a literal, except the
 * reminder step titles, which return the matching password-reset properties.
 */
using System;

namespace BraneTor.ApplicationLogin.Texts
{
    public static class LoginTexts
    {
        public static string Login { get { return "Login"; } }
        
        public static string Email { get { return "Adres e-mail"; } }
        public static string EmailRepeat { get { return "Powtórzony adres e-mail"; } }
        public static string Type { get { return "Typ"; } }

        public static string Password { get { return "Hasło"; } }
        public static string PasswordNew { get { return "Nowe hasło"; } }

        public static string EmailNew { get { return "Nowy adres e-mail"; } }
        public static string PasswordRepeat { get { return "Powtórzone hasło"; } }

        public static string ButtonLogin { get { return "Zaloguj"; } }
        public static string ButtonCancel { get { return "Wstecz"; } }
        public static string ButtonCreate { get { return "Utwórz konto"; } }
        public static string ButtonSaveNewPassword { get { return "Zapisz nowe hasło"; } }
        public static string ButtonSave { get { return "Zapisz"; } }
        public static string ButtonDelete { get { return "Usuń"; } }

        public static string PswdResetStep1 { get { return "Pobranie klucza"; } }
        public static string LoginReminderStep1 { get { return PswdResetStep1; } }
        public static string PswdResetStep2 { get { return "Wysłanie klucza na podany adres"; } }
        public static string LoginReminderStep2 { get { return PswdResetStep2; } }
        public static string PswdResetStep3 { get { return "Zmiana hasła"; } }
        /// <summary>
        /// This and UserNameSendNotFound are the two outcome messages of the user-name reminder.
        /// </summary>
        public static string UserNameSend { get { return "Na podany adres e-mail została wysłana lista nazw użytkowników o zbliżonym adresie."; } }
        public static string UserNameSendNotFound { get { return "Nie znaleziono użytkownika na podany adres."; } }

        public static string PswdResetStep1DescriptionPart1 { get { return "Aby uzyskać możliwość zmiany hasła wpisz Nazwę użytkownika, następnie wygeneruj i skopiuj klucz."; } }
        /// <summary>
        /// This holds the same literal as PswdResetStep2Description but does not reference it, so
        /// editing one leaves the other unchanged.
        /// </summary>
        public static string LoginReminderStep2Description { get { return "Uwaga! Jeżeli Twój adres e-mail jest zdefiniowany w więcej niż jednym koncie, do każdego z nich zostanie wysłany ten sam klucz do zmiany hasła."; } }
        /// <summary>
        /// Contains a {0} placeholder meant for string.Format; shown as it is, the braces appear
        /// literally instead of an address.
        /// </summary>
        public static string PswdResetStep1DescriptionPart2 { get { return "Następnie wejdź na adres {0} i wklej adres skopiowany adres e-mail i klucz do apliakcji."; } }
        public static string PswdResetStep2Description { get { return "Uwaga! Jeżeli Twój adres e-mail jest zdefiniowany w więcej niż jednym koncie, do każdego z nich zostanie wysłany ten sam klucz do zmiany hasła.";
            } }
        public static string ButtonGenerateKey { get { return "Generuj klucz"; } }
        public static string ButtonRemindUserName { get { return "Przypomnij nazwę"; } }
        public static string TextBlockCopyKey { get { return "Skopij wygenerowany klucz"; } }
        public static string TextBlockEmail { get { return "Podaj adres e-mail dla podanej nazwy użytkownika"; } }
        public static string LoginReminderStep1Description { get { return "Jeżeli zapomniałeś/-aś login, podaj adres e-mail. Zostanie wysłana lista zarejestrowanych nazw użytkowników o zbliżonie adresie e-mail."; } }
        /// <summary>
        /// The trailing space lets the account name be appended directly after the label.
        /// </summary>
        public static string TextBlockCurrentAccount{ get { return "Bieżące konto: "; } }
        public static string CheckBoxRememberMe { get { return "Zapamiętaj mnie"; } } 
    }
}
