/*
 * Copies data between two form definitions, attaches an external package file to a loaded package,
 * and asks the forms web service where a document can be downloaded. The copy works in a throwaway
 * GUID-named folder under the temporary path: it generates the destination form's calculations
 * there, runs the transfer, then unlocks and deletes the folder. The file-path copy overload loads
 * both forms from their config files, delegates to the object overload, and saves the destination
 * only when the copy succeeds. Attaching extracts the archive into another throwaway folder,
 * checks the app version and optionally the main form's service id, then moves each form's files
 * into the target package and links the forms in. Results come back as status or info objects
 * carrying a success flag and messages.
 */
using System;
using System.IO;
using System.Linq;
using DrukProject;
using DrukProject.Entities.Package;
using DrukProject.Enums;
using DrukProject.Import;
using DrukProject.Teksty.Bledy;
using WzoryDrukowPakowanie;
using WzoryDrukowUstawienia;
using WzoryDrukowWebService;
using WzoryDrukowWebService.DrukiWebService;
using DostawcaDrukowProject.Interfaces;
using DostawcaDrukowProject.FormsManager.Texts;
using DostawcaDrukowProject.Calculations;
using DostawcaDrukowProject.Calculations.Interfaces;
using DostawcaDrukowProject.Calculations.Helpers;
using DostawcaDrukowProject.Enums;
using DostawcaDrukowProject.FormsManager.Helpers;
using DrukProject.Helpers;
using FileLockerProject;
using System.ServiceModel;
using Nordazo.InternetConnection;

namespace DostawcaDrukowProject.FormsManager
{
    public partial class FormsManager : IDocumentServerInfoProvider, IPackageFormsManipulator
    {
        /// <summary>
        /// Copies data from sourceForm into destinationForm in memory. The destination must already
        /// hold an ImportInfo entry whose DrukZrodlo.Id equals the source form's Id, and that
        /// entry's Id selects the transfer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusOperacji.Status CopyDataBetweenForms(ICalculationsFormsProvider formsProvider, DrukProject.Druk sourceForm, DrukProject.Druk destinationForm, bool licenseIsCommercial, DrukProject.Import.ParametryPrzenoszeniaDanych parametryPrzenoszenia)
        {
            // The status starts as a failure. Every path that does not set Success to true ends as
            // a failure, which the check before the return then labels with the common message.
            StatusOperacji.Status result = new StatusOperacji.Status(false);

            string destinationDirectoryPath = string.Empty;

            if (sourceForm is null)
            {
                result.Success = false;
                result.Details = FormsManagerTexts.ErrorCopyingDataBetweenForms_CreatingSourceFormObject;
            }
            else if (destinationForm is null)
            {
                result.Success = false;
                result.Details = FormsManagerTexts.ErrorCopyingDataBetweenForms_CreatingDestinationFormObject;
            }
            else
            {
                // If several import entries match the source form, the first one wins. If none
                // match, the method fails without creating any folder.
                var sourceImportInfo = destinationForm.ImportInfo.FirstOrDefault(importInfo => importInfo.DrukZrodlo.Id == sourceForm.Id);

                if (sourceImportInfo is null)
                {
                    result.Success = false;
                    result.Details = FormsManagerTexts.ErrorCopyingDataBetweenForms_ProblemDuringCreatingDestinationFormObject;
                }
                else
                {
                    // Each call gets its own new GUID-named folder, so generated files from
                    // separate calls never share a directory.
                    destinationDirectoryPath = Path.Combine(WzoryDrukowUstawienia.Ustawienia.SciezkaTymczasowa, Guid.NewGuid().ToString());

                    if (!Directory.Exists(destinationDirectoryPath))
                        Directory.CreateDirectory(destinationDirectoryPath);

                    // Generation runs before CreateCalculationsObject, which is given the same
                    // directory path.
                    new CalculationsAssemblyCreator(destinationForm, destinationDirectoryPath, RodzajDeklaracji.BRAK, null, 0).Generuj();

                    StatusOperacji.Status destinationFormDataOperationStatus;

                    // When creation fails, its status Message becomes this result's Details. The
                    // folder is still cleaned up below.
                    var destinationFormCalculations = CalculationsObjectCreator.CreateCalculationsObject(destinationForm, formsProvider, destinationDirectoryPath, licenseIsCommercial, applicationInfo, out destinationFormDataOperationStatus);

                    if (!destinationFormDataOperationStatus.Success)
                    {
                        result.Success = false;
                        result.Details = destinationFormDataOperationStatus.Message;
                    }
                    else
                    {
                        try
                        {
                            // The exception handler keeps the full ex.ToString() text in Details.
                            // Because the exception is caught here, control still reaches the
                            // folder cleanup.
                            var status = destinationFormCalculations.PrzeniesDaneDruk(sourceImportInfo.Id, sourceForm, parametryPrzenoszenia);

                            if (status.Success)
                                result.Success = true;
                            else
                            {
                                result.Success = false;
                                result.Details = status.Message;
                            }
                        }
                        catch (Exception ex)
                        {
                            result.Success = false;
                            result.Details = ex.ToString();
                        }
                    }

                    // Cleanup runs after both success and failure. Files held by the FileLocker
                    // singleton are unlocked before the recursive delete. Any cleanup error is
                    // swallowed, so it cannot change the result.
                    try
                    {
                        if (Directory.Exists(destinationDirectoryPath))
                        {
                            var unlocker = FileLockerProject.FileLocker.Instancja;

                            unlocker.UnlockLockedFiles(destinationDirectoryPath);

                            Directory.Delete(destinationDirectoryPath, true);
                        }
                    }
                    catch { }
                }
            }

            // On failure, Message gets the generic copy error while Details keeps the specific
            // reason. A successful result gets no message here.
            if (!result.Success)
                result.Message = FormsManagerTexts.ErrorWhileCopyingDataBetweenForms;

            return result;
        }

