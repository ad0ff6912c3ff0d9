/*
 * Manages the application's activation record in the registry and keeps it in step with a remote
 * activation web service. Aktywuj, DeaktywacjaAplikacji and the background online check send data
 * to the service, and a positive reply is accepted only when a checksum rebuilt locally by
 * PoliczSumeKontrolna matches the one the service returned. Accepted data is saved by
 * ZapiszInformacjeAktywacja along with a hash of its license string. OdczytajAktywacjaInfo
 * rebuilds the record from the registry and, when asked to check it, returns an empty record if
 * that hash no longer matches. For active records it also compares an encrypted last-check
 * timestamp with the current time, so a clock moved backwards or a date past the end day empties
 * the record.
 */
namespace Nordazo.AktywacjaAplikacji
{
    using System;
    using System.Linq;
    using System.Security;
    using System.Security.AccessControl;
    using System.Security.Cryptography;
    using System.ServiceModel;
    using System.Text;
    using System.Threading;
    using System.Windows.Input;
    using System.Windows.Threading;
    using System.Xml;
    using Nordazo.AktywacjaAplikacji.AktywacjaWebService;
    using Nordazo.AktywacjaAplikacji.Enums;
    using Nordazo.AktywacjaAplikacji.Registry;
    using StatusOperacji;
    using Nordazo.WindowsRegistryHandler;
    using ExceptionExtensionProject;
    using Bezpieczenstwo;
    using CyvoLin;
    using Nordazo.InternetConnection;
    using KonfiguracjaUzytkownikaProjekt;

    public partial class AktywacjaAplikacji
    {
        #region Fields

        /// <summary>
        /// Service endpoint URI, read once from the shared proxy client at construction; every
        /// connection check below probes this address before calling the service.
        /// </summary>
        private readonly string WebServiceAdress;
        /// <summary>
        /// Worker thread of the most recent online check; SprawdzPrawidlowoscAktywacjiOnLine reads
        /// it so a second check is not started while one is still alive.
        /// </summary>
        private Thread thCheckActivation;
        /// <summary>
        /// Registry accessor through which every stored activation value in this class is read and
        /// written.
        /// </summary>
        private readonly ObslugaRejestruAktywacja registry;
        /// <summary>
        /// Application id sent with requests and mixed into every checksum, so it must match what
        /// the service uses when it builds its own checksum.
        /// </summary>
        private readonly int idApp;

        #endregion

        #region Constructors

