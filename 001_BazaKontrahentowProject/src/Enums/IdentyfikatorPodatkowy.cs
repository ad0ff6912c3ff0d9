/*
 * Lists tax identifier kinds, each with a Description label and a Kolejnosc order number.
 */
namespace BazaKontrahentowProject.Enums
{
    using KolejnoscAttributeProject;
    using System.ComponentModel;

    public enum IdentyfikatorPodatkowy
    {
        /// <summary>
        /// The placeholder has a single-space label and comes first.
        /// </summary>
        [Description(" ")]
        [Kolejnosc(0)]
        BRAK_DANYCH,

        [Description("NIP")]
        [Kolejnosc(1)]
        NIP,

        [Description("PESEL")]
        [Kolejnosc(2)]
        PESEL
    }
}
