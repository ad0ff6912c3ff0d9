/*
 * Fetches a document from a server through an info provider and a file downloader, and for UPO
 * types loads the result into an in-memory Package with its main form. DownloadFromServerAsync
 * gets the links, downloads the file, and for UPO moves it over SourceDocumentPath and then calls
 * InitializeDocumentPackageForm. That method first calls DestroyUpo, then unpacks the file into a
 * fresh temporary folder and builds Package and PackageForm. Package, PackageForm and tempPath are
 * shared between these methods.
 */
using System;
using DrukProject.Entities.Package;
using StatusOperacji;
using System.IO;
using WzoryDrukowUstawienia;
using System.Threading.Tasks;
using DostawcaDrukowProject.Enums;
using DostawcaDrukowProject.Interfaces;
using WzoryDrukowPakowanie;
using FileLockerProject;
using DostawcaDrukowProject.Entities;
using Nordazo.InternetConnection.Interfaces;
using Nordazo.FileSystemTools;
using Nordazo.PackageConverter;
using WzoryDrukowMechanizmy;

namespace DostawcaDrukowProject.Helpers
{
	public class BaseDocumentProvider
	{
		public PackageForm PackageForm { get; private set; }
		public Package Package { get; private set; }
		public IDocumentServerInfoProvider DocumentServerInfoProvider { get; private set; }

		/// <summary>
		/// For UPO types this is both the move target of a download and the file that
		/// InitializeDocumentPackageForm unpacks.
		/// </summary>
		public string SourceDocumentPath { get; set; }	//sciezka do dokumentu

		public int? IdDocument { get; set; }

		public IProviderTexts TextClass { get; private set; }

		private readonly DocumentType documentType;

		/// <summary>
		/// GUID-named folder for the current load, holding the locked copy and the unpacked
		/// content; DestroyUpo deletes it.
		/// </summary>
		private string tempPath;

		public string DocumentVersion { get { return documentVersion; } }

		private readonly string documentVersion;

		private readonly IFileDownloader formsDownloader;

		public BaseDocumentProvider(IDocumentServerInfoProvider upoServerInfoProvider, IFileDownloader formsDownloader, DocumentType documentType, IProviderTexts textClass, string documentVersion)
		{
			DocumentServerInfoProvider = upoServerInfoProvider;
			this.formsDownloader = formsDownloader;
			this.documentType = documentType;
			TextClass = textClass;
			this.documentVersion = documentVersion;
		}

		public bool DocumentIsAvailable()
		{
			// Both are set only at the end of a successful InitializeDocumentPackageForm, and
			// DestroyUpo clears both.
			return Package != null && PackageForm != null;
		}

		public bool DocumentIsUpo()
		{
			return documentType == DocumentType.UPO || documentType == DocumentType.UPO_7;
		}

		protected StatusOperacji.Status InitializeDocumentPackageForm()
		{
			var status = new StatusOperacji.Status(true);

			// Clears any earlier load first, so a failed return below leaves Package and
			// PackageForm null.
			DestroyUpo();

			if (!File.Exists(SourceDocumentPath))
			{
				status.Success = false;
				status.Message = TextClass.Error_NoFile;
				return status;
			}

			// A new GUID per call keeps successive loads from sharing a folder.
			tempPath = Path.Combine(Ustawienia.SciezkaTymczasowa, Guid.NewGuid().ToString());

			Directory.CreateDirectory(tempPath);

			var extractor = new Pakowanie(Ustawienia.SciezkaTymczasowa);

			// The unpack target is nested inside tempPath, so the copied XML at the tempPath root
			// stays apart from the unpacked files.
			var unpackedPath = Path.Combine(tempPath, Guid.NewGuid().ToString());

			var unpackStatus = extractor.Wypakuj(SourceDocumentPath, unpackedPath);

			if (!unpackStatus.Success)
			{
				status.Success = false;
				status.Message = TextClass.Error_CheckingFileStructure;
				status.Details = string.Join(Environment.NewLine, new[] { unpackStatus.Message, unpackStatus.Details });
				return status;
			}

			if (!Converter.FileHasNewFormat(unpackedPath))
			{
				status.Success = false;
				status.Message = TextClass.Error_ShouldHaveNewFormat;
				return status;
			}

			string documentpath = null;

			// The name of the copy depends on which UPO type this provider handles.
			if (documentType == DocumentType.UPO)
			{
				documentpath = Path.Combine(tempPath, "upo.xml");
			}
			else if (documentType == DocumentType.UPO_7)
			{
				documentpath = Path.Combine(tempPath, "upo_7.xml");
			}

			File.Copy(SourceDocumentPath, documentpath);
			// The copy stays locked for reading until DestroyUpo unlocks everything under
			// tempPath.
			FileLocker.Instancja.LockFileStream(documentpath, FileMode.Open, FileAccess.Read, FileShare.Read);
			Package = Package.ToObject(documentpath, unpackedPath);

			if (Package == null)
			{
				status.Success = false;
				status.Message = TextClass.Error_Empty_CreatingPackageObject;
				return status;
			}

			PackageForm = Package.GetMainForm();

			return status;
		}

