/*
 * Runs a four-tab wizard that gathers server connection settings into a KonfiguracjaBazyDanych
 * object. On the last tab it tests the server login, builds the target database and, if chosen,
 * copies data into it from the current NHibernate session. Tab headers are hidden, so the Next and
 * Back buttons move between tabs by setting SelectedItem. Each selection change goes through
 * avaiableStep, which updates CurrentStep and, on the finish tab, clears all state flags and
 * starts a BackgroundWorker that runs checkServerConnection. The phases publish paired Start,
 * Working and Success flags through PropertyChanged to bindings on the window itself. Failures are
 * collected into connectionResult, shown when the worker completes, and the window refuses to
 * close while the worker flag is set.
 */
using BazaKontrahentowProject;
using BazaKontrahentowProject.Entities.Connection;
using ClassExtensionProject;
using BraneTor.Annotations;
using BraneTor.Podmioty.Enums;
using BraneTor.Properties;
using KonfiguracjaUzytkownikaProjekt;
using KonfiguracjaUzytkownikaProjekt.Enums;
using NHibernate;
using StatusOperacji;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using WpfHelper;
using WPFMessages;
using WPFMessages.Entities;
using WPFMessages.Enums;
using WzoryDrukowUstawienia;
using WzoryDrukowWebService;

namespace BraneTor.Podmioty.Windows
{
    /// <summary>
    /// Okno kreatora tworzenia bazy danych na serwerze SQL.
    /// </summary>
    public partial class WindowConnectionCreator : Window, INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Error prefix and message left by ReportConnectionError for the completion handler to
        /// show; null after ResetContext, and it stays null when every phase succeeds.
        /// </summary>
        private Tuple<string, string> connectionResult;
        private bool progressBarImportIsWorking;
        /// <summary>
        /// True from the start of DoWork until RunWorkerCompleted; windowCreator_Closing cancels
        /// closing while it is set.
        /// </summary>
        private bool backgroundWorkerIsWorking;
        /// <summary>
        /// Decides in checkServerConnection whether data is copied into the new database or the
        /// import phase is marked done at once.
        /// </summary>
        private bool importData;
        /// <summary>
        /// Each phase (server login, database, import) has a Start flag whose setter also sets the
        /// matching Working flag, and a Success flag set from the phase result.
        /// </summary>
        private bool connectionWorking;
        private bool connectionSuccess;
        private bool startConnectionDB;
        private bool connectionWorkingDB;
        private bool connectionSuccessDB;
        private bool startImport;
        private bool importWorking;
        private bool importSuccess;
        private bool successfullConnection;
        private bool errorConnection;
        /// <summary>
        /// Settings edited by the wizard. The caller passes them in and they are changed in place,
        /// so the caller sees the edits, including the forced server type and the default database
        /// name.
        /// </summary>
        private KonfiguracjaBazyDanych konfiguracjaBazyDanychTemp;
        /// <summary>
        /// Created anew each time the finish tab is entered; updateProgress reports through it.
        /// </summary>
        private BackgroundWorker backgroundWorker;
        /// <summary>
        /// Starts false; entering the import tab sets it to true, and ButtonStepFinish_Click
        /// returns it as the dialog result.
        /// </summary>
        private Status connectionStatus = new Status(false);
        /// <summary>
        /// Kept in step with the selected tab by avaiableStep; checkAvaiableWindowContent chooses
        /// what to validate from it.
        /// </summary>
        private StepsConnectionCreator currentStep;
        /// <summary>
        /// Description of the target database, built by GenerateTargetString.
        /// </summary>
        private string targetImportText;
        
        #endregion Fields

        #region Property

        /// <summary>
        /// Properta dla pracy paska postępu importu.
        /// </summary>
        public bool ProgressBarImportIsWorking
        {
            get { return progressBarImportIsWorking; }
            set
            {
                progressBarImportIsWorking = value;
                this.OnPropertyChanged(MembersOf<WindowConnectionCreator>.GetName(x => x.ProgressBarImportIsWorking));
            }
        }

        /// <summary>
        /// Properta dla pracy algorytmu importu i ustawieniu go na wartość boolean
        /// </summary>
        public bool BackgroundWorkerIsWorking
        {
            get { return backgroundWorkerIsWorking; }
            set
            {
                backgroundWorkerIsWorking = value;
                this.OnPropertyChanged(MembersOf<WindowConnectionCreator>.GetName(x => x.BackgroundWorkerIsWorking));
            }
        }

        /// <summary>
        /// True when the import-current radio button is checked, false when the do-not-import one
        /// is; read by the worker to decide whether to copy data.
        /// </summary>
        public bool ImportData
        {
            get { return importData; }
            set
            {
                importData = value;
                this.OnPropertyChanged(MembersOf<WindowConnectionCreator>.GetName(x => x.ImportData));
            }
        }

