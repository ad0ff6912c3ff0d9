using System;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using KonfiguracjaUzytkownikaProjekt.Teksty;

namespace KonfiguracjaUzytkownikaProjekt
{
    /// <summary>
    /// Dane aktywujacego licencję do programu
    /// </summary>
    public class DaneUzytkownikaLicencji
    {
        /// <summary>
        /// Imię zaszyfrowane metodą Windows.ProtectedData.Protect
        /// Należy używać ImieOdszyfrowane zeby zarządzać tą wlasciwoscia 
        /// </summary>
        public byte[] Imie
        { get; set; }

        /// <summary>
        /// Imię odszyfrowane metodą Windows.ProtectedData.Unprotect
        /// </summary>
        [XmlIgnore]
        public string ImieOdszyfrowane
        {
            // Decrypts the first name on each read. Missing bytes or a failed decryption give an
            // empty string, and a failure also shows a message.
            get
            {
                string imie = string.Empty;
                if (Imie != null && Imie.Length > 0)
                {
                    try
                    {
                        Bezpieczenstwo.Bezpieczenstwo bezpieczenstwo = new Bezpieczenstwo.Bezpieczenstwo();
                        //Wolno uzywac UTE8 poniewaz to go nie zamiania tylko poraz kolejny zamienie
                        byte[] wynikDeszyfrowania = bezpieczenstwo.Deszyfruj(Imie, DataProtectionScope.CurrentUser);
                        // UTF-8 must match the encoding used in the setter.
                        imie = Encoding.UTF8.GetString(wynikDeszyfrowania);
                    }
                    catch (Exception bladDeszyfrowania)
                    {
                        imie = string.Empty;
                        Komunikaty.Blad(Bledy.BladOdszyfrowywanieImieUzytkownika, bladDeszyfrowania);
                    }
                }
                return imie;
            }
            // Null or empty input stores null instead of encrypted bytes.
            set
            {
                byte[] wynikSzyfrowania = null;
                if (!string.IsNullOrEmpty(value))
                {
                    try
                    {
                        Bezpieczenstwo.Bezpieczenstwo bezpieczenstwo = new Bezpieczenstwo.Bezpieczenstwo();
                        //Wolno uzywac UTE8 poniewaz to go nie zamiania tylko poraz kolejny zamienie
                        byte[] passwordBytesUtf8 = Encoding.UTF8.GetBytes(value);
                        // Bound to the current Windows user. Another account cannot read the value
                        // back.
                        wynikSzyfrowania = bezpieczenstwo.Szyfruj(passwordBytesUtf8, DataProtectionScope.CurrentUser);
                    }
                    catch (Exception bladDeszyfrowania)
                    {
                        // A failed encryption replaces any earlier first name with null.
                        wynikSzyfrowania = null;
                        Komunikaty.Blad(Bledy.BladSzyfrowanieImieUzytkownika, bladDeszyfrowania);
                    }
                }
                Imie = wynikSzyfrowania;
            }
        }

        /// <summary>
        /// Nazwisko zaszyfrowane metodą Windows.ProtectedData.Protect
        /// Należy używać NazwiskoOdszyfrowane zeby zarządzać tą wlasciwoscia 
        /// </summary>
        public byte[] Nazwisko
        { get; set; }

        /// <summary>
        /// Nazwisko odszyfrowane metodą Windows.ProtectedData.Unprotect
        /// </summary>
        [XmlIgnore]
        public string NazwiskoOdszyfrowane
        {
            // Same behaviour as ImieOdszyfrowane: an empty string when nothing is stored or
            // decryption fails.
            get
            {
                string login = string.Empty;
                if (Nazwisko != null && Nazwisko.Length > 0)
                {
                    try
                    {
                        Bezpieczenstwo.Bezpieczenstwo bezpieczenstwo = new Bezpieczenstwo.Bezpieczenstwo();
                        //Wolno uzywac UTE8 poniewaz to go nie zamiania tylko poraz kolejny zamienie
                        byte[] wynikDeszyfrowania = bezpieczenstwo.Deszyfruj(Nazwisko, DataProtectionScope.CurrentUser);
                        // UTF-8 must match the setter's encoding.
                        login = Encoding.UTF8.GetString(wynikDeszyfrowania);
                    }
                    catch (Exception bladDeszyfrowania)
                    {
                        login = string.Empty;
                        Komunikaty.Blad(Bledy.BladOdszyfrowywanieNazwiskaUzytkownika, bladDeszyfrowania);
                    }
                }
                return login;
            }
            // Null or empty input clears the surname bytes to null.
            set
            {
                byte[] wynikSzyfrowania = null;
                if (!string.IsNullOrEmpty(value))
                {
                    try
                    {
                        Bezpieczenstwo.Bezpieczenstwo bezpieczenstwo = new Bezpieczenstwo.Bezpieczenstwo();
                        //Wolno uzywac UTE8 poniewaz to go nie zamiania tylko poraz kolejny zamienie
                        byte[] passwordBytesUtf8 = Encoding.UTF8.GetBytes(value);
                        // CurrentUser scope: only the saving Windows user can decrypt this.
                        wynikSzyfrowania = bezpieczenstwo.Szyfruj(passwordBytesUtf8, DataProtectionScope.CurrentUser);
                    }
                    catch (Exception bladDeszyfrowania)
                    {
                        // On failure the stored surname becomes null, and the earlier value is not
                        // kept.
                        wynikSzyfrowania = null;
                        Komunikaty.Blad(Bledy.BladSzyfrowanieNazwiskoUzytkownika, bladDeszyfrowania);
                    }
                }
                Nazwisko = wynikSzyfrowania;
            }
        }

        /// <summary>
        /// Flaga określająca czy zapamiętać dane użytkownika licencji do programu czy nie
        /// </summary>
        public bool ZapamietajDaneUzytkowaniaLicencji { get; set; }
    }
}
