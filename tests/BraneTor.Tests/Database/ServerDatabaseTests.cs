using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BazaKontrahentowProject;
using BazaKontrahentowProject.DatabaseUpdater;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Connection;
using BazaKontrahentowProject.Entities.Helpers;
using KonfiguracjaUzytkownikaProjekt;
using KonfiguracjaUzytkownikaProjekt.Enums;
using NHibernate;
using Xunit;

namespace BraneTor.Tests.Database
{
    /// <summary>
    /// The server mode on MariaDB, started by .ci/run on 127.0.0.1; host, port, user and password come from
    /// BRANETOR_TEST_MARIADB_HOST, _PORT, _USER and _PASSWORD. Each test makes and drops its own database.
    /// </summary>
    public class ServerDatabaseTests : DatabaseTestBase
    {
        /// <summary>
        /// This is the shared user-configuration singleton. Every test changes it, so Dispose has
        /// to set it back.
        /// </summary>
        private readonly KonfiguracjaBazyDanych konfiguracja = KonfiguracjaUzytkownika.Instancja.KonfiguracjaBazyDanych;
        private readonly ConnectionConfiguration polaczenie;

        public ServerDatabaseTests()
        {
            konfiguracja.ServerAdress = Environment.GetEnvironmentVariable("BRANETOR_TEST_MARIADB_HOST") ?? "127.0.0.1";
            konfiguracja.Port = int.Parse(Environment.GetEnvironmentVariable("BRANETOR_TEST_MARIADB_PORT") ?? "3306");
            konfiguracja.UserName = Environment.GetEnvironmentVariable("BRANETOR_TEST_MARIADB_USER") ?? "branetor_test";
            konfiguracja.PasswordEncrypted = Environment.GetEnvironmentVariable("BRANETOR_TEST_MARIADB_PASSWORD") ?? "branetor_test";
            // The "N" format gives 32 hex digits and 12 are kept, e.g. "branetor_test_" plus 12
            // hex characters makes 26. Each test gets its own server database.
            konfiguracja.DatabaseName = "branetor_test_" + Guid.NewGuid().ToString("N").Substring(0, 12);
            polaczenie = new ConnectionConfiguration(konfiguracja.ServerAdress, konfiguracja.UserName, konfiguracja.Port.ToString(),
                konfiguracja.PasswordEncrypted, konfiguracja.UseSsl, konfiguracja.DatabaseName);
        }

        /// <summary>
        /// The session factory is closed before the database is dropped. The type is then set back
        /// to FILE_DB so the next test on the shared configuration starts in file mode.
        /// </summary>
        public override void Dispose()
        {
            NHibernateSessionManager.Instance.CloseSessionFactory();
            DatabaseHelper.ServerDatabaseDelete(polaczenie);
            konfiguracja.DatabaseType = DatabaseTypes.FILE_DB;
            base.Dispose();
        }

