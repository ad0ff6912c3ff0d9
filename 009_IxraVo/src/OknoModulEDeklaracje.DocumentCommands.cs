/*
 * Runs the document commands of the e-declarations window: resending a selected document through a
 * financial-statement manager dialog, deleting a document together with its UPO folder, showing
 * the UPO or marking it as received, numbering grid rows, and saving filter and zoom settings when
 * the window closes. The CanExecute handlers enable each command from the selected document, the
 * sulDDVHhyr flag and, for resending, a loaded package. The Executed handlers then split financial
 * statements, which go to PDF export or a signing-state refresh, from other declarations, which
 * check the connection or open receipt and download windows. The window passes itself to the
 * manager factory, so the dialog calls back into it through the interfaces it implements.
 */
namespace IxraVo
{
	using BazaKontrahentowProject;
	using BazaKontrahentowProject.Entities;
	using BazaKontrahentowProject.Enums;
	using BazaKontrahentowProject.Helpers;
	using BazaKontrahentowProject.Texts;
	using DostawcaDrukowDruki.Entities;
	using DostawcaDrukowProject.Calculations.Interfaces;
	using DrukProject.ElectronicFinancialStatements.Interfaces;
	using DrukProject.Entities.Package;
	using DrukProject.Entities.Package.Saving;
	using ElectronicFinancialStatements.Enums;
	using ElectronicFinancialStatements.ExportPdf;
	using ElectronicFinancialStatements.Views;
	using EksportDrukow.Enums;
	using IxraVo.eDeklaracjeWebService;
	using IxraVo.Klasy;
	using IxraVo.Okna;
	using IxraVo.Properties;
	using IxraVo.Validation;
	using Nordazo.InternetConnection;
	using KonfiguracjaUzytkownikaProjekt;
	using NHibernate.Linq;
	using StatusOperacji;
	using System.IO;
	using System.Linq;
	using System.Web.Services.Protocols;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;
	using WpfHelper;
	using WPFMessages;
	using WPFMessages.Enums;
	using WzoryDrukowUstawienia;