        /// <summary>
        /// Properta dla startu połączenia do bazy danych na serwerze SQL.
        /// </summary>
        public bool StartConnection
        {
            get { return startConnection; }
            set
            {

                // Setting the start flag also sets ConnectionWorking to the same value, so true
                // marks the login phase as running and false (from ResetContext) clears it.
                startConnection = value;
                this.ConnectionWorking = value;
                this.OnPropertyChanged(MembersOf<WindowConnectionCreator>.GetName(x => x.StartConnection));
            }
        }

        /// <summary>
        /// Informs that the connection to the server is in progress.
        /// </summary>
        public bool ConnectionWorking
        {
            get
            {
                return connectionWorking;
            }
            set
            {
                connectionWorking = value;
                this.OnPropertyChanged(MembersOf<WindowConnectionCreator>.GetName(x => x.ConnectionWorking));
            }
        }

        /// <summary>
        /// Changing true will update ok image.
        /// </summary>
        public bool ConnectionSuccess
        {
            get
            {
                return connectionSuccess;
            }
            set
            {
                connectionSuccess = value;
                this.OnPropertyChanged(MembersOf<WindowConnectionCreator>.GetName(x => x.ConnectionSuccess));
            }
        }

        /// <summary>
        /// Properta dla startu połączenia do bazy danych dla SQL Server.
        /// </summary>
        public bool StartConnectionDB
        {
            get
            {
                return startConnectionDB;
            }
            set
            {
                // As with StartConnection, ConnectionWorkingDB follows this value.
                startConnectionDB = value;
                this.ConnectionWorkingDB = value;
                this.OnPropertyChanged(MembersOf<WindowConnectionCreator>.GetName(x => x.StartConnectionDB));
            }
        }

        /// <summary>
        /// Informs that the connection to the database is in progress.
        /// </summary>
        public bool ConnectionWorkingDB
        {
            get
            {
                return connectionWorkingDB;
            }
            set
            {
                connectionWorkingDB = value;
                this.OnPropertyChanged(MembersOf<WindowConnectionCreator>.GetName(x => x.ConnectionWorkingDB));
            }
        }

        /// <summary>
        /// Changing true will update ok image.
        /// </summary>
        public bool ConnectionSuccessDB
        {
            get
            {
                return connectionSuccessDB;
            }
            set
            {
                connectionSuccessDB = value;
                this.OnPropertyChanged(MembersOf<WindowConnectionCreator>.GetName(x => x.ConnectionSuccessDB));
            }
        }

        /// <summary>
        /// Properta dla startu importu danych.
        /// </summary>
        public bool StartImport
        {
            get { return startImport; }
            set
            {
                // ImportWorking follows this value. Code that wants the phase shown as started but
                // idle must set ImportWorking to false after this, as ResetDataImport does.
                startImport = value;

                this.ImportWorking = value;
                this.OnPropertyChanged(MembersOf<WindowConnectionCreator>.GetName(x => x.StartImport));
            }
        }

        /// <summary>
        /// Informs that the data import is in progress.
        /// </summary>
        public bool ImportWorking
        {
            get
            {
                return importWorking;
            }
            set
            {
                importWorking = value;
                this.OnPropertyChanged(MembersOf<WindowConnectionCreator>.GetName(x => x.ImportWorking));
            }
        }

        /// <summary>
        /// Changing true will update ok image.
        /// </summary>
        public bool ImportSuccess
        {
            get
            {
                return importSuccess;
            }
            set
            {
                importSuccess = value;
                this.OnPropertyChanged(MembersOf<WindowConnectionCreator>.GetName(x => x.ImportSuccess));
            }
        }
        /// <summary>
        /// Set true only when every phase has finished without error, including the case where no
        /// import was chosen.
        /// </summary>
        public bool SuccessfullConnection
        {
            get
            {
                return successfullConnection;
            }
            set
            {
                successfullConnection = value;
                this.OnPropertyChanged(MembersOf<WindowConnectionCreator>.GetName(x => x.SuccessfullConnection));
            }
        }

        /// <summary>
        /// Changing true will update error image.
        /// </summary>
        public bool ErrorConnection
        {
            get
            {
                return errorConnection;
            }
            set
            {
                errorConnection = value;
                this.OnPropertyChanged(MembersOf<WindowConnectionCreator>.GetName(x => x.ErrorConnection));
            }
        }

        /// <summary>
        /// Konfiguracja baz danych dla tymczasowej konfiguracji.
        /// </summary>
        public KonfiguracjaBazyDanych KonfiguracjaBazyDanychTemp
        {
            get
            {
                return konfiguracjaBazyDanychTemp;
            }
            set
            {
                konfiguracjaBazyDanychTemp = value;
                this.OnPropertyChanged(MembersOf<WindowConnectionCreator>.GetName(x => x.KonfiguracjaBazyDanychTemp));
            }
        }

