/*
 * Defines an order entity and its order-line entity, mapped through NHibernate. Most of their
 * properties raise PropertyChanged only when the stored value actually changes. An order owns an
 * observable set of lines. Assigning that set wires two handlers: an association-sync handler that
 * keeps each line's back-reference in step, and a handler that re-raises every line's property
 * changes from the order itself. In the other direction, a line's Zamowienie setter passes the
 * previous and new owner to OneToManyAssocSync.UpdateOneSide. Static GetAll methods return
 * deferred LINQ queries over an open session.
 */
using BazaKontrahentowProject.Interfaces;
using ClassExtensionProject;
using Iesi.Collections.Generic;
using NHibernate.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;

namespace BazaKontrahentowProject.Entities
{
    public class Zamowienie : MarshalByRefObject, IZamowienie, INotifyPropertyChanged, IAddRowGuid
    {
        /// <summary>
        /// Backing set of lines; assign it only through ZamowienieWiersze, because the collection
        /// and property handlers are attached in that setter and not here.
        /// </summary>
        private ISet<ZamowienieWiersz> zamowienieWiersze;

        /// <summary>
        /// Raised for the order's own properties. Through the line-forwarding handler it is also
        /// raised for every property name a line in the set reports, and in that case the sender is
        /// the order.
        /// </summary>
        public virtual event PropertyChangedEventHandler PropertyChanged;

        public Zamowienie()
        {
            // The set is assigned through the property, so the back-link and forwarding handlers
            // from the setter are attached to it from the start.
            ZamowienieWiersze = new ObservableSet<ZamowienieWiersz>();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the line set and its handlers exist
        /// before Faktura is assigned.
        /// </summary>
        public Zamowienie(Faktura faktura) : this()
        {
            Faktura = faktura;
        }

        /// <summary>
        /// Plain auto-property, so changing the invoice reference raises no PropertyChanged.
        /// </summary>
        public virtual Faktura Faktura { get; set; }

        /// <summary>
        /// Left out of XmlSerializer output, so a serialized order carries no lines.
        /// </summary>
        [XmlIgnore]
        public virtual ISet<ZamowienieWiersz> ZamowienieWiersze
        {
            get { return zamowienieWiersze; }
            set
            {
                // The value is cast to INotifyCollectionChanged and subscribed at once, so it must
                // be non-null and observable, as ObservableSet is; otherwise the cast or the
                // subscription throws. The remove-then-add pair for
                // ZamowienieWiersze_CollectionChanged keeps that handler attached once even if the
                // same set is assigned twice.
                zamowienieWiersze = value;
                // nadrzędny -> podrzędny
                ((INotifyCollectionChanged)zamowienieWiersze).CollectionChanged -= new HappyNomad.BidirectionalAssociations.OneToManyAssocSync(this, MembersOf<ZamowienieWiersz>.GetName(x => x.Zamowienie)).UpdateManySide;
                ((INotifyCollectionChanged)zamowienieWiersze).CollectionChanged += new HappyNomad.BidirectionalAssociations.OneToManyAssocSync(this, MembersOf<ZamowienieWiersz>.GetName(x => x.Zamowienie)).UpdateManySide;
                ((INotifyCollectionChanged)zamowienieWiersze).CollectionChanged -= ZamowienieWiersze_CollectionChanged;
                ((INotifyCollectionChanged)zamowienieWiersze).CollectionChanged += ZamowienieWiersze_CollectionChanged;
            }
        }

        /// <summary>
        /// Runs on each change to the line set. Each added line gets exactly one subscription to
        /// its PropertyChanged, since removing first avoids a duplicate when a line is re-added.
        /// Each removed line loses its subscription. NewItems or OldItems is null for actions that
        /// carry no such items, and the null checks skip those.
        /// </summary>
        private void ZamowienieWiersze_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (ZamowienieWiersz obj in e.NewItems)
                {
                    obj.PropertyChanged -= new PropertyChangedEventHandler(ZamowienieWierszeWiersz_PropertyChanged);
                    obj.PropertyChanged += new PropertyChangedEventHandler(ZamowienieWierszeWiersz_PropertyChanged);
                }
            }

            if (e.OldItems != null)
            {
                foreach (ZamowienieWiersz obj in e.OldItems)
                {
                    obj.PropertyChanged -= new PropertyChangedEventHandler(ZamowienieWierszeWiersz_PropertyChanged);
                }
            }

            // Raised after the subscriptions are updated, for adds and removes alike, so listeners
            // on the order see the line set as changed.
            NotifyPropertyChanged(MembersOf<Zamowienie>.GetName(x => x.ZamowienieWiersze));
        }

