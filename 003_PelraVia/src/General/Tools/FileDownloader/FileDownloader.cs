/*
 * Downloads a document through the injected downloader, then moves the downloaded file to the
 * destination path, creating the destination folder first if needed. Every outcome is reported as
 * a Status rather than thrown.
 */
using System.IO;
using System.Threading.Tasks;
using StatusOperacji;

namespace PelraVia.General.Tools.FileDownloader
{
    public class FileDownloader : IFileDownloader
    {
        private readonly Nordazo.InternetConnection.Interfaces.IFileDownloader _fileDownloader;

        public FileDownloader(Nordazo.InternetConnection.Interfaces.IFileDownloader fileDownloader)
        {
            _fileDownloader = fileDownloader;
        }

        public async Task<Status> DownloadFile(string filePathToDownload, string destinationFilePath)
        {
            var downloadResult = await _fileDownloader.DownloadDocumentAsync(filePathToDownload, filePathToDownload);
            // A failed download stops here, passing the downloader's message through unchanged.
            if (!downloadResult.Success)
            {
                return new Status(false, downloadResult.Message);
            }

            try
            {
                var directoryPath = Path.GetDirectoryName(destinationFilePath);
                // When the destination folder is missing, execution falls through to create it
                // before moving.
                if (Directory.Exists(directoryPath))
                {
                    File.Move(downloadResult.FilePath, destinationFilePath);
                    return new Status(true);
                }

                Directory.CreateDirectory(directoryPath);
                File.Move(downloadResult.FilePath, destinationFilePath);
                return new Status(true);
            }
            catch (System.Exception e)
            {
                return new Status(false, e.Message);
            }
        }
    }
}
