/*
 * Sets up the WPF application's lifetime. The constructor hooks a dispatcher handler that shows an
 * error message for any unhandled exception and marks it handled. OnStartup ensures the settings
 * and temporary directories exist, turns an optional first command-line argument into a local
 * path, passes it to OpenedFileDetector and stores it in Properties for the main window.
 * Application_Startup then builds the main window and may show a splash window when no other
 * process with the same name runs. It shows the main window unless UczynTaskSchedulerAktywnym
 * returns true. On exit, streams registered with TempFileStreamsRegistrator are deleted.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using ExceptionExtensionProject;

namespace BraneTor
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {

        
        //Konstruktor tylko dla zdarzeń i wyjątków!!!
        public App()
        {
            // Registering in the constructor puts the handler in place before OnStartup and the
            // Startup event run.
            this.Dispatcher.UnhandledException += new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(AppDispatcherUnhandledException);

            var helpContentProvider = new WpfHelper.HelpContentProviders.OnlineCentralHelpContentProvider(1, ApplicationUpdateChecker.AktualizacjaAplikacji.AktualnaWersja);


            var wpfHelper = new WpfHelper.WpfHelper(helpContentProvider);
             

        }

        //Metoda obsługująca wszystkie nieobsłużone wyjątki w aplikacji
        private void AppDispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {

            // Both branches set Handled, so no exception reaching the dispatcher ends the
            // application; only the message text differs between out-of-memory and other errors.
            if (e.Exception is OutOfMemoryException)
            {
                WPFMessages.Error.Show(WzoryDrukowUstawienia.Ustawienia.ErrorOutOfMemoryException, e.Exception.ErrorInfo(), null);
                e.Handled = true;
            }
            else
            {
                WPFMessages.Error.Show(Teksty.Bledy.Inne.BladAplikacji, e.Exception.ErrorInfo(), null);
                e.Handled = true;
            }

        }

        protected override void OnStartup(StartupEventArgs e)
        {
            // Any exception from creating the directories is swallowed, so startup continues even
            // if they cannot be created.
            try
            {
                //tworzę katalog ustawień użytkownika, jeżeli jeszcze nie istnieje
                if (!Directory.Exists(WzoryDrukowUstawienia.Ustawienia.KatalogUstawieniaUzytkownika))
                {
                    Directory.CreateDirectory(WzoryDrukowUstawienia.Ustawienia.KatalogUstawieniaUzytkownika);
                }
                //tworzę katalog tymczasowy programu, do którego zapisują m.in. konfiguracja użytkownika i pakiety
                Directory.CreateDirectory(WzoryDrukowUstawienia.Ustawienia.SciezkaTymczasowa);

            }
            catch { }

            string str;

            // Only the first argument is used; any further ones are ignored.
            if (e.Args != null && e.Args.Count() > 0)
            { 
                //ustawiam plik do otwarcia jeżeli nie jest otwarty
                

                str = e.Args[0];

                Uri uri;
                if (Uri.TryCreate(str, UriKind.Absolute, out uri))
                    str = uri.LocalPath; //usuwam protokół
               

                // An empty argument skips the open check but is still stored in Properties below.
                if (!string.IsNullOrEmpty(str))
                {
                    DostawcaDrukowProject.Tools.OpenedFileDetector.CheckIfFileIsOpenedAndShowWindow(str, true, false, null);
                }

                //jeżeli jest pakiet ustawiam dla okna głównego
                this.Properties[UstawieniaProgram.OtwieranyDrukPropertyName] = str;


            }

            // base.OnStartup raises the Startup event, so Application_Startup runs only after the
            // directories and the Properties entry are set.
            base.OnStartup(e);
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // Overriding the default metadata on Timeline sets 20 frames per second for every
            // animation that does not set its own rate.
            Timeline.DesiredFrameRateProperty.OverrideMetadata(typeof(Timeline), new FrameworkPropertyMetadata { DefaultValue = 20 });

            var win = new BraneTor.Okna.OknoGlowneAplikacja();

            // The activation check and splash run only when this is the sole process with this
            // name.
            if (!this.CzySaWInnymPlikuJuzUruchomioneBraneTor())
            {
                //aktywacja aplikacji
                try
                {
                    var d = new Nordazo.AktywacjaAplikacji.AktywacjaAplikacji(BraneTor.Properties.Settings.Default.IdAplikacja);
                    var status = (Nordazo.AktywacjaAplikacji.AktywacjaWebService.AktywacjaAplikacjiInfo)d.OdczytajAktywacjaInfo(true);

                    // A missing status also leads to the splash path.
                    if (status == null || status.RodzajAktywacjiInt != 2)
                    {
                        //pokazanie okna powitalnego
                        var splashScreen = new BraneTor.Okna.OknoSplashScreen();
                        splashScreen.WyswietlReklame();

                        // Blocks this thread for 3000 ms, so the splash stays visible that long
                        // before it is hidden.
                        System.Threading.Thread.Sleep(3000);

                        splashScreen.Hide();

                        //zamykam okno powitalne po załadowaniu okna głównego
                        win.Loaded += new RoutedEventHandler(delegate(object s, RoutedEventArgs args)
                        {
                            // The hidden splash window is closed only once the main window raises
                            // Loaded.
                            splashScreen.Close();
                        });

                    }
                }
                catch { }
            }

            //uruchamiam

            if (!win.UczynTaskSchedulerAktywnym())
            {
                // When UczynTaskSchedulerAktywnym returns true, MainWindow is not set and no
                // window is shown here.
                this.MainWindow = win;
                this.MainWindow.Show();
            }
        }

        private void Application_Exit(object sender, ExitEventArgs e)
        {
            var registrator = DrukProject.Tools.TempFileStreamsRegistrator.Instance;
            // Instance may be null, in which case nothing is deleted.
            if (registrator != null)
                registrator.DeleteFileStreams();
        }

        /// <summary>
        /// Sprawdza, czy działa już inny proces tej aplikacji
        /// </summary>
        /// <returns>true jeżeli aplikacja już została uruchomiona</returns>
        private bool CzySaWInnymPlikuJuzUruchomioneBraneTor()
        {

            var currRuntime = System.Diagnostics.Process.GetCurrentProcess();
            // Processes are matched by name only, so the current process is among them; a count
            // above 1 means another process with the same name runs.
            var allProcesses = System.Diagnostics.Process.GetProcessesByName(currRuntime.ProcessName);

            if (allProcesses == null) return false;

            if(allProcesses.Count() > 1)
            {
                if (allProcesses.Any())
                {
                    return true;
                }
                else 
                    return false;
            }

            return false;

        }
    }
}
