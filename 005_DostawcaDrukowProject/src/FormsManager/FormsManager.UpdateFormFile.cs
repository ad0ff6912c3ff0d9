/*
 * Replaces one form in an already extracted package with the version published on the server,
 * keeping the user's entered data. UpdatePackageForm downloads the form file and unpacks it into a
 * temporary folder. An old-format file is converted and extracted again. The method then checks
 * the minimum application version and copies the new form files into a fresh subfolder of the
 * package's forms directory. It carries the old data and additional files across and only at the
 * end repoints the package form at that subfolder. Each failed step logs, sets the result to false
 * and breaks out to a shared cleanup that unlocks and deletes the temporary files.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using DrukProject.Entities.Package;
using DrukProject.Helpers;
using FileLockerProject;
using Nordazo.FileSystemTools;
using Nordazo.PackageConverter;
using StatusOperacji;
using StatusOperacji.Interfaces;
using DrukProject.Import;
using DrukProject.ElectronicFinancialStatements.AdditionalInformation;
using WzoryDrukowUstawienia;
using WzoryDrukowWebService.DrukiWebService;
using DostawcaDrukowProject.FormsManager.Texts;
using DostawcaDrukowProject.Interfaces;
using WzoryDrukowPakowanie;

namespace DostawcaDrukowProject.FormsManager
{
	public partial class FormsManager : IDocumentServerInfoProvider, IPackageFormsManipulator
	{
		/// <summary>
		/// Aktualizuje formularz w paczce do wersji pobranej z serwera
		/// </summary>
		/// <param name="drukPaczkaInfo">Informacje o formularzu na serwerze</param>
		/// <param name="logger">Usługa służąca do logowania postępu aktualizacji</param>
		/// <param name="package">Paczka do której należy formularz podlegający aktualizacji</param>
		/// <param name="packageForm">Formularz który ma ulec aktualizacji</param>
		/// <param name="formsProvider">Usługa służąca do uzyskania aktualnych wersji formularzy</param>
		/// <param name="licenseIsCommercial">Czy licencja używana przez użytkownika jest komercyjna</param>
		/// <returns>Informację o powodzeniu aktualizacji formularza</returns>
		public async Task<bool> UpdatePackageForm(DrukPaczkaInfo drukPaczkaInfo, IStatusLoggerWithSummary logger,
			Package package, PackageForm packageForm, Calculations.Interfaces.ICalculationsFormsProvider formsProvider, bool licenseIsCommercial)
		{
			// The result starts as true and only failing steps set it to false, so when either
			// link is empty the method returns success without changing anything.
			var wynik = true;
			if (string.IsNullOrEmpty(drukPaczkaInfo.DrukPaczka.LinkDoPliku) || string.IsNullOrEmpty(drukPaczkaInfo.DrukPaczka.LinkTestowyDoPliku))
				return wynik;
			/*
			 * Pobieram plik formularza z serwera
			 */
			logger.Log(true, FormsManagerTexts.DownloadingFormFileFromServer);
			// These paths are declared outside the block so the cleanup can reach them; while
			// empty, File.Exists and Directory.Exists return false, so the cleanup skips anything
			// never created.
			var downloadedFilePath = String.Empty;
			var unpackedFormPath = String.Empty;
			var extractedPackagePath = String.Empty;
			var downloadStatus = await fileDownloader.DownloadDocumentAsync(drukPaczkaInfo.DrukPaczka.LinkDoPliku, drukPaczkaInfo.DrukPaczka.LinkTestowyDoPliku);
			logger.Log(true, FormsManagerTexts.DownloadingFormFileFromServerHasFinished);
			// The loop body runs once; each break jumps straight to the cleanup below instead of
			// returning early.
			do
			{
				if (!downloadStatus.Success)
				{
					logger.Log(false, FormsManagerTexts.ErrorDownloadingDocument, downloadStatus.Message);
					wynik = false;
					break;
				}
				downloadedFilePath = downloadStatus.FilePath;
				logger.Log(true, FormsManagerTexts.ProcessingDownloadedFormFile);
				/*
				 * Rozpakowuję pobrany plik
				 */
				var pakowanie = new Pakowanie(Ustawienia.SciezkaTymczasowa);
				// Each unpack goes to a new GUID-named folder under the temporary path, so it
				// never reuses an existing directory.
				unpackedFormPath = Path.Combine(Ustawienia.SciezkaTymczasowa, Guid.NewGuid().ToString());
				var unpackStatus = await TaskEx.Run(() => pakowanie.Wypakuj(downloadedFilePath, unpackedFormPath));
				if (!unpackStatus.Success)
				{
					logger.Log(false, unpackStatus.Message, unpackStatus.Details);
					wynik = false;
					break;
				}
				/*
				 * Sprawdzam czy plik jest w nowym formacie i ewentualnie go konwertuję
				 */
				var fileHasOldFormat = false;
				var fileConverted = false;
				// An old-format file is converted into a temporary structure file, which is then
				// moved over the downloaded file and locked for reading; later steps work on that
				// converted file.
				if (!Converter.FileHasNewFormat(unpackedFormPath))
				{
					fileHasOldFormat = true;
					string tempDestinationForConvertedStructureFile = String.Empty;
					logger.Log(true, FormsManagerTexts.FormFileIsBeeingConverted);
					var convertStatus = Converter.Convert(unpackedFormPath, out tempDestinationForConvertedStructureFile);
					if (!convertStatus.Success)
					{
						logger.Log(false, convertStatus.Message, convertStatus.Details);
					}
					else
					{
						var moveStatus = FileSystemTool.MoveAndReplaceFile(tempDestinationForConvertedStructureFile, downloadedFilePath, false, "MOVING_CONVERTED_FORM_STRUCTURE_FILE_INTO_SOURCE_FILE;");
						if (moveStatus.Success)
						{
							fileConverted = true;
							FileLocker.Instancja.LockFileStream(downloadedFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
						}
						else
						{
							logger.Log(false, FormsManagerTexts.ErrorReplacingFileAfterConversion + Environment.NewLine + moveStatus.Message);
						}
					}
				}
				// A conversion or move failure is only logged inside the branch above; this check
				// is what actually stops the update.
				if (fileHasOldFormat && !fileConverted)
				{
					logger.Log(false, FormsManagerTexts.ErrorCannotContinueDueToConversionErrors);
					wynik = false;
					break;
				}
				/*
				 * Wypakowuję plik formularza
				 */
				var extractStatus = new Status(true);
				// For an old-format file the first unpacked folder still holds unconverted
				// content, so the converted file is extracted again into a second folder. For a
				// new-format file both paths point to one folder, and the cleanup deletes it only
				// once.
				if (fileHasOldFormat)
				{
					extractedPackagePath = Path.Combine(Ustawienia.SciezkaTymczasowa, Guid.NewGuid().ToString());
					extractStatus = await TaskEx.Run(() => pakowanie.Wypakuj(downloadedFilePath, extractedPackagePath));
				}
				else
				{
					extractedPackagePath = unpackedFormPath;
				}
				if (!extractStatus.Success)
				{
					logger.Log(false, extractStatus.Message, extractStatus.Details);
					wynik = false;
					break;
				}
				/*
				 * Sprawdzam wymaganą wersję aplikacji
				 */
				if (!MinAppVersionHelper.MinAppVersionCheck<Package>(Path.Combine(extractedPackagePath, Ustawienia.PackageConfigFile), applicationInfo.AppVersion, applicationInfo.AppId))
				{
					// The minimum version is read from the package configuration file of the
					// downloaded package and compared with the running application's version and
					// id.
					logger.Log(false, FormsManagerTexts.ErrorUpdatingPackageFormFileNeedHigherAppVersion);
					wynik = false;
					break;
				}
				var pobranaPaczka = Package.ToObject(downloadedFilePath, extractedPackagePath);
				var pobranyFormularz = pobranaPaczka.GetMainForm();
				/*
				 * Określam miejsce docelowe plików formularza
				 */
				var folderZPobranymiPlikami = Guid.NewGuid().ToString();
				// The target is a new GUID subfolder inside the package's forms subdirectory, so
				// the form's current files stay in place. If any later step fails, packageForm
				// still points at them.
				var sciezkaDestination = Path.Combine(Path.Combine(package.PathToExtractedPackage, Ustawienia.PackageFormsSubdirectory), folderZPobranymiPlikami);
				try
				{
					// Exceptions are swallowed here; the Directory.Exists check below decides
					// whether the folder is usable.
					Directory.CreateDirectory(sciezkaDestination);
				}
				catch
				{
				}
				if (!Directory.Exists(sciezkaDestination))
				{
					logger.Log(false, FormsManagerTexts.ErrorCreatingDirectoryForPackageFormNewFiles);
					wynik = false;
					break;
				}
				try
				{
					FileSystemTool.DirectoryCopy(pobranaPaczka.GetPathToExtractedFormFolder(pobranyFormularz), sciezkaDestination, true);
					// The copied files are locked read-only once they sit in the package.
					FileLocker.Instancja.LockFilesInDirectory(sciezkaDestination, FileMode.Open, FileAccess.Read);
					/*
					 * Przenoszę dane z dotychczasowego formularza do nowego
					 */
					var copyStatus = new Status(true);
					var dataCopied = false;
					// Data is moved only when the form already has a files subdirectory. It is
					// copied from the old form's configuration file into the new one with the
					// data-transfer purpose.
					if (!string.IsNullOrWhiteSpace(packageForm.SubdirectoryWithFiles))
					{
						dataCopied = true;
						logger.Log(true, FormsManagerTexts.CopyingDataBetweenFormsInProgress);
						var parameters = new ParametryPrzenoszeniaDanych();
						parameters.CelPrzenoszenia = CelPrzenoszeniaDanych.PRZENOSZENIE_DANYCH;
						copyStatus = CopyDataBetweenForms(formsProvider, Path.Combine(package.GetPathToExtractedFormFolder(packageForm), Ustawienia.PlikKonfiguracyjny),
							Path.Combine(sciezkaDestination, Ustawienia.PlikKonfiguracyjny), licenseIsCommercial, parameters);
						if (!copyStatus.Success)
						{
							logger.Log(false, copyStatus.Message, copyStatus.Details);
							wynik = false;
						}
						else
						{
							logger.Log(true, FormsManagerTexts.CopyingDataBetweenFormsHasFinished);
						}
					}
					// This runs when no copy was attempted or it succeeded. After a failed copy
					// the result is false, and the new subfolder stays on disk without packageForm
					// being switched to it.
					if (!dataCopied || copyStatus.Success)
					{
						/*
						 * Przenoszę pliki dodatkowe i aktualizuję dane formularza w paczce
						 */
						var files = AdditionalInformationEntry.GetPathToTheFilesFolder(package.GetPathToExtractedFormFolder(packageForm));
						if (Directory.Exists(files))
						{
							FileSystemTool.DirectoryCopy(files, AdditionalInformationEntry.GetPathToTheFilesFolder(sciezkaDestination), true);
						}
						// The configuration is deep-copied through JSON, so packageForm does not
						// share that object with the downloaded package.
						packageForm.FinancialStatementAdditionalInformation.Configuration = ObjectCopier.ObjectCopier.CloneJson<AdditionalInformationConfig>(pobranyFormularz.FinancialStatementAdditionalInformation.Configuration);
						UpdateAdditionalData(package, packageForm, pobranyFormularz, sciezkaDestination);
						// Only the folder name is stored, not the full path; it is resolved
						// against the package's forms subdirectory.
						packageForm.SubdirectoryWithFiles = folderZPobranymiPlikami;
						packageForm.WersjaPliku = drukPaczkaInfo.DrukPaczka.IdWersjaPlik;
						packageForm.PackAllFiles = true;
					}
				}
				catch
				{
					// Any exception while copying or updating ends here with a generic message.
					// Fields already assigned above keep their new values.
					logger.Log(false, FormsManagerTexts.ErrorCopyingFormFileFromSelectedFormFile);
					wynik = false;
				}
			} while (false);
			/*
			 * Usuwam tymczasowe dane z dysku
			 */
			try
			{
				// The cleanup runs after success and failure alike. Each lock is released before
				// deleting, and any exception is swallowed without changing the result.
				if (File.Exists(downloadedFilePath))
				{
					FileLocker.Instancja.UnlockFileStream(downloadedFilePath);
					File.Delete(downloadedFilePath);
				}
				if (Directory.Exists(unpackedFormPath))
				{
					FileLocker.Instancja.UnlockLockedFiles(unpackedFormPath);
					Directory.Delete(unpackedFormPath, true);
				}
				if (Directory.Exists(extractedPackagePath))
				{
					FileLocker.Instancja.UnlockLockedFiles(extractedPackagePath);
					Directory.Delete(extractedPackagePath, true);
				}
			}
			catch
			{
			}
			// The return value is true when the form was updated or when the server entry had no
			// file links.
			return wynik;
		}
	}
}
