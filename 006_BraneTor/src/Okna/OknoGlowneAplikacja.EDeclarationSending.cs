/*
 * Checks an open declaration package and, in sending mode, sends it after packing its external
 * attachments. EImportEksport runs a chain of gates: connection, validation, saving changes,
 * paper-or-electronic choice, authorisation method, forms left out of sending, JPK filling and XSD
 * validation. Each gate can end the run early. The main form is read through DostawcaDrukow, and
 * the JPK helpers fetch it again on each call. After the gates pass, the attachments archive is
 * built in a temporary folder and locked for reading. The document goes to the contractor
 * database, and StartPrograma receives the archive path; the temporary folder is removed
 * afterwards.
 */
using AssemblyInfoProject;
using ApplicationUpdateChecker.Interfaces;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;
using BazaKontrahentowProject.Enums;
using DostawcaDrukowProject.Calculations.Interfaces;
using DostawcaDrukowProject.Entities;
using DostawcaDrukowProject.FormsManager.Reload;
using DostawcaDrukowProject.Interfaces;
using BraneTor.ContextValidation.Config;
using BraneTor.PackingFiles;
using DrukProject.Deklaracje;
using DrukProject.Entities.Package;
using DrukProject.Entities.PodsumowanieDokumentu;
using IxraVo.Klasy;
using IxraVo.Validation;
using ExceptionExtensionProject;
using FileLockerProject;
using Nordazo.AktywacjaAplikacji;
using Nordazo.AktywacjaAplikacji.Enums;
using Nordazo.AktywacjaAplikacji.AktywacjaWebService;
using Nordazo.InternetConnection;
using StatusOperacji;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using WPFMessages;
using WPFMessages.Entities;
using WPFMessages.Enums;
using WPFMessages.Windows;
using WzoryDrukowUstawienia;

