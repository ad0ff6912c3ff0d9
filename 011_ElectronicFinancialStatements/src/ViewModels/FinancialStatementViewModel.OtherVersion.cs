/*
 * Wires the commands behind the financial statement preview: editing the attachment list and
 * signing persons, signing the SigningXml file, exporting and importing files, sending the
 * InitRequest file to KAS, and fetching its status, confirmation (UPO) and protocol parameters.
 * Nearly every command works through the shared files manager taken from SingletonsStorage in the
 * constructor. Many enable checks read StanWysylkiSprawozdania of the current sending info. While
 * it is ToWyslania, only sending and editing are open; after that, signing, removal and downloads
 * open up. The async commands set FilesLocked and ShowWaitWindow, lock the files, await the web
 * call, report the status, undo those steps and call OnRefreshCommand, which recomputes the view
 * flags from the sending state and the files on disk.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using BraneTorSharedResources.Helpers;
using DrukProject.ElectronicFinancialStatements.AdditionalDocuments;
using DrukProject.ElectronicFinancialStatements.AdditionalDocuments.Enums;
using DrukProject.ElectronicFinancialStatements.ExternalAdditionalFilesToAttach;
using DrukProject.ElectronicFinancialStatements.FilesInfo;
using DrukProject.ElectronicFinancialStatements.FilesInfo.Enums;
using DrukProject.ElectronicFinancialStatements.Formulas;
using DrukProject.ElectronicFinancialStatements.KasApi;
using DrukProject.ElectronicFinancialStatements.KasApi.Validators;
using DrukProject.ElectronicFinancialStatements.KasApi.Validators.ValidationResults.Enums;
using DrukProject.ElectronicFinancialStatements.SignaturesInformation;
using ElectronicFinancialStatements.KasApi.ApiFiles;
using ElectronicFinancialStatements.KasApi.ApiFiles.Request;
using ElectronicFinancialStatements.KasApi.ApiFiles.StatusResponse;
using ElectronicFinancialStatements.KasApi.Responses;
using ElectronicFinancialStatements.Signing.Models;
using ElectronicFinancialStatements.Signing.Windows;
using ElectronicFinancialStatements.ViewModels.FilesInfo;
using FileLockerProject;
using Nordazo.WpfCommandsApi.CommandBase;
using Nordazo.XmlTools;
using Nordazo.XmlTools.Signatures;
using StatusOperacji;
using WPFMessages;
using WPFMessages.Entities;
using WPFMessages.Enums;
using WzoryDrukowUstawienia;
using DrukProject.ElectronicFinancialStatements.KasApi.ApiFiles_v3;
using System.Windows.Forms;
using ElectronicFinancialStatements.FilesByUs;
using UsApiViews.Templates;
using WebServiceClients.Commands;
using ElectronicFinancialStatements.Properties;

namespace ElectronicFinancialStatements.ViewModels
{
	/// <summary>
	/// View model podglądu sprawozdania finansowego.
	/// </summary>
	public partial class FinancialStatementViewModel : INotifyPropertyChanged
	{
		#region Constructor

		/// <summary>
		/// Konstruktor.
		/// </summary>
		public FinancialStatementViewModel()
		{
			//Inicjalizacja właściwości
			TextBoxDelegate = OnTextBoxDelegate;
			// OnErrorHandler passes the message to ErrorHandlingProgramm.ErrorFunctionStandart
			// unchanged, so anything raised through ErrorHandler uses the program's standard error
			// reporting.
			ErrorHandler = OnErrorHandler;
			AdditionalDocuments = new ObservableCollection<Document>();
			// The handler is attached before any command can add a document, so every add, remove
			// and move made by the attachment commands below raises
			// OnAdditionalDocumentsChangedHandler.
			AdditionalDocuments.CollectionChanged += OnAdditionalDocumentsChangedHandler;
			// The command properties are get-only, so they can only be assigned here. Each pairs
			// an execute method with the enable check defined in its region below.
			CreateAdditionalDocumentCommand = new DelegateCommand<AdditionalDocumentKind?>(OnCreateAdditionalDocumentCommand, CanCreateAdditionalDocumentCommand);
			RemoveAdditionalDocumentCommand = new DelegateCommand<Document>(OnRemoveAdditionalDocumentCommand, CanRemoveAdditionalDocumentCommand);
			MoveUpAdditionalDocumentCommand = new DelegateCommand<Document>(OnMoveUpAdditionalDocumentCommand, CanMoveUpAdditionalDocumentCommand);
			MoveDownAdditionalDocumentCommand = new DelegateCommand<Document>(OnMoveDownAdditionalDocumentCommand, CanMoveDownAdditionalDocumentCommand);
			DisplaySigningXmlFileCommand = new DelegateCommand(OnDisplaySigningXmlFileCommand, CanDisplaySigningXmlFileCommand);
			AddSigningPersonCommand = new DelegateCommand(OnAddSigningPersonCommand, CanAddSigningPersonCommand);
			RemoveSigningPersonCommand = new DelegateCommand<SigningPerson>(OnRemoveSigningPersonCommand, CanRemoveSigningPersonCommand);
			OpenSigningXmlWikiPageCommand = new DelegateCommand(OnOpenLearnHowToSignXmlCommand, CanOpenLearnHowToSignXmlCommand);
			OpenKrsNumbersWikiPageCommand = new DelegateCommand(OnOpenKrsNumbersWikiPageCommand, CanOpenKrsNumbersWikiPageCommand);
			OpenInitRequestXmlWikiPageCommand = new DelegateCommand(OnOpenInitRequestXmlWikiPageCommand, CanOpenInitRequestXmlWikiPageCommand);
			SignSigningXmlCommand = new DelegateCommand(OnSignSigningXmlCommand, CanSignSigningXmlCommand);
			RemoveSigningXmlCommand = new DelegateCommand(OnRemoveSigningXmlCommand, CanRemoveSigningXmlCommand);
			RemoveInitRequestXmlCommand = new DelegateCommand(OnRemoveInitRequestXmlSigningXmlCommand, CanRemoveInitRequestXmlSigningXmlCommand);
			ExportInitRequestXmlCommand = new DelegateCommand(OnExportInitRequestXmlCommand, CanExportInitRequestXmlCommand);
			DisplaySignatureProperties = new DelegateCommand(OnDisplaySignaturePropertiesCommand, CanDisplaySignaturePropertiesCommand);
			ExportFinancialStatementXmlCommand = new DelegateCommand(OnExportFinancialStatementXmlCommand, CanExportFinancialStatementXmlCommand);
			ExportPdfForUsCommand = new DelegateCommand(OnExportPdfForUsCommand, CanExportPdfForUsCommand);
			ImportFinancialStatementXmlCommand = new DelegateCommand(OnImportFinancialStatementXmlCommand, CanImportFinancialStatementXmlCommand);
			ChooseFileWithInitRequestXmlCommand = new DelegateCommand(OnOpenFileDialogCommand, CanOpenFileDialogCommand);
			// The async commands receive a CancellationToken from DelegateAsyncCommand and pass it
			// on to the files manager's web calls.
			SendXmlFileCommand = new DelegateAsyncCommand(OnSendXmlFileCommand, CanSendXmlFileCommand);
			DownloadConfirmationCommand = new DelegateAsyncCommand(OnDownloadConfirmationCommand, CanDownloadConfirmationCommand);
			RefreshKasApiSendingInfoCommand = new DelegateCommand(OnRefreshCommand, CanRefreshCommand);
			RemoveKasApiSendingInfoCommand = new DelegateCommand(OnRemoveKasApiSendingInfoCommand, CanRemoveKasApiSendingInfoCommand);
			DownloadStatusCommand = new DelegateAsyncCommand(OnDownloadStatusCommand, CanDownloadStatusCommand);
			// DownloadUpoCommand reuses the handlers of DownloadConfirmationCommand. Both buttons
			// run the same download and are enabled under the same conditions.
			DownloadUpoCommand = new DelegateAsyncCommand(OnDownloadConfirmationCommand, CanDownloadConfirmationCommand);
			DisplayUpoCommand = new DelegateCommand(OnOpenUpoCommand, CanOpenUpoCommand);
			LagerRefreshCommand = new DelegateCommand(OnLagerRefreshCommand, CanLagerRefreshCommand);
			GoToKasApiLoginPageCommand = new DelegateCommand(OnGoToKasApiLoginPageCommand, CanGoToKasApiLoginPageCommand);
			DisplayResponseParametersCommand = new DelegateAsyncCommand(OnDisplayResponseParameters, CanDisplayResponseParameters);
			GoToKasWebPageCommand = new DelegateCommand(OnGoToWebPage, CanGoToWebPage);

			//Pobranie menadżera plików
			_filesManager = SingletonsStorage.Instance.FilesManager;
			// The manager must be assigned before the refresh call below, which reads the sending
			// state and file paths from it. Its property changes are then forwarded to
			// OnFilesManagerPropertyChanged.
			_filesManager.PropertyChanged += OnFilesManagerPropertyChanged;

			//Inicjalizacja danych sprawozdania finansowego
			OnRefreshCommand(null);
		}

		#endregion

		#region Command OnTextBoxDelegate

		/// <summary>
		/// Toggles the export help message. The string "showHelp" sets ShowExporMessage to true and
		/// "hideHelp" sets it to false. Any other value, including null or a non-string object,
		/// leaves the flag unchanged.
		/// </summary>
		private void OnTextBoxDelegate(object obj)
		{
			if (obj is string showHelp && showHelp == "showHelp")
				ShowExporMessage = true;
			if (obj is string hideHelp && hideHelp == "hideHelp")
				ShowExporMessage = false;
		}

		#endregion

		#region Command ErrorHandler

		private void OnErrorHandler(string obj)
		{
			ErrorHandlingProgramm.ErrorFunctionStandart(obj);
		}

		#endregion

		#region Command CreateAdditionalDocumentCommand

		/// <summary>
		/// Polecenie dodania załącznika.
		/// </summary>
		public DelegateCommand<AdditionalDocumentKind?> CreateAdditionalDocumentCommand { get; }

		/// <summary>
		/// A null kind disables the command, so the view must pass a concrete
		/// AdditionalDocumentKind as the parameter.
		/// </summary>
		private bool CanCreateAdditionalDocumentCommand(AdditionalDocumentKind? o)
		{
			return o != null;
		}

		/// <summary>
		/// The File kind creates a FileDocument. Every other non-null kind falls to the else branch
		/// and creates a LinkDocument.
		/// </summary>
		private void OnCreateAdditionalDocumentCommand(AdditionalDocumentKind? o)
		{
			Document document;

			if (o == AdditionalDocumentKind.File)
				document = new FileDocument();
			else
				document = new LinkDocument();

			// New attachments always go to the end of the list. The move commands are the only way
			// to reorder them.
			AdditionalDocuments.Add(document);
		}

		#endregion

		#region Command RemoveAdditionalDocumentCommand

		/// <summary>
		/// Polecenie usunięcia załącznika.
		/// </summary>
		public DelegateCommand<Document> RemoveAdditionalDocumentCommand { get; }

		private bool CanRemoveAdditionalDocumentCommand(Document o)
		{
			return o != null;
		}

		/// <summary>
		/// Removing a document that is not in the collection makes ObservableCollection.Remove
		/// return false with no change and no notification.
		/// </summary>
		private void OnRemoveAdditionalDocumentCommand(Document o)
		{
			AdditionalDocuments.Remove(o);
		}

		#endregion

		#region Command MoveUpAdditionalDocumentCommand

		/// <summary>
		/// Polecenie przesunięcia załącznika.
		/// </summary>
		public DelegateCommand<Document> MoveUpAdditionalDocumentCommand { get; }

		private bool CanMoveUpAdditionalDocumentCommand(Document o)
		{
			return o != null;
		}

		/// <summary>
		/// Moves the document one place toward the top by swapping it with its neighbour. Example:
		/// in a list of three, the item at index 2 moves to index 1. An item already at index 0
		/// stays put.
		/// </summary>
		private void OnMoveUpAdditionalDocumentCommand(Document o)
		{
			var index = AdditionalDocuments.IndexOf(o);

			if (index == 0)
				return;

			AdditionalDocuments.Move(index, index - 1);

		}

		#endregion

		#region Command MoveDownAdditionalDocumentCommand

		/// <summary>
		/// Polecenie przesunięcia załącznika.
		/// </summary>
		public DelegateCommand<Document> MoveDownAdditionalDocumentCommand { get; }

		private bool CanMoveDownAdditionalDocumentCommand(Document o)
		{
			return o != null;
		}

		/// <summary>
		/// Mirror of the move-up command. With Count 3, the item at index 2 is already last and
		/// returns at once, while the item at index 1 moves to index 2.
		/// </summary>
		private void OnMoveDownAdditionalDocumentCommand(Document o)
		{
			var index = AdditionalDocuments.IndexOf(o);

			if (index == AdditionalDocuments.Count - 1)
				return;

			AdditionalDocuments.Move(index, index + 1);

		}

		#endregion

		#region Command DisplaySigningXmlFileCommand

		/// <summary>
		/// Polecenie wyświetlenia pliku XML podpisu sprawozdania.
		/// </summary>
		public DelegateCommand DisplaySigningXmlFileCommand { get; }

		/// <summary>
		/// Enabled in every sending state except ToWyslania. The same check guards signing the
		/// SigningXml, removing it and removing InitRequestXml.
		/// </summary>
		private bool CanDisplaySigningXmlFileCommand(object o)
		{
			var stanWysylkiSprawozdania = _filesManager.GetCurrentKasApiSendingInfo().StanWysylkiSprawozdania;
			return stanWysylkiSprawozdania != StanWysylkiSprawozdania.ToWyslania;
		}

		/// <summary>
		/// Pending edits are saved first so the selected file reflects its current content.
		/// FirstOrDefault leaves the selection null when no SigningXml file is registered.
		/// </summary>
		private void OnDisplaySigningXmlFileCommand(object o)
		{
			//Forsownie zapis plików przed ich modyfikacją
			_filesManager.SaveChangesInGeneralFinancialStatementFile();
			SelectedGeneralFinancialStatementFile = FinancialStatementGeneralFiles.FirstOrDefault(f => f.FileType == FileKind.SigningXml);
		}

		#endregion

		#region Command AddSigningPersonCommand

		/// <summary>
		/// Polecenie dodania osoby podpisującej.
		/// </summary>
		public DelegateCommand AddSigningPersonCommand { get; }

		private bool CanAddSigningPersonCommand(object o)
		{
			return true;
		}

		/// <summary>
		/// The handler is attached before the person is added so its changes are observed at once.
		/// OnRemoveSigningPersonCommand detaches it again.
		/// </summary>
		private void OnAddSigningPersonCommand(object o)
		{
			var signingPerson = new SigningPerson();
			signingPerson.PropertyChanged += OnPersonSigningHandler;
			SigningInformation.SigningPersons.Add(signingPerson);
		}

		#endregion

		#region Command RemoveSigningPersonCommand

		/// <summary>
		/// Polecenie usunięcia osoby podpisującej.
		/// </summary>
		public DelegateCommand<SigningPerson> RemoveSigningPersonCommand { get; }

		/// <summary>
		/// Persons who have already signed cannot be removed, and a null parameter disables the
		/// command.
		/// </summary>
		private bool CanRemoveSigningPersonCommand(SigningPerson o)
		{
			return o != null && !o.PersonHasSigned;
		}

		private void OnRemoveSigningPersonCommand(SigningPerson o)
		{
			// Detaching the handler before removal keeps the view model from reacting to a person
			// that is no longer in the list.
			o.PropertyChanged -= OnPersonSigningHandler;
			SigningInformation.SigningPersons.Remove(o);
		}

		#endregion

		#region Command OpenSigningXmlWikiPageCommand

		/// <summary>
		/// Polecenia otwierające stronę Wiki dotyczącą podpisywania pliku SigningXml.
		/// </summary>
		public DelegateCommand OpenSigningXmlWikiPageCommand { get; }

		private bool CanOpenLearnHowToSignXmlCommand(object o)
		{
			return true;
		}

		private void OnOpenLearnHowToSignXmlCommand(object o)
		{
			// The three wiki commands differ only in the page fragment passed here. An Error
			// status from the manager is reported through ErrorHandlingProgramm; any other status
			// is ignored.
			var result = _filesManager.DisplayEfsContentWikiPage("Optymalizacja-procesu-przesy%C5%82ania-dokument%C3%B3w-do-KAS/#procedura-do%C5%82%C4%85czania-podpisu-elektronicznego-do-sprawozdania-finansowego");

			if (result.Status.messageStatus.ReportedStatus == StatusInfo.Error)
				ErrorHandlingProgramm.ErrorFunctionStandart(result.Status.messageStatus.ToString());
		}

		#endregion

		#region Command OpenKrsNumbersWikiPageCommand

		/// <summary>
		///     Command opening <see cref="FinancialStatementViewModel" /> KrsNumbers Wiki Page
		/// </summary>
		public DelegateCommand OpenKrsNumbersWikiPageCommand { get; }

		private bool CanOpenKrsNumbersWikiPageCommand(object o)
		{
			return true;
		}

		private void OnOpenKrsNumbersWikiPageCommand(object o)
		{
			// Same pattern as the signing wiki command, pointing at the KRS numbers section.
			var result = _filesManager.DisplayEfsContentWikiPage("Optymalizacja-procesu-przesyłania-dokumentów-do-KAS/#numery-krs");

			if (result.Status.messageStatus.ReportedStatus == StatusInfo.Error)
				ErrorHandlingProgramm.ErrorFunctionStandart(result.Status.messageStatus.ToString());
		}

		#endregion

		#region Command OpenInitRequestXmlWikiPageCommand

		/// <summary>
		/// Polecenia otwierające stronę Wiki dotyczącą ręcznego dodania pliku InitRequestXml.
		/// </summary>
		public DelegateCommand OpenInitRequestXmlWikiPageCommand { get; }

		private bool CanOpenInitRequestXmlWikiPageCommand(object o)
		{
			return true;
		}

		private void OnOpenInitRequestXmlWikiPageCommand(object o)
		{
			// Same pattern again, pointing at the section on adding the InitRequestXml file by
			// hand.
			var result = _filesManager.DisplayEfsContentWikiPage("Optymalizacja-procesu-przesyłania-dokumentów-do-KAS/#ręczne-dodanie-pliku-initrequestxml");

			if (result.Status.messageStatus.ReportedStatus == StatusInfo.Error)
				ErrorHandlingProgramm.ErrorFunctionStandart(result.Status.messageStatus.ToString());
		}

		#endregion

		#region Command SignSigningXmlCommand

		/// <summary>
		/// Polecenie podpisania pliku SigningXml.
		/// </summary>
		public DelegateCommand SignSigningXmlCommand { get; }

		private bool CanSignSigningXmlCommand(object o)
		{
			var stanWysylkiSprawozdania = _filesManager.GetCurrentKasApiSendingInfo().StanWysylkiSprawozdania;
			return stanWysylkiSprawozdania != StanWysylkiSprawozdania.ToWyslania;
		}

		/// <summary>
		/// Signing flow: save edits, load the XML to sign, and fill a SignXmlModel with that
		/// content, a signature-limit check, a callback and a lock rule. The content is written to
		/// a temporary file whose name joins a date, a time and a new GUID, so repeated signings
		/// never collide. The file goes in the business or accountancy-office directory, depending
		/// on TypSprawozdania. The files are locked only while the modal SignWindow is open. If the
		/// model reports a signature, the result is saved and registered as the SigningXml file in
		/// place of the statement document.
		/// </summary>
		private void OnSignSigningXmlCommand(object o)
		{
			//Forsownie zapis plików przed ich modyfikacją
			_filesManager.SaveChangesInGeneralFinancialStatementFile();

			var model = new SignXmlModel();

			//Wczytanie pliku
			var resultImport = _filesManager.LoadXmlFileToSign();

			// A failed load stops before any temporary file is written or any lock is taken, so no
			// cleanup is needed here.
			if (resultImport.Status.messageStatus.ReportedStatus == StatusInfo.Error)
			{
				Error.Show(resultImport.Status.messageStatus.ToString());
				return;
			}

			model.Xml = resultImport.Data;

			//Funkcja do sprawdzania czy nie przekroczono liczby dozwolonych podpisów
			bool FileHasMaxNumberOfSignatures(string x)
			{
				var result = _filesManager.FinancialStatementGenerator.FileHasMaxNumberOfSignatures(x);
				return result;
			}

			// The sign window gets a delegate that asks the statement generator whether the given
			// content already holds the maximum number of signatures. It does not call the
			// generator directly.
			model.FileContentHasMaxNumberOfSignatures = FileHasMaxNumberOfSignatures;

			//Zatwierdzenie podpisu
			model.Callback = xml =>
								{
									// When invoked with the signed file's model, the callback
									// first regenerates the PDF from the statement document XML.
									// It then reloads the XML with all signatures, registers it as
									// SigningXml, releases its file lock and deletes the file
									// named by the callback's argument.
									var fincialStatementDocumentFile = _filesManager.GetFinancialStatementFile(FileKind.FinancialStatementDocumentXml);

									// If PDF generation fails, the callback returns before
									// anything is registered, and the file passed in is left on
									// disk.
									if (!_filesManager.FinancialStatementGenerator.GeneratePdf(fincialStatementDocumentFile.FilePath))
										return;

									//Wczytanie pliku (ze wszystkimi podpisami)
									var result = _filesManager.LoadXmlFileToSign();

									// A load error is shown and stops the callback, so the new
									// file is not registered and the passed file is not deleted.
									if (result.Status.messageStatus.ReportedStatus == StatusInfo.Error)
									{
										Error.Show(result.Status.messageStatus.ToString());
										return;
									}

									//Dodanie nowego pliku do listy plików wygenerowanych
									_filesManager.AddFinancialStatementFile(result.Data.FilePath, Path.GetFileName(result.Data.FilePath), FileKind.SigningXml);

									//Odblokowanie pliku
									FileLocker.Instancja.UnlockFileStream(result.Data.FilePath);

									// The delete only runs when the file exists, so calling the
									// callback with an already removed path does nothing here.
									if (File.Exists(xml.FilePath))
										File.Delete(xml.FilePath);
								};

			//Zablokowanie właściwości dodawania kolejnych podpisów w przypadku podpisywania pliku SigningXml
			model.LockSigningProperties = fileKind => fileKind == FileKind.SigningXml;

			//Ustawienie sciezki do katalogu
			model.InitialDirectory = StaticPathProvider.Instance.GetEFinancialStatementWorkingDirectory();

			//Zajęcie unikalnej nazwy pliku do podpisu
			var fileName = $"EFS_SignFile_{DateTimeNow.Now:yyyyMMdd}_{DateTimeNow.Now:HHmmss}_{Guid.NewGuid()}{WzoryDrukowUstawienia.Ustawienia.PlikXmlRozszerzenie}";

			//Zdefiniowanie nazwy pliku
			if (_filesManager.TypSprawozdania == TypSprawozdania.Biznes)
				model.FilePath = Path.Combine(_filesManager.GetWordReportsDirectoryNameForBusiness(), DocumentConstants.NazwaKataloguEFSDlaBiznesu, fileName);
			else
				model.FilePath = Path.Combine(_filesManager.GetWordReportsDirectoryNameForAccountancyOffice(), DocumentConstants.NazwaKataloguEFSDlaBiura, fileName);

			//Zapisanie pliku do folderu tymczasowego
			var resultSaveTempData = _filesManager.SaveFileFromMemoryToTemporaryFile(model.Xml, model.FilePath);

			// A failed temporary write returns before LockFilesAndDirectory, so the lock and
			// unlock calls below always come in pairs.
			if (resultSaveTempData.Status.messageStatus.ReportedStatus == StatusInfo.Error)
			{
				Error.Show(resultSaveTempData.Status.messageStatus.ToString());
				return;
			}

			//Blokowanie plików
			_filesManager.LockFilesAndDirectory();

			//Otwarcie okna do podpisania pliku xml
			new SignWindow(model).ShowDialog();

			//Odblokowanie plików
			_filesManager.UnLockFilesAndDirectory();

			// ShowDialog blocks until the window closes and the files are unlocked before this
			// check. If nothing was signed, the method ends with no further changes.
			if (model.DocumentHasBeenSigned)
			{
				//Zapisanie pliku
				_filesManager.SaveFilesToTemporaryDirectory();

				//Wczytanie pliku
				var result = _filesManager.LoadXmlFileToSign();

				// The file is loaded again after SaveFilesToTemporaryDirectory, so the registered
				// data matches what was just written.
				if (result.Status.messageStatus.ReportedStatus == StatusInfo.Error)
				{
					Error.Show(result.Status.messageStatus.ToString());
					return;
				}

				//Usunięcie dokumentu wygenerowanego wcześniej
				var usunieciePlikuSprawozdania = _filesManager.RemoveGeneralFinancialStatementFile(FinancialStatementAdvancedGenerator.FinancialStatementDocumentXml);

				// Both Error and ErrorContinue from removing the statement document stop here. In
				// either case, the signed file is not added as SigningXml.
				if (usunieciePlikuSprawozdania.ReportedStatus == StatusInfo.Error || usunieciePlikuSprawozdania.ReportedStatus == StatusInfo.ErrorContinue)
				{
					Error.Show(usunieciePlikuSprawozdania.messageStatus.ToString());
					return;
				}

				//Dodanie nowego pliku do listy plików wygenerowanych
				_filesManager.AddFinancialStatementFile(result.Data.FilePath, Path.GetFileName(result.Data.FilePath), FileKind.SigningXml);

				//Odblokowanie pliku
				FileLocker.Instancja.UnlockFileStream(result.Data.FilePath);
			}
		}

		#endregion

		#region Command RemoveSigningXmlCommand

		/// <summary>
		/// Polecenie usunięcia pliku SigningXml.
		/// </summary>
		public DelegateCommand RemoveSigningXmlCommand { get; }

		private bool CanRemoveSigningXmlCommand(object o)
		{
			var stanWysylkiSprawozdania = _filesManager.GetCurrentKasApiSendingInfo().StanWysylkiSprawozdania;
			return stanWysylkiSprawozdania != StanWysylkiSprawozdania.ToWyslania;
		}

		private void OnRemoveSigningXmlCommand(object o)
		{
			// Only an explicit No cancels. Any other response goes on to save and remove the file.
			var resultInformation = Question.Show(Texts.ElectronicFinancialStatements.QuestionRemoveXml, Window.GetWindow(ViewOwner));

			if (resultInformation.ResponseEnum == ResponseEnum.No)
				return;

			//Forsownie zapis plików przed ich modyfikacją
			_filesManager.SaveChangesInGeneralFinancialStatementFile();

			//Usunięcie dokumentu
			var resultStatus = _filesManager.RemoveGeneralFinancialStatementFile(FinancialStatementAdvancedGenerator.SigningXml);

			// Only the Error status shows a message. ErrorContinue or other statuses end the
			// command with no message.
			if (resultStatus.ReportedStatus == StatusInfo.Error)
				Error.Show(Texts.ElectronicFinancialStatements.RemovingInitRequestXmlFileImpossibleBecauseFileDoesntExists, Window.GetWindow(ViewOwner));
		}

		#endregion

		#region Command RemoveInitRequestXmlCommand

		/// <summary>
		/// Polecenie usunięcia pliku InitRequestXml.
		/// </summary>
		public DelegateCommand RemoveInitRequestXmlCommand { get; }

		private bool CanRemoveInitRequestXmlSigningXmlCommand(object o)
		{
			var stanWysylkiSprawozdania = _filesManager.GetCurrentKasApiSendingInfo().StanWysylkiSprawozdania;
			return stanWysylkiSprawozdania != StanWysylkiSprawozdania.ToWyslania;
		}

		private void OnRemoveInitRequestXmlSigningXmlCommand(object o)
		{
			// Same confirm, save and remove sequence as RemoveSigningXmlCommand, applied to the
			// InitRequestXml file.
			var resultInformation = Question.Show(Texts.ElectronicFinancialStatements.QuestionRemoveInitRequestXml, Window.GetWindow(ViewOwner));

			if (resultInformation.ResponseEnum == ResponseEnum.No)
				return;

			//Forsownie zapis plików przed ich modyfikacją
			_filesManager.SaveChangesInGeneralFinancialStatementFile();

			//Usunięcie dokumentu
			var resultStatus = _filesManager.RemoveGeneralFinancialStatementFile(FinancialStatementAdvancedGenerator.InitRequestXml);

			if (resultStatus.ReportedStatus == StatusInfo.Error)
				Error.Show(Texts.ElectronicFinancialStatements.RemovingInitRequestXmlFileImpossibleBecauseFileDoesntExists, Window.GetWindow(ViewOwner));
		}

		#endregion

		#region Command ExportInitRequestXmlCommand

		/// <summary>
		/// Polecenie eksportu pliku InitRequest.xml.
		/// </summary>
		public DelegateCommand ExportInitRequestXmlCommand { get; }

		private bool CanExportInitRequestXmlCommand(object o)
		{
			return true;
		}

		private void OnExportInitRequestXmlCommand(object o)
		{
			//Forsownie zapis plików przed ich modyfikacją
			_filesManager.SaveChangesInGeneralFinancialStatementFile();

			var saveFileDialog = new System.Windows.Forms.SaveFileDialog
			{
				Filter = $"Plik {ElectronicFinancialStatementSettings.AutoGeneratedPdfFileDescription}|*{ElectronicFinancialStatementSettings.AutoGeneratedPdfFileName}",
				FileName = ElectronicFinancialStatementSettings.AutoGeneratedPdfFileName,
			};

			var result = saveFileDialog.ShowDialog();

			if (result != DialogResult.OK)
				return;

			var destinationFilePath = saveFileDialog.FileName;

			// The configured file name is appended directly when the chosen path does not already
			// end with it. Example: with name N, a typed path C:\out\a becomes C:\out\aN.
			if (!destinationFilePath.EndsWith(ElectronicFinancialStatementSettings.AutoGeneratedPdfFileName))
				destinationFilePath += ElectronicFinancialStatementSettings.AutoGeneratedPdfFileName;

			var resultWriteFile = _filesManager.WritePdfFileToDestinationDirectory(ElectronicFinancialStatementSettings.AutoGeneratedPdfFileName, destinationFilePath);

			// Only the Error result code shows the manager's message and stops. Every other code
			// counts as success and shows the exported message.
			if (resultWriteFile.Code == FilesManagerResultCode.Error)
			{
				Error.Show(resultWriteFile.MessageStatus.Message, Window.GetWindow(ViewOwner));
				return;
			}

			Information.Show(Texts.ElectronicFinancialStatements.PdfForUsHasBeenExported, Window.GetWindow(ViewOwner));
		}

		#endregion

		#region Command ExportFinancialStatementXmlCommand

		/// <summary>
		/// Polecenie eksportu pliku XML sprawozdania finansowego.
		/// </summary>
		public DelegateCommand ExportFinancialStatementXmlCommand { get; }

		private bool CanExportFinancialStatementXmlCommand(object o)
		{
			return true;
		}

		private void OnExportFinancialStatementXmlCommand(object o)
		{
			//Forsownie zapis plików przed ich modyfikacją
			_filesManager.SaveChangesInGeneralFinancialStatementFile();

			// The default name is the API XML file name, and the filter accepts only files with
			// the configured XML extension.
			var saveFileDialog = new System.Windows.Forms.SaveFileDialog
			{
				Filter = $"Plik {Ustawienia.PlikXmlRozszerzenieOpis}|*{Ustawienia.PlikXmlRozszerzenie}",
				FileName = ElectronicFinancialStatementApiFileNames.ElectronicFinancialStatementApiXmlFileName,
			};

			var result = saveFileDialog.ShowDialog();

			if (result != DialogResult.OK)
				return;

			var destinationFilePath = saveFileDialog.FileName;

			// Adds the XML extension when the user typed a name without it. Example: "raport"
			// becomes "raport" followed by the configured extension.
			if (!destinationFilePath.EndsWith(Ustawienia.PlikXmlRozszerzenie))
				destinationFilePath += Ustawienia.PlikXmlRozszerzenie;

			// WriteKasXMLFileToDestinationDirectory looks up the source by the API XML file name
			// and writes it to the chosen destination. A failure comes back as the Error result
			// code checked below.
			var resultWriteFile = _filesManager.WriteKasXMLFileToDestinationDirectory(ElectronicFinancialStatementApiFileNames.ElectronicFinancialStatementApiXmlFileName, destinationFilePath);

			if (resultWriteFile.Code == FilesManagerResultCode.Error)
			{
				Error.Show(resultWriteFile.MessageStatus.Message, Window.GetWindow(ViewOwner));
				return;
			}

			Information.Show(Texts.ElectronicFinancialStatements.XmlFileHasBeenExported, Window.GetWindow(ViewOwner));
		}

		#endregion

		#region Command ExportPdfForUsCommand

		/// <summary>
		/// Polecenie eksportu pliku PDF dla biura.
		/// </summary>
		public DelegateCommand ExportPdfForUsCommand { get; }

		private bool CanExportPdfForUsCommand(object o)
		{
			return true;
		}

		private void OnExportPdfForUsCommand(object o)
		{
			//Forsownie zapis plików przed ich modyfikacją
			_filesManager.SaveChangesInGeneralFinancialStatementFile();

			var saveFileDialog = new System.Windows.Forms.SaveFileDialog
			{
				Filter = $"Plik {ElectronicFinancialStatementSettings.AutoGeneratedPdfFileDescription}|*{ElectronicFinancialStatementSettings.AutoGeneratedPdfFileNameForSzb}",
				FileName = ElectronicFinancialStatementSettings.AutoGeneratedPdfFileNameForSzb,
			};

			var result = saveFileDialog.ShowDialog();

			if (result != DialogResult.OK)
				return;

			var destinationFilePath = saveFileDialog.FileName;

			// The same direct appending rule applies: the Szb file name is added when the chosen
			// path does not end with it.
			if (!destinationFilePath.EndsWith(ElectronicFinancialStatementSettings.AutoGeneratedPdfFileNameForSzb))
				destinationFilePath += ElectronicFinancialStatementSettings.AutoGeneratedPdfFileNameForSzb;

			var resultWriteFile = _filesManager.WritePdfFileToDestinationDirectory(ElectronicFinancialStatementSettings.AutoGeneratedPdfFileNameForSzb, destinationFilePath);

			if (resultWriteFile.Code == FilesManagerResultCode.Error)
			{
				Error.Show(resultWriteFile.MessageStatus.Message, Window.GetWindow(ViewOwner));
				return;
			}

			Information.Show(Texts.ElectronicFinancialStatements.PdfForUsHasBeenExported, Window.GetWindow(ViewOwner));
		}

		#endregion

		#region Command ImportFinancialStatementXmlCommand

		/// <summary>
		/// Polecenie importu pliku XML sprawozdania finansowego.
		/// </summary>
		public DelegateCommand ImportFinancialStatementXmlCommand { get; }

		private bool CanImportFinancialStatementXmlCommand(object o)
		{
			return true;
		}

		private void OnImportFinancialStatementXmlCommand(object o)
		{
			//Forsownie zapis plików przed ich modyfikacją
			_filesManager.SaveChangesInGeneralFinancialStatementFile();

			// Edits are already saved before this question is asked. Only Cancel aborts; both Yes
			// and No continue to the file dialog.
			var resultInformation = Question.Show(Texts.ElectronicFinancialStatements.SaveChangesBeforeExportingFinancialStatementFile, Window.GetWindow(ViewOwner));

			if (resultInformation.ResponseEnum == ResponseEnum.Cancel)
				return;

			var openFileDialog = new System.Windows.Forms.OpenFileDialog
			{
				Filter = $"Plik {Ustawienia.PlikXmlRozszerzenieOpis}|*{Ustawienia.PlikXmlRozszerzenie}",
			};

			var result = openFileDialog.ShowDialog();
			if (result != DialogResult.OK)
				return;

			var sourceFilePath = openFileDialog.FileName;

			// Adds the XML extension when the chosen path lacks it, so the validator and the copy
			// use the same path.
			if (!sourceFilePath.EndsWith(Ustawienia.PlikXmlRozszerzenie))
				sourceFilePath += Ustawienia.PlikXmlRozszerzenie;

			//Wczytanie pliku aby sprawdzić czy istnieje już dwa podpisy
			var existingSignaturesValidator = new ExistingSignaturesValidator();

			// A source that already holds the maximum number of signatures is refused before
			// anything is copied into the working directory.
			if (existingSignaturesValidator.ContainsMaxNumberOfSignaturesValue(sourceFilePath))
			{
				Information.Show(Texts.ElectronicFinancialStatements.ImportingFinancialStatementFileSignatureImpossibleBecauseToManySignaturesInExistingDocument, Window.GetWindow(ViewOwner));
				return;
			}

			// The imported file replaces the statement document at the path of the
			// FinancialStatementDocumentXml file kind.
			var destinationFilePath = _filesManager.GetPathToTheFinancialStatementFile(FileKind.FinancialStatementDocumentXml);
			var resultImport = _filesManager.ImportFinancialStatementFileToWorkingDirectory(sourceFilePath, destinationFilePath);

			//Plik prawdopodobnie nie została skopiowana
			if (resultImport.Status.messageStatus.ReportedStatus == StatusInfo.Error)
			{
				Error.Show(Texts.ElectronicFinancialStatements.ImportingFinancialStatementFileError, Window.GetWindow(ViewOwner));
				return;
			}

			Information.Show(Texts.ElectronicFinancialStatements.ImportingFinancialStatementFileSaveChangesBefore, Window.GetWindow(ViewOwner));
		}

		#endregion

		#region Command DisplaySignaturePropertiesCommand

		/// <summary>
		/// Polecenie wyświetlenia właściwości podpisu sprawozdania.
		/// </summary>
		public DelegateCommand DisplaySignatureProperties { get; }

		private bool CanDisplaySignaturePropertiesCommand(object o)
		{
			return o != null;
		}

		/// <summary>
		/// The parameter is cast to string as the path of the signed file. The enable check rejects
		/// only null, and a non-string object makes the cast throw InvalidCastException.
		/// </summary>
		private void OnDisplaySignaturePropertiesCommand(object o)
		{
			//Funkcja pomocnicza, która zwraca listę właściwości podpisów
			XmlSignatureProperties LocalLoadSignatureProperties(string x) => _filesManager.FinancialStatementGenerator.LoadSignatureProperties(x);

			var model = new DisplaySignaturePropertiesModel();
			// The window gets a delegate that reads signature properties through the statement
			// generator, and calls it with the path set below.
			model.LoadSignatureProperties = LocalLoadSignatureProperties;
			model.Path = (string)o;
			new DisplaySignaturePropertiesWindow(model).ShowDialog();
		}

		#endregion

		#region Command OpenFileDialogCommand

		/// <summary>
		/// Polecenie otwarcia pliku InitRequestXml do wysłania w usłudze WWW.
		/// </summary>
		public DelegateCommand ChooseFileWithInitRequestXmlCommand { get; }

		private bool CanOpenFileDialogCommand(object o)
		{
			return true;
		}

		/// <summary>
		/// When EnableSendingDataToKas is true, the method returns before saving or showing the
		/// dialog.
		/// </summary>
		private void OnOpenFileDialogCommand(object o)
		{
			//W trybie podglądu wyłączenie funkcji wysłania pliku
			if (FinancialStatementAdvancedGenerator.EnableSendingDataToKas)
				return;

			//Forsownie zapis plików przed ich modyfikacją
			_filesManager.SaveChangesInGeneralFinancialStatementFile();

			var openFileDialog = new System.Windows.Forms.OpenFileDialog
			{
				Filter = $"Plik {Ustawienia.PlikXmlRozszerzenieOpis}|*{Ustawienia.PlikXmlRozszerzenie}",
			};

			var result = openFileDialog.ShowDialog();
			if (result != DialogResult.OK)
				return;

			var sourcePath = openFileDialog.FileName;

			// An empty file name from the dialog ends the command with no copy.
			if (String.IsNullOrEmpty(sourcePath))
				return;

			// The chosen file is copied over the InitRequestXml path, and overwrite set to true
			// replaces any existing file. It is then saved to the temporary directory.
			var destinationPath = _filesManager.GetPathToTheFinancialStatementFile(FileKind.InitRequestXml);

			//Skopiowanie pliku
			File.Copy(sourcePath, destinationPath, true);

			//Zapis pliku do katalogu tymczasowego
			_filesManager.SaveFilesToTemporaryDirectory();

			Information.Show(Texts.ElectronicFinancialStatements.ImportingFinancialStatementFileSaveChangesBefore, Window.GetWindow(ViewOwner));
		}

		#endregion

		#region Command SendXmlFileCommand

		/// <summary>
		/// Polecenie wysłania pliku XML do usługi WWW KAS.
		/// </summary>
		public DelegateAsyncCommand SendXmlFileCommand { get; }

		/// <summary>
		/// The reverse of the editing commands' check: sending is possible only in the ToWyslania
		/// state, so sending and editing are never both enabled.
		/// </summary>
		private bool CanSendXmlFileCommand(object o)
		{
			var stanWysylkiSprawozdania = _filesManager.GetCurrentKasApiSendingInfo().StanWysylkiSprawozdania;
			if (stanWysylkiSprawozdania == StanWysylkiSprawozdania.ToWyslania)
				return true;

			return false;
		}

		/// <summary>
		/// Sets FilesLocked and ShowWaitWindow, locks the files and awaits SendInitRequestFile with
		/// the command's token. It then reports a Cancel or Error status, undoes each setup step
		/// and refreshes. An Ok status needs no message, because the refresh picks up the new
		/// sending state.
		/// </summary>
		private async Task OnSendXmlFileCommand(object arg, CancellationToken token)
		{
			//Ustawienie flagi blokady wszystkich plików, pokazania okna oczekiwania oraz zablokowania przycisków walidacji oraz wysyłania pliku
			_filesManager.FilesLocked = true;
			_filesManager.ShowWaitWindow = true;
			// ValidateXmlFileLocker holds ChangeValidateLocker only while the send runs and is set
			// back to null after it.
			ValidateXmlFileLocker = ChangeValidateLocker;
			EnableCancelingOfSendingInitRequestFile = true;

			//Zablokowanie wszystkich plików
			_filesManager.LockFilesAndDirectory();

			//Wysłanie do KAS poprzez serwery ESB za pomocą usług WCF
			var resultDownloadXmlFile = await _filesManager.SendInitRequestFile(token);

			if (resultDownloadXmlFile.Status.messageStatus.ReportedStatus == StatusInfo.Cancel)
			{
				// A callback is registered on the manager's cancel token source. If that token is
				// already cancelled, .NET runs the callback immediately on this thread, so the
				// cancel message is reported right away.
				_filesManager.CancelSendingInitRequestTokenSource.Token.Register(() => ErrorHandlingProgramm.ErrorFunctionStandart(resultDownloadXmlFile.Status.messageStatus.ToString()));

				//Przywrócenie właściwości przycisku wysłania do KAS
				_filesManager.ShowCancelSendingInitRequestButton = false;
			}
			else if (resultDownloadXmlFile.Status.messageStatus.ReportedStatus == StatusInfo.Error)
			{
				// On Error the message box is shown, and the cancel button is hidden just as in
				// the cancel branch.
				Error.Show(resultDownloadXmlFile.Status.messageStatus.ToString());

				//Przywrócenie właściwości przycisku wysłania do KAS
				_filesManager.ShowCancelSendingInitRequestButton = false;
			}

			// Cleanup runs after every status the send returns, in the reverse order of the setup
			// above.
			_filesManager.UnLockFilesAndDirectory();
			_filesManager.FilesLocked = false;
			_filesManager.ShowWaitWindow = false;
			ValidateXmlFileLocker = null;
			OnRefreshCommand();
		}

		#endregion

		#region Command RefreshKasApiSendingInfoCommand

		/// <summary>
		/// Polecenie odświeżenia danych.
		/// </summary>
		public DelegateCommand RefreshKasApiSendingInfoCommand { get; }

		private bool CanRefreshCommand(object o)
		{
			return true;
		}

		/// <summary>
		/// Recomputes the view flags from the current sending state and the files on disk. Example:
		/// in ToWyslania, IsXmlValid is false, EditingXmlFilesEnabled is true and ExportPdfEnabled
		/// is false. In any later state, they are true, false and true. The parameter is optional
		/// so the async commands can call it with no argument.
		/// </summary>
		private void OnRefreshCommand(object o = null)
		{
			// The property name is raised as a string, so bindings to KasApiSendingInfo re-read it
			// on every refresh.
			OnPropertyChanged("KasApiSendingInfo");

			IsXmlValid = _filesManager.GetCurrentKasApiSendingInfo().StanWysylkiSprawozdania != StanWysylkiSprawozdania.ToWyslania;
			// This value is always replaced by the branch below. ExportPdfForUsEnabled depends
			// only on whether the user is a Szb user.
			ExportPdfEnabled = true;
			ExportPdfForUsEnabled = _filesManager.IsSzbUser();

			// ProtocolParametersXmlFileExists is the only input to CanDisplayResponseParameters,
			// so that command follows the file on disk as of the last refresh.
			ConfirmationXmlFileExists = File.Exists(_filesManager.GetFinancialStatementFile(FilesManager.ConfirmationXml).FilePath);
			ProtocolParametersXmlFileExists = File.Exists(_filesManager.GetFinancialStatementFile(FilesManager.ProtocolParametersInformationXml).FilePath);

			if (_filesManager.GetCurrentKasApiSendingInfo().StanWysylkiSprawozdania != StanWysylkiSprawozdania.ToWyslania)
			{
				EditingXmlFilesEnabled = false;
				ExportPdfEnabled = true;
			}
			else
			{
				EditingXmlFilesEnabled = true;
				ExportPdfEnabled = false;
			}
		}

		#endregion

		#region Command RemoveKasApiSendingInfoCommand

		/// <summary>
		/// Polecenie usunięcia danych usługi WWW.
		/// </summary>
		public DelegateCommand RemoveKasApiSendingInfoCommand { get; }

		/// <summary>
		/// With the null-conditional access, a missing sending info compares as not equal to
		/// ToWyslania. So the command is enabled when there is no info at all, as well as in every
		/// state after sending.
		/// </summary>
		private bool CanRemoveKasApiSendingInfoCommand(object o)
		{
			var currentEfsKasApiSendingInfo = GetCurrentEfsKasApiSendingInfo();

			if (currentEfsKasApiSendingInfo?.StanWysylkiSprawozdania != StanWysylkiSprawozdania.ToWyslania)
				return true;

			return false;
		}

		private void OnRemoveKasApiSendingInfoCommand(object o)
		{
			var resultInformation = Question.Show(Texts.ElectronicFinancialStatements.RemoveQuestionInKasApiSendingInfoData, Window.GetWindow(ViewOwner));

			if (resultInformation.ResponseEnum == ResponseEnum.No)
				return;

			//Forsownie zapis plików przed ich modyfikacją
			_filesManager.SaveChangesInGeneralFinancialStatementFile();

			// Runs only after a non-No answer, and after pending edits are saved.
			ResetCurrentEfsKasApiSendingInfo();
		}

		#endregion

		#region Command DisplayUpoCommand

		/// <summary>
		/// Polecenie wyświetlenia pliku UPO.
		/// </summary>
		public DelegateCommand DisplayUpoCommand { get; }

		/// <summary>
		/// Needs both a UPO file on disk and a state other than ToWyslania.
		/// </summary>
		private bool CanOpenUpoCommand(object o)
		{
			var result = _filesManager.UpoFileExists();
			if (result && _filesManager.GetCurrentKasApiSendingInfo().StanWysylkiSprawozdania != StanWysylkiSprawozdania.ToWyslania)
				return true;

			return false;
		}

		private void OnOpenUpoCommand(object o)
		{
			var result = _filesManager.GetUpoFile();

			// A null file result ends the command without opening a viewer.
			if (result == null)
				return;

			_filesManager.File.View(result.FilePath, true);
		}

		#endregion

		#region Command DownloadConfirmationCommand

		/// <summary>
		/// Polecenie pobrania pliku UPO.
		/// </summary>
		public DelegateAsyncCommand DownloadConfirmationCommand { get; }

		/// <summary>
		/// Enabled only in the WyslanoPlikStatus state, once the XML file has been sent and while
		/// no UPO exists. After a successful download, the UPO check turns it off.
		/// </summary>
		private bool CanDownloadConfirmationCommand(object o)
		{
			return _filesManager.GetCurrentKasApiSendingInfo().StanWysylkiSprawozdania == StanWysylkiSprawozdania.WyslanoPlikStatus && _filesManager.IsXmlFileSent() && !_filesManager.UpoFileExists();
		}

		/// <summary>
		/// Uses the stored IdentifierWebService to request the UPO. On success it saves the
		/// returned content through FileUpo, then unlocks, clears the flags and refreshes.
		/// </summary>
		private async Task OnDownloadConfirmationCommand(object args, CancellationToken token)
		{
			//Ustawienie blokowania plików
			_filesManager.FilesLocked = true;
			_filesManager.ShowWaitWindow = true;

			//Blokowanie plików
			_filesManager.LockFilesAndDirectory();

			//Pobranie pliku UPO z KAS
			var resultDownloadXmlFile = await _filesManager.RequestConfirmationFile(_filesManager.GetCurrentKasApiSendingInfo().IdentifierWebService, token);

			// Any status other than Ok, including Cancel and ErrorContinue, is shown as an error,
			// and nothing is saved.
			if (resultDownloadXmlFile.Status.messageStatus.ReportedStatus != StatusInfo.Ok)
				Error.Show(resultDownloadXmlFile.Status.messageStatus.ToString());
			else
			{
				_filesManager.FileUpo.SaveFileFromMemoryToTemporaryDirectory(resultDownloadXmlFile.Data.Base64Content);
				Information.Show(Texts.ElectronicFinancialStatements.ProcedureOfDownloadingUpoForElectronicFinancialStatementFileHasBeenFinished, Window.GetWindow(ViewOwner));
			}

			_filesManager.UnLockFilesAndDirectory();

			_filesManager.FilesLocked = false;
			_filesManager.ShowWaitWindow = false;

			//Odświeżenie danych
			OnRefreshCommand(null);
		}

		#endregion

		#region Command DownloadStatusCommand

		/// <summary>
		/// Polecenie pobrania pliku Status.
		/// </summary>
		public DelegateAsyncCommand DownloadStatusCommand { get; }

		/// <summary>
		/// Enabled only in the WyslanoPlik state and once the XML file is sent. A successful status
		/// moves the state to WyslanoPlikStatus, which turns this command off and makes the UPO
		/// download possible.
		/// </summary>
		private bool CanDownloadStatusCommand(object o)
		{
			return _filesManager.GetCurrentKasApiSendingInfo().StanWysylkiSprawozdania == StanWysylkiSprawozdania.WyslanoPlik && _filesManager.IsXmlFileSent();
		}

		/// <summary>
		/// Downloads the status file and sets SendingStatus from its outcome. A Success status
		/// advances the stored sending state. On every path except the early error return, it
		/// unlocks, refreshes and opens the StatusXml file in the viewer.
		/// </summary>
		private async Task OnDownloadStatusCommand(object args, CancellationToken token)
		{
			//Ustawienie blokowania plików
			_filesManager.FilesLocked = true;
			_filesManager.ShowWaitWindow = true;

			//Blokowanie plików
			_filesManager.LockFilesAndDirectory();

			var statusResponseXml = await DownloadStatusInfoXmlFile();

			// Both buttons are turned off before the outcome is known. The branches below never
			// turn them back on, though the refresh at the end recomputes ExportPdfEnabled.
			EnableConfirmationStatusButton = false;
			ExportPdfEnabled = false;

			if (statusResponseXml != null)
			{
				//Obsługa błędów
				if (statusResponseXml.Status.messageStatus.ReportedStatus == StatusInfo.Error)
				{
					// The error path clears the locks and flags itself and returns early. It skips
					// the refresh and does not open the status file.
					ErrorHandlingProgramm.ErrorFunctionStandart(statusResponseXml.Status.messageStatus.ToString());
					SendingStatus = "Nie ma... lub dopiero za moment - ponów próbę za minutę lub dwie.";
					_filesManager.UnLockFilesAndDirectory();
					_filesManager.FilesLocked = false;
					_filesManager.ShowWaitWindow = false;
					return;
				}

				// Success writes WyslanoPlikStatus straight into the current sending info object,
				// and the refresh later in this method reads it back.
				if (statusResponseXml.Data.SendStatus == SendStatus.Success)
				{
					_filesManager.GetCurrentKasApiSendingInfo().StanWysylkiSprawozdania = StanWysylkiSprawozdania.WyslanoPlikStatus;
					SendingStatus = Texts.ElectronicFinancialStatements.ConfirmationXmlAllDataAreAvailableForUpoFile;
					ShowStatusWithDocumentsCount(statusResponseXml);
				}
				else if (statusResponseXml.Data.SendStatus == SendStatus.Error)
				{
					ErrorHandlingProgramm.ErrorFunctionStandart(Texts.ElectronicFinancialStatements.ConfirmationXmlFileInStatusShowsErrors);
					// On a send error, the user gets the fixed error text, while SendingStatus
					// shows the service's own message.
					SendingStatus = statusResponseXml.Status.messageStatus.ToString();
				}
				else
				{
					// For any other status, a non-empty element list means partial results that
					// can be shown with document counts. An empty list means the ministry has not
					// processed the file yet.
					if (statusResponseXml.Data.FileNameList.ElementInformationList.Count > 0)
					{
						ShowStatusWithDocumentsCount(statusResponseXml);
						EnableConfirmationStatusButton = false;
						ExportPdfEnabled = false;
					}
					else
					{
						SendingStatus = Texts.ElectronicFinancialStatements.ConfirmationXmlFileIsNoYetProcessedByMf;
						EnableConfirmationStatusButton = false;
						ExportPdfEnabled = false;
					}
				}
			}
			else
			{
				// A null result is treated like a file not yet processed, and the user is asked to
				// try later.
				ErrorHandlingProgramm.ErrorFunctionStandart(Texts.ElectronicFinancialStatements.ConfirmationXmlFileIsNoYetProcessedByMf);
				SendingStatus = Texts.ElectronicFinancialStatements.StatusXmlFileIsNullTryAgainLater;
			}

			_filesManager.UnLockFilesAndDirectory();

			_filesManager.FilesLocked = false;
			_filesManager.ShowWaitWindow = false;

			//Odświeżenie danych
			OnRefreshCommand(null);

			// The status file is opened even after the null and non-success branches, using the
			// path registered for StatusXml.
			_filesManager.File.View(_filesManager.GetFinancialStatementFile(FilesManager.StatusXml).FilePath, true);
		}

		#endregion

		#region Command LagerRefreshCommand

		/// <summary>
		/// Polecenie odczytania danych ze strony WWW bramki USLUGI DLA BIZNESU w aplikacji Lager.
		/// </summary>
		public DelegateCommand LagerRefreshCommand { get; }

		private bool CanLagerRefreshCommand(object o)
		{
			return true;
		}

		private void OnLagerRefreshCommand(object args)
		{
			// Opens the business gateway web page through the files manager.
			_filesManager.DisplayFinancialStatementWebPageForBusinessSendEnvelope();
		}

		#endregion

		#region Command GoToKasApiLoginPageCommand

		/// <summary>
		/// Polecenie przejścia do strony logowania w usłudze WWW KAS.
		/// </summary>
		public DelegateCommand GoToKasApiLoginPageCommand { get; }

		private bool CanGoToKasApiLoginPageCommand(object o)
		{
			return true;
		}

		private void OnGoToKasApiLoginPageCommand(object args)
		{
			// Opens the KAS login page through the files manager.
			_filesManager.DisplayFinancialStatementElectronicAccessKasWebPage();
		}

		#endregion

		#region Command DisplayResponseParametersCommand

		/// <summary>
		/// Polecenie wyświetlenia informacji z szczegółowymi parametrami z pliku ProtocolParametersInformation.xml.
		/// </summary>
		public DelegateAsyncCommand DisplayResponseParametersCommand { get; }

		/// <summary>
		/// Reads the flag set by the last OnRefreshCommand, not the file system, so it can lag
		/// behind file changes until the next refresh.
		/// </summary>
		private bool CanDisplayResponseParameters(object arg)
		{
			return ProtocolParametersXmlFileExists;
		}

		private async Task OnDisplayResponseParameters(object arg, CancellationToken token)
		{
			//Ustawienie flagi blokady wszystkich plików, pokazania okna oczekiwania oraz zablokowania przycisków walidacji oraz wysyłania pliku
			_filesManager.FilesLocked = true;
			_filesManager.ShowWaitWindow = true;

			//Zablokowanie wszystkich plików
			_filesManager.LockFilesAndDirectory();

			//Request
			var resultRequestProtocolParams = await _filesManager.RequestProtocolFile(_filesManager.GetCurrentKasApiSendingInfo().IdentifierWebService, token);

			// Error shows a message box, Cancel registers the report on the manager's cancel
			// token, and ErrorContinue shows an information box. Ok and any other status fall
			// through with no message.
			switch (resultRequestProtocolParams.Status.messageStatus.ReportedStatus)
			{
				case StatusInfo.Error:
					Error.Show(resultRequestProtocolParams.Status.messageStatus.ToString());
					break;

				case StatusInfo.Cancel:
					_filesManager.CancelSendingInitRequestTokenSource.Token.Register(() => ErrorHandlingProgramm.ErrorFunctionStandart(resultRequestProtocolParams.Status.messageStatus.ToString()));
					break;

				case StatusInfo.ErrorContinue:
					Information.Show(resultRequestProtocolParams.Status.messageStatus.ToString());
					break;
			}

			_filesManager.UnLockFilesAndDirectory();
			_filesManager.FilesLocked = false;
			_filesManager.ShowWaitWindow = false;
			OnRefreshCommand();

			// After cleanup and refresh, the file path carried in the result's Data is opened in
			// the viewer for every status.
			_filesManager.File.View(resultRequestProtocolParams.Data.FilePath, true);
		}

		#endregion

		#region Command GoToWebPageCommand

		/// <summary>
		/// Polecenie przejścia na strony powiązane z usługami WWW.
		/// </summary>
		public DelegateCommand GoToKasWebPageCommand { get; }

		private bool CanGoToWebPage(object o)
		{
			return true;
		}

		private void OnGoToWebPage(object args)
		{
			// Only a WebPagesAddress matching one of the three cases opens a page, each prefixed
			// with https by AddHttpsPrefix. Any other value or type is ignored.
			switch (args)
			{
				case WebPagesAddress wpa when wpa == WebPagesAddress.ConfirmationXmlDescription:
					_filesManager.DisplayWebPage(WwwConstants.StronaOpisuFormatuPlikuXmlPotwierdzajacegoDzialaniaEfsWKas.AddHttpsPrefix());
					break;

				case WebPagesAddress wpa when wpa == WebPagesAddress.ServiceAddressDescription:
					_filesManager.DisplayWebPage(WwwConstants.StronaOpisuAdresowUslugWWWZWzorowEnvelope.AddHttpsPrefix());
					break;

				case WebPagesAddress wpa when wpa == WebPagesAddress.SigningAndVerifyingCertificatePage:
					_filesManager.DisplayWebPage(WwwConstants.StronaPodpisywaniaEfs.AddHttpsPrefix());
					break;
			}
		}

		#endregion
	}
}
