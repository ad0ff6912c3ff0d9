/*
 * Handles the main window's menu actions for the signed-in account and for records built from the
 * open package: logging out, editing the user, user settings, the invoice, JPK_FA, JPK_PKPiR,
 * JPK_EWP, PKPiR and EWP summaries, importing the main form as a PKPiR, EWP or invoice record, and
 * the financial statement command. Summary windows open only when
 * CzyAplikacjaJestKomercyjnaAktywna passes, and they run as modal dialogs owned by this window.
 * Every import runs the same steps in order: SaZmianyPytanieZapiszOrazKontynuacja asks about
 * unsaved changes, SprawdzDrukPrzedImportem checks for package updates and optional validation,
 * the open form is fetched through DostawcaDrukow and converted to a proxy, and a helper stores
 * it. Any exception inside an import is caught and shown as an error instead of escaping the click
 * handler.
 */
using ApplicationUpdateChecker.Interfaces;
using BazaKontrahentowProject.Entities.Helpers;
using BazaKontrahentowProject.Proxy;
using DostawcaDrukowProject;
using DostawcaDrukowProject.FormsManager;
using DostawcaDrukowProject.Entities;
using DostawcaDrukowProject.FormsManager.Reload;
using DostawcaDrukowProject.Calculations.Helpers;
using Nordazo.AktywacjaAplikacji;
using Nordazo.AktywacjaAplikacji.AktywacjaWebService;
using KonfiguracjaUzytkownikaProjekt;
using System;
using System.Windows;
using WPFMessages;
using WPFMessages.Enums;
using DostawcaDrukowProject.Interfaces;
using ExceptionExtensionProject;
using WzoryDrukowMechanizmy;
using BraneTor.ApplicationLogin;
using BraneTor.ApplicationLogin.Windows;
using BraneTor.ApplicationLogin.Enums;
using BraneTor.Enums;
using System.Windows.Input;
using BazaKontrahentowProject.Interfaces;
using ElectronicFinancialStatements.Enums;
using StatusOperacji.Interfaces;
using DrukProject.Tools;
using StatusOperacji;
using BraneTor.JPK.FakturyZarzadzanie.Windows;
using DrukProject.Enums;
using BraneTor.JPK.JPKFAZarzadzanie.Windows;
using BraneTor.Helpers;
using System.Security;
using BraneTor.Teksty;
using WpfHelper;
using BraneTor.JPK.EWPZarzadzanie.Windows;
using BraneTor.ContextValidation.Config;
using BraneTor.JPK.PKPiRZarzadzanie.WIndows;
using BraneTor.JPK.JPKEWPZarzadzanie.Windows;
using BazaKontrahentowProject.Entities;
using DrukProject.Entities.Package;
using Nordazo.InternetConnection;
using BraneTor.JPK.JPKPKPiRZarzadzanie.Windows;
using ApplicationUpdateChecker;

namespace BraneTor.Okna
{
    public partial class OknoGlowneAplikacja : Window, IPackageFormReloader, IPackageStoreDeclarationId, IAktualizacjaCheckWindow, IActivationProcessWatcher, IPackageFormsProvider, System.ComponentModel.INotifyPropertyChanged
    {
        private void MenuPomoc_Click(object sender, RoutedEventArgs e)
        {
            // Marking the routed event handled stops it from bubbling to parent elements, so an
            // outer handler cannot react to the same help click.
            e.Handled = true;
            OtworzAdresLinku(ConnectionChecker.Instance, UstawieniaProgram.LinkPomoc);
        }

        private void WylogujUzytkownika_Click(object sender, RoutedEventArgs e)
        {
            LogoutUser();
        }

        /// <summary>
        /// Clears the signed-in user and sets both restart flags before ZamknijOkno runs, so they
        /// are already set when the window closes.
        /// </summary>
        public void LogoutUser()
        {
            AccountManager.CurrentUserSet(null);
            Restartuj = true;
            _restartBezKomunikatu = true;
            ZamknijOkno(this);
        }

