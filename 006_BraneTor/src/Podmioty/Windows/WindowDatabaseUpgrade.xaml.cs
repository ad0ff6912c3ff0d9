/*
 * A WPF dialog that leads the user through a database structure upgrade in steps, each step being
 * a tab of TabControlUpdateSteps with hidden headers. Buttons only change the selected tab, and
 * the SelectionChanged handler maps that tab to CurrentStep; entering the upgrade tab is what runs
 * the update. For a server database, a copy can be made first on a background worker: the source
 * database is dumped to a file, the dump is imported into a new database under the chosen name,
 * and that copy is dumped again and compared by SHA-256. The update runs the version-filtered
 * scripts and then records the new version through the DatabaseUpdater, closing the dialog with
 * DialogResult true on success. The constructor's configuration, the versions and the
 * SucessfulCreatingCopy flag are the state the steps share.
 */
using System;
using System.ComponentModel;
using System.Linq;
using AssemblyInfoProject;
using BazaKontrahentowProject;
using BazaKontrahentowProject.Entities.Connection;
using BazaKontrahentowProject.Entities.DatabaseUpdate;
using BazaKontrahentowProject.Enums;
using BraneTor.DatabaseUpdater;
using BraneTor.Podmioty.Enums;
using ExceptionExtensionProject;
using Nordazo.AktywacjaAplikacji.AktywacjaWebService;
using KonfiguracjaUzytkownikaProjekt;
using KonfiguracjaUzytkownikaProjekt.Enums;
using StatusOperacji;
using WPFMessages;
using WzoryDrukowUstawienia;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using ClassExtensionProject;
using System.Reflection;
using System.IO;
using System.Security.Cryptography;

namespace BraneTor.Podmioty.Windows
{
    public partial class WindowDatabaseUpgrade : Window, INotifyPropertyChanged
    {
        #region Properties
        /// <summary>
        /// Exclusive lower bound for the scripts that are run. It also becomes part of the default
        /// copy name and is passed to DatabaseVersionUpdate.
        /// </summary>
        private readonly Version _currentVersion;
        /// <summary>
        /// Inclusive upper bound for the scripts that are run; passed as the new version to
        /// DatabaseVersionUpdate.
        /// </summary>
        private readonly Version _targetVersion;
        /// <summary>
        /// Assigned only for a remote server database, from DatabaseName; otherwise it stays null,
        /// so the info texts leave it out and the save dialog opens with no file name.
        /// </summary>
        private readonly string _currentLicenceRegisterNumber;

        /// <summary>
        /// Used after all scripts succeed to record the new version, and by the settings button to
        /// show its configuration window.
        /// </summary>
        private readonly DatabaseUpdater.DatabaseUpdater
            _databaseUpdater; //klasa do aktualizacji bazy. Operacje wykonywane przez ta klase

        private readonly AktywacjaAplikacjiInfo _aktywacjaAplikacjiInfo;
        private readonly KonfiguracjaBazyDanych _konfiguracjaBazyDanych;

        /// <summary>
        /// Set true by the copy routine once the copy name is valid; cleared by the worker's
        /// completion handler whatever the outcome.
        /// </summary>
        private bool _progressBarCopyIsWorking;

        public bool ProgressBarCopyIsWorking
        {
            get => _progressBarCopyIsWorking;
            set
            {
                _progressBarCopyIsWorking = value;
                OnPropertyChanged(MembersOf<WindowDatabaseUpgrade>.GetName(o => o.ProgressBarCopyIsWorking));
            }
        }

        private string _infoAboutDatabaseUpgrade;

        public string InfoAboutDatabaseUpgrade
        {
            get => _infoAboutDatabaseUpgrade;
            set
            {
                _infoAboutDatabaseUpgrade = value;
                OnPropertyChanged(MembersOf<WindowDatabaseUpgrade>.GetName(o => o.InfoAboutDatabaseUpgrade));
            }
        }

        private string _questionAboutDatabaseBackup;

        public string QuestionAboutDatabaseBackup
        {
            get => _questionAboutDatabaseBackup;
            set
            {
                _questionAboutDatabaseBackup = value;
                OnPropertyChanged(MembersOf<WindowDatabaseUpgrade>.GetName(o => o.QuestionAboutDatabaseBackup));
            }
        }

