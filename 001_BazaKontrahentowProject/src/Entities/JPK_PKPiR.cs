/*
 * Holds one JPK_PKPiR record as an NHibernate-mapped entity: form identifiers, reporting period,
 * taxpayer details and address, a sent flag, stored totals, and three child sets. Every scalar
 * property stores its value and raises PropertyChanged only when the value differs. The
 * constructor assigns the natural-inventory set through its property, whose setter attaches
 * collection handlers. Those handlers attach to each added inventory item and relay that item's
 * PropertyChanged through this record. The two static methods load one record by Id or all records
 * through a caller-supplied ISession.
 */
using System;

using System.Collections.Generic;

using System.Linq;


using Iesi.Collections.Generic;

using BazaKontrahentowProject.Interfaces;

using ClassExtensionProject;

using HappyNomad.BidirectionalAssociations;

using NHibernate;

using NHibernate.Linq;



namespace BazaKontrahentowProject.Entities

{
    /// <summary>
    /// Members are virtual because NHibernate's lazy-loading proxies override them. Deriving from
    /// MarshalByRefObject lets other application domains use an instance by reference instead of
    /// receiving a serialized copy.
    /// </summary>
    public class JPK_PKPiR : MarshalByRefObject, IJPK_PKPiR

    {

        private string rowGuid;



        private int version;



        private int id;



        private string kodFormularza;



        private int wariantFormularza;



        private int celZlozenia;



        private DateTime? dataWytworzeniaJPK;



        private DateTime? dataOd;



        private DateTime? dataDo;



        private string domyslnyKodWaluty;



        private string kodUrzedu;



        private string nip;



        private string pelnaNazwa;



        private string regon;



        private string kodKraju;



        private string wojewodztwo;



        private string powiat;



        private string gmina;



        private string ulica;



        private string nrDomu;



        private string nrLokalu;



        private string miejscowosc;



        private string kodPocztowy;



        private string poczta;



        private bool wyslane;



        /// <summary>
        /// Stored as a plain number; nothing in this class recomputes it from PKPiRWierszLista, so
        /// it changes only when something assigns it.
        /// </summary>
        private int liczbaWierszy;



        /// <summary>
        /// This field and the four decimal fields below are stored values with no calculation in
        /// this class. Null is a distinct state, separate from zero.
        /// </summary>
        private decimal? sumaPrzychodow;



        private decimal? wartoscSpisuZNatNaPoczatekRokuPod;



        private decimal? wartoscSpisuZNatNaKoniecRokuPod;



        private decimal? kosztyUzyskaniaPrzychodu;



        private decimal? dochod;



        /// <summary>
        /// The two sets from here down to pkpirWierszLista get no change handlers. Adding to or
        /// removing from them raises no PropertyChanged on the record.
        /// </summary>
        private ISet<PKPiR> pkpirLista;



        private ISet<PKPiRWiersz> pkpirWierszLista;



        /// <summary>
        /// Unlike the two sets above, this one is watched. Its CollectionChanged and its items'
        /// PropertyChanged are forwarded by the handlers wired in the PKPiRSpisyZNatury setter.
        /// </summary>
        private ISet<PKPiRSpisZNatury> pkpirSpisyZNatury;



        public JPK_PKPiR()

        {

            // The three sets start empty, never null, so callers can add rows to a new record
            // straight away. The natural-inventory set is assigned through its property, so the
            // PKPiRSpisyZNatury setter attaches its handlers; the other two are stored in the fields directly.
            this.PKPiRSpisyZNatury = new ObservableSet<PKPiRSpisZNatury>();

            this.pkpirLista = new ObservableSet<PKPiR>();

            this.pkpirWierszLista = new ObservableSet<PKPiRWiersz>();

            // Assigned through the property, but nothing can have subscribed to PropertyChanged
            // yet, so no event is seen. A record loaded by NHibernate will have this replaced by
            // the stored value.
            this.DomyslnyKodWaluty = "PLN";

        }



        public virtual event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;



        /// <summary>
        /// The sender is passed explicitly rather than assumed. Every call in this class passes
        /// this, including the call that relays a child item's change, so subscribers always see
        /// the record as the source.
        /// </summary>
        private void NotifyPropertyChanged(object sender, string propertyName)

        {

            if (this.PropertyChanged != null)

            {

                this.PropertyChanged(sender, new System.ComponentModel.PropertyChangedEventArgs(propertyName));

            }

        }



