using System;
using System.Linq;
using System.Threading.Tasks;

namespace Nordazo.InternetConnection.Interfaces
{
    /// <summary>
    /// Downloads document from internet.
    /// </summary>
    public interface IFileDownloader
    {
        /// <summary>
        /// Tries to download document.
        /// </summary>
        /// <returns>Status of the download operation</returns>
        Task<IDownloadStatus> DownloadDocumentAsync(String documentAddress, String documentTestAddress);
    }
}
