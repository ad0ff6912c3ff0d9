using System.Collections.Generic;

namespace BraneTorCloudStorage.Entities
{
    /// <summary>
    /// What the cloud explorer offers: the accepted file extensions with their descriptions.
    /// </summary>
    public class CloudStorageSettings
    {
        public Dictionary<string, string> AcceptedFileTypes { get; set; } = new Dictionary<string, string>();
    }
}
