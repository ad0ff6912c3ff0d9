/*
 * Result of a listing of online files: a success flag, a message and the files found.
 */
using System.Collections.Generic;

namespace PelraVia.General.Tools.FileDownloader
{
    public class OnlineFilesInfo
    {
        private bool _success;

        /// <summary>
        /// Success and Message are read-only outside this assembly, while Files stays publicly
        /// settable.
        /// </summary>
        public bool Success
        {
            get => _success;
            internal set => _success = value;
        }

        private string _message;

        public string Message
        {
            get => _message;
            internal set => _message = value;
        }

        public List<OnlineFileInfo> Files { get; set; }
    }
}
