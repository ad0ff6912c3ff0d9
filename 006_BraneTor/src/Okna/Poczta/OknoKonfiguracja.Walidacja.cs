/*
 * Validates the mail and folder settings typed into the configuration window and checks free disk
 * space before a folder's files are moved. WalidacjaKonfiguracji collects one message per failed
 * check: the port and timeout fields must parse as numbers and the email and server fields must be
 * non-empty, but only when NieMamKlientaPocztowego is checked. Each folder path the user changed
 * is passed to WalidujSciezkeFolderu. ZaDuzoPlikow may ask the user a Yes/No question about
 * existing files and then calls ZweryfikujSciezke to compare their size with free space on the
 * target drive. The last method ties four VAT checkboxes to one master checkbox.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using WPFMessages;
using WPFMessages.Entities;
using WPFMessages.Enums;
using WPFMessages.Windows;
using WzoryDrukowMechanizmy;
using ClassExtensionProject;
using BraneTor.Properties;

namespace BraneTor.Okna.Poczta
{
	/// <summary>
	/// Interaction logic for OknoKonfiguracja.xaml
	/// </summary>
	public partial class OknoKonfiguracja : Window, INotifyPropertyChanged
	{
		#region Eventy

		private void Button_Zapisz_Click(object sender, RoutedEventArgs e)
		{
			AkceptujBtnClick(false);
		}

		#endregion

		#region Metody prywatne i pomocnicze

		/// <summary>
		/// Returns true only when ListaWiadomosci ends up empty. The list is always created, so
		/// callers get a non-null list even on success.
		/// </summary>
		private bool WalidacjaKonfiguracji(out List<string> ListaWiadomosci)
		{
			bool dostepne = true;

			ListaWiadomosci = new List<string>();

			int numerPortu = 0;

			// IsChecked is a nullable bool, so a null state also skips the mail checks. The parsed
			// value is thrown away because only parseability matters. For example, " 25 " passes
			// after Trim, while "25a" adds a message.
			if (NieMamKlientaPocztowego.IsChecked == true && !int.TryParse(PortTextBox.Text.Trim(), out numerPortu))
			{
				ListaWiadomosci.Add(Konfiguracja.EkranWysylajDeklaracje.PortJestLiczbaException());
			}

			numerPortu = 0;

			if (NieMamKlientaPocztowego.IsChecked == true && !int.TryParse(timeout.Text.Trim(), out numerPortu))
			{
				ListaWiadomosci.Add(Konfiguracja.EkranWysylajDeklaracje.TimeoutJestLiczbaException());
			}

			if (NieMamKlientaPocztowego.IsChecked == true && string.IsNullOrEmpty(AdresEmailTextBox.Text.Trim()))
			{
				ListaWiadomosci.Add(Konfiguracja.OknoKonfiguracja.AdresEmailPustyError());
			}

			if (NieMamKlientaPocztowego.IsChecked == true && AdresSerweraTextBox.Text.Trim().IsNullOrEmpty())
			{
				ListaWiadomosci.Add(Konfiguracja.EkranWysylajDeklaracje.AdresSerweraPustyException());
			}

			// Folder paths are checked only when flagged as changed and non-empty. An empty path
			// therefore produces no message.
			if (_zmienionoFolderDeklaracji && !textBoxDeclarationsFolder.Text.IsNullOrEmpty())
			{
				if (!WalidujSciezkeFolderu(textBoxDeclarationsFolder.Text, out string tekstWalidacji))
				{
					ListaWiadomosci.Add(tekstWalidacji);
				}
			}

			if (_zmienionoFolderPlikowPlaskich && !string.IsNullOrEmpty(textBoxFlatFilesFolder.Text))
			{
				if (!WalidujSciezkeFolderu(textBoxFlatFilesFolder.Text, out string tekstWalidacji))
				{
					ListaWiadomosci.Add(tekstWalidacji);
				}
			}

			dostepne = !ListaWiadomosci.Any();

			return dostepne;
		}

		/// <summary>
		/// On success komunikat stays empty. On failure it holds the single message for the first
		/// check that failed.
		/// </summary>
		private bool WalidujSciezkeFolderu(string testowanaSciezka, out string komunikat)
		{
			bool zweryfikowano = true;

			komunikat = string.Empty;

			Uri sciezkaDoZweryfikowania = null;

			try
			{
				// The Uri constructor throws on relative or malformed input. Swallowing that
				// leaves null, which sends the path to the regex branch below.
				sciezkaDoZweryfikowania = new Uri(testowanaSciezka);
			}
			catch { }

			if (sciezkaDoZweryfikowania != null && sciezkaDoZweryfikowania.IsUnc)
			{
				// UNC paths skip the regex. They only get the configured fragment replaced before
				// the directory test.
				testowanaSciezka = testowanaSciezka.Replace(Konfiguracja.Sciezki.FragmentSciezkiUnc, Konfiguracja.Sciezki.ZamiennikFragmentuSciezkiUnc);
			}
			else
			{
				Regex aparatWyrazenRegularnych = new Regex(Konfiguracja.OknoKonfiguracja.WzorcowaSzablonSciezkiWyrazenieRegularne);

				if (!aparatWyrazenRegularnych.IsMatch(testowanaSciezka))
				{
					zweryfikowano = false;
					komunikat = Konfiguracja.OknoKonfiguracja.StracZalogowaneZapisaneDane;
				}
			}

			if (zweryfikowano)
			{
				try
				{
					// For an existing folder, a temporary subfolder inside it is created and
					// tested instead. Any exception from creation or
					// ZweryfikujFolderPlikowTymczasowych becomes the unavailable-path message.
					if (Directory.Exists(testowanaSciezka))
					{
						testowanaSciezka = Path.Combine(testowanaSciezka, WzoryDrukow.Default.NazwaFolderuTymczasowego);
					}
					Directory.CreateDirectory(testowanaSciezka);
					ZweryfikujFolderPlikowTymczasowych(testowanaSciezka);
				}
				catch
				{
					zweryfikowano = false;
					komunikat = Konfiguracja.OknoKonfiguracja.SciezkaTymczasowePodfolderyNiedostepneError;
				}
			}

			return zweryfikowano;
		}

		/// <summary>
		/// Returns whether to proceed. anuluj is true when the user cancels or disk space is short.
		/// A No answer returns false with anuluj false and skips the space check.
		/// </summary>
		bool ZaDuzoPlikow(string sciezkaDoFolderu, string folderDocelowy, bool czyProblemyTechniczne, out bool anuluj)
		{
			bool kontynuuj = true;

			anuluj = false;

			string[] pliki = Directory.GetFiles(sciezkaDoFolderu, "*.*", SearchOption.TopDirectoryOnly);

			long rozmiarWBajtach = 0;

			// Without files, or when czyProblemyTechniczne is false, rozmiarWBajtach stays 0. The
			// space check below then cannot fail, because 0 never exceeds free space.
			if (pliki != null && pliki.Any() && czyProblemyTechniczne)
			{
				rozmiarWBajtach = DirectoryPlus.GetDirectoryHashOrSizeInBytes(sciezkaDoFolderu);

				string rozmiar = DrukProgramMechanizmy.ConvertFileSizeFromBytes(rozmiarWBajtach);

				Response odpowiedz = OtworzOknoZaDuzoPlikow(pliki.Count(), rozmiar, folderDocelowy);

				// Responses other than those listed leave kontynuuj true.
				switch (odpowiedz.ResponseEnum)
				{
					case ResponseEnum.Cancel:
						anuluj = true;
						kontynuuj = false;
						break;
					case ResponseEnum.OK:
					case ResponseEnum.Yes:
						kontynuuj = true;
						break;
					case ResponseEnum.No:
						kontynuuj = false;
						break;
				}
			}

			if (kontynuuj)
			{
				kontynuuj = ZweryfikujSciezke(rozmiarWBajtach, folderDocelowy);

				if (!kontynuuj)
				{
					anuluj = true;
				}
			}

			return kontynuuj;
		}

		private bool ZweryfikujSciezke(long wymaganeMiejsce, string sciezka)
		{
			FileInfo informacjeOSciezce;
			bool jestMiejsce = true;

			try
			{
				Uri adres = null;

				try
				{
					adres = new Uri(sciezka);
				}
				catch
				{

				}

				// UNC paths are accepted without a space check. If the Uri constructor failed,
				// adres is null, this access throws, and the outer catch returns true.
				if (adres.IsUnc)
				{
					return jestMiejsce;
				}

				informacjeOSciezce = new FileInfo(sciezka);

				// The drive root comes from the path. For example, "D:\Dane\x" yields "D:\".
				string dysk = informacjeOSciezce.Directory.Root.ToString();

				DriveInfo drive = new DriveInfo(dysk);

				long lLongAvailableFreeSpace = 0;

				lLongAvailableFreeSpace = drive.AvailableFreeSpace;

				// For example, 5 GB required against 2 GB free shows the error and returns false.
				if (wymaganeMiejsce > lLongAvailableFreeSpace)
				{
					Error.Show(string.Format(Konfiguracja.OknoKonfiguracja.ZaMaloMiejscaNaDysku, dysk, Konfiguracja.OknoKonfiguracja.ZaMaloMiejscaNaDyskuPorada), this);
					jestMiejsce = false;
				}
			}
			catch
			{

			}
			return jestMiejsce;
		}

		/// <summary>
		/// Returns the dialog's Response. The text combines the file count, formatted size, an
		/// import setting and the target folder.
		/// </summary>
		private Response OtworzOknoZaDuzoPlikow(int liczbaPlikow, string rozmiar, string folder)
		{
			MessageParameters parametry = new MessageParameters();

			var okno = new MessageWindow(parametry);

			TextBlock textBlock = new TextBlock()
			{
				TextWrapping = TextWrapping.Wrap,
			};

			textBlock.Inlines.Add(string.Format(Konfiguracja.OknoKonfiguracja.ZaDuzoPlikowKomunikat, liczbaPlikow, rozmiar, UstawieniaGeneralne.Default.WandalImportu, folder));

			parametry.OwnerWindow = this;

			parametry.Title = Konfiguracja.OknoKonfiguracja.PoroblemieNaPoczcie;

			parametry.MessageContent = textBlock;

			parametry.WindowType = WindowType.YesNo;

			okno.ShowDialog();

			return okno.Response;
		}

		void WlaczWszystkieMechanizmyWeryfikacjiStatusuVat()
		{
			// Each of the four dependent checkboxes is enabled exactly when
			// checkBoxWeryfikujStatusVat is checked.
			checkBoxWeryfikujVatPrzedImportemDokumentu.IsEnabled = checkBoxWeryfikujStatusVat.IsChecked.Value;
			checkBoxWeryfikujVatPodczasWypelnianiaDruku.IsEnabled = checkBoxWeryfikujStatusVat.IsChecked.Value;
			checkBoxWeryfikujVatPrzedWysylka.IsEnabled = checkBoxWeryfikujStatusVat.IsChecked.Value;
			checkBoxWeryfikujVatPodczasImportu.IsEnabled = checkBoxWeryfikujStatusVat.IsChecked.Value;
		}

		#endregion
	}
}
