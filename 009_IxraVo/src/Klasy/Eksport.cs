/*
 * Imports an official receipt (UPO) into a document package and fills eDeklaracje data into
 * package forms. The receipt path is either given or built from the declarations folder and the
 * document Uid. The receipt XML is parsed and its schema version is checked. A matching receipt
 * pattern is downloaded when needed and extracted to a temp folder. Its main form is filled and
 * saved, and the resulting archive is attached to the target package's main form. The other two
 * operations fill the reference number or creation date into forms. All saving goes through one
 * private helper, and finally blocks unlock and delete the temp folders.
 */
using BazaKontrahentowProject.Entities;
using DostawcaDrukowProject;
using DostawcaDrukowProject.Calculations.Helpers;
using DostawcaDrukowProject.Calculations.Interfaces;
using DostawcaDrukowProject.Entities;
using DostawcaDrukowProject.Interfaces;
using BraneTorSharedResources;
using DrukProject.Entities.Package;
using DrukProject.Helpers;
using FileLockerProject;
using KonfiguracjaUzytkownikaProjekt;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using WzoryDrukowUstawienia;
using Enums = DostawcaDrukowProject.Enums;
using IxraVo.Properties;

namespace IxraVo.Klasy
{
    ///<summary>
    ///Klasa obsługująca import UPO z eDeklaracji do paczki dokumentu.
    ///</summary>
    class Eksport
    {
        /// <summary>
        /// Passed unchanged into every DostawcaDrukowDruki this class creates, for both receipt
        /// packages and target packages.
        /// </summary>
        private readonly ApplicationInfo applicationInfo;

        public Eksport(ApplicationInfo applicationInfo)
        {
            this.applicationInfo = applicationInfo;
        }

        ///<summary>
        ///Importuje UPO ze wskazanego pliku do paczki bez zapisywania paczki.
        ///</summary>
        ///<param name="ustawieniaEDeklaracje">Definiuje lokalizację plików eDeklaracji.</param>
        ///<param name="upoProvider">Dostarcza dane potrzbne do importu upo z eDeklaracji.</param>
        ///<param name="package">Definiuje wykorzystywane paczki.</param>
        ///<param name="dokument">Definiuje jakiego dokumentu dotyczy import.</param>
        ///<param name="aplikacjaJestKomercyjna">Definiuje czy aplikacja jest komercyjna.</param>
        ///<param name="packageFormsManipulator">Definiuje mechnizm potzrebny do dołączenia formularza do paczki </param>
        ///<param name="xmlUpoPath">Ścieżka potzrebna do importu. Szczegóły: <see cref="IUpoProvider"/></param>
        ///<returns> Identyfikator dołączonego formularza lub Guid.Empty, jeżeli operacja się nie powiodła.</returns>
        internal Task<Guid> ExportAndImportUPOToInternalPackage(UstawieniaEDeklaracje ustawieniaEDeklaracje, IUpoProvider upoProvider, Package package, Dokument dokument, bool aplikacjaJestKomercyjna, IPackageFormsManipulator packageFormsManipulator, string xmlUpoPath)
        {
            // Keeps the caller's path and the UPO type, and passes savePackage false, so the
            // target package is changed only in memory. A null or empty path still falls back to
            // the default path in the core overload.
            return ExportAndImportUPOToInternalPackage(ustawieniaEDeklaracje, upoProvider, package, dokument, aplikacjaJestKomercyjna, packageFormsManipulator, xmlUpoPath, false, Enums.UpoType.UPO);
        }

        ///<summary>
        ///Importuje UPO do paczki i zapisuje paczkę. Scieżka pliku UPO jest nadawana automatycznie.
        ///</summary>
        ///<param name="ustawieniaEDeklaracje">Definiuje lokalizację plików eDeklaracji.</param>
        ///<param name="upoProvider">Dostarcza dane potrzbne do importu upo z eDeklaracji.</param>
        ///<param name="package">Definiuje wykorzystywane paczki.</param>
        ///<param name="dokument">Definiuje jakiego dokumentu dotyczy import.</param>
        ///<param name="aplikacjaJestKomercyjna">Definiuje czy aplikacja jest komercyjna.</param>
        ///<param name="packageFormsManipulator">Definiuje mechnizm potzrebny do dołączenia formularza do paczki </param>
        ///<returns> Identyfikator dołączonego formularza lub Guid.Empty, jeżeli operacja się nie powiodła.</returns>
        internal Task<Guid> ExportAndImportUPOToInternalPackage(UstawieniaEDeklaracje ustawieniaEDeklaracje, IUpoProvider upoProvider, Package package, Dokument dokument, bool aplikacjaJestKomercyjna, IPackageFormsManipulator packageFormsManipulator)
        {
            // Passes a null path, so the core overload derives the default receipt location.
            // Passes savePackage true, so the target archive is rewritten and the document is
            // flagged as having its receipt.
            return ExportAndImportUPOToInternalPackage(ustawieniaEDeklaracje, upoProvider, package, dokument, aplikacjaJestKomercyjna, packageFormsManipulator, null, true, Enums.UpoType.UPO);
        }

