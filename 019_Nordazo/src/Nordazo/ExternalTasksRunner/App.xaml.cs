/*
 * Runs one external task chosen from command-line arguments and ends the process with an exit code
 * for the outcome. Startup first installs an exception handler, widens the TLS protocols and
 * lowers the animation frame rate. It then parses the arguments, selects a cleanup task, verifies
 * the database version and only then executes the task. Each failing step shuts down with its own
 * code.
 */
using CommandLineHost;
using CommandLineOptions;
using FolderCleaning;
using Nordazo.ExternalTasksRunner.DatabaseUpdater;
using Nordazo.ExternalTasksRunner.ExitCodes;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media.Animation;
using System.Net;

namespace Nordazo.ExternalTasksRunner
{
    /// <summary>
    /// Logika interakcji dla klasy App.xaml
    /// </summary>
    public partial class App : Application
    {
        private void AppStartup(object sender, StartupEventArgs e)
        {
            // Subscribed first, so exceptions raised later on the dispatcher, outside the try
            // block below, still end with the exception code.
            this.Dispatcher.UnhandledException += Dispatcher_UnhandledException;
            SecurityProtocol();

            // Lowers the default desired frame rate for timelines to 20 frames per second before
            // any animation is created.
            FrameworkPropertyMetadata metadata = new FrameworkPropertyMetadata();
            metadata.DefaultValue = 20;
            Timeline.DesiredFrameRateProperty.OverrideMetadata(typeof(Timeline), metadata);

            ArgumentParser argumentParser = new ArgumentParser();
            try
            {
                RunOptions runOptions = argumentParser.ParseCommandLine(e.Args);
                // A null result means the arguments could not be parsed, so no task is selected.
                if (runOptions == null)
                {
                    ShutdownApplication(ExitCodesFactory.GetExitCode(ExitCodeValues.ERROR_PARSING_PARAMETERS));
                    return;
                }

                CleanupTaskBase task = TaskSelection.TaskSelector.SelectTask(runOptions);
                if (task == null)
                {
                    ShutdownApplication(ExitCodesFactory.GetExitCode(ExitCodeValues.UNDEFINED_OPERATION));

                    return;
                }

                // Checked after parsing and selection, so argument errors and unknown operations
                // are reported without reading the database.
                if (!DatabaseVerification())
                {
                    ShutdownApplication(ExitCodesFactory.GetExitCode(ExitCodeValues.ERROR_DATABASE_VERSION));
                    return;
                }

                task.Execute(runOptions);
                ShutdownApplication(ExitCodesFactory.GetExitCode(ExitCodeValues.SUCCESS));
            }
            catch
            {
                // Any exception from parsing, selection, verification or the task itself ends with
                // the exception code instead of success.
                ShutdownApplication(ExitCodesFactory.GetExitCode(ExitCodeValues.EXCEPTION));
            }
        }

        private void Dispatcher_UnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            ShutdownApplication(ExitCodesFactory.GetExitCode(ExitCodeValues.EXCEPTION));

            // Marking the exception handled stops WPF's default handling from ending the process
            // as a crash, leaving the requested shutdown in effect.
            e.Handled = true;
        }

        /// <summary>
        /// Zmiana protokołów komunikacyjnych, żeby mógł on używać TLS 1.2 do komunikacji ze serwisami REST poprzez WebClients
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SecurityProtocol()
        {
            try
            {
                // Replaces the process-wide protocol set with TLS 1.0, 1.1 and 1.2; a failed
                // assignment is ignored and startup continues.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls |    // TLS1.0
                                                       SecurityProtocolType.Tls11 |  // TLS1.1
                                                       SecurityProtocolType.Tls12;   // TLS1.2
            }
            catch
            {
            }
        }

        /// <summary>
        /// True only when the check call succeeds and its out value allows running; a missing user
        /// configuration instance passes null to the updater and the database getter.
        /// </summary>
        private bool DatabaseVerification()
        {
            KonfiguracjaUzytkownikaProjekt.KonfiguracjaBazyDanych configuration = KonfiguracjaUzytkownikaProjekt.KonfiguracjaUzytkownika.Instancja?.KonfiguracjaBazyDanych;
            return new DatabaseUpdaterAllowingToRunOnlyWithoutUpdating(
                configuration,
                new BazaKontrahentowProject.DatabaseUpdater.DatabaseVersionFromAssemblyGetter(),
                new BazaKontrahentowProject.DatabaseUpdater.DatabaseVersionFromDatabaseGetter(configuration)
            )
            .DatabaseVersionsUpdateCheck(out bool result).Success && result;
        }

        /// <summary>
        /// Zamknięcie aplikacji z kodem wyjścia
        /// </summary>
        /// <param name="exitCode"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShutdownApplication(Nordazo.ExternalTasksRunner.ExitCodes.ExitCode exitCode)
        {
            Application.Current.Shutdown(exitCode.ExitCodeValue);
        }
    }
}
