/*
 * Lists the sending states of a document, each paired with a Polish display label in a Description
 * attribute.
 */
namespace BazaKontrahentowProject.Enums
{
    using System.ComponentModel;

    /// <summary>
    /// Statusy dokumentu wysłanego do e-deklaracji.
    /// </summary>
    public enum DocumentStatus
    {
        /// <summary>
        /// No member sets a value, so BRAK_DANYCH is 0, and its label means all statuses.
        /// </summary>
        [Description("Wszystkie statusy")]
        BRAK_DANYCH,

        [Description("Nie wysłano")]
        NIEWYSLANY,

        [Description("Wysłano")]
        WYSLANY,

        [Description("Pobrano UPO")]
        POBRANO_UPO,

        [Description("Nie pobrano UPO")]
        NIE_POBRANO_UPO
    }
}
