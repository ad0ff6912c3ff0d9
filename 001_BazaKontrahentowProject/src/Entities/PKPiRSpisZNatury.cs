/*
 * Holds one PKPiRSpisZNatury entry: an LP, a date and a value, linked to a JPK_PKPiR. The scalar
 * setters raise PropertyChanged only when the value changes, and they name the property by string
 * literal. The JPKPKPiR setter keeps both sides of the link in step. It passes the previous owner,
 * the new owner and the name of JPK_PKPiR's PKPiRSpisyZNatury collection to
 * OneToManyAssocSync.UpdateOneSide, then raises the change event.
 */
using BazaKontrahentowProject.Interfaces;
using ClassExtensionProject;
using HappyNomad.BidirectionalAssociations;
using NHibernate;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace BazaKontrahentowProject.Entities
{
    /// <summary>
    /// MarshalByRefObject makes instances cross application-domain boundaries by reference, and the
    /// virtual members let NHibernate proxy the entity.
    /// </summary>
    public class PKPiRSpisZNatury : MarshalByRefObject, IPKPiRSpisZNatury, INotifyPropertyChanged, IAddRowGuid
    {
        #region Deklaracje pól
        private string rowGuid;

        private int version;
        private int id;
        private String lp;
        private DateTime? dataSpisuZNatWCiaguRokuPod;
        private decimal? wartoscSpisuZNatWCiaguRokuPod;

        /// <summary>
        /// Owner reference, written only through the JPKPKPiR setter so that the owner's
        /// PKPiRSpisyZNatury collection is updated as well.
        /// </summary>
        private JPK_PKPiR jpkPKPiR;
        #endregion

        public virtual event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(object sender, string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(sender, new PropertyChangedEventArgs(propertyName));
            }
        }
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

        public virtual String LP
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

        public virtual DateTime? DataSpisuZNatWCiaguRokuPod
        {
            get { return dataSpisuZNatWCiaguRokuPod; }
            set
            {
                // The lifted != treats two nulls as equal, so setting null over null raises
                // nothing.
                if (dataSpisuZNatWCiaguRokuPod != value)
                {
                    dataSpisuZNatWCiaguRokuPod = value;
                    NotifyPropertyChanged(this, "DataSpisuZNatWCiaguRokuPod");
                }
            }
        }

        public virtual decimal? WartoscSpisuZNatWCiaguRokuPod
        {
            get { return wartoscSpisuZNatWCiaguRokuPod; }
            set
            {
                if (wartoscSpisuZNatWCiaguRokuPod != value)
                {
                    wartoscSpisuZNatWCiaguRokuPod = value;
                    NotifyPropertyChanged(this, "WartoscSpisuZNatWCiaguRokuPod");
                }
            }
        }

        /// <summary>
        /// Dane uzupełniane w programie do wyeksportowania plików JPK_PKPiR.
        /// </summary>
        [XmlIgnore]
        public virtual JPK_PKPiR JPKPKPiR
        {
            get { return jpkPKPiR; }
            set
            {
                // The previous owner is kept before the field is overwritten, so that
                // UpdateOneSide receives both the old and the new owner. Assigning null passes the
                // old owner and a null new one.
                JPK_PKPiR old = jpkPKPiR;
                jpkPKPiR = value;

                OneToManyAssocSync.UpdateOneSide(this, old, jpkPKPiR, MembersOf<JPK_PKPiR>.GetName(x => x.PKPiRSpisyZNatury));

                // There is no equality check, so assigning the current owner again still calls the
                // sync and raises the event.
                NotifyPropertyChanged(this, "JPKPKPiR");
            }
        }

        public PKPiRSpisZNatury()
        {

        }

        /// <summary>
        /// Reads every entry in the session with no filter and returns it as a list.
        /// </summary>
        public static IEnumerable<PKPiRSpisZNatury> ListAll(ISession session)
        {
            return session.QueryOver<PKPiRSpisZNatury>().List();
        }
    }
}
