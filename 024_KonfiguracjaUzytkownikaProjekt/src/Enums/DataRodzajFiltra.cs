using System.ComponentModel;

namespace KonfiguracjaUzytkownikaProjekt.Enums
{
    /// <summary>
    /// Słownik rodzajów filtrów dla daty
    /// </summary>
    public enum DataRodzajFiltra
    {
        /// <summary>
        /// Określa filtrowanie pomiędzy wartościami
        /// </summary>
        [Description("pomiędzy")]
        POMIEDZY = 1,

        /// <summary>
        /// Określa filtrowanie dokładną wartością
        /// </summary>
        [Description("równa się")]
        ROWNA_SIE = 2,

        /// <summary>
        /// Filtruje od dokumentów z obecnego miesiąca
        /// </summary>
        [Description("obecny miesiąc")]
        OBECNY_MIESIAC = 3,

        /// <summary>
        /// Filtruje dokumenty z poprzedniego miesiąca
        /// </summary>
        [Description("poprzedni miesiąc")]
        POPRZEDNI_MIESIAC = 4,

        /// <summary>
        /// Filtruje dokumenty z obecnego roku
        /// </summary>
        [Description("obecny rok")]
        OBECNY_ROK = 5,
    }
}
