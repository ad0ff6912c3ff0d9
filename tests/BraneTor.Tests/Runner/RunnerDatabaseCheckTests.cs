using System;
using BazaKontrahentowProject.DatabaseUpdater;
using KonfiguracjaUzytkownikaProjekt;
using Nordazo.ExternalTasksRunner.DatabaseUpdater;
using StatusOperacji;
using Xunit;

namespace BraneTor.Tests.Runner
{
    /// <summary>
    /// App.DatabaseVerification: the runner goes on only when the database's version is the
    /// program's (or newer), and never updates it; otherwise it ends with ERROR_DATABASE_VERSION.
    /// </summary>
    public class RunnerDatabaseCheckTests
    {
        /// <summary>
        /// One stub serves as both the assembly's and the database's version source; each instance
        /// returns its fixed status and version. The local-file checks always answer true, so only
        /// the version comparison decides.
        /// </summary>
        private class Versions : IDatabaseVersionFromAssemblyGetter, IDatabaseVersionFromDatabaseGetter
        {
            private readonly Status status;
            private readonly Version version;

            public Versions(Status status, Version version) { this.status = status; this.version = version; }

            public Status GetVersion(out Version version) { version = this.version; return status; }

            public bool DatabaseIsInLocalFile() { return true; }

            public bool DatabaseLocalFileExists() { return true; }
        }

        /// <summary>
        /// The program's version is fixed at 1.2 and only the database side varies. The returned
        /// canContinue is what the test judges.
        /// </summary>
        private static bool Check(KonfiguracjaBazyDanych configuration, Version database, Status read, out Status status)
        {
            status = new DatabaseUpdaterAllowingToRunOnlyWithoutUpdating(configuration, new Versions(new Status(true), new Version(1, 2)), new Versions(read, database))
                .DatabaseVersionsUpdateCheck(out bool canContinue);
            return canContinue;
        }

        [Fact]
        public void RunnerGoesOnOnlyWithTheProgramsDatabaseVersion()
        {
            var configuration = new KonfiguracjaBazyDanych();

            // Equal versions let the runner go on. The same configuration object then holds the
            // version read and is not flagged for update.
            Assert.True(Check(configuration, new Version(1, 2), new Status(true), out Status same));
            Assert.Equal(new Version(1, 2), configuration.DatabaseVersion);
            Assert.False(configuration.DatabaseNeedsToBeUpdated);
            // An older database (1.1 under a 1.2 program) stops the runner with "#248" instead of
            // being updated.
            Assert.False(Check(configuration, new Version(1, 1), new Status(true), out Status older));
            Assert.Equal("#248", older.Message);
            // A failed read stops it with "#138", and the read error's text is carried at the
            // start of Details.
            Assert.False(Check(configuration, null, new Status(false, "no database"), out Status unreadable));
            Assert.Equal("#138", unreadable.Message);
            Assert.StartsWith("no database", unreadable.Details);
        }
    }
}
