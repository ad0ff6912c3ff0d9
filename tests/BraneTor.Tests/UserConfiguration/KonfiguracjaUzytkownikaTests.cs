using System;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using KonfiguracjaUzytkownikaProjekt;
using KonfiguracjaUzytkownikaProjekt.Enums;
using WpfOknoInformacyjne.Enums;
using WpfOknoInformacyjne.Interfaces;
using WzoryDrukowUstawienia;
using Xunit;

namespace BraneTor.Tests.UserConfiguration
{
    /// <summary>
    /// The user configuration in a folder of its own (Ustawienia.KatalogUstawieniaUzytkownika),
    /// loaded again by dropping the loaded instance.
    /// </summary>
    [Collection("Ustawienia")]
    public class KonfiguracjaUzytkownikaTests : IDisposable
    {
        /// <summary>
        /// A new folder per test instance, so files saved by one test are never loaded by another.
        /// </summary>
        private readonly string _katalog = Path.Combine(Path.GetTempPath(), "KonfiguracjaUzytkownikaTests_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Ustawienia is static and shared by the whole process. Its paths are captured here and
        /// restored in Dispose, and the "Ustawienia" collection keeps xUnit from running these
        /// classes in parallel.
        /// </summary>
        private readonly string _poprzedniKatalog = Ustawienia.KatalogUstawieniaUzytkownika;
        private readonly string _poprzedniTymczasowy = Ustawienia.SciezkaTymczasowa;

        public KonfiguracjaUzytkownikaTests()
        {
            Ustawienia.KatalogUstawieniaUzytkownika = _katalog;
            Ustawienia.SciezkaTymczasowa = Path.Combine(_katalog, "tmp");
            Directory.CreateDirectory(Ustawienia.SciezkaTymczasowa);
        }

        public void Dispose()
        {
            Ustawienia.KatalogUstawieniaUzytkownika = _poprzedniKatalog;
            Ustawienia.SciezkaTymczasowa = _poprzedniTymczasowy;
            // The instance is dropped after the paths are restored, so the next load reads the
            // restored folder and not the deleted one.
            Wczytaj(false);
            Directory.Delete(_katalog, true);
        }

        private static KonfiguracjaUzytkownika Wczytaj(bool wczytaj = true)
        {
            // GetField returns null if the private static field "instancja" is renamed, and
            // SetValue then throws a NullReferenceException.
            typeof(KonfiguracjaUzytkownika).GetField("instancja", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            return wczytaj ? KonfiguracjaUzytkownika.Instancja : null;
        }

        private static string Xml(KonfiguracjaUzytkownika konfiguracja)
        {
            var writer = new StringWriter();
            new XmlSerializer(typeof(KonfiguracjaUzytkownika)).Serialize(writer, konfiguracja);
            return writer.ToString();
        }

        [Fact]
        public void SavedConfigurationLoadsEqualWithPasswordInClear()
        {
            KonfiguracjaUzytkownika konfiguracja = Wczytaj();
            konfiguracja.KonfiguracjaBazyDanych.DatabaseType = DatabaseTypes.REMOTE_SERVER_DB;
            konfiguracja.KonfiguracjaBazyDanych.PasswordEncrypted = "tajne hasło";
            konfiguracja.Smtp.AdresSerwera = "127.0.0.1";
            konfiguracja.KonfiguracjaOkna.WindowWidth = 1024;

            konfiguracja.Zapisz();

            // The password must never reach the saved file as plain text. Saving must leave
            // nothing behind in the temporary folder.
            Assert.DoesNotContain("tajne", File.ReadAllText(Ustawienia.SciezkaKonfiguracjaUzytkownika));
            Assert.Empty(Directory.GetFiles(Ustawienia.SciezkaTymczasowa));
            KonfiguracjaUzytkownika wczytana = Wczytaj();
            Assert.NotSame(konfiguracja, wczytana);
            // Comparing the serialized XML checks every serialized property at once, without
            // relying on an Equals override.
            Assert.Equal(Xml(konfiguracja), Xml(wczytana));
            Assert.Equal("tajne hasło", wczytana.KonfiguracjaBazyDanych.PasswordEncrypted);
        }

        [Theory]
        [InlineData(null)]
        [InlineData("<KonfiguracjaUzytkownika><Smtp><Port>nie liczba")]
        public void MissingOrCorruptFileGivesDefaults(string zawartosc)
        {
            if (zawartosc != null)
            {
                // The constructor already created the folder, so this call changes nothing then.
                Directory.CreateDirectory(_katalog);
                File.WriteAllText(Ustawienia.SciezkaKonfiguracjaUzytkownika, zawartosc);
            }
            // Passing true also accepts a non-public parameterless constructor.
            var domyslna = (KonfiguracjaUzytkownika)Activator.CreateInstance(typeof(KonfiguracjaUzytkownika), true);

            Assert.Equal(Xml(domyslna), Xml(Wczytaj()));
        }

        [Fact]
        public void NoticeMarkedAsShownIsNotShownAgainAfterLoading()
        {
            var komunikat = new Komunikat { Id = 7 };
            var pierwszy = new DateTime(2026, 1, 2, 3, 4, 5);
            WyswietloneKomunikaty wyswietlone = Wczytaj().WyswietloneKomunikaty;
            // A second registration after NiePokazujWiecej must update the same entry. After save
            // and reload there is one entry for Id 7, with the flag and the later date.
            wyswietlone.WyswietlenieZarejestruj(komunikat, pierwszy);
            wyswietlone.NiePokazujWiecej(komunikat, true);
            wyswietlone.WyswietlenieZarejestruj(komunikat, pierwszy.AddDays(1));
            KonfiguracjaUzytkownika.Instancja.Zapisz();

            wyswietlone = Wczytaj().WyswietloneKomunikaty;

            WyswietlonyKomunikat wpis = Assert.Single(wyswietlone.Komunikaty);
            Assert.Same(wpis, wyswietlone.Pobierz(7));
            Assert.True(wpis.NiePokazujWiecej);
            Assert.Equal(pierwszy.AddDays(1), wpis.DataOstatniegoWyswietlenia());
            Assert.Null(wyswietlone.Pobierz(8));
        }

        /// <summary>
        /// Only Id carries a value; every other member returns null, zero or a fixed enum value.
        /// </summary>
        private class Komunikat : IKomunikat
        {
            public int Id { get; set; }
            public string OknoTytul => null;
            public string Tresc => null;
            public string Url => null;
            public int OknoSzerokosc => 0;
            public int OknoWysokosc => 0;
            public int CzasStart => 0;
            public int CzasTrwania => 0;
            public Pozycja OknoPozycjaEnum => Pozycja.Srodek;
            public ZrodloTresci ZrodloTresciEnum => ZrodloTresci.Tresc;
        }
    }
}
