using ExceptionExtensionProject;
using KonfiguracjaUzytkownikaProjekt;
using StatusOperacji;
using System;
using System.IO;

namespace BazaKontrahentowProject.DatabaseUpdater
{
    /// <summary>
    /// Zapewnia informację na temat wersji bazy danych jaką zawiera baza danych.
    /// </summary>
    public class DatabaseVersionFromDatabaseGetter : IDatabaseVersionFromDatabaseGetter
    {
        /// <summary>
        /// Konfiguracja połączenia do bazy danych.
        /// </summary>
        private readonly KonfiguracjaBazyDanych databaseConfiguration;

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="databaseConfiguration">Konfiguracja bazy danych.</param>
        public DatabaseVersionFromDatabaseGetter(KonfiguracjaBazyDanych databaseConfiguration)
        {
            // Used to pick the database type and to read the version.
            this.databaseConfiguration = databaseConfiguration;
        }

        /// <summary>
        /// Sprawdza, czy docelowa baza danych jest plikiem lokalnym.
        /// </summary>
        /// <remarks>
        /// Plikiem lokalnym jest plik bazy SQLite.
        /// </remarks>
        /// <returns><c>true</c> - jeżeli docelowa baza danych jest plikiem lokalnym, <c>false</c> - w przeciwnych przypadkach.</returns>
        public bool DatabaseIsInLocalFile() => databaseConfiguration.DatabaseType != KonfiguracjaUzytkownikaProjekt.Enums.DatabaseTypes.REMOTE_SERVER_DB;

        /// <summary>
        /// Sprawdza, czy plik docelowej bazy danych istnieje.
        /// </summary>
        /// <returns><c>true</c> - jeżeli plik bazy danych istnieje, <c>false</c> - w przeciwnych przypadkach.</returns>
        public bool DatabaseLocalFileExists() => File.Exists(WzoryDrukowUstawienia.Ustawienia.PlikBazaKontrahenciPelnaSciezka);

        /// <summary>
        /// Zwraca informację na temat wersji bazy danych z pliku (plik bazy danych przy używaniu bazy MariaDB).
        /// </summary>
        /// <param name="version">Wersja bazy danych.</param>
        /// <returns><see cref="Status"/> - informacja o wystąpieniu problemów z odczytaniem wersji bazy danych.</returns>
        public Status GetVersion(out Version version)
        {
            // Stays null when the read fails, when the value is empty or when the stored version
            // is "1".
            version = null;

            // A local database file that does not exist yet is a new database: it has the initial version,
            // which the updater records (and so makes the file) without upgrading.
            if (DatabaseIsInLocalFile() && !DatabaseLocalFileExists())
            {
                version = Entities.Helpers.SettingsHelper.InitialDatabaseVersion;
                return new Status(true);
            }

            //Odczyt wersji bazy danych.
            var operationStatus = DatabaseHelper.GetDatabaseVersion(out var appDatabaseVersion, this.databaseConfiguration);
            // A stored value of "1" is not parsed, so it leaves version null with Success still
            // true, the same result as an empty value.
            if (operationStatus.Success && !string.IsNullOrEmpty(appDatabaseVersion) && appDatabaseVersion != "1")
            {
                //Sprawdzenie formatu informacji o wersji.
                operationStatus.Success = Version.TryParse(appDatabaseVersion, out version);
                // Failure here overrides the success of the read, and the message shows the text
                // that could not be parsed.
                if (!operationStatus.Success)
                {
                    operationStatus.Message = $"{nameof(DatabaseVersionFromDatabaseGetter)}: Nieprawidłowy format wersji bazy danych ({appDatabaseVersion}).";
                }
            }
            return operationStatus;
        }
    }
}
