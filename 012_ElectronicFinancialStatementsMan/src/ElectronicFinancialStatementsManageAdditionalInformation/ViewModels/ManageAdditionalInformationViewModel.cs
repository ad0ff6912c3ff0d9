using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Input;
using DrukProject.ElectronicFinancialStatements.AdditionalInformation;
using DrukProject.Entities.Package;
using DrukProject.ExternalAttachments.Entities;
using DrukProject.Interfejsy;
using DrukProject.Tools;
using DrukProject.Tools.Entities;
using Nordazo.FileSystemTools;
using StatusOperacji;
using Nordazo.WpfCommandsApi;
using WPFMessages;
using WPFMessages.Entities;
using WPFMessages.Enums;
using WzoryDrukowUstawienia;
using OpenFileDialogForm = System.Windows.Forms.OpenFileDialog;

namespace ElectronicFinancialStatementsManageAdditionalInformation.ViewModels
{
	public class ManageAdditionalInformationViewModel : INotifyPropertyChanged
	{
		#region Implementacja interfejsu INotifyPropertyChanged
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion


		/// <summary>
		/// Referencja do formularza zawierającego informację dodatkowe, które będą edytowane.
		/// </summary>
		private readonly IGeneralFormsContainerElement _generalFormContainerElementReference;

		/// <summary>
		/// Referencja do pojemnika z pakietu, którego te informacje dodatkowe dotyczą.
		/// </summary>
		private readonly IGeneralFormsContainer _generalFormsContainerReference;

		/// <summary>
		/// Flaga określająca, czy zmiany właściwości są zgłaszane do interfejsu użytkownika.
		/// </summary>
		private readonly bool _notifyPropertyChanged;

		/// <summary>
		/// Lista uchwytów do tymczasowych kopii wyświetlanych załączników.
		/// </summary>
		private readonly List<FileStream> _attachmentsFileStreams;

		/// <summary>
		/// Konfiguracja informacji dodatkowych formularza.
		/// </summary>
		private readonly AdditionalInformationConfig _additionalInformationConfig;

		/// <summary>
		/// Referencja do rodzica, będącego najprawdopodobniej oknem.
		/// </summary>
		private Window _parentWindow;
		public Window ParentWindow
		{
			get => _parentWindow;
			set
			{
				// Unsubscribes from the previous window so a replaced window no longer runs
				// validation on its own close.
				if(_parentWindow != null)
					_parentWindow.Closing -= ParentWindowOnClosing;

				_parentWindow = value;

				if(_parentWindow != null)
				{
					// Removing before adding keeps exactly one subscription even if the same
					// window is assigned again; a double handler would validate and show the error
					// twice.
					_parentWindow.Closing -= ParentWindowOnClosing;
					_parentWindow.Closing += ParentWindowOnClosing;
				}
			}
		}

		/// <summary>
		/// Nazwa formularza, którego dotyczą informacje dodatkowe.
		/// </summary>
		public string FormName => _generalFormContainerElementReference.NameToDisplay;


		/// <summary>
		/// Zbiór wpisów informacji dodatkowych. Użyty do wyświetlenia danych będących informacjami dodatkowymi w formularzy
		/// </summary>
		private ObservableCollection<AdditionalInformationEntry> _additionalInformationEntries;
		public ObservableCollection<AdditionalInformationEntry> AdditionalInformationEntries
		{
			get => _additionalInformationEntries;
			set
			{
				_additionalInformationEntries = value;
			}
		}


		/// <summary>
		/// Minimalna liczba znaków w opisie.
		/// </summary>
		public int MinimalDescriptionLength => _generalFormContainerElementReference?.FinancialStatementAdditionalInformation?.Configuration?.MinimalDescriptionLength ?? 0;

		/// <summary>
		/// Maksymalna liczba znaków w opisie.
		/// </summary>
		public int MaximalDescriptionLength => _generalFormContainerElementReference?.FinancialStatementAdditionalInformation?.Configuration?.MaximalDescriptionLength ?? 0;

