using System;
using System.IO;
using BazaKontrahentowProject;
using BazaKontrahentowProject.DatabaseUpdater;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;
using BazaKontrahentowProject.Enums;
using KonfiguracjaUzytkownikaProjekt;
using KonfiguracjaUzytkownikaProjekt.Enums;
using NHibernate;
using Nordazo.ExternalTasksRunner.DatabaseUpdater;
using StatusOperacji;
using WzoryDrukowUstawienia;
using Xunit;

namespace BraneTor.Tests.Database
{
    /// <summary>
    /// A machine with no contractor database (DatabaseTestBase: an empty user-settings folder): the start's check
    /// (006 DatabaseUpdater and 019's runner both decide on SettingsHelper.DatabaseVersionsCompare), the database
    /// that the updater's silent record or the session factory makes, and a new server database.
    /// </summary>
    public class FirstStartDatabaseTests : DatabaseTestBase
    {
        private readonly KonfiguracjaBazyDanych konfiguracja = KonfiguracjaUzytkownika.Instancja.KonfiguracjaBazyDanych;

        /// <summary>
        /// Fails the test on an unsuccessful status and returns only the difference. The two
        /// versions come back through the out parameters.
        /// </summary>
        private static DatabaseVersionDifference Compare(KonfiguracjaBazyDanych konfiguracjaBazy, out Version wersjaBiblioteki, out Version wersjaBazy)
        {
            DatabaseVersionDifference roznica;
            bool doAktualizacji;
            Status status = SettingsHelper.DatabaseVersionsCompare(new DatabaseVersionFromAssemblyGetter(), new DatabaseVersionFromDatabaseGetter(konfiguracjaBazy),
                out roznica, out wersjaBiblioteki, out wersjaBazy, out doAktualizacji);
            Assert.True(status.Success, status.Message + " " + status.Details);
            return roznica;
        }

        [Fact]
        public void FirstStartMakesTheFileDatabaseAtTheNewDatabasesVersionAndTheNextStartFindsIt()
        {
            Version wersjaBiblioteki, wersjaBazy;
            // With no database file yet, the comparison is still SAME, and the assembly version
            // equals InitialDatabaseVersion.
            Assert.Equal(DatabaseVersionDifference.SAME, Compare(konfiguracja, out wersjaBiblioteki, out wersjaBazy));
            // The updater's SAME branch for a new database: the version is recorded silently.
            Assert.Equal(SettingsHelper.InitialDatabaseVersion, wersjaBiblioteki);
            // This records the version silently, as the updater's SAME branch does for a new
            // database.
            Assert.True(SettingsHelper.DatabaseVersionUpdate(wersjaBiblioteki).Success);

            using (var session = NHibernateSessionManager.Instance.GetSession())
            {
                Assert.Equal(0, Kontrahent.CountAll(session));
                Assert.Equal(SettingsHelper.InitialDatabaseVersion.ToString(), session.QueryOver<Settings>().SingleOrDefault().DatabaseVersion);
            }
            // Closing the factory makes the next comparison read from the file, as the next start
            // would.
            NHibernateSessionManager.Instance.CloseSessionFactory();
            Assert.Equal(DatabaseVersionDifference.SAME, Compare(konfiguracja, out wersjaBiblioteki, out wersjaBazy));
            Assert.Equal(SettingsHelper.InitialDatabaseVersion, wersjaBazy);
        }

        [Fact]
        public void FileDatabaseMadeByTheSessionFactoryHasTheNewDatabasesVersion()
        {
            // Merely opening a session creates the file database, which must already carry the
            // initial version.
            using (NHibernateSessionManager.Instance.GetSession()) { }
            Version wersjaBiblioteki, wersjaBazy;
            Assert.Equal(DatabaseVersionDifference.SAME, Compare(konfiguracja, out wersjaBiblioteki, out wersjaBazy));
            Assert.Equal(SettingsHelper.InitialDatabaseVersion, wersjaBazy);
        }

        [Fact]
        public void ReadingTheVersionOfAMissingFileMakesNoFile()
        {
            string wersja;
            // Reading the version of a missing file fails. The start check still allows running,
            // and neither step creates the file.
            Assert.False(DatabaseHelper.GetDatabaseVersion(out wersja, konfiguracja).Success);
            bool mozna;
            var sprawdzenie = new DatabaseUpdaterAllowingToRunOnlyWithoutUpdating(konfiguracja, new DatabaseVersionFromAssemblyGetter(), new DatabaseVersionFromDatabaseGetter(konfiguracja));
            Assert.True(sprawdzenie.DatabaseVersionsUpdateCheck(out mozna).Success);
            Assert.True(mozna);
            Assert.False(File.Exists(Ustawienia.PlikBazaKontrahenciPelnaSciezka));
        }

        /// <summary>
        /// WindowConnectionCreator's new server database (SessionHelper.BuildNewDatabase), on MariaDB as
        /// ServerDatabaseTests reaches it: alone, and with the file database copied into it.
        /// </summary>
        [Fact]
        public void NewServerDatabaseHasTheNewDatabasesVersionOrTheCopiedSettings()
        {
            // A server database with a random name is used. The finally block drops it even when
            // an assertion fails.
            var serwer = NewTestServerConfiguration();
            var polaczenie = DatabaseHelper.ConnectionConfigurationGet(serwer);
            ISessionFactory docelowa;
            bool utworzona;
            try
            {
                Assert.True(SessionHelper.BuildNewDatabase(serwer, polaczenie, out docelowa, out utworzona).Success);
                docelowa.Dispose();
                Version wersjaBiblioteki, wersjaBazy;
                Assert.Equal(DatabaseVersionDifference.SAME, Compare(serwer, out wersjaBiblioteki, out wersjaBazy));
                Assert.Equal(SettingsHelper.InitialDatabaseVersion, wersjaBazy);

                // The first server database is dropped and rebuilt so that the second one receives
                // the copied file data.
                Assert.True(DatabaseHelper.ServerDatabaseDelete(polaczenie).Success);
                // The value 1 is written into the file database, then the factory is closed. The
                // copy has to bring exactly this value into the server's Settings.
                Assert.True(SettingsHelper.ConvertedToNewDictionaryValuesV1Set(1).Success);
                NHibernateSessionManager.Instance.CloseSessionFactory();
                Assert.True(SessionHelper.BuildNewDatabase(serwer, polaczenie, out docelowa, out utworzona).Success);
                using (docelowa)
                    Assert.True(SessionHelper.CopyDataBetweenSessions(DatabaseTypes.REMOTE_SERVER_DB,
                        SessionHelper.CreateFileSessionFactory(Ustawienia.PlikBazaKontrahenciPelnaSciezka), docelowa, null).Success);
                using (var fabryka = SessionHelper.CreateSessionFactoryServerDatabase(polaczenie))
                using (var session = fabryka.OpenSession())
                    Assert.Equal(1, session.QueryOver<Settings>().SingleOrDefault().ConvertedToNewDictionaryValuesV1);
            }
            finally
            {
                DatabaseHelper.ServerDatabaseDelete(polaczenie);
            }
        }
    }
}
