/*
 * Holds one declaration field as a set of bindable properties and reports every change through
 * INotifyPropertyChanged, including changes made inside the owned group collection. Each setter
 * stores its value and raises PropertyChanged with a name obtained from
 * MembersOf<PolaDeklaracji>.GetName on a lambda that selects the property. The GrupaPolDeklaracji
 * setter hooks the collection, the collection handler hooks each added group, and the group
 * handler forwards group changes as events of this object. Clone copies the public properties by
 * reflection into a new instance.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Reflection;
using System.Linq.Expressions;
using ClassExtensionProject;

namespace DrukProject.Entities.Deklaracje
{
    public class PolaDeklaracji : INotifyPropertyChanged, ICloneable
    {
        #region PropertyChanged

        //Deklaracja zdarzenia
        public event PropertyChangedEventHandler PropertyChanged;

        //Metoda która odpala to zdarzenie
        void OnPropertyChanged(object sender, string nazwa)
        {
            if (PropertyChanged != null)
                PropertyChanged(sender, new PropertyChangedEventArgs(nazwa));
        }

        #endregion

        private string _NazwaGrupy; //nazwa grupy do wyświetlenia w treeview

        public string NazwaGrupy
        {
            get { return _NazwaGrupy; }
            set
            {
                // No equality check here, so assigning the same name again still raises the event;
                // OpisPolaDeklaracji, SciezkaPolaDeklaracji, NazwaTypuChoice,
                // FullPathPoleDeklaracji and GrupaPolDeklaracji behave the same way.
                _NazwaGrupy = value;

                Expression<Func<PolaDeklaracji, string>> myPropertyName =
                (x) => x.NazwaGrupy;
                OnPropertyChanged(this, MembersOf<PolaDeklaracji>.GetName(myPropertyName));
            }
        }

        private bool _TrzebaOprogramowac; //flaga

        public bool TrzebaOprogramowac
        {
            get { return _TrzebaOprogramowac; }
            set
            {
                // Unlike NazwaGrupy, an unchanged value returns before the event, so setting true
                // twice raises it once.
                if (_TrzebaOprogramowac == value) return;

                _TrzebaOprogramowac = value;

                Expression<Func<PolaDeklaracji, bool>> myPropertyName =
                (x) => x.TrzebaOprogramowac;
                OnPropertyChanged(this, MembersOf<PolaDeklaracji>.GetName(myPropertyName));
            }
        }

        private string _IdKontrolka;

        public string IdKontrolka
        {
            get { return _IdKontrolka; }
            set
            {

                // string.Compare treats two nulls as equal and null as different from any string,
                // so null to empty raises the event while empty to empty does not.
                if (string.Compare(_IdKontrolka, value)!=0)
                {
                    _IdKontrolka = value;

                    Expression<Func<PolaDeklaracji, string>> myPropertyName =
                    (x) => x.IdKontrolka;
                    OnPropertyChanged(this, MembersOf<PolaDeklaracji>.GetName(myPropertyName));
                }
            }
        }

        private string _TypPola;

        public string TypPola
        {
            get { return _TypPola; }
            set
            {
                // Example: setting "A" and then "A" again raises one event, because the second
                // call returns here.
                if (string.Compare(_TypPola, value) == 0) return;

                _TypPola = value;

                Expression<Func<PolaDeklaracji, string>> myPropertyName =
                (x) => x.TypPola;
                OnPropertyChanged(this, MembersOf<PolaDeklaracji>.GetName(myPropertyName));
            }
        }

        #region Szczegóły pola


        private string _IdPoleDeklaracji;
        /// <summary>
        /// Unikalny ID pola dla całej deklaracji
        /// </summary>
        public string IdPoleDeklaracji
        {
            get { return _IdPoleDeklaracji; }
            set
            {
                if (string.Compare(_IdPoleDeklaracji, value) != 0)
                {                
                _IdPoleDeklaracji = value;

                Expression<Func<PolaDeklaracji, string>> myPropertyName =
                (x) => x.IdPoleDeklaracji;
                OnPropertyChanged(this, MembersOf<PolaDeklaracji>.GetName(myPropertyName));
                }
            }
        }

        private string _OpisPolaDeklaracji;
        public string OpisPolaDeklaracji
        {
            get { return _OpisPolaDeklaracji; }
            set
            {
                _OpisPolaDeklaracji = value;

                Expression<Func<PolaDeklaracji, string>> myPropertyName =
                (x) => x.OpisPolaDeklaracji;
                OnPropertyChanged(this, MembersOf<PolaDeklaracji>.GetName(myPropertyName));
            }
        }


        /// <summary>
        /// Ścieżka pola dla pliku XML deklaracji
        /// </summary>
        private string _SciezkaPolaDeklaracji;

        public string SciezkaPolaDeklaracji
        {
            get { return _SciezkaPolaDeklaracji; }
            set
            {
                _SciezkaPolaDeklaracji = value;

                Expression<Func<PolaDeklaracji, string>> myPropertyName =
                (x) => x.SciezkaPolaDeklaracji;
                OnPropertyChanged(this, MembersOf<PolaDeklaracji>.GetName(myPropertyName));
            }
        }


        private string _NazwaTypuChoice;

        public string NazwaTypuChoice
        {
            get { return _NazwaTypuChoice; }
            set
            {
                _NazwaTypuChoice = value;

                Expression<Func<PolaDeklaracji, string>> myPropertyName =
                (x) => x.NazwaTypuChoice;
                OnPropertyChanged(this, MembersOf<PolaDeklaracji>.GetName(myPropertyName));
            }
        }

        private string _FullPathPoleDeklaracji;

        public string FullPathPoleDeklaracji
        {
            get { return _FullPathPoleDeklaracji; }
            set
            {
                _FullPathPoleDeklaracji = value;

                Expression<Func<PolaDeklaracji, string>> myPropertyName =
                (x) => x.FullPathPoleDeklaracji;
                OnPropertyChanged(this, MembersOf<PolaDeklaracji>.GetName(myPropertyName));
            }
        }


        #endregion

        private ObservableCollection<GrupaPolDeklaracji> _GrupaPolDeklaracji;

        public ObservableCollection<GrupaPolDeklaracji> GrupaPolDeklaracji
        {
            get { return _GrupaPolDeklaracji; }
            set
            {
                // The value must not be null, since the lines below dereference it after the event
                // has already been raised.
                _GrupaPolDeklaracji = value;

                Expression<Func<PolaDeklaracji, ObservableCollection<GrupaPolDeklaracji>>> myPropertyName =
                (x) => x.GrupaPolDeklaracji;
                OnPropertyChanged(this, MembersOf<PolaDeklaracji>.GetName(myPropertyName));


                //Zdarzenie niestety trzeba dodać tutaj
                _GrupaPolDeklaracji.CollectionChanged -= new NotifyCollectionChangedEventHandler(GrupaPolDeklaracji_CollectionChanged);
                _GrupaPolDeklaracji.CollectionChanged += new NotifyCollectionChangedEventHandler(GrupaPolDeklaracji_CollectionChanged);
            }
        }


        /// <summary>
        /// Keeps group subscriptions in step with the collection: groups in NewItems are attached
        /// and groups in OldItems detached, so a replaced group contributes one of each.
        /// </summary>
        void GrupaPolDeklaracji_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {


            //dodane elementy

            if (e.NewItems != null)
            {

                foreach (GrupaPolDeklaracji item in e.NewItems)
                {
                    // Detaching first means a group added twice, or added again after a move,
                    // still has the handler exactly once.
                    item.PropertyChanged -= new PropertyChangedEventHandler(item_PropertyChanged);
                    item.PropertyChanged += new PropertyChangedEventHandler(item_PropertyChanged);
                }
            }

            //usunięte elementy

            if (e.OldItems != null)
            {
                foreach (GrupaPolDeklaracji item in e.OldItems)
                {
                    item.PropertyChanged -= new PropertyChangedEventHandler(item_PropertyChanged);
                }
            }


        }

        /// <summary>
        /// A change inside any group produces two events: first GrupaPolDeklaracji with this as
        /// sender, then the group's own property name with the group as sender, so listeners can
        /// tell a group change from a change on this object.
        /// </summary>
        void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Expression<Func<PolaDeklaracji, ObservableCollection<GrupaPolDeklaracji>>> myPropertyName =
                (x) => x.GrupaPolDeklaracji;
            OnPropertyChanged(this, MembersOf<PolaDeklaracji>.GetName(myPropertyName));

            this.OnPropertyChanged(sender, e.PropertyName);
        }

        //konstruktor

        public PolaDeklaracji()
        {
            // Going through the setters attaches the collection handler; the events raised here
            // reach no one because nothing can subscribe before construction ends.
            this.GrupaPolDeklaracji = new ObservableCollection<GrupaPolDeklaracji>();
            // Only these three strings start empty; NazwaGrupy, TypPola, IdPoleDeklaracji,
            // OpisPolaDeklaracji and FullPathPoleDeklaracji stay null.
            this.NazwaTypuChoice = string.Empty;
            this.SciezkaPolaDeklaracji = string.Empty;
            this.IdKontrolka = string.Empty;
        }


        #region ICloneable Members

        /// <summary>
        /// The copy is shallow: each value is assigned through the public setters, so the clone
        /// receives the same ObservableCollection object as the source, and that shared collection
        /// gets the clone's handler too. Strings and flags end up equal, and setters raise events
        /// on the new object, which has no subscribers yet.
        /// </summary>
        public object Clone()
        {
            // GetProperties returns only public properties, so only members with public accessors
            // are considered.
            PropertyInfo[] props = this.GetType().GetProperties();

            PolaDeklaracji result = new PolaDeklaracji();

            if (props == null || (props.Any()) == false)
                return result;

            foreach (var prop in props)
            {
                if (!prop.CanRead)
                    continue;

                if (prop.CanWrite)
                {
                    // CanWrite is also true for a non-public setter, but GetSetMethod without
                    // arguments returns only a public one, so such a property is skipped instead
                    // of being set.
                    if (prop.GetGetMethod() != null && prop.GetSetMethod() != null)
                    {
                        prop.SetValue(result, prop.GetValue(this, null),null);
                    }
                }
            }

            return result;

        }

        #endregion
    }
}
