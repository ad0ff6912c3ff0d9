/*
 * Holds settings for attaching additional information to a financial statement and reports each
 * change through PropertyChanged. Scalar setters raise the event only when the value actually
 * differs. AvailableFormats is different: the config subscribes to the collection's
 * CollectionChanged event. Any edit to the list is then reported as a change of the
 * AvailableFormats property itself, so listeners watching that property name also see items being
 * added or removed.
 */
#region

using System.Collections.ObjectModel;
using System.Linq;
using ClassExtensionProject;
using DrukProject.ExternalAttachments.Entities;

#endregion

namespace DrukProject.ElectronicFinancialStatements.AdditionalInformation
{
    public class AdditionalInformationConfig : System.ComponentModel.INotifyPropertyChanged
    {
        public AdditionalInformationConfig()
        {
            // Assigning through the property rather than the field attaches the collection-changed
            // handler from the start. Without it, edits to the initial list would raise no
            // notification.
            AvailableFormats = new ObservableCollection<AvailableFormat>();
        }

        #region Properties

        int _minimalDescriptionLength;
        public int MinimalDescriptionLength
        {
            get { return _minimalDescriptionLength; }
            set
            {
                // Assigning the current value again raises nothing, so listeners only hear about
                // real changes.
                if (_minimalDescriptionLength != value)
                {
                    _minimalDescriptionLength = value;

                    OnPropertyChanged(this, "MinimalDescriptionLength");
                }
            }
        }

        int _maximalDescriptionLength;
        public int MaximalDescriptionLength
        {
            get { return _maximalDescriptionLength; }
            set
            {
                if (_maximalDescriptionLength != value)
                {
                    _maximalDescriptionLength = value;
                    OnPropertyChanged(this, "MaximalDescriptionLength");
                }
            }
        }
        ObservableCollection<AvailableFormat> _availableFormats;
        public ObservableCollection<AvailableFormat> AvailableFormats
        {
            get { return _availableFormats; }
            set
            {
                // Detaching from the previous collection stops a replaced list from still raising
                // AvailableFormats notifications on this config.
                if (_availableFormats != null)
                    _availableFormats.CollectionChanged -= formats_CollectionChanged;

                _availableFormats = value;

                if (_availableFormats != null)
                {
                    // Removing before adding leaves exactly one handler from this config on the
                    // collection. This holds even when the same instance is assigned twice.
                    _availableFormats.CollectionChanged -= formats_CollectionChanged;
                    _availableFormats.CollectionChanged += formats_CollectionChanged;
                }

                // Unlike the scalar setters, this setter notifies on every assignment, including
                // null or the same instance.
                OnPropertyChanged(this, "AvailableFormats");
            }
        }

        bool _canAppendFinancialStatementAdditionalInfo;
        public bool CanAppendFinancialStatementAdditionalInfo
        {
            get { return _canAppendFinancialStatementAdditionalInfo; }
            set
            {
                if (_canAppendFinancialStatementAdditionalInfo != value)
                {
                    _canAppendFinancialStatementAdditionalInfo = value;
                    OnPropertyChanged(this, "CanAppendFinancialStatementAdditionalInfo");
                }
            }
        }

        bool _fileIsRequired;
        public bool FileIsRequired
        {
            get { return _fileIsRequired; }
            set
            {
                if (_fileIsRequired != value)
                {
                    _fileIsRequired = value;
                    OnPropertyChanged(this, "FileIsRequired");
                }
            }
        }

        bool _dontShowDescriptionField;
        public bool DontShowDescriptionField
        {
            get { return _dontShowDescriptionField; }
            set
            {
                if (_dontShowDescriptionField != value)
                {
                    _dontShowDescriptionField = value;
                    OnPropertyChanged(this, "DontShowDescriptionField");
                }
            }
        }

        /// <summary>
        /// Returns false both when the collection is null and when it is empty. Callers can
        /// therefore test for usable formats without a null check of their own.
        /// </summary>
        public bool HasAvailableFormats()
        {
            if (AvailableFormats == null)
                return false;

            return AvailableFormats.Any();
        }

        #endregion

        /// <summary>
        /// Every add, remove, replace, move or reset in the list surfaces as a change of the
        /// AvailableFormats property.
        /// </summary>
        void formats_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged(this, "AvailableFormats");
        }

        void format_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged(this, "AvailableFormats");
            OnPropertyChanged(sender, e.PropertyName);
        }

        #region Event-related

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The delegate is copied to a local before the null check. An unsubscribe happening
        /// between the check and the call therefore cannot leave a null handler to invoke.
        /// </summary>
        void OnPropertyChanged(object sender, string name)
        {
            var handler = PropertyChanged;
            if (handler == null)
                return;

            handler(sender, new System.ComponentModel.PropertyChangedEventArgs(name));
        }

        #endregion
    }
}
