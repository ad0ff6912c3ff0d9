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

        /// <summary>
        /// A declaration verified again: the main window's send path skips the mode and form checks.
        /// </summary>
        WeryfikacjaPonowna = 5,

        /// <summary>
        /// The web-service mode that the e-declarations window checks for; no start sets it.
        /// </summary>
        UslugaWeb = 6
    };
}
