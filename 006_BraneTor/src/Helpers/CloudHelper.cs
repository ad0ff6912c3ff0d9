/*
 * Turns a package's cloud info into a file name; only Google Drive gives a non-empty result, and
 * every other service gives an empty string.
 */
using BraneTorCloudStorage.Entities;
using KonfiguracjaUzytkownikaProjekt.Enums;

namespace BraneTor.Helpers
{
    public abstract class CloudHelper
    {
        public static string FileFromCloudPathWrapper(PackageCloudInfo packageCloudInfo)
        {
            string zwroc;
            CloudServices cloudServices = packageCloudInfo.CloudService;

            // NONE and unknown services both give empty; for Google Drive, FileId abc with
            // FileName a.pdf gives FileFromCloud_abc_a.pdf.
            if (cloudServices == CloudServices.NONE) zwroc = string.Empty;
            else if (cloudServices == CloudServices.GOOGLE_DRIVE) zwroc = "FileFromCloud_" + packageCloudInfo.FileId + "_" + packageCloudInfo.FileName;
            else zwroc = string.Empty;
            
            return zwroc;
        }
    }
}
