namespace BraneTorCloudStorage.GoogleDrive.Entities
{
    /// <summary>
    /// The answer of a cloud file operation: its status.
    /// </summary>
    public class FileResponse
    {
        public StatusOperacji.Status StatusOperacji { get; set; } = new StatusOperacji.Status(true);
    }
}
