namespace BazaKontrahentowProject.Enums
{
    /// <summary>
    /// Informacja o stosunku wersji bazy danych i aplikacji.
    /// </summary>
    public enum DatabaseVersionDifference
    {
        /// <summary>
        /// Brak informacji o wersji bazy - błąd przy pobraniu.
        /// </summary>
        NO_INFO_ABOUT_DB_VERSION = 0,
        /// <summary>
        /// Wersje są te same - program może zostać uruchomiony.
        /// </summary>
        SAME = 1,
        /// <summary>
        /// Wersja aplikacji jest nowsza - program nie może zostać uruchomiony, należy wykonać aktualizację bazy danych.
        /// </summary>
        APP_VERSION_IS_HIGHER = 2,
        /// <summary>
        /// Wersja bazy danych jest nowsza - program nie może zostać uruchomiony, należy zaktualizować aplikację do nowszej wersji.
        /// </summary>
        DB_VERSION_IS_HIGHER = 3,
        GeneratedDatabaseChecksumDoesNotMatchAssemblyDatabaseChecksum = 4,
        VersionIsNotEqualAndIsNotLowerThanProgramVersion = 5
    }
}