	/// <inheritdoc />
	/// <summary>
	/// Logika interakcji dla klasy OknoModulEDeklaracje.xaml
	/// </summary>
	public partial class OknoModulEDeklaracje :
		IPackageSaver,
		IManageFinancialStatementStatus,
		IGettingUpo
	{
		/// <summary>
		/// Zdarzenie zwiazane z powtorznym wygenerowaniem dokumentu w celu wyslania go ponownie
		/// </summary>
		/// <param name="forceFinancialStatementClosing"></param>
		private void SendAgainButton_OnClick(bool forceFinancialStatementClosing)
		{
			// Starts as None, so a declaration type other than the four statement types below
			// reaches the factory as None.
			FinancialStatementKind setFinancialStatementKind = FinancialStatementKind.None;

			if (dokumentZaznaczony.RodzajDokumentuDeklaracjiEnum == DeclarationType.SPRAWOZDANIE_KRS)
			{
				setFinancialStatementKind =
					FinancialStatementKind.KRS;
			}
			else if (dokumentZaznaczony.RodzajDokumentuDeklaracjiEnum == DeclarationType.SPRAWOZDANIE_KAS)
			{
				setFinancialStatementKind =
					FinancialStatementKind.KAS;
			}
			else if (dokumentZaznaczony.RodzajDokumentuDeklaracjiEnum == DeclarationType.SPRAWOZDANIE_US)
			{
				setFinancialStatementKind =
					FinancialStatementKind.US;
			}
			else if (dokumentZaznaczony.RodzajDokumentuDeklaracjiEnum == DeclarationType.SPRAWOZDANIE_US_SAMORZ_ZAKL_BUDZETOWY)
			{
				setFinancialStatementKind =
					FinancialStatementKind.SAMORZ_ZAKL_BUDZETOWY;
			}

			// The window is passed in four argument positions, so the manager works through this
			// class's interfaces; the validator closes its own window when validation finds no
			// errors.
			FinancialStatementManagerWindow managerWindow = FinancialStatementMainWindowFactory.GetWindow(
				setFinancialStatementKind,
				Package,
				printingProvider,
				new XmlXsdValidator { CloseTheWindowWhenThereAreNoErrors = true },
				this,
				this,
				this,
				this,
				ustawieniaEDeklaracje.NumberOfTriesSendingToEDeclarations,
				forceFinancialStatementClosing,
				additionalDocumentsManager);
			managerWindow.Owner = this;
			// ShowDialog blocks until the manager closes, so ShowUpo and the document status below
			// are read after any sending has finished.
			managerWindow.ShowDialog();

			if (!managerWindow.ShowUpo)
			{
				return;
			}

			// The tab switches only when the document carries the configured success status code
			// and its UPO is filled in; otherwise the view stays as it was.
			if (DokumentZaznaczony.KodStatusu != Ustawienia.StatusPoprawnegoPrzetworzeniaDokumentu ||
				!DokumentZaznaczony.UzupelnionoUpo)
			{
				return;
			}

			eDeklaracjeTabControl.SelectedItem = DeklaracjaTabItem;
			UstawTreeView(packageFormsTreeView);
		}

		/// <summary>
		/// Zdarzene zwiazane z usunieciem dokumentu
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DeleteDocButton_OnClick(object sender, RoutedEventArgs e)
		{
			// The question comes before the null check, so with no selection the user confirms
			// first and only then sees the warning.
			if (Question.Show(BazaKontrahentowProject.Texts.Dokument.QuestionRemoveDocument, this).ResponseEnum != ResponseEnum.Yes)
			{
				return;
			}

			if (DokumentZaznaczony == null)
			{
				Warning.Show("Nie wybrano dokumentu do usunięcia.", this);
				return;
			}

			// When DokumentUsun reports failure, the grid, the selection and the folders all stay
			// unchanged.
			if (!DokumentZarzadzanie.DokumentUsun(DokumentZaznaczony))
			{
				return;
			}

			// The UPO folder path is taken before the grid is refilled and the selection cleared,
			// because that clearing can change what dokumentZaznaczony holds; afterwards the Uid may no
			// longer name the deleted document.
			var upoFolderPath = string.Empty;
			if (!string.IsNullOrEmpty(dokumentZaznaczony.Uid))
			{
				upoFolderPath = Path.Combine(ustawieniaEDeklaracje.GetDeclarationsPath(), dokumentZaznaczony.Uid);
			}

			// The active package is cleared before the selection and id are reset, and the grid is
			// reloaded before a row is selected again, so the selection comes from the refreshed
			// list.
			WyczyscAktywnyPakiet();
			DokumentZaznaczony = null;
			wybranyDokumentId = 0;
			gridViewModel.RefreshDokuments();
			ZaznaczDokument(EDeklaracjeGrid);

			// The folder is removed only after the grid refresh, and a path that does not exist on
			// disk is skipped.
			if (!string.IsNullOrWhiteSpace(upoFolderPath))
			{
				if (Directory.Exists(upoFolderPath))
				{
					UsunKatalog(upoFolderPath);
				}
			}

			// Afterwards the root declarations folder from settings is created again if it is
			// missing.
			UstawSciezkeFolderuUpo();
		}

		/// <summary>
		/// Folder UPO to folder deklaracji z ustawień; zakłada go, gdy go brak.
		/// </summary>
		private void UstawSciezkeFolderuUpo()
		{
			string folderUpo = ustawieniaEDeklaracje.GetDeclarationsPath();
			// An empty path from settings skips creation, and an existing folder is left as it is.
			if (!string.IsNullOrEmpty(folderUpo) && !Directory.Exists(folderUpo))
			{
				Directory.CreateDirectory(folderUpo);
			}
		}

		/// <summary>
		/// Numerowanie wierszy siatki dokumentow
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void EDeklaracjeGrid_LoadingRow(object sender, DataGridRowEventArgs e) =>
			e.Row.Header = (gridViewModel.Start + e.Row.GetIndex()).ToString();

		/// <summary>
		/// Okno jest zamykane
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Dispose runs first; the settings below are still read from the window's controls.
			Dispose();

			if (ustawieniaEDeklaracje != null)
			{
				// The current zoom is kept as the last zoom for the next opening.
				ustawieniaEDeklaracje.OstatniaSkalaPowiekszeniaEDeklaracje =
					Properties.Settings.Default.Zoom;

				if (comboBoxYearFilter.SelectedItem != null)
				{
					// The selected year filter item's Id is stored as the default creation-date
					// filter.
					ustawieniaEDeklaracje.CreationDateDefaultFilterId = (comboBoxYearFilter.SelectedItem as
						CreationDateFilterItem).Id;
				}

				if (comboBoxMonthFilter.SelectedItem != null)
				{
					ustawieniaEDeklaracje.CreationMonthDefaultFilter = (int)comboBoxMonthFilter.SelectedItem;
				}

				// The state of the filters toggle decides whether the extra filters are shown at
				// start-up.
				bool? useAdditionalFilters = toggleButtonFilters.IsChecked;
				ustawieniaEDeklaracje.ShowAdditionalFiltersOnStart = useAdditionalFilters.Value;
			}

			// The active package is cleared after the settings are stored, and then the temporary
			// files of the additional documents are removed.
			WyczyscAktywnyPakiet();

			if (additionalDocumentsManager != null)
			{
				additionalDocumentsManager.RemoveTemporaryDocumentsFiles();
			}
		}

