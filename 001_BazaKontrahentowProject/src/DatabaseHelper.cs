using BazaKontrahentowProject.Entities.Connection;
using BazaKontrahentowProject.Enums;
using KonfiguracjaUzytkownikaProjekt;
using KonfiguracjaUzytkownikaProjekt.Enums;
using Microsoft.Data.Sqlite;
using MySql.Data.MySqlClient;
using NHibernate;
using StatusOperacji;
using System;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace BazaKontrahentowProject
{
    /// <summary>
    /// Połączenie z bazą podmiotów na serwerze (MySQL/MariaDB) i operacje na samej bazie: sprawdzenie, utworzenie, usunięcie,
    /// skrypty, kopia do pliku, odczyt wersji.
    /// </summary>
    public static class DatabaseHelper
    {
        /// <summary>
        /// Names are pasted between backticks into CREATE and DROP statements, so only letters,
        /// digits and underscore are allowed, 1 to 64 characters. For example, "kontrahenci_2"
        /// passes and "my-db" fails.
        /// </summary>
        private static readonly Regex DatabaseNameRegex = new Regex("^[A-Za-z0-9_]{1,64}$");

        /// <summary>
        /// Ustawienia połączenia z serwerem zapisane w konfiguracji użytkownika.
        /// </summary>
        public static ConnectionConfiguration ConnectionConfigurationGet(KonfiguracjaBazyDanych konfiguracjaBazyDanych)
        {
            SslConfiguration sslConfiguration = null;
            // A certificate is attached only when SSL is on and a location is set. Otherwise
            // sslConfiguration stays null and BuildConnectionString adds no certificate fields.
            if (konfiguracjaBazyDanych.UseSsl && !string.IsNullOrEmpty(konfiguracjaBazyDanych.CertificateLocationEncrypted))
                sslConfiguration = new SslConfiguration(konfiguracjaBazyDanych.CertificateLocationEncrypted, konfiguracjaBazyDanych.CertificatePasswordEncrypted);
            return new ConnectionConfiguration(konfiguracjaBazyDanych.ServerAdress, konfiguracjaBazyDanych.UserName, konfiguracjaBazyDanych.Port.ToString(),
                konfiguracjaBazyDanych.PasswordEncrypted, konfiguracjaBazyDanych.UseSsl, konfiguracjaBazyDanych.DatabaseName, sslConfiguration);
        }

        /// <summary>
        /// Łańcuch połączenia z serwerem; z nazwą bazy, gdy withDatabase.
        /// </summary>
        public static string BuildConnectionString(ConnectionConfiguration connectionConfiguration, bool withDatabase)
        {
            // A null password becomes an empty string. With SSL off the connection is explicitly
            // unencrypted, not negotiated.
            var builder = new MySqlConnectionStringBuilder
            {
                Server = connectionConfiguration.Server,
                UserID = connectionConfiguration.User,
                Password = connectionConfiguration.Password ?? string.Empty,
                CharacterSet = "utf8",
                SslMode = connectionConfiguration.UseSSl ? MySqlSslMode.Required : MySqlSslMode.None
            };
            uint port;
            // A port that does not parse as an unsigned number (empty, negative or text) is left
            // out, and the connector's default port is used.
            if (uint.TryParse(connectionConfiguration.Port, out port))
                builder.Port = port;
            // Without withDatabase, or with an empty name, the connection reaches only the server.
            // That is required to check, create or drop a database that may not exist.
            if (withDatabase && !string.IsNullOrEmpty(connectionConfiguration.DbName))
                builder.Database = connectionConfiguration.DbName;
            if (connectionConfiguration.UseSSl && connectionConfiguration.SslConfiguration != null)
            {
                builder.CertificateFile = connectionConfiguration.SslConfiguration.CertFilePath;
                builder.CertificatePassword = connectionConfiguration.SslConfiguration.CertPassword;
            }
            return builder.ConnectionString;
        }

        /// <summary>
        /// The connection is returned already open; the caller owns it and must dispose it.
        /// </summary>
        private static MySqlConnection OpenConnection(ConnectionConfiguration connectionConfiguration, bool withDatabase)
        {
            var connection = new MySqlConnection(BuildConnectionString(connectionConfiguration, withDatabase));
            connection.Open();
            return connection;
        }

        /// <summary>
        /// Every server failure is reported under the same connection-error text, with the
        /// exception message as detail.
        /// </summary>
        private static Status Failure(Exception exc)
        {
            return new Status(false, Teksty.Bledy.Connection.ConnectionError, exc.Message);
        }

        public static Status CheckIfDatabaseNameIsValid(string databaseName)
        {
            if (!string.IsNullOrEmpty(databaseName) && DatabaseNameRegex.IsMatch(databaseName))
                return new Status(true);
            return new Status(false, string.Format(Teksty.Bledy.Wspolne.NieprawidłowyFormat, "nazwa bazy danych") + " (dozwolone litery, cyfry i znak _).");
        }

        public static Status TestConnectionToDbOnServer(ConnectionConfiguration connectionConfiguration, bool withDatabase)
        {
            try
            {
                // Opening and disposing the connection is the whole test; no query is run.
                using (OpenConnection(connectionConfiguration, withDatabase))
                    return new Status(true);
            }
            catch (Exception exc)
            {
                return Failure(exc);
            }
        }

        public static Status CheckIfDatabaseExist(ConnectionConfiguration connectionConfiguration, out bool databaseExist)
        {
            // This stays false whenever the returned status fails, so check the status before
            // trusting it.
            databaseExist = false;
            try
            {
                // Connects without a database, so a missing database does not make the open itself
                // fail.
                using (var connection = OpenConnection(connectionConfiguration, false))
                using (var command = new MySqlCommand("SELECT COUNT(*) FROM INFORMATION_SCHEMA.SCHEMATA WHERE SCHEMA_NAME = @name", connection))
                {
                    command.Parameters.AddWithValue("@name", connectionConfiguration.DbName);
                    databaseExist = Convert.ToInt64(command.ExecuteScalar()) > 0;
                }
                return new Status(true);
            }
            catch (Exception exc)
            {
                return Failure(exc);
            }
        }

        /// <summary>
        /// Tworzy pustą bazę (UTF-8) o nazwie z ustawień połączenia.
        /// </summary>
        public static Status CreateServerDatabase(KonfiguracjaBazyDanych konfiguracjaBazyDanych, ConnectionConfiguration connectionConfiguration)
        {
            // Validation must come before the name is concatenated into SQL, because an identifier
            // cannot be passed as a parameter.
            var status = CheckIfDatabaseNameIsValid(connectionConfiguration.DbName);
            if (!status.Success)
                return status;
            // Connects without a database, since the one being created does not exist yet.
            return ExecuteCommand(connectionConfiguration, "CREATE DATABASE `" + connectionConfiguration.DbName + "` CHARACTER SET utf8 COLLATE utf8_polish_ci", false);
        }

        public static Status ServerDatabaseDelete(ConnectionConfiguration connectionConfiguration)
        {
            var status = CheckIfDatabaseNameIsValid(connectionConfiguration.DbName);
            if (!status.Success)
                return status;
            // IF EXISTS makes deleting an already missing database succeed.
            return ExecuteCommand(connectionConfiguration, "DROP DATABASE IF EXISTS `" + connectionConfiguration.DbName + "`", false);
        }

        public static Status ExecuteCommand(ConnectionConfiguration connectionConfiguration, string script, bool withDatabase)
        {
            try
            {
                // MySqlScript splits the text into statements, so multi-statement scripts run.
                // withDatabase decides where unqualified table names resolve.
                using (var connection = OpenConnection(connectionConfiguration, withDatabase))
                    new MySqlScript(connection, script).Execute();
                return new Status(true);
            }
            catch (Exception exc)
            {
                return Failure(exc);
            }
        }

        /// <summary>
        /// Wykonuje skrypt na pliku bazy podmiotów (Ustawienia.PlikBazaKontrahenciPelnaSciezka).
        /// </summary>
        public static Status ExecuteCommandSQLITE(string script)
        {
            try
            {
                // Each call opens a new connection to the file path from settings. No Mode is
                // given, so the default read-write-create mode applies.
                using (var connection = new SqliteConnection("Data Source=" + WzoryDrukowUstawienia.Ustawienia.PlikBazaKontrahenciPelnaSciezka))
                {
                    connection.Open();
                    using (var command = new SqliteCommand(script, connection))
                        command.ExecuteNonQuery();
                }
                return new Status(true);
            }
            catch (Exception exc)
            {
                // Unlike the server methods, failure carries the exception message and its full
                // text.
                return new Status(false, exc.Message, exc.ToString());
            }
        }

        /// <summary>
        /// Odczytuje wersję zapisaną w tabeli Settings bazy wskazanej konfiguracją (plik albo serwer).
        /// </summary>
        public static Status GetDatabaseVersion(out string databaseVersion, KonfiguracjaBazyDanych konfiguracjaBazyDanych)
        {
            databaseVersion = null;
            const string query = "SELECT DatabaseVersion FROM Settings ORDER BY Id LIMIT 1";
            try
            {
                DbConnection connection;
                // Any type other than REMOTE_SERVER_DB reads the file.
                if (konfiguracjaBazyDanych.DatabaseType == DatabaseTypes.REMOTE_SERVER_DB)
                    connection = OpenConnection(ConnectionConfigurationGet(konfiguracjaBazyDanych), true);
                else
                {
                    // Read-only, so that reading the version of a missing file makes no file.
                    connection = new SqliteConnection("Data Source=" + WzoryDrukowUstawienia.Ustawienia.PlikBazaKontrahenciPelnaSciezka + ";Mode=ReadOnly");
                    connection.Open();
                }
                using (connection)
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = query;
                    var value = command.ExecuteScalar();
                    // No row, or a NULL value, yields a null version with a successful status. The
                    // invariant culture keeps numeric versions formatted the same on every
                    // machine.
                    databaseVersion = value == null || value is DBNull ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
                }
                return new Status(true);
            }
            catch (Exception exc)
            {
                return new Status(false, exc.Message, exc.ToString());
            }
        }

        /// <summary>
        /// Kopiuje bazę z serwera do nowego pliku bazy (SQLite) pod wskazaną ścieżką. Bez potwierdzonego połączenia
        /// najpierw je sprawdza.
        /// </summary>
        public static Status CreateDatabaseCopyFromServer(KonfiguracjaBazyDanych konfiguracjaBazyDanych, bool czyPolaczonoZSerwerem, string filePath)
        {
            try
            {
                var connectionConfiguration = ConnectionConfigurationGet(konfiguracjaBazyDanych);
                // The connection test is skipped when the caller has already confirmed it.
                if (!czyPolaczonoZSerwerem)
                {
                    var test = TestConnectionToDbOnServer(connectionConfiguration, true);
                    if (!test.Success)
                        return test;
                }
                ISessionFactory targetSessionFactory;
                // The target file is built before the source is opened; if building fails, nothing
                // is copied.
                var status = SessionHelper.BuildNewFileDatabase(filePath, out targetSessionFactory);
                if (!status.Success)
                    return status;
                using (targetSessionFactory)
                {
                    var sourceSessionFactory = SessionHelper.CreateSessionFactoryServerDatabase(connectionConfiguration);
                    return SessionHelper.CopyDataBetweenSessions(DatabaseTypes.FILE_DB, sourceSessionFactory, targetSessionFactory, null);
                }
            }
            catch (Exception exc)
            {
                return new Status(false, exc.Message, exc.ToString());
            }
        }

        /// <summary>
        /// BACKUP zapisuje bazę z ustawień połączenia do pliku skryptu SQL; IMPORT tworzy tę bazę (gdy jej nie ma)
        /// i wykonuje w niej skrypt z pliku.
        /// </summary>
        public static Status BackupImportDatabase(ConnectionConfiguration connectionConfiguration, bool withDatabase, string filePath, DatabaseOperation databaseOperation)
        {
            try
            {
                if (databaseOperation == DatabaseOperation.BACKUP)
                {
                    using (var connection = OpenConnection(connectionConfiguration, withDatabase))
                        File.WriteAllText(filePath, Dump(connection), Encoding.UTF8);
                    return new Status(true);
                }
                if (databaseOperation == DatabaseOperation.IMPORT)
                {
                    bool exists;
                    var status = CheckIfDatabaseExist(connectionConfiguration, out exists);
                    // A database is created only when the existence check succeeded and found
                    // none; a failed check returns its own status.
                    if (status.Success && !exists)
                        status = CreateServerDatabase(null, connectionConfiguration);
                    if (!status.Success)
                        return status;
                    // Runs with the database selected, so statements without a database name land
                    // in it.
                    return ExecuteCommand(connectionConfiguration, File.ReadAllText(filePath, Encoding.UTF8), true);
                }
                // Any other operation value fails without a message.
                return new Status(false);
            }
            catch (Exception exc)
            {
                return new Status(false, exc.Message, exc.ToString());
            }
        }

        /// <summary>
        /// Only base tables are dumped; views are skipped. Foreign key checks are off for the
        /// restore, so tables can be recreated and filled in any order. DROP before CREATE lets the
        /// script run over an existing database.
        /// </summary>
        private static string Dump(MySqlConnection connection)
        {
            var tables = new System.Collections.Generic.List<string>();
            using (var command = new MySqlCommand("SHOW FULL TABLES WHERE Table_type = 'BASE TABLE'", connection))
            using (var reader = command.ExecuteReader())
                while (reader.Read())
                    tables.Add(reader.GetString(0));
            var script = new StringBuilder("SET FOREIGN_KEY_CHECKS=0;\n");
            foreach (var table in tables)
            {
                using (var command = new MySqlCommand("SHOW CREATE TABLE `" + table + "`", connection))
                using (var reader = command.ExecuteReader())
                {
                    reader.Read();
                    // Column 1 of SHOW CREATE TABLE holds the CREATE statement.
                    script.Append("DROP TABLE IF EXISTS `").Append(table).Append("`;\n").Append(reader.GetString(1)).Append(";\n");
                }
                using (var command = new MySqlCommand("SELECT * FROM `" + table + "`", connection))
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                    {
                        // Values follow column order, matching an INSERT without a column list.
                        // They fit only the table structure the script itself creates just above.
                        var values = new string[reader.FieldCount];
                        for (int i = 0; i < reader.FieldCount; i++)
                            values[i] = SqlLiteral(reader.GetValue(i));
                        script.Append("INSERT INTO `").Append(table).Append("` VALUES (").Append(string.Join(",", values)).Append(");\n");
                    }
            }
            return script.Append("SET FOREIGN_KEY_CHECKS=1;\n").ToString();
        }

        /// <summary>
        /// Renders one value as a MySQL literal. Bytes {0x0A,0xFF} become 0x0AFF; an empty array
        /// becomes '' because a bare 0x is not a literal. Dates lose fractional seconds. Numbers
        /// use a dot, so 1,5 under Polish culture is written 1.5. Everything else is quoted and
        /// escaped text.
        /// </summary>
        private static string SqlLiteral(object value)
        {
            if (value == null || value is DBNull)
                return "NULL";
            if (value is byte[] bytes)
                return bytes.Length == 0 ? "''" : "0x" + BitConverter.ToString(bytes).Replace("-", string.Empty);
            if (value is bool flag)
                return flag ? "1" : "0";
            if (value is DateTime date)
                return "'" + date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
            if (value is IFormattable number && !(value is string))
                return number.ToString(null, CultureInfo.InvariantCulture);
            return "'" + MySqlHelper.EscapeString(value.ToString()) + "'";
        }
    }
}
