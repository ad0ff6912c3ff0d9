// Plain stand-in for the Google Drive client of BraneTorCloudStorage: the Google sign-in (OAuth) and the Drive
// service cannot be had here, so every action answers that the cloud service is not connected.
using System.IO;
using System.Threading.Tasks;
using BraneTorCloudStorage.Entities;
using BraneTorCloudStorage.Enums;
using BraneTorCloudStorage.GoogleDrive.Entities;
using StatusOperacji;

namespace BraneTorCloudStorage.GoogleDrive
{
    public static class Actions
    {
        public const string NotConnected = "Brak połączenia z usługą Google Drive.";

        public static Task<FileResponse> OpenFile(PackageCloudInfo packageCloudInfo, string applicationTempPath, bool forceServiceReset, ApplicationsUsingCloud appUsingCloud)
        {
            return Task.FromResult(new FileResponse { StatusOperacji = ReconnectToService() });
        }

        public static Task<FileResponse> UpdateFile(PackageCloudInfo packageCloudInfo, FileStream fileStream, ApplicationsUsingCloud appUsingCloud)
        {
            return Task.FromResult(new FileResponse { StatusOperacji = ReconnectToService() });
        }

        public static Task<FileResponse> UploadNewFile(PackageCloudInfo packageCloudInfo, string fileName, FileStream fileStream, ApplicationsUsingCloud appUsingCloud)
        {
            return Task.FromResult(new FileResponse { StatusOperacji = ReconnectToService() });
        }

        public static Status ReconnectToService()
        {
            return new Status(false, NotConnected);
        }
    }
}
