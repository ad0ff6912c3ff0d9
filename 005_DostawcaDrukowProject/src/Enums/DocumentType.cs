namespace DostawcaDrukowProject.Enums
{
    /// <summary>
    /// Typy pobieranych dokumentów.
    /// </summary>
    public enum DocumentType
    {
        /// <summary>
        /// Nieokreślony.
        /// </summary>
        NONE = 0,

        /// <summary>
        /// Urzędowe Poświadczenie Odbioru.
        /// </summary>
        UPO = 1,

        /// <summary>
        /// Wersja Elektroniczna JPK FA.
        /// </summary>
        JPK_FA = 2,

        /// <summary>
        /// Wersja Elektroniczna JPK PKPiR.
        /// </summary>
        JPK_PKPIR = 3,

        /// <summary>
        /// Wersja Elektroniczna JPK EWP.
        /// </summary>
        JPK_EWP = 4,

        /// <summary>
        /// Urzędowe Poświadczenie Odbioru v7.
        /// </summary>
        UPO_7 = 5,

        /// <summary>
        /// Wersja Elektroniczna JPK EWP v2.
        /// </summary>
        JPK_EWP_2 = 6,
    }
}