        /// <summary>
        /// File-based variant: it loads both forms from their config files, copies, and writes the
        /// destination back to its own file. The source file is checked first, so if both files are
        /// missing the source error is reported.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusOperacji.Status CopyDataBetweenForms(ICalculationsFormsProvider formsProvider, string sourceFormConfigFilePath, string destinationFormConfigFilePath, bool licenseIsCommercial, DrukProject.Import.ParametryPrzenoszeniaDanych parametryPrzenoszenia)
        {
            StatusOperacji.Status result = new StatusOperacji.Status(false);

            if (File.Exists(sourceFormConfigFilePath))
            {
                if (File.Exists(destinationFormConfigFilePath))
                {
                    // If loading yields null, the object overload reports it as a source or
                    // destination form-object error.
                    var sourceForm = DrukProject.Druk.ToObjectFromConfigFile<DrukProject.Druk>(sourceFormConfigFilePath, true, true);
                    var destinationForm = DrukProject.Druk.ToObjectFromConfigFile<DrukProject.Druk>(destinationFormConfigFilePath, true, true);

                    result = CopyDataBetweenForms(formsProvider, sourceForm, destinationForm, licenseIsCommercial, parametryPrzenoszenia);

                    if (result.Success)
                    {
                        // The destination config is rewritten only after a successful copy, so a
                        // failed copy leaves that file as it was.
                        StatusOperacji.Status status = DrukProject.Druk.ToXML(destinationForm, destinationFormConfigFilePath);

                        if (!status.Success)
                        {
                            result.Success = false;
                            result.Message = FormsManagerTexts.ErrorWhileCopyingDataBetweenForms;
                            // The save status's Message and Details are joined by a newline. Trim
                            // drops the stray newline when one part is empty.
                            result.Details = string.Join(Environment.NewLine, new string[] { status.Message, status.Details }).Trim();
                        }
                    }
                }
                else
                {
                    result.Success = false;
                    result.Message = FormsManagerTexts.ErrorWhileCopyingDataBetweenForms;
                    result.Details = FormsManagerTexts.ErrorCopyingDataBetweenForms_MissingDestinationFormFile;
                }
            }
            else
            {
                result.Success = false;
                result.Message = FormsManagerTexts.ErrorWhileCopyingDataBetweenForms;
                result.Details = FormsManagerTexts.ErrorCopyingDataBetweenForms_MissingSourceFormFile;
            }

            return result;
        }

        /// <summary>
        /// Same as AttachPackageFile, but it rejects packages whose main form's IdDrukSerwis
        /// differs from idSerwis.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusOperacji.Status AttachPackageFileWithCheckingIdSerwis(Package package, PackageForm parentPackageForm, string pathToExternalPackageFile, int idSerwis, out Guid mainAttachedPackageFormId)
        {
            return AttachPackageFile(package, parentPackageForm, pathToExternalPackageFile, out mainAttachedPackageFormId, idSerwis, true);
        }

