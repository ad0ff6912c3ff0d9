/*
 * Holds one row of the PKPiR book as an NHibernate entity. It carries identity and version
 * columns, the event date, the document number, counterparty data, a description, several nullable
 * income and expense amounts, research-cost fields, remarks, a link to the owning PKPiR and a set
 * of JPK_PKPiR objects. Apart from the auto-implemented JPK_PKPiRLista, each property setter
 * stores its backing field and raises PropertyChanged, and the scalar setters do so only when the
 * value actually differs. Assigning PKPiR also keeps the parent's PKPiRWiersze collection in step
 * through the bidirectional-association helper. ListAll reads every row through a session the
 * caller supplies.
 */
using BazaKontrahentowProject.Interfaces;
using ClassExtensionProject;
using HappyNomad.BidirectionalAssociations;
using Iesi.Collections.Generic;
using NHibernate;
using NHibernate.Criterion;
using StatusOperacji;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace BazaKontrahentowProject.Entities
{
    //klasa reprezentujaca encje w bazie
    public class PKPiRWiersz : MarshalByRefObject, IPKPiRWiersz, INotifyPropertyChanged, IAddRowGuid
    {
        //pola zwykle
        #region PolaGetSet


        //Powiadomienie o zmianie pola
        public virtual event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given sender and property name; when nobody has
        /// subscribed, the handler is null and the call does nothing. Every setter calls it after
        /// updating its field, so listeners always read the new value.
        /// </summary>
        private void NotifyPropertyChanged(object sender, string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(sender, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Excluded from XML serialization. It is a plain auto-property, so replacing the whole set
        /// raises no PropertyChanged event.
        /// </summary>
        [XmlIgnore]
        public virtual ISet<JPK_PKPiR> JPK_PKPiRLista { get; set; }

        public PKPiRWiersz()
        {
            // Because it starts as an empty ObservableSet, a new row never has a null
            // JPK_PKPiRLista, and callers can add to it at once.
            this.JPK_PKPiRLista = new ObservableSet<JPK_PKPiR>();
        }

        public virtual string RowGuid
        {
            get
            {
                return _rowGuid;
            }
            set
            {
                // The inequality guard suppresses duplicate notifications. String != compares
                // contents, so assigning a different instance with the same text leaves the field
                // and its listeners untouched.
                if (_rowGuid != value)
                {
                    _rowGuid = value;
                    NotifyPropertyChanged(this, "RowGuid");
                }
            }
        }

        /// <summary>
        /// All members are virtual, which NHibernate needs in order to generate lazy-loading
        /// proxies of the entity.
        /// </summary>
        public virtual int Version
        {
            get
            {
                return _version;
            }
            set
            {
                if (_version != value)
                {
                    _version = value;
                    NotifyPropertyChanged(this, "Version");
                }
            }
        }

        public virtual int Id
        {
            get
            {
                return _id;
            }
            set
            {
                if (_id != value)
                {
                    _id = value;
                    NotifyPropertyChanged(this, "Id");
                }
            }
        }

        public virtual string LP
        {
            get
            {
                return _lp;
            }
            set
            {
                if (_lp != value)
                {
                    _lp = value;
                    NotifyPropertyChanged(this, "LP");
                }
            }
        }

        public virtual DateTime? DataZdarzeniaGosp
        {
            get
            {
                return _dataZdarzeniaGospodarczego;
            }
            set
            {
                // The lifted != on DateTime? treats two nulls as equal and null versus a date as
                // different, so clearing a date that is already empty raises no event.
                if (_dataZdarzeniaGospodarczego != value)
                {
                    _dataZdarzeniaGospodarczego = value;
                    NotifyPropertyChanged(this, "DataZdarzeniaGosp");
                }
            }
        }

        public virtual string NrDowoduKsiegowego
        {
            get
            {
                return _nrDowoduKsiegowego;
            }
            set
            {
                if (_nrDowoduKsiegowego != value)
                {
                    _nrDowoduKsiegowego = value;
                    NotifyPropertyChanged(this, "NrDowoduKsiegowego");
                }
            }
        }

        public virtual string KontrahentImieINazwiskoFirma
        {
            get
            {
                return _kontrahentImieINazwiskoFirma;
            }
            set
            {
                if (_kontrahentImieINazwiskoFirma != value)
                {
                    _kontrahentImieINazwiskoFirma = value;
                    NotifyPropertyChanged(this, "KontrahentImieINazwiskoFirma");
                }
            }
        }

        public virtual string KontrahentAdres
        {
            get
            {
                return _kontrahentAdres;
            }
            set
            {
                if (_kontrahentAdres != value)
                {
                    _kontrahentAdres = value;
                    NotifyPropertyChanged(this, "KontrahentAdres");
                }
            }
        }

        public virtual string OpisZdarzeniaGospodarczego
        {
            get
            {
                return _opisZdarzeniaGospodarczego;
            }
            set
            {
                if (_opisZdarzeniaGospodarczego != value)
                {
                    _opisZdarzeniaGospodarczego = value;
                    NotifyPropertyChanged(this, "OpisZdarzeniaGospodarczego");
                }
            }
        }

        public virtual decimal? PrzychodSprzedaneTowaryUslugi
        {
            get
            {
                return _przychodSprzedaneTowaryUslugi;
            }
            set
            {
                // Lifted decimal? comparison: going from null to 100.00 raises PropertyChanged,
                // while setting 100.00 again or setting null on a null amount does not. Decimal
                // equality ignores trailing zeros, so 100.0 and 100.00 count as the same value.
                if (_przychodSprzedaneTowaryUslugi != value)
                {
                    _przychodSprzedaneTowaryUslugi = value;
                    NotifyPropertyChanged(this, "PrzychodSprzedaneTowaryUslugi");
                }
            }
        }

        public virtual decimal? PrzychodPozostale
        {
            get
            {
                return _przychodPozostale;
            }
            set
            {
                if (_przychodPozostale != value)
                {
                    _przychodPozostale = value;
                    NotifyPropertyChanged(this, "PrzychodPozostale");
                }
            }
        }

        /// <summary>
        /// Stored exactly as assigned. Nothing in this class derives it from
        /// PrzychodSprzedaneTowaryUslugi and PrzychodPozostale, so whether it matches those parts
        /// depends on the code that fills the row.
        /// </summary>
        public virtual decimal? PrzychodRazem
        {
            get
            {
                return _przychodRazem;
            }
            set
            {
                if (_przychodRazem != value)
                {
                    _przychodRazem = value;
                    NotifyPropertyChanged(this, "PrzychodRazem");
                }
            }
        }

        public virtual decimal? ZakupTowarow
        {
            get
            {
                return _zakupTowarow;
            }
            set
            {
                if (_zakupTowarow != value)
                {
                    _zakupTowarow = value;
                    NotifyPropertyChanged(this, "ZakupTowarow");
                }
            }
        }

        public virtual decimal? KosztyUboczneZakupu
        {
            get
            {
                return _kosztyUboczneZakupu;
            }
            set
            {
                if (_kosztyUboczneZakupu != value)
                {
                    _kosztyUboczneZakupu = value;
                    NotifyPropertyChanged(this, "KosztyUboczneZakupu");
                }
            }
        }

        public virtual decimal? WydatkiGotowkaINatura
        {
            get
            {
                return _wydatkiGotowkaINatura;
            }
            set
            {
                if (_wydatkiGotowkaINatura != value)
                {
                    _wydatkiGotowkaINatura = value;
                    NotifyPropertyChanged(this, "WydatkiGotowkaINatura");
                }
            }
        }

        public virtual decimal? WydatkiPozostale
        {
            get
            {
                return _wydatkiPozostale;
            }
            set
            {
                if (_wydatkiPozostale != value)
                {
                    _wydatkiPozostale = value;
                    NotifyPropertyChanged(this, "WydatkiPozostale");
                }
            }
        }

        /// <summary>
        /// Like PrzychodRazem, this total is not computed here from WydatkiGotowkaINatura and
        /// WydatkiPozostale; it holds whatever value was last assigned.
        /// </summary>
        public virtual decimal? WydatkiRazem
        {
            get
            {
                return _wydatkiRazem;
            }
            set
            {
                if (_wydatkiRazem != value)
                {
                    _wydatkiRazem = value;
                    NotifyPropertyChanged(this, "WydatkiRazem");
                }
            }
        }

        public virtual decimal? WydatkiPoleWolne
        {
            get
            {
                return _wydatkiPoleWolne;
            }
            set
            {
                if (_wydatkiPoleWolne != value)
                {
                    _wydatkiPoleWolne = value;
                    NotifyPropertyChanged(this, "WydatkiPoleWolne");
                }
            }
        }

        public virtual string KosztyBadRozwOpis
        {
            get
            {
                return _kosztyBadRozwOpis;
            }
            set
            {
                if (_kosztyBadRozwOpis != value)
                {
                    _kosztyBadRozwOpis = value;
                    NotifyPropertyChanged(this, "KosztyBadRozwOpis");
                }
            }
        }

        public virtual decimal? KosztyBadRozwWartosc
        {
            get
            {
                return _kosztyBadRozwWartosc;
            }
            set
            {
                if (_kosztyBadRozwWartosc != value)
                {
                    _kosztyBadRozwWartosc = value;
                    NotifyPropertyChanged(this, "KosztyBadRozwWartosc");
                }
            }
        }

        public virtual string Uwagi
        {
            get
            {
                return _uwagi;
            }
            set
            {
                if (_uwagi != value)
                {
                    _uwagi = value;
                    NotifyPropertyChanged(this, "Uwagi");
                }
            }
        }

        /// <summary>
        /// Skipped by XmlSerializer, so serializing a row does not walk up into its parent book.
        /// </summary>
        [XmlIgnore]
        public virtual PKPiR PKPiR
        {
            get
            {
                return _pkpir;
            }
            set
            {
                // The previous parent is captured before the field is overwritten, because the
                // association helper receives both the old and the new owner to update their
                // PKPiRWiersze collections.
                PKPiR prev = _pkpir;
                _pkpir = value;
                //synchronize the one-to-many relationship
                OneToManyAssocSync.UpdateOneSide(this, prev, _pkpir, MembersOf<PKPiR>.GetName(x => x.PKPiRWiersze));
                // Unlike the scalar setters, this one has no equality check, so reassigning the
                // same parent still runs the synchronization and raises PropertyChanged.
                NotifyPropertyChanged(this, "PKPiR");
            }
        }

        #endregion

        #region Pola
        /// <summary>
        /// Backing fields start at their C# defaults: null for strings, nullable dates, amounts and
        /// the parent, and 0 for Id and Version.
        /// </summary>
        private string _rowGuid;
        private int _version;
        private int _id;
        private string _lp;
        private DateTime? _dataZdarzeniaGospodarczego;
        private string _nrDowoduKsiegowego;
        private string _kontrahentImieINazwiskoFirma;
        private string _kontrahentAdres;
        private string _opisZdarzeniaGospodarczego;
        private decimal? _przychodSprzedaneTowaryUslugi;
        private decimal? _przychodPozostale;
        private decimal? _przychodRazem;
        private decimal? _zakupTowarow;
        private decimal? _kosztyUboczneZakupu;
        private decimal? _wydatkiGotowkaINatura;
        private decimal? _wydatkiPozostale;
        private decimal? _wydatkiRazem;
        private decimal? _wydatkiPoleWolne;
        private string _kosztyBadRozwOpis;
        private decimal? _kosztyBadRozwWartosc;
        private string _uwagi;
        private PKPiR _pkpir;
        #endregion

        //Metody klasy
        //-------------------------static--------------------------//
        
        //pobierz listę wszystkich wierszy pkpir z bazy
        public static IEnumerable<PKPiRWiersz> ListAll(ISession session)
        {
            // Runs an unfiltered QueryOver and materializes every row of the table into one list.
            // The returned entities are tracked by the supplied session.
            return session.QueryOver<PKPiRWiersz>().List();
        }
    }
}
