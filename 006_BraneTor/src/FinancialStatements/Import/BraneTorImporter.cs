/*
 * Imports a financial-statement package file into the forms of an open destination container.
 * Import first calls ExtractMessages, which copies the source file into its own temp folder, locks
 * it, and converts it in place when the unpacked package is in the old format. Import then unpacks
 * that copy again, checks its format and minimum application version, and builds a Package from
 * it. FunctionImport then goes through each destination form, finds the source form with the same
 * service template id and runs the destination's import formula; for full transfers it also copies
 * additional-information and external-attachment files and metadata. _messagesFilePath carries the
 * working copy's path from ExtractMessages to Import, whose finally block resumes calculations and
 * deletes both temp folders.
 */
using DostawcaDrukowDruki.Entities;
using DostawcaDrukowProject.Calculations.Helpers;
using DostawcaDrukowProject.Entities;
using DrukProject.ElectronicFinancialStatements.AdditionalInformation;
using DrukProject.Entities.Package;
using DrukProject.Enums;
using DrukProject.ExternalAttachments.Entities;
using DrukProject.Import;
using DrukProject.Interfejsy;
using FileLockerProject;
using Nordazo.FileSystemTools;
using Nordazo.PackageConverter;
using StatusOperacji.Interfaces;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WzoryDrukowPakowanie;
using WzoryDrukowUstawienia;
using Resources = ElectronicFinancialStatements.Texts;

namespace BraneTor.FinancialStatements.Import
{
    public class BraneTorImporter : Importer
    {
        /// <summary>
        /// Path of the working copy of the source file, inside a GUID-named temp folder. It is set
        /// by ExtractMessages and later unpacked and deleted by Import; if it was never set,
        /// Path.GetDirectoryName returns null and DeleteDirectory ignores it.
        /// </summary>
        private string _messagesFilePath;
        private readonly ApplicationInfo _applicationInfo;

        public override bool AskBilansImportOption
        {
            get
            {
                // Returns true unconditionally, whatever file is being imported.
                return true;
            }
        }

        public BraneTorImporter(string importSourceFilePath, ApplicationInfo applicationInfo) : base(importSourceFilePath)
        {
            _applicationInfo = applicationInfo;
        }

        /// <summary>
        /// Prepares the working copy for Import. If unpacking fails or the package is already in
        /// the new format, it returns without logging, so Import's own unpack and format checks
        /// report the problem. A failed conversion, move or any exception is logged as an error,
        /// and logger.ThereWasError then stops Import from building the package.
        /// </summary>
        private void ExtractMessages(IStatusLoggerWithSummary logger)
        {
            logger.Log(true, Resources.ElectronicFinancialStatements.PreparingFileToImport);
            // A separate folder for the unpacked contents; the finally block deletes it on every
            // path.
            var packagePathTemp = Path.Combine(Ustawienia.SciezkaTymczasowa, Guid.NewGuid().ToString());

            try
            {
                // A fresh GUID folder per call lets the copy keep the source file's name without
                // clashing with an existing file, which File.Copy would refuse to overwrite.
                _messagesFilePath = Path.Combine(Ustawienia.SciezkaTymczasowa,
                    Guid.NewGuid().ToString(),
                    new FileInfo(ImportSourceFilePath).Name);

                if (!Directory.Exists(Path.GetDirectoryName(_messagesFilePath)))
                    Directory.CreateDirectory(Path.GetDirectoryName(_messagesFilePath));

                // All later work, conversion included, happens on this copy, so the file at
                // ImportSourceFilePath is not modified here.
                File.Copy(ImportSourceFilePath, _messagesFilePath);

                // Locks the copy with FileShare.Read, so other code can read it but not write to
                // it while the import runs.
                FileLocker.Instancja.LockFileStream(_messagesFilePath, System.IO.FileMode.Open, FileAccess.ReadWrite, FileShare.Read);

                var operationUnpackingPackage = new Pakowanie(Ustawienia.SciezkaTymczasowa).Wypakuj(_messagesFilePath, packagePathTemp);

                if (!operationUnpackingPackage.Success)
                {
                    return;
                }

                // Already in the new format, so the copy is left as it is.
                if (Converter.FileHasNewFormat(packagePathTemp))
                {
                    return;
                }

                logger.Log(true, Resources.ElectronicFinancialStatements.SourceFileIsConverted);

                string convertedFilePath;
                // The converter reads the unpacked folder and writes the converted package to
                // convertedFilePath.
                var operationStatus = Converter.Convert(packagePathTemp, out convertedFilePath);

                if (!operationStatus.Success)
                {
                    logger.Log(false, operationStatus.Message, operationStatus.Details);
                    return;
                }

                // Replaces the working copy with the converted file, so Import's second unpack
                // reads the new format.
                var operationStatusUnpack = FileSystemTool.MoveAndReplaceFile(convertedFilePath, _messagesFilePath, false,
                    Resources.ElectronicFinancialStatements.ErrorMoveFilesIntoTargetLocation);

                if (!operationStatusUnpack.Success)
                {
                    logger.Log(false, operationStatusUnpack.Message);
                    return;
                }
            }
            catch (Exception exception)
            {
                // Logging an error here makes Import skip the package; the working copy's folder
                // is removed at once.
                logger.Log(false, Resources.ElectronicFinancialStatements.ErrorWhilePreparingImporter, exception.Message);
                DeleteDirectory(Path.GetDirectoryName(_messagesFilePath));
            }
            finally
            {
                DeleteDirectory(packagePathTemp);
            }
        }

