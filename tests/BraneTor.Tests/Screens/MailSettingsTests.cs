using System;
using System.IO;
using System.Net.Mail;
using System.Reflection;
using BraneTor.Poczta;
using BraneTor.Tests.Program;
using KonfiguracjaUzytkownikaProjekt;
using KonfiguracjaUzytkownikaProjekt.Enums;
using WzoryDrukowUstawienia;
using Xunit;

namespace BraneTor.Tests.Screens
{
    /// <summary>
    /// The SMTP settings as the settings window (Poczta/OknoKonfiguracja) stores them in the user configuration, saved and
    /// loaded again, then used by the mail job (MailService) against Debian's aiosmtpd on a free port of 127.0.0.1.
    /// </summary>
    [Collection("Database")]
    public class MailSettingsTests : IDisposable
    {
        private readonly string _katalog = Path.Combine(Path.GetTempPath(), "MailSettingsTests_" + Guid.NewGuid().ToString("N"));
        private readonly string _poprzedniKatalog = Ustawienia.KatalogUstawieniaUzytkownika;
        private readonly string _poprzedniTymczasowy = Ustawienia.SciezkaTymczasowa;
        private readonly SmtpTestServer _serwer;

        public MailSettingsTests()
        {
            Directory.CreateDirectory(_katalog);
            Ustawienia.KatalogUstawieniaUzytkownika = _katalog;
            Ustawienia.SciezkaTymczasowa = _katalog;
            _serwer = new SmtpTestServer(_katalog);
        }

        public void Dispose()
        {
            _serwer.Dispose();
            Ustawienia.KatalogUstawieniaUzytkownika = _poprzedniKatalog;
            Ustawienia.SciezkaTymczasowa = _poprzedniTymczasowy;
            Wczytaj();
            Directory.Delete(_katalog, true);
        }

        private static KonfiguracjaUzytkownika Wczytaj()
        {
            typeof(KonfiguracjaUzytkownika).GetField("instancja", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            return KonfiguracjaUzytkownika.Instancja;
        }

        /// <summary>
        /// The values AkceptujBtnClick writes for "send through the SMTP server" with a copy to the sender, saved as the main
        /// window saves them after the settings window is accepted, and the configuration loaded again.
        /// </summary>
        private KonfiguracjaSmtp ZapiszIWczytaj(int port)
        {
            var smtp = Wczytaj().Smtp;
            smtp.TrybSzyfrowania = PocztaTrybySzyfrowania.BEZ_SZYFROWANIA;
            smtp.AdresSerwera = "127.0.0.1";
            smtp.Port = port;
            smtp.Timeout = 30;
            smtp.TrybUwierzytelniania = PocztaTrybyUwierzytelniania.BEZ_UWIERZYTELNIANIA;
            smtp.AdresEmail = "biuro@firma.example";
            smtp.SposobWysylaniaDrukow = PocztaSposobWysylaniaDrukow.APLIKACJA_BRANETOR;
            smtp.RodzajKopiiWiadomosci = PocztaRodzajeKopiiWiadomosci.SMTP;
            KonfiguracjaUzytkownika.Instancja.Zapisz();

            return Wczytaj().Smtp;
        }

        [Fact]
        public void SavedSettingsSendTestMessageReceivedByServer()
        {
            var smtp = ZapiszIWczytaj(_serwer.Port);
            var poczta = new MailService(smtp);
            poczta.AddRecipient("ksiegowa@firma.example");

            poczta.Send("Wiadomość testowa", "test ustawień poczty", smtp.RodzajKopiiWiadomosci);

            string wiadomosc = File.ReadAllText(_serwer.Wiadomosci()[0]);
            Assert.Contains("From: biuro@firma.example", wiadomosc);
            Assert.Contains("X-RcptTo: ksiegowa@firma.example, biuro@firma.example", wiadomosc);
        }

        [Fact]
        public void SavedSettingsWithWrongPortAreReported()
        {
            var smtp = ZapiszIWczytaj(SmtpTestServer.WolnyPort());
            var poczta = new MailService(smtp);
            poczta.AddRecipient("ksiegowa@firma.example");

            // OknoWiadomoscEmail logs the exception's message as the sending error.
            var blad = Assert.Throws<SmtpException>(() => poczta.Send("Wiadomość testowa", "test", smtp.RodzajKopiiWiadomosci));
            Assert.False(string.IsNullOrEmpty(blad.Message));
            Assert.Empty(_serwer.Wiadomosci());
        }
    }
}
