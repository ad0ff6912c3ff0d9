/*
 * Handles opening package files in the main window: picking a file, checking its extension,
 * whether another process holds it and the minimum application version the package needs, then
 * locking it and recording it as recently opened. A file is locked through the shared file locker
 * instance, read-write when the OS allows and read-only otherwise, and _plikOtwartyDoZapisu
 * records which one succeeded. The checks that fail clear the document and, in some branches,
 * remove the temporary package directory. The window also raises PropertyChanged through a
 * hand-written event whose add and remove are safe to call from several threads.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DostawcaDrukowProject.Calculations.Helpers;
using BraneTor.Entities;

namespace BraneTor.Okna
{
    public partial class OknoGlowneAplikacja : Window, DostawcaDrukowProject.FormsManager.Reload.IPackageFormReloader, DostawcaDrukowProject.Interfaces.IPackageStoreDeclarationId, ApplicationUpdateChecker.Interfaces.IAktualizacjaCheckWindow, Nordazo.AktywacjaAplikacji.IActivationProcessWatcher, DostawcaDrukowProject.Interfaces.IPackageFormsProvider, INotifyPropertyChanged
    {
        /// <summary>
        /// Custom accessors store handlers in _propertyChanged, which OnPropertyChanged reads
        /// directly.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add
            {
                // Lock-free update: build the combined delegate from a snapshot and swap it in
                // only if the field still holds that snapshot; if another thread changed it in
                // between, CompareExchange returns the newer value and the loop retries with it.
                PropertyChangedEventHandler aktualny = _propertyChanged;
                PropertyChangedEventHandler poprzedni;
                do
                {
                    poprzedni = aktualny;
                    PropertyChangedEventHandler nowy = (PropertyChangedEventHandler)Delegate.Combine(poprzedni, value);
                    aktualny = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref _propertyChanged, nowy, poprzedni);
                }
                while (aktualny != poprzedni);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove
            {
                // Same compare-and-swap loop as add, using Delegate.Remove; removing a handler
                // that was never added leaves the list unchanged.
                PropertyChangedEventHandler aktualny = _propertyChanged;
                PropertyChangedEventHandler poprzedni;
                do
                {
                    poprzedni = aktualny;
                    PropertyChangedEventHandler nowy = (PropertyChangedEventHandler)Delegate.Remove(poprzedni, value);
                    aktualny = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref _propertyChanged, nowy, poprzedni);
                }
                while (aktualny != poprzedni);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnPropertyChanged(string nazwaWlasciwosci)
        {
            // Reading the field once into a local means a concurrent remove between the null check
            // and the call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler handler = _propertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(nazwaWlasciwosci));
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private ApplicationInfo PobierzInformacjeOAplikacji()
        {
            // Defaults stay in place when GetEntryAssembly returns null (for example, when called
            // from unmanaged code), giving an empty product name and a null version.
            string nazwaProduktu = string.Empty;
            Version wersja = null;
            Assembly zestaw = Assembly.GetEntryAssembly();
            if (zestaw != null)
            {
                AssemblyInfoProject.AssemblyInfoElement informacje = new AssemblyInfoProject.AssemblyInfoClass().Info(zestaw);
                if (informacje != null)
                {
                    // On a version string that cannot be parsed, TryParse sets wersja to null, so
                    // ApplicationInfo may get a null version.
                    Version.TryParse(informacje.AssemblyVersion, out wersja);
                    nazwaProduktu = informacje.AssemblyProduct;
                }
            }
            return new ApplicationInfo(DrukProject.Enums.AplikacjeWykorzystujaceDruki.BRANETOR, nazwaProduktu, wersja);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PokazKomunikatZPrzyciskiem()
        {

            // Clears any busy cursor so the user sees a normal pointer over the modal message.
            Mouse.OverrideCursor = null;
            string tresc = string.Empty;
            TextBlock blokTekstu = new TextBlock { TextWrapping = TextWrapping.Wrap };
            blokTekstu.Inlines.Add(tresc);
            WPFMessages.Entities.MessageParameters parametry = new WPFMessages.Entities.MessageParameters();
            parametry.Title = Application.Current.MainWindow.Title;
            parametry.WindowType = WPFMessages.Enums.WindowType.Ok;
            parametry.YesButtonCustomText = string.Empty;
            parametry.MessageContent = blokTekstu;
            WPFMessages.Windows.MessageWindow oknoKomunikatu = new WPFMessages.Windows.MessageWindow(parametry);
            Button przycisk = new Button { Content = string.Empty, Height = 23, Width = 200 };
            // The lambda captures the window created above, so clicking the button closes this
            // dialog.
            przycisk.Click += (s, a) => oknoKomunikatu.Close();
            parametry.AddButton(przycisk);
            oknoKomunikatu.ShowDialog();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string WybierzPlikDoOtwarcia()
        {
            // The using block disposes the Windows Forms dialog whether or not the user confirms.
            using (System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog())
            {
                // Windows Forms filters are "description|pattern" pairs; the part before the bar
                // is the visible label and the part after it is the pattern built from the
                // configured extension.
                dialog.Filter = String.Concat(WzoryDrukowUstawienia.Ustawienia.DrukRozszerzenieOpis, " (*.", "oxd", " )|*", WzoryDrukowUstawienia.Ustawienia.DrukRozszerzenie);
                // Pre-fills the dialog with the last folder used for open or save, falling back to
                // the default folder.
                if (string.IsNullOrEmpty(_ostatnioZapisywanyOtwieranyKatalog))
                    dialog.FileName = _domyslnyKatalog;
                else
                    dialog.FileName = _ostatnioZapisywanyOtwieranyKatalog;
                // Cancel and an empty selection both yield an empty string, which callers treat as
                // nothing chosen.
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return string.Empty;
                if (string.IsNullOrEmpty(dialog.FileName))
                    return string.Empty;
                return dialog.FileName;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ZablokujPlik(string sciezka, bool zablokujInformacjeChmury)
        {
            try
            {
                // If the locker already holds a stream for this path, the file is already locked
                // by this process and nothing is reopened.
                FileStream strumien = FileLockerProject.FileLocker.Instancja.GetFileStream(sciezka);
                if (strumien == null)
                {
                    // FileShare.Read lets other processes read the file but not write it while the
                    // locker keeps this stream open.
                    FileLockerProject.FileLocker.Instancja.LockFileStream(new FileStream(sciezka, FileMode.Open, FileAccess.ReadWrite, FileShare.Read));
                    _plikOtwartyDoZapisu = true;
                    File.SetAttributes(sciezka, File.GetAttributes(sciezka) & ~FileAttributes.ReadOnly);
                }
            }
            catch (UnauthorizedAccessException)
            {
                // When read-write access is denied, the file is still locked, read-only, and the
                // flag records that saving to it is not possible.
                FileLockerProject.FileLocker.Instancja.LockFileStream(new FileStream(sciezka, FileMode.Open, FileAccess.Read, FileShare.Read));
                _plikOtwartyDoZapisu = false;
            }
            try
            {
                // Locking the cloud info file in the temporary directory is optional; any
                // exception there is swallowed so the main file lock stands.
                if (zablokujInformacjeChmury)
                {
                    string sciezkaInformacji = Path.Combine(_packageCloudInfo.TempPath, BraneTorCloudStorage.Settings.CloudInfoFileName);
                    FileLockerProject.FileLocker.Instancja.LockFileStream(sciezkaInformacji, FileMode.Open, FileAccess.ReadWrite);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns true only when the file is not held open by another process. Every other path returns false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool SprawdzPlik(string sciezka, string nazwa, bool zapisz, bool tylkoInformuj)
        {
            // Files that CzyPlikUzywany does not report as in use pass immediately.
            if (!CzyPlikUzywany(sciezka))
                return true;
            // In inform-only mode the user just gets the message and the document is cleared
            // without asking.
            if (tylkoInformuj)
            {
                WPFMessages.Information.Show("Operacja nie może zostać ukończona.\nPlik jest aktualnie używany.\nZapisać jako?", this);
                WyczyscDokument(false, false, false);
                return false;
            }
            Mouse.OverrideCursor = null;
            // Any answer other than Yes clears the document and deletes the temporary directory
            // for this path.
            if (WPFMessages.Question.Show("Czy uniemożliwić mimo to właścicielowi otwartego dokumentu na zapisywanie zmian w tym dokumencie?", this).ResponseEnum != WPFMessages.Enums.ResponseEnum.Yes)
            {
                WyczyscDokument(false, true, false);
                UsunKatalogTymczasowy(sciezka);
                return false;
            }
            // On Yes the file is locked here, with zapisz deciding whether the cloud info file is
            // locked too, but the method still returns false.
            ZablokujPlik(sciezka, zapisz);
            return false;
        }

        private static bool CzyPlikUzywany(string sciezka)
        {
            // A stream already held by this process's locker counts as not in use.
            if (FileLockerProject.FileLocker.Instancja.GetFileStream(sciezka) != null)
                return false;
            try
            {
                // Opening with FileShare.None succeeds only when no other handle is open; the
                // stream is closed at once, so the probe leaves no lock.
                using (new FileStream(sciezka, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                }
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                // Denied access, such as on a read-only file or a folder without write rights, is
                // reported as not in use.
                return false;
            }
            catch (IOException)
            {
                // FileNotFoundException and DirectoryNotFoundException derive from IOException, so
                // a missing file yields false while a sharing violation on an existing file yields
                // true.
                return File.Exists(sciezka);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool CzyPrawidloweRozszerzenie(string sciezka)
        {
            string rozszerzenie = Path.GetExtension(sciezka);
            // The comparison ignores case, so "a.OXD" passes; "plan.txt" fails and the message
            // gets "plan" and ".txt", and a path with no extension gets an empty one.
            if (string.Compare(rozszerzenie, ".oxd", true) != 0)
            {
                string nazwa = Path.GetFileNameWithoutExtension(sciezka);
                KomunikatNieobslugiwanyFormat(nazwa, rozszerzenie);
                return false;
            }
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool SprawdzMinimalnaWersjeAplikacji(string katalog)
        {
            // Reads the package configuration file from the unpacked directory and compares its
            // required version with the running version; passing returns true without side
            // effects.
            if (DrukProject.Helpers.MinAppVersionHelper.MinAppVersionCheck<DrukProject.Entities.Package.Package>(Path.Combine(katalog, WzoryDrukowUstawienia.Ustawienia.PackageConfigFile), ApplicationUpdateChecker.AktualizacjaAplikacji.AktualnaWersja, DrukProject.Enums.AplikacjeWykorzystujaceDruki.BRANETOR))
                return true;
            PokazKomunikatOKoniecznosciAktualizacji();
            // WyczyscDokument is called only when the program has a main window.
            if (Application.Current.MainWindow != null)
                WyczyscDokument(false, false, false);
            // The temporary directory is deleted whether or not a main window exists.
            UsunKatalogTymczasowy(katalog);
            return false;
        }

        /// <summary>
        /// Uses the overload that takes the cloud info when the package came from cloud storage,
        /// otherwise the one keyed by the package file path.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void DodajDoOstatnioOtwartych()
        {
            // Without _packageCloudInfo the entry is recorded by Id with a null third argument.
            if (_packageCloudInfo != null)
                BraneTor.OstatnioOtwarte.OstatnioOtwarteDruki.Dodaj(AktualnyPakiet, _packageCloudInfo);
            else
                BraneTor.OstatnioOtwarte.OstatnioOtwarteDruki.Dodaj(AktualnyPakiet.PathToPackageFile, AktualnyPakiet, null);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OtworzPakiet_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            OtworzPakietDomyslnie();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void OtworzPakietDomyslnie()
        {
            // Opens with default parameters; OtworzPakiet_Click and external callers share this
            // path.
            OpenPackage(new PackageOpenParams());
        }
    }
}
