/*
 * Each test drives the database windows' steps through the classes those windows call, on the test
 * base's file database and folder. The upgrade test moves the stored version back, runs the
 * file-database scripts and records the target version. The copy test makes two backups on one
 * day. The download test builds a server database, fills it through its own session factory,
 * copies it into a file database, packs it and imports it. Every test checks the outcome through
 * the session manager or by unpacking the backup.
 */
using System;
using System.IO;
using System.Linq;
using BazaKontrahentowProject;
using BazaKontrahentowProject.DatabaseUpdater;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Connection;
using BazaKontrahentowProject.Entities.DatabaseUpdate;
using BazaKontrahentowProject.Entities.Helpers;
using BazaKontrahentowProject.Enums;
using BraneTor.Tests.Database;
using KonfiguracjaUzytkownikaProjekt;
using KonfiguracjaUzytkownikaProjekt.Enums;
using NHibernate;
using WzoryDrukowPakowanie;
using WzoryDrukowUstawienia;
using Xunit;

namespace BraneTor.Tests.Contractors
{
    /// <summary>
    /// The database windows' jobs through the classes they call: WindowDatabaseUpgrade's upgrade of a file
    /// database of an older version (its update scripts, then DatabaseUpdater's silent version record) and its
    /// copy before it (ObslugaOknaGlownego.Nowa), and
    /// WindowDownloadDatabaseFromServer's download (ObslugaOknaGlownego.EksportPlikBazyKontrahentow: the server
    /// copied to a file database and packed into a backup file, which the contractor list's import unpacks).
    /// </summary>
    public class DatabaseWindowsTests : DatabaseTestBase
    {
        [Fact]
        public void FileDatabaseOfAnOlderVersionIsUpgradedAndKeepsItsData()
        {
            Assert.True(Kontrahent.SubjectSave(new Kontrahent { Nazwa = "Firma" }).Success);
            Assert.True(SettingsHelper.DatabaseVersionUpdate(new Version(0, 9, 0, 0)).Success);
            var wersjaBiblioteki = new DatabaseVersionFromAssemblyGetter();
            var wersjaBazy = new DatabaseVersionFromDatabaseGetter(KonfiguracjaUzytkownika.Instancja.KonfiguracjaBazyDanych);
            DatabaseVersionDifference roznica;
            Version docelowa, obecna;
            bool doAktualizacji;
            // The comparison reads one version from the assembly and one from the database's
            // settings; obecna gets the database's, and docelowa gets the version that the scripts
            // and the final record aim at.
            Assert.True(SettingsHelper.DatabaseVersionsCompare(wersjaBiblioteki, wersjaBazy, out roznica, out docelowa, out obecna, out doAktualizacji).Success);
            Assert.Equal(DatabaseVersionDifference.APP_VERSION_IS_HIGHER, roznica);
            Assert.Equal(new Version(0, 9, 0, 0), obecna);

            // WindowDatabaseUpgrade.DatabaseUpdateRun, then DatabaseUpdater.DatabaseVersionUpdate in silent mode.
            foreach (var skrypt in new DatabaseUpdateSettings().GetUpdateScripts(DatabaseTypes.FILE_DB).Where(x => x.Version <= docelowa))
                Assert.True(DatabaseHelper.ExecuteCommandSQLITE(skrypt.Script).Success);
            // Without this record the next comparison would still report APP_VERSION_IS_HIGHER,
            // because the scripts change the schema but not the stored version.
            Assert.True(SettingsHelper.DatabaseVersionUpdate(docelowa).Success);

            Assert.True(SettingsHelper.DatabaseVersionsCompare(wersjaBiblioteki, wersjaBazy, out roznica, out docelowa, out obecna, out doAktualizacji).Success);
            Assert.Equal(DatabaseVersionDifference.SAME, roznica);
            Assert.False(doAktualizacji);
            using (var session = NHibernateSessionManager.Instance.GetSession())
            {
                Assert.Equal("Firma", Kontrahent.Lista(session).Single().Nazwa);
                // One Settings row after the update shows the version record was changed in place,
                // not added beside the old one.
                Assert.Single(session.QueryOver<Settings>().List());
            }
        }

