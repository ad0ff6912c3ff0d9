/*
 * Keeps the application's activation and licence state as named values at registry locations
 * supplied by RegistryKeys, through the ReadValue and WriteValue inherited from ObslugaRejestru.
 * Each getter reads one value and converts it to a string, int, bool, DateTime, byte array or
 * RodzajAktywacji. Every getter and setter catches all exceptions, so a failed read gives a fixed
 * default and a failed write is silently dropped. Several integers, flags and one text value are
 * turned into UTF-8 bytes and passed through Bezpieczenstwo.Szyfruj with
 * DataProtectionScope.LocalMachine before they are stored, and back through Deszyfruj when read,
 * so each must be written and read through its matching pair. ClearRegistryEntries empties the
 * base location by deleting its values and subkeys.
 */
using Nordazo.WindowsRegistryHandler;
using System;
using System.Linq;
using System.Text;
using System.Windows;
using Microsoft.Win32;
using Nordazo.AktywacjaAplikacji.Enums;
using LicenseRegistry;
using Licensing;

namespace Nordazo.AktywacjaAplikacji.Registry
{
    /// <summary>
    /// Uses ObslugaRejestru's ReadValue, WriteValue and SciezkaIstnieje and adds no fields, so
    /// every member goes to the registry on each call and nothing is cached between calls.
    /// </summary>
    public class ObslugaRejestruAktywacja : ObslugaRejestru
    {
        /// <summary>
        /// Returns the value at RegistryKeys.ActivationKeyPath() as text. A missing value and any
        /// exception both give an empty string, so a caller cannot tell absence from a read
        /// failure.
        /// </summary>
        internal string GetActivationKey()
        {
            string resultValue = String.Empty;
            try
            {
                var value = this.ReadValue(RegistryKeys.ActivationKeyPath());

                resultValue = value == null ? String.Empty : value.ToString();
            }
            catch
            {
                resultValue = String.Empty;
            }
            return resultValue;
        }
        /// <summary>
        /// Writes the string unchanged. Any exception is swallowed, so a failed write leaves the
        /// previous value in place and the caller gets no signal.
        /// </summary>
        internal void SetActivationKey(string value)
        {
            try
            {
                this.WriteValue(RegistryKeys.ActivationKeyPath(), value);
            }
            catch { }
        }
        /// <summary>
        /// Reads the value at RegistryKeys.ProductKeyName() and converts it with ToString, falling
        /// back to an empty string on null or error.
        /// </summary>
        internal string GetFirstNameValue()
        {
            string resultValue = String.Empty;
            try
            {
                var value = this.ReadValue(RegistryKeys.ProductKeyName());

                resultValue = value == null ? String.Empty : value.ToString();
            }
            catch
            {
                resultValue = String.Empty;
            }
            return resultValue;
        }
        /// <summary>
        /// Writes to the same RegistryKeys.ProductKeyName() location that GetFirstNameValue reads,
        /// so the two must stay on the same key.
        /// </summary>
        internal void SetFirstNameValue(string value)
        {
            try
            {
                this.WriteValue(RegistryKeys.ProductKeyName(), value);
            }
            catch { }
        }
        /// <summary>
        /// Reads and writes the location held in RegistryKeys.LicencjaAktywacjaImie, which is used
        /// as a member value rather than called as a method like most keys here. An empty string
        /// stands for missing or unreadable.
        /// </summary>
        public string LicencjaAktywacjaImie
        {
            get
            {
                string resultValue = String.Empty;
                try
                {
                    var value = this.ReadValue(RegistryKeys.LicencjaAktywacjaImie);

                    resultValue = value == null ? String.Empty : value.ToString();
                }
                catch (Exception ex)
                {
                    resultValue = String.Empty;
                }
                return resultValue;
            }
            set
            {
                try
                {
                    this.WriteValue(RegistryKeys.LicencjaAktywacjaImie, value);
                }
                catch
                {
                    //Nie udalo sie zapisac do rejestru - nie ma dostepu do klienta
                }
            }
        }
        /// <summary>
        /// Reads RegistryKeys.LicenseFirstNamePath(). SetAlternateKeyValue writes the same key.
        /// </summary>
        internal string GetAlternateKeyValue()
        {
            string resultValue = String.Empty;
            try
            {
                var value = this.ReadValue(RegistryKeys.LicenseFirstNamePath());

                resultValue = value == null ? String.Empty : value.ToString();
            }
            catch
            {
                resultValue = String.Empty;
            }
            return resultValue;
        }
        internal void SetAlternateKeyValue(string value)
        {
            try
            {
                this.WriteValue(RegistryKeys.LicenseFirstNamePath(), value);
            }
            catch { }
        }
        /// <summary>
        /// Follows the same string pattern as LicencjaAktywacjaImie, on
        /// RegistryKeys.LicencjaAktywacjaNazwisko. A setter failure is ignored, so a following get
        /// may still return the old value.
        /// </summary>
        public string LicencjaAktywacjaNazwisko
        {
            get
            {
                string resultValue = string.Empty;

                try
                {
                    var value = this.ReadValue(RegistryKeys.LicencjaAktywacjaNazwisko);

                    resultValue = value == null ? string.Empty : value.ToString();
                }
                catch (Exception ex)
                {
                    resultValue = string.Empty;
                }
                return resultValue;
            }
            set
            {
                try
                {
                    this.WriteValue(RegistryKeys.LicencjaAktywacjaNazwisko, value);
                }
                catch
                {
                    //Nie udalo sie zapisac do rejestru - nie ma dostepu do klienta
                }
            }
        }
        /// <summary>
        /// Reads RegistryKeys.LicenseLastNamePath() as plain text. SetPlainText writes the same key
        /// without encryption, unlike the GetProtectedText pair.
        /// </summary>
        internal string GetPlainText()
        {
            string resultValue = string.Empty;
            try
            {
                var value = this.ReadValue(RegistryKeys.LicenseLastNamePath());

                resultValue = value == null ? string.Empty : value.ToString();
            }
            catch
            {
                resultValue = string.Empty;
            }
            return resultValue;
        }
        internal void SetPlainText(string value)
        {
            try
            {
                this.WriteValue(RegistryKeys.LicenseLastNamePath(), value);
            }
            catch { }
        }
        /// <summary>
        /// Read as an int flag. A missing or empty value gives false, text that is not an integer
        /// gives true, an integer gives true only when it is 1, and an exception gives true.
        /// Example: stored 1 gives true, 0 or 2 gives false, and "x" gives true.
        /// </summary>
        public bool AktywacjaWyswietlonoKomunikatLicencjaWygasla
        {
            get
            {
                bool returnValue = true;

                try
                {
                    var value = ReadValue(RegistryKeys.AktywacjaWyswietlonoKomunikatLicencjaWygasla);
                    if (value == null)
                        returnValue = false;
                    else if (string.IsNullOrEmpty(value.ToString()))
                        returnValue = false;
                    else
                    {
                        int checkValue;
                        // Non-numeric text counts as true, the opposite of what a missing value
                        // gives.
                        if (!int.TryParse(value.ToString(), out checkValue))
                            returnValue = true;
                        else
                            returnValue = checkValue == 1 ? true : false;
                    }
                }
                catch
                {
                    returnValue = true;
                }
                return returnValue;
            }
            set
            {
                try
                {
                    // Stores the flag as the integer 1 or 0, which the getter reads back by
                    // parsing its ToString form "1" or "0".
                    this.WriteValue(RegistryKeys.AktywacjaWyswietlonoKomunikatLicencjaWygasla, value == true ? (int)1 : (int)0);
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// A null value leaves the empty-string default in place instead of assigning it again; the
        /// outcome is the same as in the other string getters.
        /// </summary>
        public string AktywacjaEmail
        {
            get
            {
                string resultValue = string.Empty;
                try
                {
                    var value = ReadValue(RegistryKeys.LicenseActivationPath());
                    if (value != null)
                        resultValue = value.ToString();
                }
                catch
                {
                    resultValue = string.Empty;
                }
                return resultValue;
            }
            set
            {
                try
                {
                    this.WriteValue(RegistryKeys.LicenseActivationPath(), value);
                }
                catch { }
            }
        }
        /// <summary>
        /// Parses the stored text with XmlConvert in RoundtripKind, so a value written by
        /// SetStoredDateTime comes back with its DateTimeKind. Missing or unparsable text gives
        /// DateTime.MinValue, which a caller can treat as "not set".
        /// </summary>
        internal DateTime GetStoredDateTime()
        {
            DateTime returnValue = DateTime.MinValue;
            try
            {
                var value = ReadValue(RegistryKeys.InstallName());

                if (value != null)
                    returnValue = System.Xml.XmlConvert.ToDateTime(value.ToString(), System.Xml.XmlDateTimeSerializationMode.RoundtripKind);
            }
            catch
            {
                returnValue = DateTime.MinValue;
            }
            return returnValue;
        }
        internal void SetStoredDateTime(DateTime value)
        {
            try
            {
                // RoundtripKind keeps the kind in the text: a UTC time is written with a trailing
                // Z, a local time with its offset, and an unspecified time with neither.
                this.WriteValue(RegistryKeys.InstallName(), System.Xml.XmlConvert.ToString(value, System.Xml.XmlDateTimeSerializationMode.RoundtripKind));
            }
            catch { }
        }
        /// <summary>
        /// Data ostatniego wyswietlenia przypomnienia, ze licencja niebawem dobiegnie konca.
        /// --
        /// 1. Przy kazdym wyswietleniu przypomnienia, ze licencja niebawem dobiegnie konca ustawiamy date wyswietlenia informacji w rejestrze systemu.
        /// 2. Przy kazdym uruchomieniu sprawdzamy czy w bierzacym dniu juz wyswietlalo sie przypomnienie, ze licencja niebawem dobiegnie konca.
        /// 3. Jezeli nie wyswietlalo sie - wyswietlamy przypomnienie - patrz (1)
        /// </summary>
        public DateTime AktywacjaDataOstatnieWyswietlenieZblizajacySieKoniec
        {
            // Returns DateTime.MinValue when no date was stored or the text cannot be parsed, so
            // with nothing stored the last display date lies before any real day.
            get
            {
                DateTime returnValue = DateTime.MinValue;
                try
                {
                    var value = ReadValue(RegistryKeys.ExpiryDatePath());

                    if (value != null)
                        returnValue = System.Xml.XmlConvert.ToDateTime(value.ToString(), System.Xml.XmlDateTimeSerializationMode.RoundtripKind);
                }
                catch
                {
                    returnValue = DateTime.MinValue;
                }
                return returnValue;
            }
            set
            {
                try
                {
                    // Written in the same RoundtripKind form that the getter parses, so both the
                    // stored date and its kind survive a round trip.
                    this.WriteValue(RegistryKeys.ExpiryDatePath(), System.Xml.XmlConvert.ToString(value, System.Xml.XmlDateTimeSerializationMode.RoundtripKind));
                }
                catch { }
            }
        }
        /// <summary>
        /// Uses the same date handling as GetStoredDateTime, on the RegistryKeys.ExpiryDateName()
        /// key.
        /// </summary>
        internal DateTime GetSerializedDateTime()
        {
            DateTime returnValue = DateTime.MinValue;
            try
            {
                var value = ReadValue(RegistryKeys.ExpiryDateName());

                if (value != null)
                    returnValue = System.Xml.XmlConvert.ToDateTime(value.ToString(), System.Xml.XmlDateTimeSerializationMode.RoundtripKind);
            }
            catch
            {
                returnValue = DateTime.MinValue;
            }
            return returnValue;
        }
        internal void SetSerializedDateTime(DateTime value)
        {
            try
            {
                this.WriteValue(RegistryKeys.ExpiryDateName(), System.Xml.XmlConvert.ToString(value, System.Xml.XmlDateTimeSerializationMode.RoundtripKind));
            }
            catch { }
        }
        /// <summary>
        /// Returns the stored value cast to a byte array. The result is null when the value is
        /// absent, and also null when the value has another type, because the failed cast lands in
        /// the catch.
        /// </summary>
        internal byte[] GetBinaryToken()
        {
            byte[] returnValue = null;
            try
            {
                var value = ReadValue(RegistryKeys.ServerPath());

                if (value != null)
                    returnValue = (byte[])value;
            }
            catch (Exception ex)
            {
                returnValue = null;
            }
            return returnValue;
        }
        /// <summary>
        /// Stores the array as given. SetBinaryToken and GetBinaryToken share
        /// RegistryKeys.ServerPath().
        /// </summary>
        internal void SetBinaryToken(byte[] value)
        {
            try
            {
                this.WriteValue(RegistryKeys.ServerPath(), value);
            }
            catch { }
        }
        /// <summary>
        /// Works like GetBinaryToken, on the RegistryKeys.ServerName() key.
        /// </summary>
        internal byte[] GetBinaryPayload()
        {
            byte[] returnValue = null;

            try
            {
                var value = ReadValue(RegistryKeys.ServerName());

                if (value != null)
                    returnValue = (byte[])value;
            }
            catch (Exception ex)
            {
                returnValue = null;
            }
            return returnValue;
        }
        internal void SetBinaryPayload(byte[] value)
        {
            try
            {
                this.WriteValue(RegistryKeys.ServerName(), value);
            }
            catch { }
        }
        /// <summary>
        /// Internal byte-array property on RegistryKeys.RodzajKonta. It does no decryption, so the
        /// caller handles whatever format the bytes have.
        /// </summary>
        internal byte[] RodzajKonta
        {
            get
            {
                byte[] returnValue = null;
                try
                {
                    var value = ReadValue(RegistryKeys.RodzajKonta);

                    if (value != null)
                        returnValue = (byte[])value;
                }
                catch
                {
                    returnValue = null;
                }
                return returnValue;
            }
            set
            {
                try
                {
                    this.WriteValue(RegistryKeys.RodzajKonta, value);
                }
                catch { }
            }
        }
        /// <summary>
        /// Decodes an int stored in encrypted form: the byte array goes to Deszyfruj with
        /// LocalMachine scope, and the result is read as UTF-8 text and parsed. Missing, empty,
        /// unparsable or failing input all give 0, so these cases cannot be told apart from a
        /// stored zero.
        /// </summary>
        internal int GetEncryptedIntValue()
        {
            int returnValue = 0;
            try
            {
                var value = ReadValue(RegistryKeys.AccountTypeName());

                if (value != null)
                {
                    // A byte array's ToString is its type name, so this check only catches an
                    // empty string value. A non-empty string fails the byte[] cast below and ends
                    // in the catch, giving 0.
                    if (!string.IsNullOrEmpty(value.ToString()))
                    {
                        Bezpieczenstwo.Bezpieczenstwo bezpieczenstwo = new Bezpieczenstwo.Bezpieczenstwo();
                        if (!int.TryParse(System.Text.Encoding.UTF8.GetString(bezpieczenstwo.Deszyfruj((byte[])value, System.Security.Cryptography.DataProtectionScope.LocalMachine)), out returnValue))
                            returnValue = 0;
                    }
                    else
                        returnValue = 0;
                }
                else
                    returnValue = 0;
            }
            catch
            {
                returnValue = 0;
            }
            return returnValue;
        }
        /// <summary>
        /// Writes the decimal text of the int, encrypted by Szyfruj with LocalMachine scope. For
        /// example, 42 becomes the UTF-8 bytes of "42" before encryption. GetEncryptedIntValue
        /// reverses these steps.
        /// </summary>
        internal void SetEncryptedIntValue(int value)
        {
            try
            {
                Bezpieczenstwo.Bezpieczenstwo bezpieczenstwo = new Bezpieczenstwo.Bezpieczenstwo();
                byte[] valueToSave = bezpieczenstwo.Szyfruj(System.Text.Encoding.UTF8.GetBytes(value.ToString()), System.Security.Cryptography.DataProtectionScope.LocalMachine);

                this.WriteValue(RegistryKeys.AccountTypeName(), valueToSave);
            }
            catch { }
        }
        /// <summary>
        /// Encrypted int on RegistryKeys.AccountTypePath(), using the same encode and decode steps
        /// as GetEncryptedIntValue. Anything that cannot be read returns 0.
        /// </summary>
        public int AktywacjaIdNordazoAccount
        {
            get
            {
                int returnValue = 0;
                try
                {
                    var value = ReadValue(RegistryKeys.AccountTypePath());

                    if (value != null)
                    {
                        if (!string.IsNullOrEmpty(value.ToString()))
                        {
                            Bezpieczenstwo.Bezpieczenstwo bezpieczenstwo = new Bezpieczenstwo.Bezpieczenstwo();
                            if (!int.TryParse(System.Text.Encoding.UTF8.GetString(bezpieczenstwo.Deszyfruj((byte[])value, System.Security.Cryptography.DataProtectionScope.LocalMachine)), out returnValue))
                                returnValue = 0;
                        }
                        else
                            returnValue = 0;
                    }
                    else
                        returnValue = 0;
                }
                catch
                {
                    returnValue = 0;
                }
                return returnValue;
            }
            set
            {
                try
                {
                    Bezpieczenstwo.Bezpieczenstwo bezpieczenstwo = new Bezpieczenstwo.Bezpieczenstwo();
                    byte[] valueToSave = (byte[])bezpieczenstwo.Szyfruj(System.Text.Encoding.UTF8.GetBytes(value.ToString()), System.Security.Cryptography.DataProtectionScope.LocalMachine);

                    this.WriteValue(RegistryKeys.AccountTypePath(), valueToSave);
                }
                catch { }
            }
        }
        /// <summary>
        /// Plain, unencrypted int. The setter passes the int itself to WriteValue and the getter
        /// parses its ToString, so a stored 30 reads back as 30. Null, empty, non-numeric or
        /// failing reads give 0.
        /// </summary>
        public int AktywacjaLiczbaDniDoKonca
        {
            get
            {
                int returnValue = 0;
                try
                {
                    var value = ReadValue(RegistryKeys.AktywacjaLiczbaDniDoKonca);
                    if (value != null)
                    {
                        if (string.IsNullOrEmpty(value.ToString()))
                            returnValue = 0;
                        else
                        {
                            if (!int.TryParse(value.ToString(), out returnValue))
                                returnValue = 0;
                        }
                    }
                }
                catch
                {
                    returnValue = 0;
                }
                return returnValue;
            }
            set
            {
                try
                {
                    this.WriteValue(RegistryKeys.AktywacjaLiczbaDniDoKonca, value);
                }
                catch { }
            }
        }
        /// <summary>
        /// Encrypted bool. The setter encrypts the UTF-8 bytes of bool.ToString, which is "True" or
        /// "False", and bool.TryParse in the getter accepts those regardless of case. Anything
        /// else, including a missing value, gives false.
        /// </summary>
        public bool AktywacjaEmailJestZweryfikowany
        {
            get
            {
                bool returnValue = false;
                try
                {
                    var valueAktywacja = ReadValue(RegistryKeys.InstallPath());

                    if (valueAktywacja != null)
                    {
                        if (!string.IsNullOrEmpty(valueAktywacja.ToString()))
                        {
                            Bezpieczenstwo.Bezpieczenstwo bezpieczenstwo = new Bezpieczenstwo.Bezpieczenstwo();
                            if (!bool.TryParse(System.Text.Encoding.UTF8.GetString(bezpieczenstwo.Deszyfruj((byte[])valueAktywacja, System.Security.Cryptography.DataProtectionScope.LocalMachine)), out returnValue))
                                returnValue = false;
                        }
                        else
                            returnValue = false;
                    }
                    else
                        returnValue = false;
                }
                catch
                {
                    returnValue = false;
                }
                return returnValue;
            }
            set
            {
                try
                {
                    Bezpieczenstwo.Bezpieczenstwo bezpieczenstwo = new Bezpieczenstwo.Bezpieczenstwo();
                    byte[] valueToSave = bezpieczenstwo.Szyfruj(System.Text.Encoding.UTF8.GetBytes(value.ToString()), System.Security.Cryptography.DataProtectionScope.LocalMachine);

                    this.WriteValue(RegistryKeys.InstallPath(), valueToSave);
                }
                catch { }
            }
        }
        /// <summary>
        /// Stored as the enum's integer in text form. On read, missing or empty text keeps
        /// BRAK_DANYCH and non-integer text becomes 0. An integer that is a defined member is
        /// returned as that member; any other integer gives BRAK_DANYCH. Example: "7" with no
        /// member of value 7 gives BRAK_DANYCH.
        /// </summary>
        public RodzajAktywacji RodzajAktywacji
        {
            get
            {
                RodzajAktywacji returnValue = RodzajAktywacji.BRAK_DANYCH;
                string enumValue;

                try
                {
                    var value = ReadValue(RegistryKeys.ActivationKeyName());
                    if (value != null)
                        if (!string.IsNullOrEmpty(value.ToString()))
                        {
                            int intValue = (int)RodzajAktywacji.BRAK_DANYCH;
                            // Non-numeric text becomes 0, so it maps to whichever member has value
                            // 0 if RodzajAktywacji defines one, and that member is not necessarily
                            // BRAK_DANYCH.
                            if (!int.TryParse(value.ToString(), out intValue))
                                intValue = 0;

                            // This check keeps a number outside the enum from being turned into an
                            // undefined RodzajAktywacji value.
                            if (Enum.IsDefined(typeof(RodzajAktywacji), intValue))
                            {
                                enumValue = intValue.ToString();
                                // Enum.Parse on the digit string gives the same member as a direct
                                // cast of intValue would.
                                returnValue = (RodzajAktywacji)Enum.Parse(typeof(RodzajAktywacji), enumValue);
                            }
                        }
                }
                catch { returnValue = RodzajAktywacji.BRAK_DANYCH; }

                return returnValue;
            }
            set
            {
                try
                {
                    // Writes the integer as a string rather than as a registry number; the getter
                    // reads it back by parsing ToString.
                    this.WriteValue(RegistryKeys.ActivationKeyName(), ((int)value).ToString());
                }
                catch { }
            }
        }
        /// <summary>
        /// Uses the same encrypted int scheme as GetEncryptedIntValue, on
        /// RegistryKeys.LicenseActivationName().
        /// </summary>
        internal int GetProtectedInt()
        {
            int returnValue = 0;
            try
            {
                var value = ReadValue(RegistryKeys.LicenseActivationName());
                if (value != null)
                {
                    if (!string.IsNullOrEmpty(value.ToString()))
                    {
                        Bezpieczenstwo.Bezpieczenstwo bezpieczenstwo = new Bezpieczenstwo.Bezpieczenstwo();
                        if (!int.TryParse(System.Text.Encoding.UTF8.GetString(bezpieczenstwo.Deszyfruj((byte[])value, System.Security.Cryptography.DataProtectionScope.LocalMachine)), out returnValue))
                            returnValue = 0;
                    }
                    else
                        returnValue = 0;
                }
                else
                    returnValue = 0;
            }
            catch
            {
                returnValue = 0;
            }
            return returnValue;
        }
        internal void SetProtectedInt(int value)
        {
            try
            {
                Bezpieczenstwo.Bezpieczenstwo bezpieczenstwo = new Bezpieczenstwo.Bezpieczenstwo();
                byte[] valueToSave = (byte[])bezpieczenstwo.Szyfruj(System.Text.Encoding.UTF8.GetBytes(value.ToString()), System.Security.Cryptography.DataProtectionScope.LocalMachine);

                this.WriteValue(RegistryKeys.LicenseActivationName(), valueToSave);
            }
            catch { }
        }
        /// <summary>
        /// Decrypts the stored bytes and returns them as UTF-8 text without parsing. A missing,
        /// empty, wrongly typed or undecryptable value gives an empty string.
        /// </summary>
        internal string GetProtectedText()
        {
            string returnValue = string.Empty;
            try
            {
                // Read from RegistryKeys.LicenseSerialPath(), the same key that SetProtectedText
                // writes.
                var value = ReadValue(RegistryKeys.LicenseSerialPath());
                if (value != null)
                {
                    if (!string.IsNullOrEmpty(value.ToString()))
                    {
                        Bezpieczenstwo.Bezpieczenstwo bezpieczenstwo = new Bezpieczenstwo.Bezpieczenstwo();
                        returnValue = System.Text.Encoding.UTF8.GetString(bezpieczenstwo.Deszyfruj((byte[])value, System.Security.Cryptography.DataProtectionScope.LocalMachine));
                    }
                    else
                        returnValue = string.Empty;
                }
                else
                    returnValue = string.Empty;
            }
            catch
            {
                returnValue = string.Empty;
            }
            return returnValue;
        }
        /// <summary>
        /// Encoding.UTF8.GetBytes throws on a null string. The catch swallows that exception, so
        /// passing null leaves the stored value unchanged.
        /// </summary>
        internal void SetProtectedText(string value)
        {
            try
            {
                Bezpieczenstwo.Bezpieczenstwo bezpieczenstwo = new Bezpieczenstwo.Bezpieczenstwo();
                byte[] valueToSave = (byte[])bezpieczenstwo.Szyfruj(System.Text.Encoding.UTF8.GetBytes(value), System.Security.Cryptography.DataProtectionScope.LocalMachine);

                this.WriteValue(RegistryKeys.LicenseSerialPath(), valueToSave); 
            }
            catch {}
        }
        /// <summary>
        /// Plain int flag whose defaults are the reverse of
        /// AktywacjaWyswietlonoKomunikatLicencjaWygasla. Missing, empty, non-numeric or failing
        /// reads all give true, and only a stored integer other than 1 gives false. Example: 1
        /// gives true and 0 gives false.
        /// </summary>
        public bool AktywacjaPokazPrzypomnienieKoniecAktywacji
        {
            get
            {
                bool returnValue = true;
                try
                {
                    // Read from RegistryKeys.UserKeyPath() as plain text, without decryption.
                    var value = ReadValue(RegistryKeys.UserKeyPath());

                    if (value != null)
                    {
                        if (!string.IsNullOrEmpty(value.ToString()))
                        {
                            int intReturn = 0;
                            if (!int.TryParse(value.ToString(), out intReturn))
                                returnValue = true;
                            else
                                returnValue = intReturn == 1 ? true : false;
                        }
                        else
                            returnValue = true;
                    }
                    else
                        returnValue = true;
                }
                catch
                {
                    returnValue = true;
                }
                return returnValue;
            }
            set
            {
                try
                {
                    // Stored as 1 or 0 so that the getter's int parse reads it back.
                    this.WriteValue(RegistryKeys.UserKeyPath(), value == true ? (int)1 : (int)0);
                }
                catch { }
            }
        }
        /// <summary>
        /// Encrypted bool on RegistryKeys.ProductKeyPath(), with the same decode steps and false
        /// default as AktywacjaEmailJestZweryfikowany.
        /// </summary>
        internal bool GetProtectedFlag()
        {
            bool returnValue = false;
            try
            {
                var valueAktywacja = ReadValue(RegistryKeys.ProductKeyPath());

                if (valueAktywacja != null)
                {
                    if (!string.IsNullOrEmpty(valueAktywacja.ToString()))
                    {
                        Bezpieczenstwo.Bezpieczenstwo bezpieczenstwo = new Bezpieczenstwo.Bezpieczenstwo();
                        if (!bool.TryParse(System.Text.Encoding.UTF8.GetString(bezpieczenstwo.Deszyfruj((byte[])valueAktywacja, System.Security.Cryptography.DataProtectionScope.LocalMachine)), out returnValue))
                            returnValue = false;
                    }
                    else
                        returnValue = false;
                }
                else
                    returnValue = false;
            }
            catch
            {
                returnValue = false;
            }
            return returnValue;
        }
        internal void SetProtectedFlag(bool value)
        {
            try
            {
                Bezpieczenstwo.Bezpieczenstwo bezpieczenstwo = new Bezpieczenstwo.Bezpieczenstwo();
                byte[] valueToSave = (byte[])bezpieczenstwo.Szyfruj(System.Text.Encoding.UTF8.GetBytes(value.ToString()), System.Security.Cryptography.DataProtectionScope.LocalMachine);

                this.WriteValue(RegistryKeys.ProductKeyPath(), valueToSave);
            }
            catch { }
        }
        /// <summary>
        /// Encrypted bool on RegistryKeys.TrialPath(). It gives false when the value is missing or
        /// unreadable.
        /// </summary>
        internal bool GetEncryptedFlag()
        {
            bool returnValue = false;

            try
            {
                var valueAktywacja = ReadValue(RegistryKeys.TrialPath());

                if (valueAktywacja != null)
                {
                    if (!string.IsNullOrEmpty(valueAktywacja.ToString()))
                    {
                        Bezpieczenstwo.Bezpieczenstwo bezpieczenstwo = new Bezpieczenstwo.Bezpieczenstwo();
                        if (!bool.TryParse(System.Text.Encoding.UTF8.GetString(bezpieczenstwo.Deszyfruj((byte[])valueAktywacja, System.Security.Cryptography.DataProtectionScope.LocalMachine)), out returnValue))
                            returnValue = false;
                    }
                    else
                        returnValue = false;
                }
                else
                    returnValue = false;
            }
            catch
            {
                returnValue = false;
            }
            return returnValue;
        }
        internal void SetEncryptedFlag(bool value)
        {
            try 
            {
                Bezpieczenstwo.Bezpieczenstwo bezpieczenstwo = new Bezpieczenstwo.Bezpieczenstwo();
                byte[] valueToSave = (byte[])bezpieczenstwo.Szyfruj(System.Text.Encoding.UTF8.GetBytes(value.ToString()), System.Security.Cryptography.DataProtectionScope.LocalMachine);

                this.WriteValue(RegistryKeys.TrialPath(), valueToSave);
            }
            catch { }
        }
        /// <summary>
        /// Encrypted bool on RegistryKeys.TrialName(). SetVerifiedFlag writes the same key.
        /// </summary>
        internal bool GetVerifiedFlag()
        {
            bool returnValue = false;

            try
            {
                var valueAktywacja = ReadValue(RegistryKeys.TrialName());

                if (valueAktywacja != null)
                {
                    if (!string.IsNullOrEmpty(valueAktywacja.ToString()))
                    {
                        Bezpieczenstwo.Bezpieczenstwo bezpieczenstwo = new Bezpieczenstwo.Bezpieczenstwo();
                        if (!bool.TryParse(System.Text.Encoding.UTF8.GetString(bezpieczenstwo.Deszyfruj((byte[])valueAktywacja, System.Security.Cryptography.DataProtectionScope.LocalMachine)), out returnValue))
                            returnValue = false;
                    }
                    else
                        returnValue = false;
                }
                else
                    returnValue = false;
            }
            catch
            {
                returnValue = false;
            }
            return returnValue;
        }
        internal void SetVerifiedFlag(bool value)
        {
            try
            {
                Bezpieczenstwo.Bezpieczenstwo bezpieczenstwo = new Bezpieczenstwo.Bezpieczenstwo();
                byte[] valueToSave = bezpieczenstwo.Szyfruj(System.Text.Encoding.UTF8.GetBytes(value.ToString()), System.Security.Cryptography.DataProtectionScope.LocalMachine);

                this.WriteValue(RegistryKeys.TrialName(), valueToSave);
            }
            catch { }
        }
        /// <summary>
        /// Encrypted bool on RegistryKeys.AccountTypeKeyPath(), using the same scheme as the other
        /// encrypted flags.
        /// </summary>
        public bool AktywacjaStatusWeryfikacji
        {
            get
            {
                bool returnValue = false;

                try
                {
                    var valueAktywacja = ReadValue(RegistryKeys.AccountTypeKeyPath());

                    if (valueAktywacja != null)
                    {
                        if (!string.IsNullOrEmpty(valueAktywacja.ToString()))
                        {
                            Bezpieczenstwo.Bezpieczenstwo bezpieczenstwo = new Bezpieczenstwo.Bezpieczenstwo();
                            if (!bool.TryParse(System.Text.Encoding.UTF8.GetString(bezpieczenstwo.Deszyfruj((byte[])valueAktywacja, System.Security.Cryptography.DataProtectionScope.LocalMachine)), out returnValue))
                                returnValue = false;
                        }
                        else
                            returnValue = false;
                    }
                    else
                        returnValue = false;
                }
                catch
                {
                    returnValue = false;
                }
                return returnValue;
            }
            set
            {
                try
                {
                    Bezpieczenstwo.Bezpieczenstwo bezpieczenstwo = new Bezpieczenstwo.Bezpieczenstwo();
                    byte[] valueToSave = bezpieczenstwo.Szyfruj(System.Text.Encoding.UTF8.GetBytes(value.ToString()), System.Security.Cryptography.DataProtectionScope.LocalMachine);

                    this.WriteValue(RegistryKeys.AccountTypeKeyPath(), valueToSave);
                }
                catch { }
            }
        }
        /// <summary>
        /// Empties the location from RegistryPaths.BasePath() by deleting all its values and then
        /// every subkey with its whole tree; the base key itself stays. Unlike the accessors, this
        /// method has no try/catch, so a registry error such as denied access reaches the caller.
        /// </summary>
        internal void ClearRegistryEntries()
        {
            // BasePath gives a SciezkaLokalizacja with a root key and a sub-path. SciezkaIstnieje
            // is checked first, so a missing location makes the whole method do nothing.
            SciezkaLokalizacja lokalizacja = RegistryPaths.BasePath();
            RegistryKey rootKey;
            int i = 0;

            if (this.SciezkaIstnieje(lokalizacja))
            {
                // The key is opened writable (second argument true), which DeleteValue and
                // DeleteSubKeyTree require. OpenSubKey returns null when the subkey is absent.
                rootKey = lokalizacja.KluczGlowny.OpenSubKey(lokalizacja.SubPath, true);
                if (rootKey != null)
                {
                    // ValueCount and the Any check both skip the loop when there are no values.
                    if (rootKey.ValueCount > 0)
                    {
                        var valueNames = rootKey.GetValueNames();
                        if (valueNames != null)
                        {
                            if (valueNames.Any() == true)
                            {
                                // Passing false means a value that vanished after GetValueNames is
                                // skipped instead of raising an exception.
                                for (i = 0; i < valueNames.Length; i++)
                                    rootKey.DeleteValue(valueNames[i], false);
                            }
                        }
                    }

                    // Subkeys are removed after the values, and DeleteSubKeyTree removes each
                    // child together with all its descendants.
                    if (ObliczLiczbeKluczyPodrzednych(rootKey) > 0)
                    {
                        var subkeys = rootKey.GetSubKeyNames();
                        if (subkeys != null)
                        {
                            if (subkeys.Any() == true)
                            {
                                for (i = 0; i < subkeys.Length; i++)
                                    rootKey.DeleteSubKeyTree(subkeys[i]);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds nothing to the base constructor; the instance holds no state of its own.
        /// </summary>
        public ObslugaRejestruAktywacja()
            : base()
        { 
        }

        /// <summary>
        /// Returns the subkey count of the open key. ClearRegistryEntries uses it to skip
        /// enumeration when there are no subkeys.
        /// </summary>
        int ObliczLiczbeKluczyPodrzednych(RegistryKey key)
        {
            return key.SubKeyCount;
        }
    }
}
