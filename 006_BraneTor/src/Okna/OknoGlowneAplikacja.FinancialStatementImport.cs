/*
 * Runs a financial-statement data import for the current package and reports the outcome in an
 * import window through a status logger. The window may close once the import ends or throws, and
 * a success or error summary follows.
 */
using System;
using System.ComponentModel;
using System.Windows;
using ApplicationUpdateChecker.Interfaces;
using DostawcaDrukowProject.FormsManager.Reload;
using DostawcaDrukowProject.Interfaces;
using BraneTor.FinancialStatements.Import;
using DrukProject.Import;
using Nordazo.AktywacjaAplikacji;
using WzoryDrukowMechanizmy.Loggers;
using TekstyImportu = ElectronicFinancialStatements.Texts.ElectronicFinancialStatements;
namespace BraneTor.Okna
{
	public partial class OknoGlowneAplikacja : Window, IPackageFormReloader, IPackageStoreDeclarationId, IAktualizacjaCheckWindow, IActivationProcessWatcher, IPackageFormsProvider, INotifyPropertyChanged
	{
        /// <summary>
        /// Because this is async void, the caller cannot await it, so import exceptions are caught
        /// here and logged.
        /// </summary>
        private async void ImportujDaneSprawozdania(Importer importer, ParametryPrzenoszeniaDanych parametryPrzenoszenia, TextBlockStatusLogger logger, dynamic oknoImportu)
        {
            try
            {
                await importer.Import(AktualnyPakiet, DostawcaDrukow, _aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaAktywna, parametryPrzenoszenia, logger);
                oknoImportu.AllowToClose = true;
            }
            catch (Exception ex)
            {
                // Closing is allowed on failure too, not only after a successful import.
                oknoImportu.AllowToClose = true;
                logger.Log(false, ex.Message);
            }
            // The summary follows the logger's error flag rather than the catch, so any error
            // recorded during the import selects the error summary.
            if (logger.ThereWasError)
            {
                logger.LogSummaryMessage(false, TekstyImportu.ErrorSummaryAfterImportingData);
            }
            else
            {
                logger.LogSummaryMessage(true, TekstyImportu.ImportZostalZakonczony);
            }
        }
    }
}
