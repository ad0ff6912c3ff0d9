/*
 * Holds an attachments configuration and reports any change to it or to its formats through one
 * PropertyChanged event. Each property setter skips an equal value and otherwise raises the event
 * with the name "TypeText". The AvailableFormats setter moves the handlers from the old collection
 * and its items to the new one. AvailableFormats_CollectionChanged then hooks items as they are
 * added and unhooks them as they are removed. AvailableFormat_PropertyChanged relays each change
 * of an item twice: once as a change of the configuration and once as the item's own change.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace DrukProject.ExternalAttachments.Entities {
    public class ExternalAttachmentsConfiguration : INotifyPropertyChanged {
        public event PropertyChangedEventHandler PropertyChanged;
        private Guid _id;
        private string _description;
        private bool _fileNamesShouldBeUniqueGlobally;
        private ObservableCollection<AvailableFormat> _availableFormats;

        public Guid Id { get { return _id; } set {
            if (_id == value) {
                return;
            }
            _id = value;
            Type(this, "TypeText");
        } }

        public string Description { get { return _description; } set {
            // String.Compare treats two nulls as equal, so assigning null over null raises no
            // event.
            if (String.Compare(_description,value) == 0) {
                return;
            }
            _description = value;
            Type(this, "TypeText");
        } }

        public bool FileNamesShouldBeUniqueGlobally { get { return _fileNamesShouldBeUniqueGlobally; } set {
            if (_fileNamesShouldBeUniqueGlobally == value)
            {
                return;
            }
            _fileNamesShouldBeUniqueGlobally = value;
            Type(sender: this, propertyName: "TypeText");
        } }

        public ObservableCollection<AvailableFormat> AvailableFormats { get { return _availableFormats; } set {
            // Detaching the old collection and its items first stops a replaced collection from
            // still raising events on this object.
            if (_availableFormats != null)
            {
                _availableFormats.CollectionChanged -= AvailableFormats_CollectionChanged;
                EnableHandleAvailableFormat(_availableFormats, false);
            }
            _availableFormats = value;
            if (_availableFormats != null)
            {
                // Removing the handler before adding it leaves at most one subscription on the
                // collection.
                _availableFormats.CollectionChanged -= AvailableFormats_CollectionChanged;
                _availableFormats.CollectionChanged += AvailableFormats_CollectionChanged;
                EnableHandleAvailableFormat(_availableFormats, true);
            }
            Type(this, "TypeText");
        } }

        public ExternalAttachmentsConfiguration() {
            // Going through the setter hooks the empty collection from the start, so items added
            // later are tracked.
            AvailableFormats = new ObservableCollection<AvailableFormat>();
        }

        private void EnableHandleAvailableFormat(IEnumerable<AvailableFormat> availableFormats, bool isEnabled) {
            // A null or empty set has no items to hook, so the method returns without doing
            // anything.
            if (availableFormats == null || !availableFormats.Any()) {
                return;
            }
            foreach (var format in availableFormats) {
                // Each item is unsubscribed first and resubscribed only when isEnabled is true, so
                // repeated calls never stack handlers.
                format.PropertyChanged -= AvailableFormat_PropertyChanged;
                if (isEnabled) {
                    format.PropertyChanged += AvailableFormat_PropertyChanged;
                }
            }
        }

        private void AvailableFormats_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (AvailableFormat format in e.NewItems)
                {
                    format.PropertyChanged -= AvailableFormat_PropertyChanged;
                    format.PropertyChanged += AvailableFormat_PropertyChanged;
                }
            }

            if (e.OldItems != null)
            {
                foreach (AvailableFormat format in e.OldItems)
                {
                    format.PropertyChanged -= AvailableFormat_PropertyChanged;
                }
            }

            Type(this, "TypeText");
        }

        private void AvailableFormat_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Type(this, "TypeText");
            // The second call passes on the item as sender with its own property name, so
            // listeners learn which format field changed.
            Type(sender, e.PropertyName);
        }

        private void Type(object sender, string propertyName) {
            // Copying the delegate to a local keeps the null check and the call on the same
            // handler list.
            var handler = PropertyChanged;
            if (handler == null) {
                return;
            }
            handler(sender, new PropertyChangedEventArgs(propertyName));
        }
    }
}
