using System;
using System.IO;
using System.Reflection;
using KonfiguracjaUzytkownikaProjekt;
using Nordazo.AktywacjaAplikacji;
using WzoryDrukowUstawienia;
using Xunit;

namespace BraneTor.Tests.Activation
{
    /// <summary>
    /// The vendor-account login and the licensee's name remembered in the user configuration, in a
    /// settings folder of its own, read back by dropping the loaded configuration.
    /// </summary>
    [Collection("Ustawienia")]
    public class AktywacjaMechanizmyTests : IDisposable
    {
        private readonly string katalog = Path.Combine(Path.GetTempPath(), "AktywacjaMechanizmyTests_" + Guid.NewGuid().ToString("N"));
        private readonly string poprzedniKatalog = Ustawienia.KatalogUstawieniaUzytkownika;
        private readonly string poprzedniTymczasowy = Ustawienia.SciezkaTymczasowa;

        public AktywacjaMechanizmyTests()
        {
            Ustawienia.KatalogUstawieniaUzytkownika = katalog;
            Ustawienia.SciezkaTymczasowa = Path.Combine(katalog, "tmp");
            Directory.CreateDirectory(Ustawienia.SciezkaTymczasowa);
        }

        public void Dispose()
        {
            Ustawienia.KatalogUstawieniaUzytkownika = poprzedniKatalog;
            Ustawienia.SciezkaTymczasowa = poprzedniTymczasowy;
            Wczytaj(false);
            Directory.Delete(katalog, true);
        }

        private static KonfiguracjaAktywacji Wczytaj(bool wczytaj = true)
        {
            typeof(KonfiguracjaUzytkownika).GetField("instancja", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            return wczytaj ? KonfiguracjaUzytkownika.Instancja.KonfiguracjaAktywacji : null;
        }

        [Fact]
        public void LoginRememberedThenForgotten()
        {
            Assert.True(AktywacjaMechanizmy.LoginSavedDataConfigure(true, "jan", "tajne", Wczytaj().DaneLogowania).Success);

            var zapamietane = Wczytaj().DaneLogowania;
            Assert.True(zapamietane.ZapamietajDaneLogowania);
            Assert.Equal("jan", zapamietane.LoginOdszyfrowane);
            Assert.Equal("tajne", zapamietane.HasloOdszyfrowane);

            Assert.True(AktywacjaMechanizmy.LoginSavedDataConfigure(false, "jan", "tajne", zapamietane).Success);

            var zapomniane = Wczytaj().DaneLogowania;
            Assert.False(zapomniane.ZapamietajDaneLogowania);
            Assert.True(string.IsNullOrEmpty(zapomniane.LoginOdszyfrowane));
            Assert.True(string.IsNullOrEmpty(zapomniane.HasloOdszyfrowane));
        }

        [Fact]
        public void LicenseeNameRememberedThenCleaned()
        {
            Assert.True(AktywacjaMechanizmy.SavedUserLicenseDataConfigure(true, "Jan", "Kowalski", Wczytaj().DaneUzytkownikaLicencji).Success);

            var zapamietane = Wczytaj().DaneUzytkownikaLicencji;
            Assert.Equal("Jan", zapamietane.ImieOdszyfrowane);
            Assert.Equal("Kowalski", zapamietane.NazwiskoOdszyfrowane);

            Assert.True(AktywacjaMechanizmy.CleanUserLicenseData(zapamietane).Success);

            var wyczyszczone = Wczytaj().DaneUzytkownikaLicencji;
            Assert.False(wyczyszczone.ZapamietajDaneUzytkowaniaLicencji);
            Assert.True(string.IsNullOrEmpty(wyczyszczone.ImieOdszyfrowane));
        }
    }
}
