/*
 * Restyles the tab strip, handles Ctrl+wheel zoom and several menu actions, runs package
 * validation and routes form and package events to the window's pickers. Validation first checks
 * the extended-mode condition on the current package. It then asks DostawcaDrukow whether the
 * forms can be validated and builds a ValidationViewModel. ValidationConfig decides whether
 * OknoWalidacja is shown. When the user picks an error in that window, PokazKontrolkeZBledem
 * reloads the right form tab, loads the control's page and focuses the control. The event handlers
 * pass the form id and control on to the show and hide helpers for dictionaries, summing, choice
 * lists, the calendar and messages.
 */
using ApplicationUpdateChecker.Interfaces;
using BazaKontrahentowProject.Enums;
using DostawcaDrukowProject.Entities;
using DostawcaDrukowProject.Events;
using DostawcaDrukowProject.FormsManager.Reload;
using DostawcaDrukowProject.Interfaces;
using BraneTor.ContextValidation.Config;
using BraneTor.ContextValidation.Controls;
using BraneTor.ContextValidation.Enums;
using BraneTor.ContextValidation.Windows;
using BraneTor.Enums;
using BraneTor.Kontrolki.TabPages;
using BraneTorSharedResources.Controls.MultipleChoiceListBox.Controls;
using DrukProject;
using DrukProject.Entities.Package;
using Nordazo.AktywacjaAplikacji;
using KonfiguracjaUzytkownikaProjekt.Enums;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using WPFMessages.Enums;

namespace BraneTor.Okna
{
    /// <summary>
    /// Logika interakcji dla klasy OknoGlowneAplikacja.xaml
    /// </summary>
    public partial class OknoGlowneAplikacja : Window, IPackageFormReloader, IPackageStoreDeclarationId, IAktualizacjaCheckWindow, IActivationProcessWatcher, IPackageFormsProvider, INotifyPropertyChanged
    {
        /// <summary>
        /// Picks the tab strip look from the tab count. Two or more tabs, or one tab that is not
        /// the start page, get the drop-shadow style with visible shadows; otherwise the no-shadow
        /// style is used. For example, a lone start-page tab gives no shadow, while a lone form tab
        /// gives a shadow.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ZmianaKolorutloPodZakladkami()
        {
            int iloscZakladek = 0;
            bool widocznoscCienia;
            Style stylZakladek;

            if (zakladki.Items != null)
            {
                iloscZakladek = zakladki.Items.Count;
            }

            if (iloscZakladek >= 2 || (iloscZakladek == 1 && (zakladki.Items[0] as BraneTorCloseableTabItem).RodzajZakladki != RodzajZakladki.STRONA_STARTOWA))
            {
                stylZakladek = (Style)this.FindResource("BraneTorCloseableTabItemDropShadowStyle");
                widocznoscCienia = true;
            }
            else
            {
                stylZakladek = (Style)this.FindResource("BraneTorCloseableTabItemNoDropShadowStyle");
                widocznoscCienia = false;
            }

            if (stylZakladek != null)
            {
                zakladki.ItemContainerStyle = stylZakladek;
            }

            // Shadow visibility is also set on each item, on top of the container style. Items
            // that are not BraneTorCloseableTabItem are left as they are.
            if (iloscZakladek > 0)
            {
                foreach (var tabItem in zakladki.Items)
                {
                    if (tabItem is BraneTorCloseableTabItem closeableTabItem)
                    {
                        closeableTabItem.DropShadowVisibility = widocznoscCienia ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                    }
                }
            }

            // With no tabs the strip collapses to zero height and the content area shows a brush
            // background. TryFindResource returns null for a missing key, which clears the
            // background instead.
            if (iloscZakladek == 0)
            {
                zakladki.Height = 0;
                dockContent.Background = (VisualBrush)TryFindResource("MianNowyWzor25");
                return;
            }

            // Any open tab removes that background.
            dockContent.Background = null;

            // A form tab keeps a 30-unit strip. Other tab kinds take the content area's
            // ActualHeight as measured at this call. If no closeable tab is selected, the height
            // is left unchanged.
            if (zakladki.SelectedItem is BraneTorCloseableTabItem selectedTab)
            {
                if (selectedTab.RodzajZakladki == RodzajZakladki.DRUK)
                {
                    zakladki.Height = 30;
                }
                else
                {
                    zakladki.Height = dockContent.ActualHeight;
                }
            }
        }