        [Fact]
        public void FileDatabaseIsCopiedToANewServerDatabaseAndBackToAFile()
        {
            var kontrahent = new Kontrahent { Nazwa = "Firma", Nip = "5250000001" };
            kontrahent.Kontakty.Add(new Kontakt { Imie = "Jan", Email = "jan@example.com" });
            Assert.True(Kontrahent.SubjectSave(kontrahent).Success);
            var faktura = new Faktura { NrFaktury = "FV/1", DataWystawienia = new DateTime(2024, 3, 1) };
            new FakturaWiersz { NazwaTowaruUslugi = "Usługa" }.Faktura = faktura;
            Assert.True(FakturaHelper.FakturaNowa(faktura));
            var zestawienie = new ZestawienieJPKFA { KodFormularza = "JPK_FA", DataWytworzeniaJPK = DateTime.Now };
            Assert.True(ZestawienieJPKFAHelper.ZestawienieNowe(zestawienie, new System.Collections.ObjectModel.ObservableCollection<BazaKontrahentowProject.Proxy.FakturaProxy> { new BazaKontrahentowProject.Proxy.FakturaProxy(faktura) }));
            // The file-database factory is closed before switching to REMOTE_SERVER_DB, so the
            // manager's next session is not built from it.
            NHibernateSessionManager.Instance.CloseSessionFactory();

            bool istnieje;
            // The database must not exist yet, so that BuildNewDatabase reports it as newly
            // created.
            Assert.True(DatabaseHelper.CheckIfDatabaseExist(polaczenie, out istnieje).Success);
            Assert.False(istnieje);
            konfiguracja.DatabaseType = DatabaseTypes.REMOTE_SERVER_DB;
            ISessionFactory docelowa;
            bool utworzona;
            var status = SessionHelper.BuildNewDatabase(konfiguracja, polaczenie, out docelowa, out utworzona);
            Assert.True(status.Success, status.Message);
            Assert.True(utworzona);
            var postep = new List<int>();
            using (docelowa)
            {
                var zrodlowa = SessionHelper.CreateFileSessionFactory(WzoryDrukowUstawienia.Ustawienia.PlikBazaKontrahenciPelnaSciezka);
                // The progress callback records every reported value, and the last one must be
                // 100.
                status = SessionHelper.CopyDataBetweenSessions(DatabaseTypes.REMOTE_SERVER_DB, zrodlowa, docelowa, postep.Add);
            }
            Assert.True(status.Success, status.Message);
            Assert.Equal(100, postep.Last());

            // The session manager now works on the server database.
            Assert.True(Kontrahent.SubjectSave(new Kontrahent { Nazwa = "Druga firma" }).Success);
            using (var session = NHibernateSessionManager.Instance.GetSession())
            {
                var kontrahenci = Kontrahent.Lista(session).ToList();
                // This order is not the save order, because "Druga firma" was saved after "Firma".
                Assert.Equal(new[] { "Druga firma", "Firma" }, kontrahenci.Select(x => x.Nazwa).ToArray());
                Assert.Equal("jan@example.com", kontrahenci.Single(x => x.Nazwa == "Firma").Kontakty.Single().Email);
                Assert.Equal("FV/1", ZestawienieJPKFAHelper.Lista(session, null).Single().Faktury.Single().NrFaktury);
                Assert.Equal("Usługa", FakturaHelper.Lista(session, false, null).Single().FakturaWiersze.Single().NazwaTowaruUslugi);
            }

            var kopia = Path.Combine(Folder, "kopia.sqlite");
            status = DatabaseHelper.CreateDatabaseCopyFromServer(konfiguracja, false, kopia);
            Assert.True(status.Success, status.Message + " " + status.Details);
            using (var plik = SessionHelper.CreateFileSessionFactory(kopia))
            using (var session = plik.OpenSession())
                Assert.Equal(2, Kontrahent.CountAll(session));
        }

        [Fact]
        public void ServerDatabaseVersionIsRead()
        {
            konfiguracja.DatabaseType = DatabaseTypes.REMOTE_SERVER_DB;
            ISessionFactory docelowa;
            bool utworzona;
            // The target factory is only needed to create the database, so it is disposed at once.
            // The version is then written through the session manager.
            var status = SessionHelper.CreateSessionFactoryTargetImport(konfiguracja, polaczenie, out docelowa, out utworzona);
            Assert.True(status.Success, status.Message + " " + status.Details);
            docelowa.Dispose();
            Assert.True(SettingsHelper.DatabaseVersionUpdate(new Version(2, 5, 0, 0)).Success);
            var getter = new DatabaseVersionFromDatabaseGetter(konfiguracja);
            // With DatabaseType set to REMOTE_SERVER_DB, the getter reads from the server and not
            // from a local file.
            Assert.False(getter.DatabaseIsInLocalFile());
            Version wersja;
            Assert.True(getter.GetVersion(out wersja).Success);
            Assert.Equal(new Version(2, 5, 0, 0), wersja);
        }
    }
}
