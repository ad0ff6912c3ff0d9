/*
 * Whether a dictionary entry is shown by its value or by its code.
 */
using System.ComponentModel;

namespace BazaKontrahentowProject.Enums
{
    public enum SposobyWyswietlaniaSlownika
    {
        [Description("Wartość")] WARTOSC = 0,
        [Description("Kod")] KOD = 1
    }
}
