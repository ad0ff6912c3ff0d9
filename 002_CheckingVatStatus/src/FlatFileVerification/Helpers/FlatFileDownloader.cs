/*
 * Downloads a file over HTTP to a local path on a background thread and reports progress through a
 * callback. The worker reads Content-Length for the expected size and removes any existing file at
 * the target. It then copies the response in chunks of up to 8192 bytes, invoking the callback
 * after each chunk. On error the partial file is deleted and the callback gets a failed status.
 * Cancellation stops the work without a callback.
 */
using CheckingVatStatus.FlatFileVerification.Entities;
using CheckingVatStatus.FlatFileVerification.Messages;
using ExceptionExtensionProject;
using StatusOperacji;
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace CheckingVatStatus.FlatFileVerification.Helpers
{
    public class FlatFileDownloader
    {
        /// <summary>
        /// Returns immediately, and the callback runs on the new thread.
        /// </summary>
        public void DownloadFlatFile(Action<DownloadInfo> downloadUpdateInfo, string addressToDownloadFlatFile, string filePath, CancellationToken cancellationToken)
        {
            ThreadStart threadStart = new ThreadStart(() => DownloadFlatFileThread(downloadUpdateInfo, addressToDownloadFlatFile, filePath, cancellationToken));

            Thread t = new Thread(threadStart);
            t.Start();
        }

        private void InformAboutError(
            Action<DownloadInfo> downloadUpdateInfo, DownloadInfo downloadInfo, Exception ex)
        {
            // Puts the exception text in Message, leaves Details unset, and reports the same
            // DownloadInfo.
            Status status = new Status(false) { Message = ExceptionExtension.ErrorInfo(ex) };
            downloadInfo.DownloadStatus = status;
            downloadUpdateInfo.Invoke(downloadInfo);
        }

        private void DownloadFlatFileThread(Action<DownloadInfo> downloadUpdateInfo, string addressToDownloadFlatFile, string filePath, CancellationToken cancellationToken)
        {
            DownloadInfo downloadInfo = new DownloadInfo { FilePath = filePath };
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }
            FileStream fstr = null;
            try
            {
                WebRequest webRequest = WebRequest.Create(new Uri(addressToDownloadFlatFile));
                WebResponse fileResponse = webRequest.GetResponse();

                // Stays 0 when the header is absent, which the copy loop treats as an unknown
                // size.
                int length = 0;
                for (int i = 0; i < fileResponse.Headers.Count; i++)
                {
                    try
                    {
                        string val = fileResponse.Headers.Get(i);
                        // Keys are lowercased, so any casing of Content-Length matches. A value
                        // that does not convert to int reports an error and stops the download.
                        switch (fileResponse.Headers.GetKey(i).ToLower())
                        {
                            case "content-length":
                                length = Convert.ToInt32(val);
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        InformAboutError(downloadUpdateInfo, downloadInfo, ex);
                        return;
                    }
                }

                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }

                // FileMode.CreateNew below throws if the file exists, so an old copy has to be
                // removed first.
                if (File.Exists(filePath))
                {
                    try
                    {
                        File.Delete(filePath);
                    }
                    catch (Exception ex)
                    {
                        InformAboutError(downloadUpdateInfo, downloadInfo, ex);
                        return;
                    }
                }

                Stream fileStreamResult = fileResponse.GetResponseStream();

                downloadInfo.DataToDownload = length;

                int dataDownloaded = 0;
                int bytesSize;

                byte[] downloadBuffer = new byte[8192];

                fstr = new FileStream(filePath, FileMode.CreateNew);

                // With an unknown size the loop runs until Read returns 0. With a known size it
                // stops once that many bytes are written.
                while (length == 0 || dataDownloaded < length)
                {
                    int bytesSizeRequest = 8192;
                    // Cuts the last request to the remaining bytes; for 20000 bytes the reads ask
                    // for 8192, 8192 and then 3616.
                    if (length != 0 && dataDownloaded + bytesSizeRequest > length)
                    {
                        bytesSizeRequest = length - dataDownloaded;
                    }
                    bytesSize = fileStreamResult.Read(downloadBuffer, 0, bytesSizeRequest);

                    if (bytesSize <= 0)
                    {
                        break;
                    }

                    fstr.Write(downloadBuffer, 0, bytesSize);

                    // The chunk is already written when cancellation is seen, so a partial file
                    // stays on disk.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        fstr.Close();
                        fileStreamResult.Close();
                        return;
                    }

                    dataDownloaded += bytesSize;
                    if (downloadUpdateInfo != null)
                    {
                        downloadInfo.DownloadedData = dataDownloaded;
                        downloadUpdateInfo.Invoke(downloadInfo);
                    }
                }
                fstr.Close();
                fileStreamResult.Close();
                // Success is flagged only after both streams close, so the file is complete and
                // released when the callback sees it.
                downloadInfo.DownloadDataSuccessfull = true;
                downloadUpdateInfo.Invoke(downloadInfo);
            }
            catch (Exception ex)
            {
                // The stream is closed first so its open handle does not block the delete. Cleanup
                // errors are ignored, so the original exception is the one reported.
                if (filePath.Length > 0)
                {
                    try
                    {
                        if (fstr != null)
                        {
                            fstr.Close();
                        }
                        File.Delete(filePath);
                    }
                    catch
                    {
                        //ignore
                    }
                }
                InformAboutError(downloadUpdateInfo, downloadInfo, ex);
            }
        }
    }
}
