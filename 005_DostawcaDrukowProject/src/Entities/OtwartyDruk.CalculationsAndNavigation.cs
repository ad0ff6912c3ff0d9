/*
 * Runs the form's calculations and moves keyboard focus between its controls and pages.
 * ValidateCalculations builds the calculation object on demand through InicjujObliczeniaWFormie,
 * then recalculates either the whole form or one changed variable, turning any exception into a
 * failed Status instead of throwing. Page navigation reports changes to save before raising
 * ZmianaStronyEvent. The key handlers turn Tab and Return into tab-order moves through
 * KontrolkaByTabOrder, which wraps at the ends, asks before crossing to another page and then
 * focuses the matching element on the designer canvas.
 */
using StatusOperacji;
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows;

using DostawcaDrukowProject.Calculations.Helpers;
using DostawcaDrukowProject.Calculations.Interfaces;
using DostawcaDrukowProject.Interfaces;
using BraneTorSharedEntities;
using ExceptionExtensionProject;
using DostawcaDrukowProject.Calculations;
using KonfiguracjaUzytkownikaProjekt;
using WPFMessages;
using WPFMessages.Enums;
using DrukProject.Enums;
using DrukProject;
using DesignerCanvasProject;
using DrukProject.Interfejsy;
using WzoryDrukowMechanizmy;