        #region Shortcuts
        /// <summary>
        /// With Ctrl held, wheel forward calls Pomniejsz and wheel backward calls PowieksjZoom.
        /// Without Ctrl, or with a Delta of zero, nothing happens, and the event is not marked
        /// handled here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Input_AccelerateZoomOut(object sender, MouseWheelEventArgs e)
        {
            // Sprawdź czy klawisz Ctrl jest wciśnięty
            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control && e.Delta > 0)
            {
                Pomniejsz();
                return;
            }
            
            // Sprawdź czy klawisz Ctrl jest wciśnięty
            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control && e.Delta < 0)
            {
                PowieksjZoom();
            }
        }
        #endregion Shortcuts

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MenuItemUwagaDoDruku_Click(object sender, RoutedEventArgs e)
        {
            // Starts the error report with the print-note form kind.
            ZgloszBlad(RodzajFormularza.UWAGA_DO_DRUKU);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MenuItemEksportKontrahentowExcel_Click(object sender, RoutedEventArgs e)
        {
            // Opens the entity export in XLS format, with this window as owner.
            ObslugaOknaGlownego.OtworzOknoEksportuPodmiotow(BazaPodmiotowFormatEksportu.XLS, this);
        }

        /// <summary>
        /// On a remote server database, only the load-copy item is hidden, and the method returns
        /// before touching the export and save items, so their enabled state stays as it was.
        /// Otherwise both items are enabled only when AccountManager has a current user.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MenuItemKontrahentZapiszKopieBazyButton_Loaded_StanEnabled(object sender, RoutedEventArgs e)
        {
            if (_konfiguracjaUzytkownika.KonfiguracjaBazyDanych.DatabaseType == DatabaseTypes.REMOTE_SERVER_DB)
            {
                kontrahentWczytajKopieBazy.Visibility = System.Windows.Visibility.Collapsed;
                return;
            }

            bool stanPrzyciskuZapisz = AccountManager.CurrentUser != null;
            MenuEksportBazaKontrahentowExcel.IsEnabled = stanPrzyciskuZapisz;
            kontrahentZapiszKopieBazy.IsEnabled = stanPrzyciskuZapisz;
        }

        /// <summary>
        /// Import runs with this window as owner for every database type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MenuItemKontrahentWczytajKopieBazy_Click(object sender, RoutedEventArgs e)
        {
            if (_konfiguracjaUzytkownika.KonfiguracjaBazyDanych.DatabaseType == DatabaseTypes.REMOTE_SERVER_DB)
            {
                ObslugaOknaGlownego.Import(this);
                return;
            }

            ObslugaOknaGlownego.Import(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void simpleRun_Click(object sender, EventArgs e)
        {
            // Opens the licence shop link from program settings through the shared connection
            // checker.
            Nordazo.InternetConnection.ConnectionChecker.Instance.OpenLinkAddress(UstawieniaProgram.LinkSklepZamowLicencje);
        }

        #region Modul walidacji

        /// <summary>
        /// Validates the current package as ValidationConfig directs and returns a flag. False
        /// comes only when the user jumps to an error control, when the dialog closes with
        /// DialogResult false, or when errors remain, no window is shown and the config disallows
        /// continuing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool DisplayValidationResults(ValidationConfig validationConfig)
        {
            // If the extended-mode check on the package returns false, validation is skipped and
            // true is returned. When general messages are on, the OpenXml image check runs first.
            if (!_rozszerzonyTryb.RozszerzonyTryb_UpperText_TextBox_Color_Red(AktualnyPakiet, false))
            {
                if (validationConfig.DisplayGeneralMessages)
                {
                    _rozszerzonyTryb.RozszerzonyTryb_OpenXml_Check_Image(AktualnyPakiet, false, this);
                }

                return true;
            }

            // Starts from a status built with false. It is replaced only for package or VAT status
            // validation, so any other ValidationType falls into the failure branch below.
            StatusOperacji.Status validationResult = new StatusOperacji.Status(false);

            if (validationConfig.ValidationType == ValidationTypes.PACKAGE_VALIDATION)
            {
                validationResult = DostawcaDrukow.CheckIfFormsCanBeValidated();
            }
            else if (validationConfig.ValidationType == ValidationTypes.VAT_STATUS_VALIDATION)
            {
                validationResult = DostawcaDrukow.CheckIfFormsVatStatusCanBeValidated();
            }

            // A failed pre-check stops validation but still returns true. The message and details
            // are shown only when general messages are enabled.
            if (!validationResult.Success)
            {
                if (validationConfig.DisplayGeneralMessages)
                {
                    WPFMessages.Error.Show(validationResult.Message, validationResult.Details, this);
                }

                return true;
            }

            ValidationViewModel validationViewModel = new ValidationViewModel(AktualnyPakiet, DostawcaDrukow, validationConfig);

            bool pokazOknoWalidacji;

            // ALWAYS shows the window even without errors. With no errors, any other setting skips
            // it. ONLY_WHEN_ERRORS shows it. ONLY_WHEN_ERRORS_AND_USER_DECISION asks the
            // configured question and shows it only on Yes. Any other value skips it.
            if (validationConfig.ShowErrorWindow == ShowErrorWindow.ALWAYS)
            {
                pokazOknoWalidacji = true;
            }
            else if (!validationViewModel.ThereAreSomeErrors)
            {
                pokazOknoWalidacji = false;
            }
            else if (validationConfig.ShowErrorWindow == ShowErrorWindow.ONLY_WHEN_ERRORS)
            {
                pokazOknoWalidacji = true;
            }
            else if (validationConfig.ShowErrorWindow == ShowErrorWindow.ONLY_WHEN_ERRORS_AND_USER_DECISION)
            {
                pokazOknoWalidacji = WPFMessages.Question.Show(validationConfig.QuestionWhenErrors, this).ResponseEnum == ResponseEnum.Yes;
            }
            else
            {
                pokazOknoWalidacji = false;
            }

            if (!pokazOknoWalidacji)
            {
                // Without the window, true is returned when ThereAreSomeErrorsWithoutWarnings is
                // false; otherwise the config decides. For example, answering No with such errors
                // present returns AllowToContinueInPresenceOfErrors.
                if (!validationViewModel.ThereAreSomeErrorsWithoutWarnings)
                {
                    return true;
                }

                return validationConfig.ValidateWindowParams.AllowToContinueInPresenceOfErrors;
            }

            OknoWalidacja oknoWalidacja = new OknoWalidacja(validationViewModel, validationConfig);
            // The owner is set before the modal ShowDialog, so the dialog is tied to the main
            // window.
            oknoWalidacja.Owner = this;
            oknoWalidacja.ShowDialog();

            // A control id together with a non-empty form id means a jump to that field was
            // requested. The field is shown and false is returned, whatever the dialog result.
            if (!string.IsNullOrWhiteSpace(oknoWalidacja.FormControlIdToShow) && oknoWalidacja.PackageFormIdToShow != Guid.Empty)
            {
                PokazKontrolkeZBledem(oknoWalidacja.FormControlIdToShow, oknoWalidacja.PackageFormIdToShow);
                return false;
            }

            // A null DialogResult counts as continue; only an explicit false stops.
            return oknoWalidacja.DialogResult != false;
        }

        /// <summary>
        /// Moves to a form control. It reloads the form tab when another form is current or the
        /// selected tab is not a form tab. It then loads the control's page if needed and focuses
        /// the scroll viewer and the control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PokazKontrolkeZBledem(string whereToShow, Guid packageFormId)
        {
            if (string.IsNullOrWhiteSpace(whereToShow) || packageFormId == Guid.Empty)
            {
                return;
            }

            BraneTorCloseableTabItem wybranaZakladka = zakladki.SelectedItem as BraneTorCloseableTabItem;

            if (packageFormId != AktualnyDruk.IdentyfikatorDruku || wybranaZakladka == null || wybranaZakladka.RodzajZakladki != RodzajZakladki.DRUK)
            {
                PackageForm packageFormSelectTab = AktualnyPakiet.GetPackageForm(packageFormId);
                PrzeladujZakladkeDruku(packageFormSelectTab, true);
            }

            // If the reload did not make the requested form current, the method stops, because the
            // control lookup below works on AktualnyDruk.
            if (AktualnyDruk.IdentyfikatorDruku != packageFormId)
            {
                return;
            }

            Kontrolka packageForm = (Kontrolka)AktualnyDruk.Druk.KontrolkaById(whereToShow);

            // The page is loaded, without refresh, only when it differs from the current page
            // number.
            if (AktualnyDruk.AktualnaStronaNumer != packageForm.NumerStrony)
            {
                WczytajStrone(packageForm.NumerStrony, false);
            }

            UIElement kontrolkaDoPokazania = (UIElement)WzoryDrukowMechanizmy.KontrolkaProgramMechanizmy.ZnajdzUiElementByGuid(warstwaKontrolkiDruku, packageForm.Guid);
            // The scroll viewer is focused first. Keyboard focus then moves to the control found
            // by its Guid in the form layer.
            UstawFokus(scrollViewer);
            Keyboard.Focus(kontrolkaDoPokazania);
        }

        #endregion

        /// <summary>
        /// Releases the shared print document and returns early when there is none. The reference
        /// is cleared after cleanup, so a second call does nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DokumentDoWydrukuWyczysc()
        {
            if (_drukowanieWspolne.Dokument == null)
            {
                return;
            }

            CleanupFixedDocument(_drukowanieWspolne.Dokument);
            _drukowanieWspolne.Dokument = null;
        }

        /// <summary>
        /// The handlers below pass the form id and control to the window's helpers. Form show
        /// events cast the control to Control, while package events pass it as it is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Formularz_ChcePokazacSlownik(object sender, ChcePokazacSlownikEventArgs e)
        {
            UstawienieKontrolki(e.FormId, (Control)e.Kontrolka);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Formularz_ChceUkrycSlownik(object sender, EventArgs e)
        {
            ZamknijSlownik();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Formularz_ChcePokazacSumator(object sender, ChcePokazacSumatorEventArgs e)
        {
            UstawienieSumatorOpener(e.FormId, (Control)e.Kontrolka);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Pakiet_ChcePokazacSumator(object sender, ChcePokazacSumatorEventArgs e)
        {
            OpenSumatorWithParentValue(e.FormId, e.Kontrolka);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Pakiet_ChceUkrycSumator(object sender, EventArgs e)
        {
            UkryjSumatorOpener();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Pakiet_ChcePokazacSlownik(object sender, ChcePokazacSlownikEventArgs e)
        {
            MultipleChoiceListShow(e.FormId, e.Kontrolka);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Formularz_ChceUkrycListeWyboru(object sender, EventArgs e)
        {
            // Hiding the choice list calls the shared helper directly with this window's list
            // control.
            DostawcaDrukowProject.Tools.MultipleChoiceListMethods.MultipleChoiceListHide(MultipleChoiceListControl);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Formularz_ChcePokazacKalendarz(object sender, ChcePokazacKalendarzEventArgs e)
        {
            DataShow(e.FormId, e.Kontrolka);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Formularz_ChceUkrycKalendarz(object sender, EventArgs e)
        {
            DataHide();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Formularz_ChcePokazacKomunikat(object sender, ChcePokazacKomunikatEventArgs e)
        {
            PokazInformacje(e.Tresc);
        }

        /// <summary>
        /// Does nothing without a current form; otherwise page loading, with the refresh flag, goes
        /// to that form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WczytajStrone(int numerStrony, bool odswiez)
        {
            if (AktualnyDruk == null)
            {
                return;
            }

            AktualnyDruk.StronaWczytaj(numerStrony, odswiez);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Formularz_ChceUkrycKomunikat(object sender, EventArgs e)
        {
            ZmianaWyczyscTekst();
        }

        /// <summary>
        /// Requests both logical and keyboard focus, but leaves a MultipleChoiceListBox unfocused.
        /// Any exception, including one from a null argument, is swallowed, so focusing never
        /// interrupts the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UstawFokus(Control kontrolka)
        {
            try
            {
                if (kontrolka is MultipleChoiceListBox)
                {
                    return;
                }

                kontrolka.Focus();
                Keyboard.Focus(kontrolka);
            }
            catch
            {
            }
        }
    }
}
