/*
 * Uploads the open package file to cloud storage, shows error dialogs, attaches package files to
 * related forms, reorders forms and handles a few toolbar buttons for the main window.
 * PrepareCloudStorage first checks the internet connection. It then takes the file stream held by
 * the file locker, or opens one and locks it, and waits for CloudStorageActions.UpdateFile to
 * finish; every failure goes to ReportFileUpdatingResults. The import handler asks for a package
 * file. It merges the file through AttachExistingPackageFile when an existing package form already
 * lists the related form, and otherwise hands it to _formsManager. Reordering and attaching both
 * end by recalculating all forms through DostawcaDrukow.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ApplicationUpdateChecker;
using ApplicationUpdateChecker.Interfaces;
using DostawcaDrukowProject.FormsManager;
using DostawcaDrukowProject.FormsManager.Reload;
using DostawcaDrukowProject.FormsManager.Texts;
using DostawcaDrukowProject.Interfaces;
using DostawcaDrukowProject.Tools;
using BraneTor.PackageForms.Enums;
using BraneTor.PackageForms.Events;
using BraneTorCloudStorage.Entities;
using BraneTorCloudStorage.Enums;
using BraneTorCloudStorage.GoogleDrive.Entities;
using BraneTorSharedResources.Properties;
using DrukProject.Entities.Package;
using ExceptionExtensionProject;
using Nordazo.AktywacjaAplikacji;
using Nordazo.InternetConnection;
using StatusOperacji;
using WzoryDrukowMechanizmy;
using WzoryDrukowUstawienia;

namespace BraneTor.Okna
{
    public partial class OknoGlowneAplikacja : Window, IPackageFormReloader, IPackageStoreDeclarationId, IAktualizacjaCheckWindow, IActivationProcessWatcher, IPackageFormsProvider, INotifyPropertyChanged
    {
        /// <summary>
        /// Returns true only when both the connection check and the cloud update succeed. On any
        /// failure an error dialog has already been shown before false is returned, so callers need
        /// only the boolean.
        /// </summary>
        private Boolean PrepareCloudStorage()
        {
            Boolean result = true;

            #region Sprawdzanie połączenia internetowego
            // The check receives the cloud file id. On failure its message is replaced with the
            // standard no-internet text before it is reported.
            Status _statusInternetConnection = new ConnectionChecker()
                .CheckConnection(_packageCloudInfo.FileId);

            if(!_statusInternetConnection.Success)
            {
                result = false;
                _statusInternetConnection.Message = WzoryDrukowMechanizmy.Teksty.InternetConnection.BladPolaczenieInternetowe;
                ReportFileUpdatingResults(_statusInternetConnection);
                return result;
            }
            #endregion

            // Starts as success and is only changed in the catch block, where it becomes the
            // response's status.
            Status _statusCollection = new Status(true);
            // Created before the try so the catch block has a response to attach the failure
            // status to, and finally can read it on both paths.
            FileResponse _previousResponse = new FileResponse();
            FileStream _fileStream;

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                // Reuses the stream the file locker already holds for this path. Only when none is
                // held is the file opened read-only with ReadWrite sharing and then registered
                // with the locker, so the file stays locked after the upload.
                _fileStream = FileLockerProject.FileLocker.Instancja.GetFileStream(_packageCloudInfo.CurrentPath);

                if (_fileStream == null)
                {
                    _fileStream = File.Open(_packageCloudInfo.CurrentPath, FileMode.Open,
                                                          FileAccess.Read,
                                                          FileShare.ReadWrite);
                    FileLockerProject.FileLocker.Instancja.LockFileStream(_fileStream);
                }

                // Result blocks the UI thread until the upload task ends, and the wait cursor is
                // the only feedback meanwhile. A fault in the task surfaces here as an exception
                // and is caught below.
                _previousResponse =
                    CloudStorageActions.UpdateFile(_packageCloudInfo, _fileStream,
                                                   ApplicationsUsingCloud.BraneTor).Result;
            }
            catch (Exception exception)
            {
                _statusCollection.Success = false;
                _statusCollection.Message = Teksty.Bledy.Inne.CloudStorage_UpdateFileError;
                _statusCollection.Details = exception.ErrorInfo();
                _previousResponse.StatusOperacji = _statusCollection;
            }
            finally
            {
                // Runs on both paths, so the cursor is always restored. A failure reported either
                // by UpdateFile's own status or by the catch block is shown exactly once here.
                Mouse.OverrideCursor = null;

                if (!_previousResponse.StatusOperacji.Success)
                {
                    result = false;
                    ReportFileUpdatingResults(_previousResponse.StatusOperacji);
                }
            }

            return result;
        }

        #region ReportFileUpdatingResults
        /// <summary>
        /// Shows a modal error dialog built from the status. Message becomes the body text, and
        /// Details goes into the details area only when it is not empty. It also resets the cursor
        /// and enables saving again, so the user can retry after a failed update.
        /// </summary>
        private void ReportFileUpdatingResults(Status e)
        {
            Mouse.OverrideCursor = null;
            obslugaKontrolekDostawcyDrukow_SetIsSaveEnabled(true);

            string message = e.Message;
            string details = e.Details;

            var parameters = new WPFMessages.Entities.MessageParameters();
            var messageWindow = new WPFMessages.Windows.MessageWindow(parameters);

            var messageContent = new TextBlock { TextWrapping = TextWrapping.Wrap };
            messageContent.Inlines.Add(message);

            // The OK button closes through CloseMessageWindow rather than the default closing, so
            // the state panel is also updated after the dialog.
            Button btnOk = new Button { Content = WPFMessages.Helpers.MessageButtons.Caption(WPFMessages.Enums.ResponseEnum.OK, null, null, null), Height = 23, Width = 150 };
            btnOk.Click += delegate
            {
                CloseMessageWindow(messageWindow);
            };

            // The dialog is owned by the application's main window, not necessarily by this
            // instance.
            parameters.OwnerWindow = Application.Current.MainWindow;
            parameters.WindowType = WPFMessages.Enums.WindowType.Error;
            parameters.Title = WPFMessages.Helpers.MessageButtons.DefaultTitle(WPFMessages.Enums.WindowType.Error);
            parameters.MessageContent = messageContent;

            if (!String.IsNullOrEmpty(details)) parameters.MessageDetails = WPFMessages.Entities.MessageCore.GenerateTextBlock(details);

            parameters.AddButton(btnOk);

            // Blocks until the OK button closes the window.
            messageWindow.ShowDialog();
        }
        #endregion

        private void CloseMessageWindow(WPFMessages.Windows.MessageWindow window)
        {
            // DialogResult is set before Close, so the pending ShowDialog call returns true.
            window.DialogResult = true;
            window.Close();

            PokazOkienkoDotyczaceStanu(false, true, false);
        }

        /// <summary>
        /// Any resize reruns the layout update.
        /// </summary>
        private void MainWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            OknoGlowneAplikacja_LayoutUpdated();
        }

        /// <summary>
        /// Lets the user pick a package file for a related form. If a package form of this form
        /// already lists a related form with the same IdDrukSerwis, the file is merged into it.
        /// Otherwise the forms manager attaches it with an IdDrukSerwis check.
        /// </summary>
        private void PackageFormsContainer_ImportExistingFormEvent(object sender, ImportExistingPackageToPackageFormEventArgs e)
        {
            string filePath = null;
            var form = e.PackageForm;
            RelatedForm relatedForm = e.RelatedForm;
            Int32 relatedFormId = relatedForm.IdDrukSerwis;

            using (var openFileDialog = new System.Windows.Forms.OpenFileDialog())
            {
                // Shows only files with the package extension from settings, starting in the last
                // used folder, or in the default folder when none is remembered.
                openFileDialog.Filter = Ustawienia.DrukRozszerzenieOpis + @" (*" + Ustawienia.DrukRozszerzenie + "|*" + Ustawienia.DrukRozszerzenie;
                if (String.IsNullOrEmpty(_ostatnioZapisywanyOtwieranyKatalog))
                    openFileDialog.InitialDirectory = _domyslnyKatalog;
                else
                    openFileDialog.InitialDirectory = _ostatnioZapisywanyOtwieranyKatalog;

                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK && !String.IsNullOrEmpty(openFileDialog.FileName))
                    filePath = openFileDialog.FileName;
            }

            // Cancel or an empty file name ends the import without changes.
            if (String.IsNullOrEmpty(filePath)) return;

            // Picks the first package form whose RelatedForms contain the id. For example, with id
            // 42 listed under the second package form, that form is used and the manager path is
            // skipped.
            PackageForm packageForm = form.PackageForms.FirstOrDefault(o => o.RelatedForms.Select(x => x.IdDrukSerwis).Contains(relatedFormId));

            if (packageForm != null)
            {
                AttachExistingPackageFile(filePath, packageForm.RelatedForms.FirstOrDefault(x => x.IdDrukSerwis == relatedFormId), packageForm);
                return;
            }

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                Guid guid;
                Status statusOperacji = _formsManager.AttachPackageFileWithCheckingIdSerwis(AktualnyPakiet, form, filePath, relatedFormId, out guid);

                if (!statusOperacji.Success)
                {
                    // A failed status is shown as an error. Exceptions instead show their full
                    // text and details.
                    WPFMessages.Error.Show(statusOperacji.Message, statusOperacji.Details, this);
                }

                Mouse.OverrideCursor = null;
            }
            catch (Exception exception)
            {
                WPFMessages.Error.Show(exception.ToString(), exception.ErrorInfo(), this);
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Unpacks the chosen file into a fresh temporary folder and attaches it only after several
        /// checks pass: unpacking succeeds, the file has the new format, the app meets the
        /// package's minimum version, and the package's main form has the target IdDrukSerwis. Each
        /// failing check sets _status and returns. The finally block deletes the folder,
        /// recalculates after success and shows any error once.
        /// </summary>
        private void AttachExistingPackageFile(String filePath, RelatedForm relatedForm, PackageForm packageForm)
        {
            Status _status = new Status(true);

            DrukProject.Entities.Package.Package _package = null;
            // A Guid-named subfolder keeps each import's unpacked files apart from others in the
            // shared temp path.
            String _workingDirectory = Path.Combine(WzoryDrukowUstawienia.Ustawienia.SciezkaTymczasowa, Guid.NewGuid().ToString());

            try
            {
                if (!Directory.Exists(_workingDirectory))
                    Directory.CreateDirectory(_workingDirectory);

                Status statusCopyAttachments = new WzoryDrukowPakowanie.Pakowanie(WzoryDrukowUstawienia.Ustawienia.SciezkaTymczasowa).Wypakuj(filePath, _workingDirectory);

                if (!statusCopyAttachments.Success)
                {
                    _status.Success = false;
                    _status.Message = Teksty.Bledy.Inne.BladOtwieranieDruku;
                    // Both the message and the details of the unpacking status end up in the
                    // details text.
                    _status.Details = String.Join(Environment.NewLine, statusCopyAttachments.Message, statusCopyAttachments.Details);
                    return;
                }

                if (!FileHasNewFormat(filePath))
                {
                    _status.Success = false;
                    _status.Message = FormsManagerTexts.Error_AttachingPackageFile_ExternalFormMustHaveNewFormat;
                    return;
                }

                // Reads the package config file from the unpacked folder and compares it with the
                // running version for this application.
                if (!DrukProject.Helpers.MinAppVersionHelper.MinAppVersionCheck<DrukProject.Entities.Package.Package>(Path.Combine(_workingDirectory, WzoryDrukowUstawienia.Ustawienia.PackageConfigFile), AktualizacjaAplikacji.AktualnaWersja, DrukProject.Enums.AplikacjeWykorzystujaceDruki.BRANETOR))
                {
                    _status.Success = false;
                    _status.Message = DrukProject.Teksty.Bledy.Druk.BladDrukWymaganaNowszaWersjaAplikacji;
                    return;
                }

                _package = DrukProject.Entities.Package.Package.ToObject(filePath, _workingDirectory);

                if (_package.GetMainForm().IdDrukSerwis != packageForm.IdDrukSerwis)
                {
                    _status.Success = false;
                    _status.Message = FormsManagerTexts.Error_AttachingPackageFile_MainPackageFormWrongIdSerwis;
                    return;
                }

                AttachRelatedForms(relatedForm, packageForm, true, _package);
            }
            catch (Exception exception)
            {
                _status.Success = false;
                _status.Message = exception.Message;
            }
            finally
            {
                // Files in the folder are unlocked first so the recursive delete is not blocked by
                // open handles. Cleanup errors are swallowed so they cannot replace the attach
                // result.
                if (Directory.Exists(_workingDirectory))
                    try
                    {
                        FileLockerProject.FileLocker.Instancja.UnlockLockedFiles(_workingDirectory);
                        Directory.Delete(_workingDirectory, true);
                    }
                    catch
                    {

                    }

                if (_status.Success)
                {
                    // The recalculation status replaces _status, so a recalculation failure is
                    // shown by the check below.
                    _status = DostawcaDrukow.PrzeliczWszystkieDruki();
                    UstawWersjeOtwartegoFormularza();
                }

                if (!_status.Success)
                {
                    WPFMessages.Error.Show(_status.Message, _status.Details, this);
                }
            }
        }

        /// <summary>
        /// Zmiana kolejności druków
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PackageFormsContainer_ReoderPackageFormEvent(Object sender, ReorderPackageFormEventArgs e)
        {
            // Moves the form one step within its parent's PackageForms. The parent is found among
            // all parent-child pairs of the opened main form. Moving UP at index 0 or DOWN at the
            // last index does nothing; for example, with three forms, position 2 moving DOWN fails
            // 3 > 3.
            var form = e.PackageForm;
            ReorderDirection direction = e.ReoderDirection;

            var parentChildPackages = GetOpenedMainForm(form).GetAllChildrenWithParent();
            var relation = parentChildPackages.FirstOrDefault(o => o.ChildForm == form);

            ObservableCollection<PackageForm> packageCollection = relation.ParentForm.PackageForms;

            // Collections with fewer than two forms are left as they are.
            if (packageCollection != null && packageCollection.Any() && packageCollection.Count > 1)
            {
                // Zmiana pozycji w kolekcji PackageForm
                Int32 position = packageCollection.IndexOf(form);

                if (direction == ReorderDirection.UP)
                {
                    if (position != 0) packageCollection.Move(position, position - 1);
                }
                else if (direction == ReorderDirection.DOWN)
                {
                    if (packageCollection.Count > position + 1) packageCollection.Move(position, position + 1);
                }
            }

            // Forms are recalculated and saving is enabled even when no move happened.
            DostawcaDrukow.PrzeliczWszystkieDruki();
            obslugaKontrolekDostawcyDrukow_SetIsSaveEnabled(true);
        }

        /// <summary>
        /// Passes newIndex to ZmienKolejnoscOtwartychDrukow in either branch; oldIndex only decides
        /// which branch runs.
        /// </summary>
        private void ChangeCollectionIndex(PackageForm packageForm, Int32 oldIndex, Int32 newIndex)
        {
            if (oldIndex > newIndex)
            {
                DostawcaDrukow.ZmienKolejnoscOtwartychDrukow(packageForm, newIndex);
                return;
            }

            DostawcaDrukow.ZmienKolejnoscOtwartychDrukow(packageForm, newIndex);
        }

        /// <summary>
        /// Opens the download window as a modal dialog owned by this window.
        /// </summary>
        private void btnDownloadDatabase_Click(object sender, RoutedEventArgs e)
        {
            var window = new BraneTor.Podmioty.Windows.WindowDownloadDatabaseFromServer();
            window.Owner = this;

            window.ShowDialog();
        }

        /// <summary>
        /// Refresh rechecks the news date, passing false.
        /// </summary>
        private void btnRefreshBase_Click(Object sender, RoutedEventArgs e) => SprawdzDateNowosci(false);
    }
}
