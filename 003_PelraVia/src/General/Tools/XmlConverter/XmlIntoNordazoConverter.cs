/*
 * Fills a downloaded NORDAZO template package with data converted from an XML file. Convert runs a
 * fixed sequence: licence check, download into a uniquely named file, lock, unpack into a
 * temporary directory, version check, building the package and forms provider, the derived class's
 * conversion formulas, save, server form update and a second save. Every step reports failure
 * through the shared status logger, and Convert stops after any step that leaves the logger in an
 * error state. The finally block releases the forms provider and removes temporary directories.
 * The caller receives either the path of the saved download or an empty string.
 */
using FileLockerProject;
using DrukProject.Entities.Package;
using Nordazo.PackageConverter;
using PelraVia.General.Tools.FileDownloader;
using StatusOperacji.Interfaces;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using WzoryDrukowUstawienia;
using WzoryDrukowPakowanie;
using DostawcaDrukowProject.FormsManager.Reload;
using PackageUpdate = DostawcaDrukowProject.FormsManager.Update;
using DostawcaDrukowProject.Update;
using DrukProject.ElectronicFinancialStatements.Enums;
using DostawcaDrukowProject.FormsManager;
using DostawcaDrukowProject.Saving;
using DostawcaDrukowProject.Calculations.Helpers;

namespace PelraVia.General.Tools.XmlConverter
{
    /// <summary>
    /// base class for implementing conversion of XML files to NORDAZO files
    /// </summary>
    public abstract class XmlIntoNordazoConverter
    {
        /// <summary>
        /// Source of the template package; used once per conversion, in TryDownloadNordazoFile.
        /// </summary>
        private readonly PelraVia.General.Tools.FileDownloader.IFileDownloader fileDownloader;
        private FormsManager formsManager;
        private bool applicationHasActiveCommercialLicence;

        /// <summary>
        /// Indicates if the application has valid commercial licence
        /// </summary>
        protected bool ApplicationHasActiveCommercialLicence
        {
            get { return applicationHasActiveCommercialLicence; }
            // Private setter: the licence flag is fixed by the constructor, and derived converters
            // can only read it.
            private set { applicationHasActiveCommercialLicence = value; }
        }
        /// <summary>
        /// Forms manager
        /// </summary>
        protected FormsManager FormsManager
        {
            get { return formsManager; }
            // Private setter: only the constructor assigns the forms manager, which the update
            // helper receives later.
            private set { formsManager = value; }
        }
        private readonly IPackageFormReloader packageFormReloader;
        /// <summary>
        /// Persists the package twice per conversion: after the formulas and again after the server
        /// update.
        /// </summary>
        private readonly IPackageSaver packageSaver;
        /// <summary>
        /// Supplies the texts logged for download, locking, format and version failures.
        /// </summary>
        private readonly IXmlConverterMessages messages;
        private readonly ApplicationInfo applicationInfo;

        /// <summary>
        /// Creates new instance
        /// </summary>
        protected XmlIntoNordazoConverter(IFileDownloader fileDownloader, bool applicationHasActiveCommercialLicence, FormsManager formsManager, IPackageFormReloader packageFormReloader, IPackageSaver packageSaver, IXmlConverterMessages messages, ApplicationInfo applicationInfo)
        {
            this.fileDownloader = fileDownloader;
            this.ApplicationHasActiveCommercialLicence = applicationHasActiveCommercialLicence;
            this.FormsManager = formsManager;
            this.packageFormReloader = packageFormReloader;
            this.packageSaver = packageSaver;
            this.messages = messages;
            this.applicationInfo = applicationInfo;
        }