        /// <summary>
        /// Reloads the user record by id from the store instead of editing the in-memory current
        /// user. The edit dialog works on that fresh copy.
        /// </summary>
        private void EdytujUzytkownika_Click(object sender, RoutedEventArgs e)
        {
            WindowLogin okno;
            StatusOperacji.Status status = UsersHelper.UserGetById(AccountManager.CurrentUser.Id, out BazaKontrahentowProject.Entities.User uzytkownik);
            // A failed lookup shows the status message and stops before any dialog opens.
            if (!status.Success)
            {
                WPFMessages.Error.Show(BraneTor.ApplicationLogin.Texts.LoginTextsErrors.UserEditFailed, status.Message, this);
                return;
            }
            // A successful lookup can still return no user. The error then uses the signed-in
            // user's name, read with null checks so a missing account manager or user yields null
            // instead of throwing.
            if (uzytkownik == null)
            {
                AccountManager konta = AccountManager;
                string nazwaUzytkownika = konta != null && konta.CurrentUser != null ? konta.CurrentUser.UserName : null;
                ShowError(ConcatStrings(Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(50006), nazwaUzytkownika, Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(50032)), this);
                return;
            }
            WindowLogin oknoEdycji = new WindowLogin(WindowMode.EDIT_USER, uzytkownik);
            SetOwner(oknoEdycji, this);
            okno = oknoEdycji;
            okno.ShowDialog();
            // Cancelling or failing the edit leaves the cached current user untouched.
            if (!okno.ActionSuccess)
            {
                return;
            }
            // Runs only after a successful edit, so the in-memory current user picks up the saved
            // changes.
            AccountManager.RefreshCurrentUser();
        }

        /// <summary>
        /// Administrators land on the UZYTKOWNICY tab. Everyone else gets the BRAK_DANYCH value, so
        /// the configuration window opens without selecting the users tab.
        /// </summary>
        private void UstawieniaUzytkownikow_Click(object sender, RoutedEventArgs e)
        {
            ZakladkiUstawienia zakladka = ZakladkiUstawienia.BRAK_DANYCH;
            if (UserIsAdmin(AccountManager))
            {
                zakladka = ZakladkiUstawienia.UZYTKOWNICY;
            }
            WyswietlOknoKonfiguracjaAplikacji(zakladka, true);
        }

        private void ZestawienieFaktur_Click(object sender, RoutedEventArgs e)
        {
            OtworzZestawienieFaktur();
        }

        /// <summary>
        /// Without an active commercial activation, only an information message is shown and no
        /// window opens.
        /// </summary>
        private void OtworzZestawienieFaktur()
        {
            if (!CzyAplikacjaJestKomercyjnaAktywna(_aktywacjaAplikacjiInfo))
            {
                ShowInformation(DrukProject.Teksty.General.FunkcjonalnoscDostepnaKomercyjnie, this);
                return;
            }
            new OknoZestawienieFaktur(this, _applicationInfo){ Owner = this}.ShowDialog();
        }

        private void ZestawienieJPKFA_Click(object sender, RoutedEventArgs e)
        {
            OtworzZestawienieJPKFA();
        }
        
        /// <summary>
        /// Besides the activation check, the user must first get past the unsaved-changes question.
        /// A false answer aborts before the JPK_FA window is built.
        /// </summary>
        private void OtworzZestawienieJPKFA()
        {
            if (!CzyAplikacjaJestKomercyjnaAktywna(_aktywacjaAplikacjiInfo))
            {
                ShowInformation(DrukProject.Teksty.General.FunkcjonalnoscDostepnaKomercyjnie, this);
                return;
            }
            bool kontynuuj = SaZmianyPytanieZapiszOrazKontynuacja(BraneTor.Teksty.Pytania.Inne.PytanieDrukCzyZapisacZmianyPrzedWygenerowaniemJPKFA, false);
            if (!kontynuuj)
            {
                return;
            }
            OknoZestawienieJPKFA okno = new OknoZestawienieJPKFA(this, _applicationInfo);
            SetOwner(okno, this);
            okno.ShowDialog();
        }

        private void ZestawienieJPKPKPiR_Click(object sender, RoutedEventArgs e)
        {
            OtworzZestawienieJPKPKPiR();
        }

