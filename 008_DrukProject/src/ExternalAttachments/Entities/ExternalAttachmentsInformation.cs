using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using DrukProject.Entities.Package;
using DrukProject.Interfejsy;
using StatusOperacji;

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

        /// <summary>
        /// Lets the user choose a file in one of the configuration's formats and adds it as a new entry, its copy
        /// stored in the form's attachments folder.
        /// </summary>
        public AddingFileStatus AddEntry(IGeneralFormsContainer package, IGeneralFormsContainerElement packageForm, Guid configurationId)
        {
            var result = new AddingFileStatus();
            var configuration = Configurations?.FirstOrDefault(x => x.Id == configurationId);
            if (configuration == null)
            {
                result.Message = Texts.ExternalAttachments.MissingConfiguration;
                return result;
            }

            string filePath = ChooseFile(AvailableFormat.GenerateFileNameFilter(configuration.AvailableFormats, true));
            if (string.IsNullOrWhiteSpace(filePath))
                return result;

            if (configuration.FileNamesShouldBeUniqueGlobally && Entries.Any(x => x.File != null &&
                string.Compare(x.File.SourceFileName, System.IO.Path.GetFileName(filePath), true) == 0))
            {
                result.Message = string.Format(Texts.ExternalAttachments.ErrorFileMustHaveUniqueFileName, System.IO.Path.GetFileName(filePath));
                return result;
            }

            string folder = GetExternalAttachmentsFolderPath(package.GetPathToExtractedFormFolder(packageForm.Id));
            var file = new PackageFile(filePath, folder, true, true);
            Status copyStatus = file.CopyNewFile(filePath, folder);
            result.Success = copyStatus.Success;
            result.Message = copyStatus.Message;
            if (copyStatus.Success)
                Entries.Add(new ExternalAttachmentsEntry { File = file });

            return result;
        }

        /// <summary>
        /// The file chosen in the open-file dialog, null when none is chosen; a method of its own, so that the logic
        /// beside it runs where there is no window.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string ChooseFile(string filter)
        {
            using (var dialog = new System.Windows.Forms.OpenFileDialog { Multiselect = false, Filter = filter })
                return dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK ? dialog.FileName : null;
        }

        /// <summary>
        /// Removes the entry of the file with the given id; the file itself leaves the package when it is saved.
        /// </summary>
        public Status RemoveEntry(IGeneralFormsContainerElement packageForm, Guid fileId)
        {
            var entry = Entries?.FirstOrDefault(x => x.File != null && x.File.Guid == fileId);
            if (entry == null)
                return new Status(false, Texts.ExternalAttachments.MissingEntryToRemove);

            Entries.Remove(entry);
            return new Status(true, Texts.ExternalAttachments.FileHasBeenRemoved);
        }

        /// <summary>
        /// Opens the entry's file in the program the system associates with it.
        /// </summary>
        public void ShowExternalAttachmentFile(IGeneralFormsContainer package, IGeneralFormsContainerElement packageForm, Guid fileId)
        {
            var entry = Entries?.FirstOrDefault(x => x.File != null && x.File.Guid == fileId);
            if (entry != null)
                Process.Start(entry.File.GeneratePathToTheFile(GetExternalAttachmentsFolderPath(package.GetPathToExtractedFormFolder(packageForm.Id))));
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
