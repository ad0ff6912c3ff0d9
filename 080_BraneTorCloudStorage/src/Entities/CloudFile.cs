using KonfiguracjaUzytkownikaProjekt.Enums;

namespace BraneTorCloudStorage.Entities
{
    /// <summary>
    /// A file chosen, opened or saved in the cloud: its service, id, title and folder there, and where its local copy
    /// was downloaded.
    /// </summary>
    public class CloudFile
    {
        public CloudServices CloudService { get; set; }

        public string Id { get; set; }

        public string Title { get; set; }

        public string FolderId { get; set; }

        public string TempPath { get; set; }

        public string DownloadedFilePath { get; set; }
    }
}
