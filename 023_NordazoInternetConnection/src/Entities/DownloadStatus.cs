/*
 * Carries the outcome of a download attempt: a success flag, a message and a file path.
 */
namespace Nordazo.InternetConnection.Entities
{
    public class DownloadStatus : Interfaces.IDownloadStatus
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public string FilePath { get; set; }
        public DownloadStatus(bool status)
        {
            Success = status;
            // Both strings start empty rather than null until a caller sets them.
            Message = string.Empty;
            FilePath = string.Empty;
        }
    }
}
