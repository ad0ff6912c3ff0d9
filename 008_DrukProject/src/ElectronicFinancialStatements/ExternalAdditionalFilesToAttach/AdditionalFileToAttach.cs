/*
 * A serializable record describing one extra file to attach, with its path, source file name and
 * description. The accessors store values as given, without checks or change notification.
 */
#region

using System;

#endregion

namespace DrukProject.ElectronicFinancialStatements.ExternalAdditionalFilesToAttach
{
    [Serializable]
    public class AdditionalFileToAttach
    {
        string _filePath;
        string _sourcefileName;
        string _description;

        public string FilePath
        {
            get { return _filePath; }
            set { _filePath = value; }
        }

        public string SourceFileName
        {
            get { return _sourcefileName; }
            set { _sourcefileName = value; }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
            }
        }
    }
}
