/*
 * Event and command handlers on the main window for help links, tool windows, VAT and bank-account
 * status checks, data clearing, and converting external XML files into form packages. Several
 * tools check _aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaAktywna first and only show an
 * information message when it is false. The two conversion commands follow the same sequence:
 * check activation, offer to save pending changes, clear the current document, let a conversion
 * manager pick a file, then hand the path to UruchomKonwersjePliku, which converts it into a
 * temporary package and opens it. SubjectOpen is passed as a callback to the flat-file and
 * account-status windows so they can open a contractor window. AktualnyPakiet, DostawcaDrukow and
 * the conversion managers come from other parts of this partial class.
 */
using ApplicationUpdateChecker;
using ApplicationUpdateChecker.Interfaces;
using PelraVia.FinancialStatement.Tools.ConversionManager;
using PelraVia.General;
using PelraVia.Jpk.Tools.ConversionManager;
using DostawcaDrukowDruki;
using DostawcaDrukowProject.Entities;
using DostawcaDrukowProject.Enums;
using DostawcaDrukowProject.FormsManager.Reload;
using DostawcaDrukowProject.Interfaces;
using BraneTor.ContextValidation.Config;
using BraneTor.Enums;
using BraneTor.FinancialStatements.Import;
using BraneTor.Okna.Konfiguracja;
using BraneTor.Okna.Kontrahenci;
using BraneTor.PackageForms.Events;
using DrukProject.Enums;
using DrukProject.Import;
using ElectronicFinancialStatementsManageAdditionalInformation.Views;
using Nordazo.AktywacjaAplikacji;
using Nordazo.AktywacjaAplikacji.AktywacjaWebService;
using Nordazo.ExternalTasksRunner;
using Nordazo.InternetConnection;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WPFMessages;
using CheckingVatStatus.FlatFileVerification.Views;
using GUSApiManager;

