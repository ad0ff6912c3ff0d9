namespace BazaKontrahentowProject.Enums
{
    /// <summary>
    /// Określone tryby działania aplikacji.
    /// </summary>

    public enum TrybyAplikacji
    {
        /// <summary>
        /// Numbering starts at 1, so a default of zero is not a defined mode.
        /// </summary>
        WERYFIKACJA = 1, PODGLAD = 2, WYSYLKA = 3, WYSWIETLENIE_DOKUMENTU = 4,
        UslugaWeb = 5
    };
}
