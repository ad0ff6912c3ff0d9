using System;
using System.Linq;
using System.Threading;
using DostawcaDrukowProject.Enums;
using DostawcaDrukowProject.Entities;
using DostawcaDrukowProject.FormsManager.Update;
using DostawcaDrukowProject.Helpers;
using DostawcaDrukowProject.Interfaces;
using DrukProject.Entities.Package;
using WzoryDrukowWebService.DrukiWebService;
using StatusOperacji;
using DostawcaDrukowProject.FormsManager.Texts;
using System.Threading.Tasks;
using System.IO;
using WzoryDrukowUstawienia;
using gm = Nordazo.FileSystemTools.FileSystemTool;
using ExceptionExtensionProject;

namespace DostawcaDrukowProject.FormsManager
{
    /// <summary>
    /// Klasa odpowiedzialna za manipulacje na formuarzach, ich paczkami oraz wszystko co związane z kopiowaniem.
    /// </summary>
    public partial class FormsManager : IDocumentServerInfoProvider, IPackageFormsManipulator
    {
        #region Download / forms update

        /// <summary>
        /// Metoda sprawdza czy są dostępne nowe wersje formularzy dla wszystkich wzorów paczki
        /// </summary>
        /// <param name="upoPackage">Paczka dla której zostanie sprawdzony status aktualizacji.</param>
        /// <returns>
        /// Zwraca true gdy istnieją aktualizacje dla jakichkolwiek formularzy z paczki.<br></br>
        /// <br>Uzyskany wynik można sprawdzić aktualizując paczkę metodą UpdatePackage. </br>
        /// </returns>
        public async Task<bool> AreThereAnyNewVersionsAvailable(Package upoPackage)
        {
            // Yields at once so the rest, including the synchronous server query, runs as a
            // continuation rather than before the caller gets the task.
            await TaskEx.Delay(0);

            if (upoPackage == null)
                return false;

            // This token source is never cancelled, so the server query cannot be cut short from
            // here.
            CancellationToken cancellationToken = new CancellationTokenSource().Token;
            EmptyStatusLoggerWithSummary statusLogger = new EmptyStatusLoggerWithSummary();
            DrukiPaczkaInfo packageFormsInfoFromServer = GetFormsInfoFromServer(upoPackage, cancellationToken, statusLogger);

            // Any failure, whether logged, a null reply or a false status, is reported as "no new
            // versions" rather than thrown.
            if (statusLogger.ThereWasError)
                return false;
            if (packageFormsInfoFromServer == null)            
                return false;
            if (!packageFormsInfoFromServer.Status)
                return false;

            PackageUpdateInfo updateInfo = new PackageUpdateInfo();
            updateInfo.GeneratePackageUpdateInfo(upoPackage, packageFormsInfoFromServer);
            // True only when the collection exists and holds at least one entry; a null collection
            // counts as no updates.
            return updateInfo.UpdateInfoCollection?.Any() == true;
        }

        /// <summary>
        /// Pobiera pojedyncze formularze z serwera
        /// </summary>
        /// <param name="documentType">Typ formularza.</param>
        /// <param name="idDocument">Id formularza. Parametr opcjonalny - gdy jest null pobiera najnowszy dokument danego typu. </param>
        /// <param name="wersjaDokumentu">Wersja dowumentu. Parametr opcjonalny - gdy jest null pobiera najnowsza wersję dokumentu. <br></br>
        /// <br>Konieczne jest okreslenie wersji jezeli wymagany jest konkretny formularz wydrukowany w konkretnej wersji aplikacji</br></param>
        public async Task<DownloadFromServerResult> DownloadFormFromServer(DostawcaDrukowProject.Enums.DocumentType documentType, int? idDocument, string wersjaDokumentu)
        {
            DownloadFromServerResult result = default(DownloadFromServerResult);
            StatusOperacji.Status status = new StatusOperacji.Status(true);
            try
            {
                result = await new DocumentProvider(this, new Nordazo.InternetConnection.FileDownloader(), documentType, idDocument, wersjaDokumentu).DownloadFromServerAsync();
                if (result.Status.Success)
                {
                    // A new GUID folder per download keeps two downloads of the same form from
                    // colliding in the temporary path.
                    string destinationDir = Path.Combine(Ustawienia.SciezkaTymczasowa, Guid.NewGuid().ToString());
                    if (!Directory.Exists(destinationDir))
                        Directory.CreateDirectory(destinationDir);

                    // When the server gives no short name, the temp file's own name is kept with
                    // its extension swapped; otherwise the short name gets the extension appended,
                    // so a name containing dots keeps them.
                    string destinationFileName = !string.IsNullOrEmpty(result.DownloadedDocumentShortFileName) ? result.DownloadedDocumentShortFileName + Ustawienia.RozszerzeniePlikNordazo : Path.ChangeExtension(Path.GetFileName(result.DownloadedDocumentTempFilePath), Ustawienia.RozszerzeniePlikNordazo);
                    string destinationFile = Path.Combine(destinationDir, destinationFileName);
                    StatusOperacji.Status moveStatus = gm.MoveAndReplaceFile(result.DownloadedDocumentTempFilePath, destinationFile, false, string.Empty);
                    if (!moveStatus.Success)
                        throw new IOException(moveStatus.Details);
                    // The caller gets the moved file's path, not the original temp path, which no
                    // longer holds the file.
                    result.DownloadedDocumentTempFilePath = destinationFile;                  
                }
            }
            catch (Exception ex)
            {
                string ExceptionMessage = ExceptionExtension.ErrorInfo(ex);
                status.Success = false;
                status.Message = "Błąd podczas pobrania pliku.";
                status.Details = ExceptionMessage;
                // The partial result is dropped; on error the caller gets a fresh result carrying
                // only the failed status and exception details.
                result = new DownloadFromServerResult();
                result.Status = status;
            }
            return result;
        }
        #endregion
    }
}
