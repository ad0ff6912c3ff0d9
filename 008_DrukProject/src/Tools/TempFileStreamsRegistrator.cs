/*
 * Keeps one process-wide list of FileStreams so that temporary files can later be closed and
 * deleted together. The single instance is created lazily with double-checked locking.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;


namespace DrukProject.Tools
{
    public sealed class TempFileStreamsRegistrator
    {
        /// <summary>
        /// Marked volatile so the unlocked first check sees a fully constructed instance.
        /// </summary>
        static volatile TempFileStreamsRegistrator _instance;

        private readonly List<FileStream> _fileStreams;

        static readonly object _syncRoot = new object();

        /// <summary>
        /// An explicit static constructor keeps the type from being marked beforefieldinit.
        /// </summary>
        static TempFileStreamsRegistrator() { }

        private TempFileStreamsRegistrator()
        {
            this._fileStreams = new List<FileStream>();
        }

        public static TempFileStreamsRegistrator Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (_instance == null)
                {
                    lock (_syncRoot)
                    {
                        if (_instance == null)
                            _instance = new TempFileStreamsRegistrator();
                    }
                }

                return _instance;
            }
        }


        public void RegisterFileStream(FileStream fileStream)
        {
            this._fileStreams.Add(fileStream);
        }


        /// <summary>
        /// Walks backwards so that Remove shifts no entry not yet visited. Each stream is closed,
        /// its file is deleted by its Name path, and the stream is unregistered. A failure is
        /// swallowed and that stream stays registered, so a later call retries it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteFileStreams()
        {
            if (_fileStreams != null)
            {
                for (int i = _fileStreams.Count - 1; i >= 0; i--)
                {
                    try
                    {
                        FileStream fileStream = _fileStreams[i];

                        fileStream.Close();

                        File.Delete(fileStream.Name);

                        _fileStreams.Remove(fileStream);
                    }
                    catch
                    {
                    }
                }
            }
        }
    }
}
