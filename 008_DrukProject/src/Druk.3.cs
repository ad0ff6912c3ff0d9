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
        private int LAZVBFYOyk;
        private int V5VVkSBnO1;
        private int CTdVjSBtOr;
        private int cWRVZWsjHP;
        private int WRrV2xs0Sb;
        private int zi5VAHdnGE;
        private int UMeV1C96kj;
        private string NcpVo7ylVj;
        private string a1cVOksh08;
        private int t6sV7YJy7b;
        
        public string GetEWPDocumentDataFormula
        {
            get
            {
                return NcpVo7ylVj;
            }
            set
            {
                // String.Compare is ordinal-insensitive to nothing here and treats null as equal
                // to null, so assigning null over null raises no notification.
                if (String.Compare(NcpVo7ylVj, value) != 0)
                {
                    NcpVo7ylVj = value;
                    OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.GetEWPDocumentDataFormula));
                }
            }
        }

        public string FillEdeklaracjeUpoFormula
        {
            get
            {
                return a1cVOksh08;
            }
            set
            {
                // Same early exit as the other formula: unchanged text, including null over null,
                // raises nothing.
                if(String.Compare(a1cVOksh08, value) == 0)
                {
                    return;
                }

                a1cVOksh08 = value;
                OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.FillEdeklaracjeUpoFormula));
            }
        }

        /// <summary>
        /// Kept out of XML because the four MinApp* integers carry the value when serialized.
        /// </summary>
        [XmlIgnore]
        public Version MinimalnaWersjaAplikacji
        {
            get { return new Version(MinAppMajor, MinAppMinor, MinAppBuild, MinAppRevision); }
            set
            {
                if (value != null)
                {
                    MinAppMajor = value.Major;
                    MinAppMinor = value.Minor;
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

        /// <summary>
        /// Each component setter raises only when the value actually changes.
        /// </summary>
        public int MinAppMajor
        {
            get { return t6sV7YJy7b; }
            set
            {
                if (t6sV7YJy7b == value)
                    return;

                t6sV7YJy7b = value;
                OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.MinAppMajor));
            }
        }

        public int MinAppMinor
        {
            get { return LAZVBFYOyk; }
            set
            {
                if (LAZVBFYOyk == value)
                    return;

                LAZVBFYOyk = value;
                OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.MinAppMinor));
            }
        }
        public int MinAppBuild
        {
            get { return V5VVkSBnO1; }
            set
            {
                if (V5VVkSBnO1 == value)
                    return;

                V5VVkSBnO1 = value;
                OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.MinAppBuild));
            }
        }

        public int MinAppRevision
        {
            get { return CTdVjSBtOr; }
            set
            {
                if (CTdVjSBtOr == value)
                    return;

                CTdVjSBtOr = value;
                OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.MinAppRevision));
            }
        }

        public int IdWzorSerwis
        {
            get { return cWRVZWsjHP; }
            set
            {
                if (cWRVZWsjHP == value)
                    return;

                cWRVZWsjHP = value;
                OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.IdWzorSerwis));
            }
        }

        public int IdWzorWersjaSerwis
        {
            get { return WRrV2xs0Sb; }
            set
            {
                if (WRrV2xs0Sb == value)
                    return;
                WRrV2xs0Sb = value;
                OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.IdWzorWersjaSerwis));
            }
        }

        public int Wersja
        {
            get { return zi5VAHdnGE; }
            set
            {
                if (zi5VAHdnGE == value)
                    return;

                zi5VAHdnGE = value;
                OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.Wersja));
            }
        }

        public int WersjaPliku
        {
            get { return UMeV1C96kj; }
            set
            {
                if (UMeV1C96kj == value)
                    return;

                UMeV1C96kj = value;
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
                // Compared by reference, so a different instance with equal content still raises a
                // notification.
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
            // This setter has no equality check and raises on every assignment, even of the same
            // instance.
            set
            {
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
            // Moves the CollectionChanged handler from the old collection to the new one; null is
            // allowed on either side.
            set
            {
                if (_Imports != null)
                {
                    _Imports.CollectionChanged -= OnWorkshopChanged;
                }
                _Imports = value;
                if (_Imports != null)
                {
                    _Imports.CollectionChanged += OnWorkshopChanged;
                }
                OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.ImportInfo));
            }
        }

        /// <summary>
        /// Keeps each ImportInfo item's PropertyChanged subscription in step with the collection,
        /// so item edits are reported as changes of this object.
        /// </summary>
        private void OnWorkshopChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (ImportInfo worker in e.NewItems)
                {
                    // Detaching before attaching leaves one handler even when an item already
                    // subscribed is added again.
                    worker.PropertyChanged -= WorkerPropertyChanged;
                    worker.PropertyChanged += WorkerPropertyChanged;
                }
            }
            if (e.OldItems != null)
            {
                foreach (ImportInfo worker in e.OldItems)
                {
                    worker.PropertyChanged -= WorkerPropertyChanged;
                }
            }
        }

        /// <summary>
        /// Re-raises the item's property name on this object and then ImportInfo, so views bound to
        /// either refresh.
        /// </summary>
        private void WorkerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            {
                OnPropertyChanged(this, e.PropertyName);
                OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.ImportInfo));
            }
        }


    }
}
