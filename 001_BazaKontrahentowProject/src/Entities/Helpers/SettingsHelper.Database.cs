using System;
using ExceptionExtensionProject;
using NHibernate;
using StatusOperacji;

namespace BazaKontrahentowProject.Entities.Helpers
{
    public static partial class SettingsHelper
    {
        /// <summary>
        /// Whether the contractors' dictionary values were converted to the new dictionaries (1) or not (0),
        /// and the status of that conversion, kept in the Settings row.
        /// </summary>
        public static int ConvertedToNewDictionaryValuesV1Get()
        {
            using (ISession session = NHibernateSessionManager.Instance.GetSession())
            {
                Settings settings = Settings.GetSettings(session);
                // A missing Settings row reads as 0 (not converted).
                return settings == null ? 0 : settings.ConvertedToNewDictionaryValuesV1;
            }
        }

        public static Status ConvertedToNewDictionaryValuesV1Set(int value)
        {
            return SettingsUpdate(settings => settings.ConvertedToNewDictionaryValuesV1 = value);
        }

        public static Status ConvertedToNewDictionaryValuesV1StatusSet(int value)
        {
            return SettingsUpdate(settings => settings.ConvertedToNewDictionaryValuesV1Status = value);
        }

        /// <summary>
        /// A missing Settings row is created on the first write. Each call has its own session and
        /// transaction, so setting the value and the status are two separate commits.
        /// </summary>
        private static Status SettingsUpdate(Action<Settings> change)
        {
            try
            {
                using (ISession session = NHibernateSessionManager.Instance.GetSession())
                using (ITransaction transaction = session.BeginTransaction())
                {
                    Settings settings = Settings.GetSettings(session) ?? new Settings();
                    change(settings);
                    session.SaveOrUpdate(settings);
                    transaction.Commit();
                }
                return new Status(true);
            }
            catch (Exception ex)
            {
                // The exception never escapes; it comes back as a failed status with its details.
                return new Status(false, ex.Message, ex.ErrorInfo());
            }
        }
    }
}
