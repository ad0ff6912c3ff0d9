/*
 * Model of one additional document: its kind, the package file it refers to and that file's hash
 * information. Setting File or FileHashInfo subscribes the document to that object's change
 * notifications and unsubscribes it from the previous one. Changes inside those objects are
 * re-raised through this document's PropertyChanged, so one listener sees all of them. The kind is
 * written to XML as a number through DocumentKindInt. The static helper builds the documents
 * folder path under a given parent folder.
 */
using System;
using System.ComponentModel;
using WzoryDrukowUstawienia;
using DrukProject.Entities.Package;
using DrukProject.ElectronicFinancialStatements.Interfaces;
using DrukProject.ElectronicFinancialStatements.FilesInfo;

namespace DrukProject.ElectronicFinancialStatements.AdditionalDocuments
{
    public class Document : MarshalByRefObject, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing delegate for PropertyChanged, updated without locks by the accessors below.
        /// </summary>
        private PropertyChangedEventHandler propertyChangedEvent;

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler eventHandler = propertyChangedEvent;
                PropertyChangedEventHandler eventHandler2;
                // Combines into a snapshot and swaps it in only if the field still equals that
                // snapshot; otherwise it retries with the newer value, so concurrent subscriptions
                // are not lost.
                do
                {
                    eventHandler2 = eventHandler;
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref propertyChangedEvent, (PropertyChangedEventHandler) Delegate.Combine(eventHandler2, value), eventHandler);
                }
                while (eventHandler != eventHandler2);
            }
            remove
            {
                PropertyChangedEventHandler eventHandler = propertyChangedEvent;
                PropertyChangedEventHandler eventHandler2;
                // Same compare-and-retry loop as add, using Delegate.Remove.
                do
                {
                    eventHandler2 = eventHandler;
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref propertyChangedEvent, (PropertyChangedEventHandler) Delegate.Remove(eventHandler2, value), eventHandler);
                }
                while (eventHandler != eventHandler2);
            }
        }

        private Enums.AdditionalDocumentKind documentKind;

        /// <summary>
        /// Excluded from XML; the kind is serialized through DocumentKindInt instead.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Enums.AdditionalDocumentKind DocumentKind
        {
            get
            {
                return documentKind;
            }
            set
            {
                // Raises only on an actual change.
                if (documentKind != value)
                {
                    documentKind = value;
                    OnPropertyChange(this, "DocumentKind");
                }
            }
        }

        [System.Xml.Serialization.XmlElement("DocumentKind")]
        public int DocumentKindInt
        {
            get
            {
                return (int)DocumentKind;
            }
            set
            {
                // Any int is cast and stored, whether or not it is a defined enum value; for
                // example, 99 becomes kind 99.
                DocumentKind = (Enums.AdditionalDocumentKind)value;
            }
        }

        private PackageFile file = null;

        public PackageFile File
        {
            get
            {
                return file;
            }
            set
            {
                // Unhooks the old file before replacing it, so it stops forwarding changes.
                if (file != null) file.PropertyChanged -= new PropertyChangedEventHandler(file_PropertyChanged);
                file = value;
                // Raised on every assignment, even when the same object is assigned again.
                OnPropertyChange(this, "File");
                if (file != null)
                {
                    // Removing first keeps a single subscription when the same file is reassigned,
                    // because delegates for the same instance method compare equal.
                    file.PropertyChanged -= new PropertyChangedEventHandler(file_PropertyChanged);
                    file.PropertyChanged += new PropertyChangedEventHandler(file_PropertyChanged);
                }
            }
        }

        private FileHashInfo fileHashInfo = null;

        public FileHashInfo FileHashInfo
        {
            get
            {
                return fileHashInfo;
            }
            set
            {
                if (fileHashInfo != null) fileHashInfo.PropertyChanged -= new PropertyChangedEventHandler(fileHashInfo_PropertyChanged);
                fileHashInfo = value;
                OnPropertyChange(this, "FileHashInfo");
                if (fileHashInfo != null)
                {
                    fileHashInfo.PropertyChanged -= new PropertyChangedEventHandler(fileHashInfo_PropertyChanged);
                    fileHashInfo.PropertyChanged += new PropertyChangedEventHandler(fileHashInfo_PropertyChanged);
                }
            }
        }

        /// <summary>
        /// Raises FileHashInfo with this document as sender, then HashInfo with the hash object as
        /// sender.
        /// </summary>
        private void fileHashInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChange(this, "FileHashInfo");
            OnPropertyChange(sender, "HashInfo");
        }

        private void file_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Raises File from this document, then repeats the file's own property name with the
            // file as sender. Listeners must check the sender to tell the two apart.
            OnPropertyChange(this, "File");
            OnPropertyChange(sender, e.PropertyName);
        }

        private void OnPropertyChange(object sender, string propertyName)
        {
            // Copies the delegate to a local so an unsubscribe between the null check and the call
            // cannot make it null.
            PropertyChangedEventHandler eventHandlers = propertyChangedEvent;
            if (eventHandlers != null) eventHandlers(sender, new PropertyChangedEventArgs(propertyName));
        }

        public static string GetPathToTheFilesFolder(string parentFolder)
        {
            // The subfolder name comes from
            // ElectronicFinancialStatementSettings.AdditionalDocumentsSubdirectoryName.
            return System.IO.Path.Combine(parentFolder, ElectronicFinancialStatementSettings.AdditionalDocumentsSubdirectoryName);
        }
    }
}
