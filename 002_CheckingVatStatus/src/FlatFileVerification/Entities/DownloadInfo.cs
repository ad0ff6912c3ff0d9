/*
 * Carries a download's progress and outcome to the callback. DataToDownload is the Content-Length,
 * or 0 when the size is unknown, and DownloadedData is the bytes written so far.
 */
using StatusOperacji;

namespace CheckingVatStatus.FlatFileVerification.Entities
{
    public class DownloadInfo
    {
        public int DataToDownload { get; set; }
        public int DownloadedData { get; set; }
        public bool DownloadDataSuccessfull { get; set; }
        public Status DownloadStatus { get; set; }
        public string FilePath { get; set; }

        public DownloadInfo()
        {
            DownloadStatus = new Status(true);
        }
    }
}
