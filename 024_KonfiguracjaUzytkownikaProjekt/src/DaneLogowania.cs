using System;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using KonfiguracjaUzytkownikaProjekt.Teksty;

namespace KonfiguracjaUzytkownikaProjekt
{
    /// <summary>
    /// Dane logowania do programu
    /// </summary>
    public class DaneLogowania
    {
        /// <summary>
        /// Login zaszyfrowany metodą Windows.ProtectedData.Protect
        /// Należy używać LoginOdszyfrowane zeby zarządzać tą wlasciwoscia 
        /// </summary>
        public byte[] Login
        { get; set; }

        /// <summary>
        /// Login odszyfrowany metodą Windows.ProtectedData.Unprotect
        /// </summary>
        [XmlIgnore]
        public string LoginOdszyfrowane
        {
            // Decrypts on every read. It returns an empty string both when no login is stored and
            // when decryption fails, so callers cannot tell the two apart from the value alone.
            get
            {
                string login = string.Empty;
                // Null or zero-length bytes mean no stored login. Data Protection is skipped and
                // no error is shown.
                if (Login != null && Login.Length > 0)
                {
                    try
                    {
                        Bezpieczenstwo.Bezpieczenstwo bezpieczenstwo = new Bezpieczenstwo.Bezpieczenstwo();
                        //Wolno uzywac UTE8 poniewaz to go nie zamiania tylko poraz kolejny zamienie
                        byte[] wynikDeszyfrowania = bezpieczenstwo.Deszyfruj(Login, DataProtectionScope.CurrentUser);
                        // The encoding must match the UTF-8 used by the setter. Changing only one
                        // side would garble every login already saved.
                        login = Encoding.UTF8.GetString(wynikDeszyfrowania);
                    }
                    catch (Exception bladDeszyfrowania)
                    {
                        // On failure the user sees the message and gets an empty login instead of
                        // an exception, so reading the setting does not stop the caller.
                        login = string.Empty;
                        Komunikaty.Blad(Bledy.BladOdszyfrowywanieLoginuUzytkownika, bladDeszyfrowania);
                    }
                }
                return login;
            }
            // Null or empty input stores null. Clearing the field therefore removes the bytes
            // rather than encrypting an empty string.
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
                        // With CurrentUser scope, only the same Windows user can decrypt the
                        // bytes. A settings file read under another account leads to the
                        // decryption error on read.
                        wynikSzyfrowania = bezpieczenstwo.Szyfruj(passwordBytesUtf8, DataProtectionScope.CurrentUser);                        
                    }
                    catch (Exception bladDeszyfrowania)
                    {
                        // A failed encryption also discards the previously stored login, because
                        // null is assigned below.
                        wynikSzyfrowania = null;
                        Komunikaty.Blad(Bledy.BladSzyfrowanieLoginuUzytkownika, bladDeszyfrowania);
                    }
                }
                // Only these encrypted bytes are serialized. The plain-text property is marked
                // XmlIgnore.
                Login = wynikSzyfrowania;
            }
        }

        /// <summary>
        /// Hasło zaszyfrowane metodą Windows.ProtectedData.Protect
        /// Należy używać HasloOdszyfrowane zeby zarządzać tą właściwością
        /// </summary>
        public byte[] Haslo
        { get; set; }

        /// <summary>
        /// Hasło odszyfrowane metodą Windows.ProtectedData.Unprotect
        /// </summary>
        [XmlIgnore]
        public string HasloOdszyfrowane
        {
            // Same rules as the login: an empty string is returned when nothing is stored or
            // decryption fails, and the failure is shown to the user.
            get
            {
                string haslo = string.Empty;
                if (Haslo != null && Haslo.Length > 0)
                {
                    try
                    {
                        Bezpieczenstwo.Bezpieczenstwo bezpieczenstwo = new Bezpieczenstwo.Bezpieczenstwo();
                        //Wolno uzywac UTE8 poniewaz to go nie zamiania tylko poraz kolejny zamienie
                        byte[] wynikDeszyfrowania = bezpieczenstwo.Deszyfruj(Haslo, DataProtectionScope.CurrentUser);
                        // Must stay UTF-8 to match the setter's encoding of the password.
                        haslo = Encoding.UTF8.GetString(wynikDeszyfrowania);
                    }
                    catch (Exception bladDeszyfrowania)
                    {
                        haslo = string.Empty;
                        Komunikaty.Blad(Bledy.BladOdszyfrowywanieHaslaUzytkownika, bladDeszyfrowania);
                    }
                }
                return haslo;
            }
            // Null or empty input clears the stored password to null.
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
                        // CurrentUser scope ties the stored password to the Windows user who saved
                        // it.
                        wynikSzyfrowania = bezpieczenstwo.Szyfruj(passwordBytesUtf8, DataProtectionScope.CurrentUser);                        
                    }
                    catch (Exception bladDeszyfrowania)
                    {
                        // On failure the old password is lost too, since null is stored.
                        wynikSzyfrowania = null;
                        Komunikaty.Blad(Bledy.BladSzyfrowanieHaslaUzytkownika, bladDeszyfrowania);
                    }
                }
                Haslo = wynikSzyfrowania;
            }
        }

        /// <summary>
        /// Flaga określająca czy zapamiętać dane logowania do programu czy nie
        /// </summary>
        public bool ZapamietajDaneLogowania { get; set; }
    }
}
