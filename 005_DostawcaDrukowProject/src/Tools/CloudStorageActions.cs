/*
 * Routes file opening, updating, uploading and reconnecting to the Google Drive actions of
 * BraneTorCloudStorage, so callers depend only on this static class. Each method forwards its
 * arguments unchanged and returns that library's result.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using BraneTorCloudStorage.Entities;
using BraneTorCloudStorage.Enums;
using BraneTorCloudStorage.GoogleDrive.Entities;
using StatusOperacji;

namespace DostawcaDrukowProject.Tools
{
    public static class CloudStorageActions
    {
        public static async Task<FileResponse> OpenFile(PackageCloudInfo packageCloudInfo, string applicationTempPath, ApplicationsUsingCloud appUsingCloud, bool forceServiceReset = false)
        {
            // Passes forceServiceReset ahead of appUsingCloud, the library's order rather than
            // this method's. ConfigureAwait(false) lets the continuation run off the caller's
            // synchronization context.
            return await BraneTorCloudStorage.GoogleDrive.Actions.OpenFile(packageCloudInfo, applicationTempPath, forceServiceReset, appUsingCloud).ConfigureAwait(false);
        }

        public static async Task<FileResponse> UpdateFile(PackageCloudInfo packageCloudInfo, FileStream fileStream, ApplicationsUsingCloud appUsingCloud)
        {
            return await BraneTorCloudStorage.GoogleDrive.Actions.UpdateFile(packageCloudInfo, fileStream, appUsingCloud).ConfigureAwait(false);
        }

        public static async Task<FileResponse> UploadNewFile(
            PackageCloudInfo packageCloudInfo,
            string fileName,
            FileStream fileStream, ApplicationsUsingCloud appUsingCloud)
        {
            return await BraneTorCloudStorage.GoogleDrive.Actions.UploadNewFile(packageCloudInfo, fileName, fileStream, appUsingCloud).ConfigureAwait(false);
        }


        /// <summary>
        /// Unlike the file operations, this call is synchronous and reports its outcome as a Status
        /// instead of a FileResponse.
        /// </summary>
        public static Status ReconnectToService()
        {
            return BraneTorCloudStorage.GoogleDrive.Actions.ReconnectToService();
        }
    }
}
