using System.ComponentModel;

namespace BazaKontrahentowProject.Enums
{
    /// <summary>
    /// Znaczniki typów kont uzytkownikow
    /// </summary>
    public enum AccountType
    {
        /// <summary>
        /// Names are shown through Description; values 1 and 2 are what AccountTypeEnum is compared
        /// against.
        /// </summary>
        [Description("Użytkownik")]
        /// <summary>
        /// Użytkownik
        /// </summary>
        USER = 1,
        [Description("Administrator")]
        /// <summary>
        /// Administrator
        /// </summary>
        ADMINISTRATOR = 2
    }
}