        public AktywacjaAplikacji(int applicationId)
        {
            // The endpoint is taken eagerly, so construction already requires the proxy to be able
            // to produce a client.
            this.WebServiceAdress = AktywacjaAplikacjiWebServiceConnectionProxy.Instance.GetClient().Endpoint.Address.Uri.AbsoluteUri;
            this.idApp = applicationId;
            this.registry = new ObslugaRejestruAktywacja();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds an activation record from registry values. With sprawdzPoprawnosc false the
        /// stored values are returned as they are, without any check. With true, a missing key or a
        /// hash mismatch gives an empty AktywacjaAplikacjiInfo, and an active record of kind 2 also
        /// goes through the timestamp check below.
        /// </summary>
        public AktywacjaAplikacjiInfo OdczytajAktywacjaInfo(bool sprawdzPoprawnosc)
        {
            AktywacjaAplikacjiInfo aktywacjaInfo;

            aktywacjaInfo = new AktywacjaAplikacjiInfo();
            aktywacjaInfo.RodzajAktywacjiInt = (int)this.registry.RodzajAktywacji;
            aktywacjaInfo.Imie = this.registry.GetFirstNameValue();
            aktywacjaInfo.Nazwisko = this.registry.GetAlternateKeyValue();
            aktywacjaInfo.Firma = this.registry.GetPlainText();
            aktywacjaInfo.Email = this.registry.AktywacjaEmail;
            aktywacjaInfo.DataOd = this.registry.GetStoredDateTime();
            aktywacjaInfo.DataDo = this.registry.GetSerializedDateTime();
            aktywacjaInfo.Klucz = this.registry.GetActivationKey();
            aktywacjaInfo.IdUser = this.registry.GetEncryptedIntValue();
            aktywacjaInfo.IdEmailWeryfikacja = this.registry.GetProtectedInt();
            aktywacjaInfo.UidEmailWeryfikacja = this.registry.GetProtectedText();
            aktywacjaInfo.EmailJestZweryfikowany = this.registry.AktywacjaEmailJestZweryfikowany;
            aktywacjaInfo.ZgodaPrzetwarzanie = this.registry.GetProtectedFlag();
            aktywacjaInfo.ZgodaOtrzymywanieNordazo = this.registry.GetEncryptedFlag();
            aktywacjaInfo.ZgodaOtrzymywanieInni = this.registry.GetVerifiedFlag();

            // Unchecked read, used where the stored data is sent to the service for verification
            // instead of being judged locally.
            if (!sprawdzPoprawnosc)
            {
                return aktywacjaInfo;
            }

            // No key means nothing was activated; a fresh default object is how this method
            // reports that.
            if (string.IsNullOrEmpty(aktywacjaInfo.Klucz))
            {
                return new AktywacjaAplikacjiInfo();
            }

            // The stored binary token must equal the hash of the license string rebuilt from the
            // values just read, so a change to any value that feeds BuildLicenseString makes the
            // record read as absent.
            if (!this.LicencjaJestPrawidlowa(aktywacjaInfo, this.registry.GetBinaryToken()))
            {
                return new AktywacjaAplikacjiInfo();
            }

            // The time checks apply only to kind 2 in state AKTYWNA; any other record that passed
            // the hash check is returned unchanged.
            if (aktywacjaInfo.RodzajAktywacjiInt != 2 || aktywacjaInfo.StanAktywacji != StanAktywacji.AKTYWNA)
            {
                return aktywacjaInfo;
            }

            try
            {
                var bezpieczenstwo = new Bezpieczenstwo();
                // The last-check time is stored as a round-trip XML date string in UTF-8,
                // encrypted with machine-scope protection; if it is missing or cannot be decrypted
                // or parsed, the exception goes to the catch below, which also empties the record.
                var dataOstatniegoSprawdzeniaZRejestru = XmlConvert.ToDateTime(Encoding.UTF8.GetString(bezpieczenstwo.Deszyfruj(this.registry.GetBinaryPayload(), DataProtectionScope.LocalMachine)), XmlDateTimeSerializationMode.RoundtripKind);
                var dateTimeDataOstatniegoSprawdzenia = CyvoLin.DateTimeProvider.GetCurrentDateTimeFromServerOrLocalSystem().CurrentDateTime;
                // There are two ways to be rejected. First, the stored last check lies more than 5
                // seconds after the current time, so a stored 10:00:10 against a current 10:00:00
                // fails while a stored 10:00:04 passes. Second, the current time is past the end
                // of the DataDo day.
                if (dataOstatniegoSprawdzeniaZRejestru > dateTimeDataOstatniegoSprawdzenia.Value.AddSeconds(5) //sprawdza datę ostatniego chceku i dodaje 5 sekund dla pewności
                    || dateTimeDataOstatniegoSprawdzenia.Value > aktywacjaInfo.DataDoKoniecDnia)
                {
                    // The record is replaced by an empty one, and the flag tells callers that the
                    // rejection came from the date check rather than from a bad key.
                    aktywacjaInfo = new AktywacjaAplikacjiInfo();
                    aktywacjaInfo.DataSprawdzeniaJestWczesniejszaNizZapisanaWRejestrze = true;
                }
                else
                {
                    try
                    {
                        // On a passing check the stored timestamp moves forward to the current
                        // time, so the next read compares against the latest time seen; a failed
                        // write is ignored and the record stays valid.
                        this.registry.SetBinaryPayload(bezpieczenstwo.Szyfruj(Encoding.UTF8.GetBytes(XmlConvert.ToString(dateTimeDataOstatniegoSprawdzenia.Value, XmlDateTimeSerializationMode.RoundtripKind)), DataProtectionScope.LocalMachine));//NOTE: na wypadek gdyby nie udawało się wykonać połączenia z serwerem ze względu na problemy z firewallem, połączeniem, lub celowe wprowadzanie użytkownika aby powstrzymać sprawdzenia aktywacji
                    }
                    catch { } //jeśli nie uda się zapisać to nie będzie sprawdzenia daty, ale nie należy zabraniać użytkownikowi pracy.
                }
            }
            catch (Exception ex)
            {
                // Any decrypt or parse failure is treated as an invalid activation, and the user
                // is shown an error.
                aktywacjaInfo = new AktywacjaAplikacjiInfo();
                Komunikaty.Blad(Texts.Errors.BladWeryfikacjaDanychAktywacji, ex.ErrorInfo());
            }

            return aktywacjaInfo;
        }

        /// <summary>
        /// Hashes the record's license string and compares it byte by byte with the given hash.
        /// Returns false for a license string that is empty or only whitespace, for a null or empty
        /// hash on either side, or for differing lengths; returns true only when every byte
        /// matches.
        /// </summary>
        private bool LicencjaJestPrawidlowa(AktywacjaAplikacjiInfo daneSprawdzane, byte[] hashFromRegistry)
        {
            var klucz = daneSprawdzane.BuildLicenseString();

            if (string.IsNullOrEmpty(klucz.Trim()))
            {
                return false;
            }

            if (hashFromRegistry != null)
            {
                if (hashFromRegistry.Length == 0)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

            var hash = Bezpieczenstwo.PoliczHash(klucz);

            if (hash != null)
            {
                if (hash.Length == 0)
                {
                    return false;
                }

                if (hash.Length != hashFromRegistry.Length)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

            // Both lengths are equal at this point, so indexing hash with the same index stays in
            // range.
            for (int index = 0; index < hashFromRegistry.Length; index++)
            {
                if (hashFromRegistry[index] != hash[index])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Saves a server-approved record: every field, the hash of its license string, reset
        /// reminder state, the account id, a fresh last-check timestamp and, when given, the
        /// encrypted account type. It then reads the record back with full checking against the
        /// same hash. Returns false and shows an error if any step throws.
        /// </summary>
        private bool ZapiszInformacjeAktywacja(AktywacjaAplikacjiInfo daneSprawdzane, KomunikatKonto komunikatKonto, int accountId = 0)
        {
            var powodzenie = false;

            try
            {
                // This hash becomes the stored binary token. OdczytajAktywacjaInfo later
                // recomputes it from the stored fields, so every field that feeds
                // BuildLicenseString must round-trip through the registry unchanged.
                var hash = Bezpieczenstwo.PoliczHash(daneSprawdzane.BuildLicenseString());

                // Stops before any write when the license string is empty or no hash can be
                // produced, because LicencjaJestPrawidlowa returns false in those cases.
                if (!this.LicencjaJestPrawidlowa(daneSprawdzane, hash))
                {
                    throw new ArgumentException(Texts.Errors.BladNiezgodnoscDanychAktywacyjnychIWartosciSecure);
                }

                this.registry.SetFirstNameValue(daneSprawdzane.Imie);
                // The license holder's names come from the nested AktywacjaLicencjiDane when it is
                // present; otherwise null is stored.
                this.registry.LicencjaAktywacjaImie = daneSprawdzane.AktywacjaLicencjiDane != null ? daneSprawdzane.AktywacjaLicencjiDane.Imie : null;
                this.registry.SetAlternateKeyValue(daneSprawdzane.Nazwisko);
                this.registry.LicencjaAktywacjaNazwisko = daneSprawdzane.AktywacjaLicencjiDane != null ? daneSprawdzane.AktywacjaLicencjiDane.Nazwisko : null;
                this.registry.SetPlainText(daneSprawdzane.Firma);
                this.registry.AktywacjaEmail = daneSprawdzane.Email;
                this.registry.SetStoredDateTime(daneSprawdzane.DataOd);
                this.registry.SetSerializedDateTime(daneSprawdzane.DataDo);
                this.registry.SetActivationKey(daneSprawdzane.Klucz);
                this.registry.SetBinaryToken(hash);
                this.registry.SetEncryptedIntValue(daneSprawdzane.IdUser);
                this.registry.RodzajAktywacji = (RodzajAktywacji)daneSprawdzane.RodzajAktywacjiInt;
                this.registry.SetProtectedInt(daneSprawdzane.IdEmailWeryfikacja);
                this.registry.SetProtectedText(daneSprawdzane.UidEmailWeryfikacja);
                this.registry.AktywacjaEmailJestZweryfikowany = daneSprawdzane.EmailJestZweryfikowany;
                this.registry.SetProtectedFlag(daneSprawdzane.ZgodaPrzetwarzanie);
                this.registry.SetEncryptedFlag(daneSprawdzane.ZgodaOtrzymywanieNordazo);
                this.registry.SetVerifiedFlag(daneSprawdzane.ZgodaOtrzymywanieInni);
                // Resets the end-of-activation reminder so that a new activation starts with the
                // reminder enabled and no recorded date of last showing.
                this.registry.AktywacjaDataOstatnieWyswietlenieZblizajacySieKoniec = DateTime.MinValue;
                this.registry.AktywacjaPokazPrzypomnienieKoniecAktywacji = true;
                this.registry.AktywacjaIdNordazoAccount = accountId;
                var bezpieczenstwo = new Bezpieczenstwo();
                // Seeds the last-check timestamp that OdczytajAktywacjaInfo compares with the
                // clock; the read-back below depends on it being present for an active record of
                // kind 2.
                this.registry.SetBinaryPayload(bezpieczenstwo.Szyfruj(Encoding.UTF8.GetBytes(XmlConvert.ToString(CyvoLin.DateTimeProvider.GetCurrentDateTimeFromServerOrLocalSystem().CurrentDateTime.Value, XmlDateTimeSerializationMode.RoundtripKind)), DataProtectionScope.LocalMachine)); //NOTE: na wypadek gdyby nie udawało się wykonać połączenia z serwerem ze względu na problemy z firewallem, połączeniem, lub celowe wprowadzanie użytkownika aby powstrzymać sprawdzenia aktywacji

                if (komunikatKonto != null)
                {
                    try
                    {
                        // The account type is stored as its decimal text, encrypted with machine
                        // scope, and PobierzRodzajKonta reverses this; if the write fails, the
                        // earlier value stays and no error is raised.
                        this.registry.RodzajKonta = bezpieczenstwo.Szyfruj(Encoding.UTF8.GetBytes(Convert.ToInt32(komunikatKonto.RodzajKonta).ToString()), DataProtectionScope.LocalMachine);
                    }
                    catch { }
                }

                // Read-back check through the registry. If any value did not survive the round
                // trip, or the checked read empties the record, the save is reported as failed.
                if (!this.LicencjaJestPrawidlowa(this.OdczytajAktywacjaInfo(true), hash))
                {
                    throw new ArgumentException(Texts.Errors.BladNiezgodnoscDanychAktywacyjnychIWartosciSecure);
                }

                powodzenie = true;
            }
            catch (Exception e)
            {
                powodzenie = false;
                Komunikaty.Blad(Texts.Errors.BladZapisDanychAktywacyjnych, e.ErrorInfo());
            }

            return powodzenie;
        }

        /// <summary>
        /// Clears all activation entries; with cichy true a failure is swallowed without a message.
        /// </summary>
        private void UsunDaneRejestruAktywacji(bool cichy)
        {
            try
            {
                this.registry.ClearRegistryEntries();
            }
            catch (Exception e)
            {
                if (!cichy)
                {
                    Komunikaty.Blad(Texts.Errors.BladUsuwanieDanychAktywacyjnych, e.ErrorInfo());
                }
            }
        }

        /// <summary>
        /// Returns true when the activation base key exists, is not empty, and holds either more
        /// than one value or exactly one value for which SprawdzPojedynczaWartosc returns false.
        /// Any exception gives false.
        /// </summary>
        public bool RejestrKatalogAktwacjiIstniejeNiepusty()
        {
            bool SzczelnoscRejestru = false;
            try
            {
                if (this.registry.SciezkaIstnieje(Licensing.RegistryPaths.BasePath()))
                {
                    if (!this.registry.SciezkaJestPusta(Licensing.RegistryPaths.BasePath()))
                    {
                        if (this.registry.SciezkaLiczbaWartosci(Licensing.RegistryPaths.BasePath()) == 1 && !this.SprawdzPojedynczaWartosc())
                        {
                            SzczelnoscRejestru = true;
                        }
                        else if (this.registry.SciezkaLiczbaWartosci(Licensing.RegistryPaths.BasePath()) > 1)
                        {
                            SzczelnoscRejestru = true;
                        }
                    }
                }
            }
            catch
            {
                SzczelnoscRejestru = false;
            }

            return SzczelnoscRejestru;
        }

        /// <summary>
        /// Checks whether activation data can be written. It asks for FullControl on the base key
        /// when that key exists, otherwise for CreateSubKey on the license path where the key would
        /// be created. Only access and security exceptions turn into false; other exceptions reach
        /// the caller.
        /// </summary>
        public bool MogeZapisacInformacjeAktywacjaDoRejestru()
        {
            bool MaUprawnienia;
            try
            {
                SciezkaLokalizacja dostepy = Licensing.RegistryPaths.BasePath();
                if (this.registry.SciezkaIstnieje(dostepy))
                {
                    MaUprawnienia = this.registry.MamUprawnieniaDoKlucza(dostepy.KluczGlowny, dostepy.SubPath, RegistryRights.FullControl);
                }
                else
                {
                    SciezkaLokalizacja dostepyLicencji = Licensing.RegistryPaths.LicensePath();
                    MaUprawnienia = this.registry.MamUprawnieniaDoKlucza(dostepyLicencji.KluczGlowny, dostepyLicencji.SubPath, RegistryRights.CreateSubKey);
                }
            }
            catch (UnauthorizedAccessException)
            {
                MaUprawnienia = false;
            }
            catch (SecurityException)
            {
                MaUprawnienia = false;
            }

            return MaUprawnienia;
        }

        /// <summary>
        /// Free activation with an empty e-mail and empty names. The empty e-mail makes Aktywuj
        /// mark the address as verified and skip the verification request. Only the out flag is
        /// returned; the Status from Aktywuj is discarded.
        /// </summary>
        public bool ActivateNonCommercial()
        {
            var daneNonCommercial = new AktywacjaAplikacjiInfo() { Email = string.Empty, Imie = string.Empty, Nazwisko = string.Empty };
            bool poprawnoscAktywacji;
            this.Aktywuj(RodzajAktywacji.DARMOWA, daneNonCommercial, out poprawnoscAktywacji);
            return poprawnoscAktywacji;
        }

        /// <summary>
        /// Starts the online check on a new thread unless the previous one is still alive or the
        /// service address is unreachable; in either of those cases nothing runs and the watcher is
        /// never called.
        /// </summary>
        public void SprawdzPrawidlowoscAktywacjiOnLine(IActivationProcessWatcher activationProcessWatcher)
        {
            if (this.thCheckActivation != null)
            {
                if (this.thCheckActivation.IsAlive)
                {
                    return;
                }
            }

            if (ConnectionChecker.Instance.CheckConnection(this.WebServiceAdress).Success)
            {
                this.thCheckActivation = new Thread(() => this.DoCheckActivation(activationProcessWatcher));
                this.thCheckActivation.Start();
            }
        }

        /// <summary>
        /// Runs on the worker thread. It sends the stored record, unchecked, with a fresh token,
        /// and turns a positive reply into a failure unless the Verification checksum of the
        /// returned record matches. Every outcome, failures included, is posted to the watcher's
        /// Dispatcher so the handler runs on that dispatcher's thread.
        /// </summary>
        private void DoCheckActivation(IActivationProcessWatcher uccheckActivation)
        {
            KomunikatAktywacja status = null;
            try
            {
                AktywacjaAplikacjiInfo dane;

                using (AppRegPortTypeClient webUslugaAplikacje = (AppRegPortTypeClient)AktywacjaAplikacjiWebServiceConnectionProxy.Instance.GetClient())
                {
                    dane = this.OdczytajAktywacjaInfo(false);
                    dane.IdAplikacja = idApp;
                    // A fresh GUID for each request; the Verification checksum includes the Token
                    // carried in the response record.
                    dane.Token = Guid.NewGuid().ToString();
                    dane.Uzytkownik = string.Empty;
                    dane.Haslo = string.Empty;

                    // The user and password fields are sent empty for this check.
                    status = webUslugaAplikacje.AplikacjaWeryfikacja(dane);

                    if (status.Status && !this.PoliczSumeKontrolna(status.AktywacjaAplikacjiInfo, null, HashFormat.Verification).Equals(status.SumaKontrolna))
                    {
                        status.Status = false;
                        status.TrescKomunikatu = Texts.Errors.BladWeryfikacjaAktywacjiKomercyjnej + Environment.NewLine + Texts.Errors.BladSerwerAktywacjiWeryfikacjaOtrzymanychDanych;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception may come after the service answered, so an existing status object
                // is reused and overwritten instead of being replaced.
                if (status == null)
                {
                    status = new KomunikatAktywacja();
                }

                status.Status = false;
                status.TrescKomunikatu = Texts.Errors.BladWeryfikacjaAktywacjiKomercyjnej + ex.ErrorInfo();
            }

            if (uccheckActivation != null)
            {
                // BeginInvoke queues the callback and returns at once, passing the status as its
                // argument; with a null watcher the result is dropped.
                uccheckActivation.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DelegateCheckActivationFinished((uccheckActivation.OnCheckActivationFinished)), status);
            }
        }

        /// <summary>
        /// Produces a lowercase hex hash of a concatenation of per-field hashes, the numeric value
        /// of typSumy and the application id; the service has to produce the same string for a
        /// reply to be accepted. Only the Activation format reads daneSerwera, so callers may pass
        /// null for every other format. The Verification and e-mail formats also mix in a hashed
        /// lookup entry chosen by a flag in the record.
        /// </summary>
        private string PoliczSumeKontrolna(AktywacjaAplikacjiInfo aktywacjaInfo, AktywacjaAplikacjiInfo daneSerwera, HashFormat typSumy)
        {
            string SumaKontrolna;
            string nazwiskoSkrot = PoliczSkrot(aktywacjaInfo.Nazwisko);

            switch (typSumy)
            {
                case HashFormat.Activation:
                    {
                        string kluczSkrot = PoliczSkrot(aktywacjaInfo.Klucz);
                        // Only the date parts count, formatted with the application's date-only
                        // format, so changing that format setting changes every Activation
                        // checksum.
                        string dataOd = daneSerwera.DataOd.Date.ToString(WzoryDrukowUstawienia.Ustawienia.FormatDatyBezCzasu);
                        string dataDo = daneSerwera.DataDo.Date.ToString(WzoryDrukowUstawienia.Ustawienia.FormatDatyBezCzasu);
                        SumaKontrolna = PoliczSkrot(string.Concat(nazwiskoSkrot, kluczSkrot, dataOd, dataDo, ((int)typSumy).ToString(), this.idApp.ToString()));
                        break;
                    }
                case HashFormat.Verification:
                    {
                        string kluczSkrot = PoliczSkrot(aktywacjaInfo.Klucz);
                        string w;
                        // The record's license-valid flag picks one of two lookup entries, so that
                        // flag is covered by the checksum too.
                        if (aktywacjaInfo.LicencjaJestPrawidlowa)
                        {
                            w = PoliczSkrot(StatusCodeProvider.ResourceLookup.zkWrJvPBIG(12));
                        }
                        else
                        {
                            w = PoliczSkrot(StatusCodeProvider.ResourceLookup.zkWrJvPBIG(6));
                        }

                        SumaKontrolna = PoliczSkrot(string.Concat(nazwiskoSkrot, kluczSkrot, ((int)typSumy).ToString(), this.idApp.ToString(), aktywacjaInfo.Token, aktywacjaInfo.RodzajAktywacjiInt.ToString(), w));
                        break;
                    }
                // Both e-mail formats share one layout and differ only in the numeric typSumy
                // value placed in the string.
                case HashFormat.EmailVerification:
                case HashFormat.EmailVerificationChange:
                    {
                        // Here the token and e-mail are hashed in place of the key, and
                        // IdEmailWeryfikacja is added as text.
                        string v = PoliczSkrot(aktywacjaInfo.Token);
                        string t = PoliczSkrot(aktywacjaInfo.Email);
                        string w;
                        if (aktywacjaInfo.EmailJestZweryfikowany)
                        {
                            w = PoliczSkrot(StatusCodeProvider.ResourceLookup.zkWrJvPBIG(12));
                        }
                        else
                        {
                            w = PoliczSkrot(StatusCodeProvider.ResourceLookup.zkWrJvPBIG(6));
                        }

                        SumaKontrolna = PoliczSkrot(string.Concat(nazwiskoSkrot, v, ((int)typSumy).ToString(), this.idApp.ToString(), t, aktywacjaInfo.IdEmailWeryfikacja.ToString(), w));
                        break;
                    }
                // Used for Registration, Deactivation and any other format: surname hash, key
                // hash, format number and application id.
                default:
                    {
                        string kluczSkrot = PoliczSkrot(aktywacjaInfo.Klucz);
                        SumaKontrolna = PoliczSkrot(string.Concat(nazwiskoSkrot, kluczSkrot, ((int)typSumy).ToString(), this.idApp.ToString()));
                        break;
                    }
            }

            return SumaKontrolna;
        }

        private static string PoliczSkrot(string tekst)
        {
            // Hashes the text with Bezpieczenstwo.PoliczHash, renders the bytes with
            // BitConverter.ToString, removes every occurrence of lookup entry 0, and lowercases
            // the result.
            return BitConverter.ToString(Bezpieczenstwo.PoliczHash(tekst)).Replace(StatusCodeProvider.ResourceLookup.zkWrJvPBIG(0), string.Empty).ToLower();
        }

        /// <summary>
        /// Asks the service to send a verification e-mail. Returns the server's verification id, or
        /// 0 when the service refuses, the checksum does not match, or an error occurs. Sets
        /// IdAplikacja and Token on the passed record.
        /// </summary>
        public int ZadanieWeryfikacjiAdresuEmail(AktywacjaAplikacjiInfo aktywacjaInfo, int rodzajKontaInt)
        {
            int idEmailWeryfikacja = 0;
            try
            {
                using (var webUslugaAplikacja = (AppRegPortTypeClient)AktywacjaAplikacjiWebServiceConnectionProxy.Instance.GetClient())
                {
                    aktywacjaInfo.IdAplikacja = this.idApp;
                    aktywacjaInfo.Token = Guid.NewGuid().ToString();

                    var status = webUslugaAplikacja.EmailZadanieWeryfikacjiRodzaj(aktywacjaInfo, rodzajKontaInt);
                    if (status.Status)
                    {
                        if (this.PoliczSumeKontrolna(status.AktywacjaAplikacjiInfo, null, HashFormat.EmailVerification).Equals(status.SumaKontrolna))
                        {
                            idEmailWeryfikacja = status.AktywacjaAplikacjiInfo.IdEmailWeryfikacja;

                            // The id and uid are stored only when no id is stored yet (zero or
                            // less), so repeated requests keep the first pair.
                            if (this.registry.GetProtectedInt() <= 0)
                            {
                                this.registry.SetProtectedInt(idEmailWeryfikacja);
                                this.registry.SetProtectedText(status.AktywacjaAplikacjiInfo.UidEmailWeryfikacja);
                            }

                            Komunikaty.Informacja(status.TrescKomunikatu);
                        }
                        else
                        {
                            // A mismatched checksum throws, so the catch below returns 0 and shows
                            // the general error.
                            throw new System.Security.SecurityException(Texts.Errors.BladSerwerAktywacjiWeryfikacjaOtrzymanychDanych);
                        }
                    }
                    else
                    {
                        Komunikaty.Blad(status.TrescKomunikatu);
                    }
                }
            }
            catch (Exception e)
            {
                idEmailWeryfikacja = 0;
                Komunikaty.Blad(Texts.Errors.BladZadanieWeryfikacjiAdresuEmail, e.ErrorInfo());
            }

            return idEmailWeryfikacja;
        }

        /// <summary>
        /// Decrypts the account type written by ZapiszInformacjeAktywacja. Null, empty or
        /// unreadable data gives BRAK_KONTA; a decrypted number with no enum member is cast as it
        /// is.
        /// </summary>
        public Nordazo.AktywacjaAplikacji.Enums.RodzajKonta PobierzRodzajKonta()
        {
            Nordazo.AktywacjaAplikacji.Enums.RodzajKonta rodzajKonta;

            try
            {
                var bezpieczenstwo = new Bezpieczenstwo();

                var rodzajKontaObfuskowany = this.registry.RodzajKonta;

                if (rodzajKontaObfuskowany != null)
                {
                    if (rodzajKontaObfuskowany.Length > 0)
                    {
                        rodzajKonta = (RodzajKonta)Convert.ToInt32(Encoding.UTF8.GetString(bezpieczenstwo.Deszyfruj(rodzajKontaObfuskowany, DataProtectionScope.LocalMachine)));
                        return rodzajKonta;
                    }
                    else
                    {
                        rodzajKonta = RodzajKonta.BRAK_KONTA;
                    }
                }
                else
                {
                    rodzajKonta = RodzajKonta.BRAK_KONTA;
                }
            }
            catch
            {
                rodzajKonta = RodzajKonta.BRAK_KONTA;
            }

            return rodzajKonta;
        }

        /// <summary>
        /// Fetches the license list from the service while a wait cursor is shown. The response
        /// comes back through the out parameter even when its Status is false, and stays null if an
        /// exception occurs before the call. Success becomes false when there is no connection, the
        /// reply is negative, or an exception occurs; each of these shows an error.
        /// </summary>
        public StatusOperacji.Status LicenseListFromServer(int idApp, int accountId, string licenseKey, DateTime expirationDate, out LicensesList licensesFromServerResponse)
        {
            Mouse.OverrideCursor = Cursors.Wait; //zmiana wskaźnika na klepsydrę
            licensesFromServerResponse = null;
            var status = new StatusOperacji.Status(true);

            try
            {
                if (!ConnectionChecker.Instance.CheckConnection(this.WebServiceAdress).Success)
                {
                    // The cursor is reset before the throw so the error box in the catch is not
                    // shown with a wait cursor.
                    Mouse.OverrideCursor = null;
                    throw new EndpointNotFoundException(Texts.Errors.BladSerwerAktywacjiBrakPolaczenia);
                }

                using (var webService = (AppRegPortTypeClient)AktywacjaAplikacjiWebServiceConnectionProxy.Instance.GetClient())
                {
                    var getLicensesInputInfo = new GetLicensesInput();
                    getLicensesInputInfo.idApp = idApp;
                    getLicensesInputInfo.accountId = accountId;
                    getLicensesInputInfo.activationKey = licenseKey;
                    getLicensesInputInfo.dateTo = expirationDate;

                    var wsResponseFromServer = getLicensesInputInfo;

                    licensesFromServerResponse = webService.GetLicensesList(wsResponseFromServer);
                    if (!licensesFromServerResponse.Status)
                    {
                        status.Success = false;
                        Mouse.OverrideCursor = null;
                        Komunikaty.Blad(Texts.Errors.BladPobieranieLicencji, licensesFromServerResponse.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                status.Success = false;
                Mouse.OverrideCursor = null;
                Komunikaty.Blad(Texts.Errors.BladPobieranieLicencji, ex.ErrorInfo());
            }

            // Final reset reached on every path, including the success path, which has no earlier
            // reset.
            Mouse.OverrideCursor = null;
            return status;
        }

        /// <summary>
        /// Registers (DARMOWA) or activates (KOMERCYJNA) the application. Steps in order:
        /// permission check, kind check, connection check, current record, request fields, service
        /// call, account type, status and checksum checks, e-mail decision, save, and the
        /// verification request if needed. powodzenie is true only when the save succeeded. A
        /// refusal from the service returns early with its message instead of going through the
        /// catch.
        /// </summary>
        public StatusOperacji.Status Aktywuj(RodzajAktywacji rodzajAktywacji, AktywacjaAplikacjiInfo info, out bool powodzenie, int accountId = 0)
        {
            var status = new StatusOperacji.Status(true);

            powodzenie = false;

            try
            {
                if (!this.MogeZapisacInformacjeAktywacjaDoRejestru())
                {
                    throw new System.UnauthorizedAccessException(Texts.Errors.AktywacjaRejestrBrakUprawnienAdministratora);
                }

                if (rodzajAktywacji != RodzajAktywacji.DARMOWA && rodzajAktywacji != RodzajAktywacji.KOMERCYJNA)
                {
                    throw new ArgumentException(Texts.Errors.BladNiezidentyfikowanyRodzajAktywacji);
                }

                if (!ConnectionChecker.Instance.CheckConnection(this.WebServiceAdress).Success)
                {
                    throw new EndpointNotFoundException(Texts.Errors.BladSerwerAktywacjiBrakPolaczenia);
                }

                // Checked read of the current record, used below to decide whether an earlier
                // e-mail verification can be kept.
                AktywacjaAplikacjiInfo aktywacjaInfo = this.OdczytajAktywacjaInfo(true);

                info.RodzajAktywacjiInt = (int)rodzajAktywacji;
                // A new random key for each attempt; the expected checksum includes its hash.
                info.Klucz = this.GenerujKlucz();
                info.IdAplikacja = this.idApp;
                info.Token = Guid.NewGuid().ToString();

                if (rodzajAktywacji == RodzajAktywacji.KOMERCYJNA)
                {
                    // Commercial activation sends the user id already stored in the registry.
                    info.IdUser = this.registry.GetEncryptedIntValue();
                }

                using (var webService = (AppRegPortTypeClient)AktywacjaAplikacjiWebServiceConnectionProxy.Instance.GetClient())
                {
                    KomunikatAktywacja rozkodowanyStatus = null;

                    if (rodzajAktywacji == RodzajAktywacji.DARMOWA)
                    {
                        rozkodowanyStatus = webService.AplikacjaRejestracja(info);
                    }
                    else if (rodzajAktywacji == RodzajAktywacji.KOMERCYJNA)
                    {
                        rozkodowanyStatus = webService.AplikacjaAktywacja(info);
                    }

                    if (rozkodowanyStatus == null)
                    {
                        throw new ArgumentException(Texts.Errors.BladSerwerAktywacjiBrakOdpowiedzi);
                    }

                    // Fetching the account type is best effort. Any failure leaves komunikatKonto
                    // null, so no account type is stored and 0 is sent with the verification
                    // request.
                    KomunikatKonto komunikatKonto = null;
                    try
                    {
                        var dane = new LoginHaslo() { Haslo = info.Haslo, Uzytkownik = info.Uzytkownik };
                        komunikatKonto = webService.RodzajKontaPobierz(dane);
                    }
                    catch
                    {
                    }

                    if (!rozkodowanyStatus.Status)
                    {
                        Komunikaty.Blad(rozkodowanyStatus.TrescKomunikatu);
                        status.Success = false;
                        status.Message = rozkodowanyStatus.TrescKomunikatu;
                        return status;
                    }

                    string sumaKontrolna = string.Empty;

                    if (rodzajAktywacji == RodzajAktywacji.DARMOWA)
                    {
                        sumaKontrolna = this.PoliczSumeKontrolna(info, null, HashFormat.Registration);
                    }
                    else if (rodzajAktywacji == RodzajAktywacji.KOMERCYJNA)
                    {
                        sumaKontrolna = this.PoliczSumeKontrolna(info, rozkodowanyStatus.AktywacjaAplikacjiInfo, HashFormat.Activation);
                    }

                    // An empty or different checksum throws SecurityException before anything is
                    // written to the registry.
                    if (string.IsNullOrEmpty(sumaKontrolna) || !sumaKontrolna.Equals(rozkodowanyStatus.SumaKontrolna))
                    {
                        throw new System.Security.SecurityException(Texts.Errors.BladSerwerAktywacjiWeryfikacjaOtrzymanychDanych);
                    }

                    var daneSerwera = rozkodowanyStatus.AktywacjaAplikacjiInfo;
                    var wymaganaWeryfikacjaEmail = true;

                    // The existing verification is kept only when moving from an active, verified
                    // record of kind 1 to a commercial one with the same e-mail (compared without
                    // case) and the same three consents. In that case the server record takes the
                    // stored verification id and flag, and no new request is sent.
                    if (aktywacjaInfo != null
                        && rodzajAktywacji == RodzajAktywacji.KOMERCYJNA
                        && aktywacjaInfo.RodzajAktywacjiInt == 1
                        && aktywacjaInfo.StanAktywacji == StanAktywacji.AKTYWNA
                        && aktywacjaInfo.EmailJestZweryfikowany
                        && aktywacjaInfo.Email.Equals(daneSerwera.Email, StringComparison.InvariantCultureIgnoreCase)
                        && aktywacjaInfo.ZgodaPrzetwarzanie == daneSerwera.ZgodaPrzetwarzanie
                        && aktywacjaInfo.ZgodaOtrzymywanieNordazo == daneSerwera.ZgodaOtrzymywanieNordazo
                        && aktywacjaInfo.ZgodaOtrzymywanieInni == daneSerwera.ZgodaOtrzymywanieInni)
                    {
                        daneSerwera.IdEmailWeryfikacja = aktywacjaInfo.IdEmailWeryfikacja;
                        daneSerwera.EmailJestZweryfikowany = aktywacjaInfo.EmailJestZweryfikowany;
                        wymaganaWeryfikacjaEmail = false;
                    }
                    else if (string.IsNullOrEmpty(info.Email))
                    {
                        daneSerwera.EmailJestZweryfikowany = true;
                        wymaganaWeryfikacjaEmail = false;
                    }

                    powodzenie = this.ZapiszInformacjeAktywacja(daneSerwera, komunikatKonto, accountId);

                    if (powodzenie)
                    {
                        this.registry.AktywacjaDataOstatnieWyswietlenieZblizajacySieKoniec = DateTime.MinValue;
                        this.registry.AktywacjaPokazPrzypomnienieKoniecAktywacji = true;

                        if (wymaganaWeryfikacjaEmail && !string.IsNullOrEmpty(daneSerwera.Email))
                        {
                            int rodzajKonta = 0;
                            if (komunikatKonto != null)
                            {
                                rodzajKonta = komunikatKonto.RodzajKonta;
                            }

                            // The returned id is ignored; that method reports its own errors.
                            this.ZadanieWeryfikacjiAdresuEmail(daneSerwera, rodzajKonta);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                status.Success = false;
                powodzenie = false;

                string komunikat;
                // The error text depends on the requested kind; an unknown kind falls through to
                // the combined message.
                if (rodzajAktywacji == RodzajAktywacji.DARMOWA)
                {
                    komunikat = Texts.Errors.BladRejestracjaAplikacji;
                }
                else if (rodzajAktywacji == RodzajAktywacji.KOMERCYJNA)
                {
                    komunikat = Texts.Errors.BladAktywacjaAplikacji;
                }
                else
                {
                    komunikat = Texts.Errors.BladRejestracjaAktywacjaAplikacji;
                }

                if (!string.IsNullOrEmpty(komunikat))
                {
                    Komunikaty.Blad(komunikat, e.ErrorInfo());
                }
            }

            return status;
        }

        /// <summary>
        /// Releases the license on the server and clears the local activation data. trybCichy hides
        /// all questions and errors, skips the permission check, and clears local data even when
        /// the server step fails. Without it the user confirms first and, after a failure, is asked
        /// whether to clear anyway; showWarning false skips only the first question. Returns true
        /// whenever clearing was started.
        /// </summary>
        public bool DeaktywacjaAplikacji(bool trybCichy, bool showWarning = true)
        {
            bool usunieto = false;

            if (!trybCichy && showWarning)
            {
                if (!Komunikaty.PytanieTak(Texts.Questions.PytanieZwalnianieLicencji))
                {
                    return false;
                }
            }

            try
            {
                if (!ConnectionChecker.Instance.CheckConnection(this.WebServiceAdress).Success)
                {
                    throw new EndpointNotFoundException(Texts.Errors.BladSerwerAktywacjiBrakPolaczenia);
                }

                if (!trybCichy)
                {
                    if (!this.MogeZapisacInformacjeAktywacjaDoRejestru())
                    {
                        throw new System.UnauthorizedAccessException(Texts.Errors.AktywacjaRejestrBrakUprawnienAdministratora);
                    }
                }

                using (AppRegPortTypeClient webUslugaAplikacje = (AppRegPortTypeClient)AktywacjaAplikacjiWebServiceConnectionProxy.Instance.GetClient())
                {
                    // The request is built straight from registry values without the checked read,
                    // so even a record that fails the hash check can still be released.
                    var dane = new AktywacjaAplikacjiInfo() { Imie = this.registry.GetFirstNameValue() };
                    dane.Nazwisko = this.registry.GetAlternateKeyValue();
                    dane.Email = this.registry.AktywacjaEmail;
                    dane.RodzajAktywacjiInt = (int)this.registry.RodzajAktywacji;
                    dane.Klucz = this.registry.GetActivationKey();
                    dane.IdAplikacja = this.idApp;
                    dane.Token = Guid.NewGuid().ToString();
                    dane.Uzytkownik = string.Empty;
                    dane.Haslo = string.Empty;
                    dane.IdUser = this.registry.GetEncryptedIntValue();

                    var info = dane;
                    KomunikatAktywacja rozkodowanyStatus = webUslugaAplikacje.AplikacjaDeaktywacja(info);

                    if (rozkodowanyStatus.Status)
                    {
                        // The Deactivation checksum is computed from the request itself; the
                        // record in the reply is not used.
                        if (this.PoliczSumeKontrolna(info, null, HashFormat.Deactivation).Equals(rozkodowanyStatus.SumaKontrolna))
                        {
                            this.UsunDaneRejestruAktywacji(trybCichy);
                            usunieto = true;
                        }
                        else
                        {
                            throw new System.Security.SecurityException(Texts.Errors.BladSerwerAktywacjiWeryfikacjaOtrzymanychDanych);
                        }
                    }
                    else if (!trybCichy)
                    {
                        Komunikaty.Blad(rozkodowanyStatus.TrescKomunikatu);
                    }
                }
            }
            catch (Exception e)
            {
                usunieto = false;

                if (!trybCichy)
                {
                    Komunikaty.Blad(Texts.Errors.BladDeaktywacjaAplikacji, e.ErrorInfo());
                }
            }

            if (usunieto)
            {
                return true;
            }

            // Silent mode clears local data whatever the server said and reports success.
            if (trybCichy)
            {
                this.UsunDaneRejestruAktywacji(trybCichy);
                return true;
            }
            else
            {
                if (Komunikaty.PytanieTak(Texts.Questions.PytanieUsunDaneAktywacyjneMimoBledu))
                {
                    this.UsunDaneRejestruAktywacji(trybCichy);
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Builds a new activation key from the hash of a new GUID plus the current local time
        /// string, rendered by BitConverter.ToString and lowercased, with the separators left in
        /// place.
        /// </summary>
        private string GenerujKlucz()
        {
            var idGenerator1 = Guid.NewGuid();
            return BitConverter.ToString(Bezpieczenstwo.PoliczHash(idGenerator1.ToString() + DateTime.Now.ToString())).ToLower();
        }

        #endregion
    }
}