        /// <summary>
        /// Core overload, which never lets an exception escape. Each failure clears the cursor
        /// override and shows an error dialog on the main window, so it must run where WPF allows
        /// touching Mouse and the main window. The result is the id of the newly attached form, or
        /// Guid.Empty when the final status is unsuccessful.
        /// </summary>
        internal async Task<Guid> ExportAndImportUPOToInternalPackage(UstawieniaEDeklaracje ustawieniaEDeklaracje, IUpoProvider upoProvider, Package package, Dokument dokument, bool aplikacjaJestKomercyjna, IPackageFormsManipulator packageFormsManipulator, string xmlUpoPath, bool savePackage, Enums.UpoType upoType)
        {
            // Set only through the out parameter of AttachPackageFile. Every failure path forces
            // it back to Empty.
            var packageFormId = Guid.Empty;

            // Starts as success so that, when no download is needed, the status check before using
            // the pattern passes unchanged.
            StatusOperacji.Status status = default(StatusOperacji.Status);
            status.Success = true;
            status.Message = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(xmlUpoPath))
                {
                    // Default path: TworzSciezke combines the declarations path, the document Uid
                    // and a file name made of Ustawienia.PrefiksUpo, the Uid and ".xml".
                    xmlUpoPath = IxraVo.Klasy.Narzedzia.TworzSciezke(ustawieniaEDeklaracje.GetDeclarationsPath(), dokument.Uid, string.Concat(Ustawienia.PrefiksUpo, dokument.Uid, ".xml"));
                }