        /// <summary>
        /// Drives the whole import and owns cleanup. ExtractMessages must run before the second
        /// unpack, because it may have rewritten the file at _messagesFilePath.
        /// </summary>
        public override async Task Import(
            IGeneralFormsContainer destinationFormsContainer,
            DostawcaDrukowDruki.Entities.DostawcaDrukowDruki destinationFormsProvider,
            bool licenseIsCommercial,
            ParametryPrzenoszeniaDanych parametryPrzenoszenia,
            IStatusLoggerWithSummary logger)
        {
            // Cleared at the start so a value left from an earlier import is not carried into this
            // one.
            Ustawienia.BilansImportKolumnaOdpowiedzZapamietana = null;
            var packagePathTemp = Path.Combine(Ustawienia.SciezkaTymczasowa, Guid.NewGuid().ToString());

            try
            {
                Package sourcePackage = null;

                ExtractMessages(logger);

                // After any error logged so far, sourcePackage stays null and FunctionImport
                // reports it as missing.
                if (!logger.ThereWasError)
                {
                    // Calculations stay suspended while data is written into the destination
                    // forms. The finally block resumes them on every path, including those where
                    // this line was never reached.
                    destinationFormsProvider.SuspendCalculations();

                    // Second unpack, this time of the copy that may have been converted.
                    var operationUnpackingPackage = new Pakowanie(Ustawienia.SciezkaTymczasowa).Wypakuj(_messagesFilePath, packagePathTemp);

                    if (!operationUnpackingPackage.Success)
                    {
                        logger.Log(operationUnpackingPackage.Success, operationUnpackingPackage.Message);
                    }
                    else if (!Converter.FileHasNewFormat(packagePathTemp))
                    {
                        // A copy still in the old format after ExtractMessages is treated as an
                        // error, not converted again.
                        logger.Log(false, Resources.ElectronicFinancialStatements.ErrorOldFileFormat);
                    }
                    else if (DrukProject.Helpers.MinAppVersionHelper.MinAppVersionCheck<Package>(Path.Combine(packagePathTemp,
                        Ustawienia.PackageConfigFile), ApplicationUpdateChecker.AktualizacjaAplikacji.AktualnaWersja, AplikacjeWykorzystujaceDruki.BRANETOR))
                    {
                        // The package is built only when the version check against its
                        // configuration file passes for the current application version.
                        sourcePackage = Package.ToObject(_messagesFilePath, packagePathTemp);
                    }
                    else
                    {
                        logger.Log(false, Resources.ElectronicFinancialStatements.BladWymaganaNowszaWersjaAplikacji);
                    }
                }

                // Called even when sourcePackage is null, so every failed path ends with
                // FunctionImport's null message in the log.
                await FunctionImport(sourcePackage, destinationFormsContainer, destinationFormsProvider,
                    licenseIsCommercial, parametryPrzenoszenia, logger);
            }
            finally
            {
                destinationFormsProvider.ResumeCalculations();
                // DeleteDirectory unlocks the working copy before deleting its folder and swallows
                // any failure, so cleanup cannot hide an earlier exception.
                DeleteDirectory(Path.GetDirectoryName(_messagesFilePath));
                DeleteDirectory(packagePathTemp);
            }
        }

