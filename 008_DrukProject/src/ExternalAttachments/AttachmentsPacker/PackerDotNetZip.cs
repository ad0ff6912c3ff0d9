using ExceptionExtensionProject;
using StatusOperacji;
using Ionic.Zip;
using System;
using System.Collections.Generic;
using System.Threading;
using WzoryDrukowUstawienia;

namespace DrukProject.ExternalAttachments.AttachmentsPacker
{
    /// <summary>
    /// Klasa służąca do pakowania załączników
    /// </summary>
    public class PackerDotNetZip : Packer
    {
        /// <summary>
        /// Spakuj załączniki
        /// </summary>
        /// <param name="filesToPack">Pliki do spakowania w archiwum (np. załączniki)</param>
        /// <param name="zipOutputPath">Ścieżka do pliku archiwum, do którego zostaną spakowane pliki</param>
        /// <param name="cancellationToken">Służy do anulowania tej operacji</param>
        public override Status Pack(IEnumerable<FileToPack> filesToPack, string zipOutputPath, CancellationToken cancellationToken)
        {
            // Validation runs before the archive is opened, so a failed check never creates or
            // touches the output file.
            var checkingStatus = CheckFiles(filesToPack);

            if (!checkingStatus.Success)
            {
                return checkingStatus;
            }

            try
            {
                using (ZipFile zip = new ZipFile())
                {
                    foreach (var fileToPack in filesToPack)
                    {
                        // Cancellation is polled once per file before adding it; returning here
                        // leaves the using block without Save, so no archive is written.
                        if (cancellationToken.IsCancellationRequested)
                        {
                            return new Status(false, Resources.LATE_ABORTION);
                        }

                        var entry = zip.AddFile(fileToPack.FilePath);
                        entry.CompressionMethod = CompressionMethod.Deflate;
                        // Renaming after AddFile replaces the source path with the validated
                        // unique name, keeping the archive flat.
                        entry.FileName = fileToPack.FileName;
                    }

                    // Files are read and compressed during Save, so a file removed after
                    // CheckFiles surfaces here and ends in the catch below.
                    zip.Save(zipOutputPath);
                }

                return new Status(true);
            }
            catch(Exception ex)
            {
                // Any failure, including from Save, is turned into a failed Status, so callers
                // never receive an exception from this method.
                return new Status(false, ex.Message, ex.ErrorInfo());
            }
        }
    }
}
