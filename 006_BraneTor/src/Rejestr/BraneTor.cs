/*
 * Stores per-user application settings in the registry through the inherited ReadValue and
 * WriteValue: three on/off flags, a default-on flag, a saved version, and two integers and a date
 * that are encrypted before writing. Every accessor wraps its registry work in try/catch, so a
 * failing read returns a fixed fallback and a failing write is dropped without a signal to the
 * caller. Flags are kept as the integers 1 and 0. The encrypted values go through Bezpieczenstwo
 * with LocalMachine scope. Sciezki builds a current-user registry location from a string and the
 * executing assembly's product name.
 */
using System;
using System.Security.Cryptography;
using System.Xml;

namespace BraneTor.Rejestr
{
    public class ObslugaRejestru : Nordazo.WindowsRegistryHandler.ObslugaRejestru
    {
        internal bool Flaga1
        {
            get
            {
                try
                {
                    var obj = ReadValue(Klucze.User.AvkU2qaZTY());
                    if (obj == null)
                        return false;
                    if (String.IsNullOrEmpty(obj.ToString()))
                        return false;
                    // Only text that parses to exactly 1 gives true, so a stored "2" or "yes"
                    // reads as false.
                    return int.TryParse(obj.ToString(), out int value) && value == 1;
                }
                catch
                {
                    return false;
                }
            }
            set
            {
                try
                {
                    // The (object) cast makes the conditional's result an object, so 1 or 0
                    // reaches WriteValue as a boxed int.
                    WriteValue(Klucze.User.AvkU2qaZTY(), value ? (object)1 : 0);
                }
                catch
                {
                }
            }
        }

        internal bool Flaga2
        {
            get
            {
                try
                {
                    var obj = ReadValue(Klucze.User.FuSUeOPE82());
                    if (obj == null)
                        return false;
                    if (String.IsNullOrEmpty(obj.ToString()))
                        return false;
                    return int.TryParse(obj.ToString(), out int value) && value == 1;
                }
                catch
                {
                    return false;
                }
            }
            set
            {
                try
                {
                    WriteValue(Klucze.User.FuSUeOPE82(), value ? (object)1 : 0);
                }
                catch
                {
                }
            }
        }

        internal bool Flaga3
        {
            get
            {
                try
                {
                    var obj = ReadValue(Klucze.User.OC8U7qrDE5());
                    if (obj == null)
                        return false;
                    if (String.IsNullOrEmpty(obj.ToString()))
                        return false;
                    return int.TryParse(obj.ToString(), out int value) && value == 1;
                }
                catch
                {
                    return false;
                }
            }
            set
            {
                try
                {
                    WriteValue(Klucze.User.OC8U7qrDE5(), value ? (object)1 : 0);
                }
                catch
                {
                }
            }
        }

