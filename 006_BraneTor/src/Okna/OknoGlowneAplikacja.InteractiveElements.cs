/*
 * Sets the enabled state and visibility of the main window's toolbar buttons and menu items from
 * the activation info, the open form and the form package. SetInteractiveElementsVisibility first
 * disables toolbar children that have no bound command. It then sets baseline states from the
 * activation kind and activation state. Each later early return leaves the remaining items at that
 * baseline: no open form, a form without pages, or no sending section to show. Along the way it
 * writes _mozliwaWysylkaEDeklaracji and the three import flags. The import flags rely on
 * ZawieraDaneZestawienia, which checks whether the package's main form carries the data formula
 * for a given JPK kind.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using ApplicationUpdateChecker.Interfaces;
using BazaKontrahentowProject.Enums;
using BraneTor.Enums;
using Nordazo.AktywacjaAplikacji;
using Nordazo.AktywacjaAplikacji.Enums;

namespace BraneTor.Okna
{
    public partial class OknoGlowneAplikacja : IAktualizacjaCheckWindow, IActivationProcessWatcher
    {
        #region Widoczność niektórych elementów interfejsu

        /// <summary>
        /// Order matters: baseline values are assigned first and only overridden by later steps, so
        /// any item not reached before an early return keeps its baseline value.
        /// </summary>
        private void SetInteractiveElementsVisibility()
        {
            // Layout is brought up to date on the toolbars before their children are inspected
            // below.
            toolBar1.UpdateLayout();
            toolBarUsers.UpdateLayout();

            // Children that are not command sources, or have no Command bound, are disabled
            // outright; command-bound children are left alone, since WPF drives their IsEnabled
            // from the command's CanExecute.
            foreach (var element in LogicalTreeHelper.GetChildren(toolBar1))
            {
                ICommandSource source = element as ICommandSource;

                if (source == null || source.Command == null)
                    ((FrameworkElement)element).IsEnabled = false;
            }

            foreach (var element in LogicalTreeHelper.GetChildren(toolBarMenuDocument))
            {
                ICommandSource source = element as ICommandSource;

                if (source == null || source.Command == null)
                    ((FrameworkElement)element).IsEnabled = false;
            }

            ZmianaKolorutloPodZakladkami();

            // Opening forms and the start page require StanAktywacji AKTYWNA, while the register
            // and JPK tools below only require a non-zero activation kind (0 being the free kind,
            // per the comment further down).
            MenuOtworz.IsEnabled = _aktywacjaAplikacjiInfo.StanAktywacji == StanAktywacji.AKTYWNA;
            MenuOstatnioOtwarte.IsEnabled = _aktywacjaAplikacjiInfo.StanAktywacji == StanAktywacji.AKTYWNA;
            // Save, print and send actions start disabled and are re-enabled further down only
            // when a form is open.
            MenuZapisz.IsEnabled = false;
            MenuDrukuj.IsEnabled = false;
            MenuZapiszJako.IsEnabled = false;
            MenuZapiszJakoZdalnie.IsEnabled = false;
            MenuWyslijKopieNaSerwerZdalny.IsEnabled = false;
            MenuWyslijDruk.IsEnabled = false;
            buttonStronaStartowa.IsEnabled = _aktywacjaAplikacjiInfo.StanAktywacji == StanAktywacji.AKTYWNA;
            buttonStronaDruki.IsEnabled = true;
            buttonSprawdzAktualizacje.IsEnabled = true;
            buttonDrukOtworz.IsEnabled = _aktywacjaAplikacjiInfo.StanAktywacji == StanAktywacji.AKTYWNA;
            buttonDrukOtworzZdalny.IsEnabled = _aktywacjaAplikacjiInfo.StanAktywacji == StanAktywacji.AKTYWNA;
            buttonBazaKontrahentow.IsEnabled = _aktywacjaAplikacjiInfo.RodzajAktywacjiInt != 0;
            buttonCheckVatsStatus.IsEnabled = _aktywacjaAplikacjiInfo.RodzajAktywacjiInt != 0;
            buttonCheckAccounts.IsEnabled = _aktywacjaAplikacjiInfo.RodzajAktywacjiInt != 0;
            buttonFakturyLista.IsEnabled = _aktywacjaAplikacjiInfo.RodzajAktywacjiInt != 0;
            buttonZestawienieJPKFA.IsEnabled = _aktywacjaAplikacjiInfo.RodzajAktywacjiInt != 0;
            buttonPKPIR.IsEnabled = _aktywacjaAplikacjiInfo.RodzajAktywacjiInt != 0;
            buttonZestawienieJPKKPIR.IsEnabled = _aktywacjaAplikacjiInfo.RodzajAktywacjiInt != 0;
            buttonEWP.IsEnabled = _aktywacjaAplikacjiInfo.RodzajAktywacjiInt != 0;
            buttonZestawienieJPKEWP.IsEnabled = _aktywacjaAplikacjiInfo.RodzajAktywacjiInt != 0;
            mainMenuSprawozdanieFinansowe.IsEnabled = true;
            mainMenuJpkXml.IsEnabled = true;

            // Sending and import buttons are collapsed as the baseline and shown again later only
            // when their conditions hold.
            buttonEDeklaracjeWeryfikacja.Visibility = Visibility.Collapsed;
            buttonEDeklaracjewysylka.Visibility = Visibility.Collapsed;
            buttonJpkWysylka.Visibility = Visibility.Collapsed;
            buttonFinancialStatementValidation.Visibility = Visibility.Collapsed;
            buttonFinancialStatementForKRS.Visibility = Visibility.Collapsed;
            buttonFinancialStatementForKAS.Visibility = Visibility.Collapsed;
            separatorSendingDocument.Visibility = Visibility.Collapsed;
            buttonFakturaImport.Visibility = Visibility.Collapsed;
            buttonPKPiRImport.Visibility = Visibility.Collapsed;
            buttonEWPImport.Visibility = Visibility.Collapsed;

            if (!ShowMovies)
                buttonPokazFilmy.Visibility = Visibility.Collapsed;

            buttonPokazFilmy.IsEnabled = true;
            buttonNewsletterDruki.IsEnabled = true;

            // True only for an open form with at least one page; it gates clearing, the page menu,
            // zoom and all page navigation below.
            bool drukMaStrony = AktualnyDruk != null && AktualnyDruk.Druk != null && AktualnyDruk.Druk.LiczbaStron > 0;

            MenuWyczyscDruk.IsEnabled = drukMaStrony;
            MenuWyczyscStrone.IsEnabled = drukMaStrony;

            // Take(2).Count() == 2 tests for at least two forms without enumerating the whole
            // package; for example, a package with one form gives 1, so "clear all forms" stays
            // disabled.
            bool wieleFormularzy = AktualnyPakiet != null
                                   && AktualnyPakiet.PackageForms != null
                                   && AktualnyPakiet.PackageForms.Any()
                                   && AktualnyPakiet.GetPackageForms().Take(2).Count() == 2;

            MenuWyczyscWszystkieDruki.IsEnabled = wieleFormularzy;
            LabelWyczyscWszystkieDruki.IsEnabled = wieleFormularzy;
            MenuStrona.IsEnabled = drukMaStrony;
            MenuPowiekszenie.IsEnabled = drukMaStrony;

            MenuAktywacja.Visibility = Visibility.Visible;

            // The activation menu depends on the kind. For 0, only the choice item is shown. For
            // 1, the commercial activation item is shown. For 2 while not active, the commercial
            // item is shown and MenuLicenseExtend keeps whatever visibility it already had. For
            // any other case, including 2 while active, license extension is shown instead.
            if (_aktywacjaAplikacjiInfo.RodzajAktywacjiInt == 0 /*darmowa*/)
            {
                MenuInformacjaAktywacja.Visibility = Visibility.Collapsed;
                MenuDeaktywacjaAplikacji.Visibility = Visibility.Collapsed;
                MenuLicenseExtend.Visibility = Visibility.Collapsed;
                MenuAktywacjaAplikacjiWybor.Visibility = Visibility.Visible;
                MenuAktywacjaAplikacjiDarmowa.Visibility = Visibility.Collapsed;
                MenuAktywacjaAplikacjiKomercyjna.Visibility = Visibility.Collapsed;
            }
            else
            {
                MenuInformacjaAktywacja.Visibility = Visibility.Visible;
                MenuDeaktywacjaAplikacji.Visibility = Visibility.Visible;
                MenuAktywacjaAplikacjiWybor.Visibility = Visibility.Collapsed;
                MenuAktywacjaAplikacjiDarmowa.Visibility = Visibility.Collapsed;

                if (_aktywacjaAplikacjiInfo.RodzajAktywacjiInt == 1 /*komercyjna*/)
                {
                    MenuAktywacjaAplikacjiKomercyjna.Visibility = Visibility.Visible;
                    MenuLicenseExtend.Visibility = Visibility.Collapsed;
                }
                else if (_aktywacjaAplikacjiInfo.RodzajAktywacjiInt == 2 &&
                         _aktywacjaAplikacjiInfo.StanAktywacji != StanAktywacji.AKTYWNA)
                {
                    MenuAktywacjaAplikacjiKomercyjna.Visibility = Visibility.Visible;
                }
                else
                {
                    MenuAktywacjaAplikacjiKomercyjna.Visibility = Visibility.Collapsed;
                    MenuLicenseExtend.Visibility = Visibility.Visible;
                }
            }

            MenuUzupelnijDaneKontrahentow.IsEnabled = false;

            // With no open form, processing stops here and document actions stay at the baseline
            // set above.
            if (AktualnyDruk == null || AktualnyDruk.Druk == null)
                return;

            // MenuZapisz stays disabled from the baseline when saving is not allowed;
            // buttonDrukZapisz is not touched in that case and keeps its prior state.
            if (_zapisDozwolony)
            {
                buttonDrukZapisz.IsEnabled = true;
                MenuZapisz.IsEnabled = true;
            }

            buttonDrukWyslij.IsEnabled = true;
            MenuWyslijDruk.IsEnabled = true;
            ButtonSlider.IsEnabled = true;
            buttonDrukDrukuj.IsEnabled = true;
            MenuDrukuj.IsEnabled = true;
            MenuZapiszJako.IsEnabled = true;
            MenuZapiszJakoZdalnie.IsEnabled = true;
            MenuWyslijKopieNaSerwerZdalny.IsEnabled = true;

            // Page navigation, the page combo and clearing need at least one page.
            if (!drukMaStrony)
                return;

            comboNumerStrony.IsEnabled = true;
            buttonDrukCzysc.IsEnabled = true;

            // Next and previous ask StronaJest about the neighbouring page numbers. For example,
            // on page 2 of 3, next checks page 3 and previous checks page 1.
            MenuStronaNastepna.IsEnabled = AktualnyDruk.Druk.StronaJest(AktualnyDruk.AktualnaStronaNumer + 1);
            buttonStronaNastepna.IsEnabled = AktualnyDruk.Druk.StronaJest(AktualnyDruk.AktualnaStronaNumer + 1);

            // Last is enabled only when the current page is not already LiczbaStron and that page
            // exists; for example, on page 3 of 3 it is disabled.
            if (AktualnyDruk.AktualnaStronaNumer != AktualnyDruk.Druk.LiczbaStron && AktualnyDruk.Druk.StronaJest(AktualnyDruk.Druk.LiczbaStron))
            {
                MenuStronaOstatnia.IsEnabled = true;
                buttonStronaOstatnia.IsEnabled = true;
            }
            else
            {
                MenuStronaOstatnia.IsEnabled = false;
                buttonStronaOstatnia.IsEnabled = false;
            }

            MenuStronaPoprzednia.IsEnabled = AktualnyDruk.Druk.StronaJest(AktualnyDruk.AktualnaStronaNumer - 1);
            buttonStronaPoprzednia.IsEnabled = AktualnyDruk.Druk.StronaJest(AktualnyDruk.AktualnaStronaNumer - 1);

            // First follows the same rule for page 1: it is enabled only when page 1 exists and is
            // not the current page.
            if (AktualnyDruk.Druk.StronaJest(1) && AktualnyDruk.AktualnaStronaNumer != 1)
            {
                MenuStronaPierwsza.IsEnabled = true;
                buttonStronaPierwsza.IsEnabled = true;
            }
            else
            {
                MenuStronaPierwsza.IsEnabled = false;
                buttonStronaPierwsza.IsEnabled = false;
            }

            MenuUzupelnijDaneKontrahentow.IsEnabled = true;
            // The menu item is always enabled at this point, while the toolbar button also depends
            // on whether DostawcaDrukow allows subject data import.
            buttonUzupelnijDaneKontrahentow.IsEnabled = DostawcaDrukow.CanRunSubjectDataImport();

            // Stored for use by the sending section below.
            _mozliwaWysylkaEDeklaracji = OtwartyDrukMaEDeklaracje();

            // Each import button is visible only with activation kind 2 and when the package's
            // main form carries the matching formula. IsEnabled is always set true here, so
            // visibility alone controls availability.
            FaktureMoznaImportowac = _aktywacjaAplikacjiInfo.RodzajAktywacjiInt == 2 && ZawieraDaneZestawienia(JPKKind.FA);
            buttonFakturaImport.IsEnabled = true;
            buttonFakturaImport.Visibility = FaktureMoznaImportowac ? Visibility.Visible : Visibility.Collapsed;

            PKPiRMoznaImportowac = _aktywacjaAplikacjiInfo.RodzajAktywacjiInt == 2 && ZawieraDaneZestawienia(JPKKind.PKPiR);
            buttonPKPiRImport.IsEnabled = true;
            buttonPKPiRImport.Visibility = PKPiRMoznaImportowac ? Visibility.Visible : Visibility.Collapsed;

            EWPMoznaImportowac = _aktywacjaAplikacjiInfo.RodzajAktywacjiInt == 2 && ZawieraDaneZestawienia(JPKKind.EWP);
            buttonEWPImport.IsEnabled = true;
            buttonEWPImport.Visibility = EWPMoznaImportowac ? Visibility.Visible : Visibility.Collapsed; //warunki sa rozbite ze wzgledu na lokalne zmienne przechowujace stan widzialnosci przycisku

            // The sending section is collapsed again, so only the branch chosen below decides
            // which of its buttons appear.
            buttonEDeklaracjeWeryfikacja.Visibility = Visibility.Collapsed;
            buttonEDeklaracjewysylka.Visibility = Visibility.Collapsed;
            buttonJpkWysylka.Visibility = Visibility.Collapsed;
            buttonFinancialStatementValidation.Visibility = Visibility.Collapsed;
            buttonFinancialStatementForKRS.Visibility = Visibility.Collapsed;
            buttonFinancialStatementForKAS.Visibility = Visibility.Collapsed;
            separatorSendingDocument.Visibility = Visibility.Collapsed;

            // The e-declaration path always shows verification and then picks the sending button
            // by DeclarationType. Other declaration types get verification only. The return skips
            // the financial-statement buttons.
            if (_mozliwaWysylkaEDeklaracji)
            {
                separatorSendingDocument.Visibility = Visibility.Visible;
                buttonEDeklaracjeWeryfikacja.Visibility = Visibility.Visible;

                DeclarationType rodzajDeklaracji = AktualnyDruk.Druk.EDeklaracje.DeclarationType;

                if (rodzajDeklaracji == DeclarationType.E_DEKLARACJA)
                {
                    buttonEDeklaracjewysylka.Visibility = Visibility.Visible;
                }
                else if (rodzajDeklaracji == DeclarationType.JPK)
                {
                    buttonJpkWysylka.Visibility = Visibility.Visible;
                }

                return;
            }

            // The financial-statement buttons need a provider that allows operating on financial
            // statements.
            if (DostawcaDrukow == null || !DostawcaDrukow.CanOperateOnFinancialStatement())
                return;

            // If both KRS generation and KAS sending are disabled, nothing in the section is
            // shown; if either is enabled, validation and the separator are shown along with that
            // button.
            if (DostawcaDrukow.IsGeneratingFinancialStatementForKRSDisabled()
                && DostawcaDrukow.IsSendingFinancialStatementToKASIsDisabled())
                return;

            separatorSendingDocument.Visibility = Visibility.Visible;
            buttonFinancialStatementValidation.Visibility = Visibility.Visible;

            if (!DostawcaDrukow.IsGeneratingFinancialStatementForKRSDisabled())
            {
                buttonFinancialStatementForKRS.Visibility = Visibility.Visible;
            }

            if (!DostawcaDrukow.IsSendingFinancialStatementToKASIsDisabled())
            {
                buttonFinancialStatementForKAS.Visibility = Visibility.Visible;
            }
        }

        #endregion

		/// <summary>
		/// Checks the package's main form rather than AktualnyDruk. It returns false when there is
		/// no package, no main form, or no open form or Druk for the main form's Id. Kinds other
		/// than FA, PKPiR and EWP leave dane null and also yield false.
		/// </summary>
		private bool ZawieraDaneZestawienia(JPKKind rodzaj)
		{
			string dane = null;

			if(AktualnyPakiet == null)
			{
				return false;
			}

			var glownyDruk = AktualnyPakiet.GetMainForm();

			if(glownyDruk == null)
			{
				return false;
			}

			var otwartyDruk = DostawcaDrukow.DrukPobierz(glownyDruk.Id);

			if(otwartyDruk == null || otwartyDruk.Druk == null)
			{
				return false;
			}

			switch(rodzaj)
			{
				case JPKKind.FA:
					// The form holds the register's data when it has the formula that reads them.
					dane = otwartyDruk.Druk.GetIncomeDocumentDataFormula;
					break;
				case JPKKind.PKPiR:
					dane = otwartyDruk.Druk.GetPKPiRDocumentDataFormula;
					break;
				case JPKKind.EWP:
					dane = otwartyDruk.Druk.GetEWPDocumentDataFormula;
					break;
			}

			// A null or empty formula both count as the form holding no data for that kind.
			return !string.IsNullOrEmpty(dane);
		}
    }
}
