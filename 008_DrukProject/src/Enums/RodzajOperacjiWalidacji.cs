namespace DrukProject.Enums
{
    /// <summary>
    /// Używane do takkich celów jak
    /// spr czy wszystkie wymagane pola zostały
    /// wypełnione
    /// </summary>
    public enum RodzajOperacjiWalidacji
    {
        /// <summary>
        /// No validation is run for this operation.
        /// </summary>
        BRAK,
        /// <summary>
        /// Validation run before the form is printed.
        /// </summary>
        DRUKOWANIE,
        /// <summary>
        /// Validation run before sending as an electronic declaration.
        /// </summary>
        EDEKLARACJE
    }
}
