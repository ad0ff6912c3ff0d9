/*
 * Downloads a document from an address into a local download folder and reports the outcome as a
 * status object instead of throwing. The constructor makes sure that folder exists.
 * DownloadDocumentAsync first checks connectivity against a separate test address through the
 * shared ConnectionChecker instance. It then saves the document under a fresh GUID-based file name
 * and accepts it only if the file is non-empty. Each failure path, exceptions included, returns
 * Success false with a message built from the error texts.
 */
namespace Nordazo.InternetConnection
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.ComponentModel;
    using global::System.Diagnostics;
    using global::System.IO;
    using global::System.Linq;
    using global::System.Net;
    using global::System.Resources;
    using global::System.Runtime.CompilerServices;
    using global::System.Text;
    using global::System.Threading.Tasks;

    public class FileDownloader : global::Nordazo.InternetConnection.Interfaces.IFileDownloader
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public FileDownloader()
        {
            // The folder is created only when missing, so repeated construction leaves an existing
            // folder and its files in place.
            if (DirectoryExists(GetDownloadDirectory()))
            {
                return;
            }
            global::System.IO.Directory.CreateDirectory(GetDownloadDirectory());
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public async global::System.Threading.Tasks.Task<global::Nordazo.InternetConnection.Interfaces.IDownloadStatus> DownloadDocumentAsync(string documentAddress, string documentTestAddress)
        {
            // Starts as a failure, so any path that never sets Success to true still reports
            // failure.
            global::Nordazo.InternetConnection.Entities.DownloadStatus downloadStatus = new global::Nordazo.InternetConnection.Entities.DownloadStatus(false);
            try
            {
                // If the test address is unreachable, no download is tried, and the checker's own
                // message is appended on its own line under the general error text.
                StatusOperacji.Status status = global::Nordazo.InternetConnection.ConnectionChecker.Instance.CheckConnection(documentTestAddress);
                if (!status.Success)
                {
                    downloadStatus.Success = false;
                    downloadStatus.Message = Nordazo.InternetConnection.Texts.InternetConnectionTexts.ErrorDownloadingFileGeneral + global::System.Environment.NewLine + status.Message;
                    return downloadStatus;
                }
                // A malformed address throws here and is turned into a failure message by the
                // catch below.
                global::System.Uri documentUri = new global::System.Uri(documentAddress, UriKind.RelativeOrAbsolute);
                using (global::System.Net.WebClient webClient = new global::System.Net.WebClient())
                {
                    // A new GUID per call keeps repeated or concurrent downloads from writing to
                    // the same file.
                    string tempPath = System.IO.Path.Combine(GetDownloadDirectory(), Guid.NewGuid().ToString() + Encoding.Unicode.GetString(new byte[] { 126, 0, 116, 0, 109, 0, 112, 0 }));
                    await webClient.DownloadFileTaskAsync(documentUri, tempPath);
                    // A zero-byte download counts as a failure, and FilePath is left unset, so the
                    // caller gets no path to it.
                    if (System.IO.File.ReadAllBytes(tempPath).Length == 0)
                    {
                        downloadStatus.Success = false;
                        downloadStatus.Message = Nordazo.InternetConnection.Texts.InternetConnectionTexts.ErrorDownloadingFileEmptyFile;
                    }
                    else
                    {
                        downloadStatus.Success = true;
                        downloadStatus.Message = string.Empty;
                        downloadStatus.FilePath = tempPath;
                    }
                }
            }
            catch (global::System.Exception ex)
            {
                downloadStatus.Success = false;
                downloadStatus.Message = Nordazo.InternetConnection.Texts.InternetConnectionTexts.ErrorDownloadingFileGeneral + global::System.Environment.NewLine + ex.Message;
            }
            return downloadStatus;
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static bool DirectoryExists(string path)
        {
            return global::System.IO.Directory.Exists(path);
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static string GetDownloadDirectory()
        {
            return global::Environment2.AppPaths.uGqSIC5aF();
        }
    }
}