                // A missing file ends with APSD_NoUpoInUpoPath without calling the provider at
                // all.
                if (File.Exists(xmlUpoPath))
                {
                    // Parses the receipt XML through the provider, which is also given the shared
                    // NHibernate session manager instance.
                    IEdeklaracjeUpo eDeklaracjeInfo = upoProvider.UrzedowePotwierdzenieOdbioru(xmlUpoPath, BazaKontrahentowProject.NHibernateSessionManager.Instance);
                    // The schema version selects the receipt pattern, so a receipt without one is
                    // rejected as a faulty document.
                    if (eDeklaracjeInfo == null || eDeklaracjeInfo.wersjaSchemy == null)
                    {
                        status.Message = Resources.APSD_ErrorInUpoDocument;
                        status.Success = false;
                    }
                    else
                    {
                        // Each call gets its own GUID subfolder of the temp path, so parallel
                        // imports do not share files. The file name is the provider's
                        // SourceDocumentName. The whole subfolder is removed in the last finally
                        // block.
                        string upoPackagePath = Path.Combine(Ustawienia.SciezkaTymczasowa, Guid.NewGuid().ToString(), upoProvider.SourceDocumentName);

                        try
                        {
                            // If a pattern for this schema version and type is already available,
                            // the server is contacted only when an update exists. Otherwise a
                            // download is always attempted.
                            if (upoProvider.UpoIsAvailable(eDeklaracjeInfo.wersjaSchemy, upoType))
                            {
                                if (await upoProvider.CheckIfUpoUpdateIsAvailableAsync())
                                {
                                    // The download's Status replaces the current one, so a failed
                                    // download skips all later work and ends in the error dialog.
                                    status = (await upoProvider.DownloadFromServerAsync()).Status;
                                }
                            }
                            else
                            {
                                status = (await upoProvider.DownloadFromServerAsync()).Status;
                            }
                        }
                        catch (Exception exc)
                        {
                            // Clears any wait cursor before the modal dialog. Status is now false,
                            // so the import stops here.
                            Mouse.OverrideCursor = null;
                            status.Success = false;
                            status.Message = ExceptionExtensionProject.ExceptionExtension.ErrorInfo(exc);
                            packageFormId = Guid.Empty;
                            WPFMessages.Error.Show(Resources.ADSO_Error, status.Message, Application.Current.MainWindow);
                        }

                        if (status.Success)
                        {
                            // Checked again because the download may have just supplied the
                            // pattern. If it is still unavailable, the result is
                            // APSD_NoUpoPattern.
                            if (upoProvider.UpoIsAvailable(eDeklaracjeInfo.wersjaSchemy, upoType))
                            {
                                // Get receives upoPackagePath as its target, and the next steps
                                // unpack the archive from that path.
                                status = upoProvider.Get(eDeklaracjeInfo.wersjaSchemy, upoPackagePath, upoType);
                                if (status.Success)
                                {
                                    // Declared outside the try so the finally block can clean up
                                    // whatever was created, even if extraction or loading failed
                                    // partway.
                                    Package upoPackage = null;
                                    DostawcaDrukowDruki.Entities.DostawcaDrukowDruki upoDostawcaDrukow = null;
                                    try
                                    {
                                        try
                                        {
                                            // A second, separate GUID folder holds the extracted
                                            // contents, apart from the folder holding the archive.
                                            string tmpDir = Path.Combine(Ustawienia.SciezkaTymczasowa, Guid.NewGuid().ToString());
                                            status = new WzoryDrukowPakowanie.Pakowanie(Ustawienia.SciezkaTymczasowa).Wypakuj(upoPackagePath, tmpDir);
                                            if (status.Success)
                                            {
                                                // The package object is built from the archive path
                                                // and the extracted folder. Its
                                                // PathToExtractedPackage is what cleanup and saving
                                                // use later.
                                                upoPackage = Package.ToObject(upoPackagePath, tmpDir);
                                                // A form provider over the receipt package, used to
                                                // open its main form and later to save the form
                                                // data. The other arguments are passed as they
                                                // stand.
                                                upoDostawcaDrukow = new DostawcaDrukowDruki.Entities.DostawcaDrukowDruki(upoPackage, null, aplikacjaJestKomercyjna, true, applicationInfo);
                                                PackageForm upoMainForm = null;
                                                if (upoPackage != null)
                                                {
                                                    upoMainForm = upoPackage.GetMainForm();
                                                }

                                                OtwartyDruk upoForm = upoDostawcaDrukow.DrukPobierz(upoMainForm.Id);
                                                if (upoForm != null)
                                                {
                                                    // Copies the parsed receipt data into the pattern's
                                                    // main form. On success, the shared helper saves the
                                                    // forms and updates the receipt package's archive.
                                                    status = upoForm.FillEdeklaracjeUpoDocument(eDeklaracjeInfo);
                                                    if (status.Success)
                                                    {
                                                        status = UzupelnijFormularzDaneIZatwierdzFormularz(upoPackage, upoDostawcaDrukow);
                                                    }
                                                }
                                                else
                                                {
                                                    status.Message = Resources.ADSO_UnableToLoadUPO;
                                                    status.Success = false;
                                                }
                                            }
                                        }
                                        catch (Exception exc)
                                        {
                                            // Reports the error here; the surrounding finally
                                            // still removes the extracted folder.
                                            status.Message = ExceptionExtensionProject.ExceptionExtension.ErrorInfo(exc);
                                            status.Success = false;
                                            packageFormId = Guid.Empty;
                                            WPFMessages.Error.Show(Resources.ADSO_Error, status.Message, Application.Current.MainWindow);
                                        }
                                    }
                                    finally
                                    {
                                        // Runs on success and on failure. It removes only the
                                        // extracted folder; the archive's own GUID folder
                                        // survives, because the archive is still needed for
                                        // attaching.
                                        RemoveTemporaryFilesAndDirectoryAfterOperation(upoPackage, upoDostawcaDrukow);
                                    }

                                    DostawcaDrukowDruki.Entities.DostawcaDrukowDruki dostawcaDrukowDruki = null;
                                    try
                                    {
                                        try
                                        {
                                            // Attaching happens only when the receipt form was
                                            // filled and saved. Otherwise the flow goes straight
                                            // to the finally cleanup.
                                            if (status.Success)
                                            {
                                                // A provider over the target package, needed by the
                                                // shared helper when savePackage is true.
                                                dostawcaDrukowDruki = new DostawcaDrukowDruki.Entities.DostawcaDrukowDruki(package, null, aplikacjaJestKomercyjna, true, applicationInfo);
                                                PackageForm mainForm = null;
                                                if (package != null)
                                                {
                                                    mainForm = package.GetMainForm();
                                                    // Attaches the receipt archive as a file of the
                                                    // target's main form, and the new form's id comes
                                                    // back through packageFormId. The -1 and false
                                                    // arguments are passed as they stand.
                                                    status = packageFormsManipulator.AttachPackageFile(package, mainForm, upoPackagePath, out packageFormId, -1, false);
                                                    // With savePackage false, the attachment exists only
                                                    // in the in-memory package, and the caller must save
                                                    // it.
                                                    if (status.Success && savePackage)
                                                    {
                                                        status = UzupelnijFormularzDaneIZatwierdzFormularz(package, dostawcaDrukowDruki);
                                                        if (status.Success)
                                                        {
                                                            // The document is flagged and persisted through
                                                            // DokumentEdycja only after the target archive was
                                                            // updated successfully.
                                                            dokument.UzupelnionoUpo = true;
                                                            BazaKontrahentowProject.Helpers.DokumentZarzadzanie.DokumentEdycja(dokument);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception exc)
                                        {
                                            Mouse.OverrideCursor = null;
                                            status.Message = ExceptionExtensionProject.ExceptionExtension.ErrorInfo(exc);
                                            status.Success = false;
                                            packageFormId = Guid.Empty;
                                            WPFMessages.Error.Show(Resources.ADSO_Error, status.Message, Application.Current.MainWindow);
                                        }
                                    }
                                    finally
                                    {
                                        // Unlocks files under the archive path before its folder
                                        // is deleted, on both success and failure.
                                        FileLocker.Instancja.UnlockLockedFiles(upoPackagePath);
                                        // Deletes the GUID folder created for the receipt archive.
                                        // UsunKatalogTymczasowy skips it unless the path lies
                                        // under the system temp path.
                                        UsunKatalogTymczasowy(Path.GetDirectoryName(upoPackagePath));
                                    }
                                }
                            }
                            else
                            {
                                // Reached when the pattern is still missing after a successful or
                                // skipped download.
                                status.Message = Resources.APSD_NoUpoPattern;
                                status.Success = false;
                            }
                        }
                    }
                }
                else
                {
                    // Reached when the given or derived receipt path does not point to an existing
                    // file.
                    status.Message = Resources.APSD_NoUpoInUpoPath;
                    status.Success = false;
                }

                // A common dialog for failures reported only through status, such as an invalid
                // receipt or a missing pattern. It also runs after an inner catch has already
                // shown its own dialog.
                if (!status.Success)
                {
                    Mouse.OverrideCursor = null;
                    WPFMessages.Error.Show(Resources.ADSO_Error, status.Message, Application.Current.MainWindow);
                }
            }
            catch (Exception exc)
            {
                Mouse.OverrideCursor = null;
                status.Success = false;
                status.Message = ExceptionExtensionProject.ExceptionExtension.ErrorInfo(exc);
                packageFormId = Guid.Empty;
                WPFMessages.Error.Show(Resources.ADSO_Error, status.Message, Application.Current.MainWindow);
            }

            // For example, an attach that succeeded followed by a failed save still returns Empty,
            // even though the form stays attached in memory.
            if (!status.Success)
            {
                packageFormId = Guid.Empty;
            }

            return packageFormId;
        }

        /// <summary>
        /// Uzupełnia numer referencyjny dokumentu w formularzach paczki, które go wymagają, i zapisuje paczkę.
        /// </summary>
        internal StatusOperacji.Status UzupelnijNumerReferencyjny(Dokument dokument, Package package, bool aplikacjaJestKomercyjna)
        {
            // Succeeds only when at least one form has a reference number formula and every such
            // form accepts the number; only then is the package saved. Forms that cannot be
            // opened, or that have no formula, are skipped. Example: a form without a formula plus
            // one form filled successfully leads to a save. One failed form means failure with no
            // save, even if others were filled.
            StatusOperacji.Status status = default(StatusOperacji.Status);
            status.Success = true;
            status.Message = string.Empty;
            try
            {
                // Opens forms by id from this package. The null check on the package comes after
                // this construction.
                var dostawcaDrukowDruki = new DostawcaDrukowDruki.Entities.DostawcaDrukowDruki(package, null, aplikacjaJestKomercyjna, true, applicationInfo);
                if (package == null)
                {
                    status.Message = "Nie wskazano paczki.";
                    status.Success = false;
                }
                else
                {
                    IEnumerable<PackageForm> packageForms = package.GetPackageForms();
                    // A null form list and an empty one are treated the same way, and nothing is
                    // saved.
                    if (packageForms == null || !packageForms.Any())
                    {
                        status.Message = "Paczka nie zawiera formularzy.";
                        status.Success = false;
                    }
                    else
                    {
                        // wszystkieUzupelnione turns false on any fill failure, and uzupelniono
                        // turns true on any success. Together they choose one of the three
                        // outcomes after the loop.
                        bool wszystkieUzupelnione = true;
                        bool uzupelniono = false;
                        foreach (PackageForm packageForm in packageForms)
                        {
                            OtwartyDruk otwartyDruk = dostawcaDrukowDruki.DrukPobierz(packageForm.Id);
                            if (otwartyDruk == null)
                            {
                                continue;
                            }

                            DrukProject.Druk druk = otwartyDruk.Druk;
                            // Only forms whose Druk defines a non-blank
                            // FillEdeklaracjeReferenceNumberFormula take part. A null Druk counts
                            // as having no formula.
                            string formula = druk != null ? druk.FillEdeklaracjeReferenceNumberFormula : null;
                            if (!string.IsNullOrWhiteSpace(formula))
                            {
                                // Overwritten for each form. After the loop only the flags matter,
                                // because each of the three branches replaces the status or its
                                // message.
                                status = otwartyDruk.FillEdeklaracjeReferenceNumber(dokument.NrReferencyjny);
                                if (status.Success)
                                {
                                    uzupelniono = true;
                                }
                                else
                                {
                                    wszystkieUzupelnione = false;
                                }
                            }
                        }

                        // Saving happens only when there were no failures and at least one
                        // success.
                        if (wszystkieUzupelnione && uzupelniono)
                        {
                            status = UzupelnijFormularzDaneIZatwierdzFormularz(package, dostawcaDrukowDruki);
                        }
                        else if (wszystkieUzupelnione)
                        {
                            // Reached with no failures and no successes, which means no form had a
                            // formula.
                            status.Success = false;
                            status.Message = "Żaden formularz paczki nie wymaga numeru referencyjnego.";
                        }
                        else
                        {
                            // At least one fill failed, so the package is left unsaved even if
                            // other forms were filled.
                            status.Message = "Nie udało się uzupełnić numeru referencyjnego.";
                            status.Success = false;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // The error is returned in the status without a dialog, unlike the UPO import.
                status.Message = ExceptionExtensionProject.ExceptionExtension.ErrorInfo(exc);
                status.Success = false;
            }

            return status;
        }

        /// <summary>
        /// Uzupełnia datę utworzenia dokumentu w formularzach paczki i zapisuje paczkę.
        /// </summary>
        internal StatusOperacji.Status UzupelnijDateUtworzenia(Dokument dokument, Package package, bool aplikacjaJestKomercyjna)
        {
            // Unlike the reference number, the date goes to every form that opens, with no formula
            // check, and the package is saved only if no form fails. If no form opens at all, the
            // flag stays true and the package is saved unchanged.
            var status = new StatusOperacji.Status(true);
            try
            {
                var dostawcaDrukowDruki = new DostawcaDrukowDruki.Entities.DostawcaDrukowDruki(package, null, aplikacjaJestKomercyjna, true, applicationInfo);
                if (package == null)
                {
                    status.Message = "Nie wskazano paczki.";
                    status.Success = false;
                }
                else
                {
                    IEnumerable<PackageForm> packageForms = package.GetPackageForms();
                    if (packageForms == null || !packageForms.Any())
                    {
                        status.Message = "Paczka nie zawiera formularzy.";
                        status.Success = false;
                    }
                    else
                    {
                        bool wszystkieUzupelnione = true;
                        foreach (PackageForm packageForm in packageForms)
                        {
                            OtwartyDruk otwartyDruk = dostawcaDrukowDruki.DrukPobierz(packageForm.Id);
                            if (otwartyDruk != null)
                            {
                                // Overwritten for each form. A failure only clears the flag, and
                                // the loop continues with the remaining forms.
                                status = otwartyDruk.FillEdeklaracjeCreationDate(dokument.DataUtworzenia);
                                if (!status.Success)
                                {
                                    wszystkieUzupelnione = false;
                                }
                            }
                        }

                        // On success the status comes from the save. On failure it gets a generic
                        // message replacing the last form's message.
                        if (wszystkieUzupelnione)
                        {
                            status = UzupelnijFormularzDaneIZatwierdzFormularz(package, dostawcaDrukowDruki);
                        }
                        else
                        {
                            status.Message = "Nie udało się uzupełnić daty utworzenia.";
                            status.Success = false;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Exceptions come back in the status without a dialog.
                status.Message = ExceptionExtensionProject.ExceptionExtension.ErrorInfo(exc);
                status.Success = false;
            }

            return status;
        }

        /// <summary>
        /// Shared save step. It saves the provider's form data, updates minimal app versions,
        /// writes the package config XML into the extracted folder, prunes files that no longer
        /// exist, then updates the archive at PathToPackageFile. If either argument is null,
        /// nothing is saved and the default Status is returned.
        /// </summary>
        private StatusOperacji.Status UzupelnijFormularzDaneIZatwierdzFormularz(Package package, DostawcaDrukowDruki.Entities.DostawcaDrukowDruki DostawcaDrukowDruki)
        {
            StatusOperacji.Status status = default(StatusOperacji.Status);
            if (DostawcaDrukowDruki != null && package != null)
            {
                // The file list is taken before the forms are saved and before pruning, and this
                // list is what UpdateZip receives.
                List<string> filesToSave = package.FilesToSave();
                status = DostawcaDrukowDruki.SaveFormsData();

                if (status.Success)
                {
                    // Runs before ToXML, so any change it makes to the package is included in the
                    // written config file.
                    MinAppVersionHelper.UpdateMinimalAppVersions(package);
                    status = package.ToXML(Path.Combine(package.PathToExtractedPackage, Ustawienia.PackageConfigFile));
                    if (status.Success)
                    {
                        package.RemoveNonExistentFilesAndFoldersRelatedWithFormsAndGetFilePaths();
                        // Updates the archive in place from the extracted folder. Any failure
                        // status from the earlier steps skips this update.
                        status = new WzoryDrukowPakowanie.Pakowanie(Ustawienia.SciezkaTymczasowa).UpdateZip(package.PathToPackageFile, filesToSave, null, package.PathToExtractedPackage);
                    }
                }
            }

            return status;
        }

        /// <summary>
        /// Cleans up a package extracted to temp: the provider's Posprzataj, dropping the form
        /// list, then unlocking and deleting the extracted folder. Both arguments may be null. With
        /// a null package the path stays empty, so the unlock gets an empty string and the delete
        /// is skipped.
        /// </summary>
        private void RemoveTemporaryFilesAndDirectoryAfterOperation(Package package, DostawcaDrukow dostawcaDrukow)
        {
            string extractedPath = string.Empty;
            if (package != null)
            {
                extractedPath = package.PathToExtractedPackage;
            }

            if (dostawcaDrukow != null)
            {
                // Lets the provider release its own resources before the folder it worked in is
                // deleted.
                dostawcaDrukow.Posprzataj();
            }

            if (package != null && package.PackageForms != null)
            {
                package.PackageForms = null;
            }

            package = null;
            // Unlocks first, because locked files could make the recursive delete fail.
            FileLocker.Instancja.UnlockLockedFiles(extractedPath);
            UsunKatalogTymczasowy(extractedPath);
        }

        /// <summary>
        /// Deletes recursively only a path that exists and contains the system temp path as a
        /// substring; other paths are left alone. Any exception is swallowed, so cleanup never
        /// changes the outcome of the calling operation.
        /// </summary>
        private void UsunKatalogTymczasowy(string path)
        {
            try
            {
                if (!string.IsNullOrEmpty(path))
                {
                    if (path.Contains(Path.GetTempPath()) && Directory.Exists(path))
                    {
                        Directory.Delete(path, true);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
