using System;
using System.IO;
using BazaKontrahentowProject;
using KonfiguracjaUzytkownikaProjekt;
using KonfiguracjaUzytkownikaProjekt.Enums;
using WzoryDrukowUstawienia;
using Xunit;

namespace BraneTor.Tests.Database
{
    /// <summary>
    /// The tests share NHibernateSessionManager.Instance and the static Ustawienia paths, so they
    /// must not run in parallel.
    /// </summary>
    [CollectionDefinition("Database", DisableParallelization = true)]
    public class DatabaseCollection { }

    /// <summary>
    /// Each test gets its own user folder, so the session manager builds a new file database there.
    /// </summary>
    [Collection("Database")]
    public abstract class DatabaseTestBase : IDisposable
    {
        protected readonly string Folder;
        /// <summary>
        /// These are captured by field initialisers before the constructor changes them, and
        /// Dispose puts them back.
        /// </summary>
        private readonly string _previousSettingsFolder = Ustawienia.KatalogUstawieniaUzytkownika;
        private readonly string _previousTempFolder = Ustawienia.SciezkaTymczasowa;

        protected DatabaseTestBase()
        {
            Folder = Path.Combine(Path.GetTempPath(), "BraneTorDbTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            Ustawienia.KatalogUstawieniaUzytkownika = Folder;
            Ustawienia.SciezkaTymczasowa = Folder;
            KonfiguracjaUzytkownika.Instancja.KonfiguracjaBazyDanych.DatabaseType = DatabaseTypes.FILE_DB;
            // Closing the factory makes the next GetSession build a new one against the new
            // folder.
            NHibernateSessionManager.Instance.CloseSessionFactory();
        }

        /// <summary>
        /// A server database of its own on the MariaDB that .ci/run starts (BRANETOR_TEST_MARIADB_HOST, _PORT, _USER, _PASSWORD).
        /// </summary>
        protected static KonfiguracjaBazyDanych NewTestServerConfiguration()
        {
            // A random 12-character name keeps runs from colliding on one server. Each setting
            // falls back to a default when its environment variable is unset.
            return new KonfiguracjaBazyDanych
            {
                DatabaseType = DatabaseTypes.REMOTE_SERVER_DB,
                ServerAdress = Environment.GetEnvironmentVariable("BRANETOR_TEST_MARIADB_HOST") ?? "127.0.0.1",
                Port = int.Parse(Environment.GetEnvironmentVariable("BRANETOR_TEST_MARIADB_PORT") ?? "3306"),
                UserName = Environment.GetEnvironmentVariable("BRANETOR_TEST_MARIADB_USER") ?? "branetor_test",
                PasswordEncrypted = Environment.GetEnvironmentVariable("BRANETOR_TEST_MARIADB_PASSWORD") ?? "branetor_test",
                DatabaseName = "branetor_test_" + Guid.NewGuid().ToString("N").Substring(0, 12)
            };
        }

        public virtual void Dispose()
        {
            NHibernateSessionManager.Instance.CloseSessionFactory();
            Ustawienia.KatalogUstawieniaUzytkownika = _previousSettingsFolder;
            Ustawienia.SciezkaTymczasowa = _previousTempFolder;
            // Deletion is best-effort. An IOException, for example from a file still held open, is
            // ignored.
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