        private string _warningAboutDatabaseUpgrade;

        public string WarningAboutDatabaseUpgrade
        {
            get => _warningAboutDatabaseUpgrade;
            set
            {
                _warningAboutDatabaseUpgrade = value;
                OnPropertyChanged(MembersOf<WindowDatabaseUpgrade>.GetName(o => o.WarningAboutDatabaseUpgrade));
            }
        }

        /// <summary>
        /// Reset to false every time the server-copy tab is entered. Only the final step of
        /// CreateCopyDatabaseOnServer sets it true, and the completion handler moves on to the
        /// upgrade only when it is true.
        /// </summary>
        private bool _sucessfulCreatingCopy;

        public bool SucessfulCreatingCopy
        {
            get => _sucessfulCreatingCopy;

            set
            {
                _sucessfulCreatingCopy = value;
                OnPropertyChanged(MembersOf<WindowDatabaseUpgrade>.GetName(o => o.SucessfulCreatingCopy));
            }
        }

        private StepsDatabaseUpgrade _currentStep;

        /// <summary>
        /// The only bound property whose setter skips the notification when the value is unchanged.
        /// </summary>
        public StepsDatabaseUpgrade CurrentStep
        {
            get => _currentStep;
            set
            {
                if (value == _currentStep) return;
                _currentStep = value;
                OnPropertyChanged(MembersOf<WindowDatabaseUpgrade>.GetName(o => o.CurrentStep));
            }
        }

        private bool _licencjaJestKomercyjnaSieciowa;

        /// <summary>
        /// Mirrors AplikacjaJestKomercyjnaSieciowaAktywna from the activation info; when true,
        /// ShowInfoAboutDatabaseUpgrade appends an extra piece to the info text.
        /// </summary>
        public bool LicencjaJestKomercyjnaSieciowa
        {
            get => _licencjaJestKomercyjnaSieciowa;

            set
            {
                _licencjaJestKomercyjnaSieciowa = value;
                OnPropertyChanged(MembersOf<WindowDatabaseUpgrade>.GetName(o => o.LicencjaJestKomercyjnaSieciowa));
            }
        }

        private bool _databaseIsServerType;

        /// <summary>
        /// True only for REMOTE_SERVER_DB. It decides whether "yes, create a copy" goes to the
        /// server-copy tab or to the ObslugaOknaGlownego.Nowa path.
        /// </summary>
        public bool DatabaseIsServerType
        {
            get => _databaseIsServerType;
            set
            {
                _databaseIsServerType = value;
                OnPropertyChanged(MembersOf<WindowDatabaseUpgrade>.GetName(o => o.DatabaseIsServerType));
            }
        }

        /// <summary>
        /// A new worker is created for each copy started, so event handlers never pile up on an old
        /// instance.
        /// </summary>
        private BackgroundWorker _backgroundWorker;

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion Properties


        #region Constructor

        /// <summary>
        /// The fields are filled before InitializeComponent. The register number and the server
        /// flag are set only for a remote server database, and ShowInfoAboutDatabaseUpgrade depends
        /// on them when the window loads.
        /// </summary>
        public WindowDatabaseUpgrade(DatabaseUpdater.DatabaseUpdater databaseUpdater,
            AktywacjaAplikacjiInfo aktywacjaAplikacjiInfo, KonfiguracjaBazyDanych konfiguracjaBazyDanych,
            Version currentVersion, Version targetVersion)
        {
            CurrentStep = StepsDatabaseUpgrade.StepStart;
            _currentVersion = currentVersion;
            _targetVersion = targetVersion;
            _databaseUpdater = databaseUpdater;
            _aktywacjaAplikacjiInfo = aktywacjaAplikacjiInfo;
            _konfiguracjaBazyDanych = konfiguracjaBazyDanych;

            InitializeComponent();
            // The copy routine never calls ReportProgress, so the bar animates without a value
            // while the copy runs.
            progressBarCreateCopyOnServer.IsIndeterminate = true;
            LicencjaJestKomercyjnaSieciowa = _aktywacjaAplikacjiInfo
                .AplikacjaJestKomercyjnaSieciowaAktywna;

            if (_konfiguracjaBazyDanych.DatabaseType == DatabaseTypes.REMOTE_SERVER_DB)
            {
                DatabaseIsServerType = true;
                _currentLicenceRegisterNumber = _konfiguracjaBazyDanych.DatabaseName;
            }
        }

