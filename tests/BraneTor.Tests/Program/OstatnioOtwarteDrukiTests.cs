using System;
using System.IO;
using System.Linq;
using BraneTor.OstatnioOtwarte;
using DrukProject.Entities.Package;
using WzoryDrukowUstawienia;
using Xunit;

namespace BraneTor.Tests.Program
{
    /// <summary>
    /// The recent-files list (OstatnioOtwarteDruki, which the start page and the File menu read):
    /// an opened package is saved with its main forms, read back, moved to the top when opened again,
    /// and the oldest entry drops out past the limit.
    /// </summary>
    [Collection("Ustawienia")]
    public class OstatnioOtwarteDrukiTests : IDisposable
    {
        private readonly string _katalog = Path.Combine(Path.GetTempPath(), "OstatnioOtwarteTests_" + Guid.NewGuid().ToString("N"));
        private readonly string _poprzedniKatalog = Ustawienia.KatalogUstawieniaUzytkownika;
        private readonly string _poprzedniTymczasowy = Ustawienia.SciezkaTymczasowa;

        public OstatnioOtwarteDrukiTests()
        {
            Ustawienia.KatalogUstawieniaUzytkownika = _katalog;
            // The temporary folder lies inside _katalog, so CreateDirectory makes both and Dispose
            // deletes both.
            Ustawienia.SciezkaTymczasowa = Path.Combine(_katalog, "tmp");
            Directory.CreateDirectory(Ustawienia.SciezkaTymczasowa);
        }

        public void Dispose()
        {
            Ustawienia.KatalogUstawieniaUzytkownika = _poprzedniKatalog;
            Ustawienia.SciezkaTymczasowa = _poprzedniTymczasowy;
            Directory.Delete(_katalog, true);
        }

        /// <summary>
        /// One main form per name; the first one gives the entry its name and short name.
        /// </summary>
        private static Package Pakiet(params string[] nazwy)
        {
            var package = new Package();
            foreach (string nazwa in nazwy)
                package.PackageForms.Add(new PackageForm(new RelatedForm { NazwaPelna = "Deklaracja " + nazwa, NazwaSkrocona = nazwa }));
            return package;
        }

        [Fact]
        public void OpenedPackagesAreRememberedNewestLastWithinTheLimit()
        {
            OstatnioOtwarteDruki.Dodaj(Path.Combine(_katalog, "vat.oxd"), Pakiet("VAT-7", "VAT-ZD"));
            OstatnioOtwarteDruki.Dodaj(Path.Combine(_katalog, "pit.oxd"), Pakiet("PIT-11"));
            // Differs from the first path only in case and counts as the same entry: it moves to
            // the end and takes this path's name, "VAT".
            OstatnioOtwarteDruki.Dodaj(Path.Combine(_katalog, "VAT.oxd"), Pakiet("VAT-7", "VAT-ZD"));

            var lista = OstatnioOtwarteDruki.ToObject().Lista;
            // SciezkaDoMenu is the file name without its extension, newest last.
            Assert.Equal(new[] { "pit", "VAT" }, lista.Select(x => x.SciezkaDoMenu));
            var vat = lista.Last();
            Assert.Equal("Deklaracja VAT-7", vat.Nazwa);
            Assert.Equal("VAT-7", vat.NazwaSkrocona);
            // Two main forms in the package set WieleDrukowGlownychWPaczce.
            Assert.True(vat.WieleDrukowGlownychWPaczce);
            Assert.Equal(new[] { "VAT-7", "VAT-ZD" }, vat.DrukiGlowneWPaczce.Select(x => x.NazwaSkrocona));

            // Adding as many new entries as the limit pushes out all the older ones, and the count
            // stays at the limit.
            for (int i = 0; i < UstawieniaProgram.OstatnioOtwartyIloscPamietanych; i++)
                OstatnioOtwarteDruki.Dodaj(Path.Combine(_katalog, "druk" + i + ".oxd"), Pakiet("D" + i));
            lista = OstatnioOtwarteDruki.ToObject().Lista;
            Assert.Equal(UstawieniaProgram.OstatnioOtwartyIloscPamietanych, lista.Count);
            Assert.DoesNotContain(lista, x => x.SciezkaDoMenu == "pit");

            // Entries are removed by file path.
            OstatnioOtwarteDruki.Usun(Path.Combine(_katalog, "druk0.oxd"));
            Assert.DoesNotContain(OstatnioOtwarteDruki.ToObject().Lista, x => x.SciezkaDoMenu == "druk0");
        }
    }
}
