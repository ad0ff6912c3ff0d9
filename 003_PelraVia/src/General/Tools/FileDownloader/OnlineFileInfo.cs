/*
 * Plain data holder describing one online file by form name, path and file name, without
 * validation.
 */
namespace PelraVia.General.Tools.FileDownloader
{
    public class OnlineFileInfo
    {
        public string FormName { get; set; }
        
        private string _filePath;

        public string FilePath
        {
            get => _filePath;
            set => _filePath = value;
        }

        public string FileName { get; set; }
    }
}
