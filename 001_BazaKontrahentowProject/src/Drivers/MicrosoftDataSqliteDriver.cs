using NHibernate.Driver;

namespace BazaKontrahentowProject.Drivers
{
    /// <summary>
    /// Sterownik NHibernate dla pliku bazy SQLite przez Microsoft.Data.Sqlite (biblioteka systemowa libsqlite3).
    /// </summary>
    public class MicrosoftDataSqliteDriver : ReflectionBasedDriver
    {
        public MicrosoftDataSqliteDriver()
            : base("Microsoft.Data.Sqlite", "Microsoft.Data.Sqlite", "Microsoft.Data.Sqlite.SqliteConnection", "Microsoft.Data.Sqlite.SqliteCommand")
        {
        }

        public override bool UseNamedPrefixInSql => true;

        public override bool UseNamedPrefixInParameter => true;

        public override string NamedPrefix => "@";

        public override bool SupportsMultipleOpenReaders => false;

        /// <summary>
        /// Konfiguracja bazy w pliku: ten sterownik, dialekt czytający schemat pliku i bez odczytu słów kluczowych bazy (dostawca nie ma kolekcji DataTypes).
        /// </summary>
        public static FluentNHibernate.Cfg.Db.SQLiteConfiguration Configure(FluentNHibernate.Cfg.Db.SQLiteConfiguration configuration, string filePath)
        {
            return configuration.ConnectionString("Data Source=" + filePath).Driver<MicrosoftDataSqliteDriver>().Dialect<MicrosoftDataSqliteDialect>()
                .Raw("hbm2ddl.keywords", "none");
        }
    }
}
