/*
 * Holds one EWPWiersz row: its ordinal text, entry and income dates, document number, nullable
 * per-rate income amounts and total, remarks, and the EWP it belongs to. Scalar setters store only
 * changed values and raise PropertyChanged with literal names. Setting EWP calls
 * OneToManyAssocSync.UpdateOneSide with the old and new owner and the name of EWP.EWPWiersze, the
 * counterpart of the handler that EWP attaches to that set. While the row sits in an EWP's set,
 * that EWP forwards the row's notifications. ListAll loads every row through a caller-supplied
 * NHibernate session.
 */
using System;
using System.Collections.Generic;
using NHibernate.Linq;
using ClassExtensionProject;
using System.Xml.Serialization;

namespace BazaKontrahentowProject.Entities
{
    /// <summary>
    /// Shares the EWP class's base types and interfaces: MarshalByRefObject for remoting by
    /// reference, INotifyPropertyChanged, and IAddRowGuid through RowGuid.
    /// </summary>
    public class EWPWiersz : MarshalByRefObject, BazaKontrahentowProject.Interfaces.IEWPWiersz, System.ComponentModel.INotifyPropertyChanged, BazaKontrahentowProject.Interfaces.IAddRowGuid
    {
        public EWPWiersz()
        {
            // Starts the JPK_EWP set empty rather than null; it gets no collection handlers,
            // unlike EWP.EWPWiersze.
            this.JPK_EWPLista = new Iesi.Collections.Generic.ObservableSet<JPK_EWP>();
        }

