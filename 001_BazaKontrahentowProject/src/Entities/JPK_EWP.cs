/*
 * Models one JPK_EWP statement header: form code, variant and purpose, the creation date and the
 * DataOd to DataDo period, a default currency, the filer's tax identifiers and address, a sent
 * flag, and a line count and income total. A new instance starts with empty EWPLista and
 * EWPWierszLista sets and a currency of PLN. Each scalar setter raises PropertyChanged only when
 * the value changes. Validate turns the errors reported by SessionHelper into a
 * StatusOperacji.Status, and the two static methods load statements by id or all at once through
 * an NHibernate session.
 */
using Iesi.Collections.Generic;
using NHibernate.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;
using BazaKontrahentowProject.Interfaces;

namespace BazaKontrahentowProject.Entities
{
    public class JPK_EWP : MarshalByRefObject, IJPK_EWP
    {
        /// <summary>
        /// The sets are created here so code can add to a fresh statement at once without null
        /// checks; the PLN assignment goes through the setter but raises nothing, because no
        /// handler can have subscribed yet.
        /// </summary>
        public JPK_EWP()
        {
            EWPLista = new ObservableSet<EWP>();
            EWPWierszLista = new ObservableSet<EWPWiersz>();
            DomyslnyKodWaluty = "PLN";
        }

        /// <summary>
        /// Checks the statement against the database's validation rules; a failed status carries the rules' messages,
        /// one a line.
        /// </summary>
        public virtual StatusOperacji.Status Validate()
        {
            // Only each error's Message is kept, in the order SessionHelper returns them.
            List<string> bledy = SessionHelper.Validate(this).Select(b => b.Message).ToList();
            // No errors gives a success status with no text; errors "A" and "B" give a failed
            // status whose text is "A" and "B" separated by Environment.NewLine.
            return bledy.Any() ? new StatusOperacji.Status(false, string.Join(Environment.NewLine, bledy)) : new StatusOperacji.Status(true);
        }

        #region INotifyPropertyChanged Members

