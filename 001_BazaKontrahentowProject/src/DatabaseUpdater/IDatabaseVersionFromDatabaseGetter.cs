using StatusOperacji;
using System;

namespace BazaKontrahentowProject.DatabaseUpdater
{
    /// <summary>
    /// Zapewnia informację na temat wersji bazy danych jaką zawiera baza danych.
    /// </summary>
    public interface IDatabaseVersionFromDatabaseGetter
    {
        /// <summary>
        /// Zwraca informację na temat wersji bazy danych z pliku (plik bazy danych przy używaniu bazy MariaDB).
        /// </summary>
        /// <param name="version">Wersja bazy danych.</param>
        /// <returns><see cref="Status"/> - informacja o wystąpieniu problemów z odczytaniem wersji bazy danych.</returns>
        Status GetVersion(out Version version);

        /// <summary>
        /// Sprawdza, czy docelowa baza danych jest plikiem lokalnym.
        /// </summary>
        /// <remarks>
        /// Plikiem lokalnym jest plik bazy SQLite.
        /// </remarks>
        /// <returns><c>true</c> - jeżeli docelowa baza danych jest plikiem lokalnym, <c>false</c> - w przeciwnych przypadkach.</returns>
        bool DatabaseIsInLocalFile();

        /// <summary>
        /// Sprawdza, czy plik docelowej bazy danych istnieje.
        /// </summary>
        /// <returns><c>true</c> - jeżeli plik bazy danych istnieje, <c>false</c> - w przeciwnych przypadkach.</returns>
        bool DatabaseLocalFileExists();
    }
}