        /// <summary>
        /// Re-raises the line's property name from the order. For example, editing ZamIloscTowarow
        /// on a line makes the order raise PropertyChanged with sender = the order and name
        /// "ZamIloscTowarow", so listeners cannot tell which line changed.
        /// </summary>
        private void ZamowienieWierszeWiersz_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(e.PropertyName);
        }

        private string rowGuid;
        /// <summary>
        /// Identyfikator (guid) wiersza
        /// </summary>
        public virtual string RowGuid
        {
            get { return rowGuid; }
            set
            {
                // Raises only on a real change; string != compares by value, so assigning an equal
                // string is silent, while a change of letter case counts as a change.
                if (rowGuid != value)
                {
                    rowGuid = value;
                    NotifyPropertyChanged("RowGuid");
                }
            }
        }

        private int version;

        /// <summary>
        /// Wersja rekordu
        /// </summary>
        public virtual int Version
        {
            get { return version; }
            set
            {
                if (version != value)
                {
                    version = value;
                    NotifyPropertyChanged("Version");
                }
            }
        }

        private int id;

        /// <summary>
        /// Identyfikator wiersza
        /// </summary>
        public virtual int Id
        {
            get { return id; }
            set
            {
                if (id != value)
                {
                    id = value;
                    NotifyPropertyChanged("Id");
                }
            }
        }

        private string zamNrFaktury;

        /// <summary>
        /// Numer faktury 
        /// </summary>
        public virtual string ZamNrFaktury
        {
            get { return zamNrFaktury; }
            set
            {
                if (zamNrFaktury != value)
                {
                    zamNrFaktury = value;
                    NotifyPropertyChanged("ZamNrFaktury");
                }
            }
        }

        /// <summary>
        /// Nullable comparison: null to null is no change, but null to 0 is a change and raises
        /// ZamWartosc.
        /// </summary>
        private decimal? zamWartosc;

        /// <summary>
        /// Wartość zamówienia
        /// </summary>
        public virtual decimal? ZamWartosc
        {
            get { return zamWartosc; }
            set
            {
                if (zamWartosc != value)
                {
                    zamWartosc = value;
                    NotifyPropertyChanged("ZamWartosc");
                }
            }
        }

        /// <summary>
        /// Does nothing when there are no subscribers; the sender passed is always this order.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Returns an NHibernate LINQ query that has not run yet. The identity Select leaves it
        /// unchanged, and the database is queried only when the result is enumerated, so the
        /// session must still be open at that point.
        /// </summary>
        public static IEnumerable<Zamowienie> GetAll(NHibernate.ISession session)
        {
            return session.Query<Zamowienie>().Select(zamowienie => zamowienie);
        }
    }

    /// <summary>
    /// Order line with the same change-only notification pattern; its Zamowienie property is the
    /// other end of the order's ZamowienieWiersze set.
    /// </summary>
    public class ZamowienieWiersz : MarshalByRefObject, IZamowienieWiersz, INotifyPropertyChanged, IAddRowGuid
    {
        private string rowGuid;

        /// <summary>
        /// Identyfikator (guid) wiersza
        /// </summary>
        public virtual string RowGuid
        {
            get { return rowGuid; }
            set
            {
                if (rowGuid != value)
                {
                    rowGuid = value;
                    NotifyPropertyChanged("RowGuid");
                }
            }
        }

        private int version;

        /// <summary>
        /// Wersja rekordu
        /// </summary>
        public virtual int Version
        {
            get { return version; }
            set
            {
                if (version != value)
                {
                    version = value;
                    NotifyPropertyChanged("Version");
                }
            }
        }

        private int id;

        /// <summary>
        /// Identyfikator wiersza
        /// </summary>
        public virtual int Id
        {
            get { return id; }
            set
            {
                if (id != value)
                {
                    id = value;
                    NotifyPropertyChanged("Id");
                }
            }
        }

        private string zamNazwaTowaruUslugi;

        /// <summary>
        /// Nazwa towaru lub usługi
        /// </summary>
        public virtual string ZamNazwaTowaruUslugi
        {
            get { return zamNazwaTowaruUslugi; }
            set
            {
                if (zamNazwaTowaruUslugi != value)
                {
                    zamNazwaTowaruUslugi = value;
                    NotifyPropertyChanged("ZamNazwaTowaruUslugi");
                }
            }
        }

        private string zamMiaraTowarow;

        /// <summary>
        /// Miara towarów
        /// </summary>
        public virtual string ZamMiaraTowarow
        {
            get { return zamMiaraTowarow; }
            set
            {
                if (zamMiaraTowarow != value)
                {
                    zamMiaraTowarow = value;
                    NotifyPropertyChanged("ZamMiaraTowarow");
                }
            }
        }

        /// <summary>
        /// Nullable decimal: clearing a value to null from any number notifies, and so does setting
        /// a number where null was stored.
        /// </summary>
        private decimal? zamIloscTowarow;

        /// <summary>
        /// Ilość towarów
        /// </summary>
        public virtual decimal? ZamIloscTowarow
        {
            get { return zamIloscTowarow; }
            set
            {
                if (zamIloscTowarow != value)
                {
                    zamIloscTowarow = value;
                    NotifyPropertyChanged("ZamIloscTowarow");
                }
            }
        }

        private decimal? zamCenaJednostkowaNetto;

        /// <summary>
        /// Cena jednostkowa netto
        /// </summary>
        public virtual decimal? ZamCenaJednostkowaNetto
        {
            get { return zamCenaJednostkowaNetto; }
            set
            {
                if (zamCenaJednostkowaNetto != value)
                {
                    zamCenaJednostkowaNetto = value;
                    NotifyPropertyChanged("ZamCenaJednostkowaNetto");
                }
            }
        }

        /// <summary>
        /// The field name differs from the property name; the event carries the property name
        /// ZamWartoscSprzedazyNetto.
        /// </summary>
        private decimal? zamWartosSprzedazyNetto;

        /// <summary>
        /// Wartość sprzedaży netto
        /// </summary>
        public virtual decimal? ZamWartoscSprzedazyNetto
        {
            get { return zamWartosSprzedazyNetto; }
            set
            {
                if (zamWartosSprzedazyNetto != value)
                {
                    zamWartosSprzedazyNetto = value;
                    NotifyPropertyChanged("ZamWartoscSprzedazyNetto");
                }
            }
        }

        private decimal? zamKwotaPodatku;

        /// <summary>
        /// Kwota podatku
        /// </summary>
        public virtual decimal? ZamKwotaPodatku
        {
            get { return zamKwotaPodatku; }
            set
            {
                if (zamKwotaPodatku != value)
                {
                    zamKwotaPodatku = value;
                    NotifyPropertyChanged("ZamKwotaPodatku");
                }
            }
        }

        private string zamStawkaPodatku;

        /// <summary>
        /// Stawka podatku
        /// </summary>
        public virtual string ZamStawkaPodatku
        {
            get { return zamStawkaPodatku; }
            set
            {
                if (zamStawkaPodatku != value)
                {
                    zamStawkaPodatku = value;
                    NotifyPropertyChanged("ZamStawkaPodatku");
                }
            }
        }

        /// <summary>
        /// Back-reference to the owning order, kept in step with that order's ZamowienieWiersze set
        /// by the setter below and by the set's handler.
        /// </summary>
        private Zamowienie zamowienie;

        /// <summary>
        /// Nadrzędny obiekt zamówienia w stosunku do wiersza 
        /// </summary>
        [XmlIgnore]
        public virtual Zamowienie Zamowienie
        {
            get { return zamowienie; }
            set
            {
                // The old owner is read before the field is overwritten, so UpdateOneSide receives
                // both the previous and the new owner together with the name of the order's
                // line-set property.
                Zamowienie previous = zamowienie;
                zamowienie = value;

                // podrzędny -> nadrzędny
                HappyNomad.BidirectionalAssociations.OneToManyAssocSync.UpdateOneSide(this, previous, zamowienie, MembersOf<Zamowienie>.GetName(x => x.ZamowienieWiersze));
                // Unlike the other setters there is no equality check here, so this notifies even
                // when the same order is assigned again.
                NotifyPropertyChanged("Zamowienie");
            }
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Wystąpi, gdy wartość właściwości zostanie zmieniona w ramach tego elementu
        /// </summary>
        public virtual event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Metoda wywoływana, gdy wartość właściwości zostanie zmieniona w ramach tego elementu
        /// </summary>
        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion // INotifyPropertyChanged Members

        /// <summary>
        /// Deferred like Zamowienie.GetAll: the query runs only when enumerated and needs the
        /// session to be open then.
        /// </summary>
        public static IEnumerable<ZamowienieWiersz> GetAll(NHibernate.ISession session)
        {
            return session.Query<ZamowienieWiersz>().Select(zamowienieWiersz => zamowienieWiersz);
        }
    }
}
