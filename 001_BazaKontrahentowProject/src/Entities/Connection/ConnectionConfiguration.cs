/*
 * Holds the settings for a database server connection: server, user, port, password, database
 * name, whether to use SSL and optional certificate settings. The constructor fixes every value
 * except DbName, which DbNameSet can replace later. dbName and sslConfiguration default to null.
 */
namespace BazaKontrahentowProject.Entities.Connection
{
    public class ConnectionConfiguration
    {
        public string Server { get; private set; }

        public string User { get; private set; }

        public string Port { get; private set; }

        public string Password { get; private set; }

        public string DbName { get; private set; }

        public bool UseSSl { get; private set; }

        public SslConfiguration SslConfiguration { get; private set; }

        public ConnectionConfiguration(string server, string user, string port, string password, bool useSSl, string dbName = null, SslConfiguration sslConfiguration = null)
        {
            Server = server;
            User = user;
            Port = port;
            Password = password;
            DbName = dbName;
            UseSSl = useSSl;
            SslConfiguration = sslConfiguration;
        }

        public void DbNameSet(string dbName) => DbName = dbName;
    }
}