		/// <summary>
		/// Komenda do dodawania wpisu z informacjami dodatkowymi dla formularza.
		/// </summary>
		public ICommand AddAdditionalInformationEntryCommand => new GenericRelayCommand<object>(AddAdditionalInformationEntryCommandAction, AddAdditionalInformationEntryCommandCanExecute);

		/// <summary>
		/// Komenda do dodawania pliku załącznika do konkretnej informacji dodatkowej.
		/// </summary>
		public ICommand AddAttachmentFileCommand => new GenericRelayCommand<AdditionalInformationEntry>(AddAttachmentFileCommandAction, AddAttachmentFileCommandCanExecute);

		/// <summary>
		/// Komeda do wyświetlania załącznika do informacji dodatkowej.
		/// </summary>
		public ICommand ViewAttachmentCommand => new GenericRelayCommand<PackageFile>(ViewAttachmentCommandAction, null);

		/// <summary>
		/// Komenda do usuwania wpisu z informacjami dodatkowymi dla formularza.
		/// </summary>
		public ICommand RemoveAdditionalInformationEntryCommand => new GenericRelayCommand<AdditionalInformationEntry>(RemoveAdditionalInformationEntryCommandAction, RemoveAdditionalInformationEntryCommandCanExecute);

		/// <summary>
		/// Komenda do usuwania pliku załącznika z informacji dodatkowej.
		/// </summary>
		public ICommand RemoveAdditionalInformationFileCommand => new GenericRelayCommand<AdditionalInformationEntry>(RemoveAdditionalInformationFileCommandAction, RemoveAdditionalInformationFileCommandCanExecute);

		/// <summary>
		/// Komenda do wyświetlania ostrzeżenia o załączniku innym od PDF
		/// </summary>
		public ICommand ShowAttachmentFileWarningCommand => new GenericRelayCommand<object>(ShowAttachmentFileWarningCommandAction, null);

		/// <summary>
		/// Flaga sprawdzająca, czy opis może być edytowalny przez użytkownika.
		/// </summary>
		public bool CanEditDescriptions => LicenseIsCommercialActive && !ReadOnlyMode;

		/// <summary>
		/// Czy licencja komercyjna jest włączona.
		/// </summary>
		private bool _licenseIsCommercialActive;
		public bool LicenseIsCommercialActive
		{
			get => _licenseIsCommercialActive;

			private set
			{
				_licenseIsCommercialActive = value;
			}
		}

		private bool _readOnlyMode;
		public bool ReadOnlyMode
		{
			get => _readOnlyMode;
			private set
			{
				_readOnlyMode = value;
			}
		}

		/// <summary>
		/// Właściwość, która określa, czy wszelka kontrolka dotycząca załączników do informacji dodatkowych powinna być widoczna w interfejsie użytkownika.
		/// Kontrolki dla informacji dodatkowych dot. załączników mogą być widoczne wyłącznie dla konfiguracji, dla których dostępny jest przynajmniej jeden format załącznika.
		/// </summary>
		public bool FileControlShouldBeVisible => _additionalInformationConfig?.AvailableFormats != null && _additionalInformationConfig.AvailableFormats.Any();

		/// <summary>
		/// Właściwość, która określa, czy definicja informacji dodatkowej dopuszcza, aby dla pierwszej informacji dodatkowej w formularzu
		/// nie było opisu.
		/// </summary>
		public bool DescriptionControlShouldBeVisible => _additionalInformationConfig != null && !_additionalInformationConfig.DontShowDescriptionField;



		/// <summary>
		/// Konstruktor okna zarządzania informacjami dodatkowymi.
		/// </summary>
		public ManageAdditionalInformationViewModel()
		{
			_attachmentsFileStreams = new List<FileStream>();
			AdditionalInformationEntries = new ObservableCollection<AdditionalInformationEntry>();
		}

