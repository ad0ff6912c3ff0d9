/*
 * Holds the name, last write time and size of one file for data binding. Each setter raises
 * PropertyChanged only when the new value differs from the stored one. The path constructor reads
 * these values from FileInfo through the same setters. No handler can be attached while the
 * constructor runs, so those first assignments raise no events.
 */
using System;
using System.IO;
using System.ComponentModel;

namespace ElectronicFinancialStatements.ViewModels.FilesInfo
{
    public class DetailedFileInfo : INotifyPropertyChanged
    {
        #region Events
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Public properties
        private string _fileName;
        public string FileName
        {
            get
            {
                return _fileName;
            }
            set
            {
                // String.Compare treats two nulls as equal, so assigning null over null stays
                // silent. Null and an empty string differ, so that change raises an event.
                if (String.Compare(_fileName, value) != 0)
                {
                    _fileName = value;
                    NotifyPropertyChanged("FileName");
                }
            }
        }

        private DateTime _lastModificationDate;
        public DateTime LastModificationDate
        {
            get
            {
                return _lastModificationDate;
            }
            set
            {
                // DateTime.Compare compares ticks only. Two values that differ just in Kind count
                // as equal and raise no event.
                if (DateTime.Compare(_lastModificationDate, value) != 0)
                {
                    _lastModificationDate = value;
                    NotifyPropertyChanged("LastModificationDate");
                }
            }
        }

        private long _fileSize;
        public long FileSize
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
                    NotifyPropertyChanged("FileSize");
                }
            }
        }
      
        #endregion

        #region Constructors
        public DetailedFileInfo()
        {
        }

        public DetailedFileInfo(string filePath):this()
        {
            // File.Exists returns false for a missing, null or empty path. In those cases the
            // object keeps its defaults (null name, DateTime.MinValue, size 0) instead of
            // throwing.
            if (!File.Exists(filePath))
            {
                return;
            }

            var fileNfo = new FileInfo(filePath);
            FileName = fileNfo.Name;
            // LastWriteTime is expressed in local time.
            LastModificationDate = fileNfo.LastWriteTime;
            FileSize = fileNfo.Length;
        }
        #endregion

        #region Private methods
        private void NotifyPropertyChanged(String info)
        {
            // Copying the delegate to a local means the null check and the call use the same
            // handler list, even if a subscriber detaches in between.
            var handler = PropertyChanged;
            if (handler == null)
            {
                return;
            }
            handler(this, new PropertyChangedEventArgs(info));
        }
        #endregion
    }
}