        private async Task FunctionImport(Package sourcePackage,
            IGeneralFormsContainer destinationFormsContainer, 
            DostawcaDrukowDruki.Entities.DostawcaDrukowDruki destinationFormsProvider, bool licenseIsCommercial, 
            ParametryPrzenoszeniaDanych parametryPrzenoszenia, 
            IStatusLoggerWithSummary logger)
        {
            // Awaiting a short delay returns control to the caller before any work starts; the
            // rest runs as a continuation.
            await TaskEx.Delay(1);

            logger.Log(true, Resources.ElectronicFinancialStatements.ImportTrwa);

            if (sourcePackage == null)
            {
                logger.Log(false, Resources.ElectronicFinancialStatements.NullObjectSprawozdanieZrodlowe);
                return;
            }

            if (sourcePackage.PackageForms == null || !sourcePackage.PackageForms.Any())
            {
                logger.Log(false, Resources.ElectronicFinancialStatements.SprawozdanieZrodloweBrakWybranychDrukow);
                return;
            }

            var sprawozdanieZrodloweDruki = sourcePackage.GetPackageForms();
            if (sprawozdanieZrodloweDruki == null || !sprawozdanieZrodloweDruki.Any())
            {
                // Logged as success, not as an error: an empty source is treated as having nothing
                // to transfer.
                logger.Log(true, Resources.ElectronicFinancialStatements.BrakDanychDoPrzeniesieniaZeSprawozdania);
                return;
            }

            // Opens the source forms read-only. They are released by Posprzataj, which runs only
            // if the loop finishes without an exception.
            var readOnlyFormsProvider = new ReadOnlyFormsProvider(sourcePackage, licenseIsCommercial, _applicationInfo);

            // Each problem with one form is logged and the loop continues, so the other forms are
            // still processed.
            foreach (IGeneralFormsContainerElement formsContainerElement in destinationFormsContainer.GetPackageForms())
            {
                logger.Log(true, Resources.ElectronicFinancialStatements.PrzenoszenieDanychZdrukuDoDrukuTrwa(formsContainerElement.NameToDisplay));

                OtwartyDruk drukObec = destinationFormsProvider.DrukPobierz(formsContainerElement.Id);

                if (drukObec == null)
                {
                    logger.Log(false, Resources.ElectronicFinancialStatements.NieUdaloSiePobracDrukuDocelowego);
                    continue;
                }

                if (drukObec.Druk.ImportInfo == null || !drukObec.Druk.ImportInfo.Any())
                {
                    logger.Log(false, Resources.ElectronicFinancialStatements.BrakFormulyImportujacejDlaDruku);
                    continue;
                }

                // Source and destination forms are paired by service template id. If several
                // source forms share that id, the first one wins.
                var formaPakietu = sprawozdanieZrodloweDruki.FirstOrDefault(x => x.IdDrukSerwis == drukObec.Druk.IdWzorSerwis);
                if (formaPakietu == null)
                {
                    logger.Log(true, Resources.ElectronicFinancialStatements.BrakDanychDoPrzeniesieniaZDrukuDoDruku);
                    continue;
                }

                OtwartyDruk drukZrodlowy = readOnlyFormsProvider.DrukPobierz(formaPakietu.Id);

                // Picks the single import definition whose source form id and version match and
                // whose formula is non-empty. For example, with definitions for source versions 1
                // and 2 and a version-2 source, the version-2 entry is used. If two definitions
                // match, SingleOrDefault throws.
                var drukImport = drukObec.Druk.ImportInfo.SingleOrDefault(x =>
                    x.DrukZrodlo.Id == drukZrodlowy.Druk.Id &&
                    x.DrukZrodlo.Wersja == drukZrodlowy.Druk.Wersja &&
                    string.IsNullOrEmpty(x.Formula) == false);

                if (drukImport == null)
                {
                    logger.Log(false, Resources.ElectronicFinancialStatements.BrakFormulyImportujacejDlaDruku);
                    continue;
                }

                // Runs the chosen import formula, writing the source form's values into the
                // destination form.
                var statusPrzenoszeniaDanychPomiedzyDrukami = drukObec.ObliczeniaImportDanychWykonaj(drukImport.Id, drukZrodlowy.Druk, parametryPrzenoszenia);
                if (!statusPrzenoszeniaDanychPomiedzyDrukami.Success)
                {
                    // Gives the log a generic message when the calculation failed without one.
                    if (string.IsNullOrEmpty(statusPrzenoszeniaDanychPomiedzyDrukami.Message))
                        statusPrzenoszeniaDanychPomiedzyDrukami.Message = Resources.ElectronicFinancialStatements.DaneNieZostalyPrzeniesioneZDrukuDoDruku;

                    logger.Log(false, statusPrzenoszeniaDanychPomiedzyDrukami.Message);
                    continue;
                }

                // Files and metadata are copied only for a data transfer or a full import. Any
                // other import option transfers just the formula-driven values.
                if (parametryPrzenoszenia.CelPrzenoszenia == CelPrzenoszeniaDanych.PRZENOSZENIE_DANYCH ||
                    (parametryPrzenoszenia.CelPrzenoszenia == CelPrzenoszeniaDanych.IMPORT &&
                     parametryPrzenoszenia.BilansImportOpcja == BilansImportOpcja.IMPORT_WSZYSTKO))
                {
                    // The additional-information files folder inside the source form's extracted
                    // folder.
                    string sourcePath = AdditionalInformationEntry.GetPathToTheFilesFolder(sourcePackage.GetPathToExtractedFormFolder(formaPakietu));

                    if (Directory.Exists(sourcePath))
                    {
                        string destinationPath = AdditionalInformationEntry.GetPathToTheFilesFolder(drukObec.FormFilesDirectory);

                        if (Directory.Exists(destinationPath))
                        {
                            // The destination folder is replaced, not merged. Locked files are
                            // unlocked first so the recursive delete can remove them.
                            FileLocker.Instancja.UnlockLockedFiles(destinationPath);
                            Directory.Delete(destinationPath, true);
                        }

                        FileSystemTool.DirectoryCopy(sourcePath, destinationPath, true);

                        // Copied files are locked again with read access, matching how the
                        // destination keeps its form files.
                        FileLocker.Instancja.LockFilesInDirectory(destinationPath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    }

                    // CloneJson produces deep copies via JSON, so the destination does not share
                    // objects with the source package, which is discarded after the import.
                    formsContainerElement.FinancialStatementAdditionalInformation.Configuration = ObjectCopier.ObjectCopier.CloneJson(
                        formaPakietu.FinancialStatementAdditionalInformation.Configuration);
                    formsContainerElement.FinancialStatementAdditionalInformation.Entries = ObjectCopier.ObjectCopier.CloneJson(formaPakietu.FinancialStatementAdditionalInformation.Entries);

                    foreach (var entry in formsContainerElement.FinancialStatementAdditionalInformation.Entries)
                    {
                        if (entry.File == null)
                        {
                            continue;
                        }
                        // Entries with files are flagged as changed so the copied files count as
                        // modified in the destination; entries without a file are skipped.
                        entry.File.FileHasChanged = true;
                    }

                    CopyExternalAttachments(sourcePackage, formaPakietu, formsContainerElement, drukObec);
                }

                logger.Log(true, Resources.ElectronicFinancialStatements.DaneZostalyPrzeniesioneZDrukuDoDruku);
            }

            if (readOnlyFormsProvider != null)
            {
                readOnlyFormsProvider.Posprzataj();
            }
        }

        /// <summary>
        /// Best-effort removal: null or blank paths and missing folders are ignored, files are
        /// unlocked before the recursive delete, and every exception is swallowed so cleanup in
        /// finally blocks never throws.
        /// </summary>
        private void DeleteDirectory(string directory)
        {
            try
            {
                if (String.IsNullOrWhiteSpace(directory))
                    return;
                else if (Directory.Exists(directory))
                {
                    FileLockerProject.FileLocker.Instancja.UnlockLockedFiles(directory);
                    Directory.Delete(directory, true);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Follows the same replace-then-relock pattern as the additional-information copy, applied
        /// to the external-attachments folder and metadata of one matched form. It is called only
        /// for data transfers and full imports.
        /// </summary>
        private static void CopyExternalAttachments(Package sourcePackage, PackageForm packageForm,
            IGeneralFormsContainerElement formsContainerElement, OtwartyDruk drukObec)
        {
            string trueSourcePath = ExternalAttachmentsEntry.GetPathToTheFilesFolder(sourcePackage.GetPathToExtractedFormFolder(packageForm));

            if (Directory.Exists(trueSourcePath))
            {
                string destinationPath = ExternalAttachmentsEntry.GetPathToTheFilesFolder(drukObec.FormFilesDirectory);

                if (Directory.Exists(destinationPath))
                {
                    FileLockerProject.FileLocker.Instancja.UnlockLockedFiles(destinationPath);
                    Directory.Delete(destinationPath, true);
                }

                FileSystemTool.DirectoryCopy(trueSourcePath, destinationPath, true);

                FileLockerProject.FileLocker.Instancja.LockFilesInDirectory(destinationPath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            }

            // Attachment configurations and entries are deep-copied from the source form even when
            // the source has no attachments folder.
            formsContainerElement.ExternalAttachmentsInformation.Configurations =
                ObjectCopier.ObjectCopier.CloneJson(packageForm.ExternalAttachmentsInformation.Configurations);

            formsContainerElement.ExternalAttachmentsInformation.Entries = ObjectCopier.ObjectCopier.CloneJson(packageForm.ExternalAttachmentsInformation.Entries);

            foreach (var entry in formsContainerElement.ExternalAttachmentsInformation.Entries)
            {
                // Every copied entry's file is flagged as changed in the destination.
                entry.File.FileHasChanged = true;
            }
        }
    }
}
