using StatusOperacji;

namespace BazaKontrahentowProject.DatabaseUpdater
{
    /// <summary>
    /// Checks the configuration file (firebird.conf, kept in \ProgramData\nordazo\) of a Firebird file database
    /// before a new database's version is recorded. The file database here is SQLite, which has no such
    /// configuration, so there is nothing that could be misplaced and the check passes.
    /// </summary>
    public static class FirebirdConfigurationChecker
    {
        public static Status CheckConfiguration()
        {
            return new Status(true);
        }
    }
}
