/*
 * Copies the values of the configuration window's controls into KonfiguracjaUzytkownika when the
 * user accepts, then closes the dialog with a positive result. Validation runs first and shows all
 * collected errors together. The two technical folder steps run next, and either one can stop the
 * method before any setting is written. The general, e-declaration and print groups are written
 * only under an active commercial activation, while the mail, proxy, database and export groups
 * are written in every case. Database values change only when IsDbDataChanged reports edits, and a
 * failed database check keeps the window open.
 */
using BazaKontrahentowProject.Teksty.Bledy;
using ClassExtensionProject;
using ConfigurableProxy.Entities;
using ConfigurableProxy.Enums;
using Nordazo.AktywacjaAplikacji;
using Nordazo.AktywacjaAplikacji.Enums;
using KonfiguracjaUzytkownikaProjekt;
using KonfiguracjaUzytkownikaProjekt.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WPFMessages;
using WzoryDrukowUstawienia.Enums;

namespace BraneTor.Okna.Poczta
{
    public partial class OknoKonfiguracja : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Akceptuje zmiany dokonane w oknie
        /// </summary>
        private void AkceptujBtnClick(bool wymagaRestartu)
        {
            List<string> bledy;
            // WalidacjaKonfiguracji returns false when something is invalid and fills bledy. A
            // false result with a null or empty list still stops the method, but without showing
            // any message.
            if (WalidacjaKonfiguracji(out bledy) == false)
            {
                if (bledy == null || bledy.Any() == false)
                    return;

                // Each error is followed by a newline, so the errors "A" and "B" become "A\nB\n"
                // in a single message box.
                string komunikat = string.Empty;
                foreach (var blad in bledy)
                    komunikat = string.Concat(komunikat, blad, Environment.NewLine);

                // Clears any override cursor so the normal pointer shows while the error box is
                // open.
                Mouse.OverrideCursor = null;
                WPFMessages.Error.Show(komunikat, this);
                return;
            }

            // Collects abort decisions from the folder and database steps. Returning at the two
            // folder checks happens before any KonfiguracjaUzytkownika assignment, so every
            // setting stays as it was.
            bool przerwij = false;

            #region Foldery technologiczne

            // E-Deklaracje
            if (string.IsNullOrEmpty(textBoxDeclarationsFolder.Text) == false)
                przerwij = ZmienFolderDeklaracji();

            // The flat-files folder step runs only if the declarations folder step did not ask to
            // abort.
            if (przerwij) return;

            // Bazy lokalne
            if (string.IsNullOrEmpty(textBoxFlatFilesFolder.Text) == false)
                przerwij = SaveConfiguration();

            if (przerwij) return;

            #endregion

            // The settings inside this block are left unchanged when the commercial activation is
            // not active.
            if (AktywacjaInfo.AplikacjaJestKomercyjnaAktywna)
            {
                #region Ustawienia ogólne

                // IsChecked.Value throws InvalidOperationException if a checkbox is in the
                // indeterminate state, so these checkboxes must stay two-state.
                KonfiguracjaUzytkownika.Ogolne.CzyWeryfikowacDruk = checkBoxWeryfikujDruk.IsChecked.Value;
                KonfiguracjaUzytkownika.Ogolne.CzySprawdzacStatusVat = checkBoxWeryfikujStatusVat.IsChecked.Value;
                KonfiguracjaUzytkownika.Ogolne.CzySprawdzacStatusVatPrzedImportemKontrahenta = checkBoxWeryfikujVatPodczasImportu.IsChecked.Value;
                KonfiguracjaUzytkownika.Ogolne.CzySprawdzacStatusVatPodczasWypelnianiaDruku = checkBoxWeryfikujVatPodczasWypelnianiaDruku.IsChecked.Value;
                KonfiguracjaUzytkownika.Ogolne.CzySprawdzacStatusVatPrzedWysylka = checkBoxWeryfikujVatPrzedWysylka.IsChecked.Value;
                KonfiguracjaUzytkownika.Ogolne.CzySprawdzacStatusVatPrzedImportemDokumentu = checkBoxWeryfikujVatPrzedImportemDokumentu.IsChecked.Value;
                KonfiguracjaUzytkownika.Ogolne.TurnOffFillInExamplesNotification = checkBoxTurnOffFillInExamplesNotification.IsChecked.Value;
                KonfiguracjaUzytkownika.Ogolne.TurnOffAutoApplyPackageFormsUpdate = checkBoxTurnOffAutoApplyPackageFormsUpdate.IsChecked.Value;
                KonfiguracjaUzytkownika.Ogolne.DontShowControlIsOnTheNextPageQuestion = checkBoxDontShowControlIsOnTheNextPageQuestion.IsChecked.Value;
                KonfiguracjaUzytkownika.Ogolne.TurnOffLicenseAutoExtension = checkBoxTurnOffAutoLicenseExtension.IsChecked.Value;

                #endregion

                #region E-deklaracje

                // Value.Value throws if the numeric box is empty, so the box must always hold a
                // number here.
                KonfiguracjaUzytkownika.UstawieniaEDeklaracje.NumberOfTriesSendingToEDeclarations = textBoxNumberOfTriesSendingToEDeclarations.Value.Value;
                KonfiguracjaUzytkownika.UstawieniaEDeklaracje.DisableGettingUpoAfterSending = checkBoxDisableGettingUpo.IsChecked.Value;

                #endregion
            }

            // If none of the three radio buttons is checked, TurnOffAttachmentPanel keeps its
            // previous value.
            if (radioShowAttachmentsPanel.IsChecked == true)
                KonfiguracjaUzytkownika.Ogolne.TurnOffAttachmentPanel = ShowingAttachmentsPanel.SHOW;
            else if (radioHideAttachmentsPanel.IsChecked == true) KonfiguracjaUzytkownika.Ogolne.TurnOffAttachmentPanel = ShowingAttachmentsPanel.HIDE;
            else if (radioShowHideAttachmentsPanelBasedOnLastSetting.IsChecked == true) KonfiguracjaUzytkownika.Ogolne.TurnOffAttachmentPanel = ShowingAttachmentsPanel.BASED_ON_LAST_SETTING;

            #region poczta

            #region Typ szyfrowania

            // With no selection the mode is BEZ_SZYFROWANIA. The cast requires SelectedValue to
            // hold a PocztaTrybySzyfrowania value.
            KonfiguracjaUzytkownika.Smtp.TrybSzyfrowania = SzyfrowanieCombo.SelectedValue != null ? (PocztaTrybySzyfrowania) SzyfrowanieCombo.SelectedValue
                                                               : PocztaTrybySzyfrowania.BEZ_SZYFROWANIA;
            #endregion

            #region Adres serwera i port SMTP

            KonfiguracjaUzytkownika.Smtp.AdresSerwera = AdresSerweraTextBox.Text.Trim();

            int port;
            // Text that is not a number becomes port 0. For example, " 587 " is trimmed and gives
            // 587, while "abc" gives 0.
            if (int.TryParse(PortTextBox.Text.Trim(), out port) == false) port = 0;
            KonfiguracjaUzytkownika.Smtp.Port = port;

            int limitCzasu;
            // The timeout follows the same rule: unparsable text is stored as 0.
            if (int.TryParse(timeout.Text.Trim(), out limitCzasu) == false) limitCzasu = 0;
            KonfiguracjaUzytkownika.Smtp.Timeout = limitCzasu;

            #endregion

            #region Typ uwierzytelniania

            // With no selection the mode is BEZ_UWIERZYTELNIANIA. The cast requires a
            // PocztaTrybyUwierzytelniania value.
            KonfiguracjaUzytkownika.Smtp.TrybUwierzytelniania = UwierzytelnianieCombo.SelectedValue != null ? (PocztaTrybyUwierzytelniania) UwierzytelnianieCombo.SelectedValue
                                                                    : PocztaTrybyUwierzytelniania.BEZ_UWIERZYTELNIANIA;
            #endregion

            #region Dane użytkownika

            KonfiguracjaUzytkownika.Smtp.AdresEmail = AdresEmailTextBox.Text.Trim();
            KonfiguracjaUzytkownika.Smtp.Uzytkownik = UzytkownikTextBox.Text.Trim();
            // The password is trimmed, so spaces at its start or end are not kept.
            KonfiguracjaUzytkownika.Smtp.HasloOdszyfrowane = HasloTextBox.Password.Trim();

            #endregion

            #region Sposób otewrania dokumentów

            // When neither radio button is checked, BRAK_DANYCH is stored.
            if (MamKlientaPocztowego.IsChecked == true)
                KonfiguracjaUzytkownika.Smtp.SposobWysylaniaDrukow = PocztaSposobWysylaniaDrukow.KLIENT_POCZTOWY;
            else if (NieMamKlientaPocztowego.IsChecked == true)
                KonfiguracjaUzytkownika.Smtp.SposobWysylaniaDrukow = PocztaSposobWysylaniaDrukow.APLIKACJA_BRANETOR;
            else
                KonfiguracjaUzytkownika.Smtp.SposobWysylaniaDrukow = PocztaSposobWysylaniaDrukow.BRAK_DANYCH;

            #endregion

            #region Kopia wiadomosci

            // An unchecked or indeterminate checkbox both give BRAK_KOPII.
            if (checkBoxKopiaSmtp.IsChecked == true)
                KonfiguracjaUzytkownika.Smtp.RodzajKopiiWiadomosci = PocztaRodzajeKopiiWiadomosci.SMTP;
            else
                KonfiguracjaUzytkownika.Smtp.RodzajKopiiWiadomosci = PocztaRodzajeKopiiWiadomosci.BRAK_KOPII;

            #endregion

            #endregion

            #region Konfiguracja Proxy

            // The first checked option wins. If none is checked, ConfigType keeps its old value.
            // Credentials are cleared only for the no-proxy choice.
            if (configTypeAutoScript.IsChecked.Value)
                KonfiguracjaUzytkownika.KonfiguracjaProxy.ConfigType = ConfigType.AutomaticProxyConfigurationScript;
            else if (configTypeManual.IsChecked.Value)
                KonfiguracjaUzytkownika.KonfiguracjaProxy.ConfigType = ConfigType.DirectProxy;
            else if (configTypeNoProxy.IsChecked.Value)
            {
                KonfiguracjaUzytkownika.KonfiguracjaProxy.ConfigType = ConfigType.NoProxy;
                KonfiguracjaUzytkownika.KonfiguracjaProxy.Credentials = null;
            }
            else if (configTypeSystem.IsChecked.Value)
                KonfiguracjaUzytkownika.KonfiguracjaProxy.ConfigType = ConfigType.SystemSettings;
            else if (configTypeAutoDiscover.IsChecked.Value)
                KonfiguracjaUzytkownika.KonfiguracjaProxy.ConfigType = ConfigType.AutomaticBrowserSettings;

            // The HTTP address is kept only for manual configuration and is emptied for every
            // other type.
            KonfiguracjaUzytkownika.KonfiguracjaProxy.HTTPAddress.Address = configTypeManual.IsChecked == true ? httpAdresAdres.Text.Trim() : string.Empty;
            // An empty port box gives 0, and any non-manual type also stores 0.
            KonfiguracjaUzytkownika.KonfiguracjaProxy.HTTPAddress.Port = configTypeManual.IsChecked == true ? (httpAdresPort.Value ?? 0) : 0;

            KonfiguracjaUzytkownika.KonfiguracjaProxy.UseHTTPAdressAsDefault = configTypeManual.IsChecked == true ? useHTTPAdressAsDefault.IsChecked.Value : false;

            // The SSL values are copied from the HTTP values assigned just above, so this block
            // must stay after those assignments.
            if (configTypeManual.IsChecked.Value && useHTTPAdressAsDefault.IsChecked.Value)
            {
                KonfiguracjaUzytkownika.KonfiguracjaProxy.SSLAddress.Address = KonfiguracjaUzytkownika.KonfiguracjaProxy.HTTPAddress.Address;
                KonfiguracjaUzytkownika.KonfiguracjaProxy.SSLAddress.Port = KonfiguracjaUzytkownika.KonfiguracjaProxy.HTTPAddress.Port;
            }
            else if (configTypeManual.IsChecked.Value)
            {
                KonfiguracjaUzytkownika.KonfiguracjaProxy.SSLAddress.Address = sslAdresAdres.Text.Trim();
                KonfiguracjaUzytkownika.KonfiguracjaProxy.SSLAddress.Port = sslAdresPort.Value ?? 0;
            }
            else
            {
                // Non-manual types leave no SSL address or port behind.
                KonfiguracjaUzytkownika.KonfiguracjaProxy.SSLAddress.Address = string.Empty;
                KonfiguracjaUzytkownika.KonfiguracjaProxy.SSLAddress.Port = 0;
            }

            // Exclusion patterns apply only to manual configuration. The script URL on the next
            // line applies only to the automatic script type.
            KonfiguracjaUzytkownika.KonfiguracjaProxy.ExcludePatterns = configTypeManual.IsChecked == true ? excludePatterns.Text.Trim() : string.Empty;
            KonfiguracjaUzytkownika.KonfiguracjaProxy.AutoConfigUrl = configTypeAutoScript.IsChecked == true ? autoConfigUrl.Text.Trim() : string.Empty;
            #endregion

            if (AktywacjaInfo.AplikacjaJestKomercyjnaAktywna)
            {
                #region Ustawienia drukowania

                // A null IsChecked is treated like false. Original size takes priority, then
                // percentage scaling, and Dopasowanie is used when neither is checked.
                switch (radioButtonOriginalSize.IsChecked)
                {
                    case true:
                        KonfiguracjaUzytkownika.UstawieniaDrukowanie.TrybSkalowania = TrybSkalowania.Oryginalny;
                        break;

                    case null:
                    case false:
                        switch (radioButtonScalableSize.IsChecked)
                        {
                            case true:
                                KonfiguracjaUzytkownika.UstawieniaDrukowanie.TrybSkalowania = TrybSkalowania.Procentowy;
                                break;

                            case null:
                            case false:
                                KonfiguracjaUzytkownika.UstawieniaDrukowanie.TrybSkalowania = TrybSkalowania.Dopasowanie;
                                break;
                        }

                        break;
                }

                KonfiguracjaUzytkownika.UstawieniaDrukowanie.CzyZachowacProporcje = checkBoxZachowajProporcje.IsChecked.Value;
                // The scale and the margins are read from nullable numeric controls, so an empty
                // control throws here.
                KonfiguracjaUzytkownika.UstawieniaDrukowanie.Skala = numericPercent.Value.Value;
                KonfiguracjaUzytkownika.UstawieniaDrukowanie.MarginesGorny = numericMarginTop.Value.Value;
                KonfiguracjaUzytkownika.UstawieniaDrukowanie.MarginesLewy = numericMarginLeft.Value.Value;
                // SelectedIndex is cast directly to the enum, so the order of the combo items must
                // match the enum values. With no selection the index is -1, and that value is
                // stored as is.
                KonfiguracjaUzytkownika.UstawieniaDrukowanie.WyrownanieDrukuPionowe = (WyrownanieDrukuPionowe) comboBoxWyrownaniePionowe.SelectedIndex;
                KonfiguracjaUzytkownika.UstawieniaDrukowanie.WyrownanieDrukuPoziome = (WyrownanieDrukuPoziome) comboBoxWyrownaniePoziome.SelectedIndex;
                KonfiguracjaUzytkownika.UstawieniaDrukowanie.CzyWylaczoneDrukowanieStopki = checkBoxWylaczoneDrukowanieStopki.IsChecked.Value;
                KonfiguracjaUzytkownika.UstawieniaDrukowanie.PrintFills = checkPrintFills.IsChecked.Value;

                #endregion
            }

            #region Baza danych

            // The database settings are rewritten only when IsDbDataChanged reports a change.
            if (IsDbDataChanged())
            {
                // Starts as success so that a file database skips the name check and the
                // connection test and is saved directly.
                var odpowiedz = new StatusOperacji.Status(true);

                if (BazaNaSerwerzeCheckBox.IsChecked.Value)
                {
                    // The name is checked before any connection attempt. An invalid name shows its
                    // message and skips the connection test.
                    var statusNazwy = BazaKontrahentowProject.DatabaseHelper.CheckIfDatabaseNameIsValid(DBNazwaBazyDanychTextBox.Text.Trim());
                    if (statusNazwy.Success == false)
                    {
                        przerwij = true;
                        WPFMessages.Error.Show(statusNazwy.Message, this);
                    }
                    else
                    {
                        // The connection test result decides below whether the server settings are
                        // saved.
                        odpowiedz = CheckConnection();
                    }
                }

                // Reached only when the database name check did not fail, or when the database is
                // not on a server.
                if (przerwij == false)
                {
                    if (odpowiedz.Success)
                    {
                        // Dostawca bazy danych
                        if (BazaWPlikuCheckBox.IsChecked.Value)
                            KonfiguracjaUzytkownika.KonfiguracjaBazyDanych.DatabaseType = DatabaseTypes.FILE_DB;
                        else if (BazaNaSerwerzeCheckBox.IsChecked.Value)
                            KonfiguracjaUzytkownika.KonfiguracjaBazyDanych.DatabaseType = DatabaseTypes.REMOTE_SERVER_DB;

                        KonfiguracjaUzytkownika.KonfiguracjaBazyDanych.ServerAdress = DBAdresSerweraTextBox.Text.Trim();
                        // The value of DBPortIntegerUpDown is assigned directly, so an empty
                        // control passes through unchanged.
                        KonfiguracjaUzytkownika.KonfiguracjaBazyDanych.Port = DBPortIntegerUpDown.Value;
                        KonfiguracjaUzytkownika.KonfiguracjaBazyDanych.DatabaseName = DBNazwaBazyDanychTextBox.Text.Trim();
                        KonfiguracjaUzytkownika.KonfiguracjaBazyDanych.UserName = DBNazwaUzytkownikaTextBox.Text.Trim();

                        #region Zapis hasła

                        // Zapisujemy haslo z DBHasloTextBox
                        KonfiguracjaUzytkownika.KonfiguracjaBazyDanych.PasswordEncrypted = DBHasloTextBox.Password;

                        // The SSL checkbox is read with Value and must not be indeterminate.
                        KonfiguracjaUzytkownika.KonfiguracjaBazyDanych.UseSsl = checkBoxUseSSL.IsChecked.Value;
                        KonfiguracjaUzytkownika.KonfiguracjaBazyDanych.CertificateLocationEncrypted = textBoxCertLocation.Text.Trim();

                        // Zapisujemy haslo z DBHasloTextBoxSSL
                        KonfiguracjaUzytkownika.KonfiguracjaBazyDanych.CertificatePasswordEncrypted = DBHasloTextBoxSSL.Password;

                        #endregion
                    }
                    else
                    {
                        przerwij = true;
                        // Shows the formatted connection error with the message from the test
                        // result and keeps the window open.
                        WPFMessages.Error.Show(string.Format(Connection.ConnectionError, "Wykryto usterkę"), odpowiedz.Message, this);
                    }

                    // Set whenever the name check passed, whether or not the connection test
                    // succeeded.
                    ApplicationNeedsToBeRestarted = true;
                }
            }

            #endregion

            #region Konfiguracja eksportu
            // This checkbox is checked for null and for an indeterminate state before it is read,
            // unlike the other checkboxes.
            if (checkBoxProtectPDFFile != null && checkBoxProtectPDFFile.IsChecked.HasValue)
                KonfiguracjaUzytkownika.KonfiguracjaEksportu.ProtectPDFFromEditing = checkBoxProtectPDFFile.IsChecked.Value;
            #endregion

            // A caller that passes wymagaRestartu forces the restart flag even when no database
            // change occurred.
            if (wymagaRestartu) ApplicationNeedsToBeRestarted = true;

            // A database abort returns only here, after the mail, proxy, print and export values
            // have already been written to KonfiguracjaUzytkownika.
            if (przerwij) return;

            Mouse.OverrideCursor = null;
            // Setting DialogResult to true reports acceptance to the code that opened the window,
            // which is then closed.
            DialogResult = true;
            Close();
        }
    }
}
