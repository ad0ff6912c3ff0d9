/*
 * Holds a Druk's version numbers, template ids, formula strings and linked declaration, statement
 * and import data, and raises a property-change notification when any of them changes. Most
 * setters compare the old and new value and return early, so listeners hear only real changes.
 * MinimalnaWersjaAplikacji combines the four MinApp components into one Version and is left out of
 * XML serialization. The ImportInfo setter moves the collection-changed subscription to the new
 * collection, and that handler hooks each added item so its changes are raised again on this Druk.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using DrukProject.Deklaracje;
using System.Xml.Serialization;
using ClassExtensionProject;
using DrukProject.Interfejsy;
using DrukProject.ElectronicFinancialStatements;
using DrukProject.Import;
using DrukProject.Import.Interfaces;


namespace DrukProject
{
    public partial class Druk : MarshalByRefObject, INotifyPropertyChanged, IMinAppVersionsBackwardCompatible, IMinAppVersions, IImportDruk
    {
        private int _MinAppMinor;
        private int _MinAppBuild;
        private int _MinAppRevision;
        private int _IdWzorSerwis;
        private int _IdWzorWersjaSerwis;
        private int _Wersja;
        private int _WersjaPliku;
        private string _GetEWPDocumentDataFormula;
        private string _FillEdeklaracjeUpoFormula;
        private int _MinAppMajor;
        
        public string GetEWPDocumentDataFormula
        {
            get
            {
                return _GetEWPDocumentDataFormula;
            }
            set
            {
                // String.Compare treats two nulls as equal, but null and an empty string differ,
                // so changing one to the other raises the event.
                if (String.Compare(_GetEWPDocumentDataFormula, value) != 0)
                {
                    _GetEWPDocumentDataFormula = value;
                    OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.GetEWPDocumentDataFormula));
                }
            }
        }

        public string FillEdeklaracjeUpoFormula
        {
            get
            {
                return _FillEdeklaracjeUpoFormula;
            }
            set
            {
                // Uses the same comparison as GetEWPDocumentDataFormula, but returns early instead
                // of nesting the assignment.
                if(String.Compare(_FillEdeklaracjeUpoFormula, value) == 0)
                {
                    return;
                }

                _FillEdeklaracjeUpoFormula = value;
                OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.FillEdeklaracjeUpoFormula));
            }
        }

        /// <summary>
        /// The value is computed from the four MinApp component properties, which carry it in XML
        /// instead.
        /// </summary>
        [XmlIgnore]
        public Version MinimalnaWersjaAplikacji
        {
            // A new Version is built on every read, and the four-part constructor rejects negative
            // parts; for example, components 2, 1, 0, 0 read back as 2.1.0.0.
            get { return new Version(MinAppMajor, MinAppMinor, MinAppBuild, MinAppRevision); }
            set
            {
                if (value != null)
                {
                    // Each assignment goes through the component setter, so one call can raise up
                    // to four separate notifications, and none of them is for
                    // MinimalnaWersjaAplikacji itself.
                    MinAppMajor = value.Major;
                    MinAppMinor = value.Minor;
                    // Version reports Build and Revision as -1 when they were not given; new
                    // Version(2, 1) is stored as 2, 1, 0, 0 and reads back as 2.1.0.0.
                    MinAppBuild = Math.Max(0, value.Build);
                    MinAppRevision = Math.Max(0, value.Revision);
                }
                else
                {
                    MinAppMajor = 0;
                    MinAppMinor = 0;
                    MinAppBuild = 0;
                    MinAppRevision = 0;
                }
            }
        }

        public int MinAppMajor
        {
            get { return _MinAppMajor; }
            set
            {
                // Setting the current value raises nothing; the int properties below follow the
                // same guard.
                if (_MinAppMajor == value)
                    return;

                _MinAppMajor = value;
                OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.MinAppMajor));
            }
        }

        public int MinAppMinor
        {
            get { return _MinAppMinor; }
            set
            {
                if (_MinAppMinor == value)
                    return;

                _MinAppMinor = value;
                OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.MinAppMinor));
            }
        }
        public int MinAppBuild
        {
            get { return _MinAppBuild; }
            set
            {
                if (_MinAppBuild == value)
                    return;

                _MinAppBuild = value;
                OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.MinAppBuild));
            }
        }

        public int MinAppRevision
        {
            get { return _MinAppRevision; }
            set
            {
                if (_MinAppRevision == value)
                    return;

                _MinAppRevision = value;
                OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.MinAppRevision));
            }
        }

        public int IdWzorSerwis
        {
            get { return _IdWzorSerwis; }
            set
            {
                if (_IdWzorSerwis == value)
                    return;

                _IdWzorSerwis = value;
                OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.IdWzorSerwis));
            }
        }

        public int IdWzorWersjaSerwis
        {
            get { return _IdWzorWersjaSerwis; }
            set
            {
                if (_IdWzorWersjaSerwis == value)
                    return;
                _IdWzorWersjaSerwis = value;
                OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.IdWzorWersjaSerwis));
            }
        }

        public int Wersja
        {
            get { return _Wersja; }
            set
            {
                if (_Wersja == value)
                    return;

                _Wersja = value;
                OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.Wersja));
            }
        }

        public int WersjaPliku
        {
            get { return _WersjaPliku; }
            set
            {
                if (_WersjaPliku == value)
                    return;

                _WersjaPliku = value;
                OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.WersjaPliku));
            }
        }
        public EDeklaracje EDeklaracje
        {
            get
            {
               return _Deklaracje;
            }
            set
            {
                // The check compares references, so a different instance with equal content still
                // replaces the value and raises the event.
                if(ReferenceEquals(_Deklaracje, value))
                    return;
                _Deklaracje = value;
                OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.EDeklaracje));
            }
        }

        public ElectronicFinancialStatements.ElectronicFinancialStatements ElectronicFinancialStatements
        {
            get
            {
                return _ElectronicFinancialStatements;
            }
            set
            {
                // There is no equality check here, so every assignment raises the event, even when
                // it is the same instance.
                _ElectronicFinancialStatements = value;
                OnPropertyChanged(this, "ElectronicFinancialStatements");
            }
        }

        public ObservableCollection<ImportInfo> ImportInfo
        {
            get
            {
                return _Imports;
            }
            set
            {
                // The handler is removed from the old collection so that its later changes stop
                // reaching this Druk; null is allowed on either side.
                if (_Imports != null)
                {
                    _Imports.CollectionChanged -= ImportInfo_CollectionChanged;
                }
                _Imports = value;
                if (_Imports != null)
                {
                    _Imports.CollectionChanged += ImportInfo_CollectionChanged;
                }
                // Assigning the same collection again removes and then re-adds the handler, which
                // leaves it subscribed exactly once, and still raises the event.
                OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.ImportInfo));
            }
        }

        private void ImportInfo_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                // Only items reported in NewItems are hooked here, so items already in a
                // collection when it is assigned are not subscribed by this code.
                foreach (ImportInfo importInfo in e.NewItems)
                {
                    // Removing the handler before adding it keeps one subscription per item, even
                    // when the same item is reported as added more than once.
                    importInfo.PropertyChanged -= OnImportInfoPropertyChanged;
                    importInfo.PropertyChanged += OnImportInfoPropertyChanged;
                }
            }
            if (e.OldItems != null)
            {
                foreach (ImportInfo importInfo in e.OldItems)
                {
                    // Removed items are unhooked so that their later changes are no longer
                    // forwarded.
                    importInfo.PropertyChanged -= OnImportInfoPropertyChanged;
                }
            }
        }

        private void OnImportInfoPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            {
                // The item's change is raised under its own property name with this Druk as
                // sender, so a change to an item property named X reaches listeners as X, followed
                // by ImportInfo.
                OnPropertyChanged(this, e.PropertyName);
                OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.ImportInfo));
            }
        }


    }
}
