using StatusOperacji;
using System;

namespace BazaKontrahentowProject.DatabaseUpdater
{
    /// <summary>
    /// Zapewnia informację na temat wersji bazy danych z biblioteki.
    /// </summary>
    public class DatabaseVersionFromAssemblyGetter : IDatabaseVersionFromAssemblyGetter
    {
        /// <summary>
        /// Zwraca informację na temat wersji bazy danych z biblioteki.
        /// </summary>
        /// <param name="version">Wersja bazy danych.</param>
        /// <remarks>Informacja zaczerpnięta z biblioteki BazaKontrahentowProject na podstawie wersji tej biblioteki.</remarks>
        /// <returns><see cref="Status"/> - informacja o wystąpieniu problemów z odczytaniem wersji z biblioteki lub formacie wersji bazy.</returns>
        public Status GetVersion(out Version version)
        {
            // Stays successful when the assembly version is empty, in which case version is null.
            var operationStatus = new Status(true);
            version = null;
            #region Odczyt informacji o wersji bazy z biblioteki
            //Informacja zaczerpnięta z biblioteki BazaKontrahentowProject.
            var appVersion = typeof(Entities.Settings).Assembly.GetName().Version.ToString(); 
            #endregion
            // The database version is taken from this assembly's version, so raising the assembly
            // version also raises the expected database version.
            if (!string.IsNullOrEmpty(appVersion))
            {
                //Sprawdzenie formatu informacji o wersji.
                operationStatus.Success = Version.TryParse(appVersion, out version);
                // The message quotes the text that failed to parse.
                if (!operationStatus.Success)
                {
                    operationStatus.Message = $"DatabaseVersionFromAssemblyGetter: Nieprawidłowy format wersji bazy danych ({appVersion}).";
                }
            }
            return operationStatus;
        }

    }
}
