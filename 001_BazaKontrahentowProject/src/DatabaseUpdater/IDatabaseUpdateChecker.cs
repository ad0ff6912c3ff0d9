using StatusOperacji;
using System;

namespace BazaKontrahentowProject.DatabaseUpdater
{
    /// <summary>
    /// Compares the program's and the database's versions to decide whether start-up may go on.
    /// </summary>
    public interface IDatabaseUpdateChecker
    {
        /// <summary>
        /// The database version found during the check.
        /// </summary>
        Version DatabaseVersion { get; }

        /// <summary>
        /// Sprawdza, czy wystąpiła różnica w wersjach bazy bazy danych i czy można kontynuować na tej podstawie.
        /// </summary>
        /// <param name="canContinue">
        /// <para><c>true</c> - jeżeli uruchomienie programu jest uprawnione;</para>
        /// <para><c>false</c> - jeżeli należy przerwać, mogła wystąpić awaria lub wymagana jest aktualizacja do nowszej wersji programu.</para>
        /// </param>
        /// <returns><see cref="Status"/> - obiekt z informacjami o wystąpieniu/braku problemów podczas operacji.</returns>
        Status DatabaseVersionsUpdateCheck(out bool canContinue);
    }
}
