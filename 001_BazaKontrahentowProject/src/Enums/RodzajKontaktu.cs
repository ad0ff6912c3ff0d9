/*
 * Kind of contact: no data, or sending an e-mail.
 */
using System.ComponentModel;

namespace BazaKontrahentowProject.Enums
{
    public enum RodzajKontaktu
    {
        [Description("brak danych")] BRAK_DANYCH = 0,
        [Description("wysłanie e-mail")] EMAIL_WYSŁANIE_DRUKU = 1
    }
}