        /// <summary>
        /// Aktualny krok okna.
        /// </summary>
        public StepsConnectionCreator CurrentStep
        {
            get { return this.currentStep; }
            set
            {
                // Notifies only on a real change, so re-entering the same tab raises nothing.
                if (value != currentStep)
                {
                    this.currentStep = value;
                    this.OnPropertyChanged(MembersOf<WindowConnectionCreator>.GetName(x => x.CurrentStep));
                }
            }
        }

        /// <summary>
        /// Tekst do imporcie źródłowej bazy danych.
        /// </summary>
        public string SourceImportText
        {
            get
            {
                // Describes the source database from the global user configuration, not from the
                // wizard's settings. Returns an empty string when either the configuration or its
                // database settings are missing.
                string temp = string.Empty;

                var config = KonfiguracjaUzytkownika.Instancja;

                if (config == null)
                {
                    return temp;
                }

                KonfiguracjaBazyDanych konfigNew = config.KonfiguracjaBazyDanych;

                if (konfigNew == null)
                {
                    return temp;
                }

                // Prefix from resolveSqlString: a backslash for a remote server, empty otherwise.
                temp += this.resolveSqlString(konfigNew.DatabaseType);

                // A remote source reads as prefix, server, backslash and name; for example, server
                // srv and name dane give \srv\dane.accdb. Any other type uses the configured full
                // file path.
                if (konfigNew.DatabaseType == DatabaseTypes.REMOTE_SERVER_DB)
                {
                    temp += konfigNew.ServerAdress + @"\" + konfigNew.DatabaseName;
                }
                else
                {
                    temp += WzoryDrukowUstawienia.Ustawienia.PlikBazaKontrahenciPelnaSciezka;
                }

                // The .accdb suffix is added in both branches. The property raises no change
                // notification of its own, so bindings read it only when they are evaluated.
                return temp += ".accdb";
            }
        }

        /// <summary>
        /// Tekst do imporcie docelowej bazy danych.
        /// </summary>
        public string TargetImportText
        {
            get
            {
                return targetImportText;
            }
            set
            {
                // Only a changed value raises PropertyChanged.
                if (value != targetImportText)
                {
                    this.targetImportText = value;
                    this.OnPropertyChanged(MembersOf<WindowConnectionCreator>.GetName(x => x.TargetImportText));
                }
            }
        }
        #endregion Property

        #region Methods

        /// <summary>
        /// Metoda dla rozparsowania konfiguracji DB do stringu.
        /// </summary>
        private void GenerateTargetString()
        {
            // Called each time the import tab is entered, so the text reflects the settings as
            // they stand at that moment; a null settings object gives an empty text.
            string temp = string.Empty;

            if (KonfiguracjaBazyDanychTemp == null)
            {
                this.TargetImportText = temp;
            }
            else
            {
                temp = resolveSqlString(KonfiguracjaBazyDanychTemp.DatabaseType);

                // Always uses the server form, whatever the database type. With the constructor's
                // forced remote type, server srv and name dane give \srv\dane.accdb.
                temp += KonfiguracjaBazyDanychTemp.ServerAdress + @"\" + KonfiguracjaBazyDanychTemp.DatabaseName;

                this.TargetImportText = temp + ".accdb";
            }
        }

        /// <summary>
        /// Typ bazy danych.
        /// </summary>
        private string resolveSqlString(DatabaseTypes e)
        {
            string temp = string.Empty;

            // FILE_DB and any unlisted value give an empty prefix; only REMOTE_SERVER_DB gives a
            // single backslash.
            switch (e)
            {
                case DatabaseTypes.FILE_DB:
                    break;
                case DatabaseTypes.REMOTE_SERVER_DB:
                    temp = @"\";
                    break;
                default:
                    break;
            }

            return temp;
        }