        private void OtworzZestawienieJPKPKPiR()
        {
            if (!CzyAplikacjaJestKomercyjnaAktywna(_aktywacjaAplikacjiInfo))
            {
                ShowInformation(DrukProject.Teksty.General.FunkcjonalnoscDostepnaKomercyjnie, this);
                return;
            }
            new OknoZestawienieJPKPKPiR(this, _applicationInfo){ Owner = this}.ShowDialog();
        }

        private void ZestawienieJPKEWP_Click(object sender, RoutedEventArgs e)
        {
            OtworzZestawienieJPKEWP();
        }

        private void OtworzZestawienieJPKEWP()
        {
            if (!CzyAplikacjaJestKomercyjnaAktywna(_aktywacjaAplikacjiInfo))
            {
                ShowInformation(DrukProject.Teksty.General.FunkcjonalnoscDostepnaKomercyjnie, this);
                return;
            }
            new OknoZestawienieJPKEWP(this, _applicationInfo){ Owner = this}.ShowDialog();
        }

        private void ImportPKPiR_Click(object sender, RoutedEventArgs e)
        {
            ImportujPKPiR();
        }

        /// <summary>
        /// Unlike ImportujEWP, this one takes the form from GetMainForm, and it nests the steps
        /// under if (kontynuuj) instead of returning early.
        /// </summary>
        private void ImportujPKPiR()
        {
            try
            {
                bool kontynuuj = SaZmianyPytanieZapiszOrazKontynuacja(BraneTor.Teksty.Pytania.Inne.PytanieDrukCzyZapisacZmianyPrzedImportemPKPiR, true);
                if (kontynuuj)
                {
                    // A failed check returns silently here. SprawdzDrukPrzedImportem has already
                    // shown its own message in its update branches.
                    StatusOperacji.Status status = SprawdzDrukPrzedImportem();
                    if (!status.Success)
                    {
                        return;
                    }
                    DostawcaDrukowProject.Entities.OtwartyDruk druk;
                    DrukProject.Entities.Package.PackageForm formularz = AktualnyPakiet.GetMainForm();
                    druk = DostawcaDrukow.DrukPobierz(formularz.Id);
                    PKPiRProxy dane = druk.GetPKPiRDocumentData();
                    // A null proxy means the open form gave no PKPiR data, which counts as a
                    // failed import rather than an exception.
                    if (dane == null)
                    {
                        WPFMessages.Error.Show(BraneTor.Teksty.Bledy.PKPiR.ImportFailed, this);
                    }
                    else if (IsPKPiRNowe(dane.PKPiR))
                    {
                        // The success message depends on IsPKPiRNowe returning true. When it
                        // returns false, this method shows nothing more.
                        ShowInformation(Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(50198), this);
                    }
                }
            }
            catch (Exception ex)
            {
                WPFMessages.Error.Show(BraneTor.Teksty.Bledy.PKPiR.ImportError, ExceptionExtensionProject.ExceptionExtension.ErrorInfo(ex), this);
            }
        }

        /// <summary>
        /// Same order as the PKPiR import, with early returns. The form comes from GetFirstMainForm
        /// and the record is stored through IsEWPNowe.
        /// </summary>
        private void ImportujEWP()
        {
            try
            {
                bool kontynuuj = SaZmianyPytanieZapiszOrazKontynuacja(BraneTor.Teksty.Pytania.Inne.PytanieDrukCzyZapisacZmianyPrzedImportemEWP, true);
                if (!kontynuuj)
                {
                    return;
                }
                StatusOperacji.Status status = SprawdzDrukPrzedImportem();
                if (!status.Success)
                {
                    return;
                }
                DrukProject.Entities.Package.PackageForm formularz = AktualnyPakiet.GetFirstMainForm();
                DostawcaDrukowProject.Entities.OtwartyDruk druk = DostawcaDrukow.DrukPobierz(formularz.Id);
                BazaKontrahentowProject.Proxy.EWPProxy dane = druk.GetEWPDocumentData();
                if (dane == null)
                {
                    ShowError(GetEWPImportFailed(), this);
                    return;
                }
                // When IsEWPNowe returns false, the method ends without any message of its own.
                if (!IsEWPNowe(dane.EWP))
                {
                    return;
                }
                WPFMessages.Information.Show(Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(50280), this);
            }
            catch (Exception ex)
            {
                WPFMessages.Error.Show(BraneTor.Teksty.Bledy.EWP.ImportError, ExceptionExtensionProject.ExceptionExtension.ErrorInfo(ex), this);
            }
        }

