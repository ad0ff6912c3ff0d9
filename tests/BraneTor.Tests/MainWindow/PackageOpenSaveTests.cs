using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using BraneTor.OstatnioOtwarte;
using DostawcaDrukowProject.Calculations.Interfaces;
using DostawcaDrukowProject.Saving;
using DrukProject.Entities.Package;
using DrukProject.Enums;
using DrukProject.Helpers;
using FileLockerProject;
using WzoryDrukowPakowanie;
using WzoryDrukowUstawienia;
using Xunit;

namespace BraneTor.Tests.MainWindow
{
    /// <summary>
    /// The package the program is started with (App.OnStartup takes the local path of its argument, App_Load hands it to
    /// OpenPackage), through the steps the window takes: not held by another copy of the program, unpacked into a new
    /// temporary folder, locked, its minimal program version checked, read, kept in the recent files; saved by the
    /// package saver, then saved under a new name the way ZapiszDokumentJako does it, and that name kept in the recent
    /// files. The forms provider is WPF's (DostawcaDrukowDruki); its one part the save calls, writing the forms' data, is
    /// answered by a proxy.
    /// </summary>
    [Collection("Ustawienia")]
    public class PackageOpenSaveTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own folder, so runs never share settings files or locks.
        /// </summary>
        private readonly string _katalog = Path.Combine(Path.GetTempPath(), "PakietOtwarcie_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The settings are static, so the old values are kept here for Dispose to restore. The
        /// "Ustawienia" collection keeps the tests that change them from running in parallel.
        /// </summary>
        private readonly string _poprzedniKatalog = Ustawienia.KatalogUstawieniaUzytkownika;
        private readonly string _poprzedniTymczasowy = Ustawienia.SciezkaTymczasowa;

        public PackageOpenSaveTests()
        {
            Ustawienia.KatalogUstawieniaUzytkownika = _katalog;
            Ustawienia.SciezkaTymczasowa = Path.Combine(_katalog, "tmp");
            Directory.CreateDirectory(Ustawienia.SciezkaTymczasowa);
        }

        public void Dispose()
        {
            // Locks are released before the folder is deleted. Files still held open by the locker
            // could not be removed.
            FileLocker.Instancja.UnlockLockedFiles(_katalog);
            Ustawienia.KatalogUstawieniaUzytkownika = _poprzedniKatalog;
            Ustawienia.SciezkaTymczasowa = _poprzedniTymczasowy;
            Directory.Delete(_katalog, true);
        }

        private class ZapisDanychFormularzy : RealProxy
        {
            public ZapisDanychFormularzy() : base(typeof(ICalculationsFormsProvider))
            {
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                // Any other member of the provider throws, so the test fails if saving starts
                // calling more than SaveFormsData.
                if (call.MethodName != nameof(ICalculationsFormsProvider.SaveFormsData))
                    throw new NotSupportedException(call.MethodName);
                // Answers SaveFormsData with a successful Status and no out arguments.
                return new ReturnMessage(new StatusOperacji.Status(true), null, 0, call.LogicalCallContext, call);
            }
        }

        private static Package Odczytaj(string plik, string katalog)
        {
            Assert.True(new Pakowanie(Ustawienia.SciezkaTymczasowa).Wypakuj(plik, katalog).Success);
            // The package is unpacked into katalog first, because ToObject reads it from the
            // unpacked folder.
            return Package.ToObject(plik, katalog);
        }

        [Fact]
        public void PackageFromTheCommandLineIsOpenedSavedSavedAsAndKeptInTheRecentFiles()
        {
            string zrodlo = Path.Combine(_katalog, "zrodlo");
            Directory.CreateDirectory(zrodlo);
            var nowy = new Package();
            nowy.PackageForms.Add(new PackageForm { Id = Guid.NewGuid(), IdDrukSerwis = 101, NazwaSkrocona = "VAT-7", NazwaPelna = "Deklaracja VAT-7", SubdirectoryWithFiles = "vat7" });
            Assert.True(nowy.ToXML(Path.Combine(zrodlo, Ustawienia.PackageConfigFile)).Success);
            // The space in the name makes the Uri round trip below meaningful.
            string plik = Path.Combine(_katalog, "deklaracja maj" + Ustawienia.RozszerzeniePlikNordazo);
            Assert.True(new Pakowanie(Ustawienia.SciezkaTymczasowa).Spakuj(zrodlo, plik).Success);

            // AbsoluteUri escapes the space and LocalPath unescapes it, which must give back the
            // exact path the package was written to.
            string sciezka = new Uri(new Uri(plik).AbsoluteUri).LocalPath;
            Assert.Equal(plik, sciezka);
            Assert.False(DostawcaDrukowProject.Tools.OpenedFileDetector.CheckIfFileIsOpenedAndShowWindow(sciezka, true, false, null));

            // Each opening gets a new GUID folder, so two packages never unpack into the same
            // place.
            string rozpakowany = Path.Combine(Ustawienia.SciezkaTymczasowa, Guid.NewGuid().ToString());
            Package pakiet = Odczytaj(sciezka, rozpakowany);
            // FileShare.Read lets others read the package while it is held. The locker owns this
            // stream until UnlockFileStream.
            FileLocker.Instancja.LockFileStream(new FileStream(sciezka, FileMode.Open, FileAccess.ReadWrite, FileShare.Read));
            Assert.True(MinAppVersionHelper.MinAppVersionCheck<Package>(Path.Combine(rozpakowany, Ustawienia.PackageConfigFile), new Version(3, 0, 11, 0), AplikacjeWykorzystujaceDruki.BRANETOR));
            Assert.Equal("VAT-7", pakiet.GetFirstMainForm().NazwaSkrocona);
            OstatnioOtwarteDruki.Dodaj(pakiet.PathToPackageFile, pakiet, null);

            var dostawca = (ICalculationsFormsProvider)new ZapisDanychFormularzy().GetTransparentProxy();
            pakiet.AddInformationAboutOpeningLicence("KLUCZ-1");
            Assert.True(new PackageSaver().SavePackage(pakiet, dostawca, true, true).Success);
            Assert.True(pakiet.WasSaved);
            // The licence added before the save must be present in the file read back from the
            // original path.
            Assert.Equal(new[] { "KLUCZ-1" }, Odczytaj(sciezka, Path.Combine(_katalog, "po_zapisie")).LicensesList);

            string jako = Path.Combine(_katalog, "kopia" + Ustawienia.RozszerzeniePlikNordazo);
            using (var kopia = File.Create(jako))
            {
                // The save-as copy reads through the locker's own stream, because the file is held
                // by it. Position is reset since the stream need not be at the start after the
                // save.
                FileStream zablokowany = FileLocker.Instancja.GetFileStream(sciezka);
                zablokowany.Position = 0;
                zablokowany.CopyTo(kopia);
            }
            pakiet.PathToPackageFile = jako;
            pakiet.AddInformationAboutOpeningLicence("KLUCZ-2");
            Assert.True(new PackageSaver().SavePackage(pakiet, dostawca, true, true).Success);
            // The old file is released and the new one locked, so only the file now being edited
            // stays held.
            FileLocker.Instancja.UnlockFileStream(sciezka);
            FileLocker.Instancja.LockFileStream(jako, FileMode.Open, FileAccess.ReadWrite, FileShare.Read);
            OstatnioOtwarteDruki.Dodaj(pakiet.PathToPackageFile, pakiet, null);

            // KLUCZ-2 is only in the copy, and the original still has only KLUCZ-1. This shows the
            // second save followed PathToPackageFile.
            Assert.Equal(new[] { "KLUCZ-1", "KLUCZ-2" }, Odczytaj(jako, Path.Combine(_katalog, "jako")).LicensesList);
            Assert.Equal(new[] { "KLUCZ-1" }, Odczytaj(sciezka, Path.Combine(_katalog, "oryginal")).LicensesList);
            // Menu entries are the file names without folder or extension, in the order they were
            // added.
            Assert.Equal(new[] { "deklaracja maj", "kopia" }, OstatnioOtwarteDruki.ToObject().Lista.Select(x => x.SciezkaDoMenu));
        }

        [Fact]
        public void PackageHeldByAnotherProgramIsFoundButOnlyAnotherCopyOfThisProgramRefusesIt()
        {
            string plik = Path.Combine(_katalog, "otwarty" + Ustawienia.RozszerzeniePlikNordazo);
            File.WriteAllText(plik, "pakiet");
            // The shell holds the file open on descriptor 3 for 30 seconds.
            var inny = Process.Start(new ProcessStartInfo("/bin/sh", "-c \"exec 3<'" + plik + "'; sleep 30\"") { UseShellExecute = false });
            try
            {
                Process trzymajacy = null;
                // Polls up to 50 × 100 ms = 5 s, because the shell may not have opened the file
                // yet.
                for (int i = 0; i < 50 && trzymajacy == null; i++)
                {
                    trzymajacy = OpenedFilesDetector.OpenedFilesDetector.GetProcessesUsingFile(plik).FirstOrDefault(p => p.Id == inny.Id);
                    if (trzymajacy == null)
                        System.Threading.Thread.Sleep(100);
                }
                Assert.NotNull(trzymajacy);
                // The file is held by a different program, yet the check returns false. Only
                // another copy of this program makes it refuse.
                Assert.False(DostawcaDrukowProject.Tools.OpenedFileDetector.CheckIfFileIsOpenedAndShowWindow(plik, false, false, null));
            }
            finally
            {
                // The shell is killed in finally, so it never outlives a failed assertion.
                inny.Kill();
                inny.WaitForExit();
            }
        }
    }
}
