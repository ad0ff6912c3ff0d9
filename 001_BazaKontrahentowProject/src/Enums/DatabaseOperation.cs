namespace BazaKontrahentowProject.Enums
{
    /// <summary>
    /// Wartości określające, jaka operacja z użyciem bazy danych jest / będzie wykonywana.
    /// </summary>
    public enum DatabaseOperation
    {
        /// <summary>
        /// Brak operacji.
        /// </summary>
        NONE = 0,
        /// <summary>
        /// Operacja backup bazy danych.
        /// </summary>
        BACKUP = 1,
        /// <summary>
        /// Import bazy danych.
        /// </summary>
        IMPORT = 2
    }
}
