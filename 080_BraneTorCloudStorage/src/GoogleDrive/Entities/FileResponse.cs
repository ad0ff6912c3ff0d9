namespace BraneTorCloudStorage.GoogleDrive.Entities
{
    /// <summary>
    /// The answer of a cloud file operation: its status.
    /// </summary>
    public class FileResponse
    {
        public StatusOperacji.Status StatusOperacji { get; set; } = new StatusOperacji.Status(true);

        /// <summary>
        /// The file opened, with its local copy; null when the action failed.
        /// </summary>
        public BraneTorCloudStorage.Entities.CloudFile CloudFile { get; set; }

        /// <summary>
        /// The action failed because the file is no longer in the cloud.
        /// </summary>
        public bool FileNotFound { get; set; }
    }
}
