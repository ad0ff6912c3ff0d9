using System.ComponentModel;

namespace KonfiguracjaUzytkownikaProjekt.Enums
{
    /// <summary>
    /// Dostępne rodzaje uwierzytelniania
    /// Istniej tylko normalne dla kont W@P (inne sposoby uwierzytelnienia tj. MS-CHAP NTLM raczej nie są wspierane)
    /// </summary>
    public enum PocztaTrybyUwierzytelniania
    {
        /// <summary>
        /// With this mode no user name or password is meant to be used. This is the default in
        /// KonfiguracjaSmtp.
        /// </summary>
        [Description("bez uwierzytelniania")]
        BEZ_UWIERZYTELNIANIA,

        /// <summary>
        /// Normalne hasło jak przy odbieraniu poczty za pomocą IMAP/POP3
        /// </summary>
        [Description("hasło")]
        NORMALNE_HASŁO
    }
}
