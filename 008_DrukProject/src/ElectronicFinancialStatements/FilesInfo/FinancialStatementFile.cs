/*
 * Wraps one package file with its kind, two hash records and a financial statement XML record, and
 * exposes all of them through a single PropertyChanged event. Each reference setter detaches its
 * handler from the previous child, stores the new value, raises the parent property's name and
 * then attaches to the new child. A change inside a child is forwarded twice: once as the parent
 * property's name from this object, then unchanged with the child as sender. Listeners therefore
 * see senders other than this object and must check the sender before reading the property name.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using DrukProject.ElectronicFinancialStatements.FilesInfo.Enums;
using DrukProject.ElectronicFinancialStatements.Formulas;
using DrukProject.Entities.Package;


namespace DrukProject.ElectronicFinancialStatements.FilesInfo
{
    public class FinancialStatementFile : MarshalByRefObject, INotifyPropertyChanged
    {
        private FileKind fileKind;

        private PackageFile file;

        private FileHashInfo fileHashInfo;

        private FileHashInfo signedFileHashInfo;

        private FinancialStatementXmlInfo financialStatementXmlInfo;

        /// <summary>
        /// XmlSerializer skips the enum property itself, so FileKindAsInt below is what gets
        /// written to and read from XML.
        /// </summary>
        [XmlIgnore]
        public FileKind FileKind
        {
            get
            {
                return fileKind;
            }
            set
            {
                // Only assignments that actually change the kind raise an event, unlike the
                // reference setters below.
                if (fileKind == value) return;
                fileKind = value;
                OnPropertyChanged(this, "FileKind");
            }
        }
        /// <summary>
        /// Writes the kind to XML as a plain integer under the element name FileKind. Reading back
        /// sets FileKind through its setter, so a value of 2 becomes (FileKind)2 and raises an
        /// event only if it differs from the current kind.
        /// </summary>
        [XmlElement("FileKind")]
        public int FileKindAsInt
        {
            get
            {
                return (int)FileKind;
            }
            set
            {
                FileKind = (FileKind)value;
            }
        }

        public PackageFile File
        {
            get
            {
                return file;
            }
            set
            {
                // Detaching first means the old file's changes are no longer forwarded.
                // Reassigning the same instance detaches and then reattaches it, so it never holds
                // two handlers.
                if (file != null)
                {
                    file.PropertyChanged -= HandlePropertyChanged;
                }
                file = value;
                // Raised even when the same reference is assigned again, and before the new file
                // is hooked up.
                OnPropertyChanged(this, "File");
                if (file != null)
                {
                    file.PropertyChanged += HandlePropertyChanged;
                }
            }
        }



        public FileHashInfo FileHashInfo
        {
            get
            {
                return fileHashInfo;
            }
            set
            {
                if (fileHashInfo != null)
                {
                    fileHashInfo.PropertyChanged -= FileHashInfo_PropertyChanged;
                }
                fileHashInfo = value;
                OnPropertyChanged(this, "FileHashInfo");
                if(fileHashInfo != null)
                {
                    fileHashInfo.PropertyChanged += FileHashInfo_PropertyChanged;
                }
            }
        }

        public FileHashInfo SignedFileHashInfo
        {
            get
            {
                return signedFileHashInfo;
            }
            set
            {
                if (signedFileHashInfo != null)
                {
                    signedFileHashInfo.PropertyChanged -= SignedFileHashInfo_PropertyChanged;
                }
                signedFileHashInfo = value;
                OnPropertyChanged(this, "SignedFileHashInfo");
                // Returning early here has the same effect as the null check in the other setters:
                // no handler is attached to a null value.
                if(signedFileHashInfo == null)
                {
                    return;
                }
                signedFileHashInfo.PropertyChanged += SignedFileHashInfo_PropertyChanged;
            }
        }

        public FinancialStatementXmlInfo FinancialStatementXmlInfo
        {
            get
            {
                return financialStatementXmlInfo;
            }
            set
            {
                if (financialStatementXmlInfo != null)
                {
                    financialStatementXmlInfo.PropertyChanged -= InfoPropChanged;
                }
                financialStatementXmlInfo = value;
                OnPropertyChanged(this, "FinancialStatementXmlInfo");
                if (financialStatementXmlInfo != null)
                {
                    financialStatementXmlInfo.PropertyChanged += InfoPropChanged;
                }
            }
        }

        /// <summary>
        /// Announces first that the parent's FinancialStatementXmlInfo changed, then relays the
        /// inner property name with the inner object as sender.
        /// </summary>
        private void InfoPropChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(this, "FinancialStatementXmlInfo");
            // The sender is the XML info object, not this instance.
            OnPropertyChanged(sender, e.PropertyName);
        }

        private void HandlePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(this, "File");
            OnPropertyChanged(sender, e.PropertyName);
        }

        private void FileHashInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(this, "FileHashInfo");
            OnPropertyChanged(sender, e.PropertyName);
        }

        private void SignedFileHashInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(this, "SignedFileHashInfo");
            OnPropertyChanged(sender, e.PropertyName);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Copies the delegate to a local so a handler removed between the null check and the call
        /// cannot cause a null invocation. The supplied sender is passed through unchanged.
        /// </summary>
        private void OnPropertyChanged(object sender, string name)
        {
            PropertyChangedEventHandler pc = this.PropertyChanged;
            if(pc == null)
            {
                return;
            }
            pc(sender, new PropertyChangedEventArgs(name));
        }
    }
}
