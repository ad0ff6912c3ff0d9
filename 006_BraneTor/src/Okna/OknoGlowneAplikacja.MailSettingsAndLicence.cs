/*
 * Lets the user e-mail the current package as XML or as an exported PDF, and edit the mail and
 * proxy settings. It also ends the application with or without removing the licence, and acts on
 * licence check results. Dictionary refreshes are rate-limited. Sending passes through a chain of
 * guards: a loaded package, an active commercial licence, the unsaved-changes question and a
 * configured sending method. It then opens the mail window on a file that exists.
 * _konfiguracjaUzytkownika, _aktywacjaAplikacjiInfo, _obslugaRejestruAktywacji and the Restartuj
 * flag are shared across these paths. Ending the application sets Restartuj before closing, and
 * callers read it afterwards.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using ExceptionExtensionProject;
using System.IO;
using DostawcaDrukowProject;
using DrukProject;
using WzoryDrukowUstawienia;
using StatusOperacji;
using BraneTor.Okna.Poczta;
using KonfiguracjaUzytkownikaProjekt;
using KonfiguracjaUzytkownikaProjekt.Enums;
using BraneTor.Enums;
using System.ServiceModel;
using BazaKontrahentowProject;
using Bezpieczenstwo;
using System.ComponentModel;
using Nordazo.AktywacjaAplikacji;
using BraneTor.Teksty.Informacje;
using Nordazo.AktywacjaAplikacji.AktywacjaWebService;
using Nordazo.AktywacjaAplikacji.Texts;
using Window = System.Windows.Window;
using BraneTor.Teksty.Pytania;
using ApplicationUpdateChecker;
using Nordazo.AktywacjaAplikacji.Registry;
using GUSApiManager;
using DrukProject.Enums;
using WzoryDrukowDrukowanie;

namespace BraneTor.Okna
{
    /// <summary>
    /// Interaction logic for OknoGlowneAplikacja.xaml
    /// </summary>
    public partial class OknoGlowneAplikacja : 
        Window,
        DostawcaDrukowProject.FormsManager.Reload.IPackageFormReloader,
        DostawcaDrukowProject.Interfaces.IPackageStoreDeclarationId,
        ApplicationUpdateChecker.Interfaces.IAktualizacjaCheckWindow,
        IActivationProcessWatcher,
        DostawcaDrukowProject.Interfaces.IPackageFormsProvider,
        INotifyPropertyChanged
    {
        private void WyslanieDrukuMail(FormatDruku format)
        {
            string sciezkaPliku;
            string nazwaPliku;
            OknoWiadomoscEmail okno;

            // With no package loaded, sending is abandoned silently, with no message.
            if (AktualnyPakiet == null)
                return;

            try
            {
                // The licence is checked before the unsaved-changes question, so an unlicensed
                // user is never asked to save for a send that cannot happen.
                if (this._aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaAktywna == false)
                {
                    WPFMessages.Information.Show(Nordazo.AktywacjaAplikacji.Texts.Errors.WymaganaLicencjaDoUruchomieniaFunkcjonalnosci, this);
                    return;
                }

                // A false answer from the save-and-continue question stops the send.
                if (!this.SaZmianyPytanieZapiszOrazKontynuacja(Teksty.Pytania.Wysylanie.PytanieDrukCzyZapisacZmianyPrzedWysylaniem, true))
                    return;

                // BRAK_DANYCH means no sending method is set. The settings window opens on the
                // WYSYLANIE_DRUKOW tab, and the send ends without being resumed, so the user
                // starts it again after configuring.
                if (this._konfiguracjaUzytkownika.Smtp.SposobWysylaniaDrukow == PocztaSposobWysylaniaDrukow.BRAK_DANYCH)
                {
                    WPFMessages.Information.Show(Teksty.Informacje.Wysylanie.BrakKonfiguracjiWysylaniaDrukow, this);
                    this.WyswietlOknoKonfiguracjaAplikacji(ZakladkiUstawienia.WYSYLANIE_DRUKOW, true);
                    return;
                }

                if (format == FormatDruku.XML)
                {
                    // For XML the package file on disk is attached as is, so what is sent is the
                    // last saved state, not an export.
                    sciezkaPliku = AktualnyPakiet.PathToPackageFile;
                }
                else if (format == FormatDruku.PDF)
                {
                    nazwaPliku = System.IO.Path.GetFileNameWithoutExtension(AktualnyPakiet.PathToPackageFile);
                    // The PDF goes to the temp directory. For a package path ending in druk.xml,
                    // the name is druk, then PrzyrostekPlikuWysylanegoDruku, then
                    // PlikPdfRozszerzenie. That string is placed into the
                    // NazwaPlikuWysylanegoDruku format and combined with GetTempPath().
                    sciezkaPliku = System.IO.Path.Combine(System.IO.Path.GetTempPath(),
                        String.Format(Ustawienia.NazwaPlikuWysylanegoDruku, String.Concat(nazwaPliku, Ustawienia.PrzyrostekPlikuWysylanegoDruku, Ustawienia.PlikPdfRozszerzenie)));

                    // A failed export blanks the path, so the check below reports it as a missing
                    // file rather than a separate error.
                    if (!Eksportuj(format, sciezkaPliku, true))
                        sciezkaPliku = String.Empty;
                }
                else
                {
                    WPFMessages.Error.Show(new BraneTor.Tools.DrukiEksportTextsProvider().NiezdefiniowanyRodzajEksportu(format.ToString()), this);
                    return;
                }

                // This check also covers an XML package file that was removed from disk after
                // loading.
                if (String.IsNullOrEmpty(sciezkaPliku) || !File.Exists(sciezkaPliku))
                {
                    WPFMessages.Error.Show(Teksty.Bledy.Wysylanie.BladPlikNieIstnieje, this);
                    return;
                }

                // The SMTP settings are handed to the mail window, which runs modally and owned by
                // this window.
                okno = new OknoWiadomoscEmail(sciezkaPliku, format, this._konfiguracjaUzytkownika.Smtp)
                {
                    Owner = this
                };
                okno.ShowDialog();
            }
            catch (Exception ex)
            {
                WPFMessages.Error.Show(Teksty.Bledy.Wysylanie.BladPrzyWysylaniuEmaila, ExceptionExtension.ErrorInfo(ex), this);
            }
            finally
            {
                // The finally block clears any override cursor even after an early return or an
                // exception, so the busy cursor cannot stay on after the export.
                Mouse.OverrideCursor = null;
            }
        }

        private void ButtonKonfigurujEmail_Click(object sender, RoutedEventArgs e)
        {
            this.WyswietlOknoKonfiguracjaAplikacji(ZakladkiUstawienia.BRAK_DANYCH);
        }

        /// <summary>
        /// Returns true only when the dialog is accepted, the settings are saved and the dialog
        /// reports that a restart is needed. With showDialog true, this window then also closes
        /// itself.
        /// </summary>
        private bool WyswietlOknoKonfiguracjaAplikacji(ZakladkiUstawienia aktywnaZakladka = ZakladkiUstawienia.BRAK_DANYCH, bool showDialog = true)
        {
            Poczta.OknoKonfiguracja okno;
            bool? wynikOkna;
            bool wynik;

            wynik = false;

            okno = new OknoKonfiguracja(this._konfiguracjaUzytkownika, this._aktywacjaAplikacjiInfo, this, aktywnaZakladka)
            {
                Owner = this
            };

            wynikOkna = okno.ShowDialog();

            // Cancelling returns false and leaves the in-memory configuration untouched.
            if (wynikOkna != true)
                return wynik;

            // Only the SMTP and proxy sections are copied back, so other changes in the dialog's
            // configuration copy are discarded.
            this._konfiguracjaUzytkownika.Smtp = okno.KonfiguracjaUzytkownika.Smtp;
            this._konfiguracjaUzytkownika.KonfiguracjaProxy = okno.KonfiguracjaUzytkownika.KonfiguracjaProxy;

            try
            {
                // Saving comes before applying the proxy. If Zapisz throws, the proxy is not
                // reinitialised and an error is shown, but the copied settings stay in memory.
                this._konfiguracjaUzytkownika.Zapisz();
                ConfigurableProxy.ProxyHelper.Instance.InitializeProxy(this._konfiguracjaUzytkownika.KonfiguracjaProxy);

                if (okno.ApplicationNeedsToBeRestarted)
                {
                    wynik = true;

                    if (showDialog)
                    {
                        // Restartuj is set before Close, so code reacting to the closing window
                        // can see it.
                        this.Restartuj = true;
                        this.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                WPFMessages.Error.Show("Wystąpił nieoczekiwany drukowanie.", ExceptionExtension.ErrorInfo(ex), this);
            }

            return wynik;
        }

        private void ButtonZakonczDzialanieAplikacji_Click(object sender, RoutedEventArgs e)
        {
            bool odpowiedzTak;



            // Ending goes ahead only when the save-and-continue question returns true. It never
            // removes the licence.
            odpowiedzTak = this.SaZmianyPytanieZapiszOrazKontynuacja(Teksty.Pytania.Inne.PytanieDrukCzyZapisacZmianyPrzedZamknieciemAplikacji, true);

            if (odpowiedzTak == false)
                return;

            this.ZakonczDzialanieAplikacji(false);
        }

        /// <param name="removeLicense">
        /// <para>TRUE: Chcesz usunąć licencję</para>
        /// <para>FALSE: Nie chcesz usunąć licencji</para>
        /// </param>
        internal void ZakonczDzialanieAplikacji(bool removeLicense, Window windowToBeSet)
        {
            // windowToBeSet is closed only when Restartuj is true after the call, which follows a
            // successful deactivation.
            this.ZakonczDzialanieAplikacji(removeLicense);

            if (this.Restartuj)
                windowToBeSet.Close();
        }

        internal void ZakonczDzialanieAplikacji(bool removeLicense)
        {
            // Without licence removal, the registry must be writable for activation data.
            // Otherwise an administrator-rights error is shown and nothing is deactivated.
            if (removeLicense == false && !this._aktywacjaAplikacji.MogeZapisacInformacjeAktywacjaDoRejestru())
            {
                WPFMessages.Error.Show(Nordazo.AktywacjaAplikacji.Texts.Errors.AktywacjaRejestrBrakUprawnienAdministratora, this);
                return;
            }

            // If deactivation fails, the application keeps running and Restartuj is not changed.
            if (this._aktywacjaAplikacji.DeaktywacjaAplikacji(removeLicense, true) == false)
                return;

            this.Restartuj = true;

            // Removing the licence shuts the whole application down, while a plain end only closes
            // this window with Restartuj set.
            if (removeLicense)
                Application.Current.Shutdown();
            else
                this.Close();
        }

        public void OnCheckActivationFinished(KomunikatAktywacja komunikat)
        {
            bool aktywacja;

            // The verification status is true only when the check succeeded and the licence is
            // valid. A failed check records false.
            aktywacja = false;

            if (komunikat.Status && komunikat.AktywacjaAplikacjiInfo.LicencjaJestPrawidlowa)
            {
                aktywacja = true;
            }

            this._obslugaRejestruAktywacji.AktywacjaStatusWeryfikacji = aktywacja;

            // A check that could not complete returns without a message and leaves the application
            // running.
            if (komunikat.Status == false)
                return;

            // A completed check with an active state needs nothing more. Any other state is
            // treated as an activation error.
            if (komunikat.AktywacjaAplikacjiInfo.StanAktywacji == Nordazo.AktywacjaAplikacji.Enums.StanAktywacji.AKTYWNA)
                return;

            WPFMessages.Error.Show(String.Concat(Nordazo.AktywacjaAplikacji.Texts.Errors.BladAktywacji,
                       Nordazo.AktywacjaAplikacji.Texts.Errors.BladAktywacjiKontaktProducent, komunikat.TrescKomunikatu), this);

            // ZakonczDzialanieAplikacji(true) can return early without shutting down, so Shutdown
            // is also called here to make sure the application exits.
            this.ZakonczDzialanieAplikacji(true);
            Application.Current.Shutdown();
        }

        #region Programs

        internal void WeryfikujLicencje(KomunikatAktywacja komunikat)
        {
            // A failed check only shows its message text and changes no stored status.
            if (komunikat.Status == false)
            {
                WPFMessages.Error.Show(komunikat.TrescKomunikatu, this);
                return;
            }

            if (komunikat.AktywacjaAplikacjiInfo == null)
                return;

            // Only a valid licence updates the verification status here, always to true. An
            // invalid one leaves the stored status as it was.
            if (komunikat.AktywacjaAplikacjiInfo.LicencjaJestPrawidlowa)
            {
                this._obslugaRejestruAktywacji.AktywacjaStatusWeryfikacji = komunikat.AktywacjaAplikacjiInfo.LicencjaJestPrawidlowa;
                return;
            }

            // The question text is formatted with the activation e-mail from the registry handler.
            // Only a Yes answer opens the licence window.
            if (WPFMessages.Question.Show(String.Format(Nordazo.AktywacjaAplikacji.Texts.Errors.BladAktywacjaWeryfikacjaNieprawidlowaLicencja, this._obslugaRejestruAktywacji.AktywacjaEmail), this).ResponseEnum == WPFMessages.Enums.ResponseEnum.Yes)
            {
                this.PokazOknoOLicencji();
            }
        }

        private void ButtonOLicencji_Click(object sender, RoutedEventArgs e)
        {
            this.PokazOknoOLicencji();
        }

        private void PokazOknoOLicencji()
        {
            OknoAktywacjaInformacja licencja;

            licencja = new OknoAktywacjaInformacja(this)
            {
                Owner = this
            };

            licencja.ShowDialog();
        }

        private void ButtonSprawdzAplikacja_Click(object sender, RoutedEventArgs e)
        {
            this.ProgramAktualizacja();
        }

        private void ButtonSprawdzSlownikiBazowe_Click(object sender, RoutedEventArgs e)
        {
            this.SprawdzAktualizacjeSlownikow(false);
        }

        /// <summary>
        /// forceUpdate is only passed on to BazaKontrahentowAktualizujSlowniki. The hourly limit
        /// applies whether or not it is set.
        /// </summary>
        public void SprawdzAktualizacjeSlownikow(bool forceUpdate)
        {
            StatusOperacji.Status pobieranieAktualizacjiSlownikowStatus;

            try
            {
                // Refreshes are limited per hour: _liczbaAktualizacjiSlownikow counts successful refreshes and
                // _poczatekAktualizacjiSlownikow holds the time of the first one in the current window. With a limit
                // of 3 and a first success at 10:00, a fourth call before 11:00 is refused; from
                // 11:00 on, the count is reset and the call is retried.
                if (this._liczbaAktualizacjiSlownikow >= UstawieniaProgram.MaksymalnaLiczbaAktualizacjiSlownikow)
                {
                    DateTime dateToCompare;
                    bool returnValue;

                    dateToCompare = this._poczatekAktualizacjiSlownikow.AddHours(1);
                    // The window ends exactly one hour after _poczatekAktualizacjiSlownikow; a call at that moment is
                    // allowed.
                    returnValue = (DateTime.Compare(dateToCompare, DateTime.Now) <= 0);

                    if (returnValue == false)
                    {
                        WPFMessages.Information.Show(Teksty.Informacje.Inne.DictionariesUpdateLimitReached, this);
                        return;
                    }

                    this._liczbaAktualizacjiSlownikow = 0;
                    // After the reset the recursive call sees a count of 0, so it goes straight to
                    // the update and cannot recurse again.
                    this.SprawdzAktualizacjeSlownikow(forceUpdate);
                    return;
                }

                this.BazaKontrahentowAktualizujSlowniki(out pobieranieAktualizacjiSlownikowStatus, forceUpdate);

                // An unsuccessful update is not counted and shows no success message, so failed
                // attempts do not use up the hourly limit.
                if (!pobieranieAktualizacjiSlownikowStatus.Success)
                    return;
                // The window's start is taken at the first success after a reset, not at the time
                // of the refused call.
                if (this._liczbaAktualizacjiSlownikow == 0)
                    this._poczatekAktualizacjiSlownikow = DateTime.Now;

                this._liczbaAktualizacjiSlownikow++;

                WPFMessages.Information.Show(Teksty.Informacje.Inne.DictionariesUpdateSuccess, this);
            }
            catch (Exception ex)
            {
                // Any exception, including one from the update itself, is shown as a dictionary
                // update error and leaves the counters unchanged.
                WPFMessages.Error.Show(Teksty.Bledy.Inne.DictionariesUpdateError, ExceptionExtension.ErrorInfo(ex), this);
            }
            return;
        }

        private void ButtonPropozycjaDruku_Click(object sender, RoutedEventArgs e)
        {
            // The shared error-report path is reused with the PROPOZYCJA_DRUKU form type.
            ZgloszBlad(RodzajFormularza.PROPOZYCJA_DRUKU);
        }

        #endregion Programs
    }
}
