namespace DrukProject.ExternalAttachments.AttachmentsPacker
{
    /// <summary>
    /// Plik do spakowania
    /// </summary>
    public class FileToPack
    {
        /// <summary>
        /// Ścieżka do pliku
        /// </summary>
        public string FilePath { get; private set; }

        /// <summary>
        /// Pełna nazwa pliku wraz z rozszerzeniem i bez ścieżki do pliku
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// Parameterless constructor leaves both properties null; CheckFiles later calls
        /// FileName.ToLower, so such an instance fails with an exception there.
        /// </summary>
        public FileToPack()
        {

        }

        /// <summary>
        /// FileName becomes the entry name inside the archive, while FilePath only locates the
        /// source on disk.
        /// </summary>
        public FileToPack(string fileName, string filePath) : this()
        {
            FileName = fileName;
            FilePath = filePath;
        }
    }
}
