/*
 * Holds one database connection setup: the database kind, address, name, port, SSL use and user
 * name, plus a password, a certificate location and a certificate password kept only as encrypted
 * byte arrays. Each encrypted array has a string property that decrypts it on every read and
 * encrypts the new text on every write, through Bezpieczenstwo with the current-user scope. The
 * constructor supplies defaults that remain for any value absent from loaded XML. Clone builds a
 * new instance and copies every public read-write property onto it by reflection.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using KonfiguracjaUzytkownikaProjekt.Enums;
using KonfiguracjaUzytkownikaProjekt.Teksty;

namespace KonfiguracjaUzytkownikaProjekt
{
    /// <summary>
    /// Przechowuje ustawienia bazy danych programu
    /// </summary>
    public class KonfiguracjaBazyDanych : ICloneable
    {
        #region Pola

        /// <summary>
        /// Backing fields for the three properties below; each setter assigns only when the new
        /// value differs from the stored one.
        /// </summary>
        private DatabaseTypes databaseType;
        private string serverAdress;
        private string databaseName;

        #endregion

        #region Właściwości

        public DatabaseTypes DatabaseType
        {
            get { return databaseType; }

            set
            {
                if (value != databaseType)
                {
                    databaseType = value;
                }
            }
        }

        /// <summary>
        /// Pole bazy opisuje ip serwera dla baz nie zwiazanych z plikiem
        /// </summary>
        public string ServerAdress
        {
            get { return serverAdress; }

            set
            {
                if (value != serverAdress)
                {
                    serverAdress = value;
                }
            }
        }

        /// <summary>
        /// Nazwa bazy lub nazwa pliku (dla OLE DB | INTERNAL DB)
        /// </summary>
        public string DatabaseName
        {
            get { return databaseName; }

            set
            {
                if (value != databaseName)
                {
                    databaseName = value;
                }
            }
        }

        public string UserName { get; set; }

        /// <summary>
        /// Przechowywane haslo do bazy danych. 
        /// Aby pobrac haslo w postaci plaskiej nalezy uzyc wlasciwosci PasswordEncrypted
        /// </summary>
        public byte[] Password
        { get; set; }

        public int? Port { get; set; }
        public bool UseSsl { get; set; }

        /// <summary>
        /// Lokalizacja certyfikatu. Aby pobrac lokalizacje w postaci plaskiej należy uzyc wlasciwosci CertificateLocationEncrypted
        /// </summary>
        public byte[] CertificateLocation
        { get; set; }

        /// <summary>
        /// Hasło do certyfikatu. Aby pobrac haslo w postaci plaskiej należy uzyc wlasciwosci CertificatePasswordEncrypted
        /// </summary>
        public byte[] CertificatePassword
        { get; set; }

        /// <summary>
        /// określa czy baza danych wymaga aktualizacji
        /// </summary>
        [XmlIgnore]
        public bool DatabaseNeedsToBeUpdated { get; set; }

        /// <summary>
        /// Like DatabaseNeedsToBeUpdated, this is excluded from XML, so it never survives a save
        /// and load and must be set again at run time.
        /// </summary>
        [XmlIgnore]
        public Version DatabaseVersion { get; set; }
        #endregion

        #region Metody

        /// <summary>
        /// Hasło odszyfrowane metodą Windows.ProtectedData.Unprotect
        /// </summary>
        [XmlIgnore]
        public string PasswordEncrypted
        {
            get
            {
                // Empty string is the result both when nothing is stored and when decryption
                // fails, so callers cannot tell these cases apart from the return value alone.
                string haslo = string.Empty;
                // A null or zero-length array skips decryption entirely, so no error is reported
                // for an unset password.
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
                        // A decryption failure is reported through Komunikaty.Blad and then
                        // swallowed; the getter never throws.
                        haslo = string.Empty;
                        Komunikaty.Blad(Bledy.BladOdszyfrowywanieHaslaDoBazy, bladDeszyfrowania);
                    }
                }
                return haslo;
            }
            set
            {
                // Starting from null means an empty or null value clears the stored password: for
                // example, assigning "" leaves Password null, and a later read returns "".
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
                    catch (Exception bladSzyfrowania)
                    {
                        // If encryption fails, the stored array is still overwritten with null, so
                        // the previously saved password is lost rather than kept.
                        wynikSzyfrowania = null;
                        Komunikaty.Blad(Bledy.BladSzyfrowanieHaslaDoBazy, bladSzyfrowania);
                    }
                }
                Password = wynikSzyfrowania;
            }
        }

        /// <summary>
        /// Same read and write rules as PasswordEncrypted, applied to CertificateLocation: empty or
        /// null text clears it, and a failure yields an empty string on read or null on write.
        /// </summary>
        [XmlIgnore]
        public string CertificateLocationEncrypted
        {
            get
            {
                // Empty when no location is stored or when decryption fails; the failure is
                // reported first.
                string lokalizacja = string.Empty;
                if (CertificateLocation != null && CertificateLocation.Length > 0)
                {
                    try
                    {
                        Bezpieczenstwo.Bezpieczenstwo bezpieczenstwo = new Bezpieczenstwo.Bezpieczenstwo();
                        //Wolno uzywac UTE8 poniewaz to go nie zamiania tylko poraz kolejny zamienie
                        byte[] wynikDeszyfrowania = bezpieczenstwo.Deszyfruj(CertificateLocation, DataProtectionScope.CurrentUser);
                        lokalizacja = Encoding.UTF8.GetString(wynikDeszyfrowania);
                    }
                    catch (Exception bladDeszyfrowania)
                    {
                        lokalizacja = string.Empty;
                        Komunikaty.Blad(Bledy.BladOdszyfrowywanieLokalizacjiCertyfikatu, bladDeszyfrowania);
                    }
                }
                return lokalizacja;
            }
            set
            {
                // Null is stored both for empty input and when encryption throws.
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
                    catch (Exception bladSzyfrowania)
                    {
                        wynikSzyfrowania = null;
                        Komunikaty.Blad(Bledy.BladSzyfrowanieLokalizacjiCertyfikatu, bladSzyfrowania);
                    }
                }
                CertificateLocation = wynikSzyfrowania;
            }
        }

        /// <summary>
        /// Same pattern for CertificatePassword, with its own error texts passed to
        /// Komunikaty.Blad.
        /// </summary>
        [XmlIgnore]
        public string CertificatePasswordEncrypted
        {
            get
            {
                // Empty when no certificate password is stored or when decryption fails.
                string haslo = string.Empty;
                if (CertificatePassword != null && CertificatePassword.Length > 0)
                {
                    try
                    {
                        Bezpieczenstwo.Bezpieczenstwo bezpieczenstwo = new Bezpieczenstwo.Bezpieczenstwo();
                        //Wolno uzywac UTE8 poniewaz to go nie zamiania tylko poraz kolejny zamienie
                        byte[] wynikDeszyfrowania = bezpieczenstwo.Deszyfruj(CertificatePassword, DataProtectionScope.CurrentUser);
                        haslo = Encoding.UTF8.GetString(wynikDeszyfrowania);
                    }
                    catch (Exception bladDeszyfrowania)
                    {
                        haslo = string.Empty;
                        Komunikaty.Blad(Bledy.BladOdszyfrowywanieHasłaCertyfikatu, bladDeszyfrowania);
                    }
                }
                return haslo;
            }
            set
            {
                // Null is stored both for empty input and when encryption throws, replacing any
                // earlier value.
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
                    catch (Exception bladSzyfrowania)
                    {
                        wynikSzyfrowania = null;
                        Komunikaty.Blad(Bledy.BladSzyfrowanieHaslaCertyfikatu, bladSzyfrowania);
                    }
                }
                CertificatePassword = wynikSzyfrowania;
            }
        }

        /// <summary>
        /// Sets defaults: a file database type, the loopback address, port 3306, SSL off, no stored
        /// secrets and the update flag on. XmlSerializer builds objects through this constructor,
        /// so these values stay for elements missing from a loaded file, and
        /// DatabaseNeedsToBeUpdated is always true after loading because it is not serialized.
        /// </summary>
        public KonfiguracjaBazyDanych()
        {
            DatabaseType = DatabaseTypes.FILE_DB;
            ServerAdress = "127.0.0.1";
            DatabaseName = string.Empty;
            UserName = string.Empty;
            Password = null;
            Port = 3306;
            UseSsl = false;
            CertificateLocation = null;
            CertificatePassword = null;
            DatabaseNeedsToBeUpdated = true;
        }
        #endregion



        /// <summary>
        /// Produces a shallow copy: reference values such as the byte arrays and DatabaseVersion
        /// are shared with the original, not duplicated. The decrypting string properties also have
        /// public get and set, so they are read and written too; each such write re-encrypts the
        /// text into the copy's array, and if decryption fails, the write stores null there when
        /// that property is visited after its array.
        /// </summary>
        public object Clone()
        {
            PropertyInfo[] properties = this.GetType().GetProperties();
            // The new object starts with constructor defaults, which are replaced only for the
            // properties that pass the check below.
            KonfiguracjaBazyDanych nowyObiekt = new KonfiguracjaBazyDanych();
            if (properties != null && properties.Any())
            {
                foreach (PropertyInfo propertyInfo in properties)
                {
                    // Skips any property without both a public getter and a public setter, since
                    // GetGetMethod and GetSetMethod without arguments return only public
                    // accessors.
                    if (propertyInfo.CanRead && propertyInfo.CanWrite && propertyInfo.GetGetMethod() != null && propertyInfo.GetSetMethod() != null)
                    {
                        propertyInfo.SetValue(nowyObiekt, propertyInfo.GetValue(this, null), null);
                    }
                }
            }

            return nowyObiekt;
        }
    }
}
