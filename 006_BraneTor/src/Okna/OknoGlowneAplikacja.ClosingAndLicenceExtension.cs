/*
 * Handles the main window's closing, its page and keyboard navigation, and the licence reminder
 * and extension dialogs. The reminder check can try an automatic extension first, but only at
 * start-up and when the remaining days are under a set limit; otherwise it may show the activation
 * window. When either dialog is confirmed, the code sets Restartuj, and after an extension also
 * _restartBezKomunikatu, then calls Close. Close runs Window_OnClosing, which reads those flags,
 * asks about saving, clears temporary data, stores the user configuration and starts a new
 * instance. At start-up the reminder also writes its state to _obslugaRejestruAktywacji, and later
 * reminder checks read that state back.
 */
#region Using
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ApplicationUpdateChecker.Interfaces;
using DostawcaDrukowProject.FormsManager.Reload;
using DostawcaDrukowProject.Interfaces;
using DrukProject.Enums;
using Nordazo.AktywacjaAplikacji;
using Nordazo.AktywacjaAplikacji.Enums;
using KonfiguracjaUzytkownikaProjekt;
using WPFMessages;
using WPFMessages.Enums;
using WPFMessages.Windows;

using ControlTools = BraneTor.ControlManagementTools.ControlTools;
#endregion

namespace BraneTor.Okna
{
    public partial class OknoGlowneAplikacja : Window, IPackageFormReloader, IPackageStoreDeclarationId, IAktualizacjaCheckWindow, IActivationProcessWatcher, IPackageFormsProvider, INotifyPropertyChanged
    {
        #region ComboBoxItem_SelectionChanged

        /// <summary>
        /// A negative index means nothing is selected, so the first item is selected again. A
        /// ListBox is set directly, while a ComboBox goes through
        /// ControlTools.IndexSelectionChanged with index 0.
        /// </summary>
        private void ComboBoxItem_SelectionChanged(object sender, EventArgs e)
        {
            if (sender is ListBox lb)
            {
                if (lb.SelectedIndex < 0)
                    lb.SelectedIndex = 0;
            }
            else if (sender is ComboBox cb)
            {
                if (cb.SelectedIndex < 0)
                    ControlTools.IndexSelectionChanged(cb, 0);
            }
        }

        #endregion ComboBoxItem_SelectionChanged

        #region GlownePosTextBox_OnKeyDown

        private void GlownePosTextBox_OnKeyDown(object sender, KeyEventArgs e)
        {
            // With no current form, the key is left to normal WPF handling.
            if (AktualnyDruk == null)
                return;

            if (e.Key == Key.Tab || e.Key == Key.Return)
            {
                // Marking the key handled stops WPF's own Tab navigation and Return handling, so
                // only KontrolkaByTabOrder moves focus.
                e.Handled = true;

                // With Shift held, focus moves in the DO_TYTLU direction; otherwise it moves
                // DO_PRZODU.
                if (Keyboard.Modifiers.HasFlag(ModifierKeys.Shift))
                {
                    AktualnyDruk.KontrolkaByTabOrder(null, KierunekPrzechodzenia.DO_TYTLU, string.Empty);
                }
                else
                    AktualnyDruk.KontrolkaByTabOrder(null, KierunekPrzechodzenia.DO_PRZODU, string.Empty);
            }
        }

        #endregion GlownePosTextBox_OnKeyDown

        #region OknoGlowneAplikacja_OnClosing

        /// <summary>
        /// The sender is a MessageWindow, and its response decides the close. Yes saves the package
        /// and cancels the close if saving fails. Cancel cancels the close, and any other response
        /// lets it go ahead.
        /// </summary>
        private void OknoGlowneAplikacja_OnClosing(object sender, CancelEventArgs e)
        {
            bool czy_zamknac = true;

            ResponseEnum odpowiedz = (sender as MessageWindow).Response.ResponseEnum;

            if (odpowiedz == ResponseEnum.Yes)
            {
                // The third argument is true only when _packageCloudInfo is set.
                if (!ZapiszPakiet(false, false, _packageCloudInfo != null))
                    czy_zamknac = false;
            }
            else if (odpowiedz == ResponseEnum.Cancel)
            {
                czy_zamknac = false;
            }

            e.Cancel = !czy_zamknac;
        }

