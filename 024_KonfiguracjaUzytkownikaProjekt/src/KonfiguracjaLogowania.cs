/*
 * Stores the database login choice: whether to remember credentials, the user name, and a password
 * held only as an encrypted byte array. PasswordEncrypted is the text view of that array; it
 * decrypts on each read and encrypts on each write with the current-user scope, and it uses the
 * same error texts as the database configuration. XML output therefore carries the encrypted bytes
 * and never the plain password.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using KonfiguracjaUzytkownikaProjekt.Teksty;

namespace KonfiguracjaUzytkownikaProjekt
{
    /// <summary>
    /// klasa przechowująca konfigurację logowania do bazy danych
    /// </summary>
    public class KonfiguracjaLogowania
    {
        public bool UserStoreCredentials { get; set; }
        public string UserName { get; set; }

        public byte[] Password
        { get; set; }

        /// <summary>
        /// Hasło odszyfrowane metodą Windows.ProtectedData.Unprotect
        /// </summary>
        [XmlIgnore]
        public string PasswordEncrypted
        {
            get
            {
                // Reads return an empty string for a missing, zero-length or undecryptable
                // password; only the failure case is reported, through Komunikaty.Blad.
                string haslo = string.Empty;
                if (Password != null && Password.Length > 0)
                {
                    try
                    {
                        Bezpieczenstwo.Bezpieczenstwo bezpieczenstwo = new Bezpieczenstwo.Bezpieczenstwo();
                        //Wolno uzywac UTE8 poniewaz to go nie zamiania tylko poraz kolejny zamienie
                        byte[] wynikDeszyfrowania = bezpieczenstwo.Deszyfruj(Password, DataProtectionScope.CurrentUser);
                        haslo = Encoding.UTF8.GetString(wynikDeszyfrowania);
                    }
                    catch (Exception bladDeszyfrowania)
                    {
                        haslo = string.Empty;
                        Komunikaty.Blad(Bledy.BladOdszyfrowywanieHaslaDoBazy, bladDeszyfrowania);
                    }
                }
                return haslo;
            }
            set
            {
                // Null is stored when the value is null or empty and also when encryption throws,
                // so a failed write erases the earlier password.
                byte[] wynikSzyfrowania = null;
                if (!string.IsNullOrEmpty(value))
                {
                    try
                    {
                        Bezpieczenstwo.Bezpieczenstwo bezpieczenstwo = new Bezpieczenstwo.Bezpieczenstwo();
                        //Wolno uzywac UTE8 poniewaz to go nie zamiania tylko poraz kolejny zamienie
                        byte[] passwordBytesUtf8 = Encoding.UTF8.GetBytes(value);
                        wynikSzyfrowania = bezpieczenstwo.Szyfruj(passwordBytesUtf8, DataProtectionScope.CurrentUser);
                    }
                    catch (Exception bladDeszyfrowania)
                    {
                        wynikSzyfrowania = null;
                        Komunikaty.Blad(Bledy.BladSzyfrowanieHaslaDoBazy, bladDeszyfrowania);
                    }
                }
                Password = wynikSzyfrowania;
            }
        }
    }

}
