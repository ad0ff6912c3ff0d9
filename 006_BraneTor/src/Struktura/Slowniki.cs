/*
 * Keeps a local database copy of the dictionaries published by a web service, and links contractor
 * records to entries in those dictionaries. Callers reach one shared instance through the lazily
 * created Instance property. Every method that talks to the database opens and disposes its own
 * NHibernate session. SprawdzIPobierzSlowniki is the entry point for refreshing. When the local
 * store is empty it downloads everything through PobierzWszystkieSlowniki. Otherwise it compares
 * versions and calls PobierzSlownik for dictionaries it does not have and AktualizujSlownik for
 * changed ones, which in turn uses OdwiazSlownik to detach contractors from removed values.
 * UstawSlowniki, UstawSlownikiKontrahentow and UstawSlownik map a contractor's country and
 * voivodeship enum values to dictionary entries by text.
 */
namespace BraneTor.Struktura
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows.Input;

    using BazaKontrahentowProject;
    using BazaKontrahentowProject.Entities;
    using BazaKontrahentowProject.Enums;

    using BraneTor.SlownikiWebService;
    using BraneTor.Teksty.Bledy;

    using ExceptionExtensionProject;

    using Nordazo.InternetConnection;

    using KonwerteryProject;

    using KrajEdeklaracjeAttributeProject;

    using NHibernate;

    using DictionaryValue = BazaKontrahentowProject.Entities.DictionaryValue;
    using Kontrahent = BazaKontrahentowProject.Entities.Kontrahent;
    using Messages = BraneTor.Teksty.Messages;

    /// <summary>
    /// Slowniki.
    /// </summary>
    internal class Slowniki
    {
        /// <summary>
        /// The lock.
        /// </summary>
        private static object lockObject;

        /// <summary>
        /// The instance.
        /// </summary>
        private static volatile Slowniki instance;

        /// <summary>
        /// Initializes static members of the <see cref="Slowniki"/> class.
        /// </summary>
        static Slowniki()
        {
            // The lock object is created in the static constructor, so it exists before any thread
            // can reach the Instance getter and lock on it.
            lockObject = new object();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Slowniki"/> class.
        /// </summary>
        public Slowniki()
        {
        }

        /// <summary>
        /// The instance.
        /// </summary>
        internal static Slowniki Instance
        {
            // The getter uses double-checked locking on the volatile field, so callers after the
            // first skip the lock and read an instance that is fully constructed.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The first check avoids taking the lock on every access once the instance exists.
                if (instance == null)
                {
                    lock (lockObject)
                    {
                        // The second check is needed because two threads can both see null before
                        // either enters the lock; without it each would create its own instance in
                        // turn.
                        if (instance == null)
                        {
                            instance = new Slowniki();
                        }
                    }
                }

                return instance;
            }
        }

        /// <summary>
        /// Funkcja pobierajaca wszystkie slowniki z serwisu
        /// </summary>
        /// <returns>status operacji</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal StatusOperacji.Status PobierzWszystkieSlowniki()
        {
            // The status starts as success and only the failure branches below change it. A reply
            // whose Status flag is false, or an empty dictionary list, therefore returns success
            // without writing anything.
            StatusOperacji.Status status = new StatusOperacji.Status(true);

            try
            {
                // The session, the client and the transaction are each released in their own
                // finally block, in reverse order of creation, so an exception at any depth still
                // disposes everything opened so far before the outer catch builds the status.
                ISession session = NHibernateSessionManager.Instance.GetSession();

                try
                {
                    NordazoDrukiSlownikiPortTypeClient client = new NordazoDrukiSlownikiPortTypeClient();

                    try
                    {
                        // Reachability of the client's configured endpoint is tested before any
                        // service call, so an unreachable host yields a connection message in
                        // Details instead of a service exception.
                        string adres = client.Endpoint.Address.Uri.AbsoluteUri;

                        StatusOperacji.Status polaczenie = ConnectionChecker.Instance.CheckConnection(adres);

                        if (!polaczenie.Success)
                        {
                            status.Success = false;

                            status.Message = Messages.DictionariesUpdateError;

                            status.Details = polaczenie.Message;
                        }
                        else
                        {
                            // The whole set of dictionaries, each with all of its values, arrives
                            // in this one call.
                            DictionariesInfo slowniki = client.GetAllDictionaries();

                            if (slowniki.Status)
                            {
                                // All dictionaries are saved in one transaction and committed
                                // together after the loop, so an exception partway through
                                // disposes the transaction before Commit and none of them is
                                // committed.
                                ITransaction transakcja = session.BeginTransaction();

                                try
                                {
                                    // A null or empty list leaves the transaction unused and
                                    // uncommitted, and the method still reports success.
                                    if (slowniki.DictionariesInfo1 != null && slowniki.DictionariesInfo1.Any())
                                    {
                                        DictionaryInfo[] slownikiSerwis = slowniki.DictionariesInfo1;

                                        for (var j = 0; j < slownikiSerwis.Length; j++)
                                        {
                                            var slownikSerwis = slownikiSerwis[j];

                                            // IdSerwis keeps the service's own dictionary id.
                                            // SprawdzIPobierzSlowniki matches update information
                                            // against it, and Slownik.GetDictionary looks
                                            // dictionaries up by it.
                                            Slownik slownik = new Slownik
                                            {
                                                IdSerwis = slownikSerwis.DictionaryInfo1.DictionaryId,
                                                Name = slownikSerwis.DictionaryInfo1.DictionaryName,
                                                Type = slownikSerwis.DictionaryInfo1.DictionaryType,
                                                HeaderName = slownikSerwis.DictionaryInfo1.HeaderName,
                                                Version = slownikSerwis.DictionaryInfo1.Version
                                            };

                                            // If Values is null, reading its Length throws, and
                                            // the outer catch reports the error.
                                            var wartosci = slownikSerwis.DictionaryInfo1.Values;

                                            for (var x = 0; x < wartosci.Length; x++)
                                            {
                                                var wartosc = wartosci[x];

                                                // Each value gets its back reference to the new
                                                // dictionary before the dictionary is saved, so both
                                                // sides of the association agree.
                                                slownik.Values.Add(new DictionaryValue { Key = wartosc.Key, Value = wartosc.Value, Slownik = slownik });
                                            }

                                            session.Save(slownik);
                                        }

                                        transakcja.Commit();
                                    }
                                }
                                finally
                                {
                                    if (transakcja != null)
                                    {
                                        transakcja.Dispose();
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        if (client != null)
                        {
                            ((IDisposable)client).Dispose();
                        }
                    }
                }
                finally
                {
                    if (session != null)
                    {
                        session.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // This catches any exception from opening the session, creating the client or
                // calling the service. The Message set here differs from the one in the
                // unreachable-host branch, so callers can tell the two cases apart.
                status.Success = false;

                status.Message = Messages.DictionaryError;

                status.Details = ex.Message;
            }

            return status;
        }

        /// <summary>
        /// Funkcja pobierajaca slownik z serwisu
        /// </summary>
        /// <param name="wersja">slownik</param>
        /// <returns>status operacji</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal StatusOperacji.Status PobierzSlownik(DictionaryVersionInfo wersja)
        {
            // This method follows the same pattern as PobierzWszystkieSlowniki, but requests one
            // dictionary described by wersja.
            StatusOperacji.Status status = new StatusOperacji.Status(true);

            try
            {
                ISession session = NHibernateSessionManager.Instance.GetSession();

                try
                {
                    NordazoDrukiSlownikiPortTypeClient client = new NordazoDrukiSlownikiPortTypeClient();

                    try
                    {
                        string adres = client.Endpoint.Address.Uri.AbsoluteUri;

                        StatusOperacji.Status polaczenie = ConnectionChecker.Instance.CheckConnection(adres);

                        if (!polaczenie.Success)
                        {
                            status.Success = false;

                            status.Message = Messages.ConnectionErrorDictionaries;

                            // When wersja is null, only the connection message goes into Details.
                            // For example, with DictionaryId 5 Details becomes DictionaryOpenError
                            // followed by "5", a line break and then the connection message.
                            if (wersja != null)
                            {
                                status.Details = Messages.DictionaryOpenError + wersja.DictionaryId.ToString() + Environment.NewLine;
                            }

                            // The += operator works even when Details was not set above, because
                            // concatenating a null string with text gives just the text.
                            status.Details += polaczenie.Message;
                        }
                        else
                        {
                            // The version information itself is the request argument, so the
                            // service decides which dictionary and version to return.
                            DictionaryInfo slownikSerwis = client.GetDictionary(wersja);

                            if (slownikSerwis.Status)
                            {
                                // The dictionary is saved and committed only when the reply
                                // carries a dictionary; a reply with a true Status but no
                                // dictionary returns success and writes nothing.
                                ITransaction transakcja = session.BeginTransaction();

                                try
                                {
                                    if (slownikSerwis.DictionaryInfo1 != null)
                                    {
                                        // A new Slownik row is built here, so this path is meant
                                        // for dictionaries not yet stored; SprawdzIPobierzSlowniki
                                        // calls it only when no local dictionary has the same
                                        // IdSerwis.
                                        Slownik slownik = new Slownik
                                        {
                                            IdSerwis = slownikSerwis.DictionaryInfo1.DictionaryId,
                                            Name = slownikSerwis.DictionaryInfo1.DictionaryName,
                                            Type = slownikSerwis.DictionaryInfo1.DictionaryType,
                                            HeaderName = slownikSerwis.DictionaryInfo1.HeaderName,
                                            Version = slownikSerwis.DictionaryInfo1.Version
                                        };

                                        var wartosci = slownikSerwis.DictionaryInfo1.Values;

                                        for (var b = 0; b < wartosci.Length; b++)
                                        {
                                            var wartosc = wartosci[b];

                                            slownik.Values.Add(new DictionaryValue { Key = wartosc.Key, Value = wartosc.Value, Slownik = slownik });
                                        }

                                        // Save is followed by Commit in the same transaction, so
                                        // the new dictionary is written only once the whole value
                                        // loop has completed without error.
                                        session.Save(slownik);

                                        transakcja.Commit();
                                    }
                                }
                                finally
                                {
                                    if (transakcja != null)
                                    {
                                        transakcja.Dispose();
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        if (client != null)
                        {
                            ((IDisposable)client).Dispose();
                        }
                    }
                }
                finally
                {
                    if (session != null)
                    {
                        session.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                status.Success = false;

                status.Message = Messages.DictionariesUpdateError;

                if (wersja != null)
                {
                    status.Details = Messages.DictionaryOpenError + wersja.DictionaryId.ToString() + Environment.NewLine;
                }

                // ExceptionExtension.ErrorInfo supplies the details here, where
                // PobierzWszystkieSlowniki uses only ex.Message.
                status.Details += ExceptionExtension.ErrorInfo(ex);
            }

            return status;
        }

        /// <summary>
        /// Funkcja sprawdzajaca wersje oraz pobierajaca slowniki z serwisu
        /// </summary>
        /// <param name="status">status operacji</param>
        /// <param name="wszystkie">czy zaktualizowac wszystkie slowniki</param>
        /// <returns>czy byla wykonana aktualizacja</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool SprawdzIPobierzSlowniki(out StatusOperacji.Status status, bool wszystkie = false)
        {
            // The return value tells whether at least one dictionary was downloaded or updated
            // successfully, and failures go out through status. A failure after an earlier success
            // breaks the loop but still returns true.
            bool zaktualizowano = false;

            // The wait cursor is reset in the finally block at the end, so it is cleared on
            // success, failure and exception alike.
            Mouse.OverrideCursor = Cursors.Wait;

            status = new StatusOperacji.Status(true);

            try
            {
                ISession session = NHibernateSessionManager.Instance.GetSession();

                try
                {
                    IEnumerable<Slownik> slowniki = Slownik.GetList(session);

                    // With no local dictionaries, everything is downloaded. zaktualizowano stays
                    // false on this path even when the download succeeds, and only status reports
                    // the outcome.
                    if (slowniki == null || !slowniki.Any())
                    {
                        // Instance is the same shared object as this, so the call reaches the same
                        // instance.
                        status = Instance.PobierzWszystkieSlowniki();
                    }
                    else
                    {
                        // This client is used only for the update-information call. PobierzSlownik
                        // and AktualizujSlownik each open their own client and session while this
                        // outer session stays open.
                        NordazoDrukiSlownikiPortTypeClient client = new NordazoDrukiSlownikiPortTypeClient();

                        try
                        {
                            string adres = client.Endpoint.Address.Uri.AbsoluteUri;

                            StatusOperacji.Status polaczenie = ConnectionChecker.Instance.CheckConnection(adres);

                            if (!polaczenie.Success)
                            {
                                status.Success = false;

                                status.Message = Messages.ConnectionErrorDictionaries;

                                status.Details = polaczenie.Message;
                            }
                            else
                            {
                                DictionariesUpdateInfo aktualizacje = client.GetDictionariesUpdateInfo();

                                // Missing or empty update information is treated as a failure
                                // rather than as "nothing to update".
                                if (aktualizacje == null || aktualizacje.UpdateInfo == null || !aktualizacje.UpdateInfo.Any())
                                {
                                    status.Success = false;

                                    status.Message = Inne.DictionariesUpdateError;
                                }
                                else
                                {
                                    DictionaryVersionInfo[] wersje = aktualizacje.UpdateInfo;

                                    for (var id = 0; id < wersje.Length; id++)
                                    {
                                        DictionaryVersionInfo wersja = wersje[id];

                                        // Local dictionaries are matched to service entries by
                                        // service id. The list was loaded once before the loop, so
                                        // dictionaries downloaded inside the loop are not added to
                                        // it.
                                        Slownik slownik = slowniki.FirstOrDefault(x => x.IdSerwis == wersja.DictionaryId);

                                        // A service dictionary with no local counterpart is
                                        // downloaded as new.
                                        if (slownik == null)
                                        {
                                            status = Instance.PobierzSlownik(wersja);

                                            // The first failure stops the loop, so the remaining
                                            // dictionaries are not processed and status carries
                                            // that failure to the caller.
                                            if (!status.Success)
                                            {
                                                break;
                                            }

                                            zaktualizowano = true;
                                        }
                                        else if (wszystkie || slownik.Version != wersja.Version)
                                        {
                                            // This branch runs when the versions differ, or for
                                            // every known dictionary when wszystkie is true. For
                                            // example, a local Version of 3 against a service
                                            // Version of 4 triggers an update, while equal
                                            // versions with wszystkie false are skipped.
                                            status = Instance.AktualizujSlownik(wersja);

                                            if (!status.Success)
                                            {
                                                break;
                                            }

                                            zaktualizowano = true;
                                        }
                                    }
                                }
                            }
                        }
                        finally
                        {
                            if (client != null)
                            {
                                ((IDisposable)client).Dispose();
                            }
                        }
                    }
                }
                finally
                {
                    if (session != null)
                    {
                        session.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception here replaces whatever status a nested call had already returned.
                status.Success = false;
                status.Message = Inne.DictionariesUpdateError;
                status.Details = ExceptionExtension.ErrorInfo(ex);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }

            return zaktualizowano;
        }

        /// <summary>
        /// Funkcja aktualizujaca slownik
        /// </summary>
        /// <param name="wersja">slownik do aktualizacji</param>
        /// <returns>status operacji</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal StatusOperacji.Status AktualizujSlownik(DictionaryVersionInfo wersja)
        {
            // This method updates an existing dictionary in place in three phases, each with its
            // own transaction: merging values, deleting values the service no longer lists, and
            // refreshing header fields and the version.
            StatusOperacji.Status status = new StatusOperacji.Status(true);

            try
            {
                ISession session = NHibernateSessionManager.Instance.GetSession();

                try
                {
                    NordazoDrukiSlownikiPortTypeClient client = new NordazoDrukiSlownikiPortTypeClient();

                    try
                    {
                        // No connectivity check comes before this call, so a network failure
                        // surfaces as an exception handled by the outer catch.
                        DictionaryInfo slownikSerwis = client.GetDictionary(wersja);

                        // For a reply with a false Status, Details becomes "Sygnatura=<id>,
                        // Wersja=<version>", a line break, and then the service's own message.
                        if (!slownikSerwis.Status)
                        {
                            status.Success = false;

                            status.Message = Inne.DictionariesUpdateError;

                            if (wersja != null)
                            {
                                status.Details = "Sygnatura=" + wersja.DictionaryId.ToString() + ", Wersja=" + wersja.Version.ToString() + Environment.NewLine;
                            }

                            status.Details += slownikSerwis.Message;
                        }
                        else if (slownikSerwis.DictionaryInfo1 == null)
                        {
                            status.Success = false;

                            status.Message = Inne.DictionariesUpdateError;
                        }
                        else
                        {
                            // The local dictionary is looked up by the id in the service's reply,
                            // not by the id in wersja.
                            Slownik slownik = Slownik.GetDictionary(session, slownikSerwis.DictionaryInfo1.DictionaryId);

                            // Without a stored dictionary and its values there is nothing to merge
                            // into, so the method reports failure with the requested id and
                            // version.
                            if (slownik == null || slownik.Values == null)
                            {
                                status.Success = false;

                                status.Message = Inne.DictionariesUpdateError;

                                status.Details = "Sygnatura=" + wersja.DictionaryId.ToString() + ", Wersja=" + wersja.Version.ToString();
                            }
                            else
                            {
                                // Values are matched by Key. For example, with local {A:x, B:y}
                                // and a service list of {A:x, B:z, C:w}, B changes to z, C is
                                // added with its back reference set, and A is left as it is. The
                                // edits apply to entities loaded in this session, and the flushes
                                // later in this method write them.
                                ITransaction transakcjaWartosci = session.BeginTransaction();

                                try
                                {
                                    var wartosciSerwis = slownikSerwis.DictionaryInfo1.Values;

                                    for (var bm = 0; bm < wartosciSerwis.Length; bm++)
                                    {
                                        var wartoscSerwis = wartosciSerwis[bm];

                                        DictionaryValue wartosc = slownik.Values.FirstOrDefault(x => x.Key == wartoscSerwis.Key);

                                        if (wartosc == null)
                                        {
                                            slownik.Values.Add(new DictionaryValue { Key = wartoscSerwis.Key, Value = wartoscSerwis.Value, Slownik = slownik });
                                        }
                                        else if (wartosc.Value != wartoscSerwis.Value)
                                        {
                                            wartosc.Value = wartoscSerwis.Value;
                                        }
                                    }
                                }
                                finally
                                {
                                    if (transakcjaWartosci != null)
                                    {
                                        transakcjaWartosci.Dispose();
                                    }
                                }

                                ITransaction transakcjaUsuwania = session.BeginTransaction();

                                try
                                {
                                    // The candidates for removal are the keys stored locally that
                                    // the service no longer lists. ToList takes a snapshot, so
                                    // removing entries from slownik.Values inside the foreach does
                                    // not disturb the enumeration. For example, local keys {A, B,
                                    // C} against service keys {A, C} select only B.
                                    IEnumerable<DictionaryValue> usuniete = slownik.Values.ToList().Where(x => !slownikSerwis.DictionaryInfo1.Values.Any(y => y.Key == x.Key));

                                    if (usuniete != null && usuniete.Any())
                                    {
                                        // Contractors are loaded once, and only when at least one
                                        // value has to be removed.
                                        IEnumerable<Kontrahent> kontrahenci = Kontrahent.Lista(session);

                                        foreach (DictionaryValue usunieta in usuniete)
                                        {
                                            slownik.Values.Remove(usunieta);

                                            // Within one session NHibernate returns a single
                                            // instance per id, so this is the same object
                                            // contractors loaded in this session refer to. That
                                            // shared instance is what lets the ReferenceEquals
                                            // checks in OdwiazSlownik recognise references to it.
                                            DictionaryValue wartoscBazy = session.Get<DictionaryValue>(usunieta.Id);

                                            try
                                            {
                                                foreach (Kontrahent kontrahent in kontrahenci)
                                                {
                                                    // Contractors that fail validation are evicted so
                                                    // the flush below does not try to write them. Their
                                                    // references to the removed value are therefore not
                                                    // cleared.
                                                    var bledy = SessionHelper.Validate(kontrahent);

                                                    if (bledy != null && bledy.Any())
                                                    {
                                                        session.Evict(kontrahent);
                                                    }
                                                    else
                                                    {
                                                        OdwiazSlownik(kontrahent, wartoscBazy, session);
                                                    }
                                                }

                                                // The back reference is cleared only after every
                                                // contractor has been processed, because
                                                // OdwiazSlownik reads wartosc.Slownik.Type to decide
                                                // which properties to check. Clearing it earlier
                                                // would make OdwiazSlownik return without changing
                                                // anything.
                                                wartoscBazy.Slownik = null;

                                                session.Delete(wartoscBazy);

                                                // The flush writes the contractor changes and the
                                                // deletion before the commit, and the next
                                                // transaction is then opened for the following
                                                // removed value.
                                                session.Flush();

                                                transakcjaUsuwania.Commit();

                                                // The next removed value is deleted and committed in a transaction of its own.
                                                transakcjaUsuwania = session.BeginTransaction();
                                            }
                                            catch
                                            {
                                                // ignored
                                            }
                                        }
                                    }
                                }
                                finally
                                {
                                    // Only the most recently begun transaction is disposed here;
                                    // on the normal path that is the empty one opened after the
                                    // last commit.
                                    if (transakcjaUsuwania != null)
                                    {
                                        transakcjaUsuwania.Dispose();
                                    }
                                }

                                ITransaction transakcjaSlownika = session.BeginTransaction();

                                try
                                {
                                    // The stored version is set to the version that was requested,
                                    // so the next comparison in SprawdzIPobierzSlowniki treats
                                    // this dictionary as current.
                                    slownik.Version = wersja.Version;

                                    slownik.Name = slownikSerwis.DictionaryInfo1.DictionaryName;

                                    slownik.HeaderName = slownikSerwis.DictionaryInfo1.HeaderName;

                                    slownik.Type = slownikSerwis.DictionaryInfo1.DictionaryType;

                                    // This Save is committed in its own transaction after the
                                    // value phases, so header fields change only once merging and
                                    // deletion have finished.
                                    session.Save(slownik);

                                    transakcjaSlownika.Commit();
                                }
                                finally
                                {
                                    if (transakcjaSlownika != null)
                                    {
                                        transakcjaSlownika.Dispose();
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        if (client != null)
                        {
                            ((IDisposable)client).Dispose();
                        }
                    }
                }
                finally
                {
                    if (session != null)
                    {
                        session.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                status.Success = false;

                status.Message = Inne.DictionariesUpdateError;

                if (wersja != null)
                {
                    status.Details = "Sygnatura=" + wersja.DictionaryId.ToString() + ", Wersja=" + wersja.Version.ToString() + Environment.NewLine;
                }

                status.Details += ExceptionExtension.ErrorInfo(ex);
            }

            return status;
        }

        /// <summary>
        /// Funkcja do odwiazywania slownika od kontrahenta
        /// </summary>
        /// <param name="kontrahent">kontrahent</param>
        /// <param name="wartosc">slownik do odwiazania</param>
        /// <param name="session">session</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void OdwiazSlownik(BazaKontrahentowProject.Entities.Kontrahent kontrahent, DictionaryValue wartosc, ISession session)
        {
            // The method does nothing without a contractor, a value, or a value still attached to
            // its dictionary. The attached dictionary is needed because its Type decides which
            // contractor properties can hold the value.
            if (kontrahent == null || wartosc == null || wartosc.Slownik == null)
            {
                return;
            }

            // The dictionary type is stored as text and compared with the names of the
            // RodzajSlownika members, so a type matching none of them clears nothing.
            string rodzaj = wartosc.Slownik.Type;

            if (rodzaj == RodzajSlownika.TKodGminy.ToString())
            {
                // Object identity is compared, not keys, so only references to the same session
                // instance are cleared. Where a type covers both the primary and the
                // correspondence address, both are checked independently.
                if (ReferenceEquals(kontrahent.GminaSlownik, wartosc))
                {
                    kontrahent.GminaSlownik = null;
                }

                if (ReferenceEquals(kontrahent.GminaKorespondencjaSlownik, wartosc))
                {
                    kontrahent.GminaKorespondencjaSlownik = null;
                }
            }
            else if (rodzaj == RodzajSlownika.TKodKraju.ToString())
            {
                if (ReferenceEquals(kontrahent.KrajSlownik, wartosc))
                {
                    kontrahent.KrajSlownik = null;
                }

                if (ReferenceEquals(kontrahent.KrajKorespondencjaSlownik, wartosc))
                {
                    kontrahent.KrajKorespondencjaSlownik = null;
                }
            }
            else if (rodzaj == RodzajSlownika.TKodNaczUS.ToString())
            {
                if (ReferenceEquals(kontrahent.NaczelnikUrzeduSkarbowegoSlownik, wartosc))
                {
                    kontrahent.NaczelnikUrzeduSkarbowegoSlownik = null;
                }
            }
            else if (rodzaj == RodzajSlownika.TKodUS.ToString())
            {
                if (ReferenceEquals(kontrahent.UrzadSkarbowySlownik, wartosc))
                {
                    kontrahent.UrzadSkarbowySlownik = null;
                }
            }
            else if (rodzaj == RodzajSlownika.TKodWojewodztw.ToString())
            {
                if (ReferenceEquals(kontrahent.WojewodztwoSlownik, wartosc))
                {
                    kontrahent.WojewodztwoSlownik = null;
                }

                if (ReferenceEquals(kontrahent.WojewodztwoKorespondencjaSlownik, wartosc))
                {
                    kontrahent.WojewodztwoKorespondencjaSlownik = null;
                }
            }

            // The contractor is saved whether or not any property was cleared, including for
            // unrecognised types.
            session.Save(kontrahent);
        }

        /// <summary>
        /// Funkcja do ustawiania odpowiednich slownikow dla podanego kontrahenta
        /// </summary>
        /// <param name="kontrahent">kontrahent</param>
        /// <param name="session">sesja</param>
        /// <returns>status operacji</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal StatusOperacji.Status UstawSlowniki(BazaKontrahentowProject.Entities.Kontrahent kontrahent, ISession session)
        {
            // This method links one contractor's country and voivodeship fields to dictionary
            // entries. It does not save the contractor, so the caller must persist the changes
            // with the session it passed in.
            StatusOperacji.Status status = new StatusOperacji.Status(true);

            try
            {
                // A zero enum value means the field is not set and is skipped. The enum is boxed
                // into object, and UstawSlownik chooses the dictionary from its runtime type.
                if (kontrahent.Kraj != 0)
                {
                    UstawSlownik(kontrahent, kontrahent.Kraj, RodzajAdresu.ADRES_PODSTAWOWY, session);
                }

                if (kontrahent.KrajKorespondencja != 0)
                {
                    UstawSlownik(kontrahent, kontrahent.KrajKorespondencja, RodzajAdresu.ADRES_DO_KORESPONDENCJI, session);
                }

                if (kontrahent.Wojewodztwo != 0)
                {
                    UstawSlownik(kontrahent, kontrahent.Wojewodztwo, RodzajAdresu.ADRES_PODSTAWOWY, session);
                }

                if (kontrahent.WojewodztwoKorespondencja != 0)
                {
                    UstawSlownik(kontrahent, kontrahent.WojewodztwoKorespondencja, RodzajAdresu.ADRES_DO_KORESPONDENCJI, session);
                }
            }
            catch (Exception ex)
            {
                // Unlike UstawSlownikiKontrahentow, a failure in any single lookup here stops the
                // remaining lookups and is reported through the status.
                status.Success = false;

                status.Message = Inne.BladKonwertowanieSlownika;

                status.Details = ExceptionExtension.ErrorInfo(ex);
            }

            return status;
        }

        /// <summary>
        /// Funkcja do ustawiania odpowiednich slownikow dla podanych kontrahentow
        /// </summary>
        /// <returns>status operacji</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal StatusOperacji.Status UstawSlownikiKontrahentow()
        {
            // This method relinks every stored contractor, using one session and one transaction
            // that is committed after all of them are processed.
            StatusOperacji.Status status = new StatusOperacji.Status(true);

            try
            {
                ISession session = NHibernateSessionManager.Instance.GetSession();

                try
                {
                    ITransaction transakcja = session.BeginTransaction();

                    try
                    {
                        IEnumerable<Kontrahent> kontrahenci = Kontrahent.Lista(session);

                        if (kontrahenci != null && kontrahenci.Any())
                        {
                            foreach (var kontrahent in kontrahenci)
                            {
                                // Contractors that fail validation are evicted and skipped, so the
                                // commit's flush does not write them.
                                var bledy = SessionHelper.Validate(kontrahent);

                                if (bledy != null && bledy.Any())
                                {
                                    session.Evict(kontrahent);

                                    continue;
                                }

                                if (kontrahent.Kraj != 0)
                                {
                                    // Each lookup has its own catch, so a failure leaves that one
                                    // link unchanged and processing continues with the next field
                                    // and contractor.
                                    try
                                    {
                                        UstawSlownik(kontrahent, kontrahent.Kraj, RodzajAdresu.ADRES_PODSTAWOWY, session);
                                    }
                                    catch
                                    {
                                        // ignored
                                    }
                                }

                                if (kontrahent.KrajKorespondencja != 0)
                                {
                                    try
                                    {
                                        UstawSlownik(kontrahent, kontrahent.KrajKorespondencja, RodzajAdresu.ADRES_DO_KORESPONDENCJI, session);
                                    }
                                    catch
                                    {
                                        // ignored
                                    }
                                }

                                if (kontrahent.Wojewodztwo != 0)
                                {
                                    try
                                    {
                                        UstawSlownik(kontrahent, kontrahent.Wojewodztwo, RodzajAdresu.ADRES_PODSTAWOWY, session);
                                    }
                                    catch
                                    {
                                        // ignored
                                    }
                                }

                                if (kontrahent.WojewodztwoKorespondencja != 0)
                                {
                                    try
                                    {
                                        UstawSlownik(kontrahent, kontrahent.WojewodztwoKorespondencja, RodzajAdresu.ADRES_DO_KORESPONDENCJI, session);
                                    }
                                    catch
                                    {
                                        // ignored
                                    }
                                }

                                // Valid contractors are saved whether or not any link changed.
                                session.Save(kontrahent);
                            }
                        }

                        // The commit also runs when there are no contractors, which leaves nothing
                        // to write.
                        transakcja.Commit();
                    }
                    finally
                    {
                        if (transakcja != null)
                        {
                            transakcja.Dispose();
                        }
                    }
                }
                finally
                {
                    if (session != null)
                    {
                        session.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                status.Success = false;

                status.Message = Inne.BladKonwertowanieSlownika;

                // Only ex.Message goes into Details here, while UstawSlowniki uses
                // ExceptionExtension.ErrorInfo.
                status.Details = ex.Message;
            }

            return status;
        }

        /// <summary>
        /// Funkcja wyszukujaca w slowniku wartosc odpowiadajaca podanemu krajowi lub wojewodztwu i ustawiajaca ja kontrahentowi dla podanego rodzaju adresu
        /// </summary>
        /// <param name="kontrahent">kontrahent, dla ktorego ustawiany jest slownik</param>
        /// <param name="wartosc">kraj/wojewodztwo</param>
        /// <param name="rodzajAdresu">rodzaj adresu (korespondencja/standardowy)</param>
        /// <param name="session">sesja</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UstawSlownik(BazaKontrahentowProject.Entities.Kontrahent kontrahent, object wartosc, RodzajAdresu rodzajAdresu, ISession session)
        {
            // Null input leaves the contractor unchanged.
            if (kontrahent == null || wartosc == null)
            {
                return;
            }

            string nazwa = null;

            // Zero means no dictionary was chosen. A fixed service dictionary id is assigned for
            // each supported enum type, and any other type keeps zero and returns at the check
            // below.
            int idSlownika = 0;

            if (wartosc is Kraje)
            {
                idSlownika = 2;

                // The text matched for a country comes from
                // KrajEdeklaracjeAttribute.PobierzNazwaKraju.
                nazwa = KrajEdeklaracjeAttribute.PobierzNazwaKraju<object>(wartosc);
            }
            else if (wartosc is Wojewodztwa)
            {
                // The text matched for a voivodeship is the enum's description from
                // EnumToDescriptionConverter.
                EnumToDescriptionConverter konwerter = new EnumToDescriptionConverter();

                object opis = konwerter.Convert(wartosc, typeof(string), null, CultureInfo.CurrentCulture);

                if (opis != null)
                {
                    idSlownika = 6;

                    // Underscores in the description become hyphens before matching; for example,
                    // "A_B" is compared as "A-B".
                    nazwa = opis.ToString().Replace('_', '-');
                }
            }

            // An empty name or an unsupported type means there is nothing to look up.
            if (string.IsNullOrEmpty(nazwa) || idSlownika == 0)
            {
                return;
            }

            // The dictionary is loaded through the session the caller passed in, so the value
            // found belongs to that session and can later be compared by reference in
            // OdwiazSlownik.
            Slownik slownik = Slownik.GetDictionary(session, idSlownika);

            if (slownik == null || slownik.Values == null)
            {
                return;
            }

            // The comparison is case-insensitive under the invariant culture, and the first
            // matching value wins. A name with no match leaves the contractor unchanged.
            DictionaryValue wartoscSlownika = slownik.Values.FirstOrDefault(x => x.Value.ToLowerInvariant() == nazwa.ToLowerInvariant());

            if (wartoscSlownika == null)
            {
                return;
            }

            // The address kind chooses between the primary and the correspondence property; any
            // other RodzajAdresu value changes nothing.
            if (rodzajAdresu == RodzajAdresu.ADRES_PODSTAWOWY)
            {
                if (wartosc is Kraje)
                {
                    // The property is assigned only when it does not already hold this exact
                    // instance.
                    if (!ReferenceEquals(kontrahent.KrajSlownik, wartoscSlownika))
                    {
                        kontrahent.KrajSlownik = wartoscSlownika;
                    }
                }
                else if (wartosc is Wojewodztwa)
                {
                    if (!ReferenceEquals(kontrahent.WojewodztwoSlownik, wartoscSlownika))
                    {
                        kontrahent.WojewodztwoSlownik = wartoscSlownika;
                    }
                }
            }
            else if (rodzajAdresu == RodzajAdresu.ADRES_DO_KORESPONDENCJI)
            {
                if (wartosc is Kraje)
                {
                    if (!ReferenceEquals(kontrahent.KrajKorespondencjaSlownik, wartoscSlownika))
                    {
                        kontrahent.KrajKorespondencjaSlownik = wartoscSlownika;
                    }
                }
                else if (wartosc is Wojewodztwa)
                {
                    if (!ReferenceEquals(kontrahent.WojewodztwoKorespondencjaSlownik, wartoscSlownika))
                    {
                        kontrahent.WojewodztwoKorespondencjaSlownik = wartoscSlownika;
                    }
                }
            }
        }
    }
}