        public virtual event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The sender argument is ignored and this is always the sender; nothing is raised without
        /// handlers.
        /// </summary>
        private void NotifyPropertyChanged(object sender, string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// XmlIgnore leaves this interface-typed set out of XmlSerializer output.
        /// </summary>
        [XmlIgnore]
        public virtual ISet<JPK_EWP> JPK_EWPLista { get; set; }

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

        /// <summary>
        /// Version is only stored and notified here; nothing in this class changes it.
        /// </summary>
        private int version;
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

        /// <summary>
        /// LP is stored as a string, not a number, and nothing here checks its format.
        /// </summary>
        private string lp;
        public virtual string LP
        {
            get { return lp; }
            set
            {
                if (lp != value)
                {
                    lp = value;
                    NotifyPropertyChanged(this, "LP");
                }
            }
        }

        /// <summary>
        /// DataWpisu and DataUzyskaniaPrzychodu are independent nullable dates; nothing here checks
        /// their order.
        /// </summary>
        private DateTime? dataWpisu;
        public virtual DateTime? DataWpisu
        {
            get
            {
                return dataWpisu;
            }
            set
            {
                if (dataWpisu != value)
                {
                    dataWpisu = value;
                    NotifyPropertyChanged(this, "DataWpisu");
                }
            }
        }

        private DateTime? dataUzyskaniaPrzychodu;
        public virtual DateTime? DataUzyskaniaPrzychodu
        {
            get { return dataUzyskaniaPrzychodu; }
            set
            {
                if (dataUzyskaniaPrzychodu != value)
                {
                    dataUzyskaniaPrzychodu = value;
                    NotifyPropertyChanged(this, "DataUzyskaniaPrzychodu");
                }
            }
        }

        private string nrDowoduKsiegowego;
        public virtual string NrDowoduKsiegowego
        {
            get { return nrDowoduKsiegowego; }
            set
            {
                if (nrDowoduKsiegowego != value)
                {
                    nrDowoduKsiegowego = value;
                    NotifyPropertyChanged(this, "NrDowoduKsiegowego");
                }
            }
        }

        /// <summary>
        /// Each KwotaPrzychodu amount is nullable. Because the owning EWP forwards this row's
        /// notifications, a change here also reaches that EWP's listeners under the same name.
        /// </summary>
        private decimal? kwotaPrzychodu20;
        public virtual decimal? KwotaPrzychodu20
        {
            get { return kwotaPrzychodu20; }
            set
            {
                if (kwotaPrzychodu20 != value)
                {
                    kwotaPrzychodu20 = value;
                    NotifyPropertyChanged(this, "KwotaPrzychodu20");
                }
            }
        }

        private decimal? kwotaPrzychodu17;
        public virtual decimal? KwotaPrzychodu17
        {
            get
            {
                return kwotaPrzychodu17;
            }
            set
            {
                if (kwotaPrzychodu17 != value)
                {
                    kwotaPrzychodu17 = value;
                    NotifyPropertyChanged(this, "KwotaPrzychodu17");
                }
            }
        }

        private decimal? kwotaPrzychodu15;
        public virtual decimal? KwotaPrzychodu15
        {
            get { return kwotaPrzychodu15; }
            set
            {
                if (kwotaPrzychodu15 != value)
                {
                    kwotaPrzychodu15 = value;
                    NotifyPropertyChanged(this, "KwotaPrzychodu15");
                }
            }
        }

        private decimal? kwotaPrzychodu125;
        public virtual decimal? KwotaPrzychodu12_5
        {
            get
            {
                return kwotaPrzychodu125;
            }
            set
            {
                if (kwotaPrzychodu125 != value)
                {
                    kwotaPrzychodu125 = value;
                    NotifyPropertyChanged(this, "KwotaPrzychodu12_5");
                }
            }
        }

        private decimal? kwotaPrzychodu10;
        public virtual decimal? KwotaPrzychodu10
        {
            get { return kwotaPrzychodu10; }
            set
            {
                if (kwotaPrzychodu10 != value)
                {
                    kwotaPrzychodu10 = value;
                    NotifyPropertyChanged(this, "KwotaPrzychodu10");
                }
            }
        }

        private decimal? kwotaPrzychodu85;
        public virtual decimal? KwotaPrzychodu8_5
        {
            get { return kwotaPrzychodu85; }
            set
            {
                if (kwotaPrzychodu85 != value)
                {
                    kwotaPrzychodu85 = value;
                    NotifyPropertyChanged(this, "KwotaPrzychodu8_5");
                }
            }
        }

        private decimal? kwotaPrzychodu55;
        public virtual decimal? KwotaPrzychodu5_5
        {
            get { return kwotaPrzychodu55; }
            set
            {
                if (kwotaPrzychodu55 != value)
                {
                    kwotaPrzychodu55 = value;
                    NotifyPropertyChanged(this, "KwotaPrzychodu5_5");
                }
            }
        }

        private decimal? kwotaPrzychodu3;
        public virtual decimal? KwotaPrzychodu3
        {
            get { return kwotaPrzychodu3; }
            set
            {
                if (kwotaPrzychodu3 != value)
                {
                    kwotaPrzychodu3 = value;
                    NotifyPropertyChanged(this, "KwotaPrzychodu3");
                }
            }
        }

        /// <summary>
        /// OgolemPrzychody is stored as set; nothing here sums it from the KwotaPrzychodu amounts.
        /// </summary>
        private decimal? ogolemPrzychody;
        public virtual decimal? OgolemPrzychody
        {
            get { return ogolemPrzychody; }
            set
            {
                if (ogolemPrzychody != value)
                {
                    ogolemPrzychody = value;
                    NotifyPropertyChanged(this, "OgolemPrzychody");
                }
            }
        }

        /// <summary>
        /// Uwagi is typed as a nullable DateTime, while the remark text goes in UwagiTekst.
        /// </summary>
        private DateTime? uwagi;
        public virtual DateTime? Uwagi
        {
            get { return uwagi; }
            set
            {
                if (uwagi != value)
                {
                    uwagi = value;
                    NotifyPropertyChanged(this, "Uwagi");
                }
            }
        }

        private string uwagiTekst;
        public virtual string UwagiTekst
        {
            get
            {
                return uwagiTekst;
            }
            set
            {
                if (uwagiTekst != value)
                {
                    uwagiTekst = value;
                    NotifyPropertyChanged(this, "UwagiTekst");
                }
            }
        }

        private EWP ewp;
        /// <summary>
        /// XmlIgnore leaves the owning EWP out of a row's XML, so serializing a row does not pull
        /// in its whole EWP.
        /// </summary>
        [XmlIgnore]
        public virtual EWP EWP
        {
            get { return ewp; }
            set
            {
                // The previous owner is captured before the field is overwritten, so that
                // UpdateOneSide receives both the old and the new EWP, with the name of
                // EWP.EWPWiersze as the collection on that side.
                var previous = this.ewp;
                this.ewp = value;
                HappyNomad.BidirectionalAssociations.OneToManyAssocSync.UpdateOneSide(this, previous, this.ewp, MembersOf<EWP>.GetName(x => x.EWPWiersze));
                // There is no equality check, so assigning the same EWP again still calls
                // UpdateOneSide and raises PropertyChanged with EWP, which an owning EWP then
                // forwards under that name.
                this.NotifyPropertyChanged(this, "EWP");
            }
        }

        /// <summary>
        /// Loads every row of every EWP into a list in one unfiltered query.
        /// </summary>
        public static IEnumerable<EWPWiersz> ListAll(NHibernate.ISession session)
        {
            return session.QueryOver<EWPWiersz>().List();
        }
    }
}