        public virtual string RowGuid

        {

            get

            {

                return rowGuid;

            }

            set

            {

                // String != compares by value, so assigning an equal string in a new instance
                // neither stores it nor raises PropertyChanged. All setters in this class follow
                // this compare-then-notify pattern.
                if (rowGuid != value)

                {

                    rowGuid = value;

                    this.NotifyPropertyChanged(this, "RowGuid");

                }

            }

        }



        public virtual int Version

        {

            get

            {

                return version;

            }

            set

            {

                if (version != value)

                {

                    version = value;

                    this.NotifyPropertyChanged(this, "Version");

                }

            }

        }



        public virtual int Id

        {

            get

            {

                return id;

            }

            set

            {

                if (id != value)

                {

                    id = value;

                    NotifyPropertyChanged(this, "Id");

                }

            }

        }



        public virtual string KodFormularza

        {

            get

            {

                return kodFormularza;

            }

            set

            {

                if (kodFormularza != value)

                {

                    kodFormularza = value;

                    NotifyPropertyChanged(this, "KodFormularza");

                }

            }

        }



        public virtual int WariantFormularza

        {

            get

            {

                return wariantFormularza;

            }

            set

            {

                if (wariantFormularza != value)

                {

                    wariantFormularza = value;

                    NotifyPropertyChanged(this, "WariantFormularza");

                }

            }

        }



        public virtual int CelZlozenia

        {

            get

            {

                return celZlozenia;

            }

            set

            {

                if (celZlozenia != value)

                {

                    celZlozenia = value;

                    NotifyPropertyChanged(this, "CelZlozenia");

                }

            }

        }



        public virtual DateTime? DataWytworzeniaJPK

        {

            get

            {

                return dataWytworzeniaJPK;

            }

            set

            {

                // Lifted nullable comparison: null to null is equal and raises nothing, while null
                // to a value or a value to null counts as a change.
                if (dataWytworzeniaJPK != value)

                {

                    dataWytworzeniaJPK = value;

                    NotifyPropertyChanged(this, "DataWytworzeniaJPK");

                }

            }

        }



        public virtual DateTime? DataOd

        {

            get

            {

                return dataOd;

            }

            set

            {

                if (dataOd != value)

                {

                    dataOd = value;

                    NotifyPropertyChanged(this, "DataOd");

                }

            }

        }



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



        public virtual string DomyslnyKodWaluty

        {

            get

            {

                return domyslnyKodWaluty;

            }

            set

            {

                if (domyslnyKodWaluty != value)

                {

                    domyslnyKodWaluty = value;

                    NotifyPropertyChanged(this, "DomyslnyKodWaluty");

                }

            }

        }



        public virtual string KodUrzedu

        {

            get

            {

                return kodUrzedu;

            }

            set

            {

                if (kodUrzedu != value)

                {

                    kodUrzedu = value;

                    NotifyPropertyChanged(this, "KodUrzedu");

                }

            }

        }



        public virtual string NIP

        {

            get

            {

                return nip;

            }

            set

            {

                if (nip != value)

                {

                    nip = value;

                    NotifyPropertyChanged(this, "NIP");

                }

            }

        }



        public virtual string PelnaNazwa

        {

            get

            {

                return pelnaNazwa;

            }

            set

            {

                if (pelnaNazwa != value)

                {

                    pelnaNazwa = value;

                    NotifyPropertyChanged(this, "PelnaNazwa");

                }

            }

        }



        public virtual string Regon

        {

            get

            {

                return regon;

            }

            set

            {

                // Compares through the getter rather than the field. In this class the getter
                // returns the field, so the outcome is the same as in the other setters.
                if (this.Regon != value)

                {

                    regon = value;

                    NotifyPropertyChanged(this, "Regon");

                }

            }

        }



        public virtual string KodKraju

        {

            get

            {

                return kodKraju;

            }

            set

            {

                if (this.KodKraju != value)

                {

                    kodKraju = value;

                    NotifyPropertyChanged(this, "KodKraju");

                }

            }

        }



        public virtual string Wojewodztwo

        {

            get

            {

                return wojewodztwo;

            }

            set

            {

                if (wojewodztwo != value)

                {

                    wojewodztwo = value;

                    NotifyPropertyChanged(this, "Wojewodztwo");

                }

            }

        }



        public virtual string Powiat

        {

            get

            {

                return powiat;

            }

            set

            {

                if (powiat != value)

                {

                    powiat = value;

                    NotifyPropertyChanged(this, "Powiat");

                }

            }

        }