        /// <summary>
        /// Konstruktor okna dla tworzenia bazy danych.
        /// </summary>
        public WindowConnectionCreator(KonfiguracjaBazyDanych konfiguracjaBazyDanychTemp)
        {
            // The argument is dereferenced right away, so a null settings object throws here.
            this.KonfiguracjaBazyDanychTemp = konfiguracjaBazyDanychTemp;

            // The wizard always targets a server, whatever type the settings held before.
            KonfiguracjaBazyDanychTemp.DatabaseType = DatabaseTypes.REMOTE_SERVER_DB;

            this.InitializeComponent();

            // PasswordBox values cannot be bound. The stored passwords are copied in here, after
            // InitializeComponent has created the boxes, and copied back in the LostFocus
            // handlers.
            DBHasloTextBox.Password = this.KonfiguracjaBazyDanychTemp.PasswordEncrypted;
            DBHasloTextBoxSSL.Password = this.KonfiguracjaBazyDanychTemp.CertificatePasswordEncrypted;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        [NotifyPropertyChangedInvocator]
        protected void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local keeps the null check and the call on the same
            // handler list, even if a subscriber is removed in between.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Aktion event dla z momentem załadowania okna.
        /// </summary>
        private void windowCreator_Loaded(object sender, RoutedEventArgs e)
        {
            // Setting DataContext here makes the XAML bindings resolve against this window's
            // properties.
            this.CurrentStep = StepsConnectionCreator.StepStart;
            this.DataContext = this;
            this.setTabControlItemContainerStyle();
            // Fills in a default database name before the configuration tab is shown.
            this.WatchWriteSourceString();
        }

        /// <summary>
        /// Action event for changing tab to TabStepConfiguration.
        /// </summary>
        private void ButtonStepStartNext_Click(object sender, RoutedEventArgs e)
        {
            // Changing the selection fires SelectionChanged, which updates CurrentStep through
            // avaiableStep.
            this.TabControlCreatorSteps.SelectedItem = this.TabStepConfiguration;
        }

        /// <summary>
        /// Metoda dla ukrywania przycisków od tab itemów.
        /// </summary>
        private void setTabControlItemContainerStyle()
        {
            // A container style that collapses every TabItem header, so tabs change only through
            // the wizard buttons.
            Style tempStyle = new Style();
            tempStyle.Setters.Add(new Setter(UIElement.VisibilityProperty, Visibility.Collapsed));

            this.TabControlCreatorSteps.ItemContainerStyle = tempStyle;
        }

        /// <summary>
        /// Aktion dla changingu taba w Itemie.
        /// </summary>
        private void TabControlCreatorSteps_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            this.avaiableStep();
        }

        /// <summary>
        /// Action event for returning to start tab in tab control.
        /// </summary>
        private void ButtonStepConfigureBack_Click(object sender, RoutedEventArgs e)
        {
            this.TabControlCreatorSteps.SelectedItem = this.TabStepStart;
        }

        /// <summary>
        /// Action event for moving to next step.
        /// </summary>
        private void ButtonStepConfigureNext_Click(object sender, RoutedEventArgs e)
        {
            // Runs while CurrentStep is still StepConfiguration, so the configuration fields are
            // checked. On failure the message has already been shown and the tab stays.
            Status status = this.checkAvaiableWindowContent();

            if (!status.Success)
            {
                return;
            }

            this.TabControlCreatorSteps.SelectedItem = this.TabStepImport;
        }

        /// <summary>
        /// Metoda dla wyboru dostępnego itemu w taba.
        /// </summary>
        private void avaiableStep()
        {
            // Maps the selected tab to CurrentStep by comparing names and runs the side effects of
            // entering that tab; a selection that is not a TabItem is ignored.
            TabItem item = TabControlCreatorSteps.SelectedItem as TabItem;

            if (item == null)
            {
                return;
            }

            if (item.Name == this.TabStepStart.Name)
            {
                this.CurrentStep = StepsConnectionCreator.StepStart;
            }
            else if (item.Name == this.TabStepConfiguration.Name)
            {
                this.CurrentStep = StepsConnectionCreator.StepConfiguration;
            }
            else if (item.Name == this.TabStepImport.Name)
            {
                this.CurrentStep = StepsConnectionCreator.StepImport;
                // The target text and connectionStatus are refreshed every time the import tab is
                // entered.
                this.GenerateTargetString();
                this.connectionStatus.Success = true;
            }
            else if (item.Name == this.TabStepFinish.Name)
            {
                this.CurrentStep = StepsConnectionCreator.StepFinish;
                // Entering the finish tab clears all phase flags and starts a new background run,
                // so going back and forward again repeats the whole sequence.
                this.ResetContext();
                this.BackgroundWorkerPreperationConnection();
            }

            // The window's help keyword follows the selected tab, even when none of the four names
            // matched.
            WpfHelper.WpfHelper.SetHelpKeyword(this, WpfHelper.WpfHelper.GetHelpKeyword(item));
        }

        /// <summary>
        /// Metoda dla preperacji wartości do testowania połączenia.
        /// </summary>
        private void WatchWriteSourceString()
        {
            // Only a null or empty name is replaced by the program default; a name already present
            // is kept.
            if (string.IsNullOrEmpty(this.KonfiguracjaBazyDanychTemp.DatabaseName))
            {
                this.KonfiguracjaBazyDanychTemp.DatabaseName = UstawieniaProgram.DatabaseNameDefaultValue;
            }
        }

