using System;
using System.IO;
using System.Reflection;
using KonfiguracjaUzytkownikaProjekt;
using WzoryDrukowUstawienia;
using WzoryDrukowUstawienia.Entities;
using WzoryDrukowUstawienia.Enums;
using Xunit;

namespace BraneTor.Tests.Printing
{
    /// <summary>
    /// The print preview's settings over the user's printing settings, as the main window creates them
    /// (new UstawieniaPodgladuWydruku(UstawieniaDrukowanie, AplikacjaJestKomercyjnaAktywna)), kept in the user
    /// configuration in a folder of its own.
    /// </summary>
    [Collection("Ustawienia")]
    public class UstawieniaPodgladuWydrukuTests : IDisposable
    {
        private readonly string _katalog = Path.Combine(Path.GetTempPath(), "UstawieniaPodgladuWydrukuTests_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The static settings are captured before the constructor changes them, so Dispose can put
        /// them back.
        /// </summary>
        private readonly string _poprzedniKatalog = Ustawienia.KatalogUstawieniaUzytkownika;
        private readonly string _poprzedniTymczasowy = Ustawienia.SciezkaTymczasowa;

        public UstawieniaPodgladuWydrukuTests()
        {
            // Both paths point at the temporary folder before any configuration is loaded, so the
            // user's real settings are never read or written.
            Ustawienia.KatalogUstawieniaUzytkownika = _katalog;
            Ustawienia.SciezkaTymczasowa = _katalog;
            Directory.CreateDirectory(_katalog);
        }

        public void Dispose()
        {
            Ustawienia.KatalogUstawieniaUzytkownika = _poprzedniKatalog;
            Ustawienia.SciezkaTymczasowa = _poprzedniTymczasowy;
            // Clears the cached configuration without loading it, so the next user reads from the
            // restored folder and not from the deleted one.
            Wczytaj(false);
            Directory.Delete(_katalog, true);
        }

        private static KonfiguracjaUzytkownika Wczytaj(bool wczytaj = true)
        {
            // Resets the private static singleton by reflection so that Instancja reads from disk
            // again; if the field is renamed, GetField returns null and SetValue throws.
            typeof(KonfiguracjaUzytkownika).GetField("instancja", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            return wczytaj ? KonfiguracjaUzytkownika.Instancja : null;
        }

        [Fact]
        public void CommercialPreviewSettingsAreSavedAndReadBackUnlicensedOnesAreNot()
        {
            Guid druk = Guid.NewGuid();
            KonfiguracjaUzytkownika konfiguracja = Wczytaj();
            var podglad = new UstawieniaPodgladuWydruku(konfiguracja.UstawieniaDrukowanie, true);
            podglad.SetupMargin(RodzajMarginesu.Lewy, 12);
            podglad.SetupMargin(RodzajMarginesu.Gorny, 7);
            podglad.CzyDrukowacZacieniowania = false;
            // Saving and then reloading proves the margins and shading went to disk, not just to
            // memory.
            konfiguracja.Zapisz();

            konfiguracja = Wczytaj();
            podglad = new UstawieniaPodgladuWydruku(konfiguracja.UstawieniaDrukowanie, true);
            // A form page must be added before its settings can be read.
            podglad.AddFormPage(druk, 1);
            Assert.Equal(12, podglad.GetPageSettings(druk, 1).MarginLeft);
            Assert.Equal(7, podglad.GetPageSettings(druk, 1).MarginTop);
            Assert.False(podglad.CzyDrukowacZacieniowania);

            // A preview created with false ignores the stored margins (top reads 0, not 7) and
            // does not write its own changes back: the left margin stays 12 and shading stays on.
            var bezLicencji = new UstawieniaPodgladuWydruku(konfiguracja.UstawieniaDrukowanie, false);
            bezLicencji.AddFormPage(druk, 1);
            bezLicencji.SetupMargin(RodzajMarginesu.Lewy, 30);
            bezLicencji.CzyDrukowacZacieniowania = false;
            Assert.Equal(0, bezLicencji.GetPageSettings(druk, 1).MarginTop);
            Assert.Equal(12, konfiguracja.UstawieniaDrukowanie.MarginesLewy);
            Assert.True(new UstawieniaPodgladuWydruku(konfiguracja.UstawieniaDrukowanie, false).CzyDrukowacZacieniowania);
        }

        [Fact]
        public void PageMarginGoesToOnePageCommonMarginToAllAndRemovedFormLeaves()
        {
            Guid pierwszy = Guid.NewGuid();
            Guid drugi = Guid.NewGuid();
            var podglad = new UstawieniaPodgladuWydruku(Wczytaj().UstawieniaDrukowanie, true);
            podglad.AddFormPage(pierwszy, 1);
            podglad.AddFormPage(pierwszy, 2);
            podglad.AddFormPage(drugi, 1);

            // A margin set for one form page applies to that page only.
            podglad.SetupMargin(drugi, 1, RodzajMarginesu.Lewy, 5);
            Assert.Equal(5, podglad.GetPageSettings(drugi, 1).MarginLeft);
            Assert.Equal(0, podglad.GetPageSettings(pierwszy, 1).MarginLeft);

            // The overload without form and page applies the margin to every added page.
            podglad.SetupMargin(RodzajMarginesu.Gorny, 9);
            Assert.Equal(9, podglad.GetPageSettings(pierwszy, 2).MarginTop);
            Assert.Equal(9, podglad.GetPageSettings(drugi, 1).MarginTop);

            // Removes every page of the form, and the form drops out of GetDefinedFormsId.
            podglad.RemoveFormPages(pierwszy);
            Assert.False(podglad.PageSettingsExists(pierwszy, 2));
            Assert.Equal(new[] { drugi }, podglad.GetDefinedFormsId());
        }
    }
}