namespace BraneTor.Okna
{
    /// <summary>
    /// Interaction logic for OknoGlowneAplikacja.xaml
    /// </summary>
    public partial class OknoGlowneAplikacja : Window, IPackageFormReloader, IPackageStoreDeclarationId, IAktualizacjaCheckWindow, IActivationProcessWatcher, IPackageFormsProvider, INotifyPropertyChanged
    {
        /// <summary>
        /// Runs the financial statement import inside a modal message window. The window's text
        /// block doubles as the import's status log, so progress lines appear in the dialog while
        /// the import runs.
        /// </summary>
        private void _UstawienieDokumentuZDRF(BraneTor.FinancialStatements.Import.Importer importer, ParametryPrzenoszeniaDanych parametry)
        {
            {
                WPFMessages.Windows.MessageWindow messageWindow = null;
                // The same text block becomes both the dialog content and the logger target, so
                // anything the importer logs is shown in this window.
                var textBlock = WPFMessages.Entities.MessageCore.GenerateTextBlock(true);
                {
                    var result = new WPFMessages.Entities.MessageParameters();
                    {
                        result.OwnerWindow = this;
                        result.WindowType = WPFMessages.Enums.WindowType.Normal;
                        result.Title = string.Empty;
                        result.MessageContent = textBlock;
                    }
                    var messageWindowParameters = result;
                    var statusLogger = new WzoryDrukowMechanizmy.Loggers.TextBlockStatusLogger(textBlock);
                    // The lambda captures messageWindowParameters, so the continuation changes
                    // AllowToClose on the same object the window was built with. The continuation
                    // runs after the import task ends, whether it succeeded or failed, and
                    // Dispatcher.Invoke moves the flag change onto the window's thread.
                    messageWindowParameters.ActionToPerform = () =>
                    {
                        // The window may close once the import has ended, whatever its outcome.
                        importer.Import(AktualnyPakiet, DostawcaDrukow, _aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaAktywna, parametry, statusLogger)
                            .ContinueWith(t => Dispatcher.Invoke(() => { messageWindowParameters.AllowToClose = true; }));
                    };
                    messageWindow = new WPFMessages.Windows.MessageWindow(messageWindowParameters);
                    // The flag is cleared only after construction and just before ShowDialog. From
                    // then on only the import continuation, or the catch below, sets it back to
                    // true.
                    messageWindowParameters.AllowToClose = false;
                    {
                        try
                        {
                            messageWindow.ShowDialog();
                        }
                        catch
                        {
                            // If ShowDialog throws, the flag is restored before rethrowing so the
                            // parameters are not left blocking closure.
                            messageWindowParameters.AllowToClose = true;
                            throw;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the additional-information window for the form named in the event. A null window
        /// or a failed status both lead to an error that shows status.Message.
        /// </summary>
        private void PackageFormsContainer_ManageAttachmentsEvent(object sender, ManageAttachmentsEventArgs e)
        {
            var attachmentManageWindow = ManageAdditionalInformationWindowManager.GetWindow(AktualnyPakiet, e.PackageForm, this._aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaAktywna, AktualnyPakiet.IsReadOnly, out StatusOperacji.Status status);
            {
                if (status.Success && attachmentManageWindow != null)
                {
                    attachmentManageWindow.Owner = this;
                    attachmentManageWindow.ShowDialog();
                    // A read-only package cannot have changed, so recalculation is skipped.
                    if (AktualnyPakiet.IsReadOnly)
                    {
                        return;
                    }

                    // Recalculates every form after attachments may have changed. The
                    // null-conditional call does nothing when no form provider is loaded.
                    DostawcaDrukow?.PrzeliczWszystkieDruki();
                }
                else
                {
                    WPFMessages.Error.Show(status.Message, this);
                }
            }
        }

        private void MenuZglosUwageDoProgramu_Click(object sender, RoutedEventArgs e)
        {
            ZgloszBlad(RodzajFormularza.UWAGA_DO_PROGRAMU);
        }

        private void PomocSprawozdaniaFinansowe_Click(object sender, RoutedEventArgs e)
        {
            // Marking the routed event handled stops it from bubbling to parent menu items and
            // triggering their handlers too.
            e.Handled = true;
            {
                {
                    OtworzAdresLinku(ConnectionChecker.Instance, UstawieniaProgram.LinkPomocSprawozdanieFinansowe);
                }
            }
        }

        private void HistoriaPolaczenLicencji_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // The target address comes from a method call rather than a stored link property.
            OtworzAdresLinku(ConnectionChecker.Instance, UstawieniaProgram.ZwrocLinkCzyszczenieHistoriiPolaczenLicencji());
        }

        private void PomocPakowanie_Click(object sender, RoutedEventArgs e)
        {
            {
                {
                    OtworzAdresLinku(ConnectionChecker.Instance, UstawieniaProgram.LinkPomocPakowanie);
                }
            }
        }

        private void CheckVatStatus_Click(object sender, RoutedEventArgs e)
        {
            {
                // Only commercially activated installations may open the VAT status window; all
                // others get the commercial-only notice.
                if (this._aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaAktywna == false)
                {
                    WPFMessages.Information.Show(DrukProject.Teksty.General.FunkcjonalnoscDostepnaKomercyjnie, this);
                }
                else
                {
                    // The main window is passed to the constructor and also set as Owner.
                    BraneTor.WykazPodatnikow.View.WindowCheckVatStatus checkVatStatusWindow = new BraneTor.WykazPodatnikow.View.WindowCheckVatStatus(this);
                    checkVatStatusWindow.Owner = this;
                    checkVatStatusWindow.ShowDialog();

                    return;
                }
            }
        }

        private void StatusVatFormularzy_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The command is enabled only with an open package, a form provider, at least one
            // form, and a successful validation check. Because of short-circuit evaluation,
            // CheckIfFormsVatStatusCanBeValidated is called only when forms exist.
            e.CanExecute = (AktualnyPakiet != null && DostawcaDrukow != null && (DostawcaDrukow.HasForms && DostawcaDrukow.CheckIfFormsVatStatusCanBeValidated().Success));
        }

        private void StatusVatFormularzy_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            {
                // CanExecute does not look at activation, so the commercial check happens here. A
                // non-commercial user can trigger the command and receives the notice instead.
                if (this._aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaAktywna)
                {
                    this.DisplayValidationResults(ValidationConfigCreator.GetForCheckingVatStatus(true));
                    return;
                }

                WPFMessages.Information.Show(DrukProject.Teksty.General.FunkcjonalnoscDostepnaKomercyjnie, this);
            }
        }
        
        /// <summary>
        /// Opens a contractor window for a contractor id. It is public because the flat-file and
        /// account-status windows receive it as a callback. Ids of zero or less are rejected
        /// without a lookup. For example, subjectId 0 skips CheckIfEntityExist and goes straight to
        /// the "does not exist" error.
        /// </summary>
        public void SubjectOpen(int subjectId)
        {
            {
                try
                {
                    var canOpenSubjectWindow = true;
                    if (subjectId <= 0)
                    {
                        canOpenSubjectWindow = false;
                    }
                    else
                    {
                        var checkSubjectOperationStatus = BazaKontrahentowProject.Entities.Kontrahent.CheckIfEntityExist(subjectId);
                        if (checkSubjectOperationStatus.Success == false)
                        {
                            canOpenSubjectWindow = false;
                        }
                    }

                    if (canOpenSubjectWindow)
                    {
                        // Opens in standard mode with no contractor data kind given; the remaining
                        // arguments are passed as false and null.
                        var subjectWindow = new BraneTor.Okna.Kontrahenci.OknoKontrahent(subjectId, TrybOknoKontrahent.STANDARDOWY, BazaKontrahentowProject.Enums.RodzajDanychKontrahenta.BRAK_INFORMACJI, false, this, null, null);
                        {
                            subjectWindow.Owner = this;
                            subjectWindow.ShowDialog();
                            // Returning here skips the error below; the finally block still runs.
                            return;
                        }
                    }

                    WPFMessages.Error.Show(BazaKontrahentowProject.Teksty.Bledy.Kontrahent.KontrahentNieIstnieje, this);
                }
                finally
                {
                    // The finally block clears the active-window flag on every path: after the
                    // dialog, after the error message, or when an exception is thrown.
                    StaticWindowInUseFlag.CurrentlyActiveWindow = null;
                }
            }
        }

        private void WeryfikacjaPlikuPlaskiego_Click(object sender, RoutedEventArgs e)
        {
            if (this._aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaAktywna)
            {
                // SubjectOpen is handed to the verification window so it can open contractors from
                // its results.
                var flatFileVerificationManagerWindow = FlatFileMainWindowFactory.GetWindow(SubjectOpen);
                // When the factory returns null, nothing is shown and no message appears.
                if (flatFileVerificationManagerWindow != null)
                {
                    flatFileVerificationManagerWindow.Owner = this;
                    flatFileVerificationManagerWindow.ShowDialog();
                    return;
                }
                return;
            }
            
            WPFMessages.Information.Show(DrukProject.Teksty.General.FunkcjonalnoscDostepnaKomercyjnie, this);
        }

        private void StatusRachunkow_Click(object sender, RoutedEventArgs e)
        {
            {
                if (this._aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaAktywna)
                {
                    // As with flat-file verification, a null window is silently ignored.
                    var accountsStatusWindow = CheckingVatStatus.AccountsStatus.AccountsStatusWindowFactory.GetWindow(SubjectOpen);
                    if (accountsStatusWindow != null)
                    {
                        accountsStatusWindow.Owner = this;
                        accountsStatusWindow.ShowDialog();
                        return;
                    }
                }
                else
                {
                    WPFMessages.Information.Show(DrukProject.Teksty.General.FunkcjonalnoscDostepnaKomercyjnie, this);
                    return;
                }
            }
        }

        private void SprawozdanieKonwersja_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The command is always enabled; the activation check happens in Executed so
            // non-commercial users see why it is unavailable.
            e.CanExecute = true;
        }

        /// <summary>
        /// The steps run in a fixed order: activation check, save prompt, warning that not all data
        /// can be imported, clearing the document, then file selection. Each prompt returning false
        /// aborts before the document is cleared.
        /// </summary>
        private void SprawozdanieKonwersja_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (this._aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaAktywna == false)
            {
                WPFMessages.Information.Show(DrukProject.Teksty.General.FunkcjonalnoscDostepnaKomercyjnie, this);
                return;
            }

            if (this.SaZmianyPytanieZapiszOrazKontynuacja(PelraVia.FinancialStatement.Texts.ConvertXmlIntoNordazoTexts.QuestionAboutSavingChangesBeforeStartingConversion, false) == false)
            {
                return;
            }

            if (this._financialStatementConversionManager.DisplayQuestionWithInformationThatNotEveryDataCanBeImported(this) == false)
            {
                return;
            }

            // The document is cleared before the file is chosen, so a selection that yields a
            // blank path still leaves it cleared. The second argument is true only when cloud
            // package information exists.
            WyczyscDokument(false, this._packageCloudInfo != null, false);
            var result = this._financialStatementConversionManager.SelectFileToConvert();
            {
                if (result.Success)
                {
                    // A successful selection with a blank path is treated as nothing to convert
                    // and ends quietly.
                    if (string.IsNullOrWhiteSpace(result.FilePath) == false)
                    {
                        this.UruchomKonwersjePliku(result.FilePath, this._financialStatementConversionManager);
                    }
                    return;
                }
                
                WPFMessages.Error.Show(result.Message, this);
                return;
            }
        }
        