        public virtual string Gmina

        {

            get

            {

                return gmina;

            }

            set

            {

                if (gmina != value)

                {

                    gmina = value;

                    NotifyPropertyChanged(this, "Gmina");

                }

            }

        }



        public virtual string Ulica

        {

            get

            {

                return ulica;

            }

            set

            {

                if (ulica != value)

                {

                    ulica = value;

                    NotifyPropertyChanged(this, "Ulica");

                }

            }

        }



        public virtual string NrDomu

        {

            get

            {

                return nrDomu;

            }

            set

            {

                if (nrDomu != value)

                {

                    nrDomu = value;

                    NotifyPropertyChanged(this, "NrDomu");

                }

            }

        }



        public virtual string NrLokalu

        {

            get

            {

                return nrLokalu;

            }

            set

            {

                if (nrLokalu != value)

                {

                    nrLokalu = value;

                    NotifyPropertyChanged(this, "NrLokalu");

                }

            }

        }



        public virtual string Miejscowosc

        {

            get

            {

                return miejscowosc;

            }

            set

            {

                if (miejscowosc != value)

                {

                    miejscowosc = value;

                    NotifyPropertyChanged(this, "Miejscowosc");

                }

            }

        }



        public virtual string KodPocztowy

        {

            get

            {

                return kodPocztowy;

            }

            set

            {

                if (kodPocztowy != value)

                {

                    kodPocztowy = value;

                    NotifyPropertyChanged(this, "KodPocztowy");

                }

            }

        }



        public virtual string Poczta

        {

            get

            {

                return poczta;

            }

            set

            {

                if (poczta != value)

                {

                    poczta = value;

                    NotifyPropertyChanged(this, "Poczta");

                }

            }

        }



        public virtual bool Wyslane

        {

            get

            {

                return wyslane;

            }

            set

            {

                if (wyslane != value)

                {

                    wyslane = value;

                    NotifyPropertyChanged(this, "Wyslane");

                }

            }

        }



        public virtual int LiczbaWierszy

        {

            get

            {

                return liczbaWierszy;

            }

            set

            {

                if (liczbaWierszy != value)

                {

                    liczbaWierszy = value;

                    NotifyPropertyChanged(this, "LiczbaWierszy");

                }

            }

        }



        public virtual decimal? SumaPrzychodow

        {

            get

            {

                return sumaPrzychodow;

            }

            set

            {

                // Decimal equality ignores scale. Changing 1.0m to 1.00m compares equal, so the
                // stored value keeps its old scale (1.0m) and no event fires.
                if (sumaPrzychodow != value)

                {

                    sumaPrzychodow = value;

                    NotifyPropertyChanged(this, "SumaPrzychodow");

                }

            }

        }



        public virtual decimal? WartoscSpisuZNatNaPoczatekRokuPod

        {

            get

            {

                return wartoscSpisuZNatNaPoczatekRokuPod;

            }

            set

            {

                if (wartoscSpisuZNatNaPoczatekRokuPod != value)

                {

                    wartoscSpisuZNatNaPoczatekRokuPod = value;

                    NotifyPropertyChanged(this, "WartoscSpisuZNatNaPoczatekRokuPod");

                }

            }

        }



        public virtual decimal? WartoscSpisuZNatNaKoniecRokuPod

        {

            get

            {

                return wartoscSpisuZNatNaKoniecRokuPod;

            }

            set

            {

                if (wartoscSpisuZNatNaKoniecRokuPod != value)

                {

                    wartoscSpisuZNatNaKoniecRokuPod = value;

                    NotifyPropertyChanged(this, "WartoscSpisuZNatNaKoniecRokuPod");

                }

            }

        }



        public virtual decimal? KosztyUzyskaniaPrzychodu

        {

            get

            {

                return kosztyUzyskaniaPrzychodu;

            }

            set

            {

                if (kosztyUzyskaniaPrzychodu != value)

                {

                    kosztyUzyskaniaPrzychodu = value;

                    NotifyPropertyChanged(this, "KosztyUzyskaniaPrzychodu");

                }

            }

        }



        public virtual decimal? Dochod

        {

            get

            {

                return dochod;

            }

            set

            {

                if (dochod != value)

                {

                    dochod = value;

                    NotifyPropertyChanged(this, "Dochod");

                }

            }

        }