        #endregion Constructor


        #region Events

        /// <summary>
        /// Runs the copy on a worker thread so the window stays responsive during the backup and
        /// import. BackgroundWorker raises RunWorkerCompleted on the UI thread when it is started
        /// from the UI thread, as it is here from a button click.
        /// </summary>
        private void RunCreateCopyInBackground(string backupInFileName, bool checkIfSaveBackupToFile,
            string pathToBackupFile)
        {
            _backgroundWorker = new BackgroundWorker { WorkerReportsProgress = true };
            _backgroundWorker.DoWork += (sender, e) =>
                CreateCopyAndShowError(backupInFileName, checkIfSaveBackupToFile, pathToBackupFile);
            _backgroundWorker.RunWorkerCompleted += BackgroundWorker_RunWorkerCompleted;
            _backgroundWorker.RunWorkerAsync();
        }

        private void CreateCopyAndShowError(string backupInFileName, bool checkIfSaveBackupToFile,
            string pathToBackupFile)
        {
            // This runs on the worker thread, so an error message has to be marshalled to the UI
            // thread through the Dispatcher before it can use this window as owner. A success is
            // announced later by the completion handler.
            var status = CreateCopyDatabaseOnServer(backupInFileName, checkIfSaveBackupToFile, pathToBackupFile);

            if (status.Success)
            {
                return;
            }

            Application.Current.Dispatcher.Invoke(new Action(() =>
                WPFMessages.Error.Show(status.Message, status.Details, this)));
        }

        /// <summary>
        /// Clears the progress flag first. A failure has already been reported by
        /// CreateCopyAndShowError, so it returns without a message. On success it shows a
        /// confirmation and then selects the upgrade tab, which starts the update through
        /// SelectionChanged.
        /// </summary>
        private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ProgressBarCopyIsWorking = false;

            if (SucessfulCreatingCopy == false)
            {
                return;
            }

            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                WPFMessages.Information.Show(
                    "Operacja utworzenia kopii bazy danych na serwerze zakończona sukcesem. Kliknij OK aby przejść do kolejnego kroku.",
                    this);

