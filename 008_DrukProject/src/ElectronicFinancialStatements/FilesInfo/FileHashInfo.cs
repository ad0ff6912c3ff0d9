/*
 * Describes one file by its size and its MD5 and SHA-256 hashes, each as a Base64 string, and
 * raises PropertyChanged when a value actually changes. The path constructor reads the size, then
 * hashes one open stream twice, rewinding between passes; the empty constructor leaves all three
 * values unset.
 */
namespace DrukProject.ElectronicFinancialStatements.FilesInfo
{
    public class FileHashInfo : System.MarshalByRefObject, System.ComponentModel.INotifyPropertyChanged
    {

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        string _md5Hash;

        public string Md5Hash
        {
            get
            {
                return _md5Hash;
            }
            set
            {
                // string.Compare returns 0 for equal text and also when both are null, so
                // assigning the same value again raises no event.
                if (string.Compare(_md5Hash, value) != 0)
                {
                    _md5Hash = value;
                    // The name passed must match the property name exactly, or listeners looking
                    // for Md5Hash never see the change.
                    RaisePropertyChanged("Md5Hash");
                }
            }
        }
        string _sha256Hash;

        public string Sha256Hash
        {
            get
            {
                return _sha256Hash;
            }
            set
            {
                if (string.Compare(_sha256Hash, value) != 0)
                {
                    _sha256Hash = value;
                    RaisePropertyChanged("Sha256Hash");
                }
            }
        }
        int _fileSize;

        public int FileSize
        {
            get
            {
                return _fileSize;
            }
            set
            {
                if (_fileSize != value)
                {
                    _fileSize = value;
                    RaisePropertyChanged("FileSize");
                }
            }
        }
        public FileHashInfo()
        {
        }

        public FileHashInfo(string filePath)
        {
            System.IO.FileInfo info = new System.IO.FileInfo(filePath);
            FileSize = (int)info.Length;
            
            
            using (System.IO.FileStream file = System.IO.File.OpenRead(filePath))
            using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
            using (System.Security.Cryptography.SHA256 sha256 = System.Security.Cryptography.SHA256.Create())
            {
                Md5Hash = ComputeStringHash(file, md5);
                
                // ComputeHash reads the stream to its end, so without rewinding, the SHA-256 pass
                // would hash zero bytes.
                file.Seek(0, System.IO.SeekOrigin.Begin);
                
                Sha256Hash = ComputeStringHash(file, sha256);
            }
        }
        private string ComputeStringHash(System.IO.FileStream file, System.Security.Cryptography.HashAlgorithm algorithm)
        {
            // Base64 of a 16-byte MD5 digest gives 24 characters; a 32-byte SHA-256 digest gives
            // 44.
            return System.Convert.ToBase64String(algorithm.ComputeHash(file));
        }
        private void RaisePropertyChanged(string property)
        {
            // The event is null when nothing has subscribed, so this check skips raising it in
            // that case.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }
    }
}