        private void ImportFaktura_Click(object sender, RoutedEventArgs e)
        {
            ImportujFakture();
        }

        /// <summary>
        /// Adds a duplicate check that the PKPiR and EWP imports lack. Only an existing invoice
        /// makes the user confirm before anything is stored.
        /// </summary>
        private void ImportujFakture()
        {
            try
            {
                var result = SaZmianyPytanieZapiszOrazKontynuacja(BraneTor.Teksty.Pytania.Inne.PytanieDrukCzyZapisacZmianyPrzedImportemFaktury, true);

                if(!result)
                {
                    return;
                }

                var status = SprawdzDrukPrzedImportem();

                if(!status.Success)
                {
                    return;
                }

                var glownyDruk = AktualnyPakiet.GetMainForm();
                var otwartyDruk = DostawcaDrukow.DrukPobierz(glownyDruk.Id);
                var fakturaProxy = otwartyDruk.GetIncomeDocumentData();

                if(fakturaProxy == null)
                {
                    WPFMessages.Error.Show(Teksty.Bledy.Faktury.ImportFailed, this);

                    return;
                }

                // The duplicate lookup uses the taxpayer's EU VAT number, the invoice number and
                // the JPK_FA version of the document together.
                status = SprawdzCzyFakturaIstnieje(fakturaProxy, out var invoiceExists);

                // A failed lookup shows its message and details and aborts, so the import never
                // goes ahead on an unknown duplicate state.
                if(!status.Success)
                {
                    WPFMessages.Error.Show(status.Message, status.Details, this);

                    return;
                }

                // Starts as true, so an invoice that is not found is added without asking. For an
                // existing one, No or Cancel sets it to false, and any other response keeps the
                // import going.
                var dodaj = true;

                if(invoiceExists)
                {
                    var question = Question.Show(Teksty.Pytania.Faktury.CzyDodacFaktureJuzIstniejaca, this).ResponseEnum;

                    if(question == ResponseEnum.No || question == ResponseEnum.Cancel)
                    {
                        dodaj = false;
                    }
                }

                // The import is reported only for an invoice that FakturaHelper saved, also after
                // the user agreed to add a duplicate.
                if(dodaj && FakturaHelper.FakturaNowa(fakturaProxy.Faktura))
                {
                    ShowInformation(Teksty.Informacje.Faktury.ImportSuccess, this);
                }
            }
            catch(Exception ex)
            {
                WPFMessages.Error.Show(Teksty.Bledy.Faktury.ImportError, ex.ErrorInfo(), this);
            }
        }

        /// <summary>
        /// Sends the taxpayer's EU VAT number, the invoice number and the JPK_FA version from the
        /// proxy to FakturaHelper.CheckIfInvoiceExist. That call's status and out flag come back
        /// unchanged.
        /// </summary>
        private StatusOperacji.Status SprawdzCzyFakturaIstnieje(FakturaProxy fakturaProxy, out bool invoiceExists)
        {
            invoiceExists = false;

            return FakturaHelper.CheckIfInvoiceExist(fakturaProxy.NrVATUEPodatnika, fakturaProxy.NrFaktury, fakturaProxy.FaWersjaJpkFa, out invoiceExists);
        }

