using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using BazaKontrahentowProject;
using BazaKontrahentowProject.Entities.Helpers;
using BraneTor.Enums;
using BraneTor.JPK.Interfaces;
using BraneTor.JPK.Shared.Entities;
using BraneTor.JPK.Shared.Enums;
using BraneTor.Properties;
using DostawcaDrukowDruki.Entities;
using DostawcaDrukowProject.Calculations.Helpers;
using DostawcaDrukowProject.Entities;
using DostawcaDrukowProject.FormsManager;
using DrukProject.Entities.Package;
using DrukProject.Helpers;
using ExceptionExtensionProject;
using FileLockerProject;
using KonfiguracjaUzytkownikaProjekt.Entities;
using KonfiguracjaUzytkownikaProjekt.Enums;
using Nordazo.AktywacjaAplikacji;
using Nordazo.InternetConnection;
using WzoryDrukowPakowanie;
using WzoryDrukowUstawienia;

namespace BraneTor.JPK.Shared.Windows
{
    /// <summary>
    /// Imports the documents of one kind (invoices, PKPiR or EWP) that the chosen form packages hold into the contractor
    /// database: each package is unpacked, its main form opened read-only and its document read through the form's
    /// calculations, checked against the database, and saved when it is ticked and "Importuj" is pressed.
    /// </summary>
    public partial class OknoImportowanieDokumentow : Window
    {
        private readonly IJPKSharedMethods _oknoListy;
        private readonly JPKKind _rodzajJPK;
        private readonly ApplicationInfo _applicationInfo;
        /// <summary>
        /// buttonImportuj_Click looks up each ticked, importable file here. A file with no entry
        /// throws KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<FileForImport, Func<bool>> _zapisDokumentu = new Dictionary<FileForImport, Func<bool>>();

        public ObservableCollection<FileForImport> Pliki { get; }

