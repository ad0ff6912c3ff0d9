/*
 * Handles the main window's report and proposal links, the recently opened files submenu and the
 * commercial-only contractor features. ZgloszBlad builds a web form address from program settings,
 * adds the application description and an encrypted licence key, and opens it with the system's
 * default handler. The recent-files submenu is rebuilt each time it opens from
 * OstatnioOtwarteDruki, and each item's Tag carries the entry that the click handler later opens
 * from the cloud or from disk. Contractor export and import open OknoBazaKontrahentow only when
 * the activation info reports an active commercial licence.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using ApplicationUpdateChecker.Interfaces;
using AssemblyInfoProject;
using BazaKontrahentowProject.Entities;
using DostawcaDrukowProject.FormsManager.Reload;
using DostawcaDrukowProject.Interfaces;
using BraneTor.Entities;
using BraneTor.Enums;
using BraneTor.Okna.Kontrahenci;
using BraneTor.OstatnioOtwarte;
using Nordazo.AktywacjaAplikacji;
using StatusOperacji;
using WPFMessages;
using WPFMessages.Windows;

namespace BraneTor.Okna
{
  
	public partial class OknoGlowneAplikacja : Window, IPackageFormReloader, IPackageStoreDeclarationId, IAktualizacjaCheckWindow, IActivationProcessWatcher, IPackageFormsProvider, INotifyPropertyChanged
	{
		private void ZgloszBlad(RodzajFormularza rodzajFormularza)
		{
			try
			{
				var assemblyInfo =
				 (AssemblyInfoElement)new AssemblyInfoClass().Info(System.Reflection.Assembly.GetExecutingAssembly());

				// Both stay null for any form kind not handled below, and then no address is
				// opened.
				UriBuilder urlBuilder = null;
				NameValueCollection urlQuery = null;
				switch (rodzajFormularza)
				{
					case RodzajFormularza.UWAGA_DO_DRUKU:
					{
						urlBuilder = new UriBuilder(UstawieniaProgram.LinkZgloszenieBledu);

						urlQuery = HttpUtility.ParseQueryString(urlBuilder.Query);
						urlQuery["formType"] = UstawieniaProgram.ZgloszenieWyborDotyczyFormularza;

						var dodatkoweInformacje = string.Empty;
						var druk = AktualnyDruk;
						// The description joins the short and full names with an arrow only when
						// both are present, so "A" and "B" give "A -> B", while an empty short
						// name gives just "B".
						if (druk != null && druk.Druk != null)
						{
							var opisDruku = druk.Druk.NazwaSkrocona;
							if (!string.IsNullOrEmpty(opisDruku) && !string.IsNullOrEmpty(druk.Druk.Nazwa))
								opisDruku += " -> ";
							opisDruku += druk.Druk.Nazwa;

							dodatkoweInformacje = opisDruku + UstawieniaProgram.ZgloszenieParameterFormDescription;
							urlQuery[UstawieniaProgram.ZgloszenieParameterAttachmentDefinition] = dodatkoweInformacje;
						}
						break;
					}
					case RodzajFormularza.UWAGA_DO_PROGRAMU:
						urlBuilder = new UriBuilder(UstawieniaProgram.LinkZgloszenieBledu);

						urlQuery = HttpUtility.ParseQueryString(urlBuilder.Query);
						urlQuery["formType"] = UstawieniaProgram.ZgloszenieWyborDotyczyProgramu;
						break;
					case RodzajFormularza.PROPOZYCJA_DRUKU:
						// Proposals use their own link and set no formType parameter.
						urlBuilder = new UriBuilder(UstawieniaProgram.LinkPropozycjaDruku);

						urlQuery = HttpUtility.ParseQueryString(urlBuilder.Query);
						break;
				}

				// Parameters already in the configured link survive, because the query was parsed
				// from it and is only extended here.
				if (urlQuery != null)
				{
					if (assemblyInfo != null && !string.IsNullOrEmpty(assemblyInfo.ToString()))
						urlQuery[UstawieniaProgram.ZgloszenieParameterApplicationName] = assemblyInfo.ToString();

					if (_aktywacjaAplikacjiInfo != null && !string.IsNullOrEmpty(_aktywacjaAplikacjiInfo.Klucz))
					{
						// The licence key is sent encrypted, never as plain text.
						var licencja = EncryptText(_aktywacjaAplikacjiInfo.Klucz);
						urlQuery[UstawieniaProgram.ZgloszenieParameterKeyNumber] = licencja;
					}
				}

				if (urlBuilder != null)
				{
					if (urlQuery != null) 
						urlBuilder.Query = urlQuery.ToString();

					// Process.Start hands the address to the system, which normally opens it in
					// the default browser.
					System.Diagnostics.Process.Start(urlBuilder.ToString());
				}
			}
			catch (Exception e)
			{
				// Any failure, from a bad link to the launch itself, is reported to the user
				// instead of being thrown.
				Error.Show(DrukProject.Teksty.Aplikacja.BladPodczasTworzeniaRaportu, e.ToString(), this);
			}
		}

		/// <summary>
		/// Encrypts with Rijndael using a 256-bit key and a 256-bit block and a fixed key and IV,
		/// so the same text always gives the same Base64 result.
		/// </summary>
		private static string EncryptText(string text)
		{
			var aes = new System.Security.Cryptography.RijndaelManaged
			{
				KeySize = 256,
				BlockSize = 256,
				Key = new UTF8Encoding().GetBytes("<AES_KEY_PLACEHOLDER_32_BYTES__>"),
				IV = new UTF8Encoding().GetBytes("<AES_IV_PLACEHOLDER_32_BYTES___>")
			};

			return Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(new UTF8Encoding().GetBytes(text), 0, new UTF8Encoding().GetByteCount(text)));
		}

		private void MenuOstatnioOpened_SubmenuOpened(object sender, RoutedEventArgs e)
		{
			UaktualnijPodmenuOstatnioOtwarte();
		}

		private void UaktualnijPodmenuOstatnioOtwarte()
		{
			try
			{
				if (MenuOstatnioOtwarte.Items.Count > 0)
				{
					// Handlers are detached before the old items are dropped, so discarded items
					// keep no link to this window.
					foreach (MenuItem item in MenuOstatnioOtwarte.Items)
						item.Click -= MenuOpenOstatnioOtwarty_Click;

					MenuOstatnioOtwarte.Items.Clear();
				}

				var pozycje = OstatnioOtwarteDruki.ToObject();
				if (!pozycje.Lista.Any())
					return;

				// Newest entries come first.
				var ostatnio = pozycje.Lista.OrderByDescending(o => o.DataOtwarcia);
				foreach (var ot in ostatnio)
				{
					var newMenu = new MenuItem
					{
						Style = (Style) FindResource("IkonaMenuOstatnioUzywane"),
						Header = ot.SciezkaDoMenu,
						Tag = ot
					};
					newMenu.Click += MenuOpenOstatnioOtwarty_Click;
					newMenu.ToolTip = ot.Sciezka;
					MenuOstatnioOtwarte.Items.Add(newMenu);
				}
			}
			finally
			{
				// An empty placeholder keeps the menu a submenu, since WPF raises SubmenuOpened
				// only for a menu item that has children; without it the list could never be
				// rebuilt.
				if (MenuOstatnioOtwarte.Items.Count == 0)
					MenuOstatnioOtwarte.Items.Add(new MenuItem());
			}
		}

		private void MenuOpenOstatnioOtwarty_Click(object sender, RoutedEventArgs e)
		{
			var menuItem = sender as MenuItem;
			if (menuItem == null) 
				return;

			var ostatnioWybrany = menuItem.Tag as OstatnioOtwartyDruk;
			if (ostatnioWybrany == null)
				return;

			// Cloud entries are opened from the cloud and their local path is ignored.
			if (ostatnioWybrany.PackageCloudInfo != null)
			{
				PackageOpenFromCloud(ostatnioWybrany.PackageCloudInfo, false);
				return;
			}

			//Plik lokalny
			var sciezkaPliku = ostatnioWybrany.Sciezka;

			if (File.Exists(sciezkaPliku))
			{
				var packageOpenParams = new PackageOpenParams();
				packageOpenParams.Sciezka = sciezkaPliku;
				OpenPackage(packageOpenParams);
			}
			else
			{
				// A missing local file is dropped from the recent list, the user is told its name
				// without extension, and the start page list is reloaded to match.
				BraneTor.OstatnioOtwarte.OstatnioOtwarteDruki.Usun(sciezkaPliku);

				Error.Show(string.Format(DrukProject.Teksty.Aplikacja.NieOdnalezionoPlikuTekst,
					Path.GetFileNameWithoutExtension(sciezkaPliku)), this);

				StartPageReloadLastOpened();
			}
		}

		private void MenuPomocEksportujBazeKontrahentow_Click(object sender, RoutedEventArgs e)
		{
			EksportujKontrahentowProgramowychDoPlikuNordazo();
		}

		internal void EksportujKontrahentowProgramowychDoPlikuNordazo()
		{
			if (!_aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaAktywna)
			{
				Information.Show(DrukProject.Teksty.General.FunkcjonalnoscDostepnaKomercyjnie, this);
				return;
			}

			var okno = new OknoBazaKontrahentow(this);
			okno.Owner = this;
			okno.ShowDialog();
		}

		internal void ImportujKontrahentowZPliku(List<Kontrahent> kontrahenci, MessageWindow messageWindow)
		{
			if (_aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaAktywna)
			{
				// The message window is closed with a positive result before the modal contractor
				// window opens in import mode.
				messageWindow.DialogResult = true;
				messageWindow.Close();

				var okno = new OknoBazaKontrahentow(this, true, kontrahenci);
				okno.Owner = this;
				okno.ShowDialog();

				Status status;
				// After the import the dictionaries are refreshed and the contractor data
				// converted; the returned status is not checked.
				BazaKontrahentowAktualizujSlowniki(out status, false);
				BazaKontrahentowKonwertuj(true, false);
			}
			else
				Information.Show(DrukProject.Teksty.General.FunkcjonalnoscDostepnaKomercyjnie, this);
		}

		internal bool CzyFunkcjaKomercyjnaDostepna(bool bezKomunikatu)
		{
			var result = false;

			// Without activation info the method calls the extended-mode check on the current
			// package instead of showing the message, and still returns false.
			if (_aktywacjaAplikacjiInfo != null)
			{
				if (_aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaAktywna)
					result = true;
				else if (!bezKomunikatu)
					Information.Show(DrukProject.Teksty.General.FunkcjonalnoscDostepnaKomercyjnie, this);
			}
			else if (!bezKomunikatu)
				_rozszerzonyTryb.RozszerzonyTryb_OpenXml_Check_Image(AktualnyPakiet, false, this);

			return result;
		}
	}
}