        /// <summary>
        /// Checks run in a fixed order, and the first one that decides returns. A failed update
        /// check shows an error and returns its status. A package that needs updating shows a
        /// notice and forces Success to false. Without commercial activation, or with form
        /// verification turned off, the still-successful status is returned and validation is
        /// skipped. Otherwise the before-import validation result decides. For example, with an
        /// active licence, verification on and validation rejected, Success becomes false and the
        /// caller stops.
        /// </summary>
        private StatusOperacji.Status SprawdzDrukPrzedImportem()
        {
            StatusOperacji.Status status = _formsManager.CheckIfThereIsPackageUpdate(AktualnyPakiet, new StatusOperacji.EmptyStatusLoggerWithSummary(), out bool wymagaAktualizacji);
            if (!status.Success)
            {
                ShowError(BraneTor.Teksty.Bledy.Faktury.PackageUpdatedFailes, this);
                return status;
            }
            if (wymagaAktualizacji)
            {
                ShowInformation(BraneTor.Teksty.Informacje.Faktury.PackageNeedsToBeUpdatedBeforeImport, this);
                // The update check itself succeeded, so Success is cleared here to make callers
                // stop.
                status.Success = false;
                return status;
            }
            if (!_aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaAktywna)
            {
                return status;
            }
            if (!_konfiguracjaUzytkownika.Ogolne.CzyWeryfikowacDruk)
            {
                return status;
            }
            // A true result from DisplayValidationResults lets the import continue with the
            // unchanged status.
            if (DisplayValidationResults(ValidationConfigCreator.GetForBeforeImportingToDatabase()))
            {
                return status;
            }
            status.Success = false;
            return status;
        }

        /// <summary>
        /// Same activation gate as the other summaries, but this one calls
        /// WPFMessages.Information.Show directly instead of ShowInformation.
        /// </summary>
        private void ZestawieniePKPiR_Click(object sender, RoutedEventArgs e)
        {
            if (!CzyAplikacjaJestKomercyjnaAktywna(_aktywacjaAplikacjiInfo))
            {
                WPFMessages.Information.Show(DrukProject.Teksty.General.FunkcjonalnoscDostepnaKomercyjnie, this);
                return;
            }
            OknoZestawieniePKPiR okno = new OknoZestawieniePKPiR(this, _applicationInfo){ Owner = this};
            okno.ShowDialog();
        }

        private void ImportEWP_Click(object sender, RoutedEventArgs e)
        {
            ImportujEWP();
        }

        private void ZestawienieEWP_Click(object sender, RoutedEventArgs e)
        {
            if (!CzyAplikacjaJestKomercyjnaAktywna(_aktywacjaAplikacjiInfo))
            {
                WPFMessages.Information.Show(DrukProject.Teksty.General.FunkcjonalnoscDostepnaKomercyjnie, this);
                return;
            }
            OknoZestawienieEWP okno = new OknoZestawienieEWP(this, _applicationInfo);
            SetOwner(okno, this);
            okno.ShowDialog();
        }

        /// <summary>
        /// Continues only when the unsaved-changes question does not abort. It then calls
        /// CzyWyswietlicKontrolkePrzypomnieniaOAktywacji with false.
        /// </summary>
        private void SprawozdanieFinansowe_Click(object sender, RoutedEventArgs e)
        {
            bool kontynuuj = SaZmianyPytanieZapiszOrazKontynuacja(BraneTor.Teksty.Pytania.Inne.PytanieDrukCzyZapisacZmianyPrzedWysyłkaDoEDokumentowSprawozdanie, true);
            if (kontynuuj == false)
            {
                return;
            }
            CzyWyswietlicKontrolkePrzypomnieniaOAktywacji(false);
        }

        /// <summary>
        /// The null check comes first, so none of the three provider queries runs without a
        /// provider. The command is enabled only when the statement has formulas, KRS generation is
        /// not disabled, and the statement is not for a SamorzadowyZakladBudzetowy.
        /// </summary>
        private void SprawozdanieFinansowe_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (DostawcaDrukow == null)
            {
                e.CanExecute = false;
                return;
            }
            e.CanExecute = DostawcaDrukow.FinancialStatementHaveFormulas() && !DostawcaDrukow.IsGeneratingFinancialStatementForKRSDisabled() && !DostawcaDrukow.IsFinancialStatementForSamorzadowyZakladBudzetowy();
        }

        /// <summary>
        /// Starts the financial statement for the KRS kind, passing false and then true to
        /// SprawozdaniaFinansoweKliknieto.
        /// </summary>
        private void SprawozdanieFinansowe_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            SprawozdaniaFinansoweKliknieto(FinancialStatementKind.KRS, false, true);
        }
    }
}
