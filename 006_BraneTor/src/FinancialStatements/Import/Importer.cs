/*
 * Defines the base for importers that load a source file into destination forms, plus static
 * checks that decide which source formats are allowed. Both checks find the package's main form
 * through the forms provider and read one flag from its electronic financial statements. Either
 * check returns false at any missing step. The filter builder takes the 2017 answer to widen the
 * file dialog filter. Subclasses supply the asynchronous import itself.
 */
using System.Threading.Tasks;
using DostawcaDrukowDruki.Entities;
using DostawcaDrukowProject.Entities;
using DrukProject;
using DrukProject.ElectronicFinancialStatements;
using DrukProject.Entities.Package;
using DrukProject.Helpers;
using DrukProject.Import;
using DrukProject.Interfejsy;
using WzoryDrukowUstawienia;

namespace BraneTor.FinancialStatements.Import
{
    public abstract class Importer
    {
        public string ImportSourceFilePath { get; }

        protected Importer(string importSourceFilePath)
        {
            ImportSourceFilePath = importSourceFilePath;
        }

        public static bool CanImportFromBilansNordazo2017(DostawcaDrukowDruki.Entities.DostawcaDrukowDruki formsProvider, DrukProject.Entities.Package.Package package)
        {
            if (formsProvider == null || package == null)
                return false;
            var mainForm = package.GetMainForm();
            if (mainForm == null)
                return false;
            // Looks up the opened form by the main form's id; a missing entry gives null, so the
            // method returns false.
            var otwartyDruk = formsProvider.DrukPobierz(mainForm.Id);
            object druk = otwartyDruk != null ? otwartyDruk.Druk : null;
            // The cast assumes the provider holds a Druk; any other type throws
            // InvalidCastException instead of returning false.
            var eFinancialStatements = druk != null ? ((DrukProject.Druk) druk).ElectronicFinancialStatements : null;
            if (eFinancialStatements == null)
                return false;
            return eFinancialStatements.AllowToImportDataFromBilansNordazo2017;
        }

        /// <summary>
        /// Uses the same lookup chain as the 2017 check, differing only in the flag read at the
        /// end.
        /// </summary>
        public static bool CanImportFromNordazoFormat(DostawcaDrukowDruki.Entities.DostawcaDrukowDruki formsProvider, DrukProject.Entities.Package.Package package)
        {
            if (formsProvider == null || package == null)
                return false;
            var mainForm = package.GetMainForm();
            if (mainForm == null)
                return false;
            var otwartyDruk = formsProvider.DrukPobierz(mainForm.Id);
            object druk = otwartyDruk != null ? otwartyDruk.Druk : null;
            var eFinancialStatements = druk != null ? ((DrukProject.Druk) druk).ElectronicFinancialStatements : null;
            if (eFinancialStatements == null)
                return false;
            return eFinancialStatements.AllowToImportDataFromNordazoFormat;
        }

        public static string GenerateImportWindowFilesFilter(bool canImportFromBilansNordazo2017)
        {
            var filesFilter = string.Format(Komunikaty_pl_PL.ZapisPliku_NazwaZDomyslnymRozszerzeniem, Ustawienia.DrukRozszerzenieOpis, Ustawienia.DrukRozszerzenie);
            // When 2017 statements are allowed, the default filter string is embedded in a larger
            // template that also lists the 2017 extension, so both entries appear.
            if (canImportFromBilansNordazo2017)
                filesFilter = string.Format(Komunikaty_pl_PL.ZapisPliku_NazwaZDomyslnymiRozszerzeniami, Komunikaty_pl_PL.ZapisPliku_SprawozdanieFinansowe2017, Ustawienia.DrukRozszerzenie, Ustawienia.Sprawozdanie2017Rozszerzenie, filesFilter, Ustawienia.Sprawozdanie2017RozszerzenieOpis, Ustawienia.Sprawozdanie2017Rozszerzenie);
            return filesFilter;
        }

        public abstract System.Threading.Tasks.Task Import(IGeneralFormsContainer destinationFormsContainer, DostawcaDrukowDruki.Entities.DostawcaDrukowDruki destinationFormsProvider, bool licenseIsCommercial, ParametryPrzenoszeniaDanych parametryPrzenoszenia, StatusOperacji.Interfaces.IStatusLoggerWithSummary logger);

        public abstract bool AskBilansImportOption { get; }
    }
}
