// Plain stand-in for the background upload of BraneTorCloudStorage (the packages waiting to be sent to Google Drive):
// the Drive service cannot be had here, so nothing is waiting and nothing is sent.
namespace BraneTorCloudStorage
{
    public static class CloudStorageTasks
    {
        /// <summary>
        /// Sends the packages waiting for the cloud; gives the warning to show when the storage limit was reached, else
        /// an empty text.
        /// </summary>
        public static string UploadToCloudTask()
        {
            return string.Empty;
        }
    }
}
