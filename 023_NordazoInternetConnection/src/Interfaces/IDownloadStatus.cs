using System;

namespace Nordazo.InternetConnection.Interfaces
{
    /// <summary>
    /// Interface used as a complex return value informing the status of the operation.
    /// </summary>
    public interface IDownloadStatus
    {
        /// <summary>
        /// Success = true means operation run succesfuly.
        /// If true, path to downloaded file should be present.
        /// If false, path to file should be null.
        /// </summary>
        Boolean Success { get; set;}

        /// <summary>
        /// Message containing operation status description.
        /// </summary>
        String Message { get; set; }

        /// <summary>
        /// Path of file that was downloaded.
        /// </summary>
        String FilePath { get; set; }
    }
}