		/// <summary>
		/// Konstruktor okna zarządzania informacjami dodatkowymi formularza pakietu: wpisy są
		/// edytowane wprost w informacjach dodatkowych formularza.
		/// </summary>
		public ManageAdditionalInformationViewModel(IGeneralFormsContainer package, IGeneralFormsContainerElement packageForm, bool licenseIsCommercialActive, bool readOnlyMode) : this()
		{
			_generalFormsContainerReference = package;
			_generalFormContainerElementReference = packageForm;
			_additionalInformationConfig = packageForm?.FinancialStatementAdditionalInformation?.Configuration;
			_notifyPropertyChanged = true;
			LicenseIsCommercialActive = licenseIsCommercialActive;
			ReadOnlyMode = readOnlyMode;
			AdditionalInformationEntries = packageForm?.FinancialStatementAdditionalInformation?.Entries ?? AdditionalInformationEntries;
			AdditionalInformationEntries.CollectionChanged += AdditionalInformationEntriesOnCollectionChanged;
		}

		/// <summary>
		/// Funkcja wywoływana zawsze, gdy zmieni się zawartość kolekcji obiektów informacji dodatkowych.
		/// </summary>
		/// <param name="sender">Wskaźnik na obiekt wywołujący funkcję.</param>
		/// <param name="e">Argumenty zmiany właściwości kolekcji.</param>
		private void AdditionalInformationEntriesOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			OnPropertyChanged(this, nameof(AdditionalInformationEntries));
		}

