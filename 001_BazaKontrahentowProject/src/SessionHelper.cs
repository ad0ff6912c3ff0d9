/*
 * Builds NHibernate session factories for a MySQL server database or a SQLite file database,
 * creating or updating the schema while each factory is configured, and copies the data of a fixed
 * list of entity types from one factory's database into another's. A new target is prepared by
 * CreateSessionFactoryTargetImport (server) or BuildNewFileDatabase (file), which hand back a
 * factory that has only the row-guid listener; CopyDataBetweenSessions then replicates type after
 * type through that factory. BuildSchema reads and then resets the global DatabaseNeedsToBeUpdated
 * flag, so every factory built in a run updates the schema after the first. SetValidators replaces
 * the process-wide validator engine provider, and the public Validate methods read that provider,
 * so they use the rules set up by the latest FILE or SERVER schema build.
 */
using BazaKontrahentowProject.Listeners;
using BazaKontrahentowProject.Validation.Rules;
using FluentNHibernate.Cfg;
using FluentNHibernate.Cfg.Db;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Event;
using NHibernate.Tool.hbm2ddl;
using NHibernate.Validator.Cfg;
using NHibernate.Validator.Cfg.Loquacious;
using NHibernate.Validator.Engine;
using NHibernate.Validator.Event;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WzoryDrukowUstawienia;
using Environment = NHibernate.Validator.Cfg.Environment;

