/*
 * Handles the import and export actions of the financial statement view: exporting the statement
 * XML through a save dialog, removing the init request XML after confirmation, and importing
 * signatures from an external XML into either the statement or the init request file. Both imports
 * share one pipeline that reads, checks, merges and size-checks signatures, then replaces the
 * stored file through _filesManager. They differ only in the size validator passed in and in how
 * the view is refreshed afterwards. The predicates here block the actions while status checking
 * and UPO download, or KAS package sending, are in progress, and the import and export paths also
 * refuse to run while there are unsaved changes.
 */
namespace ElectronicFinancialStatements.ViewModels
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.IO;
	using System.Linq;
	using System.Runtime.CompilerServices;
	using System.Windows;

	using DrukProject.ElectronicFinancialStatements.FilesInfo;
	using DrukProject.ElectronicFinancialStatements.FilesInfo.Enums;
	using DrukProject.Entities.Package;

	using ElectronicFinancialStatements.Helpers;
	using ElectronicFinancialStatements.Signing;

	using ExceptionExtensionProject;
	using Nordazo.XmlTools.Signatures;

	using StatusOperacji;

	using WPFMessages;
	using WPFMessages.Entities;

	using Error = WPFMessages.Error;
	using FinancialStatementFile = DrukProject.ElectronicFinancialStatements.FilesInfo.FinancialStatementFile;

	public partial class FinancialStatementViewModel : INotifyPropertyChanged
	{
		#region Private Methods

		/// <summary>
		/// Runs in a fixed order: validation first, then a Yes/No confirmation, then removal of the
		/// init request file. A refusal at either of the first two steps ends the method without
		/// touching any file.
		/// </summary>
		private void ExecuteInitRequestFileOperation()
		{
			Status status = ValidateBeforeRemoveInitRequestFile();

			if (status.Success == false)
			{
				Error.Show(status.Message, ParentWindow);
				return;
			}

			Response response = Question.Show(Texts.ElectronicFinancialStatements.QuestionRemoveInitRequestXml, ParentWindow);

			if (response.ResponseEnum != WPFMessages.Enums.ResponseEnum.Yes)
			{
				return;
			}

			FinancialStatementFile initRequestFile = _filesManager.GetFinancialStatementFile(FileKind.INIT_REQUEST_XML_FILE);

			Status operationStatus = _filesManager.RemoveGeneralFinancialStatementFile(initRequestFile);
			if (operationStatus.Success == false)
			{
				WPFMessages.Error.Show(operationStatus.Message, operationStatus.Details, ParentWindow);
			}

			// The view is reloaded after a failed removal as well, once the error has been shown.
			GetXmlAndDisplayContent(false);
		}

		/// <summary>
		/// Returns true only after the file is copied; a cancelled dialog or a blank chosen name
		/// returns false. An exception from File.Copy passes to the caller, and the finally block
		/// still disposes the dialog.
		/// </summary>
		private bool SaveFile(string sourceFilePath, string defaultFileName)
		{
			bool fileSaved = false;

			System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			try
			{
				// The filter is built from the localized label, two fixed strings and the XML
				// extension, which appears twice.
				saveFileDialog.Filter = Texts.Common.XmlFiles + hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(4000) + WzoryDrukowUstawienia.Ustawienia.PlikXmlRozszerzenie + hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(4012) + WzoryDrukowUstawienia.Ustawienia.PlikXmlRozszerzenie;

				saveFileDialog.CheckPathExists = true;
				saveFileDialog.FileName        = defaultFileName;

				string filePath = string.Empty;

				if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK && !string.IsNullOrWhiteSpace(saveFileDialog.FileName))
				{
					filePath = saveFileDialog.FileName;
				}

				if (string.IsNullOrEmpty(filePath))
				{
					return fileSaved;
				}

				// The overwrite flag is true, so an existing file at the chosen path is replaced.
				File.Copy(sourceFilePath, filePath, true);

				fileSaved = true;
			}
			finally
			{
				saveFileDialog?.Dispose();
			}

			return fileSaved;
		}

		/// <summary>
		/// True only when the statement XML exists and neither status checking nor KAS package
		/// sending is running.
		/// </summary>
		private bool CanExportFinancialStatementXmlToFile()
		{
			if (FinancialStatementXmlFileExists && CheckingStatusAndGettingUpoIsInProgress == false)
			{
				return !SendingKasPackageIsInProgress;
			}

			return false;
		}

		private void ExportFinancialStatementXmlToFile()
		{
			// The file copied is the one stored on disk, so unsaved edits must be saved first or
			// they would be missing from the export.
			if (ThereAreChangesToSave)
			{
				Error.Show(Texts.ElectronicFinancialStatements.SaveChangesBeforeExportingFinancialStatementFile, ParentWindow);
				return;
			}

			if (SaveFile(_filesManager.GetPathToTheFinancialStatementFile(FileKind.FINANCIAL_STATEMENT_XML_FILE), WzoryDrukowUstawienia.ElectronicFinancialStatementApiFileNames.ElectronicFinancialStatementApiXmlFileName))
			{
				WPFMessages.Information.Show(Texts.ElectronicFinancialStatements.XmlFileHasBeenExported, ParentWindow);
			}
		}

		/// <summary>
		/// Gives the same result as
		/// ContinueIfThereAreChangesRegardingImportExportFinancialStatement and
		/// CanImportInitRequestFileFromFile: allowed only while neither background operation runs.
		/// </summary>
		private bool CheckIfTheGenerationOfTheFileIsAllowed()
		{
			if (CheckingStatusAndGettingUpoIsInProgress)
			{
				return false;
			}

			if (SendingKasPackageIsInProgress)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Despite its name, it only calls GeneratePdf with an empty string and false. On a true
		/// result it updates the database record with a null id and the text from
		/// r4wTF5NXHGDpJ1mRKVt.
		/// </summary>
		private void CheckFinancialStatementFileSizeBeforeGeneratingFromInitRequestFileBeforeSave()
		{
			if (_financialStatementAdvancedGenerator.GeneratePdf(string.Empty, false))
			{
				DocumentUpdateDatabase(default(int?), (string)r4wTF5NXHGDpJ1mRKVt());
				return;
			}
		}

		/// <summary>
		/// The reference number is checked first, so when the statement was already sent that
		/// message wins, even if an init request file also exists.
		/// </summary>
		private Status CanImportFinancialStatementFile()
		{
			Status status = new Status(true);

			if (KasApiReferenceNumberExists)
			{
				status.Success = false;
				status.Message = Texts.ElectronicFinancialStatements.ImportingFinancialStatementIsImpossibleBecauseItsAlreadySend;
			}
			else if (System.IO.File.Exists(_filesManager.GetPathToTheFinancialStatementFile(FileKind.INIT_REQUEST_XML_FILE)))
			{
				status.Success = false;
				status.Message = Texts.ElectronicFinancialStatements.ImportingFinancialStatementIsImpossibleBecauseInitRequestFileExists;
			}

			return status;
		}

		private bool ContinueIfThereAreChangesRegardingImportExportFinancialStatement()
		{
			return !CheckingStatusAndGettingUpoIsInProgress && !SendingKasPackageIsInProgress;
		}

		/// <summary>
		/// Checks run from cheapest to costliest: import rules, unsaved changes, then whether the
		/// stored file already holds the maximum number of signatures. Only then is the source file
		/// chosen.
		/// </summary>
		private void ImportSignature()
		{
			Status status = CanImportFinancialStatementFile();

			if (status.Success == false)
			{
				Error.Show(status.Message, ParentWindow);
				return;
			}

			if (ThereAreChangesToSave)
			{
				Error.Show(Texts.ElectronicFinancialStatements.ImportingFinancialStatementFileSaveChangesBefore, ParentWindow);
				return;
			}

			FinancialStatementFile financialStatementFile = _filesManager.GetFinancialStatementFile(FileKind.FINANCIAL_STATEMENT_XML_FILE);

			if (_financialStatementAdvancedGenerator.FileHasMaxNumberOfSignatures(_filesManager.GetPathToTheFinancialStatementFile(financialStatementFile)))
			{
				Error.Show(Texts.ElectronicFinancialStatements.ImportingFinancialStatementFileSignatureImpossibleBecauseToManySignaturesInExistingDocument, ParentWindow);
				return;
			}

			Status importStatus;
			string signatureFilePath = GetPathToFileToLoad(financialStatementFile, out importStatus);

			// Merging happens only when the status is successful, the path is non-blank and the
			// file exists. Otherwise the branch below decides whether to report an error.
			if (importStatus.Success && !string.IsNullOrWhiteSpace(signatureFilePath) && File.Exists(signatureFilePath))
			{
				importStatus = AttachSignaturesFromFile(financialStatementFile, signatureFilePath, _financialStatementFileSizeValidator);
				if (importStatus.Success == false)
				{
					WPFMessages.Error.Show(Texts.ElectronicFinancialStatements.ImportingFinancialStatementFileError, importStatus.Message, ParentWindow);
					return;
				}

				// The stored-file information is updated before the success message, and the
				// signature list is reloaded after it.
				_filesManager.UpdateInformationAboutSignedXmlFile(financialStatementFile);
				WPFMessages.Information.Show(Texts.ElectronicFinancialStatements.ImportingFinancialStatementXmlFileSuccess, ParentWindow);
				UpdateFinancialSignatures();
				return;
			}

			// A blank path ends the method without any message; a non-blank path that failed shows
			// the status text.
			if (!string.IsNullOrWhiteSpace(signatureFilePath))
			{
				WPFMessages.Error.Show(Texts.ElectronicFinancialStatements.ImportingFinancialStatementFileError, importStatus.Message, ParentWindow);
			}
		}

		/// <summary>
		/// Each step replaces status with its own result and returns at the first failure, so the
		/// caller gets the first failing check's message. On full success it gets the result of the
		/// file replacement. Any exception becomes a failed status whose Details hold the exception
		/// information.
		/// </summary>
		private Status AttachSignaturesFromFile(FinancialStatementFile financialStatementFile, string signatureFilePath, IFinancialStatementFileSizeValidator financialStatementFileValidator)
		{
			Status status = new Status(true);

			try
			{
				string financialStatementXfsFilePath = _filesManager.GetPathToTheFinancialStatementFile(financialStatementFile);

				SignerXadesEnveloped signerXadesEnveloped = new SignerXadesEnveloped();

				#region Veryfying sign file correctness

				List<string> signaturesToImport;

				// The signatures read from the chosen file must validate against the stored
				// document before the existing ones are read.
				status = signerXadesEnveloped.GetSignaturesFromXmlDocument(signatureFilePath, out signaturesToImport);
				if (status.Success == false)
				{
					return status;
				}

				string validationDetails;

				status = signerXadesEnveloped.ValidateSignatures(financialStatementXfsFilePath, signaturesToImport, out validationDetails);
				if (status.Success == false)
				{
					return status;
				}

				List<string> allListedSignaturesInXmlFileOutPut;

				status = signerXadesEnveloped.GetSignaturesFromXmlDocument(financialStatementXfsFilePath, out allListedSignaturesInXmlFileOutPut);
				if (status.Success == false)
				{
					return status;
				}

				// Only signatures not already in the stored file are kept; a null or empty result
				// fails with NoNewSignaturesToImport.
				IEnumerable<string> newSignatures = _xmlSignaturesManager.GetNewSignatures(allListedSignaturesInXmlFileOutPut, signaturesToImport);
				if (newSignatures == null || !newSignatures.Any())
				{
					status.Success = false;
					status.Message = Texts.ElectronicFinancialStatements.NoNewSignaturesToImport;
					return status;
				}

				status = _financialStatementAdvancedGenerator.CheckIfSignaturesContainsReferenceTransformWithUnhandledAlgorithm(newSignatures);
				if (status.Success == false)
				{
					return status;
				}

				// A null list counts as 0. For example, 2 existing and 3 new signatures are
				// checked as (2, 3) against the generator's limit.
				int allSignaturesCount = allListedSignaturesInXmlFileOutPut?.Count ?? 0;
				int newSignaturesCount = newSignatures.Count();

				if (_financialStatementAdvancedGenerator.FileWillHaveToManySignatures(allSignaturesCount, newSignaturesCount))
				{
					status.Success = false;
					status.Message = Texts.ElectronicFinancialStatements.CanNotImportXmlDocumentSignatureBecauseToManySignatures;
					return status;
				}

				// Every new signature must use the configured required signature algorithm.
				status = signerXadesEnveloped.CheckIfSignaturesHaveCorrectSignatureMethod(newSignatures, WzoryDrukowUstawienia.ElectronicFinancialStatementSettings.RequiredXmlSignatureAlgorithmUrl);
				if (status.Success == false)
				{
					return status;
				}

				#endregion

				string signedDocument;

				// The signed XML is built in memory, so the size check below runs before anything
				// is written to disk.
				status = signerXadesEnveloped.AttachSignatures(financialStatementXfsFilePath, newSignatures, out signedDocument);
				if (status.Success == false)
				{
					return status;
				}

				// The validator is supplied by the caller: the statement validator for statement
				// imports and the additional-document validator for init request imports.
				status = financialStatementFileValidator.CheckFinancialStatementXmlContentMaxSize(signedDocument);
				if (status.Success == false)
				{
					return status;
				}

				// A new GUID folder under the temporary path keeps the signed copy apart from
				// other files that share the same stored name.
				string directoryWithFilesPath = Path.Combine(GetTemporaryDirectoryPath(), Guid.NewGuid().ToString());

				if (CheckIfDirectoryExists(directoryWithFilesPath))
				{
					return status;
				}

				Directory.CreateDirectory(directoryWithFilesPath);

				string signedFilePath = Path.Combine(directoryWithFilesPath, financialStatementFile.File.StoredFileName);

				WriteTextToFile(signedFilePath, signedDocument);

				// The replacement result becomes the returned status.
				status = _filesManager.ReplaceGeneralFinancialStatementXmlFile(financialStatementFile, signedFilePath);

				// Cleanup errors are swallowed so they cannot override the replacement result or
				// reach the outer catch.
				try
				{
					DeleteDirectoryAtPath(directoryWithFilesPath);
				}
				catch
				{
				}
			}
			catch (Exception ex)
			{
				status.Success = false;
				status.Message = hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(4024);
				status.Details = ExceptionExtensionProject.ExceptionExtension.ErrorInfo(ex);
			}

			return status;
		}

		/// <summary>
		/// Only an existing KAS reference number blocks this import; an existing init request file
		/// does not.
		/// </summary>
		private Status CanImportInitRequestFile()
		{
			Status status = new Status(true);

			if (KasApiReferenceNumberExists)
			{
				status.Success = false;
				status.Message = Texts.ElectronicFinancialStatements.ImportingInitRequestIsImpossibleBecauseItsAlreadySend;
			}

			return status;
		}

		private bool CanImportInitRequestFileFromFile()
		{
			bool func = !SendingKasPackageIsInProgress;
			if (!CheckingStatusAndGettingUpoIsInProgress)
			{
				return func;
			}

			return false;
		}

		/// <summary>
		/// Follows the same steps as ImportSignature, but works on the init request file and takes
		/// its texts from helper methods.
		/// </summary>
		private void ImportInitRequestFileFromFile()
		{
			Status status = CanImportInitRequestFile();

			if (status.Success == false)
			{
				Error.Show(status.Message, ParentWindow);
				return;
			}

			if (ThereAreChangesToSave)
			{
				WPFMessages.Error.Show(GetImportingInitRequestFileSaveChangesBeforeText(), ParentWindow);
				return;
			}

			FinancialStatementFile initRequestFile = _filesManager.GetFinancialStatementFile(FileKind.INIT_REQUEST_XML_FILE);

			if (_financialStatementAdvancedGenerator.FileHasMaxNumberOfSignatures(_filesManager.GetPathToTheFinancialStatementFile(initRequestFile)))
			{
				Error.Show(GetImportingInitRequestSignatureImpossibleText(), ParentWindow);
				return;
			}

			Status importStatus;
			string signatureFilePath = GetPathToFileToLoad(initRequestFile, out importStatus);

			if (importStatus.Success && !string.IsNullOrWhiteSpace(signatureFilePath) && File.Exists(signatureFilePath))
			{
				// Uses _additionalDocumentFileSizeValidator, so the signed init request is held to
				// that validator's size limit.
				importStatus = AttachSignaturesFromFile(initRequestFile, signatureFilePath, _additionalDocumentFileSizeValidator);
				if (importStatus.Success == false)
				{
					WPFMessages.Error.Show(Texts.ElectronicFinancialStatements.ImportingInitRequestFileError, importStatus.Message, ParentWindow);
					return;
				}

				// Afterwards the whole XML view is reloaded, rather than only the signature list
				// as in ImportSignature.
				UpdateSignedXmlFileInformation(_filesManager, initRequestFile);
				WPFMessages.Information.Show(Texts.ElectronicFinancialStatements.ImportingInitRequestFileSuccess, ParentWindow);
				GetXmlAndDisplayContent(false);
				return;
			}

			if (!string.IsNullOrWhiteSpace(signatureFilePath))
			{
				WPFMessages.Error.Show(Texts.ElectronicFinancialStatements.ImportingInitRequestFileError, importStatus.Message, ParentWindow);
			}
		}

		#endregion

		/// <summary>
		/// A hidden string of this piece (the status text recorded for the document): it decodes nothing
		/// and gives a placeholder made from its name.
		/// </summary>
		private static object r4wTF5NXHGDpJ1mRKVt()
		{
			return "#" + nameof(r4wTF5NXHGDpJ1mRKVt);
		}
	}
}