		protected void DestroyUpo()
		{
			// Cleanup runs only when a Package was loaded. Unlock or delete errors are swallowed,
			// and the fields are cleared in every case.
			if (Package != null && Directory.Exists(tempPath))
			{
				try
				{
					FileLocker.Instancja.UnlockLockedFiles(tempPath);
					Directory.Delete(tempPath, true);
				}
				catch { }
			}

			PackageForm = null;
			Package = null;
		}

		public async Task<DownloadFromServerResult> DownloadFromServerAsync()
		{
			string tempDocument = null;
			string tempFormNumber = null;

			bool isUpo = DocumentIsUpo();
			var status = new StatusOperacji.Status(false);

			#region download info and files
			// UPO requests pass no id or version, while other types pass IdDocument and
			// DocumentVersion.
			IDocumentInfo documentInfo = isUpo ?
				DocumentServerInfoProvider.GetDocumentInfo(documentType, null, null)
				:
				DocumentServerInfoProvider.GetDocumentInfo(documentType, IdDocument, DocumentVersion);

			// If no info comes back, status keeps its initial failure with no message.
			if (documentInfo != null)
			{
				if (!documentInfo.Status)
				{
					status.Success = false;
					status.Message = documentInfo.Message;
				}
				else if (string.IsNullOrWhiteSpace(documentInfo.FileLink) || string.IsNullOrWhiteSpace(documentInfo.TestFileLink))
				{
					status.Success = false;
					status.Message = TextClass.Error_MissingDocumentLink;
				}
				else
				{
					// Both the main link and the test link are required above and are passed
					// together to the downloader.
					IDownloadStatus downloadStatus = await formsDownloader.DownloadDocumentAsync(documentInfo.FileLink, documentInfo.TestFileLink);

					if (downloadStatus.Success)
					{
						tempDocument = downloadStatus.FilePath;
						tempFormNumber = documentInfo.FileShortName;

						// A UPO download replaces SourceDocumentPath. Other types leave the file
						// at its temporary path for the caller, reported through the result.
						if (isUpo)
						{
							try
							{
								status = FileSystemTool.MoveAndReplaceFile(tempDocument, SourceDocumentPath, false, StatusOperacji.Teksty.Directories.DirDoesNotExists);
							}
							catch (Exception e)
							{
								status.Success = false;
								status.Message = e.Message;
							}
						}
						else
						{
							status.Success = true;
						}
					}
					else
					{
						status.Success = false;
						status.Message = WzoryDrukowMechanizmy.Teksty.InternetConnection.ErrorDownloadingFileGeneral;
						status.Details = downloadStatus.Message;
					}

					// For UPO the temporary download is removed, so the path returned in the
					// result may no longer exist.
					if (isUpo && File.Exists(tempDocument))
					{
						try
						{
							File.Delete(tempDocument);
						}
						catch { }
					}
				}
			}
			#endregion

			if (isUpo)
			{
				// Runs even when the download failed, so an existing file at SourceDocumentPath is
				// still loaded. A download error keeps its own message over an initialization
				// error.
				var initializeStatus = InitializeDocumentPackageForm();

				if (status.Success && !initializeStatus.Success)
				{
					status.Success = false;
					status.Message = initializeStatus.Message;
				}
			}

			var result = new DownloadFromServerResult();
			result.Status = status;
			result.DownloadedDocumentTempFilePath = tempDocument;
			result.DownloadedDocumentShortFileName = tempFormNumber;
			return result;
		}
	}
}
