/*
 * Compares the database version with the version held in the assembly and reports whether the
 * program may go on without running any update. The report comes back both as a Status and as the
 * canContinue flag. The comparison goes through SettingsHelper.DatabaseVersionsCompare with the
 * two injected getters, and the assembly's version is kept in DatabaseVersion. When the database
 * version is the same or higher, the current version and the update flag are copied into the
 * shared database configuration. Three listed differences, a failed comparison or an exception
 * produce an unsuccessful status.
 */
using BazaKontrahentowProject.DatabaseUpdater;
using BazaKontrahentowProject.Entities.Helpers;
using KonfiguracjaUzytkownikaProjekt;
using StatusOperacji;
using System;

namespace Nordazo.ExternalTasksRunner.DatabaseUpdater
{
	public class DatabaseUpdaterAllowingToRunOnlyWithoutUpdating : IDatabaseUpdateChecker
	{
		private readonly KonfiguracjaBazyDanych databaseConfiguration;
		private readonly IDatabaseVersionFromAssemblyGetter databaseVersionFromAssemblyGetter;
		private readonly IDatabaseVersionFromDatabaseGetter databaseVersionFromDatabaseGetter;

		public Version DatabaseVersion
		{
			get;
			private set;
		}

		public DatabaseUpdaterAllowingToRunOnlyWithoutUpdating(KonfiguracjaBazyDanych databaseConfiguration, IDatabaseVersionFromAssemblyGetter databaseVersionFromAssemblyGetter, IDatabaseVersionFromDatabaseGetter databaseVersionFromDatabaseGetter)
		{
			this.databaseConfiguration = databaseConfiguration;
            this.databaseVersionFromDatabaseGetter = databaseVersionFromDatabaseGetter;
            this.databaseVersionFromAssemblyGetter = databaseVersionFromAssemblyGetter;
        }

        public Status DatabaseVersionsUpdateCheck(out bool canContinue)
        {
            Status status = new Status(true);

            try
            {
                BazaKontrahentowProject.Enums.DatabaseVersionDifference databaseVersionDifference;
                Version currentVersion;
                Version databaseInAssemblyVersion;
                bool updateIsNeeded;
                Status statusDatabaseVersionsCompare = SettingsHelper.DatabaseVersionsCompare(databaseVersionFromAssemblyGetter, databaseVersionFromDatabaseGetter, out databaseVersionDifference, out currentVersion, out databaseInAssemblyVersion, out updateIsNeeded);

                if (statusDatabaseVersionsCompare.Success)
                {
                    // This is set before the switch, so DatabaseVersion holds the assembly version
                    // even when the difference stops the run.
                    DatabaseVersion = databaseInAssemblyVersion;

                    // A difference that neither case names leaves the status successful and the
                    // configuration unchanged.
                    switch (databaseVersionDifference)
                    {
                        case BazaKontrahentowProject.Enums.DatabaseVersionDifference.APP_VERSION_IS_HIGHER:
                        case BazaKontrahentowProject.Enums.DatabaseVersionDifference.GeneratedDatabaseChecksumDoesNotMatchAssemblyDatabaseChecksum:
                        case BazaKontrahentowProject.Enums.DatabaseVersionDifference.VersionIsNotEqualAndIsNotLowerThanProgramVersion:
                            status.Success = false;
                            status.Message = I347iuanIROyxfqhW6.ResourceStrings.AKfcYH91Vg(0xf8);
                            break;

                        case BazaKontrahentowProject.Enums.DatabaseVersionDifference.DB_VERSION_IS_HIGHER:
                        case BazaKontrahentowProject.Enums.DatabaseVersionDifference.SAME:
                            // The configuration only records that an update is needed; nothing
                            // here runs the update, and the status stays successful.
                            databaseConfiguration.DatabaseVersion = currentVersion;
                            databaseConfiguration.DatabaseNeedsToBeUpdated = updateIsNeeded;
                            break;
                    }
                }
                else
                {
                    status.Success = false;
                    // Details joins the comparison's own message and details on separate lines.
                    status.Details = $"{statusDatabaseVersionsCompare.Message}{Environment.NewLine}{statusDatabaseVersionsCompare.Details}";
                    status.Message = I347iuanIROyxfqhW6.ResourceStrings.AKfcYH91Vg(0x8a);
                }
            }
            catch (Exception exception)
            {
                // Exceptions become a failed status instead of being rethrown, and they use the
                // same message as a failed comparison.
                status.Success = false;
                status.Details = exception.Message;
                status.Message = I347iuanIROyxfqhW6.ResourceStrings.AKfcYH91Vg(0x8a);
            }

            // canContinue always mirrors status.Success, so callers may check either one.
            canContinue = status.Success;

            return status;
        }
    }
}