        /// <summary>
        /// Grafts every form of an external package into package, either under parentPackageForm or
        /// at the package root when the parent is null. On success the out value is the new Id of
        /// the attached main form. idSerwis is compared only when checkIdSerwis is true, so its
        /// default of -1 matters only if the flag is set without it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusOperacji.Status AttachPackageFile(Package package, PackageForm parentPackageForm, string pathToExternalPackageFile, out Guid mainAttachedPackageFormId, int idSerwis = -1, bool checkIdSerwis = false)
        {
            StatusOperacji.Status status = new StatusOperacji.Status(false);

            // Set before any check, so every failure returns Guid.Empty.
            mainAttachedPackageFormId = Guid.Empty;

            // A null package reports the same message as a missing forms subdirectory.
            if (package is null)
            {
                status.Success = false;
                status.Message = Texts.FormsManagerTexts.Error_AttachingPackageFile_NonExistentParentPackageFormSubdirectory;
            }
            else
            {

                // Target folder inside the already extracted package; the attached forms' files
                // end up in it.
                string parentPackageFormSubdirectory = Path.Combine(package.PathToExtractedPackage, WzoryDrukowUstawienia.Ustawienia.PackageFormsSubdirectory);

                if (string.IsNullOrWhiteSpace(parentPackageFormSubdirectory))
                {
                    status.Success = false;
                    status.Message = Texts.FormsManagerTexts.Error_AttachingPackageFile_NonExistentParentPackageFormSubdirectory;
                }
                else if (!Directory.Exists(parentPackageFormSubdirectory))
                {
                    status.Success = false;
                    status.Message = Texts.FormsManagerTexts.Error_AttachingPackageFile_NonExistentParentPackageFormSubdirectory;
                }
                else if (!File.Exists(pathToExternalPackageFile))
                {
                    status.Success = false;
                    status.Message = Texts.FormsManagerTexts.Error_AttachingPackageFile_NoExternalPackageFile;
                }
                else
                {

                    string randomDestinationDirectory = string.Empty;

                    try
                    {
                        // The archive is extracted into its own GUID-named folder under the
                        // temporary path, and the finally block removes that folder.
                        randomDestinationDirectory = Path.Combine(WzoryDrukowUstawienia.Ustawienia.SciezkaTymczasowa, Guid.NewGuid().ToString());

                        if (!Directory.Exists(randomDestinationDirectory))
                            Directory.CreateDirectory(randomDestinationDirectory);

                        // On extraction failure, the extractor's Message and Details are joined
                        // into Details.
                        StatusOperacji.Status statusWypakowania = new Pakowanie(WzoryDrukowUstawienia.Ustawienia.SciezkaTymczasowa).Wypakuj(pathToExternalPackageFile, randomDestinationDirectory);

                        if (!statusWypakowania.Success)
                        {
                            status.Success = false;
                            status.Message = FormsManagerTexts.Error_AttachingPackageFile;
                            status.Details = string.Join(Environment.NewLine, new string[] { statusWypakowania.Message, statusWypakowania.Details });
                        }
                        else if (!Directory.Exists(randomDestinationDirectory))
                        {
                            status.Success = false;
                            status.Message = FormsManagerTexts.Error_AttachingPackageFile;
                        }
                        else if (!MinAppVersionHelper.MinAppVersionCheck<Package>(Path.Combine(randomDestinationDirectory, WzoryDrukowUstawienia.Ustawienia.PackageConfigFile), applicationInfo.AppVersion, applicationInfo.AppId))
                        {
                            // Reached when the extracted package's config file demands a newer
                            // application than applicationInfo describes. This is checked before
                            // the package object is built.
                            status.Success = false;
                            status.Message = DrukProject.Teksty.Bledy.Druk.BladDrukWymaganaNowszaWersjaAplikacji;
                        }
                        else
                        {
                            // Builds the package object from the archive path and the folder it
                            // was extracted to. A null result is treated as a generic attach
                            // failure.
                            var packageTemp = Package.ToObject(pathToExternalPackageFile, randomDestinationDirectory);

                            if (packageTemp is null)
                            {
                                status.Success = false;
                                status.Message = FormsManagerTexts.Error_AttachingPackageFile;
                            }
                            else if (checkIdSerwis && packageTemp.GetMainForm().IdDrukSerwis != idSerwis)
                            {
                                // Only the main form's IdDrukSerwis is compared. No form files
                                // have been moved at this point.
                                status.Success = false;
                                status.Message = Texts.FormsManagerTexts.Error_AttachingPackageFile_MainPackageFormWrongIdSerwis;
                            }
                            else
                            {
                                // The forms renamed, re-identified and linked below come from this
                                // clone rather than from packageTemp.
                                var packageCopy = ObjectCopier.ObjectCopier.CloneJson<Package>(packageTemp);

                                // Source folder for the moves: the forms subdirectory of the
                                // clone's extracted location.
                                string extractedPackageFormsSubdirectory = Path.Combine(packageCopy.PathToExtractedPackage, WzoryDrukowUstawienia.Ustawienia.PackageFormsSubdirectory);

                                if (packageCopy.PackageForms is null || !packageCopy.PackageForms.Any())
                                {
                                    status.Success = false;
                                    status.Message = FormsManagerTexts.Error_AttachingPackageFile;
                                }
                                else
                                {
                                    // Each form's folder is moved into the target package under a
                                    // fresh GUID name, so it cannot collide with folders already
                                    // there. The form also gets a new Id and is flagged as
                                    // attached. The forms come from GetPackageForms, while the
                                    // linking loop below walks the PackageForms list.
                                    foreach (PackageForm packageForm in packageCopy.GetPackageForms())
                                    {
                                        string guid = Guid.NewGuid().ToString();

                                        Directory.Move(Path.Combine(extractedPackageFormsSubdirectory, packageForm.SubdirectoryWithFiles), Path.Combine(parentPackageFormSubdirectory, guid));

                                        packageForm.SubdirectoryWithFiles = guid;
                                        packageForm.Id = Guid.NewGuid();
                                        packageForm.IsAttached = true;
                                    }

                                    // Each entry of the clone's PackageForms list is appended in
                                    // order, either to the parent form's child list or to the
                                    // package's top-level list.
                                    foreach (var packageFormTemp in packageCopy.PackageForms)
                                    {
                                        if (parentPackageForm != null)
                                            parentPackageForm.PackageForms.Add(packageFormTemp);
                                        else
                                            package.PackageForms.Add(packageFormTemp);
                                    }

                                    // Read after re-identification, so the caller receives the new
                                    // Id rather than the Id stored in the archive. If there is no
                                    // main form, the out value stays Guid.Empty even though the
                                    // attach succeeds.
                                    var mainForm = packageCopy.GetMainForm();

                                    if (mainForm != null)
                                        mainAttachedPackageFormId = mainForm.Id;

                                    status.Success = true;
                                    status.Message = string.Empty;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception, including one from a folder move, yields a failure whose
                        // Message is only the exception message. No Details are set in this case.
                        status.Success = false;
                        status.Message = ex.Message;
                    }
                    finally
                    {
                        // Runs whether the attach succeeded or not. The temporary folder is
                        // unlocked and deleted, and errors are ignored.
                        if (Directory.Exists(randomDestinationDirectory))
                        {
                            try
                            {
                                FileLockerProject.FileLocker.Instancja.UnlockLockedFiles(randomDestinationDirectory);
                                Directory.Delete(randomDestinationDirectory, true);
                            }
                            catch { }
                        }
                    }
                }
            }
            return status;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public IDocumentInfo GetDocumentInfo(DocumentType documentType, int? idDocument, string wersjaDokumentu)
        {
            // Returns the download links and identifiers of a document. Failures are reported
            // through Status and Message, because exceptions are caught and turned into messages.
            DocumentInfo result = new DocumentInfo();

            try
            {
                // The client comes from a shared proxy instance and is disposed when the block
                // ends.
                using (var webServiceClient = DrukiWebServiceConnectionProxy.Instance.GetClient())
                {
                    string url = webServiceClient.Endpoint.Address.Uri.AbsoluteUri;

                    // The endpoint's own URL is checked first, so no service call is made when it
                    // is unreachable. In that case the checker's message is returned.
                    var connectionStatus = ConnectionChecker.Instance.CheckConnection(url);

                    if (connectionStatus.Success)
                    {
                        DrukPaczkaInfo info = webServiceClient.PobierzDrukInfo(new PobierzDrukInput { idDruk = idDocument, rodzajDruku = (int)documentType, wersjaDokumentu = wersjaDokumentu });

                        // Success needs all three conditions: service status true, the document
                        // not flagged as nonexistent, and a package record present. Otherwise the
                        // service's own message is passed on.
                        if (info.Status && !info.NieIstnieje && info.DrukPaczka != null)
                        {
                            result.Status = true;
                            result.Message = string.Empty;
                            result.FileLink = info.DrukPaczka.LinkDoPliku;
                            result.TestFileLink = info.DrukPaczka.LinkTestowyDoPliku;
                            result.FileVersionId = info.DrukPaczka.IdWersjaPlik;
                            result.FormId = info.DrukPaczka.IdDruk;
                            result.VersionId = info.DrukPaczka.IdWersja;
                            result.FileShortName = info.DrukPaczka.NazwaSkrocona;
                        }
                        else
                        {
                            result.Status = false;
                            result.Message = info.Komunikat;
                        }
                    }
                    else
                    {
                        result.Status = false;
                        result.Message = connectionStatus.Message;
                    }
                }
            }
            catch (Exception ex)
            {
                result.Status = false;
                result.Message = ex.Message;
            }

            return result;
        }
    }
}