        public OknoImportowanieDokumentow(List<string> pliki, IJPKSharedMethods oknoListy, JPKKind rodzajJPK, ApplicationInfo applicationInfo)
        {
            _oknoListy = oknoListy;
            _rodzajJPK = rodzajJPK;
            _applicationInfo = applicationInfo;
            // Files are numbered from 1 in the order given. The number appears in the IMPORTED
            // description.
            Pliki = new ObservableCollection<FileForImport>(pliki.Select((plik, i) => new FileForImport(plik, i + 1)));
            InitializeComponent();
            DataContext = this;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            // The licence is read once and used for every file.
            bool licencjaKomercyjna = new AktywacjaAplikacji(Settings.Default.IdAplikacja).OdczytajAktywacjaInfo(false).AplikacjaJestKomercyjnaAktywna;
            foreach (FileForImport plik in Pliki)
                Sprawdz(plik, licencjaKomercyjna);
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Reads the document of one package and sets the file's status: whether it can be imported, and why not.
        /// </summary>
        private void Sprawdz(FileForImport plik, bool licencjaKomercyjna)
        {
            if (!string.Equals(plik.FileExtension, Ustawienia.DrukRozszerzenie, StringComparison.OrdinalIgnoreCase))
            {
                Ustaw(plik, ImportStatus.WRONG_FILE_FORMAT, Ustawienia.DrukRozszerzenie);
                return;
            }

            ReadOnlyFormsProvider dostawcaDrukow = null;
            try
            {
                // Each package gets its own GUID-named folder, so packages with the same file
                // names don't overwrite each other. Window_Closed deletes these folders.
                plik.ExtractedDirectoryPath = Path.Combine(Ustawienia.SciezkaTymczasowa, Guid.NewGuid().ToString());
                plik.Status = new Pakowanie(Ustawienia.SciezkaTymczasowa).Wypakuj(plik.FilePath, plik.ExtractedDirectoryPath);
                if (!plik.Status.Success)
                {
                    Ustaw(plik, ImportStatus.UNPACK_FAILED, plik.Status.Message);
                    return;
                }
                // The version check reads the package configuration before the package is parsed,
                // so a package needing a newer application is never opened.
                if (!MinAppVersionHelper.MinAppVersionCheck<Package>(Path.Combine(plik.ExtractedDirectoryPath, Ustawienia.PackageConfigFile),
                        _applicationInfo.AppVersion, _applicationInfo.AppId))
                {
                    Ustaw(plik, ImportStatus.WRONG_APP_VERSION);
                    return;
                }
                Package paczka = Package.ToObject(plik.FilePath, plik.ExtractedDirectoryPath);
                if (paczka == null || paczka.GetMainForm() == null)
                {
                    Ustaw(plik, ImportStatus.WALIDATION_FAILED, plik.FileName);
                    return;
                }
                // A package with a pending update is not imported. A failed check is reported
                // apart from a pending update.
                plik.Status = new FormsManager(new FileDownloader(), _applicationInfo)
                    .CheckIfThereIsPackageUpdate(paczka, new StatusOperacji.EmptyStatusLoggerWithSummary(), out bool wymagaAktualizacji);
                if (!plik.Status.Success || wymagaAktualizacji)
                {
                    Ustaw(plik, plik.Status.Success ? ImportStatus.DOCUMENT_NEEDS_TO_BE_UPDATED : ImportStatus.ERROR_CHECKING_UPDATE);
                    return;
                }

                dostawcaDrukow = new ReadOnlyFormsProvider(paczka, licencjaKomercyjna, _applicationInfo);
                OtwartyDruk druk = dostawcaDrukow.DrukPobierz(paczka.GetMainForm().Id);
                Odczytaj(plik, druk, paczka.GetMainForm().NameToDisplay);
            }
            catch (Exception ex)
            {
                // Any exception, from reading the document included, leaves the file in
                // ERROR_IMPORT with its message.
                plik.Status = new StatusOperacji.Status(false) { Message = ex.Message, Details = ex.ErrorInfo() };
                Ustaw(plik, ImportStatus.ERROR_IMPORT, ex.Message);
            }
            finally
            {
                // The provider is released even when reading throws. It is still null when the
                // file failed before it was created.
                dostawcaDrukow?.Posprzataj();
            }
        }

        /// <summary>
        /// Takes the document out of the opened form (null when the form holds no document of this window's kind) and
        /// checks whether the database already has it: the same invoice (seller's NIP, number, version), or a book or
        /// record with entries in the document's period.
        /// </summary>
        private void Odczytaj(FileForImport plik, OtwartyDruk druk, string nazwaDruku)
        {
            bool istnieje = false;
            // od and @do fill DOCUMENT_ALREADY_EXIST: the issue date and number for an invoice,
            // the period's start and end for PKPiR and EWP.
            object od = null, @do = null;
            switch (_rodzajJPK)
            {
                case JPKKind.FA:
                    var faktura = druk?.GetIncomeDocumentData();
                    if (faktura == null)
                        break;
                    // An invoice counts as existing when the seller's VAT number, the invoice
                    // number and the JPK_FA version all match.
                    plik.Status = FakturaHelper.CheckIfInvoiceExist(faktura.NrVATUEPodatnika, faktura.NrFaktury, faktura.FaWersjaJpkFa, out istnieje);
                    od = faktura.DataWystawienia?.ToString("yyyy-MM-dd");
                    @do = faktura.NrFaktury;
                    // The save is only deferred here. It runs with the document read now, and only
                    // when Importuj is pressed.
                    _zapisDokumentu[plik] = () => FakturaHelper.FakturaNowa(faktura.Faktura);
                    break;
                case JPKKind.PKPiR:
                    var pkpir = druk?.GetPKPiRDocumentData();
                    if (pkpir == null)
                        break;
                    // The session is closed right after the check. The deferred save does not use
                    // it.
                    using (var session = NHibernateSessionManager.Instance.GetSession())
                        plik.Status = PKPiRHelper.CheckIfPKPiRExist(session, new PKPiRFiltr { DataFiltrWlaczony = true, DataRodzajFiltra = DataRodzajFiltra.POMIEDZY, DateStart = pkpir.DataOd, DateEnd = pkpir.DataDo }, out istnieje);
                    od = pkpir.DataOd?.ToString("yyyy-MM-dd");
                    @do = pkpir.DataDo?.ToString("yyyy-MM-dd");
                    _zapisDokumentu[plik] = () => PKPiRHelper.PKPiRNowe(pkpir.PKPiR);
                    break;
                case JPKKind.EWP:
                    var ewp = druk?.GetEWPDocumentData();
                    if (ewp == null)
                        break;
                    using (var session = NHibernateSessionManager.Instance.GetSession())
                        plik.Status = EWPHelper.CheckIfEWPExist(session, new EWPFiltr { DataFiltrWlaczony = true, DataRodzajFiltra = DataRodzajFiltra.POMIEDZY, DateStart = ewp.DataOd, DateEnd = ewp.DataDo }, out istnieje);
                    od = ewp.DataOd?.ToString("yyyy-MM-dd");
                    @do = ewp.DataDo?.ToString("yyyy-MM-dd");
                    _zapisDokumentu[plik] = () => EWPHelper.EWPNowe(ewp.EWP);
                    break;
            }

            // No entry means the form holds no document of this kind, so the form's name and the
            // kind go into the message. After a failed check the entry is removed, so the file
            // can't be saved.
            if (!_zapisDokumentu.ContainsKey(plik))
                Ustaw(plik, ImportStatus.WRONG_DOCUMENT_TYPE, nazwaDruku, _rodzajJPK);
            else if (!plik.Status.Success)
            {
                _zapisDokumentu.Remove(plik);
                Ustaw(plik, ImportStatus.ERROR_IMPORT, plik.Status.Message);
            }
            else if (istnieje)
                Ustaw(plik, ImportStatus.DOCUMENT_ALREADY_EXIST, od, @do, plik.FileName);
            else
                Ustaw(plik, ImportStatus.OK);
        }

        /// <summary>
        /// Sets the status; its description is filled with the arguments where its text takes them.
        /// </summary>
        private static void Ustaw(FileForImport plik, ImportStatus importStatus, params object[] argumenty)
        {
            plik.ImportStatus = importStatus;
            // ImportDescription is read after ImportStatus is assigned, and is formatted only when
            // arguments are given. A format item beyond the arguments passed makes string.Format
            // throw FormatException.
            if (argumenty.Length > 0)
                plik.ImportDescription = string.Format(plik.ImportDescription, argumenty);
        }

        private void Zaznacz(SelectType selectType)
        {
            // Only importable files are ticked or unticked. The others keep their state.
            foreach (FileForImport plik in Pliki.Where(p => p.FileCanBeImported))
                plik.ImportFile = selectType == SelectType.ALL;
        }

        private void buttonZaznaczWszystkie_Click(object sender, RoutedEventArgs e)
        {
            Zaznacz(SelectType.ALL);
        }

        private void buttonOdznaczWszystkie_Click(object sender, RoutedEventArgs e)
        {
            Zaznacz(SelectType.NONE);
        }

        private void buttonImportuj_Click(object sender, RoutedEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            // ToList copies the selection first, so status changes made in the loop don't alter
            // which files are visited.
            foreach (FileForImport plik in Pliki.Where(p => p.ImportFile && p.FileCanBeImported).ToList())
            {
                if (_zapisDokumentu[plik]())
                    Ustaw(plik, ImportStatus.IMPORTED, plik.FileIndex, plik.FileName);
                else
                    Ustaw(plik, ImportStatus.ERROR_IMPORT, plik.FileName);
            }
            // The list window is refilled once, after all saves, even when every save failed.
            _oknoListy.DocumentsFill();
            Mouse.OverrideCursor = null;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Only folders that still exist are handled. IO and access errors are ignored, so
            // closing the window never fails on a folder still in use.
            foreach (FileForImport plik in Pliki.Where(p => Directory.Exists(p.ExtractedDirectoryPath)))
            {
                try
                {
                    // The package configuration read from the folder stays locked until unlocked here.
                    FileLocker.Instancja.UnlockLockedFiles(plik.ExtractedDirectoryPath);
                    Directory.Delete(plik.ExtractedDirectoryPath, true);
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }
    }
}
