namespace DostawcaDrukowProject.Interfaces
{
    /// <summary>
    /// Lista tekstów interfejsu dostawcy dokumentów.
    /// </summary>
    public interface IProviderTexts
    {
        /// <summary>
        /// Brak przypisania pliku.
        /// </summary>
        string Error_NoFile { get; }

        /// <summary>
        /// Błąd sprawdzania struktury pliku.
        /// </summary>
        string Error_CheckingFileStructure { get; }

        /// <summary>
        /// Plik powinien mieć nowy format.
        /// </summary>
        string Error_ShouldHaveNewFormat { get; }

        /// <summary>
        /// Błąd tworzenia obiektu paczki.
        /// </summary>
        string Error_Empty_CreatingPackageObject { get; }

        /// <summary>
        /// Brak linku do pobrania dokumentu.
        /// </summary>
        string Error_MissingDocumentLink { get; }
    }
}
