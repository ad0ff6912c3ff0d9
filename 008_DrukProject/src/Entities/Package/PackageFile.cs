/*
 * Represents one file stored in a package folder, placed either directly under a parent folder or
 * in a numbered subdirectory, and named either after its source file or after a default name from
 * the settings plus the source extension. The write methods build the target path, create its
 * directory, ask FileLocker to release the file, write it, set FileHasChanged and then lock it
 * again for reading. Failures are returned in a Status rather than thrown. Every property setter
 * raises PropertyChanged only when the value actually differs.
 */
using System;
using System.ComponentModel;
using System.IO;
using FileLockerProject;
using StatusOperacji;
using WzoryDrukowUstawienia;

namespace DrukProject.Entities.Package
{
    public class PackageFile : MarshalByRefObject, INotifyPropertyChanged
    {
        #region Private fields

        private Guid _guid;
        /// <summary>
        /// Set to true by each write method after a successful write and never reset in this class;
        /// the XmlIgnore attribute keeps it out of XML serialization.
        /// </summary>
        private bool _fileHasChanged;
        private string _storedFileName;
        private string _subdirectory;
        private string _sourceFileName;

        #endregion Private fields

        #region Public properties

        public event PropertyChangedEventHandler PropertyChanged;

        [System.Xml.Serialization.XmlIgnore]
        public bool FileHasChanged
        {
            get
            {
                return _fileHasChanged;
            }

            set
            {
                if (_fileHasChanged == value)
                    return;

                _fileHasChanged = value;
                NotifyPropertyChanged(this, "FileHasChanged");
            }
        }

        public Guid Guid
        {
            get
            {
                return _guid;
            }
            set
            {
                if (_guid == value)
                    return;

                _guid = value;

                NotifyPropertyChanged(this, "Guid");
            }
        }

        public string StoredFileName
        {
            get
            {
                return _storedFileName;
            }
            set
            {
                // String.Compare returns 0 for two nulls or equal strings, so assigning the same
                // value raises no notification.
                if (String.Compare(_storedFileName, value) == 0)
                    return;

                _storedFileName = value;
                NotifyPropertyChanged(this, "StoredFileName");
            }
        }

        public string Subdirectory
        {
            get
            {
                return _subdirectory;
            }
            set
            {
                if (String.Compare(_subdirectory, value) == 0)
                    return;

                _subdirectory = value;
                NotifyPropertyChanged(this, "Subdirectory");
            }
        }

        public string SourceFileName
        {
            get
            {
                return _sourceFileName;
            }
            set
            {
                if (String.Compare(_sourceFileName, value) == 0)
                    return;

                _sourceFileName = value;
                NotifyPropertyChanged(this, "SourceFileName");
            }
        }
        #endregion Public properties

        #region Konstruktory

        /// <summary>
        /// Leaves Guid as Guid.Empty, the names and Subdirectory null, and FileHasChanged false;
        /// they are meant to be assigned through the setters afterwards.
        /// </summary>
        public PackageFile()
        {

        }

        public PackageFile(String sourceFileNameOrFullPath, string parentFolder, bool preserveOriginalFileName, bool generateUniqueFileDirectory)
        {
            // Only Name and Extension are read from this FileInfo, so the source file does not
            // need to exist.
            var file = new FileInfo(sourceFileNameOrFullPath);
            SourceFileName = file.Name;

            Guid = Guid.NewGuid();

            // When this is false, Subdirectory stays null and GeneratePathToTheFile places the
            // file directly in parentFolder.
            if (generateUniqueFileDirectory)
            {
                Subdirectory = GenerateSubdirectoryNumber(parentFolder);
            }

            // For a source "scan.pdf" with preserveOriginalFileName false, the stored name is the
            // configured default name followed by ".pdf".
            StoredFileName = preserveOriginalFileName ? SourceFileName : Ustawienia.PackageFilesDefaultFileName + file.Extension;
        }

        /// <summary>
        /// Returns the smallest non-negative integer, as text, that is not yet a directory under
        /// parentFolder: if "0" and "1" exist, it returns "2". It only checks and does not create
        /// the directory.
        /// </summary>
        private string GenerateSubdirectoryNumber(string parentFolder)
        {
            string previousSubdirectoryNumber = string.Empty;
            for (int i = 0; i <= Int32.MaxValue; i++)
            {
                previousSubdirectoryNumber = i.ToString();
                string subdirectoryPath = Path.Combine(parentFolder, previousSubdirectoryNumber);
                if (!Directory.Exists(subdirectoryPath))
                {
                    return previousSubdirectoryNumber;
                }
            }
            // przy prawidłowym założeniach, dojście do tego miejsca jest praktycznie niemożliwe, bo by trzeba wygenerować 2,147,483,647 katalogów
            return previousSubdirectoryNumber;
        }

