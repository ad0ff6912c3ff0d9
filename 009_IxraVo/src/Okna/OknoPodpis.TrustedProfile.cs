/*
 * Runs the trusted-profile signing steps of the signing window, sharing the fields _dokument,
 * _importedSignedFile, _importedSignedFileMatches and _jpkDocumentTools. Export generates the
 * document content and init-upload data, then copies the generated XML without a BOM to a path the
 * user picks. That path is shown on screen and put on the clipboard. Import reads the signed file
 * the user picked and compares it with the unsigned XML in the document's folder, and sets the
 * match flag and a coloured status text from the result. Sending needs that flag: it writes the
 * imported bytes next to the document, marks the document signed, shows the new file and moves to
 * the next tab.
 */
using BazaKontrahentowProject.Entities;
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using IxraVo.Klasy;
using BazaKontrahentowProject.Helpers;
using WPFMessages;
using StatusOperacji;
using WzoryDrukowUstawienia;
using WzoryDrukowMechanizmy;
using BazaKontrahentowProject.Enums;
using ExceptionExtensionProject;
using ClassExtensionProject;
using System.Runtime.CompilerServices;
using KonfiguracjaUzytkownikaProjekt;
using IxraVo.JPK.Classes;
using Nordazo.InternetConnection;

namespace IxraVo.Okna {
    /// <summary>
    /// Interaction logic for OknoPodpis.xaml
    /// </summary>
    public partial class OknoPodpis: Window, IDisposable, System.ComponentModel.INotifyPropertyChanged {

        /// <summary>
        /// Holds the result of the last import and raises PropertyChanged on every set, even when
        /// the value does not change, so bindings on the window refresh.
        /// </summary>
        public bool ImportSignedFileWithTrustedProfileSucess {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _importSignedFileWithTrustedProfileSucess;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                _importSignedFileWithTrustedProfileSucess = value;
                OnPropertyChanged(HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(13100));
            }
        }

        /// <summary>
        /// Makes the status text visible and stores op in ImportSignedFileWithTrustedProfileSucess.
        /// A success shows green text and a failure shows red text. Only the failure branch touches
        /// the match flag; callers set it to true themselves after a successful comparison.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ShowImportSignedFileWatermak(bool op) {
            this.textBlockImportSignedDocumentStatus.Visibility = System.Windows.Visibility.Visible;
            ImportSignedFileWithTrustedProfileSucess = op;