        /// <summary>
        /// Converts XML file
        /// </summary>
        /// <param name="downloadTempFolder">path to download temp file</param>
        /// <param name="nordazoFilePathToDownload">path to download file</param>
        /// <param name="logger">status logger hanlder</param>
        /// <param name="cancellationToken">cancelation token value</param>
        /// <param name="braneTorApplicationVersion">branetor application version</param>
        /// <returns>outputNordazoFilePath</returns>
        public async Task<string> Convert(string xmlFilePath, TypeOfCalculationsUnit typeOfCalculationsUnit, string downloadTempFolder, string nordazoFilePathToDownload, IStatusLoggerWithSummary logger, CancellationToken cancellationToken, Version braneTorApplicationVersion)
        {
            // Assigned only at the end of the try block, so any failure or exception leaves the
            // result empty.
            var outputNordazoFilePath = string.Empty;
            var unpackedNordazoFilePath = string.Empty;
            // Declared outside the try so the finally block can release it; it stays null if a
            // failure occurs before CreateFormsProviderAndPackage assigns it.
            DostawcaDrukowDruki.Entities.DostawcaDrukowDruki formsProvider = null;

            try
            {
                // Steps log failures instead of throwing, so ThereWasError is checked after every
                // call; an early return still runs the finally cleanup.
                LogErrorIfUserDoesntHaveActiveCommercialLicence(logger);
                if (logger.ThereWasError)
                    return string.Empty;

                var nordazoFilePath = await TryDownloadNordazoFile(downloadTempFolder, nordazoFilePathToDownload, logger);
                if (logger.ThereWasError)
                    return string.Empty;

                // This file becomes the output on success, and nothing in Convert unlocks it then.
                LockDownloadedNordazoFile(nordazoFilePath, logger);
                if (logger.ThereWasError)
                    return string.Empty;

                // Unpacks into a new temporary directory; that directory is always deleted in the
                // finally block, while the packed file remains the output.
                unpackedNordazoFilePath = UnpackNordazoFile(nordazoFilePath, logger);
                if (logger.ThereWasError)
                    return string.Empty;

                // Takes the unpacked directory, because the package configuration file is read
                // from inside it.
                CheckMinAppVersion(unpackedNordazoFilePath, braneTorApplicationVersion, logger);
                if (logger.ThereWasError)
                    return string.Empty;

                Package package;
                // Not followed by a logger check; exceptions thrown here reach the general
                // handler, which logs their message.
                CreateFormsProviderAndPackage(nordazoFilePath, unpackedNordazoFilePath, out package, out formsProvider);
                // The derived class must report failures through the logger, since only
                // ThereWasError is checked after awaiting it.
                var callFormulasTask = CallConversionFormulasAsync(xmlFilePath, package, formsProvider, typeOfCalculationsUnit, logger);
                await callFormulasTask;
                if (logger.ThereWasError)
                    return string.Empty;

                // The first save stores the formula results; the second save, after the server
                // update, stores the forms changed by the update.
                SavePackage(package, formsProvider, logger);
                if (logger.ThereWasError)
                    return string.Empty;

                await GeneratePackageUpdateInfoWithoutUI(package, formsProvider, cancellationToken, logger);
                if (logger.ThereWasError)
                    return string.Empty;

                SavePackage(package, formsProvider, logger);
                if (logger.ThereWasError)
                    return string.Empty;

                // On success the downloaded file in downloadTempFolder is returned and kept,
                // because that folder is deleted only after an error.
                outputNordazoFilePath = nordazoFilePath;
            }
            catch (OperationCanceledException)
            {
                outputNordazoFilePath = string.Empty;
                // Same text that GeneratePackageUpdateInfoWithoutUI logs when it sees the token
                // cancelled itself.
                logger.Log(false, DostawcaDrukowProject.Update.Texts.ErrorCanceledCheckingPackageUpdateInfo);
            }
            catch (Exception exception)
            {
                logger.Log(false, exception.Message);
            }
            finally
            {
                try
                {
                    // Failures while releasing the forms provider are swallowed so they cannot
                    // replace the result or stop the directory cleanup below.
                    formsProvider?.Posprzataj();
                }
                catch
                {
                }

                if (logger.ThereWasError)
                    DeleteLockedFileAndDirectory(downloadTempFolder);
                // The unpacked copy is always removed; an empty path from a failed or skipped
                // unpack is ignored.
                DeleteLockedFileAndDirectory(unpackedNordazoFilePath);
            }
            return outputNordazoFilePath;
        }

