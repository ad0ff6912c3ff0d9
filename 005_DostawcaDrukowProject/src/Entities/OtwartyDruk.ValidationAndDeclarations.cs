/*
 * Reacts to focus entering a form control by hiding every helper popup and showing at most one for
 * that control (dictionary, calendar, multiple-choice list or summing helper). It also validates
 * the opened form and generates a declaration or its attachment. RunValidation and
 * RunValidationStatusVat first clear Druk.DrukWalidacja.ValidationErrors and then refill it. The
 * public Uwaga, Blad and SprawdzStatusVat methods all reach the private AddValidation, which
 * groups messages into one KontrolkaWalidacja per control id. RunValidation stores
 * _includeIgnored, which AddValidation later reads, so RunValidation must set it before any
 * message is added.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BazaKontrahentowProject.Enums;
using BazaKontrahentowProject.Proxy;
using CheckingVatStatus;
using CheckingVatStatus.Entitites;
using CheckingVatStatus.Enums;
using CheckingVatStatus.Interfaces;
using DrukProject;
using DrukProject.Deklaracje;
using DrukProject.Entities;
using DrukProject.Enums;
using DrukProject.Property;
using DrukProject.Tools;
using StatusOperacji;
using DostawcaDrukowProject.Calculations.Interfaces;
using DostawcaDrukowProject.Interfaces;
using DostawcaDrukowProject.Calculations.Helpers;
using DostawcaDrukowProject.Texts;
using Environment = System.Environment;

namespace DostawcaDrukowProject.Entities
{
    public partial class OtwartyDruk
        : MarshalByRefObject, INotifyPropertyChanged, IContextValidationLogger, ICalculationOpenedForm
    {
        /// <summary>
        ///     Obsługa wejścia kursora do kontrolki wzoru: chowa pomocnicze okna i pokazuje właściwe dla kontrolki.
        /// </summary>
        public void KontrolkaProgram_GotFocus(object sender, RoutedEventArgs e)
        {
            // Every popup is hidden first, so a popup left over from the previously focused
            // control never stays open next to the new one.
            KalendarzSchowaj();
            SlownikSchowaj();
            MultipleChoiceListHide();
            SumatorSchowaj();

            // Remembered for any Control sender, including ones that are not text boxes, so later
            // popup logic can refer to the focused control.
            AktywnaKontrolka = sender as System.Windows.Controls.Control;

            var textBox = sender as System.Windows.Controls.TextBox;
            if (textBox != null)
            {
                // The checks run in a fixed priority: dictionary, then calendar, then
                // multiple-choice list. The first match shows its popup and returns, which also
                // skips the multiline hint below.
                if (TextBoxExtension.GetPokazSlownik(textBox))
                {
                    SlownikPokaz(textBox);
                    return;
                }

                if (TextBoxExtension.GetPokazKalendarz(textBox))
                {
                    KalendarzPokaz(textBox);
                    return;
                }

                if (TextBoxExtension.GetShowMultipleChoiceList(textBox))
                {
                    MultipleChoiceListShow(textBox);
                    return;
                }

                // The summing helper appears only when it is enabled for the field and already has
                // a result. Unlike the branches above, it does not return, so the multiline hint
                // can still be shown.
                if (CzyPokazacSumator(textBox) && CzySumatorMaWynik(textBox))
                    SumatorPokaz(textBox);
            }

            // The hint is shown for a focused text box that wraps text; in every other case,
            // including a non-TextBox sender, the information panel is hidden.
            if (textBox != null && textBox.TextWrapping != TextWrapping.NoWrap)
                InformacjaPokaz("Pole wielowierszowe.");
            else
                InformacjaSchowaj();
        }

        #region Validation

        /// <summary>
        ///     Uruchamia walidację wzoru druku.
        /// </summary>
        public void RunValidation(bool includeIgnored, DeclarationType declarationType, bool checkVatStatusBeforeSendingDocument)
        {
            try
            {
                // The wait cursor is reset in the finally block, so it is also restored after the
                // early return below and after an exception.
                Mouse.OverrideCursor = Cursors.Wait;
                // Saved before any message is produced, because AddValidation reads it to decide
                // whether ignored fields are skipped.
                _includeIgnored = includeIgnored;

                if (Druk == null || Druk.DrukWalidacja == null)
                    return;

                if (Druk.DrukWalidacja.ValidationErrors != null)
                {
                    if (Druk.DrukWalidacja.ValidationErrors.Any())
                        Druk.DrukWalidacja.ValidationErrors.Clear();
                }

                // Simple validation only reports controls returned by KontrolkaByValidation whose
                // text is null or empty, using the generic empty-field message as an error.
                if (Druk.DrukWalidacja.ProstaWalidacja)
                {
                    foreach (var kontrolka in Druk.KontrolkaByValidation())
                        if (string.IsNullOrEmpty(kontrolka.Text))
                            AddValidation(kontrolka, DrukProject.Teksty.Walidacja.Bledy.Puste, ErrorType.ERROR);
                }
                else if (!CalculationsAreLoaded)
                {
                    // Without loaded calculations no contextual validation is possible, so only an
                    // error window naming the form is shown and the error list stays empty.
                    Helpers.ErrorWindow.Show(Errors.ErrorNullObjectObliczenia(_formularzeNadrzedneContainerElement.NameToDisplay), string.Empty);
                }
                else
                {
                    // The calculations receive this instance together with the declaration type.
                    _kalkulacjeFormularza.WalidujKontekstowo(this, declarationType);

                    // The VAT status check is skipped for JPK declarations and otherwise runs only
                    // when the caller asks for it.
                    if (declarationType != DeclarationType.JPK && checkVatStatusBeforeSendingDocument)
                    {
                        _kalkulacjeFormularza.SprawdzStatusVat(this);
                    }
                }
            }
            catch (Exception exception)
            {
                // Any failure during validation is shown to the user instead of propagating, so
                // callers get no exception and the error list may be only partly filled.
                Helpers.ErrorWindow.Show(exception.Message, ExceptionExtensionProject.ExceptionExtension.ErrorInfo(exception));
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        ///     Uruchamia walidację statusu vat wzoru druku.
        /// </summary>
        public void RunValidationStatusVat()
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                // Runs only the VAT status part of validation: earlier messages are cleared first,
                // so the list afterwards holds only what this check adds.
                if (Druk != null && Druk.DrukWalidacja != null)
                {
                    if (Druk.DrukWalidacja.ValidationErrors != null)
                    {
                        if (Druk.DrukWalidacja.ValidationErrors.Any())
                            Druk.DrukWalidacja.ValidationErrors.Clear();
                    }

                    if (CalculationsAreLoaded)
                    {
                        _kalkulacjeFormularza.SprawdzStatusVat(this);
                    }
                    else
                    {
                        Helpers.ErrorWindow.Show(Errors.ErrorNullObjectObliczenia(_formularzeNadrzedneContainerElement.NameToDisplay), string.Empty);
                    }
                }
            }
            catch (Exception exception)
            {
                Helpers.ErrorWindow.Show(exception.Message, ExceptionExtensionProject.ExceptionExtension.ErrorInfo(exception));
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        #endregion 

        /// <summary>
        ///     Zwraca komunikat włącznie z objaśnieniem, jeśli taki istnieje.
        /// </summary>
        /// <param name="controld">Kontrolka, której dotyczy komunikat.</param>
        /// <param name="warningDescription">Opis ostrzeżenia.</param>
        public void Uwaga(string controld, string warningDescription)
        {
            // KontrolkaById may return null for an unknown id; AddValidation then adds nothing.
            if (Druk != null)
                AddValidation(Druk.KontrolkaById(controld), warningDescription, ErrorType.WARNING);
        }

        /// <summary>
        ///     Wyświetla w polu tekstowym błąd.
        /// </summary>
        /// <param name="controld">Kontrolka, której dotyczy komunikat.</param>
        /// <param name="errorDescription">Opis błędu.</param>
        public void Blad(string controld, string errorDescription)
        {
            if (Druk != null)
                AddValidation(Druk.KontrolkaById(controld), errorDescription, ErrorType.ERROR);
        }

        #region VatState

        /// <summary>
        ///     Sprawdza status VAT podmiotu
        /// </summary>
        /// <param name="controlId">Id nr NIP</param>
        /// <param name="subjectNameId">Id podmiot</param>
        public void SprawdzStatusVat(string controlId, string subjectNameId)
        {
            string nipNumber;
            string subjectWithNipName = null;

            // The NIP control and its text must both be present; otherwise no check runs and no
            // message is added.
            var kontrolkaNIP = Druk.KontrolkaById(controlId);

            if (kontrolkaNIP != null)
            {
                nipNumber = kontrolkaNIP.Text;
            }
            else
            {
                return;
            }

            if (string.IsNullOrEmpty(nipNumber))
                return;

            // The subject name is optional: when that control is missing, the message is stored
            // without a name.
            var kontrolkaPodmiotu = Druk.KontrolkaById(subjectNameId);

            if (kontrolkaPodmiotu != null)
            {
                subjectWithNipName = kontrolkaPodmiotu.Text;
            }

            // The lookup searches by NIP number and goes through
            // ProductServerAddressManager.Instance.
            var resultOfStatusCheck = VatStatus.CheckSubjectVatStatus(nipNumber, null, VatStatusApiMethod.SEARCH_BY_NIP, true, ProductServerAddressManager.Instance);

            // A failed lookup is reported as a warning on the NIP field carrying the service's
            // message, or an empty string when it has none, rather than as a status verdict.
            if (!resultOfStatusCheck.Status.Success)
            {
                var message = resultOfStatusCheck.Status.Message ?? "";

                AddValidation(kontrolkaNIP, message, ErrorType.WARNING, true, subjectWithNipName);
                return;
            }

            // Only an active VAT payer passes silently; every other status kind produces the
            // warning below.
            if (resultOfStatusCheck.ResultStatusKind == VatStatusKind.PODMIOT_VAT_CZYNNY)
                return;

            var comment = "Status VAT podmiotu o numerze NIP " + nipNumber + " jest nieprawidłowy.";

            AddValidation(kontrolkaNIP, comment, ErrorType.WARNING, true, subjectWithNipName);
        }

        #endregion

        /// <summary>
        /// Dodaje komunikat walidacji do kontrolki.
        /// </summary>
        private void AddValidation(Kontrolka kontrolka, string message, ErrorType errorType, bool vatState = false,  string subjectWithName = null)
        {
            // A missing control or missing validation container makes the call a no-op, so callers
            // need no null checks of their own.
            if (kontrolka == null || Druk == null || Druk.DrukWalidacja == null)
                return;

            // When the field is on the ignored list and _includeIgnored is true, the message is
            // dropped. VAT-status messages (vatState true) are kept regardless.
            if (Druk.DrukWalidacja.IgnorowanePola.Any(k => k.IdKontrolka == kontrolka.Id) && _includeIgnored && !vatState)
                return;

            if (Druk.DrukWalidacja.ValidationErrors == null)
                Druk.DrukWalidacja.ValidationErrors = new ObservableCollection<KontrolkaWalidacja>();

            // Messages are grouped per control id. For example, a warning and then an error for
            // control "K1" give one entry whose Bledy holds both texts. That entry keeps IsWarning
            // true, because flags are set only when the entry is created.
            var walidacja = Druk.DrukWalidacja.ValidationErrors.FirstOrDefault(k => k.IdKontrolka == kontrolka.Id);

            if (walidacja == null)
            {
                walidacja = new KontrolkaWalidacja
                {
                    IdKontrolka = kontrolka.Id,
                    NazwaKontrolki = kontrolka.NazwaOpisowa,
                    NumerStrony = kontrolka.NumerStrony,
                    KolejnoscPrzechodzenia = kontrolka.TabIndex,
                    IdDrukOtwarty = IdentyfikatorDruku,
                    WrongVatStatusSubjectName = subjectWithName
                };

                // A snapshot of the text is stored only for text-box controls.
                if (kontrolka.Rodzaj == RodzajKontrolki.TextBox)
                {
                    walidacja.TextKontrolki = kontrolka.Text;
                }

                if (errorType == ErrorType.WARNING)
                {
                    walidacja.IsWarning = true;
                }

                walidacja.IsCheckingVatStatus = vatState;

                Druk.DrukWalidacja.ValidationErrors.Add(walidacja);
            }

            // Runs for both new and existing entries, so repeated calls with the same message add
            // duplicate lines.
            walidacja.Bledy.Add(message);
        }

        /// <summary>
        /// Tworzenie deklaracji
        /// </summary>
        public object DeklaracjaGeneruj(Type formsProviderCreatorType, string pathToPackageFile, string pathToExtractedPackage, out Status status)
        {
            // Main declaration path: the forms provider is built inside the isolated domain from
            // the creator type and package paths.
            return generujInternal(formsProviderCreatorType, null, false, pathToPackageFile, pathToExtractedPackage, out status);
        }

        /// <summary>
        /// Załącznik
        /// </summary>
        public object DeklaracjaGenerujZalacznik(ICalculationsFormsProvider formsProvider, out Status status)
        {
            // Attachment path: the caller supplies the provider, and the package paths are not
            // used.
            return generujInternal(null, formsProvider, true, null, null, out status);
        }

        private object generujInternal(
            Type formsProviderCreatorType,
            ICalculationsFormsProvider calculationsFormsProvider,
            bool isAttachment,
            string pathToPackageFile,
            string pathToExtractedPackage,
            out Status status)
        {
            object result = null;
            // Status starts as success and is overwritten by GenerujDeklaracje, or set to failure
            // by the catch block.
            status = new Status(true);
            try
            {
                Druk savedDruk = null;

                string pathToDll = string.Empty;
                if (isAttachment)
                {
                    // An attachment's formula is chosen from the parent form's saved Druk, using
                    // its id and service version. When there is no parent, the version falls back
                    // to 0 and the id to null.
                    var proxyZKzalacznikiem = GetParent();
                    savedDruk = proxyZKzalacznikiem?.Druk;
                    pathToDll = Druk.EDeklaracje.GetAttachmentFormFormula(savedDruk?.Id, savedDruk?.IdWzorWersjaSerwis ?? 0)?.GetPathToAssembly(FormFilesDirectory);
                }
                else
                {
                    pathToDll = Druk.EDeklaracje.GetMainFormFormula()?.GetPathToAssembly(FormFilesDirectory);
                }

                // Disposing the domain at the end of the using block unloads the formula assembly
                // after generation.
                using (var isolatedDomain =
                    new DeklaracjeIsolatedDomain<OtwartyDrukFacade>(@FormFilesDirectory, pathToDll))
                {
                    if (!isAttachment)
                    {
                        // The creator is instantiated inside the isolated domain from the type's
                        // assembly and full name, so the type must be loadable there.
                        var formsProviderCreator = (IFormsProviderCreator)isolatedDomain.Domain.CreateInstanceAndUnwrap(
                            formsProviderCreatorType.Assembly.FullName,
                            formsProviderCreatorType.FullName);

                        calculationsFormsProvider = formsProviderCreator.Get(pathToPackageFile, pathToExtractedPackage, _applicationInfo);
                        // The JPK proxies from the form supplier are handed over so the provider
                        // can reach the same data.
                        calculationsFormsProvider.ZestawienieJPKFAProxy = _dostawcaFormularzy.ZestawienieJPKFAProxy;
                        calculationsFormsProvider.JPK_PKPiRProxy = _dostawcaFormularzy.JPK_PKPiRProxy;
                        calculationsFormsProvider.JPK_EWPProxy = _dostawcaFormularzy.JPK_EWPProxy;
                    }

                    result = isolatedDomain.Value.GenerujDeklaracje(
                        calculationsFormsProvider,
                        Druk,
                        isAttachment,
                        oOFKdv8vlx,
                        FormFilesDirectory,
                        _applicationInfo,
                        out status);
                }
            }
            catch (Exception ex)
            {
                // On any exception the result stays null and the message combines the filing error
                // text with the exception message on a new line.
                status.Success = false;
                status.Message = Errors.ErrorFilingDeclaration;
                status.Message += Environment.NewLine + ex.Message;
            }

            return result;
        }
    }
}
