using BazaKontrahentowProject.DatabaseUpdater;
using BazaKontrahentowProject.Enums;
using StatusOperacji;
using System;

namespace BazaKontrahentowProject.Entities.Helpers
{
    public static partial class SettingsHelper
    {
        /// <summary>
        /// The version of the first structure of the database, before any update.
        /// </summary>
        public static Version InitialDatabaseVersion
        {
            get { return new Version(1, 0, 0, 0); }
        }

        /// <summary>
        /// Records the version in the database's settings row (made when there is none).
        /// </summary>
        public static Status DatabaseVersionUpdate(Version version)
        {
            try
            {
                using (var session = NHibernateSessionManager.Instance.GetSession())
                using (var transaction = session.BeginTransaction())
                {
                    var settings = session.QueryOver<Settings>().OrderBy(x => x.Id).Asc.Take(1).SingleOrDefault() ?? new Settings();
                    settings.DatabaseVersion = version.ToString();
                    session.SaveOrUpdate(settings);
                    transaction.Commit();
                }
                return new Status(true);
            }
            catch (Exception exc)
            {
                return new Status(false, exc.Message, exc.ToString());
            }
        }

        /// <summary>
        /// The status of the conversion of the contractors' values to the dictionaries (0 when not done), from the
        /// database's settings row.
        /// </summary>
        public static int ConvertedToNewDictionaryValuesV1StatusGet()
        {
            using (var session = NHibernateSessionManager.Instance.GetSession())
            {
                var settings = session.QueryOver<Settings>().List();
                return settings.Count > 0 ? settings[0].ConvertedToNewDictionaryValuesV1Status : 0;
            }
        }

        /// <summary>
        /// Reads the version the program expects (from the assembly) and the database's version and
        /// compares them. A failed read is returned as it is; a database without a version gives
        /// NO_INFO_ABOUT_DB_VERSION. An update is needed when the database is older.
        /// </summary>
        public static Status DatabaseVersionsCompare(IDatabaseVersionFromAssemblyGetter databaseVersionFromAssemblyGetter, IDatabaseVersionFromDatabaseGetter databaseVersionFromDatabaseGetter, out DatabaseVersionDifference databaseVersionDifference, out Version databaseVersionFromAssembly, out Version databaseVersionFromDatabase, out bool databaseNeedsToBeUpdated)
        {
            databaseVersionDifference = DatabaseVersionDifference.NO_INFO_ABOUT_DB_VERSION;
            databaseVersionFromDatabase = null;
            databaseNeedsToBeUpdated = false;

            Status status = databaseVersionFromAssemblyGetter.GetVersion(out databaseVersionFromAssembly);
            if (status.Success)
                status = databaseVersionFromDatabaseGetter.GetVersion(out databaseVersionFromDatabase);
            if (!status.Success || databaseVersionFromAssembly == null || databaseVersionFromDatabase == null)
                return status;

            int comparison = databaseVersionFromDatabase.CompareTo(databaseVersionFromAssembly);
            databaseVersionDifference = comparison == 0 ? DatabaseVersionDifference.SAME
                : comparison < 0 ? DatabaseVersionDifference.APP_VERSION_IS_HIGHER : DatabaseVersionDifference.DB_VERSION_IS_HIGHER;
            databaseNeedsToBeUpdated = comparison < 0;
            return status;
        }
    }
}
