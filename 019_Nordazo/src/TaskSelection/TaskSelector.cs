
/*
 * Builds the cleanup task for one run from parsed command-line options. The application id, name
 * and version are wrapped in an application-info object. The operation is compared with two
 * resource strings to choose a financial-statement task or a JPK task. Each task gets a converter
 * built from fresh downloaders, a forms manager, a package saver, a reloader with empty logic and
 * operation-specific messages. Both converters also receive a flag saying whether the
 * application's commercial activation is active when the task is created.
 */
namespace TaskSelection
{
    abstract class TaskSelector
    {
        public static FolderCleaning.CleanupTaskBase SelectTask(CommandLineOptions.RunOptions appData)
        {
            // The id is cast to the enum without range checks, but System.Version throws if the
            // version string is not a valid version.
            DostawcaDrukowProject.Calculations.Helpers.ApplicationInfo applicationInfo = new DostawcaDrukowProject.Calculations.Helpers.ApplicationInfo((DrukProject.Enums.AplikacjeWykorzystujaceDruki)appData.ApplicationId, appData.ApplicationName, new System.Version(appData.ApplicationVersion));

            // The == operator compares strings case-sensitively, so an operation that differs only
            // in letter case matches neither branch.
            if (appData.Operation == I347iuanIROyxfqhW6.ResourceStrings.AKfcYH91Vg(0))
            {
                return new FinancialStatements.FinancialStatementTask(CreateFinancialStatementConverter(applicationInfo));
            }

            if (appData.Operation == I347iuanIROyxfqhW6.ResourceStrings.AKfcYH91Vg(72))
            {
                return new JpkConverters.JpkTask(CreateJpkConverter(applicationInfo));
            }

            // Null means the operation is unrecognised, and callers must handle it.
            return null;
        }

        internal static PelraVia.FinancialStatement.Tools.XmlConverter.FinancialStatementXmlIntoNordazoConverter CreateFinancialStatementConverter(DostawcaDrukowProject.Calculations.Helpers.ApplicationInfo applicationInfo)
        {
            // The activation flag is computed once, here, through GetAppId and CheckActivation. It
            // ends in the same IsApplicationActive call that the JPK path uses, so it is not
            // re-read while the converter runs.
            return new PelraVia.FinancialStatement.Tools.XmlConverter.FinancialStatementXmlIntoNordazoConverter((PelraVia.General.Tools.FileDownloader.IFileDownloader)new PelraVia.General.Tools.FileDownloader.FileDownloader((Nordazo.InternetConnection.Interfaces.IFileDownloader)new Nordazo.InternetConnection.FileDownloader()), CheckActivation((int)GetAppId(applicationInfo)), new DostawcaDrukowProject.FormsManager.FormsManager((Nordazo.InternetConnection.Interfaces.IFileDownloader)new Nordazo.InternetConnection.FileDownloader(), applicationInfo), (DostawcaDrukowProject.FormsManager.Reload.IPackageFormReloader)new PelraVia.General.Tools.PackageFormReloaderWithEmptyLogic(), (DostawcaDrukowProject.Saving.IPackageSaver)new DostawcaDrukowProject.Saving.PackageSaver(), (PelraVia.General.Tools.XmlConverter.IXmlConverterMessages)new PelraVia.FinancialStatement.Tools.XmlConverter.FinancialStatementXmlConverterMessages(), applicationInfo);
        }

        private static PelraVia.Jpk.Tools.XmlConverter.JpkXmlIntoNordazoConverter CreateJpkConverter(DostawcaDrukowProject.Calculations.Helpers.ApplicationInfo applicationInfo)
        {
            return new PelraVia.Jpk.Tools.XmlConverter.JpkXmlIntoNordazoConverter((PelraVia.General.Tools.FileDownloader.IFileDownloader)new PelraVia.General.Tools.FileDownloader.FileDownloader((Nordazo.InternetConnection.Interfaces.IFileDownloader)new Nordazo.InternetConnection.FileDownloader()), IsApplicationActive((int)applicationInfo.AppId), new DostawcaDrukowProject.FormsManager.FormsManager((Nordazo.InternetConnection.Interfaces.IFileDownloader)new Nordazo.InternetConnection.FileDownloader(), applicationInfo), (DostawcaDrukowProject.FormsManager.Reload.IPackageFormReloader)new PelraVia.General.Tools.PackageFormReloaderWithEmptyLogic(), (DostawcaDrukowProject.Saving.IPackageSaver)new DostawcaDrukowProject.Saving.PackageSaver(), (PelraVia.General.Tools.XmlConverter.IXmlConverterMessages)new PelraVia.Jpk.Tools.XmlConverter.JpkXmlConverterMessages(), applicationInfo);
        }

        private static bool IsApplicationActive(int appId)
        {
            // This makes a new activation reader for each call, so each converter built triggers
            // its own activation lookup.
            Nordazo.AktywacjaAplikacji.AktywacjaWebService.AktywacjaAplikacjiInfo activationInfo = new Nordazo.AktywacjaAplikacji.AktywacjaAplikacji(appId).OdczytajAktywacjaInfo(sprawdzPoprawnosc: true);
            // Missing activation data counts as inactive rather than throwing.
            if (activationInfo == null)
                return false;

            return IsCommercialActive(activationInfo);
        }

        internal static DrukProject.Enums.AplikacjeWykorzystujaceDruki GetAppId(object applicationInfo)
        {
            // The cast throws InvalidCastException for any object that is not an ApplicationInfo.
            return ((DostawcaDrukowProject.Calculations.Helpers.ApplicationInfo)applicationInfo).AppId;
        }

        internal static bool CheckActivation(int appId)
        {
            return IsApplicationActive(appId);
        }

        internal static bool IsCommercialActive(object activationInfo)
        {
            // The cast throws InvalidCastException for any object that is not an
            // AktywacjaAplikacjiInfo.
            return ((Nordazo.AktywacjaAplikacji.AktywacjaWebService.AktywacjaAplikacjiInfo)activationInfo).AplikacjaJestKomercyjnaAktywna;
        }
    }
}
