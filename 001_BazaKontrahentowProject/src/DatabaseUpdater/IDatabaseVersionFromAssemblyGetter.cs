using StatusOperacji;
using System;

namespace BazaKontrahentowProject.DatabaseUpdater
{
    /// <summary>
    /// Zapewnia informację na temat wersji bazy danych z biblioteki.
    /// </summary>
    public interface IDatabaseVersionFromAssemblyGetter
    {
        /// <summary>
        /// Zwraca informację na temat wersji bazy danych z biblioteki.
        /// </summary>
        /// <param name="version">Wersja bazy danych.</param>
        /// <returns><see cref="Status"/> - informacja o wystąpieniu problemów z odczytaniem wersji z biblioteki lub formacie wersji bazy.</returns>
        Status GetVersion(out Version version);
    }
}
