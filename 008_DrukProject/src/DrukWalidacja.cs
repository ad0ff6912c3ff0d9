/*
 * Holds a boolean flag, two formula strings and two observable collections of KontrolkaWalidacja,
 * and raises PropertyChanged whenever any of them changes. Each collection setter moves the
 * CollectionChanged subscription from the old collection to the new one. The collection handlers
 * then subscribe to PropertyChanged on each added item and unsubscribe removed ones. An item
 * change is re-raised with the item as sender, followed by notifications for the collection and
 * its sorted view. ValidationErrors and both sorted views are left out of XML serialization.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using ClassExtensionProject;
using DrukProject.Entities;
using System.Xml.Serialization;
using System.Linq.Expressions;
using System.Collections.Specialized;

namespace DrukProject
{
    [Serializable]
    public class DrukWalidacja:INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        bool prostaWalidacja;

        public bool ProstaWalidacja
        {
            get { return prostaWalidacja; }
            set {
                if (prostaWalidacja != value)
                {
                    prostaWalidacja = value;
                    // The lambda is turned into the property name by OnPropertyChanged<T>.
                    // Assigning the current value raises nothing.
                    OnPropertyChanged<bool>(x => x.ProstaWalidacja);
                };
            }
        }

        string walidacjaKontekstowaFormula;

        public string WalidacjaKontekstowaFormula
        {
            get { return walidacjaKontekstowaFormula; }
            set { if (walidacjaKontekstowaFormula != value)
                {
                    walidacjaKontekstowaFormula = value;
                    OnPropertyChanged<string>(x => x.WalidacjaKontekstowaFormula);
                } }
        }

        string walidacjaStatusVatFormula;

        public string WalidacjaStatusVatFormula
        {
            get { return walidacjaStatusVatFormula; }
            set
            {
                if (walidacjaStatusVatFormula != value)
                {
                    walidacjaStatusVatFormula = value;
                    OnPropertyChanged(x => x.WalidacjaStatusVatFormula);
                }
            }
        }


        [XmlIgnore]
        public IEnumerable<KontrolkaWalidacja> IgnorowanePolaSortedByKolejnoscPrzechodzenia
        {
            get {
                // The collection is read once into a local, so the null check and the ordering use
                // the same instance.
                var tmpIgnor = IgnorowanePola;
                if (tmpIgnor == null)
                {
                    return null;
                }

                // OrderBy is deferred and re-sorts on every enumeration; items with equal
                // KolejnoscPrzechodzenia keep their collection order.
                return tmpIgnor.OrderBy(x => x.KolejnoscPrzechodzenia);
            }
        }

		ObservableCollection<KontrolkaWalidacja> ignorowanePola;
        public ObservableCollection<KontrolkaWalidacja> IgnorowanePola
        {
            get { return ignorowanePola; }
            // The old collection is unhooked first so it stops calling this object once replaced.
            // Items already inside a newly assigned collection get no item handler here; only
            // items added later through CollectionChanged do.
            set { if (ignorowanePola != null)
                    ignorowanePola.CollectionChanged -= IgnorowanePola_CollectionChanged;

                ignorowanePola = value;
                OnPropertyChanged(x => x.IgnorowanePola);
                OnPropertyChanged(x => x.IgnorowanePolaSortedByKolejnoscPrzechodzenia);
                if (ignorowanePola != null)
                {
                    // Removing before adding leaves exactly one subscription even when the same
                    // instance is assigned again.
                    ignorowanePola.CollectionChanged -= IgnorowanePola_CollectionChanged;
                    ignorowanePola.CollectionChanged += IgnorowanePola_CollectionChanged;
                }
            }
        }

        void IgnorowanePola_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            
            // Removal-only and Reset notifications carry no NewItems, so this branch is skipped
            // for them.
            if (e.NewItems != null)
            {
                foreach (KontrolkaWalidacja item in e.NewItems)
                {
                    // Unsubscribing first keeps an item that is added twice, or moved, from
                    // getting a second handler and duplicate notifications.
                    item.PropertyChanged -= IgnorowanePole_PropertyChanged;
                    item.PropertyChanged += IgnorowanePole_PropertyChanged;
                }
            }

            if (e.OldItems != null)
            {
                foreach (KontrolkaWalidacja item in e.OldItems)
                {
                    item.PropertyChanged -= IgnorowanePole_PropertyChanged;
                }
            }

            OnPropertyChanged(x => x.IgnorowanePola);
            OnPropertyChanged(x => x.IgnorowanePolaSortedByKolejnoscPrzechodzenia);
        }

        void IgnorowanePole_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The item's own property name is re-raised with the item as sender, so listeners on
            // this object also see changes inside items.
            OnPropertyChanged(sender, e.PropertyName);
            // Tells bindings to re-read the collection and its sorted view, since a changed item
            // may alter the ordering.
            OnPropertyChanged(x => x.IgnorowanePola);
            OnPropertyChanged(x => x.IgnorowanePolaSortedByKolejnoscPrzechodzenia);
        }




		[XmlIgnore]
        public IEnumerable<KontrolkaWalidacja> ValidationErrorsSortedByKolejnoscPrzechodzenia
        {
            get {
                var tmpError = ValidationErrors;
                if (tmpError == null)
                {
                    return null;
                }
                // Same pattern as the ignored-fields view: null when no collection, otherwise a
                // deferred sort by KolejnoscPrzechodzenia.
                return tmpError.OrderBy(x => x.KolejnoscPrzechodzenia);}
        }

		ObservableCollection<KontrolkaWalidacja> validationErrors;
		[XmlIgnore]
        public ObservableCollection<KontrolkaWalidacja> ValidationErrors
        {
            get { return validationErrors; }
            set
            {
                if (validationErrors != null)
                    validationErrors.CollectionChanged -= ValidationErrors_CollectionChanged;

                validationErrors = value;
                OnPropertyChanged(x => x.ValidationErrors);
                OnPropertyChanged(x => x.ValidationErrorsSortedByKolejnoscPrzechodzenia);
                if (validationErrors != null)
                {
                    validationErrors.CollectionChanged -= ValidationErrors_CollectionChanged;
                    validationErrors.CollectionChanged += ValidationErrors_CollectionChanged; 
                }
            }
        }

        void ValidationErrors_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (KontrolkaWalidacja item in e.NewItems)
                {
                    item.PropertyChanged -= ValidationError_PropertyChanged;
                    item.PropertyChanged += ValidationError_PropertyChanged;
                }
            }

            if (e.OldItems != null)
            {
                foreach (KontrolkaWalidacja item in e.OldItems)
                {
                    item.PropertyChanged -= ValidationError_PropertyChanged;
                }
            }

            OnPropertyChanged(x => x.ValidationErrors);
            OnPropertyChanged(x => x.ValidationErrorsSortedByKolejnoscPrzechodzenia);
        }

        void ValidationError_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(sender, e.PropertyName);
            OnPropertyChanged(x => x.ValidationErrors);
            OnPropertyChanged(x => x.ValidationErrorsSortedByKolejnoscPrzechodzenia);
        }

        public DrukWalidacja()
        {
            // Going through the setters hooks both collections. Without this the properties start
            // null and the sorted views return null.
            IgnorowanePola = new ObservableCollection<KontrolkaWalidacja>();
			ValidationErrors = new ObservableCollection<KontrolkaWalidacja>();
        }

        public bool DrukWalidowalny
        {
            get {
				// True when the flag is set or the contextual formula has text. For example, a
				// false flag with a null or empty formula gives false. No PropertyChanged is
				// raised for this computed value when its inputs change.
				return ProstaWalidacja || !string.IsNullOrEmpty(WalidacjaKontekstowaFormula); }
        }

        public bool DruMozeBycSprawdzonyStatusVat
        {
            get {
                // Depends only on whether the VAT status formula has text.
                return !string.IsNullOrEmpty(WalidacjaStatusVatFormula); }
        }

        void OnPropertyChanged<T>(Expression<Func<DrukWalidacja, T>> wlasnosc)
        {
            // The expression is resolved to a name string by MembersOf<DrukWalidacja>.GetName,
            // with this object as sender.
            OnPropertyChanged(this, MembersOf<DrukWalidacja>.GetName<T>(wlasnosc));
        }

        void OnPropertyChanged(object nadawca, string nazwaWlasnosci)
        {
            // The handler is copied to a local so that a subscriber removing itself after the null
            // check cannot cause a null invocation. The sender may be a collection item rather
            // than this object.
            var handler = PropertyChanged;
            if (handler == null) return;
            handler(nadawca, new PropertyChangedEventArgs(nazwaWlasnosci));
        }



    }
}