        /// <summary>
        /// Metoda dla przygotowania i inicjacji asynchronicznego połączenia do testu.
        /// </summary>
        private void BackgroundWorkerPreperationConnection()
        {
            // A fresh worker is made for each run. WorkerReportsProgress must be true, or the
            // ReportProgress call in updateProgress throws InvalidOperationException.
            this.backgroundWorker = new BackgroundWorker();
            this.backgroundWorker.WorkerReportsProgress = true;

            this.backgroundWorker.DoWork += new DoWorkEventHandler(this.backgroundWorkerConnection_DoWork);
            this.backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorkerConnection_ProgressChanged);
            // RunWorkerCompleted and ProgressChanged are raised on the thread that called
            // RunWorkerAsync, here the UI thread, so their handlers can touch controls.
            this.backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.WorkerConnection_RunWorkerCompleted);

            this.backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Metoda dla refreshu stauu uruchomienia.
        /// </summary>
        private void ResetContext()
        {
            //ustawianie resetu
            this.connectionResult = null;
            // Setting the Start flags to false also clears their Working flags through the
            // setters.
            this.ProgressBarImportIsWorking = false;
            this.BackgroundWorkerIsWorking = false;
            this.StartConnection = false;
            this.ConnectionSuccess = false;
            this.StartConnectionDB = false;
            this.ConnectionSuccessDB = false;
            this.StartImport = false;
            this.ImportSuccess = false;
            this.SuccessfullConnection = false;
            this.ErrorConnection = false;
        }

        /// <summary>
        /// Metoda dla znalezienia błędu i robienia dialogu.
        /// </summary>
        private void WorkerConnection_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs after checkServerConnection returns; that method catches its own exceptions.
            // Clearing the busy flag lets the window close again.
            this.BackgroundWorkerIsWorking = false;

            // No dialog is shown when no error was recorded or when the recorded prefix is empty;
            // otherwise both parts of the tuple go to Error.Show.
            if (this.connectionResult == null)
            {
                return;
            }
            else if (string.IsNullOrEmpty(this.connectionResult.Item1))
            {
                return;
            }
            else
            {
                Error.Show(this.connectionResult.Item1, this.connectionResult.Item2, this);
            }
        }

        /// <summary>
        /// Metoda tworzenia worker connection do testowania.
        /// </summary>
        private void backgroundWorkerConnection_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a worker thread. The flag is set here, so closing is blocked only from this
            // point on.
            this.BackgroundWorkerIsWorking = true;
            checkServerConnection();
        }

        /// <summary>
        /// Przejście do kroku zakończenia.
        /// </summary>
        private void ButtonStepImportNext_Click(object sender, RoutedEventArgs e)
        {
            // Validates the import choice, then queries the server with the wizard's settings
            // before leaving the tab.
            Status status = this.checkAvaiableWindowContent();

            if (!status.Success)
            {
                return;
            }

            bool databaseExists = this.CheckIfDatabaseExistsOnServer();

            bool? radioButtonDontImportChecked = this.radioButtonDontImport.IsChecked;

            // Importing into a database that already exists is refused. With do-not-import chosen,
            // an existing database goes straight to the finish tab without a question.
            if (!radioButtonDontImportChecked.Value & databaseExists)
            {
                Error.Show("Baza danych o podanej nazwie już istnieje." + Environment.NewLine + "Import danych do istniejącej bazy danych nie jest możliwy.", this);
                return;
            }

            bool goToFinish = true;

            // A missing database leads to the finish tab, where it is created, only if the user
            // answers Yes; any other answer stays on this tab.
            if (!databaseExists)
            {
                Response response = Question.Show("Baza danych \"" + this.DBNazwaBazyDanychTextBox.Text.Trim() + "\" nie istnieje." + Environment.NewLine + "Czy chcesz ją utworzyć?", this);

                goToFinish = response.ResponseEnum == ResponseEnum.Yes;
            }

            if (goToFinish)
            {
                this.TabControlCreatorSteps.SelectedItem = this.TabStepFinish;
            }
        }

        /// <summary>
        /// Metoda dla sprawdzenia czy elementy są poprawne.
        /// </summary>
        private Status checkAvaiableWindowContent()
        {
            // Starts from success and checks only the current step; other steps always pass.
            Status resultStatus = new Status(true);

            switch (this.CurrentStep)
            {
                case StepsConnectionCreator.StepConfiguration:
                    {
                        // Fields are checked in order and the first empty one fails. The password
                        // is not trimmed, unlike the text boxes.
                        if (string.IsNullOrEmpty(this.DBAdresSerweraTextBox.Text.Trim()))
                        {
                            resultStatus.Success = false;
                        }
                        else if (!this.DBPortIntegerUpDown.Value.HasValue)
                        {
                            resultStatus.Success = false;
                        }
                        else if (string.IsNullOrEmpty(this.DBNazwaBazyDanychTextBox.Text.Trim()))
                        {
                            resultStatus.Success = false;
                        }
                        else if (string.IsNullOrEmpty(this.DBNazwaUzytkownikaTextBox.Text.Trim()))
                        {
                            resultStatus.Success = false;
                        }
                        else if (string.IsNullOrEmpty(this.DBHasloTextBox.Password))
                        {
                            resultStatus.Success = false;
                        }

                        // One general message covers every empty field, and the name check below
                        // runs only when all fields are filled.
                        if (!resultStatus.Success)
                        {
                            WPFMessages.Error.Show("Prosze wypełnić wszystkie pola.", this);
                            return resultStatus;
                        }

                        // The name check's own status replaces the result, and its message is
                        // shown on failure.
                        resultStatus = DatabaseHelper.CheckIfDatabaseNameIsValid(this.DBNazwaBazyDanychTextBox.Text.Trim());

                        if (!resultStatus.Success)
                        {
                            Error.Show(resultStatus.Message, this);
                        }

                        return resultStatus;
                    }
                case StepsConnectionCreator.StepImport:
                    {
                        // Fails only when both radio buttons report false; a null IsChecked on
                        // either one lets the step pass.
                        bool? radioButtonCopyDB = this.radioImportCurrent.IsChecked;

                        if (radioButtonCopyDB == false)
                        {
                            bool? radioButtonDontImportChecked = this.radioButtonDontImport.IsChecked;

                            if (radioButtonDontImportChecked == false)
                            {
                                resultStatus.Success = false;
                                Error.Show("Nie uzupełniłeś kroku 2. Wybierz sposób importu.", this);
                            }
                        }

                        return resultStatus;
                    }
                default:
                    return resultStatus;
            }
        }

        /// <summary>
        /// Metoda dla sprawdzenia czy baza danych istnieje na serwerze.
        /// </summary>
        private bool CheckIfDatabaseExistsOnServer()
        {
            // Builds a connection that includes the database name and asks DatabaseHelper whether
            // that database exists. The SSL part is added whenever both certificate fields are
            // filled, without looking at UseSsl.
            bool databaseExists;
            SslConfiguration sslConnection = null;

            if (!string.IsNullOrEmpty(KonfiguracjaBazyDanychTemp.CertificateLocationEncrypted) &&
                !string.IsNullOrEmpty(KonfiguracjaBazyDanychTemp.CertificatePasswordEncrypted))
            {
                sslConnection = new SslConfiguration(KonfiguracjaBazyDanychTemp.CertificateLocationEncrypted, KonfiguracjaBazyDanychTemp.CertificatePasswordEncrypted);
            }

            ConnectionConfiguration connection = new ConnectionConfiguration(KonfiguracjaBazyDanychTemp.ServerAdress,
                KonfiguracjaBazyDanychTemp.UserName, KonfiguracjaBazyDanychTemp.Port.ToString(),
                KonfiguracjaBazyDanychTemp.PasswordEncrypted, KonfiguracjaBazyDanychTemp.UseSsl,
                KonfiguracjaBazyDanychTemp.DatabaseName, sslConnection);

            DatabaseHelper.CheckIfDatabaseExist(connection, out databaseExists);

            return databaseExists;
        }

        /// <summary>
        /// Metoda dla testu połączenia, utworzenia bazy danych i importu danych.
        /// </summary>
        private void checkServerConnection()
        {
            // Worker body. Three phases run in order, each only after the previous one succeeded.
            // Each failure goes to ReportConnectionError with its phase and the current newDb
            // value.
            bool newDb = false;
            ConnectionConfiguration connection = null;
            SslConfiguration sslConnection = null;
            Status status;

            // Marks the server-login phase as started and running.
            StartConnection = true;

            try
            {
                // Unlike CheckIfDatabaseExistsOnServer, the SSL settings are used here only when
                // UseSsl is also set.
                if (KonfiguracjaBazyDanychTemp.UseSsl &&
                    !string.IsNullOrEmpty(KonfiguracjaBazyDanychTemp.CertificateLocationEncrypted) &&
                    !string.IsNullOrEmpty(KonfiguracjaBazyDanychTemp.CertificatePasswordEncrypted))
                {
                    sslConnection = new SslConfiguration(KonfiguracjaBazyDanychTemp.CertificateLocationEncrypted, KonfiguracjaBazyDanychTemp.CertificatePasswordEncrypted);
                }

                // The first connection carries no database name, so this step tests only the login
                // to the server.
                connection = new ConnectionConfiguration(KonfiguracjaBazyDanychTemp.ServerAdress,
                    KonfiguracjaBazyDanychTemp.UserName, KonfiguracjaBazyDanychTemp.Port.ToString(),
                    KonfiguracjaBazyDanychTemp.PasswordEncrypted, KonfiguracjaBazyDanychTemp.UseSsl, null, sslConnection);

                status = this.CheckIfDatabaseExcist(connection, false);

                // Half-second pause on the worker thread before this phase's result is published.
                System.Threading.Thread.Sleep(500);

                ConnectionWorking = false;

                ConnectionSuccess = status.Success;

                // The database phase is marked started even when the login failed;
                // ReportConnectionError then clears its Working and Success flags.
                StartConnectionDB = true;

                if (!status.Success)
                {
                    ReportConnectionError(ConnectionPhase.SERVER_CONNECTION, status.Message, newDb, connection);
                }
                else
                {
                    // The database name is set on the connection only now, for the build step.
                    connection.DbNameSet(KonfiguracjaBazyDanychTemp.DatabaseName);

                    ISessionFactory oldDbSessionFactory = null;

                    ISessionFactory newDbSessionFactory = null;

                    // newDb, as returned here, decides whether ReportConnectionError deletes the
                    // database when this or a later phase fails.
                    status = SessionHelper.BuildNewDatabase(KonfiguracjaBazyDanychTemp, connection, out newDbSessionFactory, out newDb);

                    System.Threading.Thread.Sleep(500);

                    ConnectionWorkingDB = false;

                    ConnectionSuccessDB = status.Success;

                    if (!status.Success)
                    {
                        ReportConnectionError(ConnectionPhase.DATABASE_CONNECTION, status.Message, newDb, connection);
                    }
                    else
                    {
                        StartImport = true;

                        // With no import chosen, the import phase is shown as started and at once
                        // successful.
                        if (!ImportData)
                        {
                            ImportWorking = false;
                            ImportSuccess = true;
                            SuccessfullConnection = true;
                        }
                        else
                        {
                            this.ProgressBarImportIsWorking = true;

                            // The source is the session factory of the application's current
                            // NHibernate session. Data goes from it into the new database's
                            // factory, with updateProgress as the progress callback.
                            oldDbSessionFactory = NHibernateSessionManager.Instance.GetSession().SessionFactory;

                            status = SessionHelper.CopyDataBetweenSessions(DatabaseTypes.REMOTE_SERVER_DB, oldDbSessionFactory, newDbSessionFactory, this.updateProgress);

                            System.Threading.Thread.Sleep(500);

                            if (!status.Success)
                            {
                                ReportConnectionError(ConnectionPhase.DATA_IMPORT, status.Message, newDb, connection);
                            }
                            else
                            {
                                ImportWorking = false;

                                this.ProgressBarImportIsWorking = false;

                                ImportSuccess = status.Success;

                                SuccessfullConnection = status.Success;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is reported as the unknown phase, with the database removed if
                // newDb was already set, so the worker itself ends normally.
                ReportConnectionError(ConnectionPhase.UNKNOWN, ex.Message, newDb, connection);
            }
        }

        /// <summary>
        /// Metoda obsługi błędu połączenia.
        /// </summary>
        private void ReportConnectionError(ConnectionPhase cp, string message, bool newDb, ConnectionConfiguration connection)
        {
            // tempString starts null; adding a string to it still yields just that string. An
            // unlisted phase leaves it null, so no dialog is shown.
            string tempString = null;

            switch (cp)
            {
                // Login, database and unknown failures clear the database and import flags. An
                // import failure clears only the import flags, so the database phase stays shown
                // as done.
                case ConnectionPhase.UNKNOWN:
                    tempString += "Nieznany błąd: ";
                    ResetServerConnection();
                    ResetDataImport();
                    break;
                case ConnectionPhase.SERVER_CONNECTION:
                    {
                        tempString += "Wystąpił błąd w logowaniu na serwer: ";
                        ResetServerConnection();
                        ResetDataImport();
                        break;
                    }
                case ConnectionPhase.DATABASE_CONNECTION:
                    {
                        tempString += "Wystąpił błąd w logowaniu na bazę danych: ";
                        ResetServerConnection();
                        ResetDataImport();
                        break;
                    }
                case ConnectionPhase.DATA_IMPORT:
                    tempString += "Wystąpił błąd w imporcie: ";
                    ResetDataImport();
                    break;
                default:
                    break;
            }

            // The database is deleted only when newDb is true; for a login failure newDb is still
            // false.
            if (newDb)
            {
                DatabaseHelper.ServerDatabaseDelete(connection);
            }

            this.ErrorConnection = true;
            // Stored for WorkerConnection_RunWorkerCompleted, which shows it on the UI thread.
            this.connectionResult = new Tuple<string, string>(tempString, message);
        }

        /// <summary>
        /// Metoda dla resetu połączena do bazy danych dla serwera.
        /// </summary>
        private void ResetServerConnection()
        {
            // Clears the database phase's running and success flags; the server-login flags are
            // left as they were.
            this.ConnectionWorkingDB = false;
            this.ConnectionSuccessDB = false;
        }

        /// <summary>
        /// Metoda dla resetu importu danych.
        /// </summary>
        private void ResetDataImport()
        {
            // Setting StartImport to true also sets ImportWorking to true, so ImportWorking must
            // be cleared after it. The phase ends up shown as started, stopped and not successful.
            this.StartImport = true;
            this.ImportWorking = false;
            this.ProgressBarImportIsWorking = false;
            this.ImportSuccess = false;
        }

        /// <summary>
        /// Metoda dla sprawdzenia połączenia do serwera.
        /// </summary>
        private StatusOperacji.Status CheckIfDatabaseExcist(ConnectionConfiguration connection, bool v)
        {
            // Thin wrapper; the flag is passed through unchanged, and the worker calls it with
            // false.
            return DatabaseHelper.TestConnectionToDbOnServer(connection, v);
        }

        /// <summary>
        /// Akcja dla radio checked.
        /// </summary>
        private void radioImportCurrent_Checked(object sender, RoutedEventArgs e)
        {
            // Keeps ImportData in step with the selected radio button; the handler below sets it
            // back to false.
            this.ImportData = true;
        }

        /// <summary>
        /// Akcja dla radio checked.
        /// </summary>
        private void radioButtonDontImport_Checked(object sender, RoutedEventArgs e)
        {
            this.ImportData = false;
        }

        /// <summary>
        /// Powrót do kroku konfiguracji.
        /// </summary>
        private void ButtonStepImportBack_Click(object sender, RoutedEventArgs e)
        {
            this.TabControlCreatorSteps.SelectedItem = this.TabStepConfiguration;
        }

        private void ButtonStepFinishBack_Click(object sender, RoutedEventArgs e)
        {
            // Going back from the finish tab and forward again starts a new run, since entering
            // the finish tab always does.
            this.TabControlCreatorSteps.SelectedItem = this.TabStepImport;
        }

        /// <summary>
        /// Akcja dla zatwierdzenia tworzenia.
        /// </summary>
        private void ButtonStepFinish_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a window shown with ShowDialog closes it and returns this
            // value. The value comes from connectionStatus, which entering the import tab sets to
            // true.
            this.DialogResult = new bool?(this.connectionStatus.Success);
        }

        /// <summary>
        /// Metoda raportowania postępu importu.
        /// </summary>
        private void updateProgress(int progress)
        {
            // Called from the worker thread during the copy; ReportProgress passes the value to
            // ProgressChanged on the UI thread. Nothing is reported when no worker exists.
            if (backgroundWorker != null)
            {
                this.backgroundWorker.ReportProgress(progress);
            }
        }

        /// <summary>
        /// Aktualizacja paska postępu.
        /// </summary>
        private void backgroundWorkerConnection_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread, so the progress bar can be set directly.
            this.progressBarImport.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Metoda wykorzystywana przy wskazywaniu lokalizacji certyfikatu.
        /// </summary>
        private void buttonPickCertLocation_Click(object sender, RoutedEventArgs e)
        {
            // The text box changes only when the dialog returned a path, so a cancelled dialog
            // keeps the old value.
            Helpers.FileHelper.OpenFileDialogForCertificate(out string certPath);

            if (!string.IsNullOrEmpty(certPath))
            {
                this.textBoxCertLocation.Text = certPath;
            }
        }

        /// <summary>
        /// Metoda dla aktualizacji stringa zaszyfrowanego hasła certyfikatu.
        /// </summary>
        private void DBHasloTextBoxSSL_LostFocus(object sender, RoutedEventArgs e)
        {
            // The settings receive the certificate password only when the box loses focus.
            this.KonfiguracjaBazyDanychTemp.CertificatePasswordEncrypted = DBHasloTextBoxSSL.Password;
        }

        private void buttonUseSSLUnchecked(object sender, RoutedEventArgs e)
        {
            // Disables the SSL settings grid; checking the box enables it again.
            gridDbSSLSettings.IsEnabled = false;
        }

        private void checkBoxUseSSL_Checked(object sender, RoutedEventArgs e)
        {
            gridDbSSLSettings.IsEnabled = true;
        }

        private void DBHasloTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Same focus-loss copy for the database password, which both connection builders read
            // from the settings.
            KonfiguracjaBazyDanychTemp.PasswordEncrypted = DBHasloTextBox.Password;
        }

        /// <summary>
        /// Backing field of StartConnection.
        /// </summary>
        private bool startConnection;

        private void windowCreator_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // While the worker runs, every close attempt is cancelled; otherwise closing goes
            // ahead.
            if (!BackgroundWorkerIsWorking)
            {
                return;
            }

            e.Cancel = true;
        }
        #endregion Methods
    }
}
