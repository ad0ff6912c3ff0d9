/*
 * Handles the signature side of the financial statement view model: choosing a signed XML file to
 * import, exporting the init request file, and keeping the signature lists and their change
 * notifications current. GetPathToFileToLoad opens a file dialog, checks the chosen file's
 * extension and XML content, and passes both the stored and the chosen document through
 * SignerXadesEnveloped so that signatures are detected. The collection-changed handlers attach
 * item-level PropertyChanged handlers. The item-level handlers then raise a notification for the
 * whole collection whenever one signature or sending status changes. The Update methods read
 * signatures back from the files that _filesManager locates, replacing the bound collections.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Windows;
using StatusOperacji;
using DrukProject.ElectronicFinancialStatements.FilesInfo;
using WPFMessages;
using ElectronicFinancialStatements.ViewModels.FilesInfo;
using ElectronicFinancialStatements.ViewModels.SendingStatus;
using System.Xml;
using ElectronicFinancialStatements.Signing;
using Nordazo.XmlTools.Signatures;
using DrukProject;
using WzoryDrukowUstawienia;

namespace ElectronicFinancialStatements.ViewModels
{
	public partial class FinancialStatementViewModel : INotifyPropertyChanged
	{
		#region Importowanie xml

		/// <summary>
		/// Returns the path the user picked, or an empty string when no file was picked, and
		/// reports the result through status. Success is true only when the picked file is valid
		/// XML with one of the two allowed extensions and contains at least one signature. After a
		/// file has been picked, its path is returned even when status is false, so callers must
		/// check status before using the path.
		/// </summary>
		private string GetPathToFileToLoad(FinancialStatementFile financialStatementFile, out Status status)
		{
			var sourceFilePath = string.Empty;

			// Starts as a failure, so every early return reports failure unless a branch sets
			// Success to true.
			status = new Status(false);

			var financialStatementFilePath = _filesManager.GetPathToTheFinancialStatementFile(financialStatementFile);

			// Importing needs the stored file that is being signed, so the dialog is not shown
			// when that file is missing.
			if (financialStatementFile == null || !File.Exists(financialStatementFilePath))
			{
				status.Success = false;
				status.Message = ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.ImportingXmlFileIsImpossibleDueToMissingSourceXmlFile;
				return sourceFilePath;
			}

			System.Windows.Forms.OpenFileDialog openFileDialog = null;
			try
			{
				openFileDialog = new System.Windows.Forms.OpenFileDialog();

				// Builds the combined entry, which the dialog selects first. With extensions X and
				// Y from settings, it reads "description (*.X;*.Y)|*.X;*.Y".
				var filter = ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.MainFileExtensionFilterDescription + " (*." + Ustawienia.PlikXmlRozszerzenie + ";*." + Ustawienia.PlikXadesRozszerzenie + ")|*." + Ustawienia.PlikXmlRozszerzenie + ";*." + Ustawienia.PlikXadesRozszerzenie;

				// Appends entries for a single extension, so the user can narrow the list to one
				// file type.
				filter = filter + "|" + Ustawienia.PlikXmlRozszerzenieOpis + " (*." + Ustawienia.PlikXmlRozszerzenie + ")|*." + Ustawienia.PlikXmlRozszerzenie;

				filter = filter + "|" + Ustawienia.PlikXadesRozszerzenieOpis + " (*." + Ustawienia.PlikXadesRozszerzenie + ")|*." + Ustawienia.PlikXadesRozszerzenie;

				openFileDialog.Filter = filter;
				openFileDialog.RestoreDirectory = true;

				// Treats Cancel, closing the dialog, and an empty file name as a user
				// cancellation.
				if (openFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK || string.IsNullOrEmpty(openFileDialog.FileName))
				{
					status.Success = false;
					status.Message = ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.ImportingXmlFileCancelledByUser;

					return sourceFilePath;
				}

				sourceFilePath = openFileDialog.FileName;

				// FileInfo.Extension includes the dot. For example, "report.XML" gives ".XML",
				// which becomes "XML" here.
				var sourceFileExtension = new FileInfo(sourceFilePath).Extension.Replace(".", string.Empty);

				// The third argument makes the comparison ignore case, so "XML" matches "xml". The
				// dialog filter alone does not enforce the extension, because a user can type any
				// name. The whole file is read to confirm that it parses as XML.
				if ((string.Compare(sourceFileExtension, Ustawienia.PlikXmlRozszerzenie, true) != 0 &&
				     string.Compare(sourceFileExtension, Ustawienia.PlikXadesRozszerzenie, true) != 0) ||
				    !CheckIfTextIsXml(File.ReadAllText(sourceFilePath)))
				{
					status.Success = false;
					status.Message = ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.ImportedFileIsntCorrectXmlFile;
					return sourceFilePath;
				}

				var sourceXmlDocument = new XmlDocument();
				// The stored file is loaded and stripped first. A parse or signature-removal
				// failure in it stops the import before the picked file is examined.
				sourceXmlDocument.Load(financialStatementFilePath);

				var signer = new ElectronicFinancialStatements.Signing.SignerXadesEnveloped();

				var sourceXmlDocumentString = string.Empty;
				bool sourceContainsSignatures;
				// Reuses one Status variable for both signature removals. Only its Success,
				// Message and Details are copied on failure.
				var getPathToFileToLoadStatus = signer.GetDocumentWithoutSignatures(sourceXmlDocument.InnerXml, out sourceXmlDocumentString, out sourceContainsSignatures);

				if (!getPathToFileToLoadStatus.Success)
				{
					status.Success = false;
					status.Message = getPathToFileToLoadStatus.Message;
					status.Details = getPathToFileToLoadStatus.Details;
					return sourceFilePath;
				}

				var xmlDocumentToValidated = new XmlDocument();
				xmlDocumentToValidated.Load(sourceFilePath);

				var xmlDocumentString = string.Empty;
				bool containsSignatures;
				// containsSignatures from this call on the picked file is what decides whether the
				// import succeeds.
				getPathToFileToLoadStatus = signer.GetDocumentWithoutSignatures(xmlDocumentToValidated.InnerXml, out xmlDocumentString, out containsSignatures);

				if (!getPathToFileToLoadStatus.Success)
				{
					status.Success = false;
					status.Message = getPathToFileToLoadStatus.Message;
					status.Details = getPathToFileToLoadStatus.Details;
					return sourceFilePath;
				}

				// An unsigned but otherwise valid file is rejected with its own message.
				if (containsSignatures)
				{
					status.Success = true;
					return sourceFilePath;
				}

				status.Success = false;
				status.Message = ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.ImportedXmlFileIsNotSigned;
			}
			finally
			{
				// Runs on every return path, including the early returns inside the try block.
				if (openFileDialog != null) openFileDialog.Dispose();
			}

			return sourceFilePath;
		}

		private bool CanImportSignatures()
		{
			// Importing is blocked while a status check or package send is running, and whenever
			// there is no init request file to sign.
			return InitRequestXmlFileExists && !CheckingStatusAndGettingUpoIsInProgress && !SendingKasPackageIsInProgress;
		}

		private void ExportInitRequestXmlFile()
		{
			// Refuses to export while edits are unsaved, so the exported file matches what is
			// saved on disk.
			if (ThereAreChangesToSave)
			{
				Error.Show(ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.SaveChangesBeforeExportingInitRequestFile, ParentWindow);
				return;
			}

			// InitRequestXmlFileName is passed to SaveFile as the target file name. The
			// confirmation is shown only when SaveFile returns true.
			if (SaveFile(_filesManager.GetPathToTheFinancialStatementFile(DrukProject.ElectronicFinancialStatements.FilesInfo.Enums.FileKind.INIT_REQUEST_XML_FILE), ElectronicFinancialStatementApiFileNames.InitRequestXmlFileName))
				Information.Show(ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.InitRequestXmlFileHasBeenExported, ParentWindow);
		}

		private void FinancialStatementSignaturesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			OnPropertyChanged(this, Ustawienia.FinancialStatementSignaturesCollectionName);

			// Unsubscribing before subscribing keeps each item at a single handler, even if the
			// same item is added more than once. The cast throws if an item does not implement
			// INotifyPropertyChanged.
			if (e.NewItems != null)
				foreach (var signature in e.NewItems)
				{
					((INotifyPropertyChanged)signature).PropertyChanged -= FinancialStatementSignaturePropertyChange;
					((INotifyPropertyChanged)signature).PropertyChanged += FinancialStatementSignaturePropertyChange;
				}

			// Detaches removed items so that they stop raising notifications for this view model.
			if (e.OldItems != null)
				foreach (var signature in e.OldItems)
				{
					((INotifyPropertyChanged)signature).PropertyChanged -= FinancialStatementSignaturePropertyChange;
				}
		}

		private void InitRequestSignaturesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			OnPropertyChanged(this, Ustawienia.InitRequestSignaturesCollectionName);

			if (e.NewItems != null)
				foreach (var signature in e.NewItems)
				{
					((XmlSignatureProperties)signature).PropertyChanged -= InitRequestSignaturePropertyChange;
					((XmlSignatureProperties)signature).PropertyChanged += InitRequestSignaturePropertyChange;
				}

			if (e.OldItems != null)
				foreach (var signature in e.OldItems)
				{
					((XmlSignatureProperties)signature).PropertyChanged -= InitRequestSignaturePropertyChange;
				}
		}

		private void SendingKasPackageStatusCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Re-raises the command's property name so that bound controls re-query whether
			// sending is possible.
			OnPropertyChanged(this, "SendingKasPackageCommand");

			if (e.NewItems != null)
				foreach (var item in e.NewItems)
				{
					((SendingKasPackageStatus)item).PropertyChanged -= SendingKasPackageStatusPropertyChange;
					((SendingKasPackageStatus)item).PropertyChanged += SendingKasPackageStatusPropertyChange;
				}

			if (e.OldItems != null)
				foreach (var item in e.OldItems)
				{
					((SendingKasPackageStatus)item).PropertyChanged -= SendingKasPackageStatusPropertyChange;
				}
		}

		private void FinancialStatementSignaturePropertyChange(object sender, PropertyChangedEventArgs e)
		{
			OnPropertyChanged(this, Ustawienia.FinancialStatementSignaturesCollectionName);

			// Forwards the item's own change with the item as source, after the collection-level
			// notification.
			OnPropertyChanged(sender, e.PropertyName);
		}

		private void SendingKasPackageStatusPropertyChange(object sender, PropertyChangedEventArgs e)
		{
			OnPropertyChanged(this, "SendingKasPackageCommand");

			OnPropertyChanged(sender, e.PropertyName);
		}

		private void InitRequestSignaturePropertyChange(object sender, PropertyChangedEventArgs e)
		{
			OnPropertyChanged(this, Ustawienia.InitRequestSignaturesCollectionName);

			OnPropertyChanged(sender, e.PropertyName);
		}

		#endregion

		private void UpdateFinancialStatementSignatures()
		{
			// Clearing first leaves the list empty when the file path is null or the file does not
			// exist.
			FinancialStatementSignatures.Clear();

			var financialStatementFilePath = _filesManager.GetPathToTheFinancialStatementFile(DrukProject.ElectronicFinancialStatements.FilesInfo.Enums.FileKind.FINANCIAL_STATEMENT_XML_FILE);

			if (financialStatementFilePath != null && (File.Exists(financialStatementFilePath)))
			{
				// Replaces the collection instance with the signatures read from the file, rather
				// than filling the cleared one.
				FinancialStatementSignatures = _xmlSignaturesManager.GetSignaturesFromXmlFile(financialStatementFilePath);
			}
		}

		private void UpdateFinancialSignatures()
		{
			var financialStatementXmlFilePath = _filesManager.GetPathToTheFinancialStatementFile(DrukProject.ElectronicFinancialStatements.FilesInfo.Enums.FileKind.FINANCIAL_STATEMENT_XML_FILE);

			// Refreshes the file details and existence flag before reloading signatures, so all
			// three describe the same file state.
			FinancialStatementXmlDetailedFileInfo = new DetailedFileInfo(financialStatementXmlFilePath);

			FinancialStatementXmlFileExists = File.Exists(financialStatementXmlFilePath);

			UpdateFinancialStatementSignatures();
		}

		private void UpdateInitRequestSignatures()
		{
			InitRequestSignatures.Clear();

			var initRequestFilePath = _filesManager.GetPathToTheFinancialStatementFile(DrukProject.ElectronicFinancialStatements.FilesInfo.Enums.FileKind.INIT_REQUEST_XML_FILE);

			if (initRequestFilePath != null && (File.Exists(initRequestFilePath)))
			{
				// Mirrors UpdateFinancialStatementSignatures, but for the init request file.
				InitRequestSignatures = _xmlSignaturesManager.GetSignaturesFromXmlFile(initRequestFilePath);
			}
		}
	}
}