namespace BraneTor.Okna {
    /// <summary>
    /// Interaction logic for OknoGlowneAplikacja.xaml
    /// </summary>
    public partial class OknoGlowneAplikacja : Window, IPackageFormReloader, IPackageStoreDeclarationId, IAktualizacjaCheckWindow,
         IActivationProcessWatcher, IPackageFormsProvider, INotifyPropertyChanged
    {
        /// <summary>
        /// funkcja odpowiedzialna za sprawdzenie i wysłanie deklaracji - w trybie wysyłki pakuje również zewnętrzne załączniki
        /// </summary>
        /// <param name="trybAplikacji"></param>
        private void EImportEksport(TrybyAplikacji trybAplikacji)
        {
            // These are declared up front because the connection check, the JPK steps and the
            // final hand-off all read them.
            OtwartyDruk dostDrukZaktualizowany = null;
            DeclarationType declarationType;
            String edeclarationsServerAddress = String.Empty;

            // WeryfikacjaPonowna skips both the mode filter and the _rozszerzonyTryb check and
            // goes straight to the main-form steps.
            if (trybAplikacji != TrybyAplikacji.WeryfikacjaPonowna)
            {
                if (trybAplikacji != TrybyAplikacji.WERYFIKACJA && trybAplikacji != TrybyAplikacji.WYSYLKA)
                    return;

                // When this _rozszerzonyTryb check returns false, the second _rozszerzonyTryb call
                // below runs and the whole operation stops.
                if (!_rozszerzonyTryb.RozszerzonyTryb_UpperText_TextBox_Color_Red(AktualnyPakiet, false))
                {
                    _rozszerzonyTryb.RozszerzonyTryb_OpenXml_Check_Image(AktualnyPakiet, false, this);
                    return;
                }
            }

            // The main form decides the declaration type, and that type picks the server, the
            // validation config and the document summary used later.
            PackageForm mainOpenedForm = GetOpenedMainForm();
            dostDrukZaktualizowany = DostawcaDrukow.DrukPobierz(mainOpenedForm.Id);
            declarationType = dostDrukZaktualizowany.Druk.EDeklaracje.DeclarationType;

            // Only E_DEKLARACJA and JPK set a server address here; any other type leaves the
            // initial value in place for the check.
            if (declarationType == DeclarationType.E_DEKLARACJA)
            {
                edeclarationsServerAddress = new IxraVo.eDeklaracjeWebService.GateService().Url;
            }
            else if (declarationType == DeclarationType.JPK)
            {
                edeclarationsServerAddress = AdresProxyJPK.GetApiAdres().AbsoluteUri;
            }

            // sprawdzanie połączenia internetowego w kontekście EDeklaracji
            var checkConnectionEdeclarations = new ConnectionChecker().CheckConnection(edeclarationsServerAddress);
            // The connection failure shows its details and ends the run, before the user is asked
            // anything.
            if (!checkConnectionEdeclarations.Success) {
                Narzedzia.ShowEDeclarationsConnectionError(this, checkConnectionEdeclarations.Details);
                return;
            }

            // The VAT-status flag from the user's general settings goes into the config. A false
            // result from DisplayValidationResults ends the run.
            ValidationConfig validationConfig = ValidationConfigCreator.GetForDeclarations(declarationType, _konfiguracjaUzytkownika.Ogolne.GetCzySprawdzacStatusVatPrzedWysylka());
            if (!DisplayValidationResults(validationConfig))
                return;

            // A false answer ends the run, so nothing is validated or sent on unsaved form data.
            if (!SaZmianyPytanieZapiszOrazKontynuacja(Teksty.Pytania.Inne.PytanieDrukCzyZapisacZmianyPrzedWysyłkaDoEDokumentow, true))
                return;

            if (trybAplikacji == TrybyAplikacji.WYSYLKA)
            {
                // Cancel stops, and Yes runs DrukujInformacjeOProgramie instead of sending. Only
                // No continues to the electronic path.
                ResponseEnum sposobPakowania = ZapytajOSposobPakowania();
                if (sposobPakowania == ResponseEnum.Cancel)
                    return;
                if (sposobPakowania == ResponseEnum.Yes)
                {
                    DrukujInformacjeOProgramie();
                    return;
                }
            }

            // MetodaAutoryzacji is tested as a bit mask, and at least one of the two signing bits
            // must be set. For example, a value carrying only PODPIS_DANE_AUTORYZUJACE passes,
            // while a value with neither bit shows the error and stops.
            var metodaAutoryzacji = dostDrukZaktualizowany.Druk.EDeklaracje.MetodaAutoryzacji;
            if ((metodaAutoryzacji & SignType.PODPIS_CERTYFIKATEM_KWALIFIKOWANYM) != SignType.PODPIS_CERTYFIKATEM_KWALIFIKOWANYM &&
                (metodaAutoryzacji & SignType.PODPIS_DANE_AUTORYZUJACE) != SignType.PODPIS_DANE_AUTORYZUJACE)
            {
                Error.Show("[tekst niedostępny]", this);
                return;
            }

            //w trybie wysyłki sprawdzamy formularze, które nie zostaną wysłane elektronicznie
            if (trybAplikacji == TrybyAplikacji.WYSYLKA)
            {
                // A form from this list is reported only when GetOpenedMainForm(guid) yields a
                // form with the same Id as the current main form. Forms for which it returns null
                // are skipped.
                var listaGuidow = DostawcaDrukow.GetListFormsWithoutEDeclarations();
                List<PackageForm> forms = new List<PackageForm>();
                foreach (var guid in listaGuidow)
                {
                    var openedForm = GetOpenedMainForm(guid);
                    var openedMainForm = GetOpenedMainForm();
                    if (openedForm != null && openedMainForm != null && openedForm.Id == openedMainForm.Id)
                        forms.Add(AktualnyPakiet.GetPackageForm(guid));
                }

                if (forms != null && forms.Any())
                {
                    MessageParameters parameters = new MessageParameters();
                    UzupelnijParametryKomunikatu(parameters, forms);

                    var window = new MessageWindow(parameters);
                    window.ShowDialog();
                    // Any response but Yes, including closing the dialog, cancels the sending.
                    if (window.Response.ResponseEnum != ResponseEnum.Yes)
                        return;
                }
            }

            ZestawienieJPKFA zestawienieJpkFa;
            JPK_PKPiR jpkPkpir;
            JPK_EWP jpkEwp;
            // The three out values stay null for forms without that JPK document. A failure has
            // already been shown to the user inside the helper, so the run just stops.
            Status status = WypelnijDokumentyJpk(out zestawienieJpkFa, out jpkPkpir, out jpkEwp);
            if (!status.Success)
                return;

            // The XDS path is resolved inside the folder where the main form was extracted. The
            // same path is later passed on to the contractor database.
            string xdsPath = ((DeklaracjeInfoBase)dostDrukZaktualizowany.Druk.EDeklaracje.GetMainFormFormula())
                .GetPathToXdsFile(AktualnyPakiet.GetPathToExtractedFormFolder(mainOpenedForm));
            string xsdVersion = DeklaracjaInteraktywnaGeneruj(dostDrukZaktualizowany);
            // In sending mode the validation window closes itself when there are no errors, so
            // sending goes on without a click. In verification mode it stays open to show the
            // result.
            XmlXsdValidator validator = new XmlXsdValidator { CloseTheWindowWhenThereAreNoErrors = trybAplikacji == TrybyAplikacji.WYSYLKA };
            if (!validator.Validate(xsdVersion, xdsPath, String.Empty, this))
                return;

            // Verification ends here, with nothing packed, recorded or sent.
            if (trybAplikacji != TrybyAplikacji.WYSYLKA)
                return;

            bool archiwumZablokowane = false;
            String archivePath = String.Empty;
            String tempDir = String.Empty;

            //pakowanie zewnętrznych załączników do archiwum w katalogu tymczasowym
            if (dostDrukZaktualizowany.Druk.EDeklaracje != null &&
                AktualnyPakiet.GetExternalAttachmentsToPack().Count != 0)
            {
                // A new GUID folder per run keeps archives from separate sends apart under the
                // shared temporary path.
                tempDir = Path.Combine(Ustawienia.SciezkaTymczasowa, "ZewnetrzneZalaczniki",
                    Guid.NewGuid().ToString());
                if (!Directory.Exists(tempDir))
                    Directory.CreateDirectory(tempDir);

                archivePath = Path.Combine(tempDir, Ustawienia.NameOfEdeklaracjeArchiveWithExternalAttachments);
                Status statusFilePacking = new PackingHelper().PackExternalAttachments(AktualnyPakiet,
                    dostDrukZaktualizowany.Druk.EDeklaracje, archivePath, this);
                if (!statusFilePacking.Success)
                {
                    // On a packing failure the temporary folder is unlocked before deletion, and
                    // any exception during cleanup is ignored. The run then ends without sending.
                    Error.Show(Teksty.ExternalAttachments.ErrorWhilePackingExternalAttachments, statusFilePacking.Message, this);
                    if (Directory.Exists(tempDir))
                    {
                        try
                        {
                            FileLocker.Instancja.UnlockLockedFiles(tempDir);
                            Directory.Delete(tempDir, true);
                        }
                        catch
                        {
                        }
                    }
                    return;
                }

                // The archive is locked for reading only if it really exists. The
                // archiwumZablokowane flag then decides whether StartPrograma gets its path or an
                // empty string.
                if (!String.IsNullOrWhiteSpace(archivePath) && File.Exists(archivePath))
                {
                    archiwumZablokowane = true;
                    FileLocker.Instancja.LockFileStream(archivePath, FileMode.Open, FileAccess.Read);
                }
            }

            PodsumowanieDokumentu podsumowanieDokumentu =
                (PodsumowanieDokumentu)dostDrukZaktualizowany.GetDocumentSummary(declarationType);
            // A null summary shows an error and skips sending, but control still reaches the
            // temporary-folder cleanup below.
            if (podsumowanieDokumentu == null)
            {
                Error.Show("[tekst niedostępny]", this);
            }
            else
            {
                Dokument dokument;
                // FinancialStatementKind.None is passed because this path handles declarations,
                // not financial statements. The stored document comes back in dokument, and its
                // data feeds StartPrograma.
                status = PrzerzucDaneDoBazyKontrahentow(dostDrukZaktualizowany, podsumowanieDokumentu, xdsPath, ElectronicFinancialStatements.Enums.FinancialStatementKind.None, out dokument);
                if (!status.Success)
                {
                    Error.Show(status.Message, status.Details, this);
                }
                else
                {
                    // Each present JPK summary is flagged as sent and saved again. Each save
                    // replaces status, so the check below tests the last save that ran, or the
                    // transfer result when none ran.
                    if (zestawienieJpkFa != null)
                    {
                        zestawienieJpkFa.Wyslane = true;
                        status = ZestawienieJPKFAHelper.ZestawienieEdycja(zestawienieJpkFa);
                    }
                    if (jpkPkpir != null)
                    {
                        jpkPkpir.Wyslane = true;
                        status = JpkPkpirHelper.ZestawienieEdycja(jpkPkpir);
                    }
                    if (jpkEwp != null)
                    {
                        jpkEwp.Wyslane = true;
                        status = JpkEwpHelper.ZestawienieEdycja(jpkEwp);
                    }

                    // The activation state and the executing assembly's version are taken just
                    // before the hand-off and passed on as values.
                    bool aplikacjaAktywna = _aktywacjaAplikacjiInfo.StanAktywacji == StanAktywacji.AKTYWNA;
                    AssemblyInfoElement assemblyInfo = new AssemblyInfoClass().Info(System.Reflection.Assembly.GetExecutingAssembly());
                    string nipPodatnika = dokument.NumerNipPodatnika;

                    if (!status.Success)
                    {
                        Error.Show(status.Message, status.Details, this);
                    }
                    else
                    {
                        // Sending is started only after the document is stored and the JPK
                        // summaries are marked sent. The archive path is passed only when it was
                        // locked above.
                        StartPrograma(dokument, trybAplikacji, xsdVersion, AktualnyPakiet.PathToPackageFile, aplikacjaAktywna,
                            assemblyInfo.Assembly4Version, UstawieniaProgram.DrukujInformacjaNordazo,
                            _konfiguracjaUzytkownika.UstawieniaDrukowanie.CzyWylaczoneDrukowanieStopki,
                            archiwumZablokowane ? archivePath : String.Empty);
                    }
                }
            }

            //usuwanie katalogu tymczasowego z załącznikami
            if (!String.IsNullOrWhiteSpace(tempDir) && Directory.Exists(tempDir))
            {
                // This cleanup runs on every path that gets past XSD validation in sending mode.
                // The lock taken on the archive is released first so the recursive delete can
                // remove it, and exceptions are ignored. When there were no attachments, tempDir
                // is empty and nothing is done.
                try
                {
                    FileLocker.Instancja.UnlockLockedFiles(tempDir);
                    Directory.Delete(tempDir, true);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// The open package's main form.
        /// </summary>
        private OtwartyDruk PobierzGlownyDruk()
        {
            // The form is looked up again through DostawcaDrukow on every call rather than cached,
            // so the JPK helpers below fetch it more than once.
            return DostawcaDrukow.DrukPobierz(GetOpenedMainForm().Id);
        }

        /// <summary>
        /// Asks whether the package goes on paper (Yes: it is printed instead of being sent), electronically (No), or
        /// not at all (Cancel).
        /// </summary>
        private ResponseEnum ZapytajOSposobPakowania()
        {
            return Question.Show(Teksty.Pytania.Wysylanie.PytanieCzyWydrukowacZamiastWyslac, true, this).ResponseEnum;
        }

        /// <summary>
        /// A question listing the forms of the package that are not sent electronically, whether to send the rest.
        /// </summary>
        private void UzupelnijParametryKomunikatu(MessageParameters parametry, List<PackageForm> formularze)
        {
            // The dialog is owned by the main window and offers Yes and No; the caller continues
            // only on Yes.
            parametry.OwnerWindow = this;
            parametry.WindowType = WindowType.YesNo;
            // The text is the fixed question followed by one display name per line. For forms
            // named "A" and "B" it reads: question, newline, A, newline, B.
            parametry.MessageContent = MessageCore.GenerateTextBlock(Teksty.Pytania.Wysylanie.PytanieFormularzeBezWysylkiElektronicznej
                + Environment.NewLine + string.Join(Environment.NewLine, formularze.Select(f => f.NameToDisplay)));
        }

        /// <summary>
        /// Fills the JPK_FA, JPK_PKPiR and JPK_EWP documents of the main form, in that order; each stays null when the
        /// form has no such document. The first failure stops the rest (its message was shown).
        /// </summary>
        private Status WypelnijDokumentyJpk(out ZestawienieJPKFA zestawienieJpkFa, out JPK_PKPiR jpkPkpir, out JPK_EWP jpkEwp)
        {
            // Both later out values are set to null first, so they are assigned even when an
            // earlier step fails and the later fill methods never run.
            jpkPkpir = null;
            jpkEwp = null;
            Status status = WypelnijJPKFA(out zestawienieJpkFa);
            if (status.Success)
                status = WypelnijJPKPKPiR(out jpkPkpir);
            if (status.Success)
                status = FillJPKEwp(out jpkEwp);
            return status;
        }

        /// <summary>
        /// wypełnia dokument JPK_FA na podstawie formularza głównego i zapisuje zestawienie
        /// </summary>
        /// <param name="zestawienie">wypełnione zestawienie JPK_FA</param>
        /// <returns>metoda zwraca wartość STATUS, sygnalizuje powodzenie, bądź niepowodzenie wypełnienia dokumentu</returns>
        private Status WypelnijJPKFA(out ZestawienieJPKFA zestawienie)
        {
            // An empty formula means the form has no JPK_FA document. The method then returns
            // success with a null summary, and the caller treats that as nothing to mark.
            zestawienie = null;
            Status status = new Status(true);
            try
            {
                if (!String.IsNullOrEmpty(PobierzGlownyDruk().Druk.FillJPKFADocumentFormula))
                {
                    // A null ZestawienieJPKFAProxy means the document has to be generated before
                    // sending. The user is told so, and the failing status stops the caller.
                    if (DostawcaDrukow.ZestawienieJPKFAProxy == null)
                    {
                        status.Success = false;
                        status.Message = Teksty.Informacje.JPKFA.InformationAboutNeedToGenerateDocumentBeforeSending;
                        Information.Show(status.Message, this);
                        return status;
                    }

                    // A failed fill is shown here; a successful one is saved at once with
                    // ZestawienieEdycja, and that save's status is returned. The summary can
                    // already be set even if that save fails.
                    status = PobierzGlownyDruk().FillJPKFADocument((ICalculationsFormsProvider)DostawcaDrukow, out zestawienie);
                    if (!status.Success)
                        Error.Show(status.Message, status.Details, this);
                    else
                        status = ZestawienieJPKFAHelper.ZestawienieEdycja(zestawienie);
                }
            }
            catch (Exception ex)
            {
                // Any exception becomes a failed status with the exception details, and the error
                // is shown before returning, so callers need only check Success.
                status.Success = false;
                status.Message = Teksty.Bledy.JPKFA.FillingDocumentFailed;
                status.Details = ExceptionExtension.ErrorInfo(ex);
                Error.Show(status.Message, status.Details, this);
            }
            return status;
        }

        /// <summary>
        /// wypełnia dokument JPK_PKPiR na podstawie formularza głównego i zapisuje zestawienie
        /// </summary>
        /// <param name="jpkPkpir">wypełniony dokument JPK_PKPiR</param>
        /// <returns>metoda zwraca wartość STATUS, sygnalizuje powodzenie, bądź niepowodzenie wypełnienia dokumentu</returns>
        private Status WypelnijJPKPKPiR(out JPK_PKPiR jpkPkpir)
        {
            jpkPkpir = null;
            Status status = new Status(true);
            try
            {
                // This is the same pattern as JPK_FA: an empty formula returns success with null,
                // and a null JPK_PKPiRProxy asks the user to generate the document first.
                if (!String.IsNullOrEmpty(PobierzGlownyDruk().Druk.FillJPK_PKPiRDocumentFormula))
                {
                    if (DostawcaDrukow.JPK_PKPiRProxy == null)
                    {
                        status.Success = false;
                        status.Message = Teksty.Informacje.JPKPKPiR.InformationAboutNeedToGenerateDocumentBeforeSending;
                        Information.Show(status.Message, this);
                        return status;
                    }

                    // A failed fill is shown to the user. A successful one is saved at once, and
                    // the save's status is returned to WypelnijDokumentyJpk.
                    status = PobierzGlownyDruk().FillJPK_PKPiRDocument((ICalculationsFormsProvider)DostawcaDrukow, out jpkPkpir);
                    if (!status.Success)
                        Error.Show(status.Message, status.Details, this);
                    else
                        status = JpkPkpirHelper.ZestawienieEdycja(jpkPkpir);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are turned into a failed status with details and shown here. The
                // JPK_EWP step that follows in WypelnijDokumentyJpk is then skipped.
                status.Success = false;
                status.Message = Teksty.Bledy.JPKPKPiR.FillingDocumentFailed;
                status.Details = ExceptionExtension.ErrorInfo(ex);
                Error.Show(status.Message, status.Details, this);
            }
            return status;
        }
    }
}