        [Fact]
        public void LocalDatabaseCopiedTwiceOnOneDayKeepsTheEarlierCopyBesideTheNewOne()
        {
            // WindowDatabaseUpgrade's "create a copy" of a file database (ObslugaOknaGlownego.Nowa), taken twice on one day.
            Assert.True(Kontrahent.SubjectSave(new Kontrahent { Nazwa = "Firma" }).Success);
            // The first copy gets the plain backup name; the second contractor is saved between
            // the copies so the two backups differ.
            var status = ObslugaOknaGlownego.Nowa();
            Assert.True(status.Success, status.Message + " " + status.Details);
            Assert.True(Kontrahent.SubjectSave(new Kontrahent { Nazwa = "Druga firma" }).Success);
            status = ObslugaOknaGlownego.Nowa();
            Assert.True(status.Success, status.Message + " " + status.Details);

            // A second copy on the same day keeps the earlier one under the base name plus
            // "_kopia", so "X.ext" becomes "X_kopia.ext". The assertion demands exactly these two
            // files with the backup extension.
            var kopia = Path.Combine(Folder, UstawieniaProgram.KopiaBazyKontrahentowNazwa);
            var wczesniejsza = Path.Combine(Folder, Path.GetFileNameWithoutExtension(kopia) + "_kopia" + UstawieniaProgram.KopiaBazyKontrahentowRozszerzenie);
            Assert.Equal(new[] { kopia, wczesniejsza }.OrderBy(x => x),
                Directory.GetFiles(Folder, "*" + UstawieniaProgram.KopiaBazyKontrahentowRozszerzenie).OrderBy(x => x));
            foreach (var plik in new[] { kopia, wczesniejsza })
            {
                // Each backup is unpacked into its own fresh folder so the two extractions cannot
                // overwrite each other.
                var rozpakowana = Path.Combine(Folder, Guid.NewGuid().ToString());
                Assert.True(new Pakowanie(Ustawienia.SciezkaTymczasowa).Wypakuj(plik, rozpakowana).Success);
                Assert.True(File.Exists(Path.Combine(rozpakowana, Ustawienia.PlikBazaKontrahenciNazwa)));
            }
        }

        [Fact]
        public void DatabaseIsDownloadedFromTheServerIntoABackupFileThatTheImportReads()
        {
            // The download window's fields, as its bindings fill KonfiguracjaBazyDanychTemp.
            var konfiguracja = NewTestServerConfiguration();
            // The same server settings also feed the connection object, which is used for
            // creating, testing, opening and deleting the server database.
            var polaczenie = new ConnectionConfiguration(konfiguracja.ServerAdress, konfiguracja.UserName, konfiguracja.Port.ToString(),
                konfiguracja.PasswordEncrypted, false, konfiguracja.DatabaseName, null);
            try
            {
                ISessionFactory serwer;
                bool utworzona;
                var status = SessionHelper.BuildNewDatabase(konfiguracja, polaczenie, out serwer, out utworzona);
                Assert.True(status.Success, status.Message + " " + status.Details);
                // The factory that BuildNewDatabase returns is only disposed; the data goes in
                // through a separate factory opened on the connection.
                serwer.Dispose();
                using (var fabryka = SessionHelper.CreateSessionFactoryServerDatabase(polaczenie))
                using (var session = fabryka.OpenSession())
                using (var transaction = session.BeginTransaction())
                {
                    var kontrahent = new Kontrahent { Nazwa = "Firma na serwerze", Nip = "5260181596" };
                    kontrahent.Kontakty.Add(new Kontakt { Imie = "Anna", Email = "anna@example.com" });
                    session.Save(kontrahent);
                    transaction.Commit();
                }

                // The connection is tested before the copy, in the same order the download window
                // uses.
                Assert.True(DatabaseHelper.TestConnectionToDbOnServer(polaczenie, true).Success);
                var katalog = Path.Combine(Folder, Guid.NewGuid().ToString());
                Directory.CreateDirectory(katalog);
                var plikBazy = Path.Combine(katalog, Ustawienia.PlikBazaKontrahenciNazwa);
                status = DatabaseHelper.CreateDatabaseCopyFromServer(konfiguracja, false, plikBazy);
                Assert.True(status.Success, status.Message + " " + status.Details);
                var kopia = Path.Combine(Folder, "Kopia.kopia_bazy");
                Assert.True(new Pakowanie(Ustawienia.SciezkaTymczasowa).Spakuj(plikBazy, kopia).Success);

                // The list's import (ObslugaOknaGlownego.Import) unpacks the backup over the program's file database.
                var rozpakowana = Path.Combine(Folder, Guid.NewGuid().ToString());
                Assert.True(new Pakowanie(Ustawienia.SciezkaTymczasowa).Wypakuj(kopia, rozpakowana).Success);
                // Overwrite is on because the program's file database already exists from the test
                // base; the session manager then reads the imported contractor from it.
                File.Copy(Path.Combine(rozpakowana, Ustawienia.PlikBazaKontrahenciNazwa), Ustawienia.PlikBazaKontrahenciPelnaSciezka, true);
                using (var session = NHibernateSessionManager.Instance.GetSession())
                {
                    var kontrahent = Kontrahent.Lista(session).Single();
                    Assert.Equal("Firma na serwerze", kontrahent.Nazwa);
                    // The contact is read through the contractor, so the copy must keep the link
                    // between the two tables and not only the rows.
                    Assert.Equal("anna@example.com", kontrahent.Kontakty.Single().Email);
                }
            }
            finally
            {
                // The finally block runs even when an assertion fails, so the server database is
                // deleted either way; the session manager's factory, opened over the copied-in
                // file, is closed before that.
                NHibernateSessionManager.Instance.CloseSessionFactory();
                DatabaseHelper.ServerDatabaseDelete(polaczenie);
            }
        }
    }
}
