using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using DrukProject.Entities.Package;

namespace DrukProject.ElectronicFinancialStatements.AdditionalInformation
{
    /// <summary>
    /// The additional information of a financial statement form: its configuration and the entries
    /// (description with an optional file stored in the form's folder). Changes of the entries are
    /// passed on through PropertyChanged.
    /// </summary>
    public class AdditionalInformation : INotifyPropertyChanged
    {
        private AdditionalInformationConfig _configuration;
        private ObservableCollection<AdditionalInformationEntry> _entries;

        public event PropertyChangedEventHandler PropertyChanged;

        public AdditionalInformation()
        {
            Configuration = new AdditionalInformationConfig();
            Entries = new ObservableCollection<AdditionalInformationEntry>();
        }

        public AdditionalInformationConfig Configuration
        {
            get { return _configuration; }
            set
            {
                // Unhooks the old configuration so a replaced object stops forwarding its changes
                // here.
                if (_configuration != null)
                {
                    _configuration.PropertyChanged -= Item_PropertyChanged;
                }
                _configuration = value;
                if (_configuration != null)
                {
                    _configuration.PropertyChanged += Item_PropertyChanged;
                }
                OnPropertyChanged(this, nameof(Configuration));
            }
        }

        public ObservableCollection<AdditionalInformationEntry> Entries
        {
            get { return _entries; }
            set
            {
                // The old collection and its entries are unhooked before the new one is hooked.
                // Entries of a dropped collection then no longer raise this object's
                // PropertyChanged. The notification is raised even when the same collection is
                // assigned again.
                if (_entries != null)
                {
                    _entries.CollectionChanged -= Entries_CollectionChanged;
                    foreach (AdditionalInformationEntry entry in _entries)
                    {
                        entry.PropertyChanged -= Item_PropertyChanged;
                    }
                }
                _entries = value;
                if (_entries != null)
                {
                    _entries.CollectionChanged += Entries_CollectionChanged;
                    foreach (AdditionalInformationEntry entry in _entries)
                    {
                        entry.PropertyChanged += Item_PropertyChanged;
                    }
                }
                OnPropertyChanged(this, nameof(Entries));
            }
        }

        public bool HasFiles()
        {
            return Entries != null && Entries.Any(x => x.File != null);
        }

        public bool HasFilesToSave()
        {
            return GetFilesToSave().Any();
        }

        /// <summary>
        /// The files of the entries that were added or changed since the package was read.
        /// </summary>
        public IEnumerable<PackageFile> GetFilesToSave()
        {
            // ToList takes a snapshot, so later changes to Entries do not alter a list already
            // returned.
            return Entries == null ? Enumerable.Empty<PackageFile>() : Entries.Where(x => x.File != null && x.File.FileHasChanged).Select(x => x.File).ToList();
        }

        private void Entries_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (AdditionalInformationEntry entry in e.OldItems)
                {
                    entry.PropertyChanged -= Item_PropertyChanged;
                }
            }
            if (e.NewItems != null)
            {
                foreach (AdditionalInformationEntry entry in e.NewItems)
                {
                    // Removing before adding keeps a single handler per entry. This holds when an
                    // entry is added twice or comes back in NewItems after a move, so its changes
                    // are not forwarded twice.
                    entry.PropertyChanged -= Item_PropertyChanged;
                    entry.PropertyChanged += Item_PropertyChanged;
                }
            }
            OnPropertyChanged(this, nameof(Entries));
        }

        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The entry or the configuration is passed on as the sender, not this object. Their
            // property names reach listeners unchanged and may coincide with this class's own
            // names.
            OnPropertyChanged(sender, e.PropertyName);
        }

        private void OnPropertyChanged(object sender, string propertyName)
        {
            PropertyChanged?.Invoke(sender, new PropertyChangedEventArgs(propertyName));
        }
    }
}
