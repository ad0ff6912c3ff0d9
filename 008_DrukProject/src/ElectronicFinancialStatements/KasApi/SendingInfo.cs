/*
 * Carries the reference number, file id and timestamp for a sending, and raises PropertyChanged
 * whenever one of them actually changes so that bound views refresh. Each setter first compares
 * the new value with the stored one. It stores the value only if the two differ, and then notifies
 * with the property's name through one shared helper.
 */
using System.Windows;
using System.Windows.Media.Animation;
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;
using System.Security;
using ClassExtensionProject;
using ExceptionExtensionProject;
using DrukWindow = System.Windows.Window;
using DrukProject;
using DrukProject.ElectronicFinancialStatements.Texts;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Binary;
namespace DrukProject.ElectronicFinancialStatements.KasApi
{
    public class SendingInfo : INotifyPropertyChanged
    {
        #region Wspólne

        public event PropertyChangedEventHandler PropertyChanged;

        private string _referenceNumber;
        private string _fileId;
        private long _timestamp;

        public string ReferenceNumber
        {
            get
            {
                return _referenceNumber;
            }

            set
            {
                // string.Compare treats two nulls as equal and null as different from any string,
                // so assigning null to a null field raises nothing. The comparison is
                // case-sensitive, so changing abc to ABC counts as a change and notifies.
                if (string.Compare(_referenceNumber, value) != 0)
                {
                    _referenceNumber = value;
                    NotifyBoundPropertiesChanged(this, "ReferenceNumber");
                }
            }
        }

        public string FileId
        {
            get
            {
                return _fileId;
            }

            set
            {
                if (string.Compare(_fileId, value) != 0)
                {
                    _fileId = value;
                    NotifyBoundPropertiesChanged(this, "FileId");
                }
            }
        }

        public long Timestamp
        {
            get
            {
                return _timestamp;
            }

            set
            {
                if (_timestamp != value)
                {
                    _timestamp = value;
                    NotifyBoundPropertiesChanged(this, "Timestamp");
                }
            }
        }

        void NotifyBoundPropertiesChanged(object sender, string propertyName)
        {
            // Nothing happens when no handler is attached; otherwise subscribers receive the given
            // name, which bindings match against the property name.
            if (PropertyChanged != null) PropertyChanged(sender, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