                if (SucessfulCreatingCopy)
                {
                    TabControlUpdateSteps.SelectedItem = StepUpgradeDatabase;
                }
            }));
        }


        /// <summary>
        /// Until DataContext is set to the window itself, the XAML bindings to the properties above
        /// do not resolve.
        /// </summary>
        private void WindowDatabaseUpgrader_Loaded(object sender, RoutedEventArgs e)
        {
            DataContext = this;

            HideTabsHeadings();
            ShowInfoAboutDatabaseUpgrade();
        }

        /// <summary>
        /// Collapsing every tab header makes the buttons the only way to move between steps.
        /// </summary>
        private void HideTabsHeadings()
        {
            var style = new Style();

            style.Setters.Add(new Setter(VisibilityProperty, Visibility.Collapsed));

            TabControlUpdateSteps.ItemContainerStyle = style;
        }

        /// <summary>
        /// Builds the three bound texts by concatenating fixed pieces with the values that are
        /// present. The version is read from the executing assembly and is left out when the info
        /// is null or empty. The register number is added only when it is set, the licence piece
        /// only for an active network commercial licence, and the server piece of the warning only
        /// when _databaseIsServerType is true.
        /// </summary>
        private void ShowInfoAboutDatabaseUpgrade()
        {
            var assemblyInfo = new AssemblyInfoClass().Info(Assembly.GetExecutingAssembly());
            var applicationVersion = string.Empty;

            if (assemblyInfo != null)
            {
                applicationVersion = assemblyInfo.AssemblyVersion;
            }

            var info = "";

            if (!string.IsNullOrEmpty(applicationVersion))
            {
                info = info + "" + applicationVersion;
            }

            info += "";

            if (!string.IsNullOrEmpty(_currentLicenceRegisterNumber))
            {
                info = info + "" + _currentLicenceRegisterNumber;
            }

            info += "";

            if (LicencjaJestKomercyjnaSieciowa)
            {
                info += "";
            }

            InfoAboutDatabaseUpgrade = info;

            var warning = "";

            if (_databaseIsServerType)
            {
                warning += "";
            }

            warning += "";

            if (!string.IsNullOrEmpty(_currentLicenceRegisterNumber))
            {
                warning = warning + "" + _currentLicenceRegisterNumber;
            }

            warning += "";
            WarningAboutDatabaseUpgrade = warning;

            var question = "";

            if (!string.IsNullOrEmpty(_currentLicenceRegisterNumber))
            {
                question = question + "" + _currentLicenceRegisterNumber;
            }

            question += "";
            QuestionAboutDatabaseBackup = question;
        }

        #region Steps Events

        private void TabControlUpdateSteps_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PrepareListOfStepsInSelectionChanged();
        }

        /// <summary>
        /// Compares the selected TabItem by Name against the named tabs. Entering the server-copy
        /// tab resets SucessfulCreatingCopy, so an earlier success cannot advance the wizard. A tab
        /// that matches none of the named steps leaves CurrentStep unchanged, and StepCreateCopy
        /// falls through to the final assignment.
        /// </summary>
        private void PrepareListOfStepsInSelectionChanged()
        {
            var currentStep = TabControlUpdateSteps.SelectedItem as TabItem;

            if (currentStep == null)
            {
                return;
            }

            if (currentStep.Name == StepDontCreateCopyConfirmation.Name)
            {
                CurrentStep = StepsDatabaseUpgrade.StepDontCreateCopyConfirmation;
                return;
            }
            else if (currentStep.Name == StepCreateCopyOnServer.Name)
            {
                SucessfulCreatingCopy = false;
                CurrentStep = StepsDatabaseUpgrade.StepCreateCopyOnServer;
                return;
            }
            else if (currentStep.Name == StepUpgradeDatabase.Name)
            {
                CurrentStep = StepsDatabaseUpgrade.StepUpgradeDatabase;
                // Selecting this tab is the only thing that starts the update. It runs
                // synchronously on the UI thread.
                DatabaseUpdateRun();
                return;
            }
            else if (currentStep.Name == StepStart.Name)
            {
                CurrentStep = StepsDatabaseUpgrade.StepStart;
                return;
            }
            else if (currentStep.Name != StepCreateCopy.Name)
            {
                return;
            }

            CurrentStep = StepsDatabaseUpgrade.StepCreateCopy;
        }

        /// <summary>
        /// Runs every script whose Version is above the current version and at or below
        /// targetVersion, in list order. Scripts already applied earlier are skipped.
        /// A null or empty script list counts as success with nothing done.
        /// </summary>
        public StatusOperacji.Status DatabaseUpdateRun(Version targetVersion)
        {
            // Starts as success, so a null or empty script list returns success without touching
            // the database.
            var status = new StatusOperacji.Status(true);

            try
            {
                // Stays null for a file database; the FILE_DB branch of ExecuteUpdateScript does
                // not use it.
                ConnectionConfiguration connectionConfiguration = null;

                if (_konfiguracjaBazyDanych.DatabaseType == DatabaseTypes.REMOTE_SERVER_DB)
                {
                    SslConfiguration sslConfiguration = null;

                    // An SslConfiguration is built only when both the encrypted certificate
                    // location and the password are non-empty. Otherwise null is passed, even if
                    // UseSsl is true.
                    if (_konfiguracjaBazyDanych.UseSsl)
                    {
                        if (!String.IsNullOrEmpty(_konfiguracjaBazyDanych.CertificateLocationEncrypted))
                        {
                            if (!String.IsNullOrEmpty(_konfiguracjaBazyDanych.CertificatePasswordEncrypted))
                            {
                                sslConfiguration = new SslConfiguration(
                                    _konfiguracjaBazyDanych.CertificateLocationEncrypted,
                                    _konfiguracjaBazyDanych.CertificatePasswordEncrypted);
                            }
                        }
                    }

                    connectionConfiguration = new ConnectionConfiguration(_konfiguracjaBazyDanych.ServerAdress,
                        _konfiguracjaBazyDanych.UserName, _konfiguracjaBazyDanych.Port.ToString(),
                        _konfiguracjaBazyDanych.PasswordEncrypted, _konfiguracjaBazyDanych.UseSsl,
                        _konfiguracjaBazyDanych.DatabaseName, sslConfiguration);
                }

                var databaseUpdateSettings = new DatabaseUpdateSettings();
                var updateScripts = databaseUpdateSettings.GetUpdateScripts(_konfiguracjaBazyDanych.DatabaseType);


                if (updateScripts == null)
                {
                    return status;
                }

                if (!updateScripts.Any())
                {
                    return status;
                }

                foreach (var updateScript in updateScripts)
                {
                    // Example: with current 1.2 and target 1.5, scripts 1.3, 1.4 and 1.5 run,
                    // while 1.2 and 1.6 are skipped. Version compares component by component.
                    if (updateScript.Version > targetVersion || updateScript.Version <= _currentVersion)
                    {
                        continue;
                    }

                    // The main script runs first. When it fails and an alternative exists, the
                    // alternative is tried. If the last attempt still fails, later scripts are not
                    // run, and scripts already run stay applied.
                    status = ExecuteUpdateScript(updateScript, connectionConfiguration, true);

                    if (status.Success)
                    {
                        continue;
                    }

                    if (!String.IsNullOrEmpty(updateScript.AlternativeScript))
                    {
                        status = ExecuteUpdateScript(updateScript, connectionConfiguration, false);
                    }

                    if (!status.Success)
                    {
                        return status;
                    }
                }
            }
            catch (Exception exception)
            {
                // Any exception becomes a failed status with the ErrorInfo text. The status may be
                // an object returned by an earlier script call.
                status.Success = false;
                status.Message = exception.ErrorInfo();
            }

            return status;
        }

        /// <summary>
        /// The variant comes from executeMainScript, and the target is chosen from the script's own
        /// DatabaseType, not from the configuration. Remote scripts use the given connection and
        /// file scripts go to the SQLite helper. Any other type gives a failed status with no
        /// message.
        /// </summary>
        private static Status ExecuteUpdateScript(UpdateScript updateScript,
            ConnectionConfiguration connectionConfiguration, bool executeMainScript)
        {
            string script;

            if (!executeMainScript)
            {
                script = updateScript.AlternativeScript;
            }
            else
            {
                script = updateScript.Script;
            }

            var databaseType = updateScript.DatabaseType;
            if (databaseType != DatabaseTypes.REMOTE_SERVER_DB)
            {
                if (databaseType == DatabaseTypes.FILE_DB)
                {
                    return DatabaseHelper.ExecuteCommandSQLITE(script);
                }
            }
            else
            {
                return DatabaseHelper.ExecuteCommand(connectionConfiguration, script, true);
            }

            return new StatusOperacji.Status(false);
        }

        /// <summary>
        /// The version is recorded through DatabaseUpdater only when every script succeeded. The
        /// wait cursor is cleared before any message box. Setting DialogResult to true closes a
        /// window opened with ShowDialog.
        /// </summary>
        private void DatabaseUpdateRun()
        {
            Mouse.OverrideCursor = Cursors.Wait;

            Status status = DatabaseUpdateRun(_targetVersion);

            if (status.Success)
            {
                status = _databaseUpdater.DatabaseVersionUpdate(_currentVersion, _targetVersion, true, out _);
            }

            Mouse.OverrideCursor = null;

            if (status.Success)
            {
                DialogResult = true;
                WPFMessages.Information.Show("", this);
            }
            else
            {
                WPFMessages.Error.Show("Błąd aktualizacji struktury bazy danych", $"{status.Message} {status.Details}",
                    this);
                // Only CurrentStep goes back to StepStart here; TabControlUpdateSteps.SelectedItem
                // is not changed by this method.
                CurrentStep = StepsDatabaseUpgrade.StepStart;
            }
        }

        #endregion Steps Events


        #region Buttons Events

        /// <summary>
        /// Lets the borderless window be dragged by its border.
        /// </summary>
        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) => DragMove();

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        //Okienko do ustawień windowsowych
        private void buttonSettings_Click(object sender, RoutedEventArgs e)
        {
            _databaseUpdater.ShowConfigurationWindow(this);
        }

        //Przycisk zamknięcia aplikacji
        private void buttonCloseApplication_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        //Jesteśmy w kroku startowym i mamy wyświetlone informacje o możliwości aktualizacji bazy danych.
        //Użytkownik może rozpocząć aktualizację wybierając jeden z przycisków:
        //buttonUpgrade - przycisk "uaktualnij" oznacza przejsćie do kolejnego kroku, w którym użytkownik zdecyduje czy chce uaktualić bazę bezpośrednio czy najpierw utworzyć kopię zapasową bazy danych.
        private void buttonUpgrade_Click(object sender, RoutedEventArgs e)
        {
            TabControlUpdateSteps.SelectedItem = StepCreateCopy;
        }

        //buttonCancel - przycisk "Porzuć aktualizację" powoduje powrót do kroku startowego. Baza nie ulega żadnym zmianom
        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            TabControlUpdateSteps.SelectedItem = StepStart;
        }

        private void buttonYesCreateCopy_Click(object sender, RoutedEventArgs e)
        {
            if (DatabaseIsServerType)
            {
                if (string.IsNullOrEmpty(textBoxDatabaseCopyName.Text))
                {
                    textBoxDatabaseCopyName.Text =
                        $"{_konfiguracjaBazyDanych.DatabaseName}_{_currentVersion}_{DateTime.Now.ToShortDateString()}";
                }

                TabControlUpdateSteps.SelectedItem = StepCreateCopyOnServer;
                return;
            }

            // For a non-server database, the wizard moves to the upgrade only when
            // ObslugaOknaGlownego.Nowa reports success; otherwise the error is shown and the step
            // stays.
            Status status = ObslugaOknaGlownego.Nowa();

            if (!status.Success)
            {
                WPFMessages.Error.Show(status.Message, status.Details, this);
                return;
            }

            TabControlUpdateSteps.SelectedItem = StepUpgradeDatabase;
        }


        //buttonSaveToFile - zapis tworzonj kopii do pliku
        private void buttonSaveToFile_Click(object sender, RoutedEventArgs e)
        {
            // Hands the export to ObslugaOknaGlownego.Eksport with this window as owner.
            ObslugaOknaGlownego.Eksport(this);
        }


        //patrz DatabaseUpdateRun
        private void buttonUpgradeDatabase_Click(object sender, RoutedEventArgs e)
        {
            TabControlUpdateSteps.SelectedItem = StepUpgradeDatabase;
        }

        //Rezygnacja z tworzenia kopii - przejście do potwierdzenia tej decyzji
        private void buttonNoDontMakeCopy_Click(object sender, RoutedEventArgs e)
        {
            TabControlUpdateSteps.SelectedItem = StepDontCreateCopyConfirmation;
        }


        //Okno potwierdzające decyzję przeprowadzenia aktualizacji bez tworzenia kopii
        private void buttonYesDontCreateCopyConfirmation_Click(object sender, RoutedEventArgs e)
        {
            TabControlUpdateSteps.SelectedItem = StepUpgradeDatabase;
        }

        //Powrotu do kroku z decyzją o przeprowadzeniu aktualizacji bazy danych
        private void buttonNoDontCreateCopyConfiramtion_Click(object sender, RoutedEventArgs e)
        {
            TabControlUpdateSteps.SelectedItem = StepCreateCopy;
        }

        private void buttonCancelCreateDatabeOnServer_Click(object sender, RoutedEventArgs e)
        {
            TabControlUpdateSteps.SelectedItem = StepStart;
        }

        private void buttonCreateCopyOnServer_Click(object sender, RoutedEventArgs e)
        {
            var status = new StatusOperacji.Status(true);
            var pathToBackupFile = string.Empty;
            // A target file is asked for only when the checkbox is checked. Cancelling that dialog
            // yields a failed status, so the error is shown and no copy starts.
            var saveCopyToFile = checkBoxSaveCopyToFile.IsChecked == true;

            if (saveCopyToFile)
            {
                status = SelectBackupFilePath(_currentLicenceRegisterNumber, out pathToBackupFile);
            }

            if (!status.Success)
            {
                WPFMessages.Error.Show(status.Message, status.Details, this);
                return;
            }

            // The name is trimmed before it is validated on the worker thread.
            var backupInFileName = textBoxDatabaseCopyName.Text.Trim();

            RunCreateCopyInBackground(backupInFileName, saveCopyToFile, pathToBackupFile);
        }

        /// <summary>
        /// The sequence matters because one connection object is reused and DbNameSet mutates it.
        /// First the server connection is tested with no database name. Then the copy's name is set
        /// to check that it is free, the source database's name is set for the BACKUP, and the
        /// copy's name is set again for the IMPORT and the verification.
        /// </summary>
        private StatusOperacji.Status CreateCopyDatabaseOnServer(string backupInFileName, bool checkIfSaveBackupToFile,
           string pathToBackupFile)
        {
            ConnectionConfiguration connectionConfigurationBackupDatabase = null;
            SslConfiguration sslConfiguration = null;
            string pathToTempBackup = string.Empty;

            StatusOperacji.Status statusCreateCopy = new Status(false);

            try
            {
                // Invalid names fail before the progress flag is set or the server is contacted.
                statusCreateCopy = DatabaseHelper.CheckIfDatabaseNameIsValid(backupInFileName);

                if (!statusCreateCopy.Success)
                {
                    return statusCreateCopy;
                }

                ProgressBarCopyIsWorking = true;

                if (_konfiguracjaBazyDanych.UseSsl)
                {
                    if (!String.IsNullOrEmpty(_konfiguracjaBazyDanych.CertificateLocationEncrypted))
                    {
                        if (!String.IsNullOrEmpty(_konfiguracjaBazyDanych.CertificatePasswordEncrypted))
                        {
                            sslConfiguration = new SslConfiguration(
                                _konfiguracjaBazyDanych.CertificateLocationEncrypted,
                                _konfiguracjaBazyDanych.CertificatePasswordEncrypted);
                        }
                    }
                }

                connectionConfigurationBackupDatabase = new ConnectionConfiguration(
                    _konfiguracjaBazyDanych.ServerAdress,
                    _konfiguracjaBazyDanych.UserName, _konfiguracjaBazyDanych.Port.ToString(),
                    _konfiguracjaBazyDanych.PasswordEncrypted, _konfiguracjaBazyDanych.UseSsl, null, sslConfiguration);

                statusCreateCopy =
                    DatabaseHelper.TestConnectionToDbOnServer(connectionConfigurationBackupDatabase, false);

                if (!statusCreateCopy.Success)
                {
                    return statusCreateCopy;
                }

                connectionConfigurationBackupDatabase.DbNameSet(backupInFileName);

                // Only the out flag is used. An existing database with the copy's name stops the
                // copy, so it is never overwritten.
                DatabaseHelper.CheckIfDatabaseExist(connectionConfigurationBackupDatabase, out var databaseExists);

                if (databaseExists)
                {
                    statusCreateCopy.Success = false;
                    statusCreateCopy.Message = "";
                    return statusCreateCopy;
                }

                try
                {
                    // The GUID folder under Ustawienia.SciezkaTymczasowa is unique per run. It
                    // holds the dump when no file was requested and always holds the verification
                    // dump.
                    pathToTempBackup = Path.Combine(Ustawienia.SciezkaTymczasowa, Guid.NewGuid().ToString());
                    Directory.CreateDirectory(pathToTempBackup);
                }
                catch
                {
                    return statusCreateCopy;
                }

                // When the user asked for a file, the dump goes straight to that path and is kept.
                // Otherwise it goes into the temporary folder, which is deleted in finally.
                if (!checkIfSaveBackupToFile)
                {
                    pathToBackupFile = Path.Combine(pathToTempBackup,
                        backupInFileName + "" + Ustawienia.SqlExtension);
                }

                connectionConfigurationBackupDatabase.DbNameSet(_konfiguracjaBazyDanych.DatabaseName);

                statusCreateCopy =
                    DatabaseHelper.BackupImportDatabase(connectionConfigurationBackupDatabase, true,
                        pathToBackupFile,
                        DatabaseOperation.BACKUP);

                if (!statusCreateCopy.Success)
                {
                    return statusCreateCopy;
                }

                connectionConfigurationBackupDatabase.DbNameSet(backupInFileName);

                statusCreateCopy =
                    DatabaseHelper.BackupImportDatabase(connectionConfigurationBackupDatabase, false,
                        pathToBackupFile,
                        DatabaseOperation.IMPORT);
                if (!statusCreateCopy.Success)
                {
                    return statusCreateCopy;
                }

                // A verification failure comes after the copy already exists on the server, which
                // is why the message says the database was created but not saved.
                statusCreateCopy =
                    TryToSaveDatabaseToFile(pathToBackupFile, pathToTempBackup,
                        connectionConfigurationBackupDatabase);
                if (statusCreateCopy.Success == false)
                {
                    statusCreateCopy.Success = false;
                    statusCreateCopy.Message =
                        "Bazę danych utworzono na serwerze. Nie udało się zapisać bazy danych do pliku.";
                    return statusCreateCopy;
                }

                SucessfulCreatingCopy = true;
            }
            catch (Exception exception)
            {
                statusCreateCopy.Success = false;
                statusCreateCopy.Message = exception.Message;
            }
            finally
            {
                try
                {
                    // pathToTempBackup is still empty when the method returned before the folder
                    // was created. Directory.Delete then throws, and the empty catch swallows it
                    // like any other cleanup error.
                    Directory.Delete(pathToTempBackup, true);
                }
                catch
                {
                    // ignored
                }
            }

            return statusCreateCopy;
        }

        /// <summary>
        /// Hashes the first dump, then dumps the new copy into a second file in the temporary
        /// folder and hashes that. Success requires the two dumps to be byte-identical; a differing
        /// hash gives a failed status. A failing backup call returns the helper's own status.
        /// </summary>
        private StatusOperacji.Status TryToSaveDatabaseToFile(string pathToBackupFile,
            string temporaryFolderWithDatabaseCopy, ConnectionConfiguration connectionConfigurationUserCopy)
        {
            var status = new StatusOperacji.Status(false);

            try
            {
                var generatedDataBaseKey = GenerateSHA256Key(pathToBackupFile);
                var pathToVerificationFile =
                    Path.Combine(temporaryFolderWithDatabaseCopy, "" + Ustawienia.SqlExtension);

                status =
                    DatabaseHelper.BackupImportDatabase(connectionConfigurationUserCopy, true, pathToVerificationFile,
                        DatabaseOperation.BACKUP);

                if (status.Success)
                {
                    var savedDatabaseKey = GenerateSHA256Key(pathToVerificationFile);

                    if (!generatedDataBaseKey.SequenceEqual(savedDatabaseKey))
                    {
                        status.Success = false;
                    }
                }
            }
            catch (Exception exception)
            {
                status.Success = false;
                status.Message = exception.Message;
            }

            return status;
        }

        /// <summary>
        /// Hashes the whole file from its start. FileMode.Open throws when the file is missing, and
        /// the caller's catch turns that into a failed status.
        /// </summary>
        public byte[] GenerateSHA256Key(string filePath)
        {
            var sha256 = SHA256.Create();

            using (var fileStream = File.Open(filePath, FileMode.Open))
            {
                fileStream.Position = 0;
                return sha256.ComputeHash(fileStream);
            }
        }

        /// <summary>
        /// A cancelled dialog or an empty file name gives a failed status with pathToBackupFile
        /// left empty. The suggested name is the licence register number, which is null for
        /// non-server databases.
        /// </summary>
        private StatusOperacji.Status SelectBackupFilePath(string userCopyFileName, out string pathToBackupFile)
        {
            pathToBackupFile = string.Empty;
            var status = new StatusOperacji.Status(false);

            try
            {
                using (var saveFileDialog = CreateSaveFileDialog(userCopyFileName))
                {
                    if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK &&
                        !String.IsNullOrEmpty(saveFileDialog.FileName))
                    {
                        pathToBackupFile = saveFileDialog.FileName;
                        status.Success = true;
                    }
                    else
                    {
                        status.Success = false;
                        status.Message = "";
                    }
                }
            }
            catch (Exception exception)
            {
                status.Success = false;
                status.Message = exception.Message;
            }

            return status;
        }

        /// <summary>
        /// Both the filter label and the pattern are built from Ustawienia.SqlExtension. The caller
        /// owns the returned dialog and disposes it with using.
        /// </summary>
        private System.Windows.Forms.SaveFileDialog CreateSaveFileDialog(string userCopyFileName)
        {
            var saveFileDialog = new System.Windows.Forms.SaveFileDialog();

            saveFileDialog.Filter =
                $"{Ustawienia.SqlExtension} (*{Ustawienia.SqlExtension})|*{Ustawienia.SqlExtension}";
            saveFileDialog.FileName = userCopyFileName;

            return saveFileDialog;
        }


        #endregion Buttons Events

        #endregion Events
    }
}
