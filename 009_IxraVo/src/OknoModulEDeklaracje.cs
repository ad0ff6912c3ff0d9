/*
 * Drives the e-declarations window: on load it checks the application mode and restores the saved
 * zoom, and it keeps controls in step with the grid's document count and the selected document's
 * archive flag. Saving runs in a fixed order: AddRelatedFile writes the XML and package files into
 * a folder named by the document's Uid; SaveDocument then reopens that package through
 * SaveDeclarationFile, adjusts its forms and saves it; last, an optional related file is copied
 * and recorded through an NHibernate session. The selected document and the active Package are
 * state shared by all these steps, and failures are shown with WPFMessages or returned as a
 * status.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using BazaKontrahentowProject.Enums;
using KonfiguracjaUzytkownikaProjekt.Enums;
using NHibernate;
using WzoryDrukowUstawienia;

namespace IxraVo
{
	public partial class OknoModulEDeklaracje : Window
	{
		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			Icon = Owner.Icon;
			CheckApplicationMode();
			Title = string.Concat(Ustawienia.NazwaProgramuEDeklaracje, "", ActiveDocumentNumber);
			// The stored zoom is used only inside the slider's closed range [Minimum, Maximum];
			// for example, with a range of 0.5 to 3, a stored 5 falls back to 1.0, and so does
			// NaN, because NaN fails the >= test.
			if (ustawieniaEDeklaracje.OstatniaSkalaPowiekszeniaEDeklaracje >= zoomSlider.Minimum && !(ustawieniaEDeklaracje.OstatniaSkalaPowiekszeniaEDeklaracje > zoomSlider.Maximum))
			{
				Properties.Settings.Default.Zoom = ustawieniaEDeklaracje.OstatniaSkalaPowiekszeniaEDeklaracje;
			}
			else
			{
				Properties.Settings.Default.Zoom = 1.0;
			}
			toggleButtonFilters.IsChecked = ustawieniaEDeklaracje.ShowAdditionalFiltersOnStart;
		}

		private void InitializeMonthFilter()
		{
			comboBoxMonthFilter.ItemsSource = Enum.GetValues(typeof(Months)).Cast<Months>();
		}

		private void InitializeArchiveFilter()
		{
			comboBoxArchiveFilter.ItemsSource = Enum.GetValues(typeof(DocumentArchiveStatus)).Cast<DocumentArchiveStatus>();
		}

		private void CheckApplicationMode()
		{
			// The window stays open if sulDDVHhyr is set or the mode is UslugaWeb; in every other
			// case an error is shown and the window closes.
			if (sulDDVHhyr)
			{
				return;
			}
			if (trybPracyProgramu == TrybyAplikacji.UslugaWeb)
			{
				return;
			}
			WPFMessages.Error.Show(string.Concat("", Ustawienia.NazwaProgramuEDeklaracje, ""), this);
			Close();
		}

		private void Window_MouseWheel(object sender, MouseWheelEventArgs e)
		{
			// Ctrl must be held, though other modifiers may be held with it (Ctrl+Shift still
			// zooms); a Delta of zero changes nothing.
			if ((Keyboard.Modifiers & ModifierKeys.Control) != ModifierKeys.Control)
			{
				return;
			}
			if (e.Delta > 0)
			{
				Powieksz();
			}
			else if (e.Delta < 0)
			{
				Pomniejsz();
			}
		}

		private void UpdateView()
		{
			// With documents present, only the controls listed here are shown or enabled; btnUsun,
			// btnEksportujDokument and the XML tabs are left as they are.
			if (gridViewModel.CalkowitaIlosc > 0)
			{
				EDeklaracjeGrid.Visibility = Visibility.Visible;
				GridNawigacjaDokumenty.Visibility = Visibility.Visible;
				btnPrzygodujDokukmentDoWysylki.IsEnabled = true;
				DeklaracjaTabItem.Visibility = Visibility.Visible;
				stackPanelBrakDokumentow.Visibility = Visibility.Collapsed;
				DaneSprawdzajaceTextBlock.Visibility = Visibility.Visible;
				textBloxkBramka.Visibility = Visibility.Visible;
				stackPanelArchiwum.IsEnabled = true;
				return;
			}
			EDeklaracjeGrid.Visibility = Visibility.Collapsed;
			GridNawigacjaDokumenty.Visibility = Visibility.Collapsed;
			btnPrzygodujDokukmentDoWysylki.IsEnabled = false;
			btnUsun.IsEnabled = false;
			stackPanelArchiwum.IsEnabled = false;
			btnEksportujDokument.IsEnabled = false;
			DeklaracjaTabItem.Visibility = Visibility.Hidden;
			UpoXmlTabItem.Visibility = Visibility.Hidden;
			DeklaracjaXmlTabItem.Visibility = Visibility.Hidden;
			stackPanelBrakDokumentow.Visibility = Visibility.Visible;
			DaneSprawdzajaceTextBlock.Visibility = Visibility.Hidden;
			textBloxkBramka.Visibility = Visibility.Hidden;
			// Runs only in the empty branch, so the archive buttons follow the archive filter when
			// nothing is selected.
			UpdateArchiveButtons();
		}

		private void UpdateArchiveButtons()
		{
			// A selected document decides by its own flag: an archived document offers restore,
			// and any other offers archive.
			if (DokumentZaznaczony != null)
			{
				btnArchiwizuj.Visibility = DokumentZaznaczony.Archiwalny ? Visibility.Collapsed : Visibility.Visible;
				btnPrzywrocZArchiwum.Visibility = DokumentZaznaczony.Archiwalny ? Visibility.Visible : Visibility.Collapsed;
				return;
			}
			int archiveFilter = gridViewModel.GetArchiveFilter();
			// With no selection, filter values 0 and 1 show the archive button and 2 shows the
			// restore button; any other value leaves both buttons unchanged.
			if (archiveFilter == 0 || archiveFilter == 1)
			{
				btnArchiwizuj.Visibility = Visibility.Visible;
				btnPrzywrocZArchiwum.Visibility = Visibility.Collapsed;
			}
			else if (archiveFilter == 2)
			{
				btnArchiwizuj.Visibility = Visibility.Collapsed;
				btnPrzywrocZArchiwum.Visibility = Visibility.Visible;
			}
		}

		private void btnArchiwizuj_Click(object sender, RoutedEventArgs e)
		{
			UstawArchiwalny(true);
		}

		private void btnPrzywrocZArchiwum_Click(object sender, RoutedEventArgs e)
		{
			UstawArchiwalny(false);
		}

		/// <summary>
		/// Saves the chosen document's archive flag (001's document save) and refills the list under the archive filter,
		/// as Delete does with its flag.
		/// </summary>
		private void UstawArchiwalny(bool archiwalny)
		{
			if (DokumentZaznaczony == null)
			{
				WPFMessages.Error.Show("Nie wybrano dokumentu", this);
				return;
			}
			DokumentZaznaczony.Archiwalny = archiwalny;
			ZapiszZaznaczonyIOdswiezListe();
		}

		private StatusOperacji.Status SaveDeclarationFile()
		{
			StatusOperacji.Status status = new StatusOperacji.Status(false);
			if (dokumentZaznaczony == null)
			{
				WPFMessages.Error.Show("", this);
				return status;
			}
			// The package path is the declarations folder, then a subfolder named by the Uid, then
			// a file named prefix + Uid + extension.
			string path = IxraVo.Klasy.Narzedzia.TworzSciezke(ustawieniaEDeklaracje.GetDeclarationsPath(), dokumentZaznaczony.Uid, string.Concat(Ustawienia.PrefiksNordazo, dokumentZaznaczony.Uid, Ustawienia.RozszerzeniePlikNordazo));
			if (File.Exists(path))
			{
				// The active package is cleared on both branches, so after a failure no earlier
				// package stays loaded.
				WyczyscAktywnyPakiet();
				return OtworzPakiet(path, false);
			}
			WyczyscAktywnyPakiet();
			WPFMessages.Error.Show(string.Concat("", path), this);
			return status;
		}

		private bool DocumentIsFinancialStatement()
		{
			if (DokumentZaznaczony == null)
			{
				return false;
			}
			return DokumentZaznaczony.DocumentIsFinancialStatement;
		}

		private void AddRelatedFile(string filePath)
		{
			// The id is read before the refresh, so the related-file record goes to the document
			// that was selected on entry.
			int documentId = DokumentZaznaczony.Id;
			gridViewModel.RefreshDokuments();
			bool success = true;
			// Financial statements skip the XML file, and success stays true, so they go straight
			// to copying the package file.
			if (!DocumentIsFinancialStatement())
			{
				string xmlPath = IxraVo.Klasy.Narzedzia.TworzSciezke(ustawieniaEDeklaracje.GetDeclarationsPath(), dokumentZaznaczony.Uid, string.Concat(Ustawienia.PrefiksXml, dokumentZaznaczony.Uid, Ustawienia.XmlExtension));
				success = IxraVo.Klasy.Narzedzia.ZapiszPlikXml(plikXml, xmlPath);
			}
			if (!success)
			{
				WPFMessages.Error.Show("", this);
				return;
			}
			string path = IxraVo.Klasy.Narzedzia.TworzSciezke(ustawieniaEDeklaracje.GetDeclarationsPath(), dokumentZaznaczony.Uid, string.Concat(Ustawienia.PrefiksNordazo, dokumentZaznaczony.Uid, Ustawienia.RozszerzeniePlikNordazo));
			success = IxraVo.Klasy.Narzedzia.KopiujPlikJakoStream(plikNordazo, path);
			if (!success)
			{
				WPFMessages.Error.Show(string.Concat("", Ustawienia.NazwaProgramuEDeklaracje), this);
				return;
			}
			storeId.SaveDeclarationDocumentId(dokumentZaznaczony.Uid);
			// A failed save is reported but does not stop the method, so the related file can
			// still be copied.
			if (!SaveDocument().Success)
			{
				WPFMessages.Error.Show("", this);
			}
			// A missing or empty path ends the method quietly, after the declaration itself has
			// been saved.
			if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
			{
				return;
			}
			string fileName = Path.GetFileName(filePath);
			string directory = Path.Combine(ustawieniaEDeklaracje.GetDeclarationsPath(), dokumentZaznaczony.Uid);
			try
			{
				// File.Copy does not overwrite here, so a file with the same name already in the
				// Uid folder raises an IOException, which is shown before the method returns
				// without touching the database.
				File.Copy(filePath, Path.Combine(directory, fileName));
			}
			catch (IOException ex)
			{
				WPFMessages.Error.Show(ex.Message, this);
				return;
			}
			using (ISession session = BazaKontrahentowProject.NHibernateSessionManager.Instance.OpenSession())
			{
				StatusOperacji.Status status = BazaKontrahentowProject.Entities.Dokument.AddRelatedFileToTheDocument(documentId, fileName, true, session);
				if (!status.Success)
				{
					WPFMessages.Error.Show(status.Message, status.Details, this);
				}
			}
		}

		private StatusOperacji.Status SaveDocument()
		{
			StatusOperacji.Status status = default(StatusOperacji.Status);
			try
			{
				// Reopens the saved package from disk, so Package below refers to the file this
				// document has on disk.
				status = SaveDeclarationFile();
				if (!status.Success)
				{
					return status;
				}
				if (Package != null)
				{
					// The package configuration is written into the extracted package folder
					// before its forms change; ZapiszPakiet then saves the package.
					Package.ToXML(Path.Combine(Package.PathToExtractedPackage, Ustawienia.PackageConfigFile));
					if (!printingProvider.CanOperateOnFinancialStatement())
					{
						foreach (Guid formId in printingProvider.GetListFormsWithoutEDeclarations())
						{
							DrukProject.Entities.Package.PackageForm parentForm = null;
							// Only forms whose main form has the id mainFormId are attached; all
							// others are skipped.
							if (pakietDokumentow.GetMainForm(formId).Id != mainFormId)
							{
								continue;
							}
							DrukProject.Entities.Package.PackageForm packageForm = pakietDokumentow.GetPackageForm(formId);
							// The loop does not stop at a match, so if several top-level forms
							// contain this form, the last one becomes the parent; if none does,
							// the form goes on the top level.
							foreach (DrukProject.Entities.Package.PackageForm candidate in Package.GetPackageForms())
							{
								if (candidate.PackageForms.Contains(packageForm))
								{
									parentForm = candidate;
								}
							}
							AttachPackageForm(packageForm, parentForm);
						}
					}
					// Runs whether or not forms were attached above, leaving only forms with the
					// id mainFormId once there are two or more.
					RemoveOtherPackageForms();
				}
				// Also runs when Package is null, and the active package is then cleared, so each
				// call leaves no package open.
				ZapiszPakiet(true, true);
				WyczyscAktywnyPakiet();
				status.Success = true;
			}
			catch (Exception ex)
			{
				status.Success = false;
				status.Message = ex.Message;
			}
			return status;
		}

		private void RemoveOtherPackageForms()
		{
			// With a single form there is nothing to remove, even if that form's id differs from
			// mainFormId.
			if (Package.PackageForms.Count == 1)
			{
				return;
			}
			// Walks from the end, so if UsunFormularz removes the entry from this list, the
			// entries not yet visited keep their indices; with zero forms the loop does nothing.
			for (int i = Package.PackageForms.Count - 1; i >= 0; i--)
			{
				DrukProject.Entities.Package.PackageForm packageForm = Package.PackageForms[i];
				if (packageForm.Id != mainFormId)
				{
					UsunFormularz(packageForm);
				}
			}
		}

		/// <summary>
		/// Puts the form under its parent form (on the package's top level when it has none), unless it is there already.
		/// </summary>
		private void AttachPackageForm(DrukProject.Entities.Package.PackageForm packageForm, DrukProject.Entities.Package.PackageForm parentForm)
		{
			var forms = parentForm == null ? Package.PackageForms : parentForm.PackageForms;
			// The Contains check stops the same form from being added twice when a save is
			// repeated.
			if (!forms.Contains(packageForm))
			{
				forms.Add(packageForm);
			}
		}
	}
}
