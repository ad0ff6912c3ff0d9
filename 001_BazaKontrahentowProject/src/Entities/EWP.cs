/*
 * Holds one EWP record: its period dates, row count, name, per-rate income sums and total, plus a
 * set of EWPWiersz rows and a set of JPK_EWP entries. Every scalar setter stores only a changed
 * value and then raises PropertyChanged with a literal property name. The rows set is wired so
 * that each add or remove runs OneToManyAssocSync.UpdateManySide for the row's EWP property, and
 * the EWP subscribes to each added row's own PropertyChanged and forwards those events as if it
 * had raised them. Static helpers load one EWP by id, or all of them, through a caller-supplied
 * NHibernate session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate.Linq;
using ClassExtensionProject;
using System.Xml.Serialization;

namespace BazaKontrahentowProject.Entities
{
    /// <summary>
    /// MarshalByRefObject lets remoting hand out a proxy to an instance across application domains
    /// instead of a copy.
    /// </summary>
    public class EWP : MarshalByRefObject, BazaKontrahentowProject.Interfaces.IEWP, System.ComponentModel.INotifyPropertyChanged, BazaKontrahentowProject.Interfaces.IAddRowGuid
    {
        /// <summary>
        /// Assigns the rows set through EWPWiersze, so the setter's collection handlers are
        /// attached from the start.
        /// </summary>
        public EWP()
        {
            this.EWPWiersze = new Iesi.Collections.Generic.ObservableSet<EWPWiersz>();
            // JPK_EWPLista is a plain auto property, so unlike EWPWiersze it gets no collection
            // handlers; both sets start empty rather than null.
            this.JPK_EWPLista = new Iesi.Collections.Generic.ObservableSet<JPK_EWP>();
        }

        public virtual event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Always raises with this as sender, ignoring the sender argument, and does nothing when
        /// no handler is attached.
        /// </summary>
        private void NotifyPropertyChanged(object sender, string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        private string rowGuid;
        public virtual string RowGuid
        {
            get { return rowGuid; }
            set 
            {
                if (rowGuid != value)
                {
                    rowGuid = value;
                    NotifyPropertyChanged(this, "RowGuid");
                }
            }
        }

        private int version;
        /// <summary>
        /// Version is only stored and notified here; nothing in this class changes it.
        /// </summary>
        public virtual int Version
        {
            get { return version; }
            set
            {
                if (version != value)
                {
                    version = value;
                    NotifyPropertyChanged(this, "Version");
                }
            }
        }

        private int id;
        public virtual int Id
        {
            get { return id; }
            set 
            {
                if (id != value)
                {
                    id = value;
                    NotifyPropertyChanged(this, "Id");
                }
            }
        }

        private DateTime? dataOd;
        public virtual DateTime? DataOd
        {
            get { return dataOd; }
            set
            {
                if (dataOd != value)
                {
                    dataOd = value;
                    NotifyPropertyChanged(this, "DataOd");
                }
            }
        }

        private DateTime? dataDo;
        public virtual DateTime? DataDo
        {
            get
            {
                return dataDo;
            }
            set
            {
                if (dataDo != value)
                {
                    dataDo = value;
                    NotifyPropertyChanged(this, "DataDo");
                }
            }
        }

        /// <summary>
        /// LiczbaWierszy is a stored count set by callers; nothing here keeps it in step with the
        /// number of items in EWPWiersze.
        /// </summary>
        private int liczbaWierszy;
        public virtual int LiczbaWierszy
        {
            get { return liczbaWierszy; }
            set
            {
                if (liczbaWierszy != value)
                {
                    liczbaWierszy = value;
                    NotifyPropertyChanged(this, "LiczbaWierszy");
                }
            }
        }

        private string imieNazwiskoFirma;
        public virtual string ImieNazwiskoFirma
        {
            get
            {
                return imieNazwiskoFirma;
            }
            set
            {
                if (imieNazwiskoFirma != value)
                {
                    imieNazwiskoFirma = value;
                    NotifyPropertyChanged(this, "ImieNazwiskoFirma");
                }
            }
        }

        /// <summary>
        /// Each SumaPrzychodow property holds one nullable income sum, where null and 0 are
        /// different values; the != check treats null replaced by null as no change, so no event is
        /// raised.
        /// </summary>
        private decimal? sumaPrzychodow20;
        public virtual decimal? SumaPrzychodow20
        {
            get { return sumaPrzychodow20; }
            set
            {
                if (sumaPrzychodow20 != value)
                {
                    sumaPrzychodow20 = value;
                    NotifyPropertyChanged(this, "SumaPrzychodow20");
                }
            }
        }

        private decimal? sumaPrzychodow17;
        public virtual decimal? SumaPrzychodow17
        {
            get { return sumaPrzychodow17; }
            set
            {
                if (sumaPrzychodow17 != value)
                {
                    sumaPrzychodow17 = value;
                    NotifyPropertyChanged(this, "SumaPrzychodow17");
                }
            }
        }

        private decimal? sumaPrzychodow15;
        public virtual decimal? SumaPrzychodow15
        {
            get { return sumaPrzychodow15; }
            set
            {
                if (sumaPrzychodow15 != value)
                {
                    sumaPrzychodow15 = value;
                    NotifyPropertyChanged(this, "SumaPrzychodow15");
                }
            }
        }

        private decimal? sumaPrzychodow125;
        public virtual decimal? SumaPrzychodow12_5
        {
            get { return sumaPrzychodow125; }
            set
            {
                if (sumaPrzychodow125 != value)
                {
                    sumaPrzychodow125 = value;
                    NotifyPropertyChanged(this, "SumaPrzychodow12_5");
                }
            }
        }

        private decimal? sumaPrzychodow10;
        public virtual decimal? SumaPrzychodow10
        {
            get { return sumaPrzychodow10; }
            set
            {
                if (sumaPrzychodow10 != value)
                {
                    sumaPrzychodow10 = value;
                    NotifyPropertyChanged(this, "SumaPrzychodow10");
                }
            }
        }

        private decimal? sumaPrzychodow85;
        public virtual decimal? SumaPrzychodow8_5
        {
            get { return sumaPrzychodow85; }
            set
            {
                if (sumaPrzychodow85 != value)
                {
                    sumaPrzychodow85 = value;
                    NotifyPropertyChanged(this, "SumaPrzychodow8_5");
                }
            }
        }

        private decimal? sumaPrzychodow55;
        public virtual decimal? SumaPrzychodow5_5
        {
            get { return sumaPrzychodow55; }
            set
            {
                if (sumaPrzychodow55 != value)
                {
                    sumaPrzychodow55 = value;
                    NotifyPropertyChanged(this, "SumaPrzychodow5_5");
                }
            }
        }

        private decimal? sumaPrzychodow3;
        public virtual decimal? SumaPrzychodow3
        {
            get { return sumaPrzychodow3; }
            set
            {
                if (sumaPrzychodow3 != value)
                {
                    sumaPrzychodow3 = value;
                    NotifyPropertyChanged(this, "SumaPrzychodow3");
                }
            }
        }

        /// <summary>
        /// RazemPrzychody is stored independently; no code in this class adds it up from the
        /// SumaPrzychodow fields or from the rows.
        /// </summary>
        private decimal? razemPrzychody;
        public virtual decimal? RazemPrzychody
        {
            get { return razemPrzychody; }
            set
            {
                if (razemPrzychody != value)
                {
                    razemPrzychody = value;
                    NotifyPropertyChanged(this, "RazemPrzychody");
                }
            }
        }

        /// <summary>
        /// XmlIgnore keeps XmlSerializer away from this interface-typed set, which it cannot
        /// serialize, so the XML of an EWP carries no JPK_EWP entries.
        /// </summary>
        [XmlIgnore]
        public virtual ISet<JPK_EWP> JPK_EWPLista { get; set; }

        /// <summary>
        /// Backing field for the rows set; the value must implement INotifyCollectionChanged,
        /// because the setter casts it to that interface, and a null or non-observable set makes
        /// the setter throw.
        /// </summary>
        private ISet<EWPWiersz> ewpWiersze;
        [XmlIgnore]
        public virtual ISet<EWPWiersz> EWPWiersze
        {
            get { return ewpWiersze; }
            set
            {
                // The new set is stored first, and handlers are then attached to it: one from a
                // OneToManyAssocSync built with this EWP and the name of EWPWiersz.EWP, whose
                // UpdateManySide runs on each add or remove, and EWPWiersze_CollectionChanged,
                // which is removed before being added so that assigning the same set twice does
                // not register it twice. The previous set, if any, keeps the handlers it already
                // had.
                this.ewpWiersze = value;
                ((System.Collections.Specialized.INotifyCollectionChanged)this.ewpWiersze).CollectionChanged -= new HappyNomad.BidirectionalAssociations.OneToManyAssocSync(this, MembersOf<EWPWiersz>.GetName(x => x.EWP)).UpdateManySide;
                ((System.Collections.Specialized.INotifyCollectionChanged)this.ewpWiersze).CollectionChanged += new HappyNomad.BidirectionalAssociations.OneToManyAssocSync(this, MembersOf<EWPWiersz>.GetName(x => x.EWP)).UpdateManySide;
                ((System.Collections.Specialized.INotifyCollectionChanged)this.ewpWiersze).CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(EWPWiersze_CollectionChanged);
                ((System.Collections.Specialized.INotifyCollectionChanged)this.ewpWiersze).CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(EWPWiersze_CollectionChanged);
            }
        }

        /// <summary>
        /// Runs on each change of the rows set. New rows get EWPWierszeWiersz_PropertyChanged with
        /// a remove first, so a row that is added again is not subscribed twice, and removed rows
        /// are unsubscribed so they no longer raise events on this EWP. Every item must be an
        /// EWPWiersz, because the as-cast would give null and the call would throw. Afterwards
        /// PropertyChanged is raised with the name EWPWiersze, even for a change that carries
        /// neither new nor old items, such as a reset.
        /// </summary>
        void EWPWiersze_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
                foreach (var item in e.NewItems)
                {
                    (item as EWPWiersz).PropertyChanged -= EWPWierszeWiersz_PropertyChanged;
                    (item as EWPWiersz).PropertyChanged += EWPWierszeWiersz_PropertyChanged;
                }
            if (e.OldItems != null)
                foreach (var item in e.OldItems)
                {
                    (item as EWPWiersz).PropertyChanged -= EWPWierszeWiersz_PropertyChanged;
                }

            this.NotifyPropertyChanged(this, MembersOf<EWP>.GetName(x => x.EWPWiersze));
        }

        /// <summary>
        /// Re-raises a row's property change on this EWP under the row's property name. For
        /// example, a row's KwotaPrzychodu20 change reaches EWP listeners as KwotaPrzychodu20, and
        /// a row's Id change arrives as Id, the same name as this EWP's own Id.
        /// </summary>
        void EWPWierszeWiersz_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.NotifyPropertyChanged(this, e.PropertyName);
        }

        /// <summary>
        /// Returns the EWP with the given id, or null when none exists.
        /// </summary>
        public static EWP EWPPobierz(int id, NHibernate.ISession session)
        {
            return (from ewp in session.Query<EWP>()
                    where ewp.Id == id
                    select ewp).FirstOrDefault();
        }

        /// <summary>
        /// Loads every EWP into a list through a QueryOver with no restriction.
        /// </summary>
        public static IEnumerable<EWP> ListAll(NHibernate.ISession session)
        {
            return session.QueryOver<EWP>().List();
        }
    }
}
