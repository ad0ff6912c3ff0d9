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
		/// Validates the init request before the user confirms, then acts on the confirmation.
		/// Stops on the first failed check, so a cancelled dialog leaves the package unchanged.
		/// </summary>
		private void ExecuteInitRequestFileOperation()
		{
			Status status = qsOZaVD7n();

			if (status.Success == false)
			{
				Teol9qNjLCnpDh6TJXx(status.Message, ParentWindow);
				return;
			}

			Response response = (Response)pBye7iNTPEgPUlWZhDp(xg8ql0NEiEh6nPIYt95(), ParentWindow);

			if (response.ResponseEnum != WPFMessages.Enums.ResponseEnum.OK)
			{
				return;
			}

			// The init request is fetched only after the user has answered OK. An earlier cancel
			// never reaches the file operation.
			FinancialStatementFile initRequestFile = QNYhfeS2Yh.GetFinancialStatementFile(FileKind.InitRequestFile);

			Status operationStatus = mFbQtuN6TC5VoYTYlHu(QNYhfeS2Yh, initRequestFile);
			if (operationStatus.Success == false)
			{
				WPFMessages.Error.Show(operationStatus.Message, operationStatus.Details, ParentWindow);
			}

			// Runs even when the operation failed and the error was shown, so the view always
			// refreshes after a confirmed attempt.
			TWeYOdjJyQ(false);
		}

		/// <summary>
		/// Copies an existing file to a path the user chooses. Returns true only when the copy
		/// finished. Cancelling the dialog or rejecting the chosen name returns false without
		/// copying.
		/// </summary>
		private bool SaveFile(string sourceFilePath, string defaultFileName)
		{
			bool fCfngTyhA = false;

			System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			try
			{
				saveFileDialog.Filter = Texts.Common.XmlFiles + hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(4000) + (string)WnqIZGNpl8xvf2QU4WX() + hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(4012) + (string)WnqIZGNpl8xvf2QU4WX();

				saveFileDialog.CheckPathExists = true;
				saveFileDialog.FileName        = defaultFileName;

				string filePath = string.Empty;

				// A name rejected by the check leaves filePath empty, which is handled the same
				// way as cancelling the dialog.
				if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK && !xVnGM6NkBXvd4yBDvMN(saveFileDialog.FileName))
				{
					filePath = saveFileDialog.FileName;
				}

				if (string.IsNullOrEmpty(filePath))
				{
					return fCfngTyhA;
				}

				// Overwrites any file already at the target. The dialog has already let the user
				// pick that path.
				File.Copy(sourceFilePath, filePath, true);

				fCfngTyhA = true;
			}
			finally
			{
				// The dialog is disposed on every path, including the early return and a failed
				// copy.
				saveFileDialog?.Dispose();
			}

			return fCfngTyhA;
		}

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
			// Unsaved edits block the export, so the exported file always matches what is stored.
			if (ThereAreChangesToSave)
			{
				Teol9qNjLCnpDh6TJXx(rfiNQINW3JAkZCnKUxG(), ParentWindow);
				return;
			}

			if (SaveFile(QNYhfeS2Yh.GetPathToTheFinancialStatementFile(FileKind.FinancialStatementFile), (string)vfW5ESNnuEh7UpIHTou()))
			{
				WPFMessages.Information.Show(Texts.ElectronicFinancialStatements.ExportingFinancialStatementXmlSuccess, ParentWindow);
			}
		}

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

		private void CheckFinancialStatementFileSizeBeforeGeneratingFromInitRequestFileBeforeSave()
		{
			if (PYEo9LN2w1A7iXPPYOp(sMwhg7aZhS, string.Empty, false))
			{
				zNZYytJ8YY(default(int?), (string)r4wTF5NXHGDpJ1mRKVt());
				return;
			}
		}

		/// <summary>
		/// A statement can be imported only before the package was sent and before an init request
		/// file exists. The sent check is tested first, so its message wins when both apply.
		/// </summary>
		private Status CanImportFinancialStatementFile()
		{
			Status status = new Status(true);

			if (KasApiReferenceNumberExists)
			{
				status.Success = false;
				status.Message = Texts.ElectronicFinancialStatements.ImportingFinancialStatementIsImpossibleBecauseItsAlreadySend;
			}
			else if (System.IO.File.Exists(QNYhfeS2Yh.GetPathToTheFinancialStatementFile(FileKind.InitRequestFile)))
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
		/// Checks run from cheapest to costliest: package state, unsaved edits, the signature
		/// limit, and only then the user's choice of file.
		/// </summary>
		private void ImportSignature()
		{
			Status status = CanImportFinancialStatementFile();

			if (status.Success == false)
			{
				Teol9qNjLCnpDh6TJXx(status.Message, ParentWindow);
				return;
			}

			if (ThereAreChangesToSave)
			{
				Teol9qNjLCnpDh6TJXx(XZQtykNFp1SBbIfRYpv(), ParentWindow);
				return;
			}

			FinancialStatementFile financialStatementFile = QNYhfeS2Yh.GetFinancialStatementFile(FileKind.FinancialStatementFile);

			if (sMwhg7aZhS.FileHasMaxNumberOfSignatures(QNYhfeS2Yh.GetPathToTheFinancialStatementFile(financialStatementFile)))
			{
				Teol9qNjLCnpDh6TJXx(lSqwc1NDqrujixc1kM0(), ParentWindow);
				return;
			}

			Status importStatus;
			string signatureFilePath = xgPYNi2PeA(financialStatementFile, out importStatus);

			// Attaching happens only when choosing the file succeeded and the check on the
			// returned path passes.
			if (importStatus.Success && !fuZvfSe11eo6RwcH0iV(signatureFilePath) && h7tPu3N88OSNcRK6JNA(signatureFilePath))
			{
				importStatus = AttachSignaturesFromFile(financialStatementFile, signatureFilePath, gFUh9DkEYM);
				if (importStatus.Success == false)
				{
					WPFMessages.Error.Show(Texts.ElectronicFinancialStatements.ImportingFinancialStatementXmlFileError, importStatus.Message, ParentWindow);
					return;
				}

				// The stored file information is updated only after a successful attach. A failed
				// attach returns before this line.
				QNYhfeS2Yh.UpdateInformationAboutSignedXmlFile(financialStatementFile);
				WPFMessages.Information.Show(Texts.ElectronicFinancialStatements.ImportingFinancialStatementXmlFileSuccess, ParentWindow);
				ErFYrMjI38();
				return;
			}

			// An empty path means the user picked nothing, so no error is shown.
			if (!string.IsNullOrWhiteSpace(signatureFilePath))
			{
				WPFMessages.Error.Show(Texts.ElectronicFinancialStatements.ImportingFinancialStatementXmlFileError, importStatus.Message, ParentWindow);
			}
		}

		/// <summary>
		/// Merges signatures from a signed file into the stored XML. Each step returns its own
		/// failing status, and any exception becomes a failed status with details. The stored file
		/// is replaced only after every check passes.
		/// </summary>
		private Status AttachSignaturesFromFile(FinancialStatementFile financialStatementFile, string signatureFilePath, IFinancialStatementFileSizeValidator financialStatementFileValidator)
		{
			Status status = new Status(true);

			try
			{
				string financialStatementXfsFilePath = QNYhfeS2Yh.GetPathToTheFinancialStatementFile(financialStatementFile);

				SignerXadesEnveloped signerXadesEnveloped = new SignerXadesEnveloped();

				#region Veryfying sign file correctness

				List<string> signaturesToImport;

				status = signerXadesEnveloped.GetSignaturesFromXmlDocument(signatureFilePath, out signaturesToImport);
				if (status.Success == false)
				{
					return status;
				}

				string validationDetails;

				// Signatures are validated against the stored document before anything is merged,
				// so signatures made over other content are rejected.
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

				// Only signatures not already in the stored file are counted and attached.
				// Re-importing the same file fails with "no new signatures" rather than
				// duplicating them.
				IEnumerable<string> newSignatures = Noiu1BWia0.GetNewSignatures(allListedSignaturesInXmlFileOutPut, signaturesToImport);
				if (newSignatures == null || !newSignatures.Any())
				{
					status.Success = false;
					status.Message = Texts.ElectronicFinancialStatements.NoNewSignaturesToImport;
					return status;
				}

				status = sMwhg7aZhS.CheckIfSignaturesContainsReferenceTransformWithUnhandledAlgorithm(newSignatures);
				if (status.Success == false)
				{
					return status;
				}

				// A file with no signatures yet counts as zero. For example, 1 existing signature
				// and 2 new ones are checked as 3.
				int allSignaturesCount = allListedSignaturesInXmlFileOutPut?.Count ?? 0;
				int newSignaturesCount = newSignatures.Count();

				if (sMwhg7aZhS.FileWillHaveToManySignatures(allSignaturesCount, newSignaturesCount))
				{
					status.Success = false;
					status.Message = Texts.ElectronicFinancialStatements.CanNotImportXmlDocumentSignatureBecauseToManySignatures;
					return status;
				}

				status = signerXadesEnveloped.CheckIfSignaturesHaveCorrectSignatureMethod(newSignatures, WzoryDrukowUstawienia.ElectronicFinancialStatementSettings.RequiredXmlSignatureAlgorithmUrl);
				if (status.Success == false)
				{
					return status;
				}

				#endregion

				string signedDocument;

				status = signerXadesEnveloped.AttachSignatures(financialStatementXfsFilePath, newSignatures, out signedDocument);
				if (status.Success == false)
				{
					return status;
				}

				// The signed result is size-checked with the validator for this file kind before
				// anything is written.
				status = Jqp8vEN9hS9ucrVe1S6(financialStatementFileValidator, signedDocument);
				if (status.Success == false)
				{
					return status;
				}

				// A unique temporary folder keeps the signed copy under its stored file name
				// without clashing with other imports.
				string directoryWithFilesPath = Path.Combine((string)SlRLY3Nq2Npka96FYkk(), Guid.NewGuid().ToString());

				// When this check on the new folder path is true, the method returns the current
				// status, which is still successful, and the file is not replaced.
				if (gQ47KxNuuPmtSaYCVHd(directoryWithFilesPath))
				{
					return status;
				}

				Directory.CreateDirectory(directoryWithFilesPath);

				string signedFilePath = Path.Combine(directoryWithFilesPath, ((PackageFile)financialStatementFile.GetFinancialStatementXmlFile()).StoredFileName);

				PdVLFaN1n3w7iDAaNc8(signedFilePath, signedDocument);

				// The returned status is the final result. The temporary-folder cleanup that
				// follows cannot change it.
				status = QNYhfeS2Yh.ReplaceGeneralFinancialStatementXmlFile(financialStatementFile, signedFilePath);

				// A failure to delete the temporary folder is ignored, so it never turns a
				// completed replace into an error.
				try
				{
					CfBALVNiA6wHJMX67C2(directoryWithFilesPath);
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

		/// <summary>
		/// Import is allowed only when neither status checking nor package sending is running.
		/// </summary>
		private bool CanImportInitRequestFileFromFile()
		{
			bool func = !SendingKasPackageIsInProgress;
			if (!CheckingStatusAndGettingUpoIsInProgress)
			{
				return func;
			}

			return false;
		}

		private void ImportInitRequestFileFromFile()
		{
			Status status = CanImportInitRequestFile();

			if (status.Success == false)
			{
				Teol9qNjLCnpDh6TJXx(status.Message, ParentWindow);
				return;
			}

			if (ThereAreChangesToSave)
			{
				WPFMessages.Error.Show((string)lDu6quNJCtvupt1jH55(), ParentWindow);
				return;
			}

			FinancialStatementFile initRequestFile = QNYhfeS2Yh.GetFinancialStatementFile(FileKind.InitRequestFile);

			if (sMwhg7aZhS.FileHasMaxNumberOfSignatures(QNYhfeS2Yh.GetPathToTheFinancialStatementFile(initRequestFile)))
			{
				Teol9qNjLCnpDh6TJXx(Am3YytNzZ7P0VQ1O6en(), ParentWindow);
				return;
			}

			Status importStatus;
			string signatureFilePath = xgPYNi2PeA(initRequestFile, out importStatus);

			// Uses the init request's own size validator, unlike the statement import.
			if (importStatus.Success && !fuZvfSe11eo6RwcH0iV(signatureFilePath) && h7tPu3N88OSNcRK6JNA(signatureFilePath))
			{
				importStatus = AttachSignaturesFromFile(initRequestFile, signatureFilePath, IxohFcQd7e);
				if (importStatus.Success == false)
				{
					WPFMessages.Error.Show(Texts.ElectronicFinancialStatements.ImportingInitRequestFileError, importStatus.Message, ParentWindow);
					return;
				}

				O0HlcAIyFnMGSRh93fK(QNYhfeS2Yh, initRequestFile);
				WPFMessages.Information.Show(Texts.ElectronicFinancialStatements.ImportingInitRequestFileSuccess, ParentWindow);
				TWeYOdjJyQ(false);
				return;
			}

			// Unlike the statement import, this branch uses the path check rather than an
			// emptiness test to decide whether to show the error.
			if (!fuZvfSe11eo6RwcH0iV(signatureFilePath))
			{
				WPFMessages.Error.Show(Texts.ElectronicFinancialStatements.ImportingInitRequestFileError, importStatus.Message, ParentWindow);
			}
		}

		#endregion
	}
}
