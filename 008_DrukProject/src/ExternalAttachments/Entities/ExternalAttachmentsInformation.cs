using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using DrukProject.Entities.Package;
using DrukProject.Interfejsy;

namespace DrukProject.ExternalAttachments.Entities
{
    /// <summary>
    /// The external attachments of a form: the configurations (allowed formats) and the entries,
    /// each with a file stored in the form's attachments folder. Changes are passed on through
    /// PropertyChanged.
    /// </summary>
    public class ExternalAttachmentsInformation : INotifyPropertyChanged
    {
        private ObservableCollection<ExternalAttachmentsConfiguration> _configurations;
        private ObservableCollection<ExternalAttachmentsEntry> _entries;

        public event PropertyChangedEventHandler PropertyChanged;

        public ExternalAttachmentsInformation()
        {
            Configurations = new ObservableCollection<ExternalAttachmentsConfiguration>();
            Entries = new ObservableCollection<ExternalAttachmentsEntry>();
        }

        public ObservableCollection<ExternalAttachmentsConfiguration> Configurations
        {
            get { return _configurations; }
            set
            {
                Detach(_configurations);
                _configurations = value;
                Attach(_configurations);
                OnPropertyChanged(this, nameof(Configurations));
            }
        }

        public ObservableCollection<ExternalAttachmentsEntry> Entries
        {
            get { return _entries; }
            set
            {
                Detach(_entries);
                _entries = value;
                Attach(_entries);
                OnPropertyChanged(this, nameof(Entries));
            }
        }

        /// <summary>
        /// The attachments folder of a form whose files are in formFolder.
        /// </summary>
        public static string GetExternalAttachmentsFolderPath(string formFolder)
        {
            return ExternalAttachmentsEntry.GetPathToTheFilesFolder(formFolder);
        }

        public bool HasFiles()
        {
            return Entries != null && Entries.Any(x => x.File != null);
        }

        public bool HasFilesToSave()
        {
            return Entries != null && Entries.Any(x => x.File != null && x.File.FileHasChanged);
        }

        public IEnumerable<ExternalAttachmentsEntry> GetExternalAttachmentsEntries(IGeneralFormsContainerElement packageForm)
        {
            return Entries ?? Enumerable.Empty<ExternalAttachmentsEntry>();
        }

        /// <summary>
        /// The path of the entry's file in the extracted package.
        /// </summary>
        public string GetFilePath(IGeneralFormsContainer package, PackageForm packageForm, ExternalAttachmentsEntry entry)
        {
            return entry.File.GeneratePathToTheFile(GetExternalAttachmentsFolderPath(package.GetPathToExtractedFormFolder(packageForm.Id)));
        }

        /// <summary>
        /// The paths of the files that were added or changed since the package was read.
        /// </summary>
        public IEnumerable<string> GetFilesToSave(IGeneralFormsContainer package, PackageForm packageForm)
        {
            return GetExternalAttachmentsEntries(packageForm).Where(x => x.File != null && x.File.FileHasChanged)
                .Select(x => GetFilePath(package, packageForm, x)).ToList();
        }

        private void Attach<T>(ObservableCollection<T> items) where T : INotifyPropertyChanged
        {
            if (items == null)
            {
                return;
            }
            items.CollectionChanged += Items_CollectionChanged;
            foreach (T item in items)
            {
                item.PropertyChanged += Item_PropertyChanged;
            }
        }

        private void Detach<T>(ObservableCollection<T> items) where T : INotifyPropertyChanged
        {
            if (items == null)
            {
                return;
            }
            items.CollectionChanged -= Items_CollectionChanged;
            foreach (T item in items)
            {
                item.PropertyChanged -= Item_PropertyChanged;
            }
        }

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (INotifyPropertyChanged item in e.OldItems ?? new object[0])
            {
                item.PropertyChanged -= Item_PropertyChanged;
            }
            foreach (INotifyPropertyChanged item in e.NewItems ?? new object[0])
            {
                item.PropertyChanged -= Item_PropertyChanged;
                item.PropertyChanged += Item_PropertyChanged;
            }
            OnPropertyChanged(this, sender == _entries ? nameof(Entries) : nameof(Configurations));
        }

        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(sender, e.PropertyName);
        }

        private void OnPropertyChanged(object sender, string propertyName)
        {
            PropertyChanged?.Invoke(sender, new PropertyChangedEventArgs(propertyName));
        }
    }
}
