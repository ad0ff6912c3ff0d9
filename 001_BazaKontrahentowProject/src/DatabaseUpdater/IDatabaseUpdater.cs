namespace BazaKontrahentowProject.DatabaseUpdater
{
    /// <summary>
    /// Zapewnia możliwość sprawdzenia i aktualizacji bazy danych.
    /// </summary>
    public interface IDatabaseUpdater: IDatabaseUpdateChecker
    {
        /// <summary>
        /// Załączenie okna informującego o błędzie sprawdzania wersji bazy i aplikacji.
        /// </summary>
        /// <param name="error">Info o błędzie.</param>
        /// <param name="details">Jak najwięcej informacji diagnostycznych.</param>
        void ShowWindowWithCheckingVersionError(string error, string details);
    }
}
