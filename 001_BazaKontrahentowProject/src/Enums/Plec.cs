/*
 * Sex of a person, with Polish display texts. Each member also carries a Kolejnosc number separate
 * from its value.
 */
using KolejnoscAttributeProject;
using System.ComponentModel;

namespace BazaKontrahentowProject.Enums
{
    public enum Plec
    {
        [Description(" "), Kolejnosc(-1)]
        BRAK_DANYCH = 0,
        [Description("kobieta"), Kolejnosc(0)]
        KOBIETA = 1,
        [Description("mężczyzna"), Kolejnosc(1)]
        MEZCZYZNA = 2,
    }
}
