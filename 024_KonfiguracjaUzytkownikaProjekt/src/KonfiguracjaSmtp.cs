using KonfiguracjaUzytkownikaProjekt.Enums;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

namespace KonfiguracjaUzytkownikaProjekt
{
    /// <summary>
    /// Klasa zawierająca ustawienia konfiguracyjne dotyczące konfiguracji SMTP
    /// </summary>
    public class KonfiguracjaSmtp
    {
        /// <summary>
        /// Prosta para z trybu szyfrowania oraz numerem portu dla serwera
        /// </summary>
        [XmlIgnore]
        public Dictionary<PocztaTrybySzyfrowania, int> DomyslnePortyStmp { get; set; }

        #region Properties

        /// <summary>
        /// Możliwe wartości
        /// BRAK_DANYCH
        /// KLIENT_POCZTOWY
        /// APLIKACJA_BRANETOR
        /// </summary>
        public PocztaSposobWysylaniaDrukow SposobWysylaniaDrukow { get; set; }

        /// <summary>
        /// Oznaczenie czy wiadomość ma być wysłana z kopią do nadawcy, czy z kopią smtp lub imap
        ///
        /// Możliwe wartości:
        /// BRAK_KOPII,
        /// SMTP,
        /// IMAP,
        /// </summary>
        public PocztaRodzajeKopiiWiadomosci RodzajKopiiWiadomosci { get; set; }

        /// <summary>
        /// Adres email nadawcy
        /// </summary>
        public string AdresEmail { get; set; }

        /// <summary>
        /// Nazwa lub adres serwera SMTP
        /// </summary>
        public string AdresSerwera { get; set; }

        /// <summary>
        /// Numeru portu SMTP
        /// </summary>
        public int Port { get; set; }

        /// <summary>
        /// Nazwa użytkownika
        /// </summary>
        public string Uzytkownik { get; set; }

        /// <summary>
        /// Zaszyfrowane hasło w postaci tablicy bajtów, dopuszcza serializację
        /// </summary>
        public byte[] Haslo { get; set; }

        /// <summary>
        /// Odszyfrowywanie hasła w celu zwrócenia i wysłania wiadomości, nie serializowane
        /// </summary>
        [XmlIgnore]
        public string HasloOdszyfrowane
        {
            // Returns an empty string when nothing is stored and also when decryption fails. A
            // failure is shown to the user and not thrown, so callers cannot tell a missing
            // password from an unreadable one.
            get
            {
                string haslo = string.Empty;
                if (Haslo != null && Haslo.Length > 0)
                {
                    try
                    {
                        Bezpieczenstwo.Bezpieczenstwo ds = new Bezpieczenstwo.Bezpieczenstwo();
                        // CurrentUser scope ties the stored bytes to this Windows account. A
                        // settings file copied to another user cannot be decrypted and ends up in
                        // the catch below.
                        byte[] dataUnprotected = ds.Deszyfruj(Haslo, DataProtectionScope.CurrentUser);
                        // The encoding must match the UTF8 used in the setter, or the text read
                        // back will differ.
                        haslo = Encoding.UTF8.GetString(dataUnprotected);
                    }
                    catch (Exception ex)
                    {
                        haslo = string.Empty;
                        Komunikaty.Blad(Teksty.Bledy.BladOdszyfrowywanieHaslaDoPoczty, ex);
                    }
                }
                return haslo;
            }
            // Null or empty input clears Haslo to null. If encryption fails, Haslo is also set to
            // null after the error is shown, so the previously stored password is dropped.
            set
            {
                byte[] wynikEncrypted = null;
                if (!string.IsNullOrEmpty(value))
                {
                    try
                    {
                        Bezpieczenstwo.Bezpieczenstwo ds = new Bezpieczenstwo.Bezpieczenstwo();
                        byte[] Value_bytes = Encoding.UTF8.GetBytes(value);
                        wynikEncrypted = ds.Szyfruj(Value_bytes, DataProtectionScope.CurrentUser);
                    }
                    catch (Exception ex)
                    {
                        wynikEncrypted = null;
                        Komunikaty.Blad(Teksty.Bledy.BladSzyfrowanieHaslaDoPoczty, ex);
                    }
                }
                Haslo = wynikEncrypted;
            }
        }

        /// <summary>
        /// Tryb szyfrownaia
        /// </summary>
        public PocztaTrybySzyfrowania TrybSzyfrowania { get; set; }

        /// <summary>
        /// Tryb uwierzytelniania
        /// </summary>
        public PocztaTrybyUwierzytelniania TrybUwierzytelniania { get; set; }

        /// <summary>
        /// Timeout w sekundach
        /// </summary>
        public int Timeout { get; set; }

        #endregion Properties

        /// <summary>
        /// XmlSerializer runs this constructor before applying stored values, so these act as
        /// defaults for elements missing from the file.
        /// </summary>
        public KonfiguracjaSmtp()
        {
            AdresSerwera = string.Empty;
            Uzytkownik = string.Empty;
            Haslo = null;
            TrybSzyfrowania = PocztaTrybySzyfrowania.BEZ_SZYFROWANIA;
            TrybUwierzytelniania = PocztaTrybyUwierzytelniania.BEZ_UWIERZYTELNIANIA;
            SposobWysylaniaDrukow = PocztaSposobWysylaniaDrukow.BRAK_DANYCH;
            RodzajKopiiWiadomosci = PocztaRodzajeKopiiWiadomosci.BRAK_KOPII;
            // The value is in seconds.
            Timeout = 30;
            // This map is XmlIgnore, so it is never read from the file and is rebuilt here on
            // every load. Its keys cover every PocztaTrybySzyfrowania value, so a lookup by mode
            // always finds a port.
            DomyslnePortyStmp = new Dictionary<PocztaTrybySzyfrowania, int>()
            {
                { PocztaTrybySzyfrowania.BEZ_SZYFROWANIA    , 25    },
                { PocztaTrybySzyfrowania.STARTTLS           , 587   },
                { PocztaTrybySzyfrowania.SSL                , 465   }
            };
        }
    }
}