        /// <summary>
        /// XmlIgnore makes XmlSerializer skip this set and the other two, so a serialized record
        /// carries only the scalar fields.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]

        public virtual ISet<PKPiR> PKPiRLista

        {

            get

            {

                return this.pkpirLista;

            }

            set

            {

                // Stored as given, with no handlers attached. A null assigned here is returned by
                // the getter as is.
                this.pkpirLista = value;

            }

        }



        [System.Xml.Serialization.XmlIgnore]

        public virtual ISet<PKPiRWiersz> PKPiRWierszLista

        {

            get

            {

                return this.pkpirWierszLista;

            }

            set

            {

                this.pkpirWierszLista = value;

            }

        }



        [System.Xml.Serialization.XmlIgnore]

        public virtual ISet<PKPiRSpisZNatury> PKPiRSpisyZNatury

        {

            get

            {

                return this.pkpirSpisyZNatury;

            }

            set

            {

                // The value must be non-null and implement INotifyCollectionChanged; otherwise the
                // casts below throw. A OneToManyAssocSync from the bidirectional-association
                // library is subscribed with this record and the name of PKPiRSpisZNatury's
                // JPKPKPiR property, and its UpdateManySide receives the set's changes.
                this.pkpirSpisyZNatury = value;

                ((System.Collections.Specialized.INotifyCollectionChanged)this.pkpirSpisyZNatury).CollectionChanged -= new OneToManyAssocSync(this, MembersOf<PKPiRSpisZNatury>.GetName(x => x.JPKPKPiR)).UpdateManySide;

                ((System.Collections.Specialized.INotifyCollectionChanged)this.pkpirSpisyZNatury).CollectionChanged += new OneToManyAssocSync(this, MembersOf<PKPiRSpisZNatury>.GetName(x => x.JPKPKPiR)).UpdateManySide;



                ((System.Collections.Specialized.INotifyCollectionChanged)pkpirSpisyZNatury).CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this.PKPiRSpisyZNatury_CollectionChanged);

                ((System.Collections.Specialized.INotifyCollectionChanged)pkpirSpisyZNatury).CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this.PKPiRSpisyZNatury_CollectionChanged);

            }

        }



        /// <summary>
        /// Keeps item subscriptions in step with set membership: added inventory items get the
        /// relay handler, removed ones lose it. On an event with neither list, such as a reset, no
        /// item handler changes and only the collection notification at the end is raised.
        /// </summary>
        private void PKPiRSpisyZNatury_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)

        {

            // Check for new items

            if (e.NewItems != null)

            {

                foreach (PKPiRSpisZNatury spis in e.NewItems)

                {

                    // Now hook up the event handlers

                    spis.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.PKPiRSpisyZNaturySpis_PropertyChanged);

                    // The preceding removal means an item added twice, or re-added after an
                    // earlier add, still relays each of its changes only once.
                    spis.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.PKPiRSpisyZNaturySpis_PropertyChanged);

                }

            }



            // Check for deleted items

            if (e.OldItems != null)

            {

                foreach (object spis in e.OldItems)

                {

                    // Remove the event handlers

                    (spis as PKPiRSpisZNatury).PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.PKPiRSpisyZNaturySpis_PropertyChanged);

                }

            }

            // Raised after the item bookkeeping on every collection change, under the collection
            // property's own name, so bindings on PKPiRSpisyZNatury refresh.
            NotifyPropertyChanged(this, MembersOf<JPK_PKPiR>.GetName(x => x.PKPiRSpisyZNatury));

        }



        /// <summary>
        /// Re-raises a child item's change with the record as sender and the child's property name
        /// unchanged. A child property sharing a name with a record property, such as Id, therefore
        /// cannot be told apart by subscribers.
        /// </summary>
        private void PKPiRSpisyZNaturySpis_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)

        {

            this.NotifyPropertyChanged(this, e.PropertyName);

        }



        public static JPK_PKPiR ZestawieniePobierz(Int32 id, ISession session)

        {

            // NHibernate.Linq turns the Where into SQL. FirstOrDefault returns null when no record
            // has that Id, so callers must handle a null result.
            return session.Query<JPK_PKPiR>().Where(f=>f.Id==id).FirstOrDefault();

        }



        public static IEnumerable<JPK_PKPiR> ListAll(ISession session)

        {

            // Loads every JPK_PKPiR row into memory in one list, with no filter or paging.
            return session.QueryOver<JPK_PKPiR>().List();

        }

    }

}