        #endregion

        #region Pochodne właściwości publiczne

        public string GeneratePathToTheFile(string parentFolder)
        {
            // A null Subdirectory or StoredFileName becomes an empty segment, so with Subdirectory
            // "3" and StoredFileName "a.pdf" the path is parentFolder\3\a.pdf, and without a
            // subdirectory it is parentFolder\a.pdf.
            return Path.Combine(parentFolder, Subdirectory ?? string.Empty, StoredFileName ?? string.Empty);
        }

        #endregion Pochodne właściwości publiczne

        #region Pomocnicze właściwości i metody prywatne

        private string PrepareSubdirectory(string parentFolder)
        {
            // Both names must be set, otherwise the path would point at the directory itself
            // instead of a file.
            if (string.IsNullOrEmpty(SourceFileName) || string.IsNullOrEmpty(StoredFileName))
            {
                throw new InvalidOperationException("Nie podano nazwy pliku.");
            }

            string fullpath = GeneratePathToTheFile(parentFolder);

            var targetNewFile = new FileInfo(fullpath);
            // DirectoryInfo.Create also creates any missing parent directories and does nothing if
            // the directory already exists.
            if (targetNewFile.Directory != null && !targetNewFile.Directory.Exists)
                targetNewFile.Directory.Create();

            return fullpath;
        }

        #endregion Pomocnicze właściwości i metody prywatne

        #region Metody publiczne

        public Status CopyNewFile(string sourceFilePath, string parentFolder)
        {
            var status = new Status(true);
            try
            {
                string newFilePath = PrepareSubdirectory(parentFolder);
                // The file is released first, because a read lock held from an earlier write would
                // otherwise block overwriting it.
                FileLocker.Instancja.UnlockFileStream(newFilePath);

                // Overwrite is allowed, so copying again replaces the earlier stored file.
                File.Copy(sourceFilePath, newFilePath, true);
                // Reached only after the copy succeeded; if the relock below fails, the flag stays
                // true even though the returned status reports failure.
                FileHasChanged = true;

                // After writing, the file is held open read-only and shared for reading, so other
                // readers can still open it.
                FileLocker.Instancja.LockFileStream(newFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
            }
            catch (Exception ex)
            {
                // Any exception, including the missing-name check in PrepareSubdirectory, ends up
                // here as a failed status carrying the exception message.
                status.Success = false;
                status.Message = ex.Message;
            }

            return status;
        }

        public Status CreateFileFromStringContent(String content, string parentFolder)
        {
            var status = new Status(true);
            try
            {
                string newFilePath = PrepareSubdirectory(parentFolder);
                FileLocker.Instancja.UnlockFileStream(newFilePath);
                // WriteAllText replaces the whole file with the given string.
                File.WriteAllText(newFilePath, content);
                FileHasChanged = true;

                FileLocker.Instancja.LockFileStream(newFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
            }
            catch (Exception ex)
            {
                status.Success = false;
                status.Message = ex.Message;
            }

            return status;
        }

        public Status CreateFileFromByteArrayContent(Byte[] content, string parentFolder)
        {
            var status = new Status(true);
            try
            {
                string newFilePath = PrepareSubdirectory(parentFolder);
                FileLocker.Instancja.UnlockFileStream(newFilePath);
                // WriteAllBytes replaces the whole file with the given bytes.
                File.WriteAllBytes(newFilePath, content);
                FileHasChanged = true;

                FileLocker.Instancja.LockFileStream(newFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
            }
            catch (Exception ex)
            {
                status.Success = false;
                status.Message = ex.Message;
            }

            return status;
        }

        public string GetFileMimeType()
        {
            if (string.IsNullOrWhiteSpace(SourceFileName))
            {
                return string.Empty;
            }
            string mimeType;
            // The extension is taken from SourceFileName, not StoredFileName; the two share an
            // extension unless they were set separately.
            string extension = Path.GetExtension(SourceFileName);
            mimeType = DrukProject.ExternalAttachments.Tools.FileTypeTools.GetFileMimeType(extension);
            return mimeType;
        }

        #endregion Metody publiczne

        protected void NotifyPropertyChanged(Object sender, String propertyName)
        {
            // The sender passed in is forwarded as is, and nothing is raised while no handler is
            // attached.
            if (this.PropertyChanged != null)
                this.PropertyChanged(sender, new PropertyChangedEventArgs(propertyName));
        }
    }
}