        private void LogErrorIfUserDoesntHaveActiveCommercialLicence(IStatusLoggerWithSummary logger)
        {
            if (!this.ApplicationHasActiveCommercialLicence)
                logger.Log(false, DrukProject.Teksty.General.FunkcjonalnoscDostepnaKomercyjnie);
        }

        private void SavePackage(Package package, DostawcaDrukowDruki.Entities.DostawcaDrukowDruki formsProvider, IStatusLoggerWithSummary logger)
        {
            // A failed save becomes a logged error with the saver's message and details, so
            // Convert can stop on ThereWasError.
            var addFormAndSaveStatus = packageSaver.SavePackage(package, formsProvider, false, true);
            if (!addFormAndSaveStatus.Success)
                logger.Log(false, addFormAndSaveStatus.Message, addFormAndSaveStatus.Details);
        }

        private void DeleteLockedFileAndDirectory(string filePath)
        {
            // Both callers pass directories; a null, blank or missing path, or a plain file path,
            // means nothing is deleted.
            if (string.IsNullOrWhiteSpace(filePath))
                return;

            if (!Directory.Exists(filePath))
                return;

            try
            {
                // Files held by FileLocker under this path are released first so the recursive
                // delete can remove them; any failure is swallowed so cleanup never throws out of
                // the finally block.
                FileLocker.Instancja.UnlockLockedFiles(filePath);
                Directory.Delete(filePath, true);
            }
            catch
            {
            }
        }

        private async Task<string> TryDownloadNordazoFile(string downloadTempFolder, string filePathToDownload, IStatusLoggerWithSummary logger)
        {
            logger.Log(true, this.messages.DownloadingNordazoFile);
            // A new GUID name keeps conversions sharing one folder from overwriting each other:
            // the folder path, then a GUID, then the package extension.
            var outputNordazoFile = Path.Combine(downloadTempFolder, Guid.NewGuid() + Ustawienia.RozszerzeniePlikNordazo);
            var downloadInfo = await this.fileDownloader.DownloadFile(filePathToDownload, outputNordazoFile);
            if (!downloadInfo.Success)
            {
                logger.Log(false, this.messages.ErrorWhileDownloadingNordazoFile, downloadInfo.Details);
                return string.Empty;
            }
            return outputNordazoFile;
        }

        private void LockDownloadedNordazoFile(string nordazoFilePath, IStatusLoggerWithSummary logger)
        {
            try
            {
                // Skips opening a second stream when FileLocker already holds this path.
                if (FileLocker.Instancja.GetFileStream(nordazoFilePath) == null)
                {
                    // Opened for reading and writing but sharing only read access, so other
                    // openers can read the file yet not write to it while FileLocker keeps the
                    // stream.
                    FileLocker.Instancja.LockFileStream(new FileStream(nordazoFilePath, FileMode.Open, FileAccess.ReadWrite, FileShare.Read));
                    // Clears only the ReadOnly attribute, leaving the others as they were.
                    File.SetAttributes(nordazoFilePath, File.GetAttributes(nordazoFilePath) & ~FileAttributes.ReadOnly);
                }
            }
            catch (UnauthorizedAccessException)
            {
                // Only access-denied failures become logged errors; other IO exceptions propagate
                // to Convert's general handler.
                logger.Log(false, this.messages.CannotLockDownloadedNordazoFile);
            }
        }

