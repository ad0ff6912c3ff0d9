using System.IO;
using System.Xml.Serialization;
using BraneTorCloudStorage.Enums;
using KonfiguracjaUzytkownikaProjekt.Enums;

namespace BraneTorCloudStorage.Entities
{
    /// <summary>
    /// Where a package opened from the cloud lives: the service, the file's id, name and folder there,
    /// and its local working copy. Kept with a recent-files entry (XML), so it has a parameterless constructor.
    /// </summary>
    public class PackageCloudInfo
    {
        public PackageCloudInfo()
        {
        }

        public PackageCloudInfo(CloudServices cloudService, string fileId, string fileName, string currentPath, string tempPath, string folderId, string extension)
        {
            CloudService = cloudService;
            FileId = fileId;
            FileName = fileName;
            CurrentPath = currentPath;
            TempPath = tempPath;
            FolderId = folderId;
            Extension = extension;
        }

        public CloudServices CloudService { get; set; }

        public string FileId { get; set; }

        public string FileName { get; set; }

        public string CurrentPath { get; set; }

        public string TempPath { get; set; }

        public string FolderId { get; set; }

        public string Extension { get; set; }

        [XmlIgnore]
        public PackageCloudState State { get; set; }

        /// <summary>
        /// Deletes the package's local working copy, the temporary folder it was downloaded or saved into.
        /// </summary>
        public void CleanPackage()
        {
            try
            {
                if (!string.IsNullOrEmpty(TempPath) && Directory.Exists(TempPath))
                    Directory.Delete(TempPath, true);
            }
            catch (IOException)
            {
            }
            catch (System.UnauthorizedAccessException)
            {
            }
        }

        /// <summary>
        /// The name of the file, beside a package opened from the cloud, that holds its PackageCloudInfo.
        /// </summary>
        public static string GetFileName => Settings.CloudInfoFileName;

        public static PackageCloudInfo ToObject(string path)
        {
            using (var stream = File.OpenRead(path))
                return (PackageCloudInfo)new XmlSerializer(typeof(PackageCloudInfo)).Deserialize(stream);
        }
    }
}
