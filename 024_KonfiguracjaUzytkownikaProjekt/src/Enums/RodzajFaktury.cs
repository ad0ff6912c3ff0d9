/*
 * Invoice kinds for filtering; numbering starts at 1, and FakturaFiltr's constructor selects VAT.
 */
using System.ComponentModel;

namespace KonfiguracjaUzytkownikaProjekt.Enums
{
    /// <summary>
    /// Dostępne rodzaje faktury do wyboru
    /// </summary>
    public enum RodzajFaktury
    {
        [Description("VAT")]
        VAT = 1,

        [Description("Korekta")]
        KOREKTA = 2,

        [Description("Zaliczka")]
        ZAL = 3,

        /// <summary>
        /// POZ is labelled as other.
        /// </summary>
        [Description("Inny")]
        POZ = 4
    }
}
