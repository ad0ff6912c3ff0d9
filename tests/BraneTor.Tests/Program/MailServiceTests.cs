using System;
using System.IO;
using BraneTor.Poczta;
using KonfiguracjaUzytkownikaProjekt;
using KonfiguracjaUzytkownikaProjekt.Enums;
using Xunit;

namespace BraneTor.Tests.Program
{
    /// <summary>
    /// The mail job (MailService, as OknoWiadomoscEmail sends a form) through a real SMTP server:
    /// Debian's aiosmtpd on a free port of 127.0.0.1, writing what it receives to a mailbox file.
    /// </summary>
    public class MailServiceTests : IDisposable
    {
        private readonly string _katalog = Path.Combine(Path.GetTempPath(), "MailServiceTests_" + Guid.NewGuid().ToString("N"));
        private readonly SmtpTestServer _serwer;

        public MailServiceTests()
        {
            Directory.CreateDirectory(_katalog);
            // Each test starts its own server on its own port.
            _serwer = new SmtpTestServer(_katalog);
        }

        public void Dispose()
        {
            // The server is stopped before its mailbox folder is deleted.
            _serwer.Dispose();
            Directory.Delete(_katalog, true);
        }

        /// <summary>
        /// Loopback without encryption or TLS.
        /// </summary>
        private KonfiguracjaSmtp Konfiguracja(PocztaTrybyUwierzytelniania uwierzytelnianie) => new KonfiguracjaSmtp
        {
            AdresEmail = "nadawca@example.org",
            AdresSerwera = "127.0.0.1",
            Port = _serwer.Port,
            Timeout = 30,
            TrybSzyfrowania = PocztaTrybySzyfrowania.BEZ_SZYFROWANIA,
            TrybUwierzytelniania = uwierzytelnianie
        };

        [Fact]
        public void MessageIsSentToRecipientWithCopyToSender()
        {
            var poczta = new MailService(Konfiguracja(PocztaTrybyUwierzytelniania.BEZ_UWIERZYTELNIANIA));
            poczta.AddRecipient("odbiorca@example.org");

            // With the SMTP copy mode the sender is added as an envelope recipient but not to the
            // To header.
            poczta.Send("Deklaracja VAT-7", "w załączeniu druk", PocztaRodzajeKopiiWiadomosci.SMTP);

            string mbox = _serwer.Wiadomosci()[0];
            string wiadomosc = File.ReadAllText(mbox);
            Assert.Contains("To: odbiorca@example.org", wiadomosc);
            Assert.Contains("From: nadawca@example.org", wiadomosc);
            // aiosmtpd adds X-RcptTo with the envelope recipients, the only place where the
            // sender's copy shows.
            Assert.Contains("X-RcptTo: odbiorca@example.org, nadawca@example.org", wiadomosc);
            // The body is base64-encoded UTF-8, and base64 may be wrapped over lines, so line
            // breaks are removed before searching.
            Assert.Contains(Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("w załączeniu druk")), wiadomosc.Replace("\r", "").Replace("\n", ""));
        }

        [Fact]
        public void PasswordLoginWithoutUserIsRefusedBeforeSending()
        {
            var poczta = new MailService(Konfiguracja(PocztaTrybyUwierzytelniania.NORMALNE_HASŁO));
            poczta.AddRecipient("odbiorca@example.org");

            // Password login without a user name must throw before anything reaches the server.
            Assert.Throws<ArgumentException>(() => poczta.Send("temat", "treść", PocztaRodzajeKopiiWiadomosci.BRAK_KOPII));
            Assert.Empty(_serwer.Wiadomosci());
        }
    }
}
