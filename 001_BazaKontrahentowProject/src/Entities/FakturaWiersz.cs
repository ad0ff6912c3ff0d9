/*
 * Models one invoice line: its identifiers, goods name and unit, nullable quantity, prices,
 * discount, net and gross sale values, and a tax rate kept as text. Every scalar setter stores the
 * value and raises PropertyChanged only when it differs from the current one. The Faktura property
 * is the exception: it always raises its event, and before that it hands the old and new parent to
 * OneToManyAssocSync so the parent's FakturaWiersze collection can be kept in step with this
 * reference. GetAll exposes all lines as a deferred NHibernate LINQ query.
 */
using Iesi.Collections.Generic;
using NHibernate.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;
using BazaKontrahentowProject.Interfaces;
using ClassExtensionProject;

namespace BazaKontrahentowProject.Entities
{
    /// <summary>
    /// Deriving from MarshalByRefObject means that, across an application-domain boundary, callers
    /// work with a proxy to this instance rather than a serialized copy.
    /// </summary>
    public class FakturaWiersz : MarshalByRefObject, IFakturaWiersz
    {
        private string rowGuid;
        public virtual string RowGuid
        {
            get { return rowGuid; }
            set { if (rowGuid != value) { rowGuid = value; NotifyPropertyChanged(this, "RowGuid"); } }
        }

        private int version;
        public virtual int Version
        {
            get { return version; }            
            set { if (version != value) { version = value; NotifyPropertyChanged(this, "Version"); } }
        }

        private int id;
        public virtual int Id
        {
            get { return id; }
            set { if (id != value) { id = value; NotifyPropertyChanged(this, "Id"); } }
        }

        private string nrFaktury;
        public virtual string NrFaktury
        {
            get { return nrFaktury; }
            set { if (nrFaktury != value) { nrFaktury = value; NotifyPropertyChanged(this, "NrFaktury"); } }
        }

        private string nazwaTowaruUslugi;
        public virtual string NazwaTowaruUslugi
        {
            get { return nazwaTowaruUslugi; }
            set { if (nazwaTowaruUslugi != value) { nazwaTowaruUslugi = value; NotifyPropertyChanged(this, "NazwaTowaruUslugi"); } }
        }

        private string miaraTowarow;
        public virtual string MiaraTowarow
        {
            get { return miaraTowarow; }
            set { if (miaraTowarow != value) { miaraTowarow = value; NotifyPropertyChanged(this, "MiaraTowarow"); } }
        }

        /// <summary>
        /// Null stands for an unset amount; because lifted != treats null and 0 as different,
        /// changing from null to 0 still raises IloscTowarow.
        /// </summary>
        private decimal? iloscTowarow;
        public virtual decimal? IloscTowarow
        {
            get { return iloscTowarow; }
            set { if (iloscTowarow != value) { iloscTowarow = value; NotifyPropertyChanged(this, "IloscTowarow"); } }
        }

        private decimal? cenaJednostkowaNetto;
        public virtual decimal? CenaJednostkowaNetto
        {
            get { return cenaJednostkowaNetto; }
            set { if (cenaJednostkowaNetto != value) { cenaJednostkowaNetto = value; NotifyPropertyChanged(this, "CenaJednostkowaNetto"); } }
        }

        private decimal? cenaJednostkowaBrutto;
        public virtual decimal? CenaJednostkowaBrutto 
        {
            get { return cenaJednostkowaBrutto; }
            set { if (cenaJednostkowaBrutto != value) { cenaJednostkowaBrutto = value; NotifyPropertyChanged(this, "CenaJednostkowaBrutto"); } }
        }

        private decimal? kwotaZnizek;
        public virtual decimal? KwotaZnizek 
        {
            get { return kwotaZnizek; }
            set { if (kwotaZnizek != value) { kwotaZnizek = value; NotifyPropertyChanged(this, "KwotaZnizek"); } }
        }

        private decimal? wartoscSprzedazyNetto;
        public virtual decimal? WartoscSprzedazyNetto
        {
            get { return wartoscSprzedazyNetto; }
            set { if (wartoscSprzedazyNetto != value) { wartoscSprzedazyNetto = value; NotifyPropertyChanged(this, "WartoscSprzedazyNetto"); } }
        }

        private decimal? wartoscSprzedazyBrutto;
        public virtual decimal? WartoscSprzedazyBrutto
        {
            get { return wartoscSprzedazyBrutto; }
            set { if (wartoscSprzedazyBrutto != value) { wartoscSprzedazyBrutto = value; NotifyPropertyChanged(this, "WartoscSprzedazyBrutto"); } }
        }

        /// <summary>
        /// StawkaPodatku is text, not a number, so a rate is held exactly as given and nothing here
        /// computes with it.
        /// </summary>
        private string stawkaPodatku;
        public virtual string StawkaPodatku
        {
            get { return stawkaPodatku; }
            set { if (stawkaPodatku != value) { stawkaPodatku = value; NotifyPropertyChanged(this, "StawkaPodatku"); } }
        }

        private Faktura faktura;
        /// <summary>
        /// The parent is left out of XML serialization; its FakturaWiersze collection would lead
        /// straight back to this line.
        /// </summary>
        [XmlIgnore]
        public virtual Faktura Faktura
        {
            get { return faktura; }
            set
            {
                // The previous parent is captured before the field is overwritten so both the old
                // and the new Faktura can be passed on.
                Faktura previousValue = faktura;
                faktura = value;
                // The collection name comes from a lambda instead of a string literal, so the call
                // refers to the FakturaWiersze member by compile-time reference.
                HappyNomad.BidirectionalAssociations.OneToManyAssocSync.UpdateOneSide<FakturaWiersz>(this, previousValue, faktura, MembersOf<Faktura>.GetName(x => x.FakturaWiersze));
                NotifyPropertyChanged(this, "Faktura");
            }
        }

        #region INotifyPropertyChanged Members

        public virtual event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(object sender, string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(sender, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        /// <summary>
        /// The query is deferred: nothing runs until the result is enumerated, each enumeration
        /// queries again, and the session must still be open at that point.
        /// </summary>
        public static IEnumerable<FakturaWiersz> GetAll(NHibernate.ISession session)
        {
            return from fakturaWiersz in session.Query<FakturaWiersz>()
                   select fakturaWiersz;
        }
    }
}