        #endregion OknoGlowneAplikacja_OnClosing

        #region Window_OnClosing

        /// <summary>
        /// The closing flag is set on DostawcaDrukow before any prompt. The finally block resets it
        /// only when the close ends cancelled, so it stays set only if the window really closes.
        /// </summary>
        private void Window_OnClosing(object sender, CancelEventArgs e)
        {
            if (DostawcaDrukow != null) SetTrwaZamykanieOknaProgramu(DostawcaDrukow, true);

            bool czy_kontynuowac = true;

            try
            {
                #region Restartuj

                // A restart uses a different save-and-continue prompt from a normal close. Both
                // return false when the user stops the close.
                if (Restartuj)
                {
                    // _restartBezKomunikatu is set together with Restartuj only after a licence extension,
                    // and in that case the notice about needing a restart is not shown.
                    if (!_restartBezKomunikatu)
                    {
                        // This notice is skipped when a licence extension requested the restart.
                        WPFMessages.Information.Show(Teksty.Informacje.Inne.InformacjaAplikacjaZmianyWymagajaPonownegoUruchomienia, this);
                    }

                    czy_kontynuowac = SaZmianyPytanieZapiszOrazKontynuacjaZamykanieProgramu(Teksty.Pytania.Inne.PytanieDrukCzyZapisacZmianyPrzedZamknieciemAplikacji, false);
                }
                else
                {
                    czy_kontynuowac = SaZmianyPytanieZapiszOrazKontynuacja(Teksty.Pytania.Inne.PytanieDrukCzyZapisacZmianyPrzedZamknieciemAplikacji, false);
                }

                #endregion Restartuj

                if (!czy_kontynuowac)
                    e.Cancel = true;

                // This also covers a cancel set earlier by another handler. Nothing is cleaned or
                // saved then, and the finally block resets the closing flag.
                if (e.Cancel)
                    return;

                if (_financialStatementConversionManager != null)
                {
                    _financialStatementConversionManager.CleanTempLocations();
                }

                if (_jpkConversionManager != null)
                {
                    _jpkConversionManager.CleanTempLocations();
                }

                // These handlers are removed from the info window so it no longer calls back into
                // this window once it is closing.
                if (_oknoInformacyjne != null)
                {
                    _oknoInformacyjne.Loaded -= OknoInformacyjne_Loaded;
                    _oknoInformacyjne.Closed -= OknoInformacyjne_Closed;
                }

                if (_konfiguracjaUzytkownika != null)
                {
                    #region Katalog

                    // The last directory is stored only when it is non-empty and
                    // KonfiguracjaUzytkownika accepts it.
                    if (!string.IsNullOrEmpty(_ostatnioZapisywanyOtwieranyKatalog) && KonfiguracjaUzytkownika.CzyZarejestrowacOstatnioZapisanyOtwartyKatalog(_ostatnioZapisywanyOtwieranyKatalog))
                    {
                        _konfiguracjaUzytkownika.OstatnioZapisywanyOtwieranyKatalog = _ostatnioZapisywanyOtwieranyKatalog;
                    }

                    #endregion Katalog

                    _konfiguracjaUzytkownika.WersjaProgramu = Assembly.GetExecutingAssembly().GetName().Version.ToString();

                    #region Okno

                    // A minimized window's size is not stored, so the last normal or maximized
                    // state is kept.
                    if (WindowState != WindowState.Minimized)
                    {
                        _konfiguracjaUzytkownika.KonfiguracjaOkna.WindowIsMaximized = WindowState == WindowState.Maximized;
                        _konfiguracjaUzytkownika.KonfiguracjaOkna.WindowHeight = Height;
                        _konfiguracjaUzytkownika.KonfiguracjaOkna.WindowWidth = Width;
                    }

                    #endregion Okno

                    // All configuration changes above are written in this one call.
                    _konfiguracjaUzytkownika.Zapisz();
                }

                DokumentDoWydrukuWyczysc();

                // The second argument is true only when _packageCloudInfo is set.
                WyczyscDokument(false, _packageCloudInfo != null, true);

                if (Restartuj)
                {
                    // The new process starts from the application's own executable after cleanup,
                    // while this instance goes on closing.
                    Process.Start(Application.ResourceAssembly.Location);
                }
            }
            finally
            {
                if (e.Cancel)
                {
                    if (DostawcaDrukow != null) SetTrwaZamykanieOknaProgramu(DostawcaDrukow, false);
                }
            }
        }