        internal Version ZapisanaWersja
        {
            get
            {
                try
                {
                    var obj = ReadValue(Klucze.User.R6tUwvWBMG());
                    // A missing or empty value gives Version 0.0, while text that TryParse rejects
                    // leaves result null, so callers may get either.
                    if (obj == null)
                        return new Version();
                    if (String.IsNullOrEmpty(obj.ToString()))
                        return new Version();
                    Version.TryParse(obj.ToString(), out Version result);
                    return result;
                }
                catch
                {
                    // An exception yields null, unlike the 0.0 returned for a missing value.
                    return null;
                }
            }
            set
            {
                try
                {
                    // A null value throws on ToString inside the try, so nothing is written.
                    WriteValue(Klucze.User.R6tUwvWBMG(), value.ToString());
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Unlike the other flags, this one reads as true when the value is missing, empty, not an
        /// integer, or unreadable; only a parsed integer other than 1, such as 0, gives false.
        /// </summary>
        internal bool FlagaDomyslnieWlaczona
        {
            get
            {
                try
                {
                    var obj = ReadValue(Klucze.User.bLyUvIAf3i());
                    if (obj == null)
                        return true;
                    if (String.IsNullOrEmpty(obj.ToString()))
                        return true;
                    if (!int.TryParse(obj.ToString(), out int value))
                        return true;
                    return value == 1;
                }
                catch
                {
                    return true;
                }
            }
            set
            {
                try
                {
                    WriteValue(Klucze.User.bLyUvIAf3i(), value ? (object)1 : 0);
                }
                catch
                {
                }
            }
        }

        internal int ZaszyfrowanaLiczba1
        {
            get
            {
                try
                {
                    var obj = ReadValue(Klucze.User.W7vUVMFg8l());
                    if (obj == null)
                        return 0;
                    if (String.IsNullOrEmpty(obj.ToString()))
                        return 0;
                    // The stored value must be a byte array; anything else throws on the cast and
                    // the catch returns 0.
                    var s = System.Text.Encoding.UTF8.GetString(new Bezpieczenstwo.Bezpieczenstwo().Deszyfruj((byte[])obj, DataProtectionScope.LocalMachine));
                    if (!int.TryParse(s, out int result))
                        return 0;
                    return result;
                }
                catch
                {
                    return 0;
                }
            }
            set
            {
                try
                {
                    var protm = new Bezpieczenstwo.Bezpieczenstwo();
                    // The number is stored as encrypted UTF-8 text: 42 becomes "42", its bytes are
                    // encrypted with LocalMachine scope and written, and the getter reverses these
                    // steps.
                    WriteValue(Klucze.User.W7vUVMFg8l(), protm.Szyfruj(System.Text.Encoding.UTF8.GetBytes(value.ToString()), DataProtectionScope.LocalMachine));
                }
                catch
                {
                }
            }
        }

        internal int ZaszyfrowanaLiczba2
        {
            get
            {
                try
                {
                    var obj = ReadValue(Klucze.User.BPxU6qlyI0());
                    if (obj == null)
                        return 0;
                    if (String.IsNullOrEmpty(obj.ToString()))
                        return 0;
                    var protm = new Bezpieczenstwo.Bezpieczenstwo();
                    // Decrypted bytes are read as UTF-8 text and parsed as an integer; text that
                    // does not parse gives 0, the same as a missing value.
                    var s = (string)System.Text.Encoding.UTF8.GetString(protm.Deszyfruj((byte[])obj, DataProtectionScope.LocalMachine));
                    if (!int.TryParse(s, out int result))
                        return 0;
                    return result;
                }
                catch
                {
                    return 0;
                }
            }
            set
            {
                try
                {
                    var protm = new Bezpieczenstwo.Bezpieczenstwo();
                    WriteValue(Klucze.User.BPxU6qlyI0(), protm.Szyfruj(System.Text.Encoding.UTF8.GetBytes(value.ToString()), DataProtectionScope.LocalMachine));
                }
                catch
                {
                }
            }
        }

        internal DateTime ZaszyfrowanaData
        {
            get
            {
                try
                {
                    // There is no empty-string check here; bad data makes the cast, decryption or
                    // XmlConvert throw, and the catch maps that to DateTime.MinValue.
                    var obj = ReadValue(Klucze.User.GBgUS1ATue());
                    if (obj == null)
                        return DateTime.MinValue;
                    var protm = new Bezpieczenstwo.Bezpieczenstwo();
                    var s = (string)System.Text.Encoding.UTF8.GetString(protm.Deszyfruj((byte[])obj, DataProtectionScope.LocalMachine));
                    // RoundtripKind keeps the DateTimeKind, so a UTC value written with a trailing
                    // "Z" comes back as UTC rather than local time.
                    return XmlConvert.ToDateTime(s, XmlDateTimeSerializationMode.RoundtripKind);
                }
                catch
                {
                    return DateTime.MinValue;
                }
            }
            set
            {
                try
                {
                    var protm = new Bezpieczenstwo.Bezpieczenstwo();
                    // The date is turned into round-trip XML text before encryption, so the getter
                    // can parse it back with the same mode.
                    WriteValue(Klucze.User.GBgUS1ATue(), protm.Szyfruj(System.Text.Encoding.UTF8.GetBytes(XmlConvert.ToString(value, XmlDateTimeSerializationMode.RoundtripKind)), DataProtectionScope.LocalMachine));
                }
                catch
                {
                }
            }
        }
    }

    /// <summary>
    /// Holds only a static property, so it is used without creating an instance.
    /// </summary>
    public abstract class Sciezki
    {
        internal static Nordazo.WindowsRegistryHandler.SciezkaLokalizacja SciezkaUzytkownika
        {
            get
            {
                // Each read builds a new location under HKEY_CURRENT_USER whose path is the string
                // returned for 8800 followed directly by the executing assembly's product name.
                return new Nordazo.WindowsRegistryHandler.SciezkaLokalizacja(Microsoft.Win32.Registry.CurrentUser, string.Concat((string)Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(8800), ((AssemblyInfoProject.AssemblyInfoElement)new AssemblyInfoProject.AssemblyInfoClass().Info(System.Reflection.Assembly.GetExecutingAssembly())).AssemblyProduct));
            }
        }
    }
}
