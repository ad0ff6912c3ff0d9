using StatusOperacji;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using WzoryDrukowUstawienia;

namespace DrukProject.ExternalAttachments.AttachmentsPacker
{
    /// <summary>
    /// Klasa służąca do pakowania załączników w archiwum
    /// </summary>
    public abstract class Packer
    {
        /// <summary>
        /// Spakuj załączniki
        /// </summary>
        /// <param name="filesToPack">Pliki do spakowania w archiwum (np. załączniki)</param>
        /// <param name="zipOutputPath">Ścieżka do pliku archiwum, do którego zostaną spakowane pliki</param>
        /// <param name="cancellationToken">Służy do anulowania tej operacji</param>
        public abstract Status Pack(IEnumerable<FileToPack> filesToPack, string zipOutputPath, CancellationToken cancellationToken);

        /// <summary>
        /// Funkcja sprawdza, czy pliki nadają się do spakowania
        /// </summary>
        /// <param name="filesToPack">Pliki do spakowania</param>
        protected Status CheckFiles(IEnumerable<FileToPack> filesToPack)
        {
            // Null and empty input are rejected the same way, before any other check runs.
            if (filesToPack == null || !filesToPack.Any())
            {
                return new Status(false, Resources.ERROR_NO_FILES);
            }

			// pliki powinny mieć unikatowe nazwy (wielkość liter nie ma znaczenia)
			bool thereAreDuplicatedFileNames = filesToPack.GroupBy(x => x.FileName.ToLower()).Any(g => g.Count() > 1); 

            // Two entries differing only in case, such as "A.pdf" and "a.pdf", count as duplicates
            // and stop the whole pack.
            if (thereAreDuplicatedFileNames)
            {
                return new Status(false, Resources.ERROR_THERE_ARE_DUPLIACTE_FILE_NAMES);
            }

            // The projection is lazy, so FirstOrDefault stops at the first failing name and
            // returns its Status unchanged.
            var statusesFilesName = filesToPack.Select(x => CheckForbiddenNamePart(x.FileName));
            var firstInvalidStatusFileName = statusesFilesName.FirstOrDefault(x => !x.Success);

			if (firstInvalidStatusFileName != null)
			{
				return firstInvalidStatusFileName;
			}

			// Existence is checked last and only the first missing file is reported, using its
			// archive name rather than its path.
			foreach (var fileToPack in filesToPack)
			{
				if (!File.Exists(fileToPack.FilePath))
				{
					return new Status(false, Resources.ERROR_NO_EXIST_FILE + fileToPack.FileName + Resources.ERROR_AT_CHECK);
				}
			}	

			return new Status(true);
        }

        /// <summary>
        /// Sprawdź czy dana nazwa pliku zawiera zabronione części (np. nazwę formularza deklaracji 'NameOfEdeklaracjeArchiveWithExternalAttachments')
        /// </summary>
        /// <param name="fileName">Nazwa pliku (np. formularz.pdf)</param>
        public static Status CheckForbiddenNamePart(string fileName)
        {
            // Only the name without extension is forbidden, so with a setting like "x.zip" any
            // file whose name contains "x" in any case is rejected.
            var forbiddenNamePartToSplit = Ustawienia.NameOfEdeklaracjeArchiveWithExternalAttachments;
            string forbiddenName = Path.GetFileNameWithoutExtension(forbiddenNamePartToSplit);

            if (fileName.ToLower().Contains(forbiddenName.ToLower()))
            {
                return new Status(false, Resources.ERROR_NAME_FILE_CONTAINSFORBIDDEN_PART + forbiddenName + Resources.WHITESPACE_SIGN + Resources.ERROR_NAME_FILE_CONTAINSFORBIDDEN_PART_CIRCUMSTANCE);
            }

            return new Status(true);
        }
    }
}
