/*
 * Persistent record that groups a set of invoices (Faktury) with header data. That data covers the
 * form code, variant and purpose; the creation date and the DataOd–DataDo range; counts and values
 * for invoices, invoice lines and orders; five Stawka values; identity and address fields; and a
 * Wyslane flag. Each scalar property raises PropertyChanged only when the assigned value differs
 * from the stored one. The invoice set is a plain auto-property that the constructor creates
 * empty, so changes to it raise no notification from this object. ZestawieniePobierz loads one
 * record by Id through an NHibernate session.
 */
using BazaKontrahentowProject.Interfaces;
using Iesi.Collections.Generic;
using MySql.Data.MySqlClient;
using NHibernate;
using NHibernate.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Xml.Serialization;

namespace BazaKontrahentowProject.Entities
{
    /// <summary>
    /// Implements both IZestawienieJPKFA and IJPK, so code can reach it through either interface.
    /// Members are virtual so NHibernate can build proxies over them.
    /// </summary>
    public class ZestawienieJPKFA : MarshalByRefObject, INotifyPropertyChanged, IAddRowGuid, IZestawienieJPKFA, IJPK
    {
        /// <summary>
        /// String identifier; because the field starts as null, assigning null to a new object
        /// raises nothing.
        /// </summary>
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
                    // The sender is passed explicitly and is always this, so subscribers see this
                    // record as the source.
                    NotifyPropertyChanged(this, "RowGuid");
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
                    NotifyPropertyChanged(this, "Version");
                }
            }
        }

        /// <summary>
        /// Integer key used by ZestawieniePobierz; it starts at 0 on a newly constructed object.
        /// </summary>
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
                    NotifyPropertyChanged(this, "Id");
                }
            }
        }

        /// <summary>
        /// Free-form string; nothing here checks its format.
        /// </summary>
        private string wersjaJpkFa;

        public virtual string WersjaJpkFa
        {
            get { return wersjaJpkFa; }
            set
            {
                if (wersjaJpkFa != value)
                {
                    wersjaJpkFa = value;
                    NotifyPropertyChanged(this, "WersjaJpkFa");
                }
            }
        }

        /// <summary>
        /// Set by the caller, not computed from Faktury; nothing in this class keeps it equal to
        /// the number of items in the set.
        /// </summary>
        private int liczbaFaktur;

        public virtual int LiczbaFaktur
        {
            get { return liczbaFaktur; }
            set
            {
                if (liczbaFaktur != value)
                {
                    liczbaFaktur = value;
                    NotifyPropertyChanged(this, "LiczbaFaktur");
                }
            }
        }

        /// <summary>
        /// Nullable total: null means no value was set, which differs from 0 and notifies when
        /// either replaces the other.
        /// </summary>
        private decimal? wartoscFaktur;

        public virtual decimal? WartoscFaktur
        {
            get { return wartoscFaktur; }
            set
            {
                if (wartoscFaktur != value)
                {
                    wartoscFaktur = value;
                    NotifyPropertyChanged(this, "WartoscFaktur");
                }
            }
        }

        /// <summary>
        /// Plain int assigned from outside, like the other counts, and not derived from any
        /// collection in this class.
        /// </summary>
        private int liczbaWierszyFaktur;

        public virtual int LiczbaWierszyFaktur
        {
            get { return liczbaWierszyFaktur; }
            set
            {
                if (liczbaWierszyFaktur != value)
                {
                    liczbaWierszyFaktur = value;
                    NotifyPropertyChanged(this, "LiczbaWierszyFaktur");
                }
            }
        }

        /// <summary>
        /// Plain int assigned from outside; nothing in this class links it to WartoscZamowien.
        /// </summary>
        private int liczbaZamowien;

        public virtual int LiczbaZamowien
        {
            get { return liczbaZamowien; }
            set
            {
                if (liczbaZamowien != value)
                {
                    liczbaZamowien = value;
                    NotifyPropertyChanged(this, "LiczbaZamowien");
                }
            }
        }

        /// <summary>
        /// Nullable decimal, so a change between null and 0 raises an event just like a change
        /// between two numbers.
        /// </summary>
        private decimal? wartoscWierszyFaktur;

        public virtual decimal? WartoscWierszyFaktur
        {
            get { return wartoscWierszyFaktur; }
            set
            {
                if (wartoscWierszyFaktur != value)
                {
                    wartoscWierszyFaktur = value;
                    NotifyPropertyChanged(this, "WartoscWierszyFaktur");
                }
            }
        }

        private decimal? wartoscZamowien;

        public virtual decimal? WartoscZamowien
        {
            get { return wartoscZamowien; }
            set
            {
                if (wartoscZamowien != value)
                {
                    wartoscZamowien = value;
                    NotifyPropertyChanged(this, "WartoscZamowien");
                }
            }
        }

        /// <summary>
        /// Stawka1 to Stawka5 are five separate nullable decimals; no rule in this class links them
        /// to each other or to the totals.
        /// </summary>
        private decimal? stawka1;

        public virtual decimal? Stawka1
        {
            get { return stawka1; }
            set
            {
                if (stawka1 != value)
                {
                    stawka1 = value;
                    NotifyPropertyChanged(this, "Stawka1");
                }
            }
        }

        private decimal? stawka2;

        public virtual decimal? Stawka2
        {
            get { return stawka2; }
            set
            {
                if (stawka2 != value)
                {
                    stawka2 = value;
                    NotifyPropertyChanged(this, "Stawka2");
                }
            }
        }

        private decimal? stawka3;

        public virtual decimal? Stawka3
        {
            get { return stawka3; }
            set
            {
                if (stawka3 != value)
                {
                    stawka3 = value;
                    NotifyPropertyChanged(this, "Stawka3");
                }
            }
        }

        private decimal? stawka4;

        public virtual decimal? Stawka4
        {
            get { return stawka4; }
            set
            {
                if (stawka4 != value)
                {
                    stawka4 = value;
                    NotifyPropertyChanged(this, "Stawka4");
                }
            }
        }

        private decimal? stawka5;

        public virtual decimal? Stawka5
        {
            get { return stawka5; }
            set
            {
                if (stawka5 != value)
                {
                    stawka5 = value;
                    NotifyPropertyChanged(this, "Stawka5");
                }
            }
        }

        /// <summary>
        /// Compared by exact string value; for example, trimming spaces or changing case counts as
        /// a change and notifies.
        /// </summary>
        private string kodFormularza;
        public virtual string KodFormularza
        {
            get { return kodFormularza; }
            set
            {
                if (kodFormularza != value)
                {
                    kodFormularza = value;
                    NotifyPropertyChanged(this, "KodFormularza");
                }
            }
        }

        /// <summary>
        /// Plain int with no range check; a new record starts at 0, so assigning 0 first raises
        /// nothing.
        /// </summary>
        private int wariantFormularza;
        public virtual int WariantFormularza 
        {
            get { return wariantFormularza; }
            set
            {
                if (wariantFormularza != value)
                {
                    wariantFormularza = value;
                    NotifyPropertyChanged(this, "WariantFormularza");
                }
            }
        }

        /// <summary>
        /// Same pattern as WariantFormularza: an int default of 0 and no validation of allowed
        /// values.
        /// </summary>
        private int celZlozenia;
        public virtual int CelZlozenia 
        {
            get { return celZlozenia; }
            set
            {
                if (celZlozenia != value)
                {
                    celZlozenia = value;
                    NotifyPropertyChanged(this, "CelZlozenia");
                }
            }
        }

        /// <summary>
        /// Nullable DateTime compared with !=, which compares the full value including the time of
        /// day, so the same date at a different time notifies.
        /// </summary>
        private DateTime? dataWytworzeniaJPK;
        public virtual DateTime? DataWytworzeniaJPK
        {
            get { return dataWytworzeniaJPK; }
            set
            {
                if (dataWytworzeniaJPK != value)
                {
                    dataWytworzeniaJPK = value;
                    NotifyPropertyChanged(this, "DataWytworzeniaJPK");
                }
            }
        }

        /// <summary>
        /// DataOd and DataDo are set independently; nothing here orders them or checks either for
        /// null.
        /// </summary>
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

        /// <summary>
        /// Compared the same way as DataOd, including the time part.
        /// </summary>
        private DateTime? dataDo;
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

        /// <summary>
        /// Stored as given; no case normalization, so "pln" and "PLN" count as different values.
        /// </summary>
        private string domyslnyKodWaluty;
        public virtual string DomyslnyKodWaluty
        {
            get { return domyslnyKodWaluty; }
            set 
            {
                if (domyslnyKodWaluty != value)
                {
                    domyslnyKodWaluty = value;
                    NotifyPropertyChanged(this, "DomyslnyKodWaluty");
                }
            }
        }

        private string kodUrzedu;
        public virtual string KodUrzedu
        {
            get { return kodUrzedu; }
            set 
            {
                if (kodUrzedu != value)
                {
                    kodUrzedu = value;
                    NotifyPropertyChanged(this, "KodUrzedu");
                }
            }
        }

        /// <summary>
        /// Kept as a string and compared by exact value, so "123" and " 123" are different and
        /// replacing one with the other notifies.
        /// </summary>
        private string nip;
        public virtual string NIP
        {
            get { return nip; }
            set 
            {
                if (nip != value)
                {
                    nip = value;
                    NotifyPropertyChanged(this, "NIP");
                }
            }
        }

        private string pelnaNazwa;
        public virtual string PelnaNazwa
        {
            get { return pelnaNazwa; }
            set 
            {
                if (pelnaNazwa != value)
                {
                    pelnaNazwa = value;
                    NotifyPropertyChanged(this, "PelnaNazwa");
                }
            }
        }

        /// <summary>
        /// The setter compares against the Regon property, whose getter returns this same field, so
        /// the behavior matches the other setters.
        /// </summary>
        private string regon;
        public virtual string Regon
        {
            get { return regon; }
            set 
            {
                if (Regon != value)
                {
                    regon = value;
                    NotifyPropertyChanged(this, "Regon");
                }
            }
        }

        /// <summary>
        /// Also compared through its own getter, which reads kodKraju directly.
        /// </summary>
        private string kodKraju;
        public virtual string KodKraju
        {
            get { return kodKraju; }
            set 
            {
                if (KodKraju != value)
                {
                    kodKraju = value;
                    NotifyPropertyChanged(this, "KodKraju");
                }
            }
        }

        private string wojewodztwo;
        public virtual string Wojewodztwo
        {
            get { return wojewodztwo; }
            set 
            {
                if (wojewodztwo != value)
                {
                    wojewodztwo = value;
                    NotifyPropertyChanged(this, "Wojewodztwo");
                }
            }
        }

        private string powiat;
        public virtual string Powiat
        {
            get { return powiat; }
            set
            {
                if (powiat != value)
                {
                    powiat = value;
                    NotifyPropertyChanged(this, "Powiat");
                }
            }
        }

        private string gmina;
        public virtual string Gmina
        {
            get { return gmina; }
            set 
            {
                if (gmina != value)
                {
                    gmina = value;
                    NotifyPropertyChanged(this, "Gmina");
                }
            }
        }

        private string ulica;
        public virtual string Ulica
        {
            get { return ulica; }
            set
            {
                if (ulica != value)
                {
                    ulica = value;
                    NotifyPropertyChanged(this, "Ulica");
                }
            }
        }

        /// <summary>
        /// Address parts are separate strings; each notifies on its own, so changing a whole
        /// address raises one event per changed field.
        /// </summary>
        private string nrDomu;
        public virtual string NrDomu 
        {
            get { return nrDomu; }
            set 
            {
                if (nrDomu != value)
                {
                    nrDomu = value;
                    NotifyPropertyChanged(this, "NrDomu");
                }
            }
        }

        private string nrLokalu;
        public virtual string NrLokalu
        {
            get { return nrLokalu; }
            set
            {
                if (nrLokalu != value)
                {
                    nrLokalu = value;
                    NotifyPropertyChanged(this, "NrLokalu");
                }
            }
        }

        private string miejscowosc;
        public virtual string Miejscowosc
        {
            get { return miejscowosc; }
            set 
            {
                if (miejscowosc != value)
                {
                    miejscowosc = value;
                    NotifyPropertyChanged(this, "Miejscowosc");
                }
            }
        }

        private string kodPocztowy;
        public virtual string KodPocztowy
        {
            get { return kodPocztowy; }
            set 
            {
                if (kodPocztowy != value)
                {
                    kodPocztowy = value;
                    NotifyPropertyChanged(this, "KodPocztowy");
                }
            }
        }

        private string poczta;
        public virtual string Poczta
        {
            get { return poczta; }
            set 
            {
                if (poczta != value)
                {
                    poczta = value;
                    NotifyPropertyChanged(this, "Poczta");
                }
            }
        }

        /// <summary>
        /// A new record starts with false, so assigning false first raises nothing and only a real
        /// switch notifies.
        /// </summary>
        private bool wyslane;
        public virtual bool Wyslane
        {
            get { return wyslane; }
            set 
            {
                if (wyslane != value)
                {
                    wyslane = value;
                    NotifyPropertyChanged(this, "Wyslane");
                }
            }
        }

        /// <summary>
        /// Excluded from XML serialization. As an auto-property, replacing the set raises no
        /// PropertyChanged, and no handlers are attached to it, unlike
        /// Zamowienie.ZamowienieWiersze.
        /// </summary>
        [XmlIgnore]
        public virtual ISet<Faktura> Faktury { get; set; }

        /// <summary>
        /// Creates an empty invoice set, so Faktury is non-null on newly constructed objects and
        /// callers can add to it directly.
        /// </summary>
        public ZestawienieJPKFA()
        {
            Faktury = new ObservableSet<Faktura>();
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Wystąpi, gdy wartość właściwości zostanie zmieniona w ramach tego elementu
        /// </summary>
        public virtual event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Metoda wywoływana, gdy wartość właściwości zostanie zmieniona w ramach tego elementu
        /// </summary>
        private void NotifyPropertyChanged(object sender, string propertyName)
        {
            // Does nothing when no handler is subscribed; otherwise every subscriber receives the
            // given sender and name.
            if (PropertyChanged != null) PropertyChanged(sender, new PropertyChangedEventArgs(propertyName));
        }

        #endregion // INotifyPropertyChanged Members

        /// <summary>
        /// Runs the query at once; FirstOrDefault returns null when no record has the given id, and
        /// the first match when there is one.
        /// </summary>
        public static ZestawienieJPKFA ZestawieniePobierz(int id, ISession session)
        {
            return session.Query<ZestawienieJPKFA>().Where(f => f.Id == id).FirstOrDefault();
        }
    }
}
