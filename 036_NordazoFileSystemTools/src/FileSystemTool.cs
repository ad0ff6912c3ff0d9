using System;
using System.Collections.Generic;
using System.IO;
using ExceptionExtensionProject;
using StatusOperacji;

namespace Nordazo.FileSystemTools
{
    /// <summary>
    /// File and folder operations shared by the parts: replacing a file by another, copying folders,
    /// listing files and finding a free file name.
    /// </summary>
    public static class FileSystemTool
    {
        /// <summary>
        /// Moves sourceFilePath over destinationFilePath. The replaced destination is kept until the move
        /// succeeded and is put back if it fails; with keepDestinationCopy it stays as a copy beside the
        /// new file (name with a suffix, at the next free name). A failure is reported with errorMessage
        /// and the exception in Details.
        /// </summary>
        public static Status MoveAndReplaceFile(string sourceFilePath, string destinationFilePath, bool keepDestinationCopy, string errorMessage)
        {
            if (string.Equals(Path.GetFullPath(sourceFilePath), Path.GetFullPath(destinationFilePath), StringComparison.OrdinalIgnoreCase))
            {
                return new Status(true);
            }

            string copyFilePath = null;
            try
            {
                if (File.Exists(destinationFilePath))
                {
                    copyFilePath = NextAvailableFileName(AddSuffixToFileName(destinationFilePath, "_kopia"));
                    File.Move(destinationFilePath, copyFilePath);
                }

                File.Move(sourceFilePath, destinationFilePath);

                if (copyFilePath != null && !keepDestinationCopy)
                {
                    File.Delete(copyFilePath);
                }

                return new Status(true);
            }
            catch (Exception ex)
            {
                if (copyFilePath != null && File.Exists(copyFilePath) && !File.Exists(destinationFilePath))
                {
                    File.Move(copyFilePath, destinationFilePath);
                }

                return new Status(false, errorMessage, ex.ErrorInfo());
            }
        }

        /// <summary>
        /// The path itself when no file or folder has it, else the first free "name (n).ext" beside it.
        /// </summary>
        public static string NextAvailableFileName(string filePath)
        {
            if (!File.Exists(filePath) && !Directory.Exists(filePath))
            {
                return filePath;
            }

            string directory = Path.GetDirectoryName(filePath) ?? string.Empty;
            string name = Path.GetFileNameWithoutExtension(filePath);
            string extension = Path.GetExtension(filePath);
            for (int i = 1; ; i++)
            {
                string candidate = Path.Combine(directory, $"{name} ({i}){extension}");
                if (!File.Exists(candidate) && !Directory.Exists(candidate))
                {
                    return candidate;
                }
            }
        }

        /// <summary>
        /// The path with the suffix put between the file name and its extension.
        /// </summary>
        public static string AddSuffixToFileName(string filePath, string suffix)
        {
            return Path.Combine(Path.GetDirectoryName(filePath) ?? string.Empty,
                Path.GetFileNameWithoutExtension(filePath) + suffix + Path.GetExtension(filePath));
        }

        /// <summary>
        /// All files under the folder, its subfolders included.
        /// </summary>
        public static IEnumerable<string> GetAllFiles(string directoryPath)
        {
            return Directory.GetFiles(directoryPath, "*", SearchOption.AllDirectories);
        }

        /// <summary>
        /// Copies the folder's files into destinationDirectory (created when missing), overwriting files
        /// of the same name; with copySubDirectories the subfolders too.
        /// </summary>
        public static void DirectoryCopy(string sourceDirectory, string destinationDirectory, bool copySubDirectories)
        {
            var source = new DirectoryInfo(sourceDirectory);
            if (!source.Exists)
            {
                throw new DirectoryNotFoundException(sourceDirectory);
            }

            Directory.CreateDirectory(destinationDirectory);
            foreach (FileInfo file in source.GetFiles())
            {
                file.CopyTo(Path.Combine(destinationDirectory, file.Name), true);
            }

            if (copySubDirectories)
            {
                foreach (DirectoryInfo subDirectory in source.GetDirectories())
                {
                    DirectoryCopy(subDirectory.FullName, Path.Combine(destinationDirectory, subDirectory.Name), true);
                }
            }
        }
    }
}
