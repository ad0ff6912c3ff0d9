/*
 * Holds one group of declaration fields as a bindable model: group name, parent group name, path,
 * choice and array flags, choice identifier, type, and a collection of PolaDeklaracji. Every
 * setter reports its change through the single PropertyChanged event, using the property name that
 * MembersOf<GrupaPolDeklaracji>.GetName returns. Assigning the collection hooks its
 * CollectionChanged event, and that handler subscribes to each added item. A change in any item is
 * then re-raised here, so one subscription to the group also sees changes inside its fields.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows.Markup;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using ClassExtensionProject;

namespace DrukProject.Entities.Deklaracje
{
    public class GrupaPolDeklaracji:INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string _nazwaGrupy;
        public string NazwaGrupy { get { return _nazwaGrupy; } set { _nazwaGrupy = value; NotifyPropertyChanged(this, MembersOf<GrupaPolDeklaracji>.GetName(x => x.NazwaGrupy)); } }

        private string _nazwaGrupyNadrzednej;
        public string NazwaGrupyNadrzednej { get { return _nazwaGrupyNadrzednej; } set { _nazwaGrupyNadrzednej = value; NotifyPropertyChanged(this, MembersOf<GrupaPolDeklaracji>.GetName(x => x.NazwaGrupyNadrzednej)); } }

        private string _sciezkaGrupy;
        public string SciezkaGrupy { get { return _sciezkaGrupy; } set { _sciezkaGrupy = value; NotifyPropertyChanged(this, MembersOf<GrupaPolDeklaracji>.GetName(x => x.SciezkaGrupy)); } }

        private bool _containsChoice;
        public bool ContainsChoice { get { return _containsChoice; } set { _containsChoice = value; NotifyPropertyChanged(this, MembersOf<GrupaPolDeklaracji>.GetName(x => x.ContainsChoice)); } }

        private bool _arrayType;
        public bool ArrayType { get { return _arrayType; } set { _arrayType = value; NotifyPropertyChanged(this, MembersOf<GrupaPolDeklaracji>.GetName(x => x.ArrayType)); } }

        private string _xmlChoiceIdentifier;
        public string XmlChoiceIdentifier { get { return _xmlChoiceIdentifier; } set { _xmlChoiceIdentifier = value; NotifyPropertyChanged(this, MembersOf<GrupaPolDeklaracji>.GetName(x => x.XmlChoiceIdentifier)); } }

        /// <summary>
        /// Unlike the other setters, TypGrupy raises only when string.Compare reports a difference,
        /// so assigning the same text, or null over null, sends no notification.
        /// </summary>
        private string _typGrupy;
        /// <summary>
        /// przypisany typ parametrów do tej grupy
        /// </summary>
        public string TypGrupy { get { return _typGrupy; } set { if (string.Compare(_typGrupy, value) != 0) { _typGrupy = value; NotifyPropertyChanged(this, MembersOf<GrupaPolDeklaracji>.GetName(x => x.TypGrupy)); } } }

        public GrupaPolDeklaracji()
        {
            // Goes through the property setter rather than the field so the CollectionChanged
            // handler is attached from the start.
            PolaDeklaracjiGrupy = new ObservableCollection<PolaDeklaracji>();
        }

        private ObservableCollection<PolaDeklaracji> _polaDeklaracjiGrupy;
        public ObservableCollection<PolaDeklaracji> PolaDeklaracjiGrupy { get { return _polaDeklaracjiGrupy; } set { _polaDeklaracjiGrupy = value; 
        
        // Listeners are told about the new collection before its handler is attached, so a handler
        // that edits the collection at once is not yet watched.
        NotifyPropertyChanged(this, MembersOf<GrupaPolDeklaracji>.GetName(x => x.PolaDeklaracjiGrupy)); 
        // Removing before adding keeps exactly one subscription when the same collection instance
        // is assigned again.
        _polaDeklaracjiGrupy.CollectionChanged -= new NotifyCollectionChangedEventHandler(_tP_CollectionChanged);//odsubskrybowane
        _polaDeklaracjiGrupy.CollectionChanged += new NotifyCollectionChangedEventHandler(_tP_CollectionChanged);//na wszelki wypadek
        }
        } //Grupa pól tej Deklaracji
        #region AlwaysWatchChanges
        /// <summary>
        /// Keeps item subscriptions in step with the collection: removed items are detached, and
        /// added items are attached once even if an item is added twice.
        /// </summary>
        private void _tP_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
                foreach (PolaDeklaracji old in e.OldItems)//ktos gmerzy
                {
                    old.PropertyChanged -= new PropertyChangedEventHandler(_pPElementD_PropertyChanged);//odsubskrybowane
                }
            if (e.NewItems != null)
                foreach (PolaDeklaracji pPElementD in e.NewItems)
                {
                    pPElementD.PropertyChanged -= new PropertyChangedEventHandler(_pPElementD_PropertyChanged);//odsubskrybowane
                    pPElementD.PropertyChanged += new PropertyChangedEventHandler(_pPElementD_PropertyChanged);//na wszelki wypadek
                }
        }
        void _pPElementD_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Raises two events per item change: one with this group as sender naming
            // PolaDeklaracjiGrupy, then the item's own property name with the item as sender, so
            // listeners must check the sender to tell them apart.
            NotifyPropertyChanged(this, MembersOf<GrupaPolDeklaracji>.GetName(x => x.PolaDeklaracjiGrupy));
            NotifyPropertyChanged(sender, e.PropertyName);
        }
        #endregion
        /// <summary>
        /// Powiadom o zmianie
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="name"></param>
        private void NotifyPropertyChanged(object sender, string name)
        {
            // With no subscribers the event field is null and nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(sender, new PropertyChangedEventArgs(name));
            }
        }
    }
}