		/// <summary>
		/// Funkcja czyści listę tymczasowych plików załączników, których uchwyty znajdują się na stercie.
		/// Przygotowana do wywołania przed zamknięciem okna.
		/// </summary>
		private void ClearTemporarySettsFilesList()
		{
			// Iterates backwards because each handled stream is removed from the list; a forward
			// loop would skip the element after each removal.
			for(var i = (_attachmentsFileStreams?.Count ?? 0) - 1; i >= 0; i--)
			{
				// Each file is handled in its own try block so that one locked or already deleted
				// file does not stop cleanup of the rest; such a stream stays in the list.
				try
				{
					var tmp = _attachmentsFileStreams[i];
					// The stream must be closed before deleting, because the open read handle
					// would otherwise block File.Delete.
					tmp.Close();
					File.Delete(tmp.Name);
					_attachmentsFileStreams.Remove(tmp);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Funkcja walidująca formularz, uruchamiana gdy formularz usiłuje zostać zamknięty.
		/// </summary>
		/// <returns>Struktura statusu walidacji.</returns>
		private Status ValidateForm()
		{
			var result = ValidateDescriptionsLength();

			if(!result.Success)
				return result;

			result = ValidateRequiredFiles();

			return result;
		}

		/// <summary>
		/// Funkcja sprawdzająca, czy opisy informacji dodatkowych mają wymaganą minimalną długość.
		/// </summary>
		/// <returns>Struktura statusu walidacji.</returns>
		private Status ValidateDescriptionsLength()
		{
			var result = new Status(true);

			// A minimum of zero or less, including a missing configuration, disables the length
			// check, so empty descriptions are then accepted.
			if(MinimalDescriptionLength <= 0)
				return result;

			if(AdditionalInformationEntries != null && AdditionalInformationEntries.Any(IsDescriptionTooShort))
			{
				result.Success = false;
				result.Message = string.Format("", MinimalDescriptionLength, MinimalDescriptionLength == 1 ? "" : "");
			}

			return result;
		}

		/// <summary>
		/// Funkcja sprawdzająca, czy każda informacja dodatkowa ma plik załącznika, jeśli konfiguracja go wymaga.
		/// </summary>
		/// <returns>Struktura statusu walidacji.</returns>
		private Status ValidateRequiredFiles()
		{
			var result = new Status(true);

			// Runs only when the configuration requires a file; any entry whose file is null then
			// blocks closing.
			if(_additionalInformationConfig != null && _additionalInformationConfig.FileIsRequired
				&& AdditionalInformationEntries != null && AdditionalInformationEntries.Any(entry => entry.File == null))
			{
				result.Success = false;
				result.Message = "";
			}

			return result;
		}

		/// <summary>
		/// Funkcja sprawdzająca, czy opis informacji dodatkowej jest pusty lub krótszy od minimalnej długości.
		/// </summary>
		/// <param name="entry">Sprawdzana informacja dodatkowa.</param>
		/// <returns>Prawda, jeśli opis jest za krótki.</returns>
		private bool IsDescriptionTooShort(AdditionalInformationEntry entry)
		{
			// Null, empty or whitespace-only descriptions always count as too short when a minimum
			// is set.
			if(string.IsNullOrWhiteSpace(entry.Description))
				return true;

			// Length counts every character, including surrounding spaces; with a minimum of 3,
			// "ab" fails and "ab " passes.
			return entry.Description.Length < MinimalDescriptionLength;
		}

		/// <summary>
		/// Funkcja wywoływana gdy okno zmierza do zamknięcia.
		/// Funkcja ta jest podatna na zgłoszenie błędu, ponieważ da się ustawić obiekt <see cref="EventArgs"/> w taki sposób, że blokuje on zamknięcie okna.
		/// Dlatego w tej funkcji należy jawnie poinformować użytkownika o błędzie, który nie pozwala na zamknięcie okna.
		/// </summary>
		/// <param name="sender">Wskaźnik na obiekt wywołujący funkcję.</param>
		/// <param name="e">Argumenty zdarzenia próby zamknięcia okna.</param>
		private void ParentWindowOnClosing(object sender, CancelEventArgs e)
		{
			// Only the first failing rule is reported: description length is checked before
			// required files.
			var validation = ValidateForm();

			if(validation.Success)
			{
				// Temporary copies are removed only when validation passes; a cancelled close
				// keeps them so previews stay open while the user fixes the form.
				ClearTemporarySettsFilesList();
				return;
			}

			// Cancelling keeps the window open, so the user must be told why, or the close would
			// silently do nothing.
			e.Cancel = true;
			WPFMessages.Error.Show(validation.Message, ParentWindow);
		}

		/// <summary>
		/// Walidacja nazwy pliku załącznika do informacji dodatkowej.
		/// </summary>
		/// <param name="fileName">Proponowana nazwa pliku załącznika informacji dodatkowej.</param>
		/// <returns>Struktura sprawdzania błędów w nazwie pliku.</returns>
		public FileNamesValidatorStatus CheckAttachmentFileName(string fileName)
		{
			var result = new FileNamesValidatorStatus(new Status(true), false);
			var stringBuilder = new StringBuilder();

			// A null or empty name skips validation and returns success without a suggested name.
			if(!string.IsNullOrEmpty(fileName))
			{
				result = ElectronicFinancialStatementFileNameValidator.ValidateAttachmentFileName(
					new FileInfo(fileName),
					_generalFormContainerElementReference.FinancialStatementAdditionalInformation.Configuration.AvailableFormats,
					Ustawienia.AdditionalInformationAttachmentsFileNamePatterns);

				if(!result.Status.Success)
				{
					stringBuilder.AppendLine(result.Status.Message);
				}
			}

			// Rebuilds the status with the collected message and drops any suggested name from the
			// validator.
			if(stringBuilder.Length > 0)
			{
				var status = new Status(false);
				status.Message = stringBuilder.ToString();
				result = new FileNamesValidatorStatus(status, false);
			}

			return result;
		}

		/// <summary>
		/// Funkcja dodająca wpis informacji dodatkowej do listy informacji dodatkowych.
		/// </summary>
		/// <param name="parameter">Nieużywane.</param>
		private void AddAdditionalInformationEntryCommandAction(object parameter)
		{
			// The licence is checked again here, because the command's CanExecute checks only
			// read-only mode.
			if(!LicenseIsCommercialActive)
			{
				WPFMessages.Information.Show(DrukProject.Teksty.General.FunkcjonalnoscDostepnaKomercyjnie, ParentWindow);
				return;
			}

			// Forms whose configuration is missing or forbids additional information get an error
			// instead of a new entry.
			if(_generalFormContainerElementReference.FinancialStatementAdditionalInformation?.Configuration == null
				|| !_generalFormContainerElementReference.FinancialStatementAdditionalInformation.Configuration.CanAppendFinancialStatementAdditionalInfo)
			{
				WPFMessages.Error.Show(Texts.ElectronicFinancialStatements.PackageFormCantHaveAdditionalInformation, ParentWindow);
				return;
			}

			var additionalInformationEntry = new AdditionalInformationEntry();
			var result = false;

			// Without a configuration or without a required file, the entry is added at once with
			// no attachment.
			if(_additionalInformationConfig == null || !_additionalInformationConfig.FileIsRequired)
			{
				result = true;
			}
			else
			{
				// When a file is required the user must pick it first; cancelling the dialog or
				// any failure leaves the entry unadded, so no entry without a file is created
				// through this command.
				AddAttachmentFileCommandAction(additionalInformationEntry);

				if(additionalInformationEntry.File != null)
				{
					result = true;
				}
			}

			if(result)
			{
				AdditionalInformationEntries.Add(additionalInformationEntry);
			}
		}

		/// <summary>
		/// Funkcja sprawdzająca, czy można dodać wpis informacji dodatkowej.
		/// </summary>
		/// <param name="parameter">Nieużywane.</param>
		/// <returns>Prawda, jeśli okno nie jest w trybie tylko do odczytu.</returns>
		private bool AddAdditionalInformationEntryCommandCanExecute(object parameter)
		{
			return !ReadOnlyMode;
		}

		/// <summary>
		/// Funkcja dodająca plik załącznika do informacji dodatkowej.
		/// </summary>
		/// <param name="additionalInformationEntry">Informacje dodatkowe, do których plik załącznika ma być przypisany.</param>
		private void AddAttachmentFileCommandAction(AdditionalInformationEntry additionalInformationEntry)
		{
			if(!LicenseIsCommercialActive)
			{
				WPFMessages.Information.Show(DrukProject.Teksty.General.FunkcjonalnoscDostepnaKomercyjnie, ParentWindow);
				return;
			}

			if(_generalFormContainerElementReference.FinancialStatementAdditionalInformation?.Configuration == null
				|| !_generalFormContainerElementReference.FinancialStatementAdditionalInformation.Configuration.CanAppendFinancialStatementAdditionalInfo)
			{
				WPFMessages.Error.Show(Texts.ElectronicFinancialStatements.PackageFormCantHaveAdditionalInformation, ParentWindow);
				return;
			}

			using(var openFileDialog = new OpenFileDialogForm())
			{
				openFileDialog.Multiselect = false;
				// The filter is built from the configured formats, but the chosen name is still
				// validated below against the same formats.
				openFileDialog.Filter = AvailableFormat.GenerateFileNameFilter(_generalFormContainerElementReference.FinancialStatementAdditionalInformation.Configuration.AvailableFormats, true);

				if(openFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
					return;

				if(string.IsNullOrWhiteSpace(openFileDialog.FileName))
					return;

				var fileNamesValidatorStatus = CheckAttachmentFileName(openFileDialog.FileName);

				if(!fileNamesValidatorStatus.Status.Success)
				{
					WPFMessages.Error.Show(Texts.ElectronicFinancialStatements.ErrorFileNamesGeneralText, fileNamesValidatorStatus.Status.Message, ParentWindow);
					return;
				}

				// The file is copied from the path the user chose but stored in the package under
				// the accepted name.
				var suggestedFileName = openFileDialog.FileName;

				// A suggested name equal to the chosen path needs no question.
				if(!string.IsNullOrWhiteSpace(fileNamesValidatorStatus.SuggestedFileNameAfterValidation)
					&& fileNamesValidatorStatus.SuggestedFileNameAfterValidation != openFileDialog.FileName)
				{
					var proposition = FileNamesValidator.NewFileNamePropositionShowQuestionCanContinue(openFileDialog.FileName,
						fileNamesValidatorStatus.SuggestedFileNameAfterValidation, out var useSuggestedFileName);

					if(!proposition.Success)
					{
						WPFMessages.Error.Show(proposition.Message, proposition.Details, ParentWindow);
						return;
					}

					// Declining the suggested name aborts the whole operation; the original name
					// is not used.
					if(!useSuggestedFileName)
						return;

					suggestedFileName = fileNamesValidatorStatus.SuggestedFileNameAfterValidation;
				}

				// Attachments live in a files folder under the extracted folder of this form,
				// identified by its Id; the same path is rebuilt when viewing.
				var attachmentPathToData = AdditionalInformationEntry.GetPathToTheFilesFolder(
					_generalFormsContainerReference.GetPathToExtractedFormFolder(_generalFormContainerElementReference.Id));
				var selectedAttachmentFile = new PackageFile(suggestedFileName, attachmentPathToData, false, true);
				var copyAttachmentFileStatus = selectedAttachmentFile.CopyNewFile(openFileDialog.FileName, attachmentPathToData);

				// The entry gets the file only after a successful copy, so it never points to a
				// file missing from the package folder.
				if(copyAttachmentFileStatus.Success)
				{
					additionalInformationEntry.File = selectedAttachmentFile;
				}
				else
				{
					WPFMessages.Error.Show(Texts.ElectronicFinancialStatements.ErrorWhileCopyingNewAttachmentFileToItsDestinationFolder,
						copyAttachmentFileStatus.Message, ParentWindow);
				}
			}
		}

		/// <summary>
		/// Funkcja sprawdzająca, czy można dodać plik załącznika do informacji dodatkowej.
		/// </summary>
		/// <param name="additionalInformationEntry">Nieużywane.</param>
		/// <returns>Prawda, jeśli okno nie jest w trybie tylko do odczytu.</returns>
		private bool AddAttachmentFileCommandCanExecute(AdditionalInformationEntry additionalInformationEntry)
		{
			return !ReadOnlyMode;
		}

		/// <summary>
		/// Funkcja, która usuwa plik z informacji dodatkowej.
		/// </summary>
		/// <param name="additionalInformationEntry">Informacje dodatkowe, z których plik załącznika ma być usunięty.</param>
		private void RemoveAdditionalInformationFileCommandAction(AdditionalInformationEntry additionalInformationEntry)
		{
			if(!LicenseIsCommercialActive)
			{
				WPFMessages.Information.Show(DrukProject.Teksty.General.FunkcjonalnoscDostepnaKomercyjnie, ParentWindow);
				return;
			}

			// Assumes the entry has a file; the question names its source file before removal.
			if(WPFMessages.Question.Show(Texts.ElectronicFinancialStatements.QuestionToRemoveAdditionalInformationFile(additionalInformationEntry.File.SourceFileName),
				this.ParentWindow).ResponseEnum == ResponseEnum.Yes)
			{
				// Only the reference on the entry is cleared; the copied file in the package
				// folder is not deleted here.
				additionalInformationEntry.File = null;
			}
		}

		/// <summary>
		/// Funkcja sprawdzająca, czy można usunąć plik z informacji dodatkowej.
		/// </summary>
		/// <param name="additionalInformationEntry">Nieużywane.</param>
		/// <returns>Prawda, jeśli okno nie jest w trybie tylko do odczytu.</returns>
		private bool RemoveAdditionalInformationFileCommandCanExecute(AdditionalInformationEntry additionalInformationEntry)
		{
			return !ReadOnlyMode;
		}

		/// <summary>
		/// Funkcja wyświetla załącznik.
		/// </summary>
		/// <param name="packageFile">Plik załącznika do wyświetlenia.</param>
		private void ViewAttachmentCommandAction(PackageFile packageFile)
		{
			// A null file and a file missing on disk produce the same message.
			if(packageFile == null)
			{
				WPFMessages.Error.Show(Texts.ElectronicFinancialStatements.FileDoesntExist, this.ParentWindow);
				return;
			}

			var targetPath = packageFile.GeneratePathToTheFile(AdditionalInformationEntry.GetPathToTheFilesFolder(_generalFormsContainerReference.GetPathToExtractedFormFolder(_generalFormContainerElementReference.Id)));

			if(!File.Exists(targetPath))
			{
				WPFMessages.Error.Show(Texts.ElectronicFinancialStatements.FileDoesntExist, this.ParentWindow);
				return;
			}

			// The attachment is previewed from a copy in the temp folder, so the external viewer
			// never holds or edits the file inside the extracted package folder.
			// NextAvailableFileName picks a free name, so previewing the same attachment twice
			// gives two separate copies.
			var tempFileName = FileSystemTool.NextAvailableFileName(Path.Combine(Path.GetTempPath(), packageFile.SourceFileName));

			// Overwrite is off; the name picked above is expected to be free, otherwise File.Copy
			// throws.
			File.Copy(targetPath, tempFileName, false);
			// A read handle is kept on the copy until the window closes, where it is closed and
			// the copy deleted.
			_attachmentsFileStreams.Add(File.OpenRead(tempFileName));

			// Opens the copy with the program associated with its extension in the shell.
			Process.Start(tempFileName);
		}

		/// <summary>
		/// Funkcja usuwająca wpis informacji dodatkowej do listy informacji dodatkowych.
		/// </summary>
		/// <param name="additionalInformationEntry">Informacje dodatkowe, które mają zostać usunięte.</param>
		private void RemoveAdditionalInformationEntryCommandAction(AdditionalInformationEntry additionalInformationEntry)
		{
			if(!LicenseIsCommercialActive)
			{
				WPFMessages.Information.Show(DrukProject.Teksty.General.FunkcjonalnoscDostepnaKomercyjnie, this.ParentWindow);
				return;
			}

			// Removal happens only after the user confirms with Yes.
			if(WPFMessages.Question.Show(Texts.ElectronicFinancialStatements.QuestionToRemoveAdditionalInformationEntry, this.ParentWindow).ResponseEnum == ResponseEnum.Yes)
			{
				AdditionalInformationEntries.Remove(additionalInformationEntry);
			}
		}

		/// <summary>
		/// Funkcja sprawdzająca, czy można usunąć wpis informacji dodatkowej.
		/// </summary>
		/// <param name="additionalInformationEntry">Nieużywane.</param>
		/// <returns>Prawda, jeśli okno nie jest w trybie tylko do odczytu.</returns>
		private bool RemoveAdditionalInformationEntryCommandCanExecute(AdditionalInformationEntry additionalInformationEntry)
		{
			return !ReadOnlyMode;
		}

		/// <summary>
		/// Funkcja komendy wyświetlającej ostrzeżenie o załączniku.
		/// </summary>
		/// <param name="parameter">Nieużywane.</param>
		private void ShowAttachmentFileWarningCommandAction(object parameter)
		{
			WPFMessages.Information.Show(Texts.ElectronicFinancialStatements.WarningMessageAboutAttachmentsDifferentThenPdf, this.ParentWindow);
		}

		/// <summary>
		/// Funkcja zgłaszająca zmianę właściwości.
		/// </summary>
		/// <param name="sender">Obiekt, którego właściwość się zmieniła.</param>
		/// <param name="propertyName">Nazwa zmienionej właściwości.</param>
		private void OnPropertyChanged(object sender, string propertyName)
		{
			// Notifications are sent only when the flag is set; otherwise property changes are not
			// reported to the interface.
			if(!_notifyPropertyChanged)
				return;

			PropertyChanged?.Invoke(sender, new PropertyChangedEventArgs(propertyName));
		}
	}
}
