/*
 * Unpacks an archive on a background thread into a destination folder, dropping folder structure,
 * and reports progress through a callback. The info object and the callback are kept in fields so
 * the progress event handler can update and report them during extraction.
 */
using CheckingVatStatus.FlatFileVerification.Entities;
using CheckingVatStatus.FlatFileVerification.Messages;
using ExceptionExtensionProject;
using SharpCompress.Archives;
using SharpCompress.Archives.SevenZip;
using SharpCompress.Common;
using SharpCompress.Readers;
using StatusOperacji;
using System;
using System.Threading;

namespace CheckingVatStatus.FlatFileVerification.Helpers
{
    public class FlatFileExtractor
    {
        private ExtractionInfo extractionInfo;
        private Action<ExtractionInfo> extractionUpdateInfo;

        /// <summary>
        /// Returns at once, and the callback runs on the new thread.
        /// </summary>
        public void ExtractFlatFile(Action<ExtractionInfo> extractionUpdateInfo, string filePath, string destinationPath, CancellationToken cancellationToken)
        {
            extractionInfo = new ExtractionInfo { ExtractedFilePath = filePath };
            this.extractionUpdateInfo = extractionUpdateInfo;
            ThreadStart threadStart = new ThreadStart(() => ExtractFlatFileThread(filePath, destinationPath, cancellationToken));

            Thread t = new Thread(threadStart);
            t.Start();
        }

        private void ExtractFlatFileThread(string filePath, string destinationPath, CancellationToken cancellationToken)
        {
            Status status = new Status(true);
            try
            {
                // ArchiveFactory detects the archive format from the file, and the reader returns
                // entries one after another.
                using (IReader reader = ArchiveFactory.Open(filePath).ExtractAllEntries())
                {
                    reader.EntryExtractionProgress += Reader_EntryExtractionProgress;

                    while (reader.MoveToNextEntry())
                    {
                        if (cancellationToken.IsCancellationRequested)
                        {
                            // Cancellation returns without a callback and leaves any entries
                            // already written.
                            return;
                        }
                        if (!reader.Entry.IsDirectory)
                        {
                            // ExtractFullPath = false drops folder names, so every entry lands
                            // directly in destinationPath and same-named entries overwrite each
                            // other.
                            reader.WriteEntryToDirectory( destinationPath, new ExtractionOptions { ExtractFullPath = false, Overwrite = true });
                        }
                    }
                }
                extractionInfo.ExtractionFinishedSuccessfully = true;
                extractionUpdateInfo.Invoke(extractionInfo);
            }
            catch (Exception ex)
            {
                // A failure reports a status with UnzipError and the exception details, and
                // ExtractionFinishedSuccessfully is not set.
                status.Success = false;
                status.Message = GettingFlatFileMessages.UnzipError;
                status.Details = ExceptionExtension.ErrorInfo(ex);
                extractionInfo.ExtractionStatus = status;
                extractionUpdateInfo.Invoke(extractionInfo);
            }
        }

        /// <summary>
        /// Runs during an entry's extraction. It copies the entry's name, size and exact read
        /// percentage into the shared info and reports it, so the callback can run repeatedly for
        /// one entry.
        /// </summary>
        private void Reader_EntryExtractionProgress(object sender, ReaderExtractionEventArgs<IEntry> e)
        {
            extractionInfo.ExtractedEntryName = e.Item.Key;
            extractionInfo.ExtractedEntrySize = e.Item.Size;
            extractionInfo.PercentageRead = e.ReaderProgress.PercentageReadExact;
            extractionUpdateInfo.Invoke(extractionInfo);
        }
    }
}
