/*
 * Abstract base for cleanup tasks that run with parsed options and own one output directory path.
 * Subclasses compute and store that path, and DeleteDirectory removes the stored directory
 * recursively after unlocking its files.
 */
using CommandLineOptions;
using FileLockerProject;
using System.IO;

namespace FolderCleaning
{
    internal abstract class CleanupTaskBase
    {
        private string _outputDirectory;

        public abstract void Execute(RunOptions options);

        protected abstract string ComputeDirectoryPath();

        protected string ReadDirectoryPath()
        {
            return _outputDirectory;
        }

        protected void SetDirectoryPath(string directoryPath)
        {
            _outputDirectory = directoryPath;
        }

        protected void DeleteDirectory()
        {
            // A blank path or a missing directory is skipped, and any error while unlocking or
            // deleting is swallowed.
            if (string.IsNullOrWhiteSpace(ReadDirectoryPath())) return;
            if (!Directory.Exists(ReadDirectoryPath())) return;

            try
            {
                FileLocker.Instancja.UnlockLockedFiles(ReadDirectoryPath());

                Directory.Delete(ReadDirectoryPath(), true);
                // The path is cleared only after a successful delete, so a later call returns
                // early, while a failed delete keeps the path for a retry.
                SetDirectoryPath(string.Empty);
            }
            catch { }
        }

        protected CleanupTaskBase()
        {
        }
    }
}
