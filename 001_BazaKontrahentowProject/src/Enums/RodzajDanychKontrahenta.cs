/*
 * Kind of contractor data, with Polish display texts: none, contractor data, contact data, or
 * relations.
 */
using System.ComponentModel;

namespace BazaKontrahentowProject.Enums
{
    public enum RodzajDanychKontrahenta
    {
        [Description(" ")] BRAK_INFORMACJI = 0,
        [Description("dane kontrahenta")] DANE_KONTRAHENTA = 1,
        [Description("dane kontaktowe")] DANE_KONTAKTOWE = 2,
        [Description("relacje")] RELACJE = 3
    }
}