            if (op) {
                this.textBlockImportSignedDocumentStatus.Foreground = System.Windows.Media.Brushes.Green;
                this.textBlockImportSignedDocumentStatus.Text = HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(13184);
            } else {
                // Clearing the flag here means every failed import path that calls this method
                // also blocks sending.
                _importedSignedFileMatches = false;
                this.textBlockImportSignedDocumentStatus.Foreground = System.Windows.Media.Brushes.Red;
                this.textBlockImportSignedDocumentStatus.Text = HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(13266);
            }
        }

        /// <summary>
        /// Opens a file dialog filtered to the XML extension with the signed-file description. The
        /// chosen path comes back through pathToFile, and the status tells whether the dialog ran.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatusOperacji.Status OpenFileDialogForSignedDocument(out string pathToFile) {
            string extension = WzoryDrukowUstawienia.Ustawienia.SignedFileExtensionDescription;

            return DrukProgramMechanizmy.OpenFileDialog(WzoryDrukowUstawienia.Ustawienia.XmlExtension, extension, out pathToFile, null);
        }

        /// <summary>
        /// Generates the document's XML and init-upload data into the document's folder under the
        /// declarations path. It returns the first failing status, or the init-upload status.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        StatusOperacji.Status GenerujTrescDokumentu() {
            StatusOperacji.Status status;
            string dirsave, savePath;

            dirsave = _ustawieniaEDeklaracje.GetDeclarationsPath();
            // The target is <declarations>\<Uid>\<PrefiksXml><Uid><suffix>; for Uid "A1" the file
            // is named PrefiksXml + "A1" + suffix inside folder A1.
            savePath = Path.Combine(dirsave, _dokument.Uid, string.Concat(WzoryDrukowUstawienia.Ustawienia.PrefiksXml, _dokument.Uid, HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(1432)));

            // GenerateInitUpload is called only when _jpkDocumentTools was obtained successfully.
            status = GenerateXmlJpk(savePath, string.Concat(WzoryDrukowUstawienia.Ustawienia.PrefiksInitUpload, _dokument.Uid, HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(1432)), dirsave, out _jpkDocumentTools);
            if (status.Success == false) {
                return status;
            }

            status = _jpkDocumentTools.GenerateInitUpload(_dokument.Uid);

            if (!status.Success) {
                WPFMessages.Error.Show(status.Message, status.Details, this);
            }

            return status;
        }

        /// <summary>
        /// Exports the document for signing and shows where it was saved. Errors are shown to the
        /// user, and a cancelled dialog ends quietly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void buttonPrepareDocumentToImport_Click(object c, RoutedEventArgs d) {
            StatusOperacji.Status status;
            string pathToFile;

            status = OpenFileSaveDialogForSingnedDocument(out pathToFile, null);
            if (!status.Success) {
                WPFMessages.Error.Show(status.Message, status.Details, this);
                return;
            }

            // An empty path with a success status means the user cancelled the save dialog.
            if (string.IsNullOrEmpty(pathToFile))
                return;

            textBlockPathToExportedDocument.Text = pathToFile;
            // A clipboard error is ignored, because the path is already shown in the text block
            // above.
            try {
                System.Windows.Clipboard.Clear();
                System.Windows.Clipboard.SetText(pathToFile);
            } catch { }

            gridDocumentForSigningExportInfo.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Writes the bytes held from the last import into the document folder, named with the
        /// signed-XML prefix. File.WriteAllBytes replaces any earlier file at that path. A failure
        /// returns a status with the exception message as details.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        StatusOperacji.Status PrepareFilesFoImportDocumentWithPatch(out string pathToNewFileDocumentWithPatch) {
            pathToNewFileDocumentWithPatch = string.Empty;
            StatusOperacji.Status status = new StatusOperacji.Status(true);

            try {
                string dirsave = _ustawieniaEDeklaracje.GetDeclarationsPath();
                pathToNewFileDocumentWithPatch = Path.Combine(dirsave, _dokument.Uid,
                                                        string.Concat(WzoryDrukowUstawienia.Ustawienia.PrefiksPodpisanyXml, _dokument.Uid, HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(1432)));

                File.WriteAllBytes(pathToNewFileDocumentWithPatch, _importedSignedFile);
            } catch (Exception e) {
                status.Success = false;
                status.Message = HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(13364);
                status.Details = e.Message;
            }

            return status;
        }

        /// <summary>
        /// Stores the same signing-method value as the signature code and the processing status,
        /// logs it under the taxpayer identifier, then persists the document.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        StatusOperacji.Status OznaczDokumentJakoPodpisany() {
            StatusOperacji.Status status = new StatusOperacji.Status(true);

            try {
                string sposobPodpisu = HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(12046);

                _dokument.Podpisano = true;
                _dokument.KodPodpisu = sposobPodpisu;
                _dokument.StatusPrzetworzenia = sposobPodpisu;
                Narzedzia.ZapiszLog(_dokument.IdentyfikatorPodatnika, sposobPodpisu);
                // The fields above are set on the in-memory document before this save, so they
                // stay set even if the save throws.
                DokumentZarzadzanie.DokumentEdycja(_dokument);
            } catch (Exception e) {
                status.Success = false;
                status.Message = HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(12146);
                status.Details = ExceptionExtension.ErrorInfo(e);
            }

            return status;
        }

        /// <summary>
        /// Builds the generated file's path, asks the user where to save the copy, and only after
        /// OK generates the content and copies it. Returns success with an empty path when the user
        /// cancels or leaves the name empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        StatusOperacji.Status OpenFileSaveDialogForSingnedDocument(out string pathToFile, string? fileName = null) {
            StatusOperacji.Status status;
            string savePath;
            string nazwaPliku;
            pathToFile = string.Empty;
            status = new StatusOperacji.Status(true);

            // Without a document no path can be built, so the method fails before any dialog
            // opens.
            if (Dokument == null) {
                status.Success = false;
                status.Message = HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(13770);
                return status;
            }

            try {
                // Picks the default file prefix from the declaration type. For any other type
                // fileName stays null, and string.Concat treats null as empty, so the name becomes
                // Uid plus suffix.
                if (string.IsNullOrEmpty(fileName)) {
                    DeclarationType rodzaj = Dokument.RodzajDokumentuDeklaracjiEnum;
                    switch (rodzaj) {
                        case DeclarationType.E_DEKLARACJA:

                            fileName = WzoryDrukowUstawienia.Ustawienia.PrefiksXml;

                            break;
                        case DeclarationType.JPK:

                            fileName = WzoryDrukowUstawienia.Ustawienia.PrefiksSeedJpk;

                            break;
                    }

                }

                savePath = Path.Combine(_ustawieniaEDeklaracje.GetDeclarationsPath(), Dokument.Uid, string.Concat(fileName, Dokument.Uid, HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(1432)));

                using (System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog()) {

                    sfd.Filter = HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(3418);

                    // The suggested name is the system code, or a fallback text when that code is
                    // empty. A suffix is appended, one text fragment is removed, and the current
                    // time is added in a fixed format.
                    nazwaPliku = Dokument.KodSystemowy;

                    if (string.IsNullOrEmpty(nazwaPliku)) {
                        nazwaPliku = HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(13470);
                    }

                    nazwaPliku += HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(4158);
                    nazwaPliku = nazwaPliku.Replace(HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(10468), string.Empty);

                    sfd.FileName = string.Concat(nazwaPliku,
                                                   string.Format(HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(3618), DateTime.Now));

                    // Content is generated only after the user confirms, so cancelling leaves the
                    // document folder untouched.
                    if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK) {

                        if (!string.IsNullOrEmpty(sfd.FileName)) {
                            status = GenerujTrescDokumentu();

                            if (status.Success) {
                                try {
                                    // If generation succeeded but no file exists at savePath, the
                                    // method reports a failure instead of copying.
                                    if (File.Exists(savePath)) {
                                        IxraVo.Klasy.Xml.CopyFileWithoutBom(savePath, sfd.FileName);
                                        pathToFile = sfd.FileName;
                                    } else {
                                        status.Success = false;
                                        status.Message = HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(13496);
                                    }
                                } catch (Exception e) {

                                    status.Success = false;
                                    status.Message = HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(13666);
                                    status.Details = ExceptionExtension.ErrorInfo(e);
                                }
                            }
                        }
                    }
                }

            } catch (Exception e) {
                // Any other exception, including one from the dialog, becomes a failed status with
                // the exception details.
                status.Success = false;
                status.Message = HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(13666);
                status.Details = ExceptionExtension.ErrorInfo(e);
            }

            return status;
        }

        /// <summary>
        /// Both help buttons open their address through the shared helper below, which reports
        /// failures.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void buttonTechnicalHelpProfilZaufany_Click(object sender, RoutedEventArgs e) {
            OpenPageProfilZaufany(WzoryDrukowUstawienia.Ustawienia.LinkPomocTechnicznaProfilZaufany);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void buttonOpenPageProfilZaufany_Click(object sender, RoutedEventArgs e) {
            OpenPageProfilZaufany(WzoryDrukowUstawienia.Ustawienia.LinkProfilZaufany);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OpenPageProfilZaufany(string pageEuslugi) {
            // The page opens in the default browser. A failed status is shown together with
            // the address, so the user can open it manually.
            StatusOperacji.Status status = ConnectionChecker.Instance.OpenLinkAddress(pageEuslugi);

            if (!status.Success) {
                WPFMessages.Error.Show(string.Concat(HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(12446), pageEuslugi, HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(12504)), status.Message, this);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void buttonInformation_Click(object c, RoutedEventArgs d) {
            // Shows a fixed information message and changes no state.
            WPFMessages.Information.Show(HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(12334), this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void buttonSendSignedDocument_Click(object c, RoutedEventArgs d) {
            StatusOperacji.Status status;
            string pathToNewFile;

            // Sending is allowed only after an import whose comparison matched. _importedSignedFileMatches is set
            // true only there, and any failed import clears it, so an earlier success cannot carry
            // over to a bad file.
            if (!_importedSignedFileMatches) {
                WPFMessages.Information.Show(HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(11862), this);
                return;
            }

            // The file is written before the document is marked signed, so a failed write leaves
            // the document unmarked.
            status = PrepareFilesFoImportDocumentWithPatch(out pathToNewFile);
            if (!status.Success) {
                WPFMessages.Error.Show(status.Message, status.Details, this);
                return;
            }

            status = OznaczDokumentJakoPodpisany();
            if (!status.Success) {
                WPFMessages.Error.Show(status.Message, status.Details, this);
                return;
            }

            // Shows the written signed file in the browser control, then switches the step tabs to
            // TabKrok5.
            Navigate(webBrowserPodpisanyXml, pathToNewFile);
            TabControlKrokiWysylki.SelectedItem = TabKrok5;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void buttonImportSignedTrustedProfile_Click(object c, RoutedEventArgs d) {
            ImportTrustedProfileOpenFileDialog();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ImportTrustedProfileOpenFileDialog() {
            ImportTrustedProfile(true, string.Empty);
        }

        /// <summary>
        /// Imports a signed file and checks it against the unsigned one. With openFileDialog false,
        /// the given filename is used, and the initial success status lets it pass the dialog
        /// check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ImportTrustedProfile(bool openFileDialog, string filename) {
            StatusOperacji.Status status = new StatusOperacji.Status(true);
            try {
                bool fileBeforeSigningIsCorrect = false;
                string declarationsPath = _ustawieniaEDeklaracje.GetDeclarationsPath();
                string prefix = string.Empty;

                // Uses the same type-to-prefix rule as the save dialog, so the import looks for
                // the file exported from this document.
                DeclarationType rodzaj = Dokument.RodzajDokumentuDeklaracjiEnum;
                switch (rodzaj) {
                    case DeclarationType.E_DEKLARACJA:
                        prefix = WzoryDrukowUstawienia.Ustawienia.PrefiksXml;
                        break;
                    case DeclarationType.JPK:
                        prefix = WzoryDrukowUstawienia.Ustawienia.PrefiksSeedJpk;
                        break;
                }

                string searchFile = Path.Combine(declarationsPath, _dokument.Uid, string.Concat(prefix, _dokument.Uid, HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(1432)));

                // Without the unsigned file there is nothing to compare against. The user is
                // informed, and the flag and status text are left unchanged.
                if (!File.Exists(searchFile)) {
                    WPFMessages.Information.Show(HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(12538), this);
                    return;
                }

                if (openFileDialog) {
                    status = OpenFileDialogForSignedDocument(out filename);
                }

                if (!status.Success) {
                    ShowImportSignedFileWatermak(false);
                    WPFMessages.Error.Show(status.Message, status.Details, this);
                    return;
                }

                // A cancelled dialog returns without changing the flag or the status text.
                if (string.IsNullOrEmpty(filename))
                    return;

                // These bytes replace the previous import before the comparison. They are later
                // written out by the send step only if this comparison sets the flag.
                _importedSignedFile = File.ReadAllBytes(filename);

                // Compares the unsigned file's bytes with the imported bytes. A failed comparison
                // call is treated as a failed import.
                status = DrukProgramMechanizmy.CompareXmlFiles(File.ReadAllBytes(searchFile), _importedSignedFile, out fileBeforeSigningIsCorrect);
                if (!status.Success) {
                    ShowImportSignedFileWatermak(false);
                    WPFMessages.Error.Show(status.Message, status.Details, this);
                    return;
                }

                // A mismatch clears the flag through ShowImportSignedFileWatermak and tells the
                // user why.
                if (fileBeforeSigningIsCorrect) {
                    ShowImportSignedFileWatermak(true);
                    _importedSignedFileMatches = true;
                } else {
                    ShowImportSignedFileWatermak(false);
                    WPFMessages.Information.Show(HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(12832), this);
                }

            } catch (Exception e) {
                // Any exception, such as an unreadable file, marks the import as failed and clears
                // the match flag.
                ShowImportSignedFileWatermak(false);
                WPFMessages.Error.Show(HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(12968), ExceptionExtension.ErrorInfo(e), this);
            }


        }
    }
}
