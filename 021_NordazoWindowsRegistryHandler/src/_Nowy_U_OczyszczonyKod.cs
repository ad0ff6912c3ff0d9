#pragma warning disable 

using System;
using System.Linq;
using System.Security;
using Microsoft.Win32;     
using System.Security.Permissions;
using System.Security.AccessControl; 
using System.Security.Principal;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Nordazo.WindowsRegistryHandler {
    // Represent Location of key in Windows Registry
    public class KluczLokalizacja   {
        public KluczLokalizacja(SciezkaLokalizacja sciezkaLokalizacja, string klucz) {
            SciezkaLokalizacja = sciezkaLokalizacja;
            KeyName = klucz;
        }

        public readonly SciezkaLokalizacja SciezkaLokalizacja;

        public readonly string KeyName;
    }


    // Represent Location of key with value in Windows Registry
    public class SciezkaLokalizacja {
        public SciezkaLokalizacja(RegistryKey kluczGlowny, string sciezka) {
            KluczGlowny = kluczGlowny;
            SubPath = sciezka;
        }

        /// <summary>
        /// A null root gives an empty string even when SubPath is set. Registry.CurrentUser with
        /// "Software\X" gives "HKEY_CURRENT_USER\Software\X".
        /// </summary>
        public override string ToString() {
            var name = string.Empty;

            if (KluczGlowny != null) {
                name = name + KluczGlowny.Name;
                if (!string.IsNullOrEmpty(SubPath)) name = name + @"\" + SubPath;
            }

            return name;
        }

        public readonly RegistryKey KluczGlowny;

        public readonly string SubPath;
    }


    // Handling operations on Windows Registry
    public class ObslugaRejestru   {
        #region Register operations

        /// <summary>
        /// Reads specified value from the Windows Registry
        /// </summary>
        /// <param name="lokalizacja">Key location</param>
        /// <returns>Object which holds data</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ReadValue(KluczLokalizacja lokalizacja)   {
            object wartosc = null;

            RegistryKey klucz = null;
                   
                // Any exception while opening or reading, such as denied access, gives null. That
                // is the same as a missing key or a missing value, so callers cannot tell these
                // cases apart.
                try  {
                    klucz = lokalizacja.SciezkaLokalizacja.KluczGlowny.OpenSubKey(lokalizacja.SciezkaLokalizacja.SubPath);

                    if (klucz != null) {
                        wartosc = klucz.GetValue(lokalizacja.KeyName);
                    }            
                }
                catch   {
                    wartosc = null;
                }
                finally {
                    if (klucz != null) 
                        klucz.Close();
                }           
            
            return wartosc;
        }


        /// <summary>
        /// Writes data to the Windows Registry
        /// </summary>
        /// <param name="lokalizacja">Key location</param>
        /// <param name="wartosc">Value</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteValue(KluczLokalizacja lokalizacja, object wartosc)  {    
            RegistryKey klucz = null;
            try {       
                var security = new RegistrySecurity();
                // Grant full control to Everyone (S-1-1-0) on the created key and its subkeys.
                security.AddAccessRule(new RegistryAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null),
                        RegistryRights.FullControl, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                        PropagationFlags.None, AccessControlType.Allow));
                // Next, we create subkey
                klucz = lokalizacja.SciezkaLokalizacja.KluczGlowny.CreateSubKey(lokalizacja.SciezkaLokalizacja.SubPath, RegistryKeyPermissionCheck.ReadWriteSubTree, security);
     
                if (klucz != null) {
                    // Finally we can write to selected key
                    klucz.SetValue(lokalizacja.KeyName, wartosc);
                    klucz.Close();
                }
            }
            finally 
            {
                if (klucz != null)
                    klucz.Close();
            }
        }


        /// <summary>
        /// Check if user has proper access to the key
        /// </summary>
        /// <param name="kluczGlowny">Main key.</param>
        /// <param name="kluczSciezka">Path to the secondary key.</param>
        /// <param name="access">Requested access rights.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool MamUprawnieniaDoKlucza(RegistryKey kluczGlowny, string kluczSciezka, RegistryRights access) {
            bool dostep = false;
            // A null or empty path returns false without touching the registry, so access to the
            // root key itself is never checked here.
            if (!string.IsNullOrEmpty(kluczSciezka))   {
                try {
                    // Opening with the requested rights throws when access is denied; the catch
                    // turns that, and any other failure, into false.
                    using (var klucz = kluczGlowny.OpenSubKey(kluczSciezka, RegistryKeyPermissionCheck.ReadWriteSubTree, access))    {
                        dostep = (klucz != null);
                    }
                }
                catch (Exception) {
                    dostep = false;
                }
            }
            else {
                dostep = false;
            }

            return dostep;       
        }


        /// <summary>
        /// Calculate number of values in the particular key in Windows Registry
        /// </summary>
        /// <param name="sciezkaLokalizacja"> </param>
        /// <returns>Number of values in specified key</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int SciezkaLiczbaWartosci(SciezkaLokalizacja sciezkaLokalizacja)   {
            int liczbaWartosci = 0;

            RegistryKey klucz = null;
                
                // Not wrapped in try, so exceptions from OpenSubKey reach the caller. A missing
                // key gives 0, the same as a key without values.
                klucz = sciezkaLokalizacja.KluczGlowny.OpenSubKey(sciezkaLokalizacja.SubPath);

                if (klucz != null) 
                    liczbaWartosci = klucz.ValueCount;
                
                if (klucz != null)
                    klucz.Close();
     
            return liczbaWartosci;
        }


        /// <summary>
        /// Check if key is empty - doesn't have any values and subkeys.
        /// </summary>
        /// <param name="sciezkaLokalizacja"> </param>
        /// <returns>
        ///   <c>true</c> if key is empty and vice versa.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SciezkaJestPusta(SciezkaLokalizacja sciezkaLokalizacja)  {
            var pusty = true;

            // A missing key counts as empty and returns true.
            var klucz = sciezkaLokalizacja.KluczGlowny.OpenSubKey(sciezkaLokalizacja.SubPath);

                 if (klucz != null)  {
                     if ((klucz.ValueCount > 0) || (klucz.SubKeyCount > 0)) {
                         pusty = false;
                     }
                 }
                     
            
                if (klucz != null)
                    klucz.Close();

            return pusty;
        }


        /// <summary>
        /// Check if path exists.
        /// </summary>
        /// <param name="sciezkaLokalizacja"></param>
        /// <returns>
        ///   <c>true</c> if path exists and vice versa.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SciezkaIstnieje(SciezkaLokalizacja sciezkaLokalizacja) {
            var sciezkaIstnieje = false;

            // Existence is tested by a read-only open, so a key that exists but cannot be read
            // throws instead of returning false.
            var klucz = sciezkaLokalizacja.KluczGlowny.OpenSubKey(sciezkaLokalizacja.SubPath);

            if (klucz != null) {
                sciezkaIstnieje = true;
                
            }

            if (klucz != null)
                klucz.Close();

            return sciezkaIstnieje;
        }


        /// <summary>
        /// Check if spceified value exists in specified path
        /// </summary>
        /// <param name="lokalizacja">Key location</param>
        /// <param name="nazwaWartosci">Name of the value which existence is to check</param>
        /// <returns>
        ///   <c>true</c> if value exists and vice versa.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool WartoscIstnieje(SciezkaLokalizacja lokalizacja, string nazwaWartosci) {
            var wartoscIstnieje = false;
            // The key is opened again below, so it can disappear between the two opens; the null
            // check below then leaves the result false.
            if (SciezkaIstnieje(lokalizacja)) {
                RegistryKey klucz = null;
                
                    klucz = lokalizacja.KluczGlowny.OpenSubKey(lokalizacja.SubPath, false);

                    // A key with no values skips enumeration and returns false.
                    if (klucz != null && klucz.ValueCount > 0) {
                        var nazwand = (string[])klucz.GetValueNames();
                        if (nazwand!=null && nazwand.Any()) {
                            var nazwaWartosciSzukanej = nazwand;
                            for (var nrWartosci = 0; nrWartosci < nazwaWartosciSzukanej.Length; nrWartosci++) {
                                var nazwaAktualnie = nazwaWartosciSzukanej[nrWartosci];
                                // Value names are compared ignoring case, as the registry treats
                                // them.
                                if (string.Compare(nazwaAktualnie, nazwaWartosci, true) == 0) {
                                    wartoscIstnieje = true;
                                    break;
                                }
                            }
                        }
                    }
                
                if (klucz != null)
                    klucz.Close();
            }

            return wartoscIstnieje;
        }
        #endregion
    }
}
