/*
 * Opens and saves print packages in a remote file storage service for the main window, and does so
 * only while commercial activation is active; otherwise it shows an information message. Opening
 * either fetches a given cloud entry directly or lets the user pick one in a storage explorer
 * dialog. It then rebuilds _packageCloudInfo from the downloaded file and hands the local path to
 * OpenPackage. A failed connection shows an error window whose button opens the server settings
 * and retries with a forced service reset. Saving picks a target in the explorer's save mode and
 * then either uploads a copy, or moves the package into a fresh temporary folder and reopens it
 * from there as a cloud package. _packageCloudInfo is the shared state: its file id preselects the
 * explorer, and its service replaces the default server when saving.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using ApplicationUpdateChecker;
using ApplicationUpdateChecker.Interfaces;
using ClassExtensionProject;
using DostawcaDrukowProject;
using DostawcaDrukowProject.FormsManager.Reload;
using DostawcaDrukowProject.Interfaces;
using DostawcaDrukowProject.Tools;
using BraneTor.Entities;
using BraneTor.Enums;
using BraneTor.OstatnioOtwarte;
using BraneTorCloudStorage;
using BraneTorCloudStorage.Entities;
using BraneTorCloudStorage.Enums;
using BraneTorCloudStorage.Windows;
using ExceptionExtensionProject;
using FileLockerProject;
using Nordazo.AktywacjaAplikacji;
using Nordazo.AktywacjaAplikacji.AktywacjaWebService;
using Nordazo.AktywacjaAplikacji.Enums;
using Nordazo.InternetConnection;
using KonfiguracjaUzytkownikaProjekt;
using KonfiguracjaUzytkownikaProjekt.Enums;
using WPFMessages;
using WPFMessages.Entities;
using WPFMessages.Enums;
using WPFMessages.Windows;
using WzoryDrukowDrukowanie;
using WzoryDrukowPakowanie;
using WzoryDrukowUstawienia.Enums;
using static DrukProject.Teksty.General;



namespace BraneTor.Okna
{
    public partial class OknoGlowneAplikacja
        : IPackageFormReloader, IPackageStoreDeclarationId, IAktualizacjaCheckWindow, IActivationProcessWatcher,
          IPackageFormsProvider
    {

        #region Open from cloud

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PackageOpenFromCloud(PackageCloudInfo packageCloudInfo = null, bool forceServiceReset = false)
        {
            // Any exception, including one thrown by OpenPackage, ends in the catch below, which
            // shows an error, cleans the cloud entry and closes this window.
            try
            {
                if (_aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaAktywna)
                {
                    #region Active comercial subscription

                    // A false result from the save-changes prompt stops the open, so unsaved work
                    // is not replaced.
                    var disableSave = SaZmianyPytanieZapiszOrazKontynuacja(
                        Teksty.Pytania.Inne.PytanieDrukCzyZapisacZmianyPrzedOtwarciemDruku, false);

                    if (!disableSave)
                        return;

                    CloudFile cloudFile = null;

                    var cloudStorageSettings = new CloudStorageSettings()
                    {
                        AcceptedFileTypes = new Dictionary<string, string>
                        {
                            { WzoryDrukowUstawienia.Ustawienia.DrukRozszerzenie, WzoryDrukowUstawienia.Ustawienia.DrukRozszerzenieOpis }
                        }
                    };

                    // Stays empty unless the open package came from the cloud, in which case the
                    // explorer starts at that file's id.
                    string fileId = string.Empty;

                    if (AktualnyPakiet != null && _packageCloudInfo != null)
                    {
                        fileId = _packageCloudInfo.FileId;
                    }

                    // With an entry supplied by the caller, the file is fetched directly and the
                    // explorer is skipped; the call waits synchronously on the returned task.
                    if (packageCloudInfo != null)
                    {
                        // The wait cursor is reset in the finally block on every exit path,
                        // including the early returns further down.
                        Mouse.OverrideCursor = Cursors.Wait;

                        var cloudActionResult = CloudStorageActions
                            .OpenFile(packageCloudInfo, WzoryDrukowUstawienia.Ustawienia.SciezkaTymczasowa,
                                ApplicationsUsingCloud.WalidatorNordazo, forceServiceReset).Result;

                        if (cloudActionResult.StatusOperacji.Success)
                        {
                            cloudFile = cloudActionResult.CloudFile;
                        }
                        else if (cloudActionResult.FileNotFound)
                        {
                            WPFMessages.Error.Show(cloudActionResult.StatusOperacji.Message,
                                cloudActionResult.StatusOperacji.Details, this);
                            // A file that no longer exists remotely is dropped from the recently
                            // opened list, and the start page list is reloaded so the stale entry
                            // disappears.
                            OstatnioOtwarteDruki.Usun(packageCloudInfo);
                            StartPageReloadLastOpened();
                        }
                        else
                        {
                            // Any other failure is treated as a connection problem and offers the
                            // server settings with a retry.
                            ShowCloudConnectionError(cloudActionResult.StatusOperacji, packageCloudInfo);
                        }
                    }
                    else
                    {
                        CloudStorageExplorer cloud = new CloudStorageExplorer(
                            _konfiguracjaUzytkownika.KonfiguracjaSerweraZdalnego.DomyslnySerwerZdalny,
                            OpeningModes.Open,
                            WzoryDrukowUstawienia.Ustawienia.SciezkaTymczasowa,
                            fileId,
                            ApplicationsUsingCloud.WalidatorNordazo,
                            cloudStorageSettings,
                            null);

                        try
                        {
                            cloud.Owner = this;

                            bool? result = cloud.ShowDialog();

                            if (result == true)
                            {
                                cloudFile = cloud.CloudFile;
                            }
                        }
                        finally
                        {
                            // The explorer is disposed even when ShowDialog throws; a dialog
                            // closed without a true result leaves cloudFile null.
                            cloud?.Dispose();
                        }
                    }

                    // A cancelled dialog, a failed direct fetch or a missing download path all end
                    // here without touching the current package.
                    if (cloudFile == null)
                        return;

                    string downloadedFilePath = cloudFile.DownloadedFilePath;

                    if (string.IsNullOrEmpty(downloadedFilePath))
                        return;

                    if (_packageCloudInfo != null)
                    {
                        // The previous cloud entry is cleaned before being replaced, so only one
                        // entry describes the open package.
                        _packageCloudInfo.CleanPackage();
                    }

                    // The current path is the temporary folder joined with the cloud title; for
                    // example, folder T and title "Umowa" give T\Umowa.
                    _packageCloudInfo =
                        new PackageCloudInfo(
                            cloudService: cloudFile.CloudService,
                            fileId: cloudFile.Id,
                            fileName: cloudFile.Title,
                            currentPath: Path.Combine(cloudFile.TempPath, cloudFile.Title),
                            tempPath: cloudFile.TempPath,
                            folderId: cloudFile.FolderId,
                            extension: WzoryDrukowUstawienia.Ustawienia.DrukRozszerzenie);

                    if (_listaPlikow != null)
                    {
                        // The download folder is added to the file list only when that list
                        // exists.
                        _listaPlikow.Add(cloudFile.TempPath);
                    }

                    var packageOpenParams = new PackageOpenParams();
                    packageOpenParams.Sciezka = downloadedFilePath;
                    packageOpenParams.OpeningFromCloud = true;
                    OpenPackage(packageOpenParams);

                    #endregion
                }
                else
                {
                    #region Trial, without comercial subscription

                    WPFMessages.Information.Show(FunkcjonalnoscDostepnaKomercyjnie, this);

                    #endregion
                }
            }
            catch (Exception exception)
            {
                // ErrorInfo supplies the exception details for the error window.
                WPFMessages.Error.Show(Teksty.Bledy.Inne.BladOtwieranieDruku, exception.ErrorInfo(), this);

                if (_packageCloudInfo != null)
                {
                    _packageCloudInfo.CleanPackage();
                }

                Close();
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowCloudConnectionError(StatusOperacji.Status status, PackageCloudInfo packageCloudInfo)
        {
            // The cursor is cleared first, so it does not stay on wait while the modal error
            // window is open.
            Mouse.OverrideCursor = null;

            string connectionTest = status.Message;
            string connectionTestDetail = status.Details;
            TextBlock messageContainer = new TextBlock();
            messageContainer.TextWrapping = TextWrapping.Wrap;
            messageContainer.Inlines.Add(connectionTest);

            // The window is owned by the application's main window rather than by this instance.
            var messageParameters = new MessageParameters
            {
                OwnerWindow = Application.Current.MainWindow,
                WindowType = WindowType.Modeless
            };

            messageParameters.MessageContent = messageContainer;

            if (!string.IsNullOrEmpty(connectionTestDetail))
            {
                // A details block is added only when the status carries non-empty details.
                messageParameters.MessageDetails = WPFMessages.Entities.MessageCore.GenerateTextBlock(connectionTestDetail);
            }

            var messageConnectionError = new MessageWindow(messageParameters);

            var btnSettings = new Button
            {
                Content = Helper.Teksty.Przyciski.UstawieniaServeraPlikow,
                Height = 23,
                Width = 200,
            };

            // The handler captures the same cloud entry, so the retry reopens the file that
            // failed.
            btnSettings.Click += (sender, args) => RetryOpenFromCloud(messageConnectionError, packageCloudInfo);

            messageParameters.AddButton(btnSettings);

            // A click on the settings button runs inside this ShowDialog, so the retry is nested
            // in the original open call, and that call's finally resets the cursor once the retry
            // returns.
            messageConnectionError.ShowDialog();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RetryOpenFromCloud(MessageWindow sender, PackageCloudInfo odDrukPackageCloudInfo)
        {
            // Setting DialogResult and closing ends the error window before the settings window
            // opens.
            sender.DialogResult = true;
            sender.Close();

            var win = new CloudServerSettingsWindow();
            win.ShowDialog();

            // The retry runs the whole open again, including the save-changes prompt, with the
            // service reset forced after the settings may have changed.
            PackageOpenFromCloud(packageCloudInfo: odDrukPackageCloudInfo, forceServiceReset: true);
        }

        /// <summary>
        /// sendOnly true uploads a copy and leaves the open package and _packageCloudInfo as they
        /// are; false also makes the saved cloud file the package that stays open.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SaveSendPackageToCloud(bool sendOnly)
        {
            try
            {
                #region Not comercial

                if (!_aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaAktywna)
                {
                    WPFMessages.Information.Show(DrukProject.Teksty.General.FunkcjonalnoscDostepnaKomercyjnie, this);
                    return;
                }

                #endregion

                StatusOperacji.Status statusOperacji;

                var cloudService = _konfiguracjaUzytkownika.KonfiguracjaSerweraZdalnego.DomyslnySerwerZdalny;

                // A package that already came from the cloud is saved to its own service rather
                // than the default server.
                if (_packageCloudInfo != null)
                    cloudService = _packageCloudInfo.CloudService;

                // The server is tested before the save prompt, so the user is not asked to save
                // changes when the service cannot be reached.
                statusOperacji = ConnectionChecker.Instance.CheckConnection(BraneTorCloudStorage.Settings.TestServer(cloudService).AbsoluteUri);

                if (!statusOperacji.Success)
                {
                    WPFMessages.Error.Show(WzoryDrukowMechanizmy.Teksty.InternetConnection.BladPolaczenieInternetowe, statusOperacji.Details, this);
                    return;
                }

                #region Context saving

                bool saved = SaZmianyPytanieZapiszOrazKontynuacja(Teksty.Pytania.Inne.PytanieDrukCzyZapisacZmianyPrzedOtwarciemDruku, true);

                if (!saved)
                    return;

                #endregion

                CloudFile cloudFile = null;

                string fileId = string.Empty;

                if (_packageCloudInfo != null)
                {
                    fileId = _packageCloudInfo.FileId;
                }

                string fileName = string.Empty;

                // A package already saved keeps its file name; for example, a path ending in Umowa
                // plus the package extension suggests "Umowa".
                if (AktualnyPakiet.WasSaved)
                {
                    fileName = Path.GetFileNameWithoutExtension(AktualnyPakiet.PathToPackageFile);
                }
                else
                {
                    // An unsaved package gets a suggested name built from the changed documents,
                    // and falls back to the current file name when that suggestion is empty.
                    fileName = AktualnyPakiet.SuggestedSaveName(SaZmienioneDokumenty());

                    if (string.IsNullOrEmpty(fileName))
                    {
                        fileName = Path.GetFileNameWithoutExtension(AktualnyPakiet.PathToPackageFile);
                    }
                }

                var cloudStorageSettings = new CloudStorageSettings
                {
                    AcceptedFileTypes = new Dictionary<string, string>
                    {
                        { WzoryDrukowUstawienia.Ustawienia.DrukRozszerzenie, WzoryDrukowUstawienia.Ustawienia.DrukRozszerzenieOpis }
                    }
                };

                CloudStorageExplorer cloud = new CloudStorageExplorer(
                    cloudService,
                    OpeningModes.Save,
                    WzoryDrukowUstawienia.Ustawienia.SciezkaTymczasowa,
                    fileId,
                    ApplicationsUsingCloud.WalidatorNordazo,
                    cloudStorageSettings,
                    fileName);

                try
                {
                    cloud.Owner = this;
                    bool? result = cloud.ShowDialog();

                    if (result == true)
                    {
                        cloudFile = cloud.CloudFile;
                    }
                }
                finally
                {
                    if (cloud != null)
                        cloud.Dispose();
                }

                // Only a true result from the explorer continues; cancelling ends the save with
                // nothing changed.
                if (cloudFile == null)
                    return;

                if (sendOnly)
                {
                    // A failed upload has already shown its error inside WyslijKopieDoChmury, so
                    // only success needs a message here.
                    if (WyslijKopieDoChmury(cloudFile, AktualnyPakiet.PathToPackageFile).Success)
                    {
                        WPFMessages.Information.Show(Helper.Teksty.Informacje.DrukZapisanyWChmurze, this);
                    }

                    return;
                }

                // Each save gets its own GUID folder, so two saves with the same title do not
                // overwrite each other.
                string tempPath = UtworzKatalogTymczasowy(WzoryDrukowUstawienia.Ustawienia.SciezkaTymczasowa);
                var filePath = Path.Combine(tempPath, cloudFile.Title);

                _packageCloudInfo = new PackageCloudInfo(
                    cloudService: cloudFile.CloudService,
                    fileId: cloudFile.Id,
                    fileName: cloudFile.Title,
                    currentPath: filePath,
                    tempPath: tempPath,
                    folderId: cloudFile.FolderId,
                    extension: WzoryDrukowUstawienia.Ustawienia.DrukRozszerzenie);

                // The copy and the path switch are skipped only when the new path already equals
                // the package path; a fresh GUID folder normally makes the two differ.
                if (string.Compare(filePath, AktualnyPakiet.PathToPackageFile) != 0)
                {
                    using (var fileStream = System.IO.File.Create(filePath))
                    {
                        // If the file locker already holds a stream on the package, that stream is
                        // read; otherwise the file is opened here and disposed after the copy.
                        FileStream packageStream = FileLocker.Instancja.GetFileStream(AktualnyPakiet.PathToPackageFile);
                        bool closePackageStream = false;

                        if (packageStream == null)
                        {
                            packageStream = System.IO.File.OpenRead(AktualnyPakiet.PathToPackageFile);
                            closePackageStream = true;
                        }

                        if (packageStream != null)
                        {
                            packageStream.CopyTo(fileStream);
                        }

                        if (closePackageStream)
                        {
                            packageStream.Dispose();
                        }
                    }

                    // The new copy is locked for read and write while others may still read it,
                    // and only then does the package point to it.
                    FileLocker.Instancja.LockFileStream(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.Read);

                    AktualnyPakiet.PathToPackageFile = filePath;
                }

                // The state window is updated before the document is cleared and reopened.
                PokazOkienkoDotyczaceStanu(false, false, true);

                WPFMessages.Information.Show(Helper.Teksty.Informacje.DrukZapisanyWChmurze, this);

                // The window is cleared and then reopened from the copied file with
                // OpeningFromCloud set, so it shows the package as loaded from its cloud copy.
                WyczyscDokument(false, false, false);

                var packageOpenParams = new PackageOpenParams();
                packageOpenParams.Sciezka = filePath;
                packageOpenParams.OpeningFromCloud = true;
                OpenPackage(packageOpenParams);
            }
            catch (Exception exception)
            {
                // Any exception during the connection test, the dialog, the copy or the reopen is
                // reported as a save error; the window stays open.
                WPFMessages.Error.Show(Helper.Teksty.Informacje.BladZapisywaniaDruku, exception.ErrorInfo(), this);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Sends a copy of the package file to the cloud file chosen in the explorer; a failure is shown here.
        /// </summary>
        private StatusOperacji.Status WyslijKopieDoChmury(CloudFile cloudFile, string sciezkaPakietu)
        {
            // The cloud entry's current path is the local package file, so the upload reads from
            // where the package lives now.
            var cloudInfo = new PackageCloudInfo(cloudFile.CloudService, cloudFile.Id, cloudFile.Title, sciezkaPakietu, cloudFile.TempPath,
                cloudFile.FolderId, WzoryDrukowUstawienia.Ustawienia.DrukRozszerzenie);
            StatusOperacji.Status status;
            // The file is opened with FileShare.ReadWrite, so the read can coexist with handles
            // already open on the file with write access; the upload task is awaited synchronously
            // before the stream is disposed.
            using (var stream = File.Open(sciezkaPakietu, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                status = CloudStorageActions.UploadNewFile(cloudInfo, cloudFile.Title, stream, ApplicationsUsingCloud.BraneTor).Result.StatusOperacji;
            if (!status.Success)
                WPFMessages.Error.Show(status.Message, status.Details, this);
            return status;
        }

        /// <summary>
        /// A new empty folder under the given temporary folder.
        /// </summary>
        private static string UtworzKatalogTymczasowy(string katalogTymczasowy)
        {
            // Directory.CreateDirectory also creates any missing parent folders, and the returned
            // full path is where the package copy goes.
            return Directory.CreateDirectory(Path.Combine(katalogTymczasowy, Guid.NewGuid().ToString())).FullName;
        }
        #endregion
    }
}
