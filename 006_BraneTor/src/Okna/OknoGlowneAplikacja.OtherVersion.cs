/*
 * Handles the main window's menu and command bindings: command availability checks, form opening,
 * mode switching, printing, logout and startup-window display. Printing and form opening depend on
 * the current package's forms (`packageForms`, `AktualnyPakiet`, `AktualnyDruk`). Opening forms
 * runs a chain of gates, and any one of them can stop it. A group of `NoInlining` static wrappers
 * takes `object` arguments and casts them to concrete types, so callers need not reference those
 * types.
 */
using System;
using System.Linq;
using System.Windows.Input;
using ApplicationUpdateChecker.Interfaces;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;
using BazaKontrahentowProject.Enums;
using BazaKontrahentowProject.Proxy;
using DostawcaDrukowProject.Entities;
using DostawcaDrukowProject.FormsManager.Reload;
using DostawcaDrukowProject.Interfaces;
using BraneTor.Enums;
using BraneTor.Teksty;
using DrukProject.Enums;
using ExceptionExtensionProject;
using Nordazo.AktywacjaAplikacji;
using WPFMessages;
using WPFMessages.Enums;

namespace BraneTor.Okna
{
	/// <summary>
	/// Okno główne aplikacji BraneTor
	/// </summary>
	public partial class OknoGlowneAplikacja : IPackageFormReloader, IPackageStoreDeclarationId, IAktualizacjaCheckWindow, IActivationProcessWatcher, IPackageFormsProvider
	{
		#region Metody w XAML
		private void EdycjaOpakowaniaFormatuTXT_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// The command is enabled only when a package is loaded and holds at least one form. A
			// null container, a null list or an empty list all disable it.
			e.CanExecute = packageForms != null && packageForms.PackageForms != null && packageForms.PackageForms.Any();
		}

