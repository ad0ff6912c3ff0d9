/*
 * Holds the whole per-user configuration as one lazily created shared instance, loaded from an XML
 * file the first time Instancja is read. Loading falls back to a default-built object when the
 * file or its directory is missing, or when deserialization fails. Zapisz serializes the current
 * instance to a temporary file and then copies it over the configuration file. The section objects
 * are all created by the private constructor, so code reading any section after a fresh start or a
 * partial load finds an object, not null.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using ConfigurableProxy.Entities;
using WzoryDrukowUstawienia.Konfiguracja;

namespace KonfiguracjaUzytkownikaProjekt
{
    public sealed class KonfiguracjaUzytkownika
    {
        private static readonly object SyncRoot = new object();

        /// <summary>
        /// Volatile so that a thread checking it outside the lock sees the instance reference only
        /// after it has been fully assigned by the loading thread.
        /// </summary>
        private static volatile KonfiguracjaUzytkownika instancja;

        public static KonfiguracjaUzytkownika Instancja
        {
            get
            {
                // The outer check avoids taking the lock once loading has happened; the inner
                // check stops a second thread that waited on the lock from loading the file again.
                if (instancja == null)
                {
                    lock (SyncRoot)
                    {
                        if (instancja == null)
                            instancja = Odczytaj();
                    }
                }

                return instancja;
            }
        }

        public WyswietloneKomunikaty WyswietloneKomunikaty { get; set; }

        /// <summary>
        /// Ostatnio zapisywany/otwierany katalog (FilePath)
        /// </summary>
        public string OstatnioZapisywanyOtwieranyKatalog
        {
            get;
            set;
        }

        /// <summary>
        /// Ostatnia skala powiekszenia podgladu wydruku
        /// </summary>
        public double OstatniaSkalaPowiekszenia { get; set; }

        public KonfiguracjaSmtp Smtp { get; set; } // Konfiguracja serwera poczty wychodzącej

        #region KonfiguracjaBazyDanych
        public KonfiguracjaBazyDanych KonfiguracjaBazyDanych { get; set; }
        #endregion //KonfiguracjaBazyDanych

        /// <summary>
        /// Ustawienia ogólne
        /// </summary>
        public UstawieniaOgolne Ogolne { get; set; }

        /// <summary>
        /// Konfiguracja użytkownika właściwości drukowania
        /// </summary>
        public UstawieniaDrukowania UstawieniaDrukowanie { get; set; }

        public UstawieniaEDeklaracje UstawieniaEDeklaracje { get; set; }

        /// <summary>
        /// Konfiguracja faktury
        /// </summary>
        public KonfiguracjaFaktur KonfiguracjaFaktur { get; set; }
        /// <summary>
        /// Konfiguracja aktywacji
        /// </summary>
        public KonfiguracjaAktywacji KonfiguracjaAktywacji { get; set; }

        /// <summary>
        /// Konfiguracja PKPiR
        /// </summary>
        public KonfiguracjaPKPiR KonfiguracjaPKPiR { get; set; }

        /// <summary>
        /// Konfiguracja Ewidencji wartości Sprzedaży/Zakupów
        /// </summary>
        public KonfiguracjaEWP KonfiguracjaEWP { get; set; }

        /// <summary>
        /// Konfiguracja proxy
        /// </summary>
        public ProxyConfig KonfiguracjaProxy { get; set; }

        /// <summary>
        /// Określa czy sprawdzać aktualizację wydruków (poza licencją)
        /// </summary>
        public int CzestotliwoscSprawdzaniaAktualizacjiDrukow { get; set; }

        /// <summary>
        /// Przechowuje konfigurację serwera zdalnego
        /// </summary>
        public KonfiguracjaSerweraZdalnego KonfiguracjaSerweraZdalnego { get; set; }

        public KonfiguracjaLogowania KonfiguracjaLogowania { get; set; }

        /// <summary>
        /// Ustawienia eksportu
        /// </summary>
        public KonfiguracjaEksportu KonfiguracjaEksportu { get; set; }

        /// <summary>
        /// Przechowuje konfigurację pliku plaskiego
        /// </summary>
        public KonfiguracjaPlikPlaski KonfiguracjaPlikPlaski { get; set; }

        /// <summary>
        /// Konfiguracja okna
        /// </summary>
        public KonfiguracjaOkna KonfiguracjaOkna { get; set; }

        /// <summary>
        /// The program's version when the configuration was last saved.
        /// </summary>
        public string WersjaProgramu { get; set; }

        /// <summary>
        /// Private so that instances come only from Instancja or from loading; every section
        /// property of a class type gets a default object here, while the plain string and number
        /// settings keep their type defaults.
        /// </summary>
        private KonfiguracjaUzytkownika()
        {
            this.Smtp = new KonfiguracjaSmtp();
            this.WyswietloneKomunikaty = new WyswietloneKomunikaty();
            this.KonfiguracjaProxy = new ProxyConfig();

            this.Ogolne = new UstawieniaOgolne();

            this.UstawieniaDrukowanie = new UstawieniaDrukowania();

            this.UstawieniaEDeklaracje = new UstawieniaEDeklaracje();
            this.KonfiguracjaSerweraZdalnego = new KonfiguracjaSerweraZdalnego();


            this.KonfiguracjaBazyDanych = new KonfiguracjaBazyDanych();

            this.KonfiguracjaLogowania = new KonfiguracjaLogowania();

            this.KonfiguracjaFaktur = new KonfiguracjaFaktur();

            this.KonfiguracjaPKPiR = new KonfiguracjaPKPiR();

            this.KonfiguracjaEWP = new KonfiguracjaEWP();

            this.KonfiguracjaEksportu = new KonfiguracjaEksportu();

            this.KonfiguracjaPlikPlaski = new KonfiguracjaPlikPlaski();

            this.KonfiguracjaAktywacji = new KonfiguracjaAktywacji();

            this.KonfiguracjaOkna = new KonfiguracjaOkna();
        }

        /// <summary>
        /// Zwraca obiekt KonfiguracjaUzytkownika
        /// </summary>
        /// <returns></returns>
        private static KonfiguracjaUzytkownika Odczytaj()
        {
            // Reads from the fixed configuration path; this runs once, inside the lock in
            // Instancja.
            return ToObject(WzoryDrukowUstawienia.Ustawienia.SciezkaKonfiguracjaUzytkownika);

        }

        /// <summary>
        /// Zapisuje do pliku
        /// </summary>
        public void Zapisz()
        {
            // Exceptions from writing or copying are not caught here and reach the caller, but the
            // temporary file is still removed.
            ToXML(this, WzoryDrukowUstawienia.Ustawienia.SciezkaKonfiguracjaUzytkownika);
        }

        /// <summary>
        /// Zwraca obiekt
        /// </summary>
        /// <param name="sciezka"></param>
        /// <returns></returns>
        private static KonfiguracjaUzytkownika ToObject(string sciezka)
        {
            // A missing directory or file is treated as a first run and produces defaults without
            // touching the disk.
            if (!Directory.Exists(Path.GetDirectoryName(sciezka)) || !File.Exists(sciezka))
            {
                return new KonfiguracjaUzytkownika();
            }

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(KonfiguracjaUzytkownika));

            string filename = sciezka;
            XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();
            xmlReaderSettings.IgnoreWhitespace = false;

            using (XmlReader xmlReader = XmlReader.Create(filename, xmlReaderSettings))
            {
                // Prepared before deserializing so that a corrupt or incompatible file still
                // yields a usable default object.
                KonfiguracjaUzytkownika KonfiguracjaUzytkownika = new KonfiguracjaUzytkownika();

                try
                {
                    // Any deserialization error is swallowed and the defaults are returned; errors
                    // from XmlReader.Create, such as a locked file, are outside this try and
                    // propagate.
                    KonfiguracjaUzytkownika = (KonfiguracjaUzytkownika)xmlSerializer.Deserialize(xmlReader);
                }
                catch { }

                return KonfiguracjaUzytkownika;
            }
        }

        /// <summary>
        /// Zapisuje obiekt do pliku xml
        /// </summary>
        /// <param name="konfiguracja"></param>
        /// <param name="sciezka"></param>
        private static void ToXML(KonfiguracjaUzytkownika konfiguracja, string sciezka)
        {
            // A new GUID name for each save keeps concurrent or leftover temporary files from
            // colliding.
            string sciezkaPlikuTymczasowego = Path.Combine(WzoryDrukowUstawienia.Ustawienia.SciezkaTymczasowa, Guid.NewGuid().ToString() + ".tmp");
            try
            {
                // The target directory is created when absent so that File.Copy below has
                // somewhere to write.
                if (!Directory.Exists(Path.GetDirectoryName(sciezka)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(sciezka));
                }

                using (TextWriter streamWriter = new StreamWriter(sciezkaPlikuTymczasowego))
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(KonfiguracjaUzytkownika));
                    xmlSerializer.Serialize(streamWriter, konfiguracja);
                    // Closing flushes the serialized text and releases the temporary file before
                    // it is copied; copying an unflushed file could produce a truncated
                    // configuration.
                    streamWriter.Close();
                    // Overwrite is enabled, so an existing configuration is replaced only after
                    // the full serialized content exists in the temporary file.
                    File.Copy(sciezkaPlikuTymczasowego, sciezka, true);
                }
            }
            finally
            {
                try
                {
                    // Cleanup failures are ignored so that they cannot hide an exception thrown by
                    // the save itself.
                    File.Delete(sciezkaPlikuTymczasowego);
                }
                catch { }
            }
        }

        /// <summary>
        /// Decides whether a path may be remembered as the last used folder: it must be non-empty
        /// and its full path must not contain the temporary folder or the internet cache folder.
        /// Contains here is ordinal and case-sensitive, and trimming the trailing separator makes
        /// matches prefix-like: with a temp path of C:\Temp\, both C:\Temp\a.xml and C:\Temp2\a.xml
        /// are rejected. Path.GetFullPath is not guarded, so an invalid path throws instead of
        /// returning false.
        /// </summary>
        public static bool CzyZarejestrowacOstatnioZapisanyOtwartyKatalog(string sciezka)
        {
            bool rejestrowac = false;
            if (!string.IsNullOrEmpty(sciezka))
            {
                sciezka = Path.GetFullPath(sciezka);
                if (!string.IsNullOrEmpty(sciezka) && 
                    !sciezka.Contains(Path.GetTempPath().TrimEnd(Path.DirectorySeparatorChar)) &&
                    !sciezka.Contains(Environment.GetFolderPath(Environment.SpecialFolder.InternetCache).TrimEnd(Path.DirectorySeparatorChar)))
                {
                    rejestrowac = true;
                }
            }
            return rejestrowac;
        }
    }
}