namespace DostawcaDrukowProject.Entities
{
    public partial class OtwartyDruk : MarshalByRefObject, INotifyPropertyChanged, IContextValidationLogger, ICalculationOpenedForm
    {
        /// <summary>
        /// Returns a successful status without doing anything while the program window is closing.
        /// A null or empty name recalculates the whole form through Przelicz; any other name is
        /// passed to PoliczKontrolke instead.
        /// </summary>
        StatusOperacji.Status ValidateCalculations(string variableNameChanged)
        {
            StatusOperacji.Status statusOperacji = new Status(true);

            if (TrwaZamykanieOknaProgramu)
            {
                return statusOperacji;
            }

            // InicjujObliczeniaWFormie clears this flag itself, so initialization runs once per
            // request, and a failed initialization returns before any recalculation is tried.
            if (this._formularzeNadrzedneContainerElement.CalculationsNeedToBeLoaded)
            {
                statusOperacji = InicjujObliczeniaWFormie();
                if (!statusOperacji.Success)
                {
                    return statusOperacji;
                }
            }

            bool variableNameIsEmpty = string.IsNullOrEmpty(variableNameChanged);

            if (CalculationsAreLoaded)
            {
                try
                {
                    if (variableNameIsEmpty)
                    {
                        _kalkulacjeFormularza.Przelicz();
                    }
                    else
                    {
                        _kalkulacjeFormularza.PoliczKontrolke(variableNameChanged);
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from recalculation are reported through the status, with the
                    // message and error details copied from the exception.
                    statusOperacji.Success = false;
                    statusOperacji.Message = ex.Message;
                    statusOperacji.Details = ex.ErrorInfo();
                }
            }
            else
            {
                // When calculations are not loaded, the result is a failure naming the form's
                // display name, not an exception.
                statusOperacji.Success = false;
                statusOperacji.Message = Texts.Errors.Error_InitializingOpenedForm(_formularzeNadrzedneContainerElement.NameToDisplay);
            }

            return statusOperacji;
        }

        /// <summary>
        /// Discards any previous calculation object and clears the reload flag before building, so
        /// a failed build is not retried by the next ValidateCalculations call. The calculations
        /// assembly is generated first, receiving the parent form's Id and IdWzorWersjaSerwis when
        /// a parent form exists, or null and 0 when it does not, and the calculation object is
        /// created from it afterwards.
        /// </summary>
        internal StatusOperacji.Status InicjujObliczeniaWFormie()
        {
            this._kalkulacjeFormularza = null;
            this._formularzeNadrzedneContainerElement.CalculationsNeedToBeLoaded = false;

            var statusGenerowania = new Status(true);
            try
            {
                OtwartyDruk parent = this.GetParent();
                var druk = parent == null ? null : parent.Druk;
                CalculationsAssemblyCreator calculationsAssemblyCreator = new CalculationsAssemblyCreator(this.Druk, this.FormFilesDirectory, this.DeclarationKind, druk == null ? (Guid?)null : druk.Id, druk == null ? 0 : druk.IdWzorWersjaSerwis);
                calculationsAssemblyCreator.Generuj();

                // CreateCalculationsObject reports its own outcome through the out parameter,
                // replacing the initial success status.
                this._kalkulacjeFormularza = CalculationsObjectCreator.CreateCalculationsObject(this.Druk, this._dostawcaFormularzy, this.FormFilesDirectory, this.oOFKdv8vlx, this._applicationInfo, out statusGenerowania);
            }
            catch (Exception ex)
            {
                statusGenerowania.Success = false;
                statusGenerowania.Message = Texts.Errors.Error_InitializingOpenedForm(_formularzeNadrzedneContainerElement.NameToDisplay);
                statusGenerowania.Details = ex.ErrorInfo();
            }
            finally
            {
                // Whether the failure came from the out status or from an exception, no partly
                // built calculation object stays assigned.
                if (!statusGenerowania.Success)
                {
                    this._kalkulacjeFormularza = null;
                }
            }

            return statusGenerowania;
        }

        private void WywolajZdarzenie()
        {
            // Copying the delegate to a local before the null check means a handler removed
            // between the check and the call cannot cause a null invocation.
            EventHandler handler = this.ZmianaStronyEvent;
            if (handler != null)
            {
                handler.Invoke(this, EventArgs.Empty);
            }
        }

        public void GlowneOknoScrollViewerUstawFocus()
        {
            EventHandler handler = ChceFocusNaScrollViewerEvent;
            if (handler != null)
            {
                handler.Invoke(this, EventArgs.Empty);
            }
        }

        internal void DisplayContextElementsOfCurrentPage()
        {
            // Changes to save are reported before subscribers of ZmianaStronyEvent are notified.
            InformAboutChangesToSave();
            WywolajZdarzenie();

        }

        /// <summary>
        /// Does nothing for a page number the form does not have. The current page is reused rather
        /// than fetched again; another page is loaded and shown first. The title is refreshed in both cases.
        /// </summary>
        internal void GoToPageWithKontrolkaError(int numerStrony)
        {
            if (!this.Druk.StronaJest(numerStrony))
            {
                return;
            }

            InformAboutChangesToSave();

            Strona strona;
            if ((AktualnaStrona == null) || (AktualnaStrona.Numer != numerStrony))
            {
                // A different page is loaded through StronaWczytaj; when the page is already
                // shown, the page change event is raised directly instead.
                this.StronaWczytaj(numerStrony, false);
                strona = this.Druk.StronaPobierz(numerStrony);
            }
            else
            {
                WywolajZdarzenie();
                strona = AktualnaStrona;
            }

            // The page's control data is cleaned in both branches; a null page is skipped.
            if (strona != null)
            {
                strona.CleanControlsData();
            }
        }

        /// <summary>
        /// Picks the next or previous control in tab order from the sender's TabIndex, skipping the
        /// group named by pominGrupe, and wraps to the first or last control when none follows. Any
        /// direction other than DO_PRZODU moves backward. A sender that is not a Control leaves no
        /// target. For example, moving forward from the highest tab index finds no next control, so
        /// focus goes to KontrolkaFirstByTabIndex().
        /// </summary>
        public void KontrolkaByTabOrder(UIElement kontrolkaProgram, KierunekPrzechodzenia kierunek, string pominGrupe)
        {
            Kontrolka kontrolkaNastepna = null;


            if (kontrolkaProgram != null)
            {
                var control = kontrolkaProgram as Control;
                if (control != null)
                {
                    if (kierunek == KierunekPrzechodzenia.DO_PRZODU)
                    {
                        kontrolkaNastepna = Druk.KontrolkaNextByTabIndex(control.TabIndex, pominGrupe);
                        if (kontrolkaNastepna == null)
                        {
                            kontrolkaNastepna = Druk.KontrolkaFirstByTabIndex();
                        }
                    }
                    else
                    {
                        kontrolkaNastepna = Druk.KontrolkaPrevByTabIndex(control.TabIndex, pominGrupe);
                        if (kontrolkaNastepna == null)
                        {
                            kontrolkaNastepna = Druk.KontrolkaLastByTabIndex();
                        }
                    }
                }
            }
            else if (AktualnaStronaNumer > 0)
            {
                kontrolkaNastepna = Druk.KontrolkaFirstByTabIndex(AktualnaStronaNumer);
            }
            else
            {
                kontrolkaNastepna = Druk.KontrolkaFirstByTabIndex();
            }

            // The scroll viewer focus request is raised before the early returns, so it happens
            // even when no target is found or the user declines the page change.
            GlowneOknoScrollViewerUstawFocus();

            // A control without an Id counts as having no declared successor, and focus stays
            // where it is.
            if (kontrolkaNastepna == null || string.IsNullOrEmpty(kontrolkaNastepna.Id))
            {
                return; // jesli nie zadeklarowano kolejnej kontrolki to sie nie przesuwaj
            }

            if (kontrolkaNastepna.NumerStrony != AktualnaStronaNumer)
            {
                if (!this.PotwierdzPrzejscieNaStrone(kontrolkaNastepna.NumerStrony))
                {
                    return; //user nie zgadza sie na przejscie na inna strone
                }
            }

            // The page is loaded only after confirmation and only when the target control lies on
            // another page.
            if(kontrolkaNastepna.NumerStrony != AktualnaStronaNumer)
            {
                this.StronaWczytaj(kontrolkaNastepna.NumerStrony, false);
            }

            // The UI element is looked up by the control's Guid after any page load; when none
            // matches, keyboard focus is left unchanged.
            UIElement uielementSource = KontrolkaProgramMechanizmy.ZnajdzUiElementByGuid(_designerCanvas, kontrolkaNastepna.Guid);
            if (uielementSource != null)
            {
                Keyboard.Focus(uielementSource);
            }
        }

        /// <summary>
        /// Returns true without asking when the page is already current or when the user
        /// configuration sets DontShowControlIsOnTheNextPageQuestion. A missing configuration
        /// instance or general section counts as not set, so the question is shown. Only a Yes
        /// answer allows the move.
        /// </summary>
        private bool PotwierdzPrzejscieNaStrone(int numerStrony)
        {
            if (numerStrony != AktualnaStronaNumer)
            {
                var ustawieniaKonfiguracji = KonfiguracjaUzytkownika.Instancja;
                var ustawienia = ustawieniaKonfiguracji == null ? null : ustawieniaKonfiguracji.Ogolne;
                var dontShowControlIsOnTheNextPageQuestion = ustawienia == null ?
                    (bool?)null :
                    ustawienia.DontShowControlIsOnTheNextPageQuestion;

                if (!(dontShowControlIsOnTheNextPageQuestion.HasValue && dontShowControlIsOnTheNextPageQuestion.Value))
                {
                    return Question.Show(DrukProject.Teksty.Pytania.Inne.PytanieElementNaNastepnejStronie(numerStrony), Application.Current.MainWindow).ResponseEnum
                         == ResponseEnum.Yes;
                }
            }

            return true;
        }

        /// <summary>
        /// Tab and Return both move focus, and Shift reverses the direction. Ctrl+Return in a
        /// wrapping TextBox inserts a newline at the caret instead. Escape hides the multiple
        /// choice list.
        /// </summary>
        public void KontrolkaProgram_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Tab || e.Key == Key.Return)
            {
                if (e.Key == Key.Return && sender is TextBox && (sender as TextBox).TextWrapping != TextWrapping.NoWrap
                    && (System.Windows.Input.Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                {
                    e.Handled = true;
                    TextBox textBoxSource = Keyboard.FocusedElement as TextBox;
                    // Setting SelectedText replaces the selection and leaves the inserted newline
                    // selected, so the caret is moved past it and the selection length reset to
                    // zero.
                    textBoxSource.SelectedText = Environment.NewLine;
                    textBoxSource.CaretIndex = textBoxSource.CaretIndex + textBoxSource.SelectedText.Length;
                    textBoxSource.SelectionLength = 0;
                    return;
                }

                // Marking the event handled keeps the control from processing Tab or Return
                // itself.
                e.Handled = true;

                if ((System.Windows.Input.Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
                {
                    KontrolkaByTabOrder(sender as UIElement, KierunekPrzechodzenia.DO_TYTLU, string.Empty);
                }
                else
                {
                    KontrolkaByTabOrder(sender as UIElement, KierunekPrzechodzenia.DO_PRZODU, string.Empty);
                }
            }
            else if (e.Key == Key.Escape)
            {
                MultipleChoiceListHide();
            }
        }

        /// <summary>
        /// Acts only on TextBox senders; the form control is found by the TextBox's Name, which
        /// KontrolkaByGuid takes as a Guid. Escape is left unhandled.
        /// </summary>
        public void KontrolkaProgram_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (!(sender is TextBox))
            {
                return;
            }

            DrukProject.Kontrolka kontrolka = this.Druk.KontrolkaByGuid((sender as TextBox).Name);

            if (e.Key == Key.Escape)
            {
                return;
            }

            if (e.Key == Key.Space)
            {
                // Space is blocked when the control's character range is anything other than
                // Dowolne, or when the form is displayed read-only.
                if ((kontrolka.ZakresZnakow != BraneTorSharedEntities.ZakresZnakow.Dowolne) ||
                    DisplayAsReadOnly)
                {
                    e.Handled = true;
                }

                return;
            }

            if (e.Key == Key.Return || e.Key == Key.Tab)
            {
                // The same Ctrl+Return newline insertion as in KontrolkaProgram_KeyDown, done in
                // the preview phase so it runs before the TextBox handles the key.
                if (e.Key == Key.Return && (sender as TextBox).TextWrapping != TextWrapping.NoWrap
                    && (System.Windows.Input.Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                {
                    e.Handled = true;
                    TextBox textBoxSource = Keyboard.FocusedElement as TextBox;
                    textBoxSource.SelectedText = Environment.NewLine;
                    textBoxSource.CaretIndex = textBoxSource.CaretIndex + textBoxSource.SelectedText.Length;
                    textBoxSource.SelectionLength = 0;
                    return;
                }

                e.Handled = true;

                if ((System.Windows.Input.Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
                {
                    KontrolkaByTabOrder(sender as UIElement, KierunekPrzechodzenia.DO_TYTLU, string.Empty);
                }
                else
                {
                    KontrolkaByTabOrder(sender as UIElement, KierunekPrzechodzenia.DO_PRZODU, string.Empty);
                }
            }
            else
            {
                // Every other key is marked handled when the form is displayed read-only and left
                // for normal processing otherwise.
                e.Handled = DisplayAsReadOnly;
            }
        }
    }
}