namespace BazaKontrahentowProject
{
    /// <summary>
    /// klasa powoduje utworzenie bazy danych oraz sesji dla serwera baz danych MySQL
    /// </summary>
    public static class SessionHelper
    {
        /// <summary>
        /// tworzy sesję dla bazy danych, z której zostaną zaimportowane dane do wybranej bazy danych
        /// </summary>
        /// <param name="konfiguracjaBazyDanych"></param>
        /// <param name="connectionConfiguration"></param>
        /// <param name="targetSessionFactory"></param>
        /// <returns></returns>
        public static StatusOperacji.Status CreateSessionFactoryTargetImport(KonfiguracjaUzytkownikaProjekt.KonfiguracjaBazyDanych konfiguracjaBazyDanych,
            BazaKontrahentowProject.Entities.Connection.ConnectionConfiguration connectionConfiguration,
            out NHibernate.ISessionFactory targetSessionFactory, out bool databaseWasCreated)
        {
            databaseWasCreated = false;
            targetSessionFactory = null;
            //wynik prcedury
            StatusOperacji.Status retVal = new StatusOperacji.Status(true);
            try
            {
                // Only a remote server configuration is handled; for a null configuration or any
                // other database type the method returns Success with a null factory and
                // databaseWasCreated left false.
                if (konfiguracjaBazyDanych != null && konfiguracjaBazyDanych.DatabaseType == KonfiguracjaUzytkownikaProjekt.Enums.DatabaseTypes.REMOTE_SERVER_DB)
                {
                    //informacja o tym, czy baza istnieje na serwerze
                    bool databaseExistOnTarget = false;
                    //sprawdzam, czy istnieje baza macierzysta
                    retVal = DatabaseHelper.CheckIfDatabaseExist(connectionConfiguration, out databaseExistOnTarget);
                    //jeżeli wskazana baza nie istnieje - trzeba ją utworzyć
                    if (retVal.Success && !databaseExistOnTarget)
                    {
                        //tworze bazę
                        retVal = DatabaseHelper.CreateServerDatabase(konfiguracjaBazyDanych, connectionConfiguration);
                        //jeżeli bazy danych została prawidłowo utworzona, to buduję prawidłową strukturę tabel i kolumn
                        if (retVal.Success)
                            databaseWasCreated = true;
                        // The factory is built only when the database was created in this call.
                        // When the database already exists on the server, the result is Success
                        // with a null targetSessionFactory, so callers have to test the factory as
                        // well as the status.
                        if (retVal.Success)
                        {
                            string serverDatabaseConnString = DatabaseHelper.BuildConnectionString(connectionConfiguration, true);
                            //tworzę schemat bazy poprzez wykonanie sesji dla bazy danych MySQL - po utworzeniu pustej bazy danych na serwerze
                            var config = Fluently.Configure()
                               .Database(MySQLConfiguration.Standard.ConnectionString(c => c.Is(serverDatabaseConnString)))
                               .Mappings(BazaKontrahentowProject.Mappings.MappingHelper.GetMappings)
                               .ExposeConfiguration(BuildSchemaServer)
                               .BuildSessionFactory();
                            // 'config' is a full session factory, not a configuration: building it
                            // runs BuildSchemaServer, which lays out the tables and attaches the
                            // listeners and validators. That factory is used only to write the
                            // initial Settings row and is then let go; the order schema, then
                            // settings row, then import factory matters because the settings row
                            // needs the tables.
                            InitialSettingsSave(config);

                            // The factory handed back uses the import mappings and
                            // BuildSchemaImport, so inserts through it get only the row-guid
                            // listener. The BuildSchema run for the factory above set the global
                            // update flag back to true, so this build runs SchemaUpdate again
                            // against the same database.
                            targetSessionFactory = Fluently.Configure()
                                       .Database(MySQLConfiguration.Standard.ConnectionString(c => c.Is(serverDatabaseConnString)))
                                       .Mappings(BazaKontrahentowProject.Mappings.MappingHelper.GetMappingsForImport)
                                       .ExposeConfiguration(BuildSchemaImport)
                                       .BuildSessionFactory();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, from the server or from building a factory, ends up here.
                // databaseWasCreated can already be true at this point while targetSessionFactory
                // is still null, so a failed status does not mean that nothing was created on the
                // server.
                retVal.Success = false;
                retVal.Message = ex.Message;
            }
            //zwraca informację zwrotną
            return retVal;
        }

        /// <summary>
        /// docelowa metoda budująca strukturę dla bazy danych
        /// pod procedurą BuildSchemaServer oraz BuildSchemaFile tworzona jest struktura bazy danych
        /// używając narzędzia schemat exporter
        /// </summary>
        /// <param name="config"></param>
        public static void BuildSchema(Configuration config)
        {
            // Used for SQLite file databases (CreateFileSessionFactory); the FILE branch below
            // also creates the whole schema when the file is missing.
            BuildSchema(config, Enums.SchemaType.FILE);
        }
        /// <summary>
        /// dla wersji klienta - działającego z bazą MySQL
        /// </summary>
        /// <param name="config"></param>
        public static void BuildSchemaServer(Configuration config)
        {
            // Used for server databases with the full mappings; attaches the audit listeners and
            // the validators.
            BuildSchema(config, Enums.SchemaType.SERVER);
        }
        private static void BuildSchemaImport(Configuration config)
        {
            // Used for the import factories that take replicated data; only the row-guid listener
            // is attached.
            BuildSchema(config, Enums.SchemaType.IMPORT);
        }
        private static void BuildSchema(Configuration config, Enums.SchemaType schemaType)
        {
            // Mono's MarshalByRefObject has an internal member that no proxy can override; the proxy validator refuses
            // the MarshalByRefObject entities for it, although NHibernate never needs to intercept it.
            config.SetProperty(NHibernate.Cfg.Environment.UseProxyValidator, "false");
            BazaKontrahentowProject.Mappings.MappingHelper.KeepEntityPrimaryKeys(config);
            // Defaults to updating the schema when there is no user configuration instance or no
            // database section in it.
            bool databaseNeedsToBeUpdated = true;
            KonfiguracjaUzytkownikaProjekt.KonfiguracjaBazyDanych konfiguracjaBazyDanych = null;
            if (KonfiguracjaUzytkownikaProjekt.KonfiguracjaUzytkownika.Instancja != null)
            {
                konfiguracjaBazyDanych = KonfiguracjaUzytkownikaProjekt.KonfiguracjaUzytkownika.Instancja.KonfiguracjaBazyDanych;
                if (konfiguracjaBazyDanych != null)
                    databaseNeedsToBeUpdated = konfiguracjaBazyDanych.DatabaseNeedsToBeUpdated;
            }
            // Each schema type below switches on its own mix of these four flags; anything left
            // false is skipped after the switch.
            bool setupListenersAndValidators = false, guidListener = false, createDatabase = false, updateDatabase = false;
            switch (schemaType)
            {
                // Example: a missing database file gives createDatabase = true and updateDatabase
                // = false; an existing file takes updateDatabase from the global flag, so with the
                // flag false nothing is changed in the schema.
                case Enums.SchemaType.FILE:
                    //jeżeli plik nie istnieje - to muszę zbudować wszystko od początku
                    if (!File.Exists(Ustawienia.PlikBazaKontrahenciPelnaSciezka))
                        createDatabase = true;
                    else updateDatabase = databaseNeedsToBeUpdated;
                    setupListenersAndValidators = true;
                    break;
                // The server branch never runs SchemaExport; a freshly created, empty server
                // database gets its tables through SchemaUpdate, which creates the tables it finds
                // missing.
                case Enums.SchemaType.SERVER:
                    //istnieje baza danych
                    updateDatabase = databaseNeedsToBeUpdated;
                    setupListenersAndValidators = true;
                    break;
                // Import factories get no validators and no date or soft-delete listeners, only
                // RowGuidListener on insert.
                case Enums.SchemaType.IMPORT:
                    //istnieje baza danych
                    updateDatabase = databaseNeedsToBeUpdated;
                    guidListener = true;
                    break;
            }
            // Create(false, true) and Execute(false, true) both skip echoing the script and run it
            // on the database. SchemaExport.Create drops and recreates the tables, while
            // SchemaUpdate adds what is missing and leaves existing data in place, so create is
            // taken only for a new file.
            if (createDatabase)
                new SchemaExport(config).Create(false, true);
            else if (updateDatabase)
                new SchemaUpdate(config).Execute(false, true);
            //ustawiam listenery
            if (setupListenersAndValidators)
            {
                // Listeners and validators are attached after the schema step, so the DDL run
                // above does not depend on them.
                SetListeners(config);
                // ustawiam walidatory
                SetValidators(config);
            }

            // IMPORT never sets setupListenersAndValidators, so the two branches never both run
            // for one call.
            if (guidListener)
                SetGuidListener(config);

            // The flag is set back to true on the global database configuration after every build,
            // so the next BuildSchema call in the same run reads true unless something clears it
            // in between.
            if (konfiguracjaBazyDanych != null)
                konfiguracjaBazyDanych.DatabaseNeedsToBeUpdated = true;
        }
        /// <summary>
        /// listener tworzący pole guid dla nowych wpisów
        /// </summary>
        /// <param name="config"></param>
        private static void SetGuidListener(Configuration config)
        {
            // SetListeners replaces the whole pre-insert list, so this factory runs
            // RowGuidListener alone on insert and has no pre-update listeners set here.
            IPreInsertEventListener[] publisherAudit = { new RowGuidListener() };

            config.SetListeners(ListenerType.PreInsert, publisherAudit);
        }

        private static void SetListeners(Configuration config)
        {
            // The listeners run in array order on each insert: guid first, then the date listener,
            // then the soft-delete listener.
            IPreInsertEventListener[] guidAudit = { new RowGuidListener(), new DataDodaniaModyfikacjiListener(), new SoftDeleteListener() };
            config.SetListeners(ListenerType.PreInsert, guidAudit);
            // Updates run the date and soft-delete listeners but not RowGuidListener, so an
            // existing row keeps its guid.
            IPreUpdateEventListener[] dataAudit = { new DataDodaniaModyfikacjiListener(), new SoftDeleteListener() };
            config.SetListeners(ListenerType.PreUpdate, dataAudit);
        }

        private static void SetValidators(Configuration config)
        {
            // A new shared provider is installed on every FILE or SERVER build; the static
            // Environment property is process-wide, so the Validate methods below use the engine
            // from the most recent build.
            Environment.SharedEngineProvider = new NHibernateSharedEngineProvider();
            NHibernate.Validator.Cfg.Loquacious.FluentConfiguration validatorEngine = new NHibernate.Validator.Cfg.Loquacious.FluentConfiguration();
            // UseExternal takes the rules from the registered rule classes rather than from
            // attributes on the entities. AvoidingDDLConstraints keeps the rules out of the
            // generated schema, and RegisteringListeners makes NHibernate validate entities on
            // save. An entity type with no Register line here has no rules checked.
            validatorEngine
              .SetDefaultValidatorMode(ValidatorMode.UseExternal)
              .Register<KontrahentRules, BazaKontrahentowProject.Entities.Kontrahent>()
              .Register<KontrahentRelacjaRules, BazaKontrahentowProject.Entities.KontrahentRelacja>()
              .Register<KontaktRules, BazaKontrahentowProject.Entities.Kontakt>()
              .Register<KontrahentRelacjaTmpRules, BazaKontrahentowProject.Entities.Helpers.KontrahentRelacjaTmp>()
              .Register<SlownikRules, BazaKontrahentowProject.Entities.Slownik>()
              .Register<DokumentRules, BazaKontrahentowProject.Entities.Dokument>()
              .Register<DictionaryValueRules, BazaKontrahentowProject.Entities.DictionaryValue>()
              .Register<KontaktHistoriaRules, BazaKontrahentowProject.Entities.KontaktHistoria>()
              .Register<SettingsRules, BazaKontrahentowProject.Entities.Settings>()
              .Register<UsersRules, BazaKontrahentowProject.Entities.User>()
              .Register<FakturaRules, BazaKontrahentowProject.Entities.Faktura>()
              .Register<FakturaWierszRules, BazaKontrahentowProject.Entities.FakturaWiersz>()
              .Register<ZestawienieJPKFARules, BazaKontrahentowProject.Entities.ZestawienieJPKFA>()
              .Register<FakturaToZestawienieJPKFARules, BazaKontrahentowProject.Entities.FakturaToZestawienieJPKFA>()
              .Register<JPK_PKPiRRules, BazaKontrahentowProject.Entities.JPK_PKPiR>()
              .Register<PKPiRRules, BazaKontrahentowProject.Entities.PKPiR>()
              .Register<PKPiRWierszRules, BazaKontrahentowProject.Entities.PKPiRWiersz>()
              .Register<PKPiRSpisZNaturyRules, BazaKontrahentowProject.Entities.PKPiRSpisZNatury>()
              .Register<PKPiRToJPKPKPiRRules, BazaKontrahentowProject.Entities.PKPiRToJPK_PKPiR>()
              .Register<PKPiRWIerszToJPKPKPiRRules, BazaKontrahentowProject.Entities.PKPiRWierszToJPK_PKPIR>()
              .Register<EWPRules, BazaKontrahentowProject.Entities.EWP>()
              .Register<EWPToJPK_EWPRules, BazaKontrahentowProject.Entities.EWPToJPK_EWP>()
              .Register<EWPWierszRules, BazaKontrahentowProject.Entities.EWPWiersz>()
              .Register<EWPWierszToJPK_EWPRules, BazaKontrahentowProject.Entities.EWPWierszToJPK_EWP>()
              .Register<JPK_EWPRules, BazaKontrahentowProject.Entities.JPK_EWP>()
              .Register<KontrahentStatusKontaRules, BazaKontrahentowProject.Entities.KontrahentStatusKonta>()
              .Register<KontrahentStatusVatRules, BazaKontrahentowProject.Entities.KontrahentStatusVat>()
              .Register<DocumentRelatedFileRules, BazaKontrahentowProject.Entities.DocumentRelatedFile>()
              .Register<ZamowienieRules, BazaKontrahentowProject.Entities.Zamowienie>()
              .Register<ZamowienieWierszRules, BazaKontrahentowProject.Entities.ZamowienieWiersz>()
              .IntegrateWithNHibernate
              .AvoidingDDLConstraints()
              .RegisteringListeners();

            // The engine is taken from the provider just installed, configured with the rules
            // above, and then bound to this NHibernate configuration.
            ValidatorEngine nhvEngine = Environment.SharedEngineProvider.GetEngine();
            nhvEngine.Configure(validatorEngine);
            ValidatorInitializer.Initialize(config, nhvEngine);

        }
        /// <summary>
        /// metoda wykonuje walidację przekazanej encji
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public static List<InvalidValue> Validate(Object entity)
        {
            // Checks the whole entity against its registered rules with the shared engine; an
            // entity that passes gives an empty list.
            var validatorEngine = Environment.SharedEngineProvider.GetEngine();
            return validatorEngine.Validate(entity).ToList();
        }
        /// <summary>
        /// metoda wykonuje walidację na podstawie zestawu parametrów
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static List<string> Validate<T>(List<Validation.ValidationParameter> parameters)
        {
            List<string> result = new List<string>();
            // A null list makes Any() throw ArgumentNullException; an empty list, no engine or no
            // validator for T gives an empty result.
            if (parameters.Any())
            {
                var validatorEngine = Environment.SharedEngineProvider.GetEngine();
                if (validatorEngine != null)
                {
                    // The class validator for T holds the per-property constraints built from the
                    // rule class registered for T in SetValidators.
                    var validator = validatorEngine.GetValidator<T>();
                    if (validator != null)
                    {
                        foreach (var par in parameters)
                        {
                            // Passing a null constraint type checks every constraint on the
                            // property, and messages from all parameters are collected in one list
                            // in parameter order.
                            result.AddRange(SessionHelper.Validate<T>(par, validator, null));
                        }
                    }
                }
            }
            return result;
        }

        public static List<string> Validate<T>(Validation.ValidationParameter parametr)
        {
            // Wraps the single parameter in a one-element list so that the same checks and
            // empty-result rules apply.
            return SessionHelper.Validate<T>(new List<Validation.ValidationParameter> { parametr });
        }

        private static List<string> Validate<T>(Validation.ValidationParameter parametr, IClassValidator validator, Type typAtrybutu)
        {
            List<string> retVal = new List<string>();
            // Constraints are looked up by property name only; a name with no constraints gives an
            // empty result, the same as a value that passes.
            var constraints = validator.GetMemberConstraints(parametr.PropertyName);
            if (typAtrybutu != null)
                constraints = constraints.Where(x => x.GetType().Equals(typAtrybutu));
            foreach (var cons in constraints)
            {
                IValidator iValidator = null;
                // A constraint is either a validator itself or a provider of one; a constraint
                // that is neither is skipped without any message.
                iValidator = cons as IValidator;
                if (iValidator == null)
                {
                    IValidatorInstanceProvider validatorInstanceProvider = cons as IValidatorInstanceProvider;
                    if (validatorInstanceProvider != null)
                    {
                        iValidator = validatorInstanceProvider.Validator;
                    }
                }

                if (iValidator != null)
                {
                    // The value is checked alone with a null context, without the entity that
                    // would own it, so rules that need other properties of the entity cannot see
                    // them.
                    if (!iValidator.IsValid(parametr.PropertyValue, null))
                    {
                        var atr = cons as IRuleArgs;
                        // A failed check adds text only when the constraint carries a non-empty
                        // message, so an empty result does not always mean the value passed.
                        if (atr != null && !string.IsNullOrEmpty(atr.Message))
                        {
                            retVal.Add(atr.Message);
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// wykonuje replikację danych dla encji typu T
        /// </summary>
        /// <typeparam name="T">typ encji, która ma być replikowana pomiędzy sesjami</typeparam>
        /// <param name="sourceSessionFactory">sesja, która będzie źródłem danych</param>
        /// <param name="sessionTo">sesja, do której mają być wstawione nowe dane</param>
        /// <returns></returns>
        public static StatusOperacji.Status EntityReplicate<T>(ISessionFactory sourceSessionFactory, ISession sessionTo)
        {
            //wynik procedury
            StatusOperacji.Status retVal = new StatusOperacji.Status(true);
            // Ignore leaves a row untouched when the target already has one with the same
            // identifier; only Settings switches to Overwrite below.
            try
            {
                //tryb nadpisywania danych
                var replicationMode = ReplicationMode.Ignore;
                //lista wyników
                IEnumerable<T> result = null;
                //do list dodają tylko rekordy nieusunięte
                using (ISession session = sourceSessionFactory.OpenSession())
                {
                    // The type is matched exactly against the list below. A type not on the list
                    // leaves result null, nothing is copied and Success is still returned. Every
                    // branch calls ToList so the rows are read while the source session is still
                    // open, before the using block disposes it.
                    if (typeof(T) == typeof(BazaKontrahentowProject.Entities.KontrahentRelacja))
                    {
                        result = BazaKontrahentowProject.Entities.KontrahentRelacja.Lista(session).Cast<T>().ToList();
                    }
                    else if (typeof(T) == typeof(BazaKontrahentowProject.Entities.Kontrahent))
                    {
                        result = BazaKontrahentowProject.Entities.Kontrahent.ListAll(session).Cast<T>().ToList();
                    }
                    else if (typeof(T) == typeof(BazaKontrahentowProject.Entities.KontrahentStatusKonta))
                    {
                        result = BazaKontrahentowProject.Entities.KontrahentStatusKonta.ListAll(session).Cast<T>().ToList();
                    }
                    else if (typeof(T) == typeof(BazaKontrahentowProject.Entities.KontrahentStatusVat))
                    {
                        result = BazaKontrahentowProject.Entities.KontrahentStatusVat.ListAll(session).Cast<T>().ToList();
                    }
                    else if (typeof(T) == typeof(BazaKontrahentowProject.Entities.Kontakt))
                    {
                        result = BazaKontrahentowProject.Entities.Kontakt.Lista(session).Cast<T>().ToList();
                    }
                    else if (typeof(T) == typeof(BazaKontrahentowProject.Entities.KontaktHistoria))
                    {
                        result = BazaKontrahentowProject.Entities.KontaktHistoria.Lista(session).Cast<T>().ToList();
                    }
                    else if (typeof(T) == typeof(BazaKontrahentowProject.Entities.Settings))
                    {
                        // Settings is read as a single record. If there is none, result stays null
                        // and no Settings row is copied.
                        // The copied record replaces the settings row that a new target database was given.
                        replicationMode = ReplicationMode.Overwrite;
                        if (BazaKontrahentowProject.Entities.Settings.GetSettings(session) != null)
                            result = new List<BazaKontrahentowProject.Entities.Settings> { BazaKontrahentowProject.Entities.Settings.GetSettings(session) } as IEnumerable<T>;
                    }
                    else if (typeof(T) == typeof(BazaKontrahentowProject.Entities.Dokument))
                    {
                        result = BazaKontrahentowProject.Entities.Dokument.GetAll(session).Cast<T>().ToList();
                    }
                    else if (typeof(T) == typeof(BazaKontrahentowProject.Entities.Slownik))
                    {
                        result = BazaKontrahentowProject.Entities.Slownik.GetList(session).Cast<T>().ToList();
                    }
                    else if (typeof(T) == typeof(BazaKontrahentowProject.Entities.DictionaryValue))
                    {
                        result = BazaKontrahentowProject.Entities.DictionaryValue.GetDictionaryValues(session).Cast<T>().ToList();
                    }
                    else if (typeof(T) == typeof(BazaKontrahentowProject.Entities.User))
                    {
                        result = BazaKontrahentowProject.Entities.User.GetAll(session).Cast<T>().ToList();
                    }
                    else if (typeof(T) == typeof(BazaKontrahentowProject.Entities.Faktura))
                    {
                        result = BazaKontrahentowProject.Entities.Helpers.FakturaHelper.Lista(session, false, null).Cast<T>().ToList();
                    }
                    else if (typeof(T) == typeof(BazaKontrahentowProject.Entities.FakturaWiersz))
                    {
                        result = BazaKontrahentowProject.Entities.FakturaWiersz.GetAll(session).Cast<T>().ToList();
                    }
                    else if (typeof(T) == typeof(BazaKontrahentowProject.Entities.Zamowienie))
                    {
                        result = BazaKontrahentowProject.Entities.Zamowienie.GetAll(session).Cast<T>().ToList();
                    }
                    else if (typeof(T) == typeof(BazaKontrahentowProject.Entities.ZamowienieWiersz))
                    {
                        result = BazaKontrahentowProject.Entities.ZamowienieWiersz.GetAll(session).Cast<T>().ToList();
                    }
                    else if (typeof(T) == typeof(BazaKontrahentowProject.Entities.ZestawienieJPKFA))
                    {
                        result = BazaKontrahentowProject.Entities.Helpers.ZestawienieJPKFAHelper.Lista(session, null).Cast<T>().ToList();
                    }
                    else if (typeof(T) == typeof(BazaKontrahentowProject.Entities.FakturaToZestawienieJPKFA))
                    {
                        result = BazaKontrahentowProject.Entities.FakturaToZestawienieJPKFA.ListAll(session).Cast<T>().ToList();
                    }
                    else if (typeof(T) == typeof(BazaKontrahentowProject.Entities.PKPiR))
                    {
                        result = BazaKontrahentowProject.Entities.PKPiR.ListAll(session).Cast<T>().ToList();
                    }
                    else if (typeof(T) == typeof(BazaKontrahentowProject.Entities.PKPiRWiersz))
                    {
                        result = BazaKontrahentowProject.Entities.PKPiRWiersz.ListAll(session).Cast<T>().ToList();
                    }
                    else if (typeof(T) == typeof(BazaKontrahentowProject.Entities.JPK_PKPiR))
                    {
                        result = BazaKontrahentowProject.Entities.JPK_PKPiR.ListAll(session).Cast<T>().ToList();
                    }
                    else if (typeof(T) == typeof(BazaKontrahentowProject.Entities.PKPiRToJPK_PKPiR))
                    {
                        result = BazaKontrahentowProject.Entities.PKPiRToJPK_PKPiR.ListAll(session).Cast<T>().ToList();
                    }
                    else if (typeof(T) == typeof(BazaKontrahentowProject.Entities.PKPiRSpisZNatury))
                    {
                        result = BazaKontrahentowProject.Entities.PKPiRSpisZNatury.ListAll(session).Cast<T>().ToList();
                    }
                    else if (typeof(T) == typeof(BazaKontrahentowProject.Entities.PKPiRWierszToJPK_PKPIR))
                    {
                        result = BazaKontrahentowProject.Entities.PKPiRWierszToJPK_PKPIR.ListAll(session).Cast<T>().ToList();
                    }
                    else if (typeof(T) == typeof(BazaKontrahentowProject.Entities.EWP))
                    {
                        result = BazaKontrahentowProject.Entities.EWP.ListAll(session).Cast<T>().ToList();
                    }
                    else if (typeof(T) == typeof(BazaKontrahentowProject.Entities.EWPToJPK_EWP))
                    {
                        result = BazaKontrahentowProject.Entities.EWPToJPK_EWP.ListAll(session).Cast<T>().ToList();
                    }
                    else if (typeof(T) == typeof(BazaKontrahentowProject.Entities.EWPWiersz))
                    {
                        result = BazaKontrahentowProject.Entities.EWPWiersz.ListAll(session).Cast<T>().ToList();
                    }
                    else if (typeof(T) == typeof(BazaKontrahentowProject.Entities.EWPWierszToJPK_EWP))
                    {
                        result = BazaKontrahentowProject.Entities.EWPWierszToJPK_EWP.ListAll(session).Cast<T>().ToList();
                    }
                    else if (typeof(T) == typeof(BazaKontrahentowProject.Entities.JPK_EWP))
                    {
                        result = BazaKontrahentowProject.Entities.JPK_EWP.ListAll(session).Cast<T>().ToList();
                    }
                    else if (typeof(T) == typeof(BazaKontrahentowProject.Entities.DocumentRelatedFile))
                    {
                        result = BazaKontrahentowProject.Entities.DocumentRelatedFile.ListAll(session).Cast<T>().ToList();
                    }
                }
                //dopisuje obiekty do sesji 'to'
                if (result != null)
                {
                    // Replicate writes each entity into the target session under the identifier it
                    // had in the source, using the mode chosen above; the writes are committed by
                    // the caller's transaction.
                    foreach (var item in result)
                    {
                        //dla każdej encji wykonuje procedurę replikacji
                        sessionTo.Replicate(item, replicationMode);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure reading the source or replicating any row gives Success false with the
                // exception text; rows replicated before the failure are still in the target
                // session but uncommitted.
                retVal.Success = false;
                retVal.Message = ex.Message;
            }
            return retVal;
        }

        /// <summary>
        /// procedura służy do kopiowania danych pomiędzy sesjami
        /// służy do prenoszenia danych ze starej bazy danych do nowej
        /// po upgradzie wersji
        /// </summary>
        /// <param name="sourceSessionFactory"></param>
        /// <param name="targetSessionFactory"></param>
        /// <returns></returns>
        public static StatusOperacji.Status CopyDataBetweenSessions(KonfiguracjaUzytkownikaProjekt.Enums.DatabaseTypes targetDatabaseType, ISessionFactory sourceSessionFactory, ISessionFactory targetSessionFactory, Action<int> reportProgress)
        {
            int numberOfEntities = 0;
            try
            {
                // Statistics can throw or report no entity names; either way the count stays 0 and
                // the fallback below is used as the progress divisor.
                numberOfEntities = sourceSessionFactory.Statistics.EntityNames.Count();
            }
            catch { }
            // Example: with the fallback 28 the first committed step reports 100 * 1 / 28 = 3, the
            // second 7.
            if (numberOfEntities == 0)
                numberOfEntities = 28;
            int progress = 0;
            //wynik procedury
            StatusOperacji.Status retVal = new StatusOperacji.Status(true);
            try
            {
                // One target session serves all steps; each entity type gets its own transaction
                // inside it.
                using (ISession targetSession = targetSessionFactory.OpenSession())
                {
                    if (targetDatabaseType == KonfiguracjaUzytkownikaProjekt.Enums.DatabaseTypes.REMOTE_SERVER_DB)
                    {
                        // On a MySQL target FOREIGN_KEY_CHECKS=0 lets rows be inserted before the
                        // rows they reference, so the copying order below does not have to follow
                        // the references.
                        var identityTable = targetSession.CreateSQLQuery("SET FOREIGN_KEY_CHECKS=0;");
                        int results = identityTable.ExecuteUpdate();
                    }
                    // The first step always runs; every later step runs only while the previous
                    // status is Success, so the first failure stops the chain and its status and
                    // message are what the method returns.
                    using (ITransaction transaction = targetSession.BeginTransaction())
                    {
                        retVal = EntityReplicate<Entities.Kontrahent>(sourceSessionFactory, targetSession);
                        CommitTransaction(retVal, transaction, reportProgress, numberOfEntities, ref progress);
                    }
                    if (retVal.Success)
                        using (ITransaction transaction = targetSession.BeginTransaction())
                        {
                            retVal = EntityReplicate<Entities.KontrahentStatusKonta>(sourceSessionFactory, targetSession);
                            CommitTransaction(retVal, transaction, reportProgress, numberOfEntities, ref progress);
                        }
                    if (retVal.Success)
                        using (ITransaction transaction = targetSession.BeginTransaction())
                        {
                            retVal = EntityReplicate<Entities.KontrahentStatusVat>(sourceSessionFactory, targetSession);
                            CommitTransaction(retVal, transaction, reportProgress, numberOfEntities, ref progress);
                        }
                    if (retVal.Success)
                        using (ITransaction transaction = targetSession.BeginTransaction())
                        {
                            retVal = EntityReplicate<Entities.KontrahentRelacja>(sourceSessionFactory, targetSession);
                            CommitTransaction(retVal, transaction, reportProgress, numberOfEntities, ref progress);
                        }
                    if (retVal.Success)
                        using (ITransaction transaction = targetSession.BeginTransaction())
                        {
                            retVal = EntityReplicate<Entities.Kontakt>(sourceSessionFactory, targetSession);
                            CommitTransaction(retVal, transaction, reportProgress, numberOfEntities, ref progress);
                        }
                    if (retVal.Success)
                        using (ITransaction transaction = targetSession.BeginTransaction())
                        {
                            retVal = EntityReplicate<Entities.KontaktHistoria>(sourceSessionFactory, targetSession);
                            CommitTransaction(retVal, transaction, reportProgress, numberOfEntities, ref progress);
                        }
                    if (retVal.Success)
                        using (ITransaction transaction = targetSession.BeginTransaction())
                        {
                            // Settings is copied in Overwrite mode by EntityReplicate, which is
                            // the only step here whose rows can replace rows already in the
                            // target.
                            retVal = EntityReplicate<Entities.Settings>(sourceSessionFactory, targetSession);
                            CommitTransaction(retVal, transaction, reportProgress, numberOfEntities, ref progress);
                        }
                    if (retVal.Success)
                        using (ITransaction transaction = targetSession.BeginTransaction())
                        {
                            retVal = EntityReplicate<Entities.Dokument>(sourceSessionFactory, targetSession);
                            CommitTransaction(retVal, transaction, reportProgress, numberOfEntities, ref progress);
                        }
                    if (retVal.Success)
                        using (ITransaction transaction = targetSession.BeginTransaction())
                        {
                            retVal = EntityReplicate<Entities.Slownik>(sourceSessionFactory, targetSession);
                            CommitTransaction(retVal, transaction, reportProgress, numberOfEntities, ref progress);
                        }
                    if (retVal.Success)
                        using (ITransaction transaction = targetSession.BeginTransaction())
                        {
                            retVal = EntityReplicate<Entities.DictionaryValue>(sourceSessionFactory, targetSession);
                            CommitTransaction(retVal, transaction, reportProgress, numberOfEntities, ref progress);
                        }
                    if (retVal.Success)
                        using (ITransaction transaction = targetSession.BeginTransaction())
                        {
                            retVal = EntityReplicate<Entities.User>(sourceSessionFactory, targetSession);
                            CommitTransaction(retVal, transaction, reportProgress, numberOfEntities, ref progress);
                        }
                    if (retVal.Success)
                        using (ITransaction transaction = targetSession.BeginTransaction())
                        {
                            retVal = EntityReplicate<Entities.ZestawienieJPKFA>(sourceSessionFactory, targetSession);
                            CommitTransaction(retVal, transaction, reportProgress, numberOfEntities, ref progress);
                        }
                    if (retVal.Success)
                        using (ITransaction transaction = targetSession.BeginTransaction())
                        {
                            // ZestawienieJPKFA and Faktura are both copied before
                            // FakturaToZestawienieJPKFA, and Zamowienie before ZamowienieWiersz.
                            retVal = EntityReplicate<Entities.Faktura>(sourceSessionFactory, targetSession);
                            CommitTransaction(retVal, transaction, reportProgress, numberOfEntities, ref progress);
                        }
                    if (retVal.Success)
                        using (ITransaction transaction = targetSession.BeginTransaction())
                        {
                            retVal = EntityReplicate<Entities.FakturaWiersz>(sourceSessionFactory, targetSession);
                            CommitTransaction(retVal, transaction, reportProgress, numberOfEntities, ref progress);
                        }
                    if (retVal.Success)
                        using (ITransaction transaction = targetSession.BeginTransaction())
                        {
                            retVal = EntityReplicate<Entities.Zamowienie>(sourceSessionFactory, targetSession);
                            CommitTransaction(retVal, transaction, reportProgress, numberOfEntities, ref progress);
                        }
                    if (retVal.Success)
                        using (ITransaction transaction = targetSession.BeginTransaction())
                        {
                            retVal = EntityReplicate<Entities.ZamowienieWiersz>(sourceSessionFactory, targetSession);
                            CommitTransaction(retVal, transaction, reportProgress, numberOfEntities, ref progress);
                        }

                    if (retVal.Success)
                        using (ITransaction transaction = targetSession.BeginTransaction())
                        {
                            retVal = EntityReplicate<Entities.FakturaToZestawienieJPKFA>(sourceSessionFactory, targetSession);
                            CommitTransaction(retVal, transaction, reportProgress, numberOfEntities, ref progress);
                        }
                    if (retVal.Success)
                        using (ITransaction transaction = targetSession.BeginTransaction())
                        {
                            retVal = EntityReplicate<Entities.JPK_PKPiR>(sourceSessionFactory, targetSession);
                            CommitTransaction(retVal, transaction, reportProgress, numberOfEntities, ref progress);
                        }
                    if (retVal.Success)
                        using (ITransaction transaction = targetSession.BeginTransaction())
                        {
                            retVal = EntityReplicate<Entities.PKPiR>(sourceSessionFactory, targetSession);
                            CommitTransaction(retVal, transaction, reportProgress, numberOfEntities, ref progress);
                        }
                    if (retVal.Success)
                        using (ITransaction transaction = targetSession.BeginTransaction())
                        {
                            retVal = EntityReplicate<Entities.PKPiRSpisZNatury>(sourceSessionFactory, targetSession);
                            CommitTransaction(retVal, transaction, reportProgress, numberOfEntities, ref progress);
                        }
                    if (retVal.Success)
                        using (ITransaction transaction = targetSession.BeginTransaction())
                        {
                            retVal = EntityReplicate<Entities.PKPiRToJPK_PKPiR>(sourceSessionFactory, targetSession);
                            CommitTransaction(retVal, transaction, reportProgress, numberOfEntities, ref progress);
                        }
                    if (retVal.Success)
                        using (ITransaction transaction = targetSession.BeginTransaction())
                        {
                            retVal = EntityReplicate<Entities.PKPiRWiersz>(sourceSessionFactory, targetSession);
                            CommitTransaction(retVal, transaction, reportProgress, numberOfEntities, ref progress);
                        }
                    if (retVal.Success)
                        using (ITransaction transaction = targetSession.BeginTransaction())
                        {
                            retVal = EntityReplicate<Entities.PKPiRWierszToJPK_PKPIR>(sourceSessionFactory, targetSession);
                            CommitTransaction(retVal, transaction, reportProgress, numberOfEntities, ref progress);
                        }
                    if (retVal.Success)
                        using (ITransaction transaction = targetSession.BeginTransaction())
                        {
                            retVal = EntityReplicate<Entities.EWP>(sourceSessionFactory, targetSession);
                            CommitTransaction(retVal, transaction, reportProgress, numberOfEntities, ref progress);
                        }
                    if (retVal.Success)
                        using (ITransaction transaction = targetSession.BeginTransaction())
                        {
                            retVal = EntityReplicate<Entities.EWPToJPK_EWP>(sourceSessionFactory, targetSession);
                            CommitTransaction(retVal, transaction, reportProgress, numberOfEntities, ref progress);
                        }
                    if (retVal.Success)
                        using (ITransaction transaction = targetSession.BeginTransaction())
                        {
                            retVal = EntityReplicate<Entities.EWPWiersz>(sourceSessionFactory, targetSession);
                            CommitTransaction(retVal, transaction, reportProgress, numberOfEntities, ref progress);
                        }
                    if (retVal.Success)
                        using (ITransaction transaction = targetSession.BeginTransaction())
                        {
                            retVal = EntityReplicate<Entities.EWPWierszToJPK_EWP>(sourceSessionFactory, targetSession);
                            CommitTransaction(retVal, transaction, reportProgress, numberOfEntities, ref progress);
                        }
                    if (retVal.Success)
                        using (ITransaction transaction = targetSession.BeginTransaction())
                        {
                            retVal = EntityReplicate<Entities.JPK_EWP>(sourceSessionFactory, targetSession);
                            CommitTransaction(retVal, transaction, reportProgress, numberOfEntities, ref progress);
                        }
                    if (retVal.Success)
                        using (ITransaction transaction = targetSession.BeginTransaction())
                        {
                            retVal = EntityReplicate<Entities.DocumentRelatedFile>(sourceSessionFactory, targetSession);
                            CommitTransaction(retVal, transaction, reportProgress, numberOfEntities, ref progress);
                        }

                    // Switches the MySQL checks back on at the end of the copy; if an exception
                    // leaves the using block early, this statement is not reached.
                    if (targetDatabaseType == KonfiguracjaUzytkownikaProjekt.Enums.DatabaseTypes.REMOTE_SERVER_DB)
                    {
                        var identityTable = targetSession.CreateSQLQuery("SET FOREIGN_KEY_CHECKS=1;");
                        int results = identityTable.ExecuteUpdate();
                    }
                }
                // Closes the caller's source factory after a copy that threw no exception, so it
                // cannot open sessions afterwards; after an exception it stays open.
                sourceSessionFactory.Close();
            }
            catch (Exception ex)
            {
                retVal.Success = false;
                retVal.Message = ex.Message;
            }
            //zwraca informację zwrotną
            return retVal;
        }

        private static void CommitTransaction(StatusOperacji.Status status, ITransaction transaction, Action<int> reportProgress, int numberOfEntities, ref int progress)
        {
            // A failed status skips Commit, and disposing the uncommitted transaction in the
            // caller's using block rolls the step back. On success progress is incremented before
            // it is used, and integer division truncates: with 30 entity names the third commit
            // reports 100 * 3 / 30 = 10.
            if (status.Success)
            {
                transaction.Commit();
                //Przekazanie informacji o postępie
                if (reportProgress != null)
                    reportProgress((100 * ++progress) / numberOfEntities);
            }
        }

        public static StatusOperacji.Status BuildNewDatabase(KonfiguracjaUzytkownikaProjekt.KonfiguracjaBazyDanych konfiguracjaDocelowejBazyDanych,
            BazaKontrahentowProject.Entities.Connection.ConnectionConfiguration connectionConfiguration, out ISessionFactory targetSessionFactory, out bool databaseWasCreated)
        {
            // Same inputs, results and null-factory cases as CreateSessionFactoryTargetImport.
            return CreateSessionFactoryTargetImport(konfiguracjaDocelowejBazyDanych, connectionConfiguration, out targetSessionFactory, out databaseWasCreated);
        }

        /// <summary>
        /// Zapisuje w nowo utworzonej bazie wiersz ustawień z wersją nowej bazy (SettingsHelper.InitialDatabaseVersion),
        /// którą aktualizator bazy przy starcie uznaje za tę samą wersję.
        /// </summary>
        public static void InitialSettingsSave(ISessionFactory sessionFactory)
        {
            // Opens its own session and transaction on the factory passed in, so the save goes
            // through that factory's listeners and validators.
            using (ISession session = sessionFactory.OpenSession())
            using (ITransaction transaction = session.BeginTransaction())
            {
                // Only DatabaseVersion is set on the new row; every other field keeps its default
                // value.
                session.Save(new Entities.Settings { DatabaseVersion = Entities.Helpers.SettingsHelper.InitialDatabaseVersion.ToString() });
                transaction.Commit();
            }
        }

        public static StatusOperacji.Status BuildNewFileDatabase(string filePath, out ISessionFactory targetSessionFactory)
        {
            targetSessionFactory = null;
            StatusOperacji.Status retValue = new StatusOperacji.Status(true);
            try
            {
                targetSessionFactory = InitializeSessionFactory(filePath);
                // SQLite accepts a change of auto_vacuum only before any table exists in the
                // database, so this must run before CreateFileSessionFactory builds the schema.
                var identityTable = targetSessionFactory.OpenSession().CreateSQLQuery("PRAGMA auto_vacuum=FULL");
                int results = identityTable.ExecuteUpdate();
                // The returned factory is not kept; the call is made for the FILE schema step that
                // runs while it is built.
                CreateFileSessionFactory(filePath);
                // The factory handed back uses the import mappings and only the row-guid listener,
                // ready for CopyDataBetweenSessions.
                targetSessionFactory = CreateFileSessionFactoryForImport(filePath);
            }
            catch (Exception ex)
            {
                // Any failure leaves Success false with the message; targetSessionFactory may
                // already hold the bare factory from the first step rather than null.
                retValue.Message = ex.Message;
                retValue.Success = false;
            }
            return retValue;
        }

        public static ISessionFactory CreateSessionFactoryServerDatabase(BazaKontrahentowProject.Entities.Connection.ConnectionConfiguration connectionConfiguration)
        {
            // Unlike CreateSessionFactoryTargetImport this neither checks for nor creates the
            // database; it only builds the full-mapping factory, updating the schema when the
            // global flag is set and attaching listeners and validators.
            string serverDatabaseConnString = DatabaseHelper.BuildConnectionString(connectionConfiguration, true);
            //tworzę schemat bazy poprzez wykonanie sesji dla bazy danych MySQL - po utworzeniu pustej bazy danych na serwerze
            return Fluently.Configure()
                .Database(MySQLConfiguration.Standard.ConnectionString(c => c.Is(serverDatabaseConnString)))
                .Mappings(BazaKontrahentowProject.Mappings.MappingHelper.GetMappings)
                .ExposeConfiguration(BuildSchemaServer)
                .BuildSessionFactory();
        }

        public static ISessionFactory InitializeSessionFactory(string filePath)
        {
            // No mappings and no schema step: the factory only opens connections to the file and
            // is used here for raw SQL.
            return Fluently.Configure().Database(Drivers.MicrosoftDataSqliteDriver.Configure(SQLiteConfiguration.Standard, filePath)).BuildSessionFactory();
        }

        public static ISessionFactory CreateFileSessionFactory(string filePath)
        {
            // Full mappings with the FILE schema step: a missing file gets the whole schema
            // created, and the factory gets the audit listeners and the validators.
            return Fluently.Configure().Database(Drivers.MicrosoftDataSqliteDriver.Configure(SQLiteConfiguration.Standard, filePath))
                .Mappings(BazaKontrahentowProject.Mappings.MappingHelper.GetMappings).ExposeConfiguration(BuildSchema).BuildSessionFactory();
        }

        public static ISessionFactory CreateFileSessionFactoryForImport(string filePath)
        {
            // Import mappings with the IMPORT schema step, so inserts through this factory get
            // only the row-guid listener and no validation.
            return Fluently.Configure().Database(Drivers.MicrosoftDataSqliteDriver.Configure(SQLiteConfiguration.Standard, filePath))
                .Mappings(BazaKontrahentowProject.Mappings.MappingHelper.GetMappingsForImport).ExposeConfiguration(BuildSchemaImport).BuildSessionFactory();
        }
    }
}
