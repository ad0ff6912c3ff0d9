/*
 * Represents one PKPiR record with period dates, a row count, totals and revenue and expense
 * amounts, plus a set of PKPiRWiersz rows and a set of JPK_PKPiR objects. The scalar setters raise
 * PropertyChanged only when the value changes. Assigning PKPiRWiersze attaches two
 * CollectionChanged handlers: a OneToManyAssocSync bound to this object and the rows' PKPiR
 * property name, and PKPiRWiersze_CollectionChanged, which subscribes to rows that are added and
 * unsubscribes from rows that are removed. A property change on a subscribed row is raised again
 * by this object with the row's property name and this object as sender. Listeners on a PKPiR
 * therefore see both row edits and collection changes. Two static helpers read records through a
 * given ISession.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using BazaKontrahentowProject.Interfaces;
using NHibernate;
using Iesi.Collections.Generic;
using System.Collections;
using HappyNomad.BidirectionalAssociations;
using System.Collections.Specialized;
using ClassExtensionProject;
using NHibernate.Linq;
using System.Linq;

namespace BazaKontrahentowProject.Entities
{
    /// <summary>
    /// Deriving from MarshalByRefObject lets instances be used across application-domain boundaries
    /// by reference instead of being serialized by value.
    /// </summary>
    public class PKPiR : MarshalByRefObject, IPKPiR, INotifyPropertyChanged, IAddRowGuid
    {
        private String rowGuid;

        private int version;
        private int id;
        private DateTime? dataOd;
        private DateTime? dataDo;
        private int liczbaWierszy;
        private decimal? sumaPrzychodow;
        private decimal? sumaWydatkow;
        private String imieNazwiskoFirma;

        private decimal? wartoscSprzedanychTowarowIUslug;
        private decimal? pozostalePrzychody;

        private decimal? zakupWgCenZakupu;
        private decimal? kosztyUboczneZakupu;
        private decimal? wynagrodzeniaWGotowceINaturze;
        private decimal? pozostaleWydatki;
        private decimal? wydatkiPoleWolne;
        private decimal? kosztyBadRoz;

        /// <summary>
        /// Backing field replaced as a whole by the PKPiRWiersze setter, which also attaches the
        /// change handlers to the new set.
        /// </summary>
        private ISet<PKPiRWiersz> pkpirWiersze;

        /// <summary>
        /// The rows set is assigned through the PKPiRWiersze setter, so its row syncing and change
        /// forwarding are attached from the start. JPK_PKPiRLista never gets handlers.
        /// </summary>
        public PKPiR()
        {
			this.PKPiRWiersze = new ObservableSet<PKPiRWiersz>();
            JPK_PKPiRLista = new ObservableSet<JPK_PKPiR>();
        }

        public virtual event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Takes the sender explicitly, but every call passes this, including changes raised again
        /// from rows.
        /// </summary>
        private void NotifyPropertyChanged(Object sender, string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(sender, new PropertyChangedEventArgs(propertyName));
            }
        }

        public virtual String RowGuid
        {
            get { return rowGuid; }
            set
            {
                if (rowGuid != value)
                {
                    rowGuid = value;
                    NotifyPropertyChanged(this, MembersOf<PKPiR>.GetName(x => x.RowGuid));
                }
            }
        }

        public virtual int Version
        {
            get { return version; }
            set
            {
                if (version != value)
                {
                    version = value;
                    // Version and the properties below use string literals rather than MembersOf,
                    // so renaming one of these properties also needs its literal changed by hand.
                    NotifyPropertyChanged(this, "Version");
                }
            }
        }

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

        public virtual DateTime? DataOd
        {
            get { return dataOd; }
            set
            {
                // The lifted != on DateTime? treats two nulls as equal and null against a date as
                // a change; the decimal? setters below compare the same way.
                if (dataOd != value)
                {
                    dataOd = value;
                    NotifyPropertyChanged(this, "DataOd");
                }
            }
        }

        public virtual DateTime? DataDo
        {
            get { return dataDo; }
            set
            {
                if (dataDo != value)
                {
                    dataDo = value;
                    NotifyPropertyChanged(this, "DataDo");
                }
            }
        }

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

        public virtual decimal? SumaPrzychodow
        {
            get { return sumaPrzychodow; }
            set
            {
                if (sumaPrzychodow != value)
                {
                    sumaPrzychodow = value;
                    NotifyPropertyChanged(this, "SumaPrzychodow");
                }
            }
        }

        public virtual decimal? SumaWydatkow
        {
            get { return sumaWydatkow; }
            set
            {
                if (sumaWydatkow != value)
                {
                    sumaWydatkow = value;
                    NotifyPropertyChanged(this, "SumaWydatkow");
                }
            }
        }


        public virtual String ImieNazwiskoFirma
        {
            get { return imieNazwiskoFirma; }
            set
            {
                if (imieNazwiskoFirma != value)
                {
                    imieNazwiskoFirma = value;
                    NotifyPropertyChanged(this, "ImieNazwiskoFirma");
                }
            }
        }

        public virtual decimal? WartoscSprzedanychTowarowIUslug
        {
            get { return wartoscSprzedanychTowarowIUslug; }
            set
            {
                if (wartoscSprzedanychTowarowIUslug != value)
                {
                    wartoscSprzedanychTowarowIUslug = value;
                    NotifyPropertyChanged(this, "WartoscSprzedanychTowarowIUslug");
                }
            }
        }

        public virtual decimal? PozostalePrzychody
        {
            get { return pozostalePrzychody; }
            set
            {
                if (pozostalePrzychody != value)
                {
                    pozostalePrzychody = value;
                    NotifyPropertyChanged(this, "PozostalePrzychody");
                }
            }
        }

        public virtual decimal? ZakupWgCenZakupu
        {
            get { return zakupWgCenZakupu; }
            set
            {
                if (zakupWgCenZakupu != value)
                {
                    zakupWgCenZakupu = value;
                    NotifyPropertyChanged(this, "ZakupWgCenZakupu");
                }
            }
        }

        public virtual decimal? KosztyUboczneZakupu
        {
            get { return kosztyUboczneZakupu; }
            set
            {
                if (kosztyUboczneZakupu != value)
                {
                    kosztyUboczneZakupu = value;
                    NotifyPropertyChanged(this, "KosztyUboczneZakupu");
                }
            }
        }

        public virtual decimal? WynagrodzeniaWGotowceINaturze
        {
            get { return wynagrodzeniaWGotowceINaturze; }
            set
            {
                if (wynagrodzeniaWGotowceINaturze != value)
                {
                    wynagrodzeniaWGotowceINaturze = value;
                    NotifyPropertyChanged(this, "WynagrodzeniaWGotowceINaturze");
                }
            }
        }

        public virtual decimal? PozostaleWydatki
        {
            get { return pozostaleWydatki; }
            set
            {
                if (pozostaleWydatki != value)
                {
                    pozostaleWydatki = value;
                    NotifyPropertyChanged(this, "PozostaleWydatki");
                }
            }
        }

        public virtual decimal? WydatkiPoleWolne
        {
            get { return wydatkiPoleWolne; }
            set
            {
                if (wydatkiPoleWolne != value)
                {
                    wydatkiPoleWolne = value;
                    NotifyPropertyChanged(this, "WydatkiPoleWolne");
                }
            }
        }

        public virtual decimal? KosztyBadRoz
        {
            get { return kosztyBadRoz; }
            set
            {
                if (kosztyBadRoz != value)
                {
                    kosztyBadRoz = value;
                    NotifyPropertyChanged(this, "KosztyBadRoz");
                }
            }
        }



		[XmlIgnore]
		public virtual ISet<PKPiRWiersz> PKPiRWiersze
		{
			get { return pkpirWiersze; }

			set
			{
				// The assigned set must be non-null and implement INotifyCollectionChanged, or the
				// casts below throw. The handlers react only to later changes, so rows already in
				// the set at assignment get no PropertyChanged subscription from them.
				pkpirWiersze = value;

				((INotifyCollectionChanged)PKPiRWiersze).CollectionChanged -= new OneToManyAssocSync(this, MembersOf<PKPiRWiersz>.GetName(x => x.PKPiR)).UpdateManySide;
				((INotifyCollectionChanged)PKPiRWiersze).CollectionChanged += new OneToManyAssocSync(this, MembersOf<PKPiRWiersz>.GetName(x => x.PKPiR)).UpdateManySide;

				((INotifyCollectionChanged)PKPiRWiersze).CollectionChanged -= PKPiRWiersze_CollectionChanged;
				((INotifyCollectionChanged)PKPiRWiersze).CollectionChanged += PKPiRWiersze_CollectionChanged;
			}
		}
        
        /// <summary>
        /// Dane uzupełniane w programie do wyeksportowania plików JPK_PKPiR.
        /// </summary>
        [XmlIgnore]
        public virtual ISet<JPK_PKPiR> JPK_PKPiRLista { get; set; }

		/// <summary>
		/// Each added row is unsubscribed before it is subscribed, so it never holds two
		/// subscriptions. Both lists are checked because a Replace event carries new and old items.
		/// A Reset event carries neither list but still reaches the PKPiRWiersze notification at
		/// the end.
		/// </summary>
		void PKPiRWiersze_CollectionChanged(Object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.NewItems != null)
			{
				foreach (PKPiRWiersz item in e.NewItems)
				{
					item.PropertyChanged -= PKPiRWierszeWiersz_PropertyChanged;
					item.PropertyChanged += PKPiRWierszeWiersz_PropertyChanged;
				}
			}

			if (e.OldItems != null)
			{
				foreach (PKPiRWiersz item in e.OldItems)
				{
					item.PropertyChanged -= PKPiRWierszeWiersz_PropertyChanged;
				}
			}

			NotifyPropertyChanged(this, MembersOf<PKPiR>.GetName(x => x.PKPiRWiersze));
		}

		/// <summary>
		/// Keeps the row's property name but uses this PKPiR as sender, so a row property that
		/// shares a name with a PKPiR property cannot be told apart by the name alone.
		/// </summary>
		void PKPiRWierszeWiersz_PropertyChanged(Object sender, PropertyChangedEventArgs e)
		{
			NotifyPropertyChanged(this, e.PropertyName);
		}

        /// <summary>
        /// Builds a LINQ query filtered on Id and returns the first match, or null when no record
        /// has that id.
        /// </summary>
        public static PKPiR PKPiRPobierz(Int32 id, ISession session)
        {
            return session.Query<PKPiR>().Where(f => f.Id == id).FirstOrDefault();
        }

        /// <summary>
        /// Reads every PKPiR in the session with no filter.
        /// </summary>
        public static IEnumerable<PKPiR> ListAll(ISession session)
        {
            return session.QueryOver<PKPiR>().List();
        }
        
    }
}
