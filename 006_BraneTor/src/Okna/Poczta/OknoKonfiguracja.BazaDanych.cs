/*
 * Drives the database part of the configuration window, plus a few other handlers for the help
 * keyword, margin and percent fields and the declarations folder. LoadDatabaseConfiguration fills
 * the connection controls. On a first load it also stores each value in the control's Tag, and
 * IsDbDataChanged later compares the current values against those Tags. Testing a connection and
 * running the connection creator both read the current control values. After a successful creator
 * run, the returned configuration is reloaded without touching the Tags, so a difference from the
 * earlier baseline triggers AkceptujBtnClick(true).
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using BazaKontrahentowProject;
using BazaKontrahentowProject.Entities.Connection;
using BraneTor.Dictionaries.Windows;
using BraneTor.Enums;
using BraneTor.Helpers;
using BraneTor.Podmioty.Windows;
using KonfiguracjaUzytkownikaProjekt;
using KonfiguracjaUzytkownikaProjekt.Enums;
using WpfHelper;
using MessageBox = System.Windows.MessageBox;
using TextBox = System.Windows.Controls.TextBox;
using WzoryDrukowUstawienia;
using System.ComponentModel;

namespace BraneTor.Okna.Poczta
{
    public partial class OknoKonfiguracja : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// The window's help keyword follows the selected tab, taken from that TabItem's own help
        /// keyword; when the selection is not a TabItem, the keyword is cleared to null.
        /// </summary>
        private void zakladki_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.zakladki.SelectedItem is TabItem selectedItem)
            {
                WpfHelper.WpfHelper.SetHelpKeyword(this, WpfHelper.WpfHelper.GetHelpKeyword(selectedItem));
            }
            else
            {
                WpfHelper.WpfHelper.SetHelpKeyword(this, null);
            }
        }

        private void NumericMarginLeft_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // A cleared field reports a null NewValue; writing 0 back raises ValueChanged again
            // with a non-null value, so the margin never stays empty and the handler does not
            // loop.
            if (e.NewValue == null)
            {
                this.numericMarginLeft.Value = 0;
            }
        }

        private void NumericMarginTop_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (e.NewValue == null)
            {
                this.numericMarginTop.Value = 0;
            }
        }

        private void NumericPercent_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Unlike the margins, an emptied percent falls back to 100 rather than 0.
            if (e.NewValue == null)
            {
                this.numericPercent.Value = 100;
            }
        }

        private void ButtonWyborSlownikow_OnClick(object sender, RoutedEventArgs e)
        {
            DictionariesListWindow dictionariesListWindow = new DictionariesListWindow
            {
                Owner = this
            };

            // Shown modally with this window as owner; its result is not read here.
            dictionariesListWindow.ShowDialog();
        }

        private void ButtonOpenFolder_OnClick(object sender, RoutedEventArgs e)
        {
            using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
            {
                folderBrowserDialog.Description = "";
                folderBrowserDialog.ShowNewFolderButton = true;
                folderBrowserDialog.RootFolder = Environment.SpecialFolder.MyComputer;

                // Only OK copies the chosen path, so cancelling leaves the current folder text
                // unchanged.
                if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.textBoxDeclarationsFolder.Text = folderBrowserDialog.SelectedPath;
                }
            }
        }

        private void textBoxDeclarationsFolder_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Every text change sets the flag, including programmatic ones from the folder picker
            // and the reset button; nothing in these handlers clears it again.
            this._zmienionoFolderDeklaracji = true;
        }

        private void Button_ClickResetFolder(object sender, RoutedEventArgs e)
        {
            // Goes through TextChanged like any other edit, so resetting also sets
            // _zmienionoFolderDeklaracji.
            this.textBoxDeclarationsFolder.Text = Ustawienia.KatalogMojeDokumenty;
        }

        /// <summary>
        /// Only the Checked events are handled, so which controls are enabled depends on which of
        /// the two boxes was checked last.
        /// </summary>
        private void BazaWPlikuCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            this.DBUstawieniaOgolneGroupBox.IsEnabled = false;
            this.DBUstawieniaZaawansowaneGroupBox.IsEnabled = false;
            this.dbTestConnection.IsEnabled = false;
            this.dbRunCreator.IsEnabled = false;
        }
        private void BazaNaSerwerzeCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            this.DBUstawieniaOgolneGroupBox.IsEnabled = true;
            this.DBUstawieniaZaawansowaneGroupBox.IsEnabled = true;
            this.dbTestConnection.IsEnabled = true;
            this.dbRunCreator.IsEnabled = true;
        }

        private bool IsDbDataChanged()
        {
            bool result = false;
            // Each control's Tag must already hold its baseline, as LoadDatabaseConfiguration
            // stores it; a null Tag would fail the cast or the ToString call. Checks stop at the
            // first difference found.
            if (this.BazaWPlikuCheckBox.IsChecked != (bool)this.BazaWPlikuCheckBox.Tag)
            {
                result = true;
            }
            else if (this.BazaNaSerwerzeCheckBox.IsChecked != (bool)this.BazaNaSerwerzeCheckBox.Tag)
            {
                result = true;
            }
            else if (this.DBAdresSerweraTextBox.Text.Trim() != this.DBAdresSerweraTextBox.Tag.ToString())
            {
                result = true;
            }
            else if (this.DBPortIntegerUpDown.Value != (int?)this.DBPortIntegerUpDown.Tag)
            {
                result = true;
            }
            else if (this.DBNazwaBazyDanychTextBox.Text.Trim() != this.DBNazwaBazyDanychTextBox.Tag.ToString())
            {
                result = true;
            }
            else if (this.DBNazwaUzytkownikaTextBox.Text.Trim() != this.DBNazwaUzytkownikaTextBox.Tag.ToString())
            {
                result = true;
            }
            else if (this.DBHasloTextBox.Password != this.DBHasloTextBox.Tag.ToString())
            {
                result = true;
            }
            else if (this.checkBoxUseSSL.IsChecked.Value != (bool)this.checkBoxUseSSL.Tag)
            {
                result = true;
            }
            else if (this.textBoxCertLocation.Text.Trim() != this.textBoxCertLocation.Tag.ToString())
            {
                result = true;
            }
            else if (this.DBHasloTextBoxSSL.Password != this.DBHasloTextBoxSSL.Tag.ToString())
            {
                result = true;
            }
            return result;
        }

        private void dbTestConnection_Click(object sender, RoutedEventArgs e)
        {
            string sucessMessage = "";
            string errorMessage = "";
            StatusOperacji.Status result = this.CheckConnection();

            if (result.Success)
            {
                // On success, the message depends only on the database name. An empty name means
                // only the server was reached; otherwise the database itself was.
                if (string.IsNullOrEmpty(this.DBNazwaBazyDanychTextBox.Text.Trim()))
                {
                    sucessMessage = BazaKontrahentowProject.Teksty.Informacje.Connection.ConnectionWithServerSucess;
                }
                else
                {
                    sucessMessage = BazaKontrahentowProject.Teksty.Informacje.Connection.ConnectionWithDatabaseSucess;
                }

                MessageBox.Show(this, sucessMessage, string.Empty, MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                // The generic connection error goes first, followed by the status message on a new
                // line.
                sucessMessage = BazaKontrahentowProject.Teksty.Bledy.Connection.ConnectionError;
                errorMessage = result.Message;

                MessageBox.Show(this, sucessMessage + Environment.NewLine + errorMessage, string.Empty, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private StatusOperacji.Status CheckConnection()
        {
            SslConfiguration sslConfiguration = null;

            if (this.checkBoxUseSSL.IsChecked == true)
            {
                // SSL settings are passed only when the box is checked and both the certificate
                // path and its password are non-empty. Otherwise sslConfiguration stays null even
                // though UseSSL is still passed as true.
                if (!string.IsNullOrEmpty(this.textBoxCertLocation.Text.Trim()) && !string.IsNullOrEmpty(this.DBHasloTextBoxSSL.Password))
                {
                    sslConfiguration = new SslConfiguration(this.textBoxCertLocation.Text.Trim(), this.DBHasloTextBoxSSL.Password);
                }
            }

            // A null port turns into an empty string through ToString on the nullable value.
            ConnectionConfiguration configuration = new ConnectionConfiguration(this.DBAdresSerweraTextBox.Text.Trim(), this.DBNazwaUzytkownikaTextBox.Text.Trim(), this.DBPortIntegerUpDown.Value.ToString(), this.DBHasloTextBox.Password, this.checkBoxUseSSL.IsChecked.Value, this.DBNazwaBazyDanychTextBox.Text.Trim(), sslConfiguration);

            return DatabaseHelper.TestConnectionToDbOnServer(configuration, true);
        }

        private void dbRunCreator_Click(object sender, RoutedEventArgs e)
        {
            // The fields are written to the result of Clone rather than to
            // KonfiguracjaUzytkownika.KonfiguracjaBazyDanych itself, and the creator receives that
            // object.
            KonfiguracjaBazyDanych databaseConfiguration = (KonfiguracjaBazyDanych)KonfiguracjaUzytkownika.KonfiguracjaBazyDanych.Clone();
            databaseConfiguration.ServerAdress = this.DBAdresSerweraTextBox.Text.Trim();
            databaseConfiguration.Port = this.DBPortIntegerUpDown.Value;
            databaseConfiguration.DatabaseName = this.DBNazwaBazyDanychTextBox.Text.Trim();
            databaseConfiguration.UserName = this.DBNazwaUzytkownikaTextBox.Text.Trim();
            databaseConfiguration.PasswordEncrypted = this.DBHasloTextBox.Password;
            databaseConfiguration.UseSsl = this.checkBoxUseSSL.IsChecked.Value;
            databaseConfiguration.CertificateLocationEncrypted = this.textBoxCertLocation.Text.Trim();
            databaseConfiguration.CertificatePasswordEncrypted = this.DBHasloTextBoxSSL.Password;

            WindowConnectionCreator windowConnectionCreator = new WindowConnectionCreator(databaseConfiguration) { Owner = this };
            windowConnectionCreator.ShowDialog();

            // Nothing happens after the dialog unless it reports SuccessfullConnection.
            if (windowConnectionCreator.SuccessfullConnection)
            {
                // Passing true keeps the old Tags, so IsDbDataChanged measures the creator's
                // result against the values loaded before. Any difference accepts the window
                // through AkceptujBtnClick(true).
                this.LoadDatabaseConfiguration(windowConnectionCreator.KonfiguracjaBazyDanychTemp, true);

                if (this.IsDbDataChanged())
                {
                    this.AkceptujBtnClick(true);
                }
            }
        }

        /// <summary>
        /// The flag isCorrectlyConnected decides whether the Tags are overwritten. False marks the
        /// loaded values as the unchanged baseline; true only updates what the controls show.
        /// </summary>
        private void LoadDatabaseConfiguration(KonfiguracjaBazyDanych configuration, bool isCorrectlyConnected)
        {
            DatabaseTypes databaseType = configuration.DatabaseType;

            if (databaseType == DatabaseTypes.FILE_DB)
            {
                // Setting IsChecked raises the Checked handlers above, which enable or disable the
                // server group boxes and buttons.
                BazaWPlikuCheckBox.IsChecked = true;
                if (!isCorrectlyConnected)
                {
                    BazaWPlikuCheckBox.Tag = true;
                    BazaNaSerwerzeCheckBox.Tag = false;
                }
            }
            else if (databaseType == DatabaseTypes.REMOTE_SERVER_DB)
            {
                BazaNaSerwerzeCheckBox.IsChecked = true;
                if (!isCorrectlyConnected)
                {
                    BazaNaSerwerzeCheckBox.Tag = true;
                    BazaWPlikuCheckBox.Tag = false;
                }
            }

            // The fields are filled for every database type. A type other than FILE_DB or
            // REMOTE_SERVER_DB leaves both checkboxes and their Tags untouched.
            DBAdresSerweraTextBox.Text = configuration.ServerAdress;
            this.DBPortIntegerUpDown.Value = configuration.Port;
            this.DBNazwaBazyDanychTextBox.Text = configuration.DatabaseName;
            this.DBNazwaUzytkownikaTextBox.Text = configuration.UserName;
            this.DBHasloTextBox.Password = configuration.PasswordEncrypted;
            this.checkBoxUseSSL.IsChecked = configuration.UseSsl;
            this.textBoxCertLocation.Text = configuration.CertificateLocationEncrypted;
            this.DBHasloTextBoxSSL.Password = configuration.CertificatePasswordEncrypted;

            // Tags are set after the controls are filled, so on a first load every control matches
            // its own Tag and IsDbDataChanged returns false.
            if (!isCorrectlyConnected)
            {
                this.DBAdresSerweraTextBox.Tag = configuration.ServerAdress;
                this.DBPortIntegerUpDown.Tag = configuration.Port;
                this.DBNazwaBazyDanychTextBox.Tag = configuration.DatabaseName;
                this.DBNazwaUzytkownikaTextBox.Tag = configuration.UserName;
                this.DBHasloTextBox.Tag = configuration.PasswordEncrypted;
                this.checkBoxUseSSL.Tag = configuration.UseSsl;
                this.textBoxCertLocation.Tag = configuration.CertificateLocationEncrypted;
                this.DBHasloTextBoxSSL.Tag = configuration.CertificatePasswordEncrypted;
            }
        }

        private void CheckConnection_Click(object sender, RoutedEventArgs e)
        {
            // This handler opens the certificate file dialog. An empty result, such as a cancelled
            // dialog, leaves the previous location in place.
            FileHelper.OpenFileDialogForCertificate(out string sciezka);

            if (!string.IsNullOrEmpty(sciezka))
            {
                this.textBoxCertLocation.Text = sciezka;
            }
        }

        private void BtnCert_Click(object sender, RoutedEventArgs e)
        {
            // The certificate buttons only toggle whether the SSL grid can be edited. The values
            // already in it are kept and are still read by CheckConnection and dbRunCreator_Click.
            this.gridDbSSLSettings.IsEnabled = true;
        }

        private void BtnNoCert_Click(object sender, RoutedEventArgs e)
        {
            this.gridDbSSLSettings.IsEnabled = false;
        }
    }
}