        #endregion Window_OnClosing

        #region WidokButton_OnClick

        private void WidokButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Pages are numbered from 1.
            PrzejdzDoStrony(1, false);
        }

        #endregion WidokButton_OnClick

        #region WidokButtonLeft_OnClick

        private void WidokButtonLeft_OnClick(object sender, RoutedEventArgs e)
        {
            // For example, from page 3 this asks for page 2.
            PrzejdzDoStrony(AktualnyDruk.AktualnaStronaNumer - 1, false);
        }

        #endregion WidokButtonLeft_OnClick

        #region WidokButtonRight_OnClick

        private void WidokButtonRight_OnClick(object sender, RoutedEventArgs e)
        {
            PrzejdzDoStrony((AktualnyDruk.AktualnaStronaNumer + 1), false);
        }

        #endregion WidokButtonRight_OnClick

        #region WidokButtonLastPage_OnClick

        private void WidokButtonLastPage_OnClick(object sender, RoutedEventArgs e)
        {
            // LiczbaStron is used as the number of the last page.
            PrzejdzDoStrony(AktualnyDruk.Druk.LiczbaStron, false);
        }

        #endregion WidokButtonLastPage_OnClick

        #region CzyAktualizowacLicencje()

        /// <summary>
        /// Asks for a licence available for automatic extension for this account and application
        /// id. It returns false if the call fails, if no licence comes back, or if the new expiry
        /// is not later than the current DataDo. Otherwise it shows the activation window in
        /// EXTEND_LICENSE mode with that licence. It returns true only when that dialog is
        /// confirmed, and then it starts a restart that skips the notice.
        /// </summary>
        private bool CzyAktualizowacLicencje(int idKonta, LicenseWarning scenariuszAktywacjiLicencjiApiWeb)
        {
            var status = AktywacjaMechanizmy.GetLicenseForAutoExtension(idKonta, Properties.Settings.Default.IdAplikacja, out var licencja);

            if (!status.Success || licencja == null)
            {
                return false;
            }

            if (licencja.ExpirationDate <= _aktywacjaAplikacjiInfo.DataDo)
            {
                return false;
            }

            BraneTor.Okna.Aktywacja.OknoAktywacjaAplikacji okno_aktywacji_aplikacji = new BraneTor.Okna.Aktywacja.OknoAktywacjaAplikacji(BraneTor.Enums.TrybOknoAktywacja.REJESTRACJA_I_AKTYWACJA, BraneTor.Enums.ActivationWindowOpeningMode.EXTEND_LICENSE, _aktywacjaAplikacjiInfo, this, scenariuszAktywacjiLicencjiApiWeb, licencja)
            {
                Owner = this
            };

            var result = okno_aktywacji_aplikacji.ShowDialog();

            // ShowDialog returns a nullable bool, and null counts as not confirmed.
            if (result ?? false)
            {
                Restartuj = true;
                _restartBezKomunikatu = true;
                // Close runs Window_OnClosing, which sees Restartuj and starts a new instance.
                Close();

                return true;
            }

            return false;
        }

        #endregion CzyAktualizowacLicencje()

        #region CzyLicencjaMozeBycPrzedluzona()

        private bool CzyLicencjaMozeBycPrzedluzona()
        {
            // The remaining days are rounded up before the strict comparison. For example, 2.3
            // becomes 3, and after expiry -1.5 becomes -1.
            return (int)Math.Ceiling(_aktywacjaAplikacjiInfo.DniDoKonca) < UstawieniaProgram.DaysToCheckIfLicenseCanBeExtendedAfterItExpiration;
        }