        /// <summary>
        /// Updates package if form was udpated on server.
        /// </summary>
        private async Task GeneratePackageUpdateInfoWithoutUI(Package package, DostawcaDrukowDruki.Entities.DostawcaDrukowDruki formsProvider, CancellationToken cancellationToken, IStatusLoggerWithSummary statusLogger)
        {
            var formsUpdateHelperWithoutUI = new PackageFormsUpdateHelperWithoutUI(FormsManager, ApplicationHasActiveCommercialLicence, this.packageFormReloader);
            var packageDrukiListaInfo = await formsUpdateHelperWithoutUI.PackageFormsDownloadInfoFromServer(package, statusLogger, cancellationToken);

            // Checking the token here means a cancelled fetch applies no update info.
            if (cancellationToken.IsCancellationRequested)
            {
                statusLogger.Log(false, DostawcaDrukowProject.Update.Texts.ErrorCanceledCheckingPackageUpdateInfo);
                return;
            }

            var updateInfo = new PackageUpdate.PackageUpdateInfo();
            // Update info is built from the package and the server list, then applied to the
            // package and forms provider; Convert saves the result afterwards.
            updateInfo.GeneratePackageUpdateInfo(package, packageDrukiListaInfo);
            await formsUpdateHelperWithoutUI.ApplyUpdateInfo(package, formsProvider, updateInfo, statusLogger);
        }

        /// <summary>
        /// sprawdza czy plik ma nowy format i czy wersja biblioteki to wersja co najmniej taka jak w pakiecie
        /// </summary>
        private void CheckMinAppVersion(string nordazoFilePath, Version braneTorApplicationVersion, IStatusLoggerWithSummary logger)
        {
            // An old format is logged but does not return early, so the version check still runs
            // and may log a second error.
            if (!Converter.FileHasNewFormat(nordazoFilePath))
                logger.Log(false, this.messages.DownloadedFileIsInOldFormat);

            var packageConfigFilePath = Path.Combine(nordazoFilePath, Ustawienia.PackageConfigFile);
            // The package configuration file inside the unpacked directory is checked against the
            // running application version.
            if (!DrukProject.Helpers.MinAppVersionHelper.MinAppVersionCheck<Package>(packageConfigFilePath, braneTorApplicationVersion, DrukProject.Enums.AplikacjeWykorzystujaceDruki.EDekPlus))
            {
                logger.Log(false, this.messages.DownloadedFileNeedsApplicationInHigherVersion);
                return;
            }
        }

        private string UnpackNordazoFile(string nordazoFilePath, IStatusLoggerWithSummary logger)
        {
            // Each unpack uses a fresh GUID subdirectory of the shared temporary path.
            var tempPackageFilePath = Path.Combine(Ustawienia.SciezkaTymczasowa, Guid.NewGuid().ToString());
            var unpackingStatus = new Pakowanie(Ustawienia.SciezkaTymczasowa).Wypakuj(nordazoFilePath, tempPackageFilePath);
            if (!unpackingStatus.Success)
            {
                logger.Log(false, unpackingStatus.Message, unpackingStatus.Details);
                // The unpacker's message and details are logged and an empty path is returned,
                // which the cleanup in Convert ignores.
                return string.Empty;
            }

            return tempPackageFilePath;
        }

        /// <summary>
        /// Calls all conversion formulas
        /// </summary>
        protected abstract Task CallConversionFormulasAsync(string xmlFilePath, Package package, DostawcaDrukowDruki.Entities.DostawcaDrukowDruki formsProvider, TypeOfCalculationsUnit typeOfCalculationsUnit, IStatusLoggerWithSummary logger);

        /// <summary>
        /// Creates package and forms provider for the downloaded nordazo file.
        /// </summary>
        private void CreateFormsProviderAndPackage(string nordazoFilePath, string unpackedNordazoFilePath, out Package package, out DostawcaDrukowDruki.Entities.DostawcaDrukowDruki formsProvider)
        {
            package = Package.ToObject(nordazoFilePath, unpackedNordazoFilePath);
            // The forms provider wraps the package just created, so both out values describe the
            // same download; Convert releases the provider in its finally block.
            formsProvider = new DostawcaDrukowDruki.Entities.DostawcaDrukowDruki(package, null, true, false, this.applicationInfo);
        }
    }
}