		/// <summary>
		/// Sprawdzenie czy nalezy/moze wykonac komendy
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CommandBindingWyslijIXMLPonownie_OnCanExecute(object sender, CanExecuteRoutedEventArgs e) =>
			e.CanExecute = DokumentZaznaczony != null && sulDDVHhyr && pakietDokumentow != null;

		/// <summary>
		/// Polecenie Wyslij ponownie wygenerowane XML
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void commandBindingWyslijIXMLPonownie_OnExecute(object sender, ExecutedRoutedEventArgs e) =>
			ExportPackageFormToPdf(
				string.Empty,
				Package,
				printingProvider,
				ExportType.ExportPdf,
				true,
				false);

		/// <summary>
		/// Sprawdza czy mozna wywolac okno z Upo
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void commandBindingWyswietlUpo_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// A financial statement also needs a filled-in UPO. For example, a JPK with a
			// reference number and the success status is enabled, while a financial statement in
			// the same state with no UPO is not.
			switch (DocumentIsFinancialStatement())
			{
				case true:
					e.CanExecute = DokumentZaznaczony.NrReferencyjny != null && DokumentZaznaczony.NrReferencyjny != string.Empty && sulDDVHhyr && DokumentZaznaczony.KodStatusu == Ustawienia.StatusPoprawnegoPrzetworzeniaDokumentu && DokumentZaznaczony.UzupelnionoUpo;

					break;

				default:
					e.CanExecute = DokumentZaznaczony != null && DokumentZaznaczony.NrReferencyjny != null && DokumentZaznaczony.NrReferencyjny != string.Empty && sulDDVHhyr &&
						DokumentZaznaczony.KodStatusu == Ustawienia.StatusPoprawnegoPrzetworzeniaDokumentu;
					break;
			}
		}

		/// <summary>
		/// Zdarzenie pokazujace okno z danymi UPO
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void commandBindingWyswietlUpo_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			// For financial statements the UPO is exported to PDF from the package, with no
			// connection check.
			if (DocumentIsFinancialStatement())
			{
				ExportPackageFormToPdf(
					string.Empty,
					Package,
					printingProvider,
					ExportType.ExportUpoPdf,
					false,
					false);
				return;
			}

			// The status starts as a failure, and only E_DEKLARACJA and JPK replace it with a real
			// check, so for any other type its details are shown and the method stops.
			var status = new Status(false);

			if (DokumentZaznaczony == null)
			{
				return;
			}

			if (DokumentZaznaczony.RodzajDokumentuDeklaracjiEnum == DeclarationType.E_DEKLARACJA)
			{
				status = ConnectionChecker.Instance.CheckConnection(new GateService().Url);
			}
			else if (dokumentZaznaczony.RodzajDokumentuDeklaracjiEnum == DeclarationType.JPK)
			{
				status = ConnectionChecker.Instance.CheckConnection(Ustawienia.AdresMinisterstwoFinansowJPK);
			}

			if (!status.Success)
			{
				Information.Show(status.Details);
				return;
			}

			// GetClipboardPath copies the reference number to the clipboard and returns the UPO
			// schema version, which the viewer receives with the declaration type.
			using (OknoUpoAcrobat oknoUpoAcrobat = new(GetClipboardPath(), dokumentZaznaczony.RodzajDokumentuDeklaracjiEnum))
			{
				oknoUpoAcrobat.Owner = this;
				oknoUpoAcrobat.ShowDialog();
			}
		}

		/// <summary>
		/// Sprawdza czy mozna oznaczyc UPO jako otrzymane
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void commandBindingOznaczUpoJakoOtrzymane_CanExecute(object sender, CanExecuteRoutedEventArgs e) =>
			e.CanExecute = sulDDVHhyr && DokumentZaznaczony != null && !string.IsNullOrEmpty(DokumentZaznaczony.NrReferencyjny) && !DokumentZaznaczony.UzupelnionoUpo;

		/// <summary>
		/// Oznacz dokument jako otrzymane UPO
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void commandBindingOznaczUpoJakoOtrzymane_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			// For financial statements the signing state is refreshed instead of opening a window.
			if (DocumentIsFinancialStatement())
			{
				RefreshDocumentSigningState();
				return;
			}

			// With the success status the receipt or signing window opens; any other status leads
			// to downloading and displaying the form.
			if (DokumentZaznaczony.KodStatusu == Ustawienia.StatusPoprawnegoPrzetworzeniaDokumentu)
			{
				ShowReceiptOrSigningWindow();
			}
			else
			{
				DownloadAndDisplayForm();
			}
		}

		/// <summary>
		/// Kopiuje numer referencyjny dokumentu do schowka i zwraca wersje schematu UPO
		/// </summary>
		/// <returns></returns>
		private string GetClipboardPath()
		{
			// With no document, an empty version is returned after the warning.
			var wersjaSchemy = string.Empty;

			if (dokumentZaznaczony == null)
			{
				Warning.Show("Nie wybrano dokumentu.", this);
				return wersjaSchemy;
			}

			// The path is the declarations root, then a folder named by Uid, then the UPO prefix
			// plus Uid plus ".xml"; for Uid "abc" that gives root/abc/<prefix>abc.xml.
			var sciezkaUpo = Narzedzia.TworzSciezke(
				ustawieniaEDeklaracje.GetDeclarationsPath(),
				dokumentZaznaczony.Uid,
				string.Concat(Ustawienia.PrefiksUpo, dokumentZaznaczony.Uid, ".xml"));

			// The clipboard is set before the file check, so the reference number is copied even
			// when the default version is returned.
			Clipboard.Clear();
			Clipboard.SetDataObject(dokumentZaznaczony.NrReferencyjny);

			// When no UPO file exists on disk, the default schema version from settings is used.
			if (!File.Exists(sciezkaUpo))
			{
				return Ustawienia.DomyslnaWersjaSchemyUpo;
			}

			// Otherwise the version is read from the UPO parsed by upoProvider, which is given the
			// shared NHibernate session manager.
			wersjaSchemy = upoProvider.UrzedowePotwierdzenieOdbioru(sciezkaUpo, NHibernateSessionManager.Instance).wersjaSchemy;
			return wersjaSchemy;
		}
	}
}
