using System;
using ExceptionExtensionProject;
using NHibernate;
using StatusOperacji;

namespace BazaKontrahentowProject.Entities.Helpers
{
    public static partial class SettingsHelper
    {
        /// <summary>
        /// The version a database gets when it is first created: the layout of the first program version,
        /// which a new Settings row records (1.0.0.0).
        /// </summary>
        public static Version InitialDatabaseVersion { get; } = new Version(1, 0, 0, 0);

        /// <summary>
        /// Records the database version in the Settings row of the configured database (the row is made
        /// when there is none).
        /// </summary>
        public static Status DatabaseVersionUpdate(Version version)
        {
            try
            {
                using (ISession session = NHibernateSessionManager.Instance.GetSession())
                using (ITransaction transaction = session.BeginTransaction())
                {
                    Settings settings = Settings.GetSettings(session) ?? new Settings();
                    settings.DatabaseVersion = version.ToString();
                    session.SaveOrUpdate(settings);
                    transaction.Commit();
                }
                return new Status(true);
            }
            catch (Exception ex)
            {
                return new Status(false, ex.Message, ex.ErrorInfo());
            }
        }
    }
}
