/*
 * A WPF dialog that gathers a remote database server's address, user, port, password, database
 * name and an optional SSL certificate, tests the connection, and passes a configuration to an
 * export routine. Window_Loaded_1 makes the window its own data context, so bindings resolve
 * against KonfiguracjaBazyDanychTemp, which the constructor creates and the password boxes'
 * lost-focus handlers fill. Downloading runs in a fixed order: required-field check, a live
 * connection test built from the current control values, then the export call. The window closes
 * only when that export reports success.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ClassExtensionProject;
using System.Security.Cryptography.X509Certificates;
using BazaKontrahentowProject;
using WPFMessages;
using KonfiguracjaUzytkownikaProjekt;
using BazaKontrahentowProject.Entities.Connection;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Microsoft.Win32;

namespace BraneTor.Podmioty.Windows
{
    /// <summary>
    /// Interaction logic for WindowDownloadDatabaseFromServer.xaml
    /// </summary>
    public partial class WindowDownloadDatabaseFromServer : Window, INotifyPropertyChanged
    {
        private KonfiguracjaBazyDanych konfiguracjaBazyDanychTemp;
        /// <summary>
        /// Raising PropertyChanged here refreshes bindings only when the whole configuration object
        /// is replaced, not when its members change.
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
                OnPropertyChanged(MembersOf<WindowDownloadDatabaseFromServer>.GetName(x=>x.KonfiguracjaBazyDanychTemp));
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The fields fill a new server configuration, which the download then uses.
        /// </summary>
        public WindowDownloadDatabaseFromServer()
        {
            InitializeComponent();
            // Set through the property, but no handler is subscribed yet during construction, so
            // no event is raised.
            KonfiguracjaBazyDanychTemp = new KonfiguracjaBazyDanych { DatabaseType = KonfiguracjaUzytkownikaProjekt.Enums.DatabaseTypes.REMOTE_SERVER_DB };
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate first means a subscriber removed between the null check and the
            // call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        #region ControlMethods
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ButtonAnulujClicked(object sender, RoutedEventArgs e)
        {
            Close();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ButtonDownloadClicked(object sender, RoutedEventArgs e)
        {
            DownloadDatabaseFromServer();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DBTestPolaczenia(object sender, RoutedEventArgs e)
        {
            StatusOperacji.Status status = TestPolaczeniaStatus();
            string message, title;
            if (status.Success)
            {
                title = BazaKontrahentowProject.Teksty.Informacje.Connection.ConnectionWithDatabaseSucess;
                // With no database name the test can only reach the server, so the server-level
                // success title replaces the database one.
                if(string.IsNullOrEmpty(DBNazwaBazyDanychTextBox.Text.Trim()))
                    title = BazaKontrahentowProject.Teksty.Informacje.Connection.ConnectionWithServerSucess;
                message = string.Empty;
                WPFMessages.Information.Show (title, message, this);
            }
            else
                WPFMessages.Error.Show(BazaKontrahentowProject.Teksty.Bledy.Connection.ConnectionError, status.Message, this);
        }
        #endregion
        #region Methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        StatusOperacji.Status TestPolaczeniaStatus()
        {
            SslConfiguration sslConfiguration = null;
            // IsChecked is a nullable bool, so an indeterminate checkbox counts as no SSL.
            bool UseSSL = checkBoxUseSSL.IsChecked == true ? true : false;
            // The SSL settings are built only when the checkbox is on and both the certificate
            // path and its password are filled. Otherwise sslConfiguration stays null even if
            // UseSSL is true.
            if (UseSSL == true && !string.IsNullOrEmpty(textBoxCertLocation.Text.Trim()) && !string.IsNullOrEmpty(DBHasloTextBoxSSL.Password))
                sslConfiguration = new SslConfiguration(textBoxCertLocation.Text.Trim(), DBHasloTextBoxSSL.Password);

            // A null port turns into an empty string through Nullable.ToString. A value of 5432 is
            // passed as "5432".
            ConnectionConfiguration connectionConfiguration = new ConnectionConfiguration(DBAdresSerweraTextBox.Text.Trim(),
                DBNazwaUzytkownikaTextBox.Text.Trim(), DBPortIntegerUpDown.Value.ToString(), DBHasloTextBox.Password, UseSSL, DBNazwaBazyDanychTextBox.Text.Trim(), sslConfiguration);

            return DatabaseHelper.TestConnectionToDbOnServer(connectionConfiguration, true);
        }

        private StatusOperacji.Status Status()
        {
            // Any empty required field clears Success, but no Message is assigned here. The SSL
            // fields are not among the required ones.
            StatusOperacji.Status status = new StatusOperacji.Status(true); ;
            if (string.IsNullOrEmpty(DBAdresSerweraTextBox.Text.Trim()))
                status.Success = false;
            if (string.IsNullOrEmpty(DBNazwaUzytkownikaTextBox.Text.Trim()))
                status.Success = false;
            int? port = DBPortIntegerUpDown.Value;
            if (port == null)
                status.Success = false;
            if (string.IsNullOrEmpty(DBHasloTextBox.Password))
                status.Success = false;
            if (string.IsNullOrEmpty(DBNazwaBazyDanychTextBox.Text.Trim()))
                status.Success = false;
            return status;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void DownloadDatabaseFromServer()
        {
            StatusOperacji.Status status = Status();
            if (!status.Success)
            {
                WPFMessages.Error.Show(status.Message, this);
                return;
            }
            // The connection is tested again even if the user already pressed the test button, so
            // stale or edited values fail here before the export runs.
            status = TestPolaczeniaStatus();
            if (!status.Success)
            {
                WPFMessages.Error.Show(BazaKontrahentowProject.Teksty.Bledy.Connection.ConnectionError, status.Message, this);
                return;
            }
            // The export receives the bound configuration object, not the connection settings just
            // tested. When it fails, the window stays open so the user can correct the fields.
            status = ObslugaOknaGlownego.EksportPlikBazyKontrahentow(this, KonfiguracjaBazyDanychTemp, false);
            if (status.Success)
                Close();
        }
        #endregion
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonPickCertLocation_Click(object sender, RoutedEventArgs e)
        {
            string sslCertLocation = ObslugaOknaGlownego.OpenCertificateFileDialog(this);
            // An empty result, such as a cancelled dialog, keeps the previously chosen path.
            if (!string.IsNullOrEmpty(sslCertLocation))
                textBoxCertLocation.Text = sslCertLocation;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DBHasloTextBoxSSLLostFocus_EventHandler(object sender, RoutedEventArgs e)
        {
            // PasswordBox.Password cannot be data-bound, so the configuration gets the value only
            // when the box loses focus.
            this.KonfiguracjaBazyDanychTemp.CertificatePasswordEncrypted = DBHasloTextBoxSSL.Password;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void gridDbSSLSettings_IsChecked(object sender, RoutedEventArgs e)
        {
            // Checking SSL enables the grid of certificate controls.
            gridDbSSLSettings.IsEnabled = true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void gridDbSSLSettings_IsCucheked(object sender, RoutedEventArgs e)
        {
            // Unchecking SSL disables the certificate controls again.
            gridDbSSLSettings.IsEnabled = false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DBHasloTextBoxLostFocus_EventHandler(object sender, RoutedEventArgs e)
        {
            // Like the certificate password, this value reaches the configuration only on lost
            // focus.
            this.KonfiguracjaBazyDanychTemp.PasswordEncrypted = DBHasloTextBox.Password;
        }

        private void Window_Loaded_1(object sender, RoutedEventArgs e)
        {
            // Setting the data context on load lets XAML bindings resolve against this window's
            // properties.
            this.DataContext = this;
        }
    }
}