        #endregion CzyLicencjaMozeBycPrzedluzona()

        #region CzyProcesujProcedureAutomatycznegoPrzedluzenia()

        private bool CzyProcesujProcedureAutomatycznegoPrzedluzenia(bool sprawdzRokKolejny)
        {
            // The caller passes its start-up flag here, so automatic extension is only tried at
            // start-up. A missing configuration does not block it.
            if (sprawdzRokKolejny)
            {
                if (_konfiguracjaUzytkownika != null && _konfiguracjaUzytkownika.Ogolne.TurnOffLicenseAutoExtension)
                {
                    return false;
                }

                return CzyLicencjaMozeBycPrzedluzona();
            }

            return false;
        }

        #endregion CzyProcesujProcedureAutomatycznegoPrzedluzenia()

        #region CzyWyswietlicKontrolkePrzypomnieniaOAktywacji

        /// <summary>
        /// Returns false when no dialog is shown. It returns true after an automatic extension, and
        /// after the reminder dialog whether or not it was confirmed.
        /// </summary>
        private bool CzyWyswietlicKontrolkePrzypomnieniaOAktywacji(bool inicjunieProgramu)
        {
            int idKonta = _obslugaRejestruAktywacji.AktywacjaIdNordazoAccount;

            // With no account at start-up no reminder is shown. Otherwise the checks below
            // continue with the non-positive id.
            if (idKonta <= 0 && inicjunieProgramu)
            {
                return false;
            }

            // This object is created early so the extension dialog receives it too. Its fields are
            // filled only further down.
            var scenariuszAktywacjiLicencjiApiWeb = new LicenseWarning();

            // Only RodzajAktywacjiInt 2 gets reminders, and missing activation info gets none.
            if (_aktywacjaAplikacjiInfo == null || _aktywacjaAplikacjiInfo.RodzajAktywacjiInt != 2)
            {
                return false;
            }

            double poziomyczas = _aktywacjaAplikacjiInfo.DniDoKonca;

            // For example, 0.4 days gives liczbaDni 1 with czyLastDay true, while 3.0 gives 3 and
            // not the last day.
            int liczbaDni = (int)Math.Ceiling(poziomyczas);

            bool czyLastDay = poziomyczas > 0d && poziomyczas < 1d;

            if (inicjunieProgramu && liczbaDni > UstawieniaProgram.PrzypomnieniePierwszeKoniecAbonamentu)
            {
                return false;
            }

            // If the extension succeeded, the window is already closing for a restart, so no
            // reminder follows.
            if (CzyProcesujProcedureAutomatycznegoPrzedluzenia(inicjunieProgramu) && CzyAktualizowacLicencje(idKonta, scenariuszAktywacjiLicencjiApiWeb))
            {
                return true;
            }

            int ostatnie_wyswietlenie = _obslugaRejestruAktywacji.AktywacjaLiczbaDniDoKonca;

            // The days-left value saved at the last start-up reminder, where 0 means none is
            // saved. For example, with 7 saved, 7 now is suppressed and 6 goes on.
            if (ostatnie_wyswietlenie != 0 && liczbaDni >= ostatnie_wyswietlenie && inicjunieProgramu)
            {
                return false;
            }

            scenariuszAktywacjiLicencjiApiWeb.DaysToEnd = liczbaDni;
            scenariuszAktywacjiLicencjiApiWeb.LastDay = czyLastDay;
            scenariuszAktywacjiLicencjiApiWeb.ExpirationDate = _aktywacjaAplikacjiInfo.DataDo;
            scenariuszAktywacjiLicencjiApiWeb.WarningOnStartup = inicjunieProgramu;
            scenariuszAktywacjiLicencjiApiWeb.LicenseSoonExpire = liczbaDni <= UstawieniaProgram.PrzypomnieniePierwszeKoniecAbonamentu;

            // An active licence with reminders enabled that was not shown today gets
            // AUTO_TURN_OFF. If no branch matches, ShowWarning keeps the value it had in the new
            // LicenseWarning.
            if (_aktywacjaAplikacjiInfo.StanAktywacji == StanAktywacji.AKTYWNA && _obslugaRejestruAktywacji.AktywacjaPokazPrzypomnienieKoniecAktywacji && _obslugaRejestruAktywacji.AktywacjaDataOstatnieWyswietlenieZblizajacySieKoniec.Date != DateTime.Now.Date)
            {
                scenariuszAktywacjiLicencjiApiWeb.LicenseWarningKind = LicenseWarningKind.AUTO_TURN_OFF;
                scenariuszAktywacjiLicencjiApiWeb.ShowWarning = true;
            }
            else if (!inicjunieProgramu)
            {
                scenariuszAktywacjiLicencjiApiWeb.LicenseWarningKind = _aktywacjaAplikacjiInfo.StanAktywacji == StanAktywacji.AKTYWNA ? LicenseWarningKind.AUTO_TURN_OFF : LicenseWarningKind.AUTO_SCENARIO;
                scenariuszAktywacjiLicencjiApiWeb.ShowWarning = true;
            }
            else if (_aktywacjaAplikacjiInfo.StanAktywacji == StanAktywacji.NIEAKTYWNA && liczbaDni <= 0)
            {
                scenariuszAktywacjiLicencjiApiWeb.LicenseWarningKind = LicenseWarningKind.AUTO_SCENARIO;
                scenariuszAktywacjiLicencjiApiWeb.ShowWarning = true;
            }

            if (!scenariuszAktywacjiLicencjiApiWeb.ShowWarning)
            {
                return false;
            }

            // AUTO_SCENARIO opens the window in EXTEND_LICENSE mode and other kinds in
            // ACTIVATE_LICENSE mode. No licence is passed here.
            var okno_aktywacji_aplikacji =
                new BraneTor.Okna.Aktywacja.OknoAktywacjaAplikacji(BraneTor.Enums.TrybOknoAktywacja.REJESTRACJA_I_AKTYWACJA, scenariuszAktywacjiLicencjiApiWeb.LicenseWarningKind == LicenseWarningKind.AUTO_SCENARIO ? BraneTor.Enums.ActivationWindowOpeningMode.EXTEND_LICENSE : BraneTor.Enums.ActivationWindowOpeningMode.ACTIVATE_LICENSE, _aktywacjaAplikacjiInfo, this, scenariuszAktywacjiLicencjiApiWeb, null)
                {
                    Owner = this
                };

            var result = okno_aktywacji_aplikacji.ShowDialog();

            if (result ?? false)
            {
                // _restartBezKomunikatu is not set here, so the restart notice is still shown.
                Restartuj = true;

                Close();

                return true;
            }

            // Only start-up reminders save the remind-later choice, today's date and the days
            // left, which the checks above read at the next start.
            if (inicjunieProgramu)
            {
                _obslugaRejestruAktywacji.AktywacjaPokazPrzypomnienieKoniecAktywacji = okno_aktywacji_aplikacji.RemindMeLater;

                _obslugaRejestruAktywacji.AktywacjaDataOstatnieWyswietlenieZblizajacySieKoniec = DateTime.Now;

                _obslugaRejestruAktywacji.AktywacjaLiczbaDniDoKonca = liczbaDni;
            }

            return true;
        }

        #endregion CzyWyswietlicKontrolkePrzypomnieniaOAktywacji

        #region UsunKatalogTymczasowy()

        /// <summary>
        /// Deletes a directory and its contents only when its full path starts with the system temp
        /// path, ignoring case. A null or empty path is skipped, and any exception is swallowed so
        /// the caller goes on.
        /// </summary>
        private void UsunKatalogTymczasowy(string katalog)
        {
            try
            {
                if (string.IsNullOrEmpty(katalog)) return;

                if (!string.IsNullOrEmpty(katalog) && Path.GetFullPath(katalog).StartsWith(Path.GetTempPath(), StringComparison.OrdinalIgnoreCase) && Directory.Exists(katalog))
                {
                    Directory.Delete(katalog, true);
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion UsunKatalogTymczasowy()
    }
}