		private void EdycjaOpakowaniaFormatuTXT_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			OtworzDruki(FormatDruku.TXT, string.Empty, false);
		}

		private void Druki_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = packageForms != null && packageForms.PackageForms != null && packageForms.PackageForms.Any();
		}

		private void Druki_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			// Each gate returns early. When this check fails, the alternate handling runs instead
			// of opening forms. After that, unsaved changes must be resolved and the foreground
			// update check must allow continuing.
			if(!_rozszerzonyTryb.RozszerzonyTryb_UpperText_TextBox_Color_Red(packageForms, false))
			{
				_rozszerzonyTryb.RozszerzonyTryb_OpenXml_Check_Image(packageForms, false, this);

				return;
			}

			var shouldExeecute = SaZmianyPytanieZapiszOrazKontynuacja(PackagesText.CurrentPackageOpen_Info, true);

			if(!shouldExeecute)
			{
				return;
			}

			// The last argument is the inverse of the user setting for showing pages after
			// conversion.
			var canContinue = _packageFormsUpdateHelper.CheckForUpdateInForeground(packageForms, Dostawca, !_konfiguracjaUzytkownika.Faktury.PokazujStronyPoKonwersji);

			if(!canContinue)
			{
				return;
			}

			OtworzDokumenty();
			// The registry is cleared before the selected form is processed, so it reflects only
			// the newly opened documents. With no selected form, null is passed.
			_formsUpToDateOrNonExistentViewModelsRegistry.Clear();

			_formsUpToDateOrNonExistentViewModelsRegistry.ProcessForm(WybranyDruk?.Id);
		}

		private void TrybPracyZFakturami_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			USTryb(TrybyAplikacji.Faktury);
		}

		private void TrybPracySzkolenie_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			PrzelaczTryb(TrybyAplikacji.Szkolenie);
		}

		private void TrybPracyTestowy_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			USTryb(TrybyAplikacji.Testowy);
		}
		#endregion

		#region Metody pomocnicze
		private StatusOperacji.Status GetBasicData(out ZestawienieJPKFA zestawFA, out JPK_PKPiR jpkPKPiR, out JPK_EWP jpkEWP)
		{
			zestawFA = null;
			jpkPKPiR = null;
			jpkEWP = null;

			// The three extracts are gathered in a fixed order, and the method stops at the first
			// unsuccessful status. For example, if the FA step fails, that status is returned and
			// `jpkPKPiR` and `jpkEWP` keep the null set above.
			var status = GetBasicDataFA(out zestawFA);

			if(!status.Success)
			{
				return status;
			}

			status = GetBasicDataJPK_PKPiR(out jpkPKPiR);

			if(!status.Success)
			{
				return status;
			}

			status = GetBasicDataEWP(out jpkEWP);

			return status;
		}
		#endregion

		private void TrwajaceOperacje_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			trwajaceOperacje_CollectionChanged();
		}

		private void MyListView_SizeChanged(object sender, EventArgs e)
		{
			ProportionalizeListViewDataGridColumns(true);
		}

		private void Print()
		{
			// The external-file GUIDs are read before printing, and their attachment entries are
			// cleared afterwards for the printed form.
			List<string> guids = GetExternalFilesGuids();
			// Only the current page of the current form is printed.
			DrukujAktualnaStrone(DostawcaDrukow, GetPrintSource(AktualnyDruk), AktualnyDruk.AktualnaStronaNumer);
			((DostawcaDrukow)DostawcaDrukow).ExternalAttachmentsInformationEntriesClear((PackageForm)GetPackageForm(AktualnyDruk), guids);
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UstawKonfiguracjeProxy(object e) { ProxyKonfigurator.UstawProxy((ConfigurableProxy.Entities.ProxyConfig)e); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PobierzWartoscZasobu() { return ZasobyAplikacji.PobierzWartosc(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CzySlownikIstnieje(object e, BazaKontrahentowProject.Enums.RodzajSlownika i) { return BazaKontrahentowProject.Entities.Helpers.SlownikHelper.DictionaryExist((NHibernate.ISession)e, i); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RunPackageExtension(object extension, object package, bool flag, object owner)
        {
            ((IExtension) extension).Run((DrukProject.Entities.Package.Package) package, flag, (Window) owner);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MenuItemLogOut_Click_1(object sender, RoutedEventArgs e)
        {
            // The window is flagged for restart and closed only when logout succeeds. Otherwise it
            // stays open.
            if (SesjaUzytkownika.Wyloguj(this))
            {
                Restartuj = true;
                Close();
            }
        }

        private void btnWariantPodstawowy_Click(object sender, RoutedEventArgs e)
        {
            UstawWariantRozszerzony(false);
        }

        private void btnWariantRozszerzony_Click(object sender, RoutedEventArgs e)
        {
            UstawWariantRozszerzony(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<string> GetDataCells()
        {
            var lista = new List<string>();

            try
            {
                // Only controls with an edit handle contribute. Any exception, for example when
                // there is no current form or page, is swallowed, and the method returns whatever
                // the list holds at that point.
                var kontrolkaParameters = AktualnyDruk.AktualnaStrona.Kontrolki.Where(p => p.EditHandle != null);

                lista.AddRange(kontrolkaParameters.Select(p => p.EditHandle));
            }
            catch
            {
            }

            return lista;
        }

		private void MenuHelpSprawdzUciazeniaPodatkowe_OnClick(object sender, RoutedEventArgs e)
		{
			SprawdzenieUciazeniPodatkowych_OnClick();
		}

        internal bool StatusUzytkownika_CzyBlokowacNaStronieGlownej
        {
            get
            {
                return _aplikacjaStartupActivated;
            }
            private set
            {
                // The value is pushed to the print provider only when it actually changes. If the
                // provider is null at that moment, it does not receive the value.
                if (_aplikacjaStartupActivated != value)
                {
                    _aplikacjaStartupActivated = value;

                    if (DostawcaDrukow != null)
                        DostawcaDrukow._zabezpieczenieMozeNastapicPrzeladowaniaFormatki = value;
                }
            }
        }

        /// <summary>
        /// Pokazuje okno startowe, jeżeli nie zostało pominięte i ustawienie w rejestrze na to pozwala
        /// </summary>
        /// <param name="pominOkno">Pomija pokazanie okna startowego</param>
        private void PokazOknoStartowe(bool pominOkno)
        {
            // When `Flaga2` is set, the window is suppressed even if `pominOkno` is false.
            // `ShowDialog` blocks until the user closes the startup window.
            if (!pominOkno && !this._obslugaRejestru.Flaga2)
            {
                OknoStartoweOprogramie o = new OknoStartoweOprogramie(this._obslugaRejestru);
                o.Owner = this;
                o.ShowDialog();
            }
        }

        private void OtworzOkno_Click(object sender, RoutedEventArgs e)
        {
            OtworzOkno();
        }

        private void SettlementComparison_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The conditions are short-circuited in order, so each later lookup runs only after
            // the objects it uses are known to be non-null. The command requires a form matching
            // the selected form identifier whose view exists.
            e.CanExecute = (AktualnyPakiet != null && 
                            this.PackageFormContainer_SelectedPackageFormChangedCommand != null && 
                            AktualnyPakiet.GetPackageForms().Any() && 
                            AktualnyPakiet.GetPackageForm(this.PackageFormContainer_SelectedPackageFormChangedCommand.IdentyfikatorDruku) != null && 
                            AktualnyPakiet.GetPackageForm(this.PackageFormContainer_SelectedPackageFormChangedCommand.IdentyfikatorDruku)?.IsPackageFormViewExist() == true);
        }

        private void SettlementComparison_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            {
                // The enabling conditions are checked only by the `CanExecute` handler above.
                this.ShowSettlementComparisonWindowCommand();
            }
        }
	}
}
