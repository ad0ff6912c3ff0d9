/*
 * Replaces a package file with its converted version. With no cloud info this is a plain local
 * move over the old file. With cloud info, the old package file is first renamed to a suffixed
 * backup, and the backup is uploaded as a new cloud file. The converted file then takes the
 * package file's path, and the existing cloud file is updated from it. Each file is unlocked in
 * the FileLocker singleton before File.Move and locked again under its new path, and the async
 * cloud calls are waited on synchronously.
 */
using System.Threading.Tasks;
using BraneTorCloudStorage;
using BraneTorCloudStorage.Entities;
using BraneTorCloudStorage.Enums;
using BraneTorCloudStorage.GoogleDrive.Entities;
using FileLockerProject;
using Nordazo.FileSystemTools;
using System;
using System.IO;
using StatusOperacji;
using static DostawcaDrukowProject.Tools.CloudStorageActions;
using static ExceptionExtensionProject.ExceptionExtension;
using static Nordazo.FileSystemTools.FileSystemTool;

namespace DostawcaDrukowProject.Tools
{
    public abstract class NewFormatConverter
    {
        /// <summary>
        /// A null packageCloudInfo selects the local-only path; any non-null value sends the work
        /// through UploadFile.
        /// </summary>
        public static Status MoveAndReplaceFile(string pathToConvertedFile, string pathToPackageFile,
            PackageCloudInfo packageCloudInfo, ApplicationsUsingCloud appUsingCloud)
        {
            return packageCloudInfo == null
                ? FileSystemTool.MoveAndReplaceFile(pathToConvertedFile, pathToPackageFile, true, Texts.Errors.FailureOverwriteFiles)
                : UploadFile(pathToConvertedFile, pathToPackageFile, packageCloudInfo, appUsingCloud);
        }

        private static Status UploadFile(string convertedFile, string packageFile, PackageCloudInfo packageCloudInfo,
            ApplicationsUsingCloud appUsingCloud)
        {
            var status = new Status(true);
            // The same text given to the local move as its last argument is used here as the
            // backup file-name suffix.
            var copySuffix = Texts.Errors.FailureOverwriteFiles;
            // The package file is unlocked first so File.Move can rename it.
            FileLocker.Instancja.UnlockFileStream(packageFile);
            var copyFile = FileSystemTool.NextAvailableFileName(FileSystemTool.AddSuffixToFileName(packageFile, copySuffix));

            // Dotychczasowy plik paczki zostaje zachowany jako kopia pod inną nazwą.
            try
            {
                File.Move(packageFile, copyFile);
                FileLocker.Instancja.LockFileStream(copyFile, FileMode.Open, FileAccess.ReadWrite);
            }
            catch (Exception e)
            {
                status.Success = false;
                status.Message = Texts.Errors.ErrorSavingFileCopy;
                status.Details = e.ErrorInfo();
            }

            if (!status.Success)
                return status;

            // The backup is uploaded before the package path is reused. If this fails, the method
            // returns with the original already renamed to the backup and the converted file
            // untouched.
            var copyStatus = UploadFileCopy();
            if (!copyStatus.Success)
                return copyStatus;

            FileLocker.Instancja.UnlockFileStream(convertedFile);

            try
            {
                File.Move(convertedFile, packageFile);
                FileLocker.Instancja.LockFileStream(packageFile, FileMode.Open, FileAccess.ReadWrite);
            }
            catch (Exception ex)
            {
                status.Success = false;
                // The message names the backup path, so the previous content can still be found
                // after a failure.
                status.Message = Texts.Errors.ErrorMovingFileToNewLocationCopyHasBeenMade(copyFile);
                status.Details = ex.ErrorInfo();
            }

            if (!status.Success)
                return status;

            var fileStream = FileLocker.Instancja.GetFileStream(packageFile);
            // Blocks on the async update. ConfigureAwait(false) keeps the continuation off the
            // caller's synchronization context, which could otherwise deadlock a UI thread.
            var fileResponse = UpdateFile(packageCloudInfo, fileStream, appUsingCloud).ConfigureAwait(false).
                GetAwaiter().
                GetResult();
            // On a failed update the package file stays locked and the cloud response status is
            // returned instead.
            if (!fileResponse.StatusOperacji.Success) return GetCloudSaveFileResult();

            FileLocker.Instancja.UnlockFileStream(packageFile);

            return status;

            #region Funkcje lokalne

            // Overwrites the captured status so the caller receives the cloud service's status,
            // message and details.
            Status GetCloudSaveFileResult()
            {
                status = fileResponse.StatusOperacji;
                return status;
            }

            Status UploadFileCopy()
            {
                // Reads through the stream locked after the rename, and names the cloud copy after
                // the backup's file name.
                var copyStream = FileLocker.Instancja.GetFileStream(copyFile);
                var newFileResponse = UploadNewFile(packageCloudInfo, Path.GetFileName(copyFile), copyStream, appUsingCloud).ConfigureAwait(false).
                    GetAwaiter().
                    GetResult();

                return newFileResponse.StatusOperacji;
            }

            #endregion
        }
    }
}