        /// <summary>
        /// Converts the chosen XML file into a forms package in a temporary folder (through the runner, which fills the
        /// template downloaded from the forms service) and opens the result; the folder goes when the window closes.
        /// </summary>
        private void UruchomKonwersjePliku(string sciezkaPliku, PelraVia.General.Tools.ConversionManager.ConversionManager conversionManager)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                // The temporary package location is derived from the source file's name only, not
                // its folder.
                string sciezkaPakietu = conversionManager.CreateNewTempFileLocation(System.IO.Path.GetFileName(sciezkaPliku));
                // The conversion is given a client of the forms web service, from which the
                // template is downloaded.
                var status = conversionManager.RunConversion(sciezkaPliku, sciezkaPakietu, WzoryDrukowWebService.DrukiWebServiceConnectionProxy.Instance.GetClient(), this);
                // The wait cursor is reset before opening the package or showing an error, so
                // neither runs under the busy cursor. The finally block also resets it if the
                // conversion throws.
                Mouse.OverrideCursor = null;
                // On failure, an error is shown only when the status asks for it; otherwise the
                // failure ends silently.
                if (status.Success)
                    OpenPackage(new BraneTor.Entities.PackageOpenParams { Sciezka = sciezkaPakietu });
                else if (status.DisplayErrorMessage)
                    WPFMessages.Error.Show(PelraVia.General.Texts.ConvertXmlIntoNordazoTexts.ErrorSummaryAfterConvertingXmlFile, status.ErrorDetails, this);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        private void JpkKonwersja_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Follows the same sequence as SprawozdanieKonwersja_Executed but has no warning about
        /// partial import.
        /// </summary>
        private void JpkKonwersja_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (this._aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaAktywna == false)
            {
                WPFMessages.Information.Show(DrukProject.Teksty.General.FunkcjonalnoscDostepnaKomercyjnie, this);
                return;
            }

