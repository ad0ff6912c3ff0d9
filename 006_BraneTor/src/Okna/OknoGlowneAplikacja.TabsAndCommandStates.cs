/*
 * Handles tab selection in the main window, keeps a single package form flagged as displayed, and
 * implements the reloader interface that shows, closes and inspects form tabs. It also supplies
 * the CanExecute and Executed handlers for the validation and save commands. A tab change flows
 * through SelectTabPageHandling, which rebuilds the form view only when needed and then refreshes
 * the version text and interactive elements. Closing a form removes its tab first and then removes
 * it from DostawcaDrukow. Save permission is kept in _zapisDozwolony together with the two save
 * controls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ApplicationUpdateChecker.Interfaces;
using DostawcaDrukowProject.Entities;
using DostawcaDrukowProject.FormsManager.Reload;
using DostawcaDrukowProject.Interfaces;
using BraneTor.ContextValidation.Config;
using BraneTor.Enums;
using BraneTor.Kontrolki.TabPages;
using BraneTor.PackageForms.Controls;
using BraneTor.PackageForms.Entities;
using BraneTor.PackageForms.Events;
using DrukProject.Entities.Package;
using Nordazo.AktywacjaAplikacji;
using Nordazo.AktywacjaAplikacji.Enums;
using WPFMessages.Entities;
using WPFMessages.Enums;
using WzoryDrukowMechanizmy;

namespace BraneTor.Okna
{
    public partial class OknoGlowneAplikacja : IPackageFormReloader, IPackageStoreDeclarationId, IAktualizacjaCheckWindow,
        IActivationProcessWatcher, IPackageFormsProvider
    {
        #region Simple view controls

        private void TabPages_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SelectTabPageHandling();
        }

        private void SelectTabPageHandling()
        {
            if (AktualnyPakiet != null)
            {
                // The selected item is cast directly, so tabs are expected to be
                // BraneTorCloseableTabItem. An empty selection yields null, which both checks
                // below tolerate.
                BraneTorCloseableTabItem selectedTabPage = (BraneTorCloseableTabItem)zakladki.SelectedItem;

                // A tab whose identifier is Guid.Empty skips form loading but still reaches the
                // version-text step below.
                if (selectedTabPage != null && selectedTabPage.IdentyfikatorDruku != Guid.Empty)
                {
                    var aktualnyDruk = AktualnyDruk;

                    // The view is rebuilt only when there is no current form, the tab points to a
                    // different form, or the form layer is empty. Reselecting the tab of the form
                    // already shown, with its control present, does nothing here.
                    if (aktualnyDruk == null
                        || selectedTabPage.IdentyfikatorDruku != aktualnyDruk.IdentyfikatorDruku
                        || warstwaKontrolkiDruku.Children.Count == 0)
                    {
                        var form = AktualnyPakiet.GetPackageForm(selectedTabPage.IdentyfikatorDruku);
                        // The displayed flags are set before the view is updated, so they already
                        // name the form being drawn.
                        OznaczWyswietlanyFormularz(form);
                        UaktualnijWidokDruku(form);
                    }
                }

                // The start page clears the version text. Any other tab, including an empty
                // selection, recomputes it.
                if (selectedTabPage != null && selectedTabPage.RodzajZakladki == RodzajZakladki.STRONA_STARTOWA)
                {
                    OpenedFormVersionInfo = string.Empty;
                }
                else
                {
                    UstawWersjeOtwartegoFormularza();
                }
            }

            // This runs even when no package is loaded, so an empty tab strip always gets its
            // background change.
            if (zakladki.Items.Count == 0)
            {
                ZmianaKolorutloPodZakladkami();
            }

            SetInteractiveElementsVisibility();
        }

        /// <summary>
        /// Leaves exactly one form of the current package with Displayed set, as long as form is in
        /// that package. A null form leaves every flag unchanged.
        /// </summary>
        private void OznaczWyswietlanyFormularz(PackageForm form)
        {
            if (form == null)
            {
                return;
            }

            form.Displayed = true;

            var pozostaleFormularze = AktualnyPakiet.GetPackageForms().Where(f => f != form).ToList();
            pozostaleFormularze.ForEach(f => f.Displayed = false);
        }

        private void PackageFormsContainer_ShowPackageFormEvent(
            object sender, ShowPackageFormEventArgs e)
        {
            // A form shown through the container event is always made the active tab.
            PrzeladujZakladkeDruku(e.PackageForm, true);
        }

        private void PackageFormsContainer_AttachRelatedFormEvent(
            object sender,
            AttachRelatedToPackageFormEventArgs e)
        {
            AttachRelatedForms(e.RelatedForm, e.PackageForm, false, null);
        }

        /// <summary>
        /// Fills parameters only when at least one unsent form is given; otherwise the caller's
        /// parameters stay untouched. When filled, it produces a Yes/No window owned by this
        /// window, with an empty title, no close button, and a control listing those forms.
        /// </summary>
        private void UstawKomunikatNiewyslanychEDeklaracji(MessageParameters parameters, List<PackageForm> niewyslaneFormularze)
        {
            if (niewyslaneFormularze != null && niewyslaneFormularze.Any())
            {
                var control = new PackageNotSendEDeclarationControl();
                control.Fill(new PackageNotSendEDeclarationControlViewModel(niewyslaneFormularze));

                parameters.OwnerWindow = this;
                parameters.WindowType = WindowType.YesNo;
                parameters.Title = "";
                parameters.MessageContent = control;
                parameters.ShowCloseButton = false;
            }
        }

        #endregion Simple view controls

        #region Interface implementations

        #region IPackageFormReloader

        void IPackageFormReloader.PackageFormShow(PackageForm packageFormToShow, bool setAsActive, int tabIndex)
        {
            PrzeladujZakladkeDruku(packageFormToShow, setAsActive, tabIndex);
        }

        /// <summary>
        /// Returns true when the form has an open tab or, failing that, when DostawcaDrukow still
        /// holds it. A null form, or a missing provider with no tab, gives false.
        /// </summary>
        bool IPackageFormReloader.PackageFormShouldBeClosed(PackageForm packageForm)
        {
            if (packageForm == null)
            {
                return false;
            }

            if (zakladki.GetTabPage(packageForm.Id) != null)
            {
                return true;
            }
            else if (DostawcaDrukow != null)
            {
                return DostawcaDrukow.JestDruk(packageForm.Id);
            }

            return false;
        }

        void IPackageFormReloader.PackageFormClose(PackageForm packageFormToClose)
        {
            // The print document is cleared before the null check, so even a call with null clears
            // it.
            DokumentDoWydrukuWyczysc();

            if (packageFormToClose == null)
            {
                return;
            }

            var tabPage = zakladki.GetTabPage(packageFormToClose.Id);

            if (tabPage != null)
            {
                ZamknijZakladke(tabPage, false);
            }

            // The form is removed from DostawcaDrukow whether or not a tab was found.
            DostawcaDrukow.DrukUsun(packageFormToClose.Id);
        }

        /// <summary>
        /// Returns the tab's selection state and position so a reload can put it back where it was.
        /// It returns null when the form has no tab.
        /// </summary>
        PackageFormReloadInfo IPackageFormReloader.PackageFormGetReloadInfo(PackageForm packageForm)
        {
            var itemToClose = (BraneTorCloseableTabItem)zakladki.GetTabPage(packageForm.Id);

            if (itemToClose != null)
            {
                return new PackageFormReloadInfo
                {
                    SetAsActive = itemToClose.IsSelected,
                    TabPageIndex = zakladki.GetTabPageIndex(itemToClose)
                };
            }

            return null;
        }
        #endregion IPackageFormReloader

        #region DostawcaDrukow validation

        private void StatusWalidUp(object sender, CanExecuteRoutedEventArgs e)
        {
            // The && chain short-circuits, so CheckIfFormsCanBeValidated runs only when a package,
            // a provider and forms all exist.
            e.CanExecute = AktualnyPakiet != null
                && DostawcaDrukow != null
                && DostawcaDrukow.HasForms
                && DostawcaDrukow.CheckIfFormsCanBeValidated().Success;
        }

        private void WalidujDokumentDodrukuUpCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // Validation runs with a default-constructed ValidationConfig.
            DisplayValidationResults(new ValidationConfig());
        }

        #endregion DostawcaDrukow validation

        #region DostawcaDrukow zapisz

        /// <summary>
        /// An editable package goes through the state dialog, told whether cloud info exists. A
        /// read-only package is saved directly.
        /// </summary>
        private void MenuZapisz_Click(object sender, RoutedEventArgs e)
        {
            if (!AktualnyPakiet.IsReadOnly)
            {
                PokazOkienkoDotyczaceStanu(false, false, _packageCloudInfo != null);
            }
            else
            {
                ZapiszPakiet(false, true, false);
            }
        }

        private void DokumentSzablonySaveUp(object sender, CanExecuteRoutedEventArgs e)
        {
            // Save requires an activated commercial licence in state AKTYWNA, forms present, and a
            // file opened for saving. Save As below only checks the activation state.
            e.CanExecute = _aktywacjaAplikacjiInfo != null
                    && _aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaAktywna
                    && DostawcaDrukow != null
                    && DostawcaDrukow.HasForms
                    && _plikOtwartyDoZapisu
                    && _aktywacjaAplikacjiInfo.StanAktywacji == StanAktywacji.AKTYWNA;
        }

        private void DokumentSzablonySaveAsCommandUp(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = _aktywacjaAplikacjiInfo != null
                && _aktywacjaAplikacjiInfo.StanAktywacji == StanAktywacji.AKTYWNA;
        }

        /// <summary>
        /// Returns true only when the opened main form's print has an e-declaration with at least
        /// one formula. Any missing package, form, print or declaration yields false.
        /// </summary>
        private bool OtwartyDrukMaEDeklaracje()
        {
            if (AktualnyPakiet == null)
            {
                return false;
            }

            PackageForm form = GetOpenedMainForm();

            if (form == null)
            {
                return false;
            }

            OtwartyDruk otwartyDruk = DostawcaDrukow.DrukPobierz(form.Id);

            if (otwartyDruk == null || otwartyDruk.Druk == null || otwartyDruk.Druk.EDeklaracje == null)
            {
                return false;
            }

            return otwartyDruk.Druk.EDeklaracje.Formulas.Any();
        }

        #endregion DostawcaDrukow zapisz

        #region DostawcaDrukow header control manipulation (IsEnabled)

        private void obslugaKontrolekDostawcyDrukow_SetIsEnabled(object sender, EventArgs e)
        {
            // The wait cursor is reset in finally, so an exception while rezooming still restores
            // the normal cursor.
            Mouse.OverrideCursor = Cursors.Wait;

            try
            {
                scrollViewer.ScrollToHome();

                if (AktualnyDruk != null
                    && AktualnyDruk.AktualnaStrona != null
                    && AktualnyDruk.AktualnaStrona.CanvasObrazek != null)
                {
                    // The slider value is recomputed from the container width, the saved zoom
                    // setting and the page canvas width. This happens only when the current page
                    // has a canvas.
                    double p = StronaProgramMechanizmy.SkalaPowiekszeniaPrzelicz(
                        formContainer.ActualWidth,
                        BraneTorSharedResources.Properties.Settings.Default.Zoom,
                        AktualnyDruk.AktualnaStrona.CanvasObrazek.Width);

                    zoomSlider.Value = p;
                }

                ZaaktualizujNumerStrony();
                // Forces WPF to requery CanExecute, so the command handlers above re-evaluate
                // after the change.
                CommandManager.InvalidateRequerySuggested();
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        private void PrzerysujDokument_OnSizeChanged(object sender, EventArgs e)
        {
            OknoGlowneAplikacja_LayoutUpdated();
        }

        /// <summary>
        /// Keeps the field, the toolbar button and the menu item in the same state.
        /// </summary>
        private void obslugaKontrolekDostawcyDrukow_SetIsSaveEnabled(bool isEnabled)
        {
            _zapisDozwolony = isEnabled;
            buttonDrukZapisz.IsEnabled = isEnabled;
            MenuZapisz.IsEnabled = isEnabled;
        }

        #endregion DostawcaDrukow header control manipulation (IsEnabled)

        #endregion Interface implementations
    }
}