        public virtual event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Subscribers receive the sender passed in, which every caller here sets to this, and the
        /// property name as a string literal that must match the property for data bindings to pick
        /// up the change.
        /// </summary>
        private void NotifyPropertyChanged(object sender, string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(sender, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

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

        private string kodFormularza;
        public virtual string KodFormularza
        {
            get { return kodFormularza; }
            set { if (kodFormularza != value) { kodFormularza = value; NotifyPropertyChanged(this, "KodFormularza"); } }
        }



        /// <summary>
        /// WariantFormularza and CelZlozenia are plain ints, so on a new instance they read 0 until
        /// assigned.
        /// </summary>
        private int wariantFormularza;
        public virtual int WariantFormularza
        {
            get { return wariantFormularza; }
            set { if (wariantFormularza != value) { wariantFormularza = value; NotifyPropertyChanged(this, "WariantFormularza"); } }
        }

        private int celZlozenia;
        public virtual int CelZlozenia
        {
            get { return celZlozenia; }
            set { if (celZlozenia != value) { celZlozenia = value; NotifyPropertyChanged(this, "CelZlozenia"); } }
        }

        /// <summary>
        /// The three dates are nullable; null means not set, and the setters accept any DataOd and
        /// DataDo pair as given.
        /// </summary>
        private DateTime? dataWytworzeniaJPK;
        public virtual DateTime? DataWytworzeniaJPK
        {
            get { return dataWytworzeniaJPK; }
            set { if (dataWytworzeniaJPK != value) { dataWytworzeniaJPK = value; NotifyPropertyChanged(this, "DataWytworzeniaJPK"); } }
        }

        private DateTime? dataOd;
        public virtual DateTime? DataOd
        {
            get { return dataOd; }
            set { if (dataOd != value) { dataOd = value; NotifyPropertyChanged(this, "DataOd"); } }
        }

        private DateTime? dataDo;
        public virtual DateTime? DataDo
        {
            get { return dataDo; }
            set { if (dataDo != value) { dataDo = value; NotifyPropertyChanged(this, "DataDo"); } }
        }

        private string domyslnyKodWaluty;
        public virtual string DomyslnyKodWaluty
        {
            get { return domyslnyKodWaluty; }
            set { if (domyslnyKodWaluty != value) { domyslnyKodWaluty = value; NotifyPropertyChanged(this, "DomyslnyKodWaluty"); } }
        }

        private string kodUrzedu;
        public virtual string KodUrzedu
        {
            get { return kodUrzedu; }
            set { if (kodUrzedu != value) { kodUrzedu = value; NotifyPropertyChanged(this, "KodUrzedu"); } }
        }

        private string nip;
        public virtual string NIP
        {
            get { return nip; }
            set { if (nip != value) { nip = value; NotifyPropertyChanged(this, "NIP"); } }
        }

        private string pelnaNazwa;
        public virtual string PelnaNazwa
        {
            get { return pelnaNazwa; }
            set { if (pelnaNazwa != value) { pelnaNazwa = value; NotifyPropertyChanged(this, "PelnaNazwa"); } }
        }

        private string regon;
        public virtual string Regon
        {
            get { return regon; }
            // This setter and KodKraju's compare through the getter, which returns the same field,
            // so they behave like the field comparisons elsewhere.
            set { if (Regon != value) { regon = value; NotifyPropertyChanged(this, "Regon"); } }
        }

        private string kodKraju;
        public virtual string KodKraju
        {
            get { return kodKraju; }
            set { if (KodKraju != value) { kodKraju = value; NotifyPropertyChanged(this, "KodKraju"); } }
        }

        private string wojewodztwo;
        public virtual string Wojewodztwo
        {
            get { return wojewodztwo; }
            set { if (wojewodztwo != value) { wojewodztwo = value; NotifyPropertyChanged(this, "Wojewodztwo"); } }
        }

        private string powiat;
        public virtual string Powiat
        {
            get { return powiat; }
            set { if (powiat != value) { powiat = value; NotifyPropertyChanged(this, "Powiat"); } }
        }

        private string gmina;
        public virtual string Gmina
        {
            get { return gmina; }
            set { if (gmina != value) { gmina = value; NotifyPropertyChanged(this, "Gmina"); } }
        }

        private string ulica;
        public virtual string Ulica
        {
            get { return ulica; }
            set { if (ulica != value) { ulica = value; NotifyPropertyChanged(this, "Ulica"); } }
        }

        private string nrDomu;
        public virtual string NrDomu
        {
            get { return nrDomu; }
            set { if (nrDomu != value) { nrDomu = value; NotifyPropertyChanged(this, "NrDomu"); } }
        }

        private string nrLokalu;
        public virtual string NrLokalu
        {
            get { return nrLokalu; }
            set { if (nrLokalu != value) { nrLokalu = value; NotifyPropertyChanged(this, "NrLokalu"); } }
        }

        private string miejscowosc;
        public virtual string Miejscowosc
        {
            get { return miejscowosc; }
            set { if (miejscowosc != value) { miejscowosc = value; NotifyPropertyChanged(this, "Miejscowosc"); } }
        }

        private string kodPocztowy;
        public virtual string KodPocztowy
        {
            get { return kodPocztowy; }
            set { if (kodPocztowy != value) { kodPocztowy = value; NotifyPropertyChanged(this, "KodPocztowy"); } }
        }

        private string poczta;
        public virtual string Poczta
        {
            get { return poczta; }
            set { if (poczta != value) { poczta = value; NotifyPropertyChanged(this, "Poczta"); } }
        }

        /// <summary>
        /// A new statement has Wyslane false; nothing in this class sets it.
        /// </summary>
        private bool wyslane;
        public virtual bool Wyslane
        {
            get { return wyslane; }
            set { if (wyslane != value) { wyslane = value; NotifyPropertyChanged(this, "Wyslane"); } }
        }

        /// <summary>
        /// LiczbaWierszy and SumaPrzychodow are stored values; nothing here recomputes them from
        /// EWPWierszLista, so they change only when assigned.
        /// </summary>
        private int liczbaWierszy;
        public virtual int LiczbaWierszy
        {
            get { return liczbaWierszy; }
            set { if (liczbaWierszy != value) { liczbaWierszy = value; NotifyPropertyChanged(this, "LiczbaWierszy"); } }
        }

        private decimal? sumaPrzychodow;
        public virtual decimal? SumaPrzychodow
        {
            get { return sumaPrzychodow; }
            set { if (sumaPrzychodow != value) { sumaPrzychodow = value; NotifyPropertyChanged(this, "SumaPrzychodow"); } }
        }

        /// <summary>
        /// Both sets are excluded from XML serialization; XmlSerializer cannot serialize
        /// interface-typed members such as ISet.
        /// </summary>
        [XmlIgnore]
        public virtual ISet<EWP> EWPLista { get; set; }
        [XmlIgnore]
        public virtual ISet<EWPWiersz> EWPWierszLista { get; set; }

        /// <summary>
        /// The filter and FirstOrDefault run as one query; if no statement has that id the result
        /// is null.
        /// </summary>
        public static JPK_EWP ZestawieniePobierz(int id, NHibernate.ISession session)
        {
            return session.Query<JPK_EWP>().Where(f => f.Id == id).FirstOrDefault();
        }

        /// <summary>
        /// The list is fully loaded when the method returns, unlike a deferred LINQ query; an empty
        /// table gives an empty list.
        /// </summary>
        public static IEnumerable<JPK_EWP> ListAll(NHibernate.ISession session)
        {
            return session.QueryOver<JPK_EWP>().List<JPK_EWP>();
        }       
    }
}