            if (this.SaZmianyPytanieZapiszOrazKontynuacja(PelraVia.Jpk.Texts.ConvertXmlIntoNordazoTexts.QuestionAboutSavingChangesBeforeStartingConversion, false) == false)
            {
                return;
            }

            // As in the financial statement conversion, clearing happens before the file is
            // picked.
            WyczyscDokument(false, this._packageCloudInfo != null, false);
            var fileToConvertInfo = this._jpkConversionManager.SelectFileToConvert();
            {
                if (fileToConvertInfo.Success)
                {
                    if (string.IsNullOrWhiteSpace(fileToConvertInfo.FilePath) == false)
                    {
                        this.UruchomKonwersjePliku(fileToConvertInfo.FilePath, this._jpkConversionManager);
                    }
                    return;
                }

                WPFMessages.Error.Show(fileToConvertInfo.Message, this);
            }
        }

        private void PomocJpkV7_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            OtworzAdresLinku(ConnectionChecker.Instance, UstawieniaProgram.LinkPomocJpkV7);
        }

        private void DzialJpkV7_Click(object sender, RoutedEventArgs e)
        {
            {
                e.Handled = true;
                OtworzAdresLinku(ConnectionChecker.Instance, UstawieniaProgram.LinkBraneTorDzialJpkV7);
            }
        }

        /// <summary>
        /// Obsługa wyświetlenia pomocy ogólnej na podstawie przyciśniętego MenuItem'a
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PomocOgolna_Click(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;

            // Sprawdzenie czy da sie uruchomic komendy specjalnego traktowania MenuItem'ow
            if (
                menuItem != null
                &&
                ApplicationCommands.Help.CanExecute(null, menuItem)
                )
            {
                // Executing with the menu item as the target routes the Help command from that
                // item, so its command bindings decide which help is shown. The command parameter
                // stays null.
                ApplicationCommands.Help.Execute(null, menuItem);
            }
        }

        private void CzyszczenieDanych_Click(object sender, RoutedEventArgs e)
        {
            {
                this.CzyszczenieDanychUstawienUzytkownika();
            }
        }

        /// <summary>
        /// Shows the data-clearing dialog and, when the user confirms and the dialog requires it,
        /// restarts the application by closing the main window.
        /// </summary>
        private void CzyszczenieDanychUstawienUzytkownika()
        {
            {
                var oknoCzyszczeniaDanychUstawienUzytkownika = new OknoCzyszczenieDanych();
                {
                    oknoCzyszczeniaDanychUstawienUzytkownika.Owner = this;
                    var dialogWindowResult = oknoCzyszczeniaDanychUstawienUzytkownika.ShowDialog();
                    {
                        // ShowDialog returns bool?; both false and null are treated as
                        // cancellation.
                        if (dialogWindowResult == true)
                        {
                            if (ApplicationNeedsToBeRestarted(oknoCzyszczeniaDanychUstawienUzytkownika))
                            {
                                // Restartuj is set before Close, so any code run while closing
                                // already sees the restart request.
                                this.Restartuj = true;
                                this.Close();
                            }
                            return;
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the declaration document id of the opened main form and returns its creation
        /// date if the document exists. It expects an open package, because AktualnyPakiet and
        /// GetOpenedMainForm() are dereferenced without checks.
        /// </summary>
        private bool PobierzDateDokumentu(out DateTime? datetime)
        {
            // The out parameter is assigned first so every false return leaves it null.
            datetime = null;
            string packageFormValue = AktualnyPakiet.GetDeclarationDocumentId(this.GetOpenedMainForm().Id);
            DostawcaDrukowProject.Entities.DocumentExistInDeclarationsResult documentExistResult = DostawcaDrukowProject.Helpers.DocumentExistInDeclarationsInformationProvider.GetInformationAboutDocumentExistance(packageFormValue);
            {
                // A null result, a failed status, or a missing document each return false; only
                // all three checks passing yields true with the date.
                if (documentExistResult == null) return false;
                if (documentExistResult.Status.Success == false) return false;
                if (documentExistResult.DocumentExist == false) return false;
                {
                    datetime = documentExistResult.DocumentCreationDateTime;
                    return true;
                }
            }
        }
    }
}
