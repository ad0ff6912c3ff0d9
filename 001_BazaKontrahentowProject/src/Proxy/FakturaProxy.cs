/*
 * Wraps a Faktura entity so it can be bound, searched and written with XmlSerializer. Most
 * IFaktura properties read and write straight through to the wrapped Faktura, while the decimal
 * amounts and rates pass through JPKHelper.ValueConverterGet and ValueConverterSet with an
 * argument of 2. The constructors take or create the Faktura, then build WierszeProxy with one
 * FakturaWierszProxy per row, and ZamowienieProxy when an order is attached; both are snapshots
 * taken at that moment. Properties marked XmlIgnore stay out of the XML, and their serializable
 * twins build fresh proxies on each read. WyszukiwanieFraza joins the identifying text fields into
 * one search string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;
using BazaKontrahentowProject.Interfaces;
using Iesi.Collections.Generic;

namespace BazaKontrahentowProject.Proxy
{
    /// <summary>
    /// Deriving from MarshalByRefObject means that callers across an application domain boundary
    /// reach this object through a remoting reference, not a serialized copy. Apart from Faktura
    /// and the two proxy snapshots, the class keeps no values of its own. All invoice data lives in
    /// Faktura, so a change made through the proxy is a change to that entity.
    /// </summary>
    public class FakturaProxy : MarshalByRefObject, IFaktura, IWyszukiwanie
    {
        #region Pola

        /// <summary>
        /// The wrapped entity is kept out of the XML because its data is written through the
        /// proxy's own properties. Only the constructors set it, so it does not change after
        /// construction. Two proxies built on the same Faktura instance share that state and see
        /// each other's writes.
        /// </summary>
        [XmlIgnore]
        public Faktura Faktura { get; private set; }
        #endregion

        #region Konstruktory

        /// <summary>
        /// Builds a proxy around a new Faktura, and the order of steps matters. Faktura must be
        /// assigned before FaWaluta, because that setter writes into Faktura, and before the two
        /// fill methods, which read from it. The "PLN" currency default is applied only here, not
        /// when an existing entity is wrapped.
        /// </summary>
        public FakturaProxy()
        {
            Faktura = new Faktura();
            FaWaluta = "PLN";
            WierszeProxyWypelnij();
            ZamowienieProxyWypelnij();
        }

        /// <summary>
        /// Wraps an existing Faktura without changing any of its values, including its currency.
        /// The argument must not be null: WierszeProxyWypelnij runs first and enumerates
        /// faktura.FakturaWiersze, which throws a NullReferenceException on a null entity or a null
        /// row set.
        /// </summary>
        public FakturaProxy(Faktura faktura)
        {
            Faktura = faktura;
            WierszeProxyWypelnij();
            ZamowienieProxyWypelnij();
        }
        #endregion

        #region Metody

        /// <summary>
        /// Creates ZamowienieProxy only when the wrapped invoice has an order, giving it both the
        /// order and the invoice; otherwise the property stays null. It is built once here, so
        /// assigning Zamowienie later through this proxy does not refresh ZamowienieProxy.
        /// ZamowienieSerializable reads the current order instead.
        /// </summary>
        private void ZamowienieProxyWypelnij()
        {
            if (Faktura != null && Faktura.Zamowienie != null)
            {
                ZamowienieProxy = new ZamowienieProxy(Faktura.Zamowienie, Faktura);
            }
        }

        /// <summary>
        /// Replaces WierszeProxy with a new list holding one FakturaWierszProxy per row of
        /// Faktura.FakturaWiersze, in the set's enumeration order. An invoice with three rows gives
        /// three entries, and one with no rows gives an empty list, not null. Rows added to the
        /// entity afterwards are not reflected in this list.
        /// </summary>
        private void WierszeProxyWypelnij()
        {
            WierszeProxy = new List<FakturaWierszProxy>();
            foreach (FakturaWiersz w in Faktura.FakturaWiersze)
            {
                WierszeProxy.Add(new FakturaWierszProxy(w));
            }
        }
        #endregion

        #region Implementacja IFaktura

        /// <summary>
        /// IsObsolete and NeedToBeUpdatedToNewVersion carry XmlIgnore, so XmlSerializer neither
        /// writes nor restores either flag.
        /// </summary>
        [XmlIgnore]
        public bool IsObsolete
        {
            get
            {
                // Like every plain pass-through property in this region, this reads through the
                // IFaktura view of Faktura, so the entity's interface implementation decides the
                // value.
                return ((IFaktura) Faktura).IsObsolete;
            }
            set
            {
                ((IFaktura)Faktura).IsObsolete = value;
            }
        }

        [XmlIgnore]
        public bool NeedToBeUpdatedToNewVersion
        {
            get
            {
                return ((IFaktura) Faktura).NeedToBeUpdatedToNewVersion;
            }
            set
            {
                ((IFaktura)Faktura).NeedToBeUpdatedToNewVersion = value;
            }
        }

        /// <summary>
        /// Unlike the two flags above, Id has no XmlIgnore, so it is written to and read from XML
        /// with the rest of the invoice data.
        /// </summary>
        public int Id
        {
            get
            {
                return ((IFaktura) Faktura).Id;
            }
            set
            {
                ((IFaktura)Faktura).Id = value;
            }
        }

        public DateTime? DataWystawienia
        {
            get
            {
                return ((IFaktura) Faktura).DataWystawienia;
            }
            set
            {
                ((IFaktura)Faktura).DataWystawienia = value;
            }
        }

        /// <summary>
        /// NrFaktury is one of the six fields that WyszukiwanieFraza joins, so a change here
        /// changes the search text on its next read.
        /// </summary>
        public string NrFaktury
        {
            get
            {
                return ((IFaktura) Faktura).NrFaktury;
            }
            set
            {
                ((IFaktura)Faktura).NrFaktury = value;
            }
        }

        /// <summary>
        /// NazwaNabywcy also feeds WyszukiwanieFraza, as do NazwaSprzedawcy and the two NrVATUE
        /// number fields below.
        /// </summary>
        public string NazwaNabywcy
        {
            get
            {
                return ((IFaktura) Faktura).NazwaNabywcy;
            }
            set
            {
                ((IFaktura)Faktura).NazwaNabywcy = value;
            }
        }

        public string AdresNabywcy
        {
            get
            {
                return ((IFaktura) Faktura).AdresNabywcy;
            }
            set
            {
                ((IFaktura)Faktura).AdresNabywcy = value;
            }
        }

        public string NazwaSprzedawcy
        {
            get
            {
                return ((IFaktura) Faktura).NazwaSprzedawcy;
            }
            set
            {
                ((IFaktura)Faktura).NazwaSprzedawcy = value;
            }
        }

        public string AdresSprzedawcy
        {
            get
            {
                return ((IFaktura) Faktura).AdresSprzedawcy;
            }
            set
            {
                ((IFaktura)Faktura).AdresSprzedawcy = value;
            }
        }

        /// <summary>
        /// The prefix and number pairs for the two parties are separate strings. The proxy does not
        /// join a prefix to its number, and WyszukiwanieFraza uses only the two number fields, not
        /// the prefixes.
        /// </summary>
        public string PrefiksPodatnikaVATUE
        {
            get
            {
                return ((IFaktura) Faktura).PrefiksPodatnikaVATUE;
            }
            set
            {
                ((IFaktura)Faktura).PrefiksPodatnikaVATUE = value;
            }
        }

        public string NrVATUEPodatnika
        {
            get
            {
                return ((IFaktura) Faktura).NrVATUEPodatnika;
            }
            set
            {
                ((IFaktura)Faktura).NrVATUEPodatnika = value;
            }
        }

        public string PrefiksNabywcyVATUE
        {
            get
            {
                return ((IFaktura) Faktura).PrefiksNabywcyVATUE;
            }
            set
            {
                ((IFaktura)Faktura).PrefiksNabywcyVATUE = value;
            }
        }

        public string NrVATUENabywcy
        {
            get
            {
                return ((IFaktura) Faktura).NrVATUENabywcy;
            }
            set
            {
                ((IFaktura)Faktura).NrVATUENabywcy = value;
            }
        }

        public DateTime? DataOtrzymaniaZaplaty
        {
            get
            {
                return ((IFaktura) Faktura).DataOtrzymaniaZaplaty;
            }
            set
            {
                ((IFaktura)Faktura).DataOtrzymaniaZaplaty = value;
            }
        }

        /// <summary>
        /// Decimal amounts take a different path from the plain fields. They read and write
        /// Faktura's member directly rather than through the IFaktura cast. The value goes through
        /// JPKHelper.ValueConverterGet on read and ValueConverterSet on write, each with the
        /// argument 2. The same pattern repeats for every amount, advance and rate property down to
        /// Stawka5.
        /// </summary>
        public decimal? SumaSprzedazyNetto23
        {
            get
            {
                return JPKHelper.ValueConverterGet(Faktura.SumaSprzedazyNetto23, 2);
            }
            set
            {
                Faktura.SumaSprzedazyNetto23 = JPKHelper.ValueConverterSet(value, 2);
            }
        }

        public decimal? KwotaPodatku23
        {
            get
            {
                return JPKHelper.ValueConverterGet(Faktura.KwotaPodatku23, 2);
            }
            set
            {
                Faktura.KwotaPodatku23 = JPKHelper.ValueConverterSet(value, 2);
            }
        }

        public decimal? KwotaPodatkuPrzeliczona23
        {
            get
            {
                return JPKHelper.ValueConverterGet(Faktura.KwotaPodatkuPrzeliczona23, 2);
            }
            set
            {
                Faktura.KwotaPodatkuPrzeliczona23 = JPKHelper.ValueConverterSet(value, 2);
            }
        }

        public decimal? SumaSprzedazyNetto8
        {
            get
            {
                return JPKHelper.ValueConverterGet(Faktura.SumaSprzedazyNetto8, 2);
            }
            set
            {
                Faktura.SumaSprzedazyNetto8 = JPKHelper.ValueConverterSet(value, 2);
            }
        }

        public decimal? KwotaPodatku8
        {
            get
            {
                return JPKHelper.ValueConverterGet(Faktura.KwotaPodatku8, 2);
            }
            set
            {
                Faktura.KwotaPodatku8 = JPKHelper.ValueConverterSet(value, 2);
            }
        }

        public decimal? KwotaPodatkuPrzeliczona8
        {
            get
            {
                return JPKHelper.ValueConverterGet(Faktura.KwotaPodatkuPrzeliczona8, 2);
            }
            set
            {
                Faktura.KwotaPodatkuPrzeliczona8 = JPKHelper.ValueConverterSet(value, 2);
            }
        }

        public decimal? SumaSprzedazyNetto5
        {
            get
            {
                return JPKHelper.ValueConverterGet(Faktura.SumaSprzedazyNetto5, 2);
            }
            set
            {
                Faktura.SumaSprzedazyNetto5 = JPKHelper.ValueConverterSet(value, 2);
            }
        }

        public decimal? KwotaPodatku5
        {
            get
            {
                return JPKHelper.ValueConverterGet(Faktura.KwotaPodatku5, 2);
            }
            set
            {
                Faktura.KwotaPodatku5 = JPKHelper.ValueConverterSet(value, 2);
            }
        }

        public decimal? KwotaPodatkuPrzeliczona5
        {
            get
            {
                return JPKHelper.ValueConverterGet(Faktura.KwotaPodatkuPrzeliczona5, 2);
            }
            set
            {
                Faktura.KwotaPodatkuPrzeliczona5 = JPKHelper.ValueConverterSet(value, 2);
            }
        }

        /// <summary>
        /// The Rez1 group has three amounts, like the 23, 8 and 5 groups above, and each reaches
        /// Faktura through its own JPKHelper call with argument 2.
        /// </summary>
        public decimal? SumaSprzedazyNettoRez1
        {
            get
            {
                return JPKHelper.ValueConverterGet(Faktura.SumaSprzedazyNettoRez1, 2);
            }
            set
            {
                Faktura.SumaSprzedazyNettoRez1 = JPKHelper.ValueConverterSet(value, 2);
            }
        }

        public decimal? KwotaPodatkuNettoRez1
        {
            get
            {
                return JPKHelper.ValueConverterGet(Faktura.KwotaPodatkuNettoRez1, 2);
            }
            set
            {
                Faktura.KwotaPodatkuNettoRez1 = JPKHelper.ValueConverterSet(value, 2);
            }
        }

        public decimal? KwotaPodatkuPrzeliczonaRez1
        {
            get
            {
                return JPKHelper.ValueConverterGet(Faktura.KwotaPodatkuPrzeliczonaRez1, 2);
            }
            set
            {
                Faktura.KwotaPodatkuPrzeliczonaRez1 = JPKHelper.ValueConverterSet(value, 2);
            }
        }

        public decimal? SumaSprzedazyNettoRez2
        {
            get
            {
                return JPKHelper.ValueConverterGet(Faktura.SumaSprzedazyNettoRez2, 2);
            }
            set
            {
                Faktura.SumaSprzedazyNettoRez2 = JPKHelper.ValueConverterSet(value, 2);
            }
        }

        /// <summary>
        /// The Rez2 group exposes SumaSprzedazyNettoRez2 and KwotaPodatkuNettoRez2, handled the
        /// same way as the other groups.
        /// </summary>
        public decimal? KwotaPodatkuNettoRez2
        {
            get
            {
                return JPKHelper.ValueConverterGet(Faktura.KwotaPodatkuNettoRez2, 2);
            }
            set
            {
                Faktura.KwotaPodatkuNettoRez2 = JPKHelper.ValueConverterSet(value, 2);
            }
        }

        /// <summary>
        /// SumaSprzedazyNetto0 and SumaSprzedazyZwolnionej stand alone, with no paired tax amount
        /// property, and use the same JPKHelper conversion.
        /// </summary>
        public decimal? SumaSprzedazyNetto0
        {
            get
            {
                return JPKHelper.ValueConverterGet(Faktura.SumaSprzedazyNetto0, 2);
            }
            set
            {
                Faktura.SumaSprzedazyNetto0 = JPKHelper.ValueConverterSet(value, 2);
            }
        }

        public decimal? SumaSprzedazyZwolnionej
        {
            get
            {
                return JPKHelper.ValueConverterGet(Faktura.SumaSprzedazyZwolnionej, 2);
            }
            set
            {
                Faktura.SumaSprzedazyZwolnionej = JPKHelper.ValueConverterSet(value, 2);
            }
        }

        /// <summary>
        /// The proxy does not derive KwotaNaleznosciOgolem from the group amounts above. Whatever
        /// the caller sets goes to Faktura through the converter, so keeping it consistent with the
        /// groups is left to the caller.
        /// </summary>
        public decimal? KwotaNaleznosciOgolem
        {
            get
            {
                return JPKHelper.ValueConverterGet(Faktura.KwotaNaleznosciOgolem, 2);
            }
            set
            {
                Faktura.KwotaNaleznosciOgolem = JPKHelper.ValueConverterSet(value, 2);
            }
        }

        /// <summary>
        /// ZalZaplata and ZalPodatek follow the same converted path as the totals, with argument 2
        /// in both directions.
        /// </summary>
        public decimal? ZalZaplata
        {
            get
            {
                return JPKHelper.ValueConverterGet(Faktura.ZalZaplata, 2);
            }
            set
            {
                Faktura.ZalZaplata = JPKHelper.ValueConverterSet(value, 2);
            }
        }

        public decimal? ZalPodatek
        {
            get
            {
                return JPKHelper.ValueConverterGet(Faktura.ZalPodatek, 2);
            }
            set
            {
                Faktura.ZalPodatek = JPKHelper.ValueConverterSet(value, 2);
            }
        }

        /// <summary>
        /// The boolean flags from here on are plain pass-throughs that the proxy never checks
        /// against one another. For example, setting FaZwolnionaZVAT here does not clear or fill
        /// PodstPrZwolnienia.
        /// </summary>
        public bool FaMetodaKasowa
        {
            get
            {
                return ((IFaktura) Faktura).FaMetodaKasowa;
            }
            set
            {
                ((IFaktura)Faktura).FaMetodaKasowa = value;
            }
        }

        public bool FaSamofakturowanie
        {
            get
            {
                return ((IFaktura) Faktura).FaSamofakturowanie;
            }
            set
            {
                ((IFaktura)Faktura).FaSamofakturowanie = value;
            }
        }

        public bool FaOdwrotneObciazenie
        {
            get
            {
                return ((IFaktura) Faktura).FaOdwrotneObciazenie;
            }
            set
            {
                ((IFaktura)Faktura).FaOdwrotneObciazenie = value;
            }
        }

        public bool FaZwolnionaZVAT
        {
            get
            {
                return ((IFaktura) Faktura).FaZwolnionaZVAT;
            }
            set
            {
                ((IFaktura)Faktura).FaZwolnionaZVAT = value;
            }
        }

        public bool FaPodzielonaPlatnosc
        {
            get
            {
                return ((IFaktura) Faktura).FaPodzielonaPlatnosc;
            }
            set
            {
                ((IFaktura)Faktura).FaPodzielonaPlatnosc = value;
            }
        }

        public bool FaNoweSrodkiTransportu
        {
            get
            {
                return ((IFaktura) Faktura).FaNoweSrodkiTransportu;
            }
            set
            {
                ((IFaktura)Faktura).FaNoweSrodkiTransportu = value;
            }
        }

        /// <summary>
        /// The three exemption reason strings are independent pass-throughs, and the proxy does not
        /// require any of them when an exemption flag is set.
        /// </summary>
        public string PodstPrZwolnienia
        {
            get
            {
                return ((IFaktura) Faktura).PodstPrZwolnienia;
            }
            set
            {
                ((IFaktura)Faktura).PodstPrZwolnienia = value;
            }
        }

        public string PodstPrUEZwolnienia
        {
            get
            {
                return ((IFaktura) Faktura).PodstPrUEZwolnienia;
            }
            set
            {
                ((IFaktura)Faktura).PodstPrUEZwolnienia = value;
            }
        }

        public string PodstPrInneZwolnienia
        {
            get
            {
                return ((IFaktura) Faktura).PodstPrInneZwolnienia;
            }
            set
            {
                ((IFaktura)Faktura).PodstPrInneZwolnienia = value;
            }
        }

        /// <summary>
        /// FaKomornik and the name and address strings below it are separate pass-throughs, and the
        /// proxy does not link the flag to them.
        /// </summary>
        public bool FaKomornik
        {
            get
            {
                return ((IFaktura) Faktura).FaKomornik;
            }
            set
            {
                ((IFaktura)Faktura).FaKomornik = value;
            }
        }

        public string NazwaKomornika
        {
            get
            {
                return ((IFaktura) Faktura).NazwaKomornika;
            }
            set
            {
                ((IFaktura)Faktura).NazwaKomornika = value;
            }
        }

        public string AdresKomornika
        {
            get
            {
                return ((IFaktura) Faktura).AdresKomornika;
            }
            set
            {
                ((IFaktura)Faktura).AdresKomornika = value;
            }
        }

        /// <summary>
        /// FaPrzedstawicielPodatkowy and the three representative strings that follow are likewise
        /// independent, with no check made by the proxy.
        /// </summary>
        public bool FaPrzedstawicielPodatkowy
        {
            get
            {
                return ((IFaktura) Faktura).FaPrzedstawicielPodatkowy;
            }
            set
            {
                ((IFaktura)Faktura).FaPrzedstawicielPodatkowy = value;
            }
        }

        public string NazwaPrzedstawiciela
        {
            get
            {
                return ((IFaktura) Faktura).NazwaPrzedstawiciela;
            }
            set
            {
                ((IFaktura)Faktura).NazwaPrzedstawiciela = value;
            }
        }

        public string AdresPrzedstawiciela
        {
            get
            {
                return ((IFaktura) Faktura).AdresPrzedstawiciela;
            }
            set
            {
                ((IFaktura)Faktura).AdresPrzedstawiciela = value;
            }
        }

        public string NrNipPrzedstawiciela
        {
            get
            {
                return ((IFaktura) Faktura).NrNipPrzedstawiciela;
            }
            set
            {
                ((IFaktura)Faktura).NrNipPrzedstawiciela = value;
            }
        }

        /// <summary>
        /// The nullable type lets the date be absent, and null is passed to Faktura like any other
        /// value.
        /// </summary>
        public DateTime? DataDopuszczeniaNowegoSrodkaTransportuDoUzytkowania
        {
            get
            {
                return ((IFaktura) Faktura).DataDopuszczeniaNowegoSrodkaTransportuDoUzytkowania;
            }
            set
            {
                ((IFaktura)Faktura).DataDopuszczeniaNowegoSrodkaTransportuDoUzytkowania = value;
            }
        }

        /// <summary>
        /// PrzebiegPojazdu and LiczbaGodzinRoboczychUzywania are strings, not numbers, so no
        /// JPKHelper conversion applies to them.
        /// </summary>
        public string PrzebiegPojazdu
        {
            get
            {
                return ((IFaktura) Faktura).PrzebiegPojazdu;
            }
            set
            {
                ((IFaktura)Faktura).PrzebiegPojazdu = value;
            }
        }

        public string LiczbaGodzinRoboczychUzywania
        {
            get
            {
                return ((IFaktura) Faktura).LiczbaGodzinRoboczychUzywania;
            }
            set
            {
                ((IFaktura)Faktura).LiczbaGodzinRoboczychUzywania = value;
            }
        }

        public bool FaTransakcjeTrojstronne
        {
            get
            {
                return ((IFaktura) Faktura).FaTransakcjeTrojstronne;
            }
            set
            {
                ((IFaktura)Faktura).FaTransakcjeTrojstronne = value;
            }
        }

        public bool FaMarzaBiuraPodrozy
        {
            get
            {
                return ((IFaktura) Faktura).FaMarzaBiuraPodrozy;
            }
            set
            {
                ((IFaktura)Faktura).FaMarzaBiuraPodrozy = value;
            }
        }

        public bool FaTowaryUzywane
        {
            get
            {
                return ((IFaktura) Faktura).FaTowaryUzywane;
            }
            set
            {
                ((IFaktura)Faktura).FaTowaryUzywane = value;
            }
        }

        public string RodzajFaMarza
        {
            get
            {
                return ((IFaktura) Faktura).RodzajFaMarza;
            }
            set
            {
                ((IFaktura)Faktura).RodzajFaMarza = value;
            }
        }

        /// <summary>
        /// RodzajFaktury, PrzyczynaKorekty, NrFaKorygowanej and OkresFaKorygowanej are free strings
        /// here, and the proxy neither checks nor derives any of them.
        /// </summary>
        public string RodzajFaktury
        {
            get
            {
                return ((IFaktura) Faktura).RodzajFaktury;
            }
            set
            {
                ((IFaktura)Faktura).RodzajFaktury = value;
            }
        }

        public string PrzyczynaKorekty
        {
            get
            {
                return ((IFaktura) Faktura).PrzyczynaKorekty;
            }
            set
            {
                ((IFaktura)Faktura).PrzyczynaKorekty = value;
            }
        }

        public string NrFaKorygowanej
        {
            get
            {
                return ((IFaktura) Faktura).NrFaKorygowanej;
            }
            set
            {
                ((IFaktura)Faktura).NrFaKorygowanej = value;
            }
        }

        public string OkresFaKorygowanej
        {
            get
            {
                return ((IFaktura) Faktura).OkresFaKorygowanej;
            }
            set
            {
                ((IFaktura)Faktura).OkresFaKorygowanej = value;
            }
        }

        /// <summary>
        /// The entity's live row set is kept out of the XML; its rows reach the XML through
        /// FakturaWierszeSerializable instead. Assigning a new set here replaces Faktura's rows but
        /// leaves WierszeProxy as the constructor built it.
        /// </summary>
        [XmlIgnore]
        public ISet<FakturaWiersz> FakturaWiersze
        {
            get
            {
                return ((IFaktura) Faktura).FakturaWiersze;
            }
            set
            {
                ((IFaktura)Faktura).FakturaWiersze = value;
            }
        }

        /// <summary>
        /// This is written to XML under the element name FakturaWiersze, so the output uses the
        /// entity's property name even though this property holds proxies.
        /// </summary>
        [XmlElement("FakturaWiersze")]
        public ObservableSet<FakturaWierszProxy> FakturaWierszeSerializable
        {
            get
            {
                // A new set is built on every read, wrapping each current row of FakturaWiersze,
                // so it always reflects the latest rows. Items added to or removed from the
                // returned set do not reach Faktura.
                var retList = new ObservableSet<FakturaWierszProxy>();
                foreach (FakturaWiersz w in FakturaWiersze)
                {
                    var wierszProxy = new FakturaWierszProxy(w);
                    retList.Add(wierszProxy);
                }
                return retList; 
            }
        }

        /// <summary>
        /// The entity order is kept out of the XML, and ZamowienieSerializable writes it in proxy
        /// form under the Zamowienie element name.
        /// </summary>
        [XmlIgnore]
        public Zamowienie Zamowienie
        {
            get
            {
                return ((IFaktura) Faktura).Zamowienie;
            }
            set
            {
                ((IFaktura)Faktura).Zamowienie = value;
            }
        }

        [XmlElement("Zamowienie")]
        public ZamowienieProxy ZamowienieSerializable
        {
            get
            {
                // Returns null when there is no order or no Faktura, and XmlSerializer then leaves
                // the Zamowienie element out. Otherwise a new ZamowienieProxy is built from the
                // current order on every read.
                ZamowienieProxy retVal = null;
                if (Zamowienie != null && Faktura != null)
                {
                    retVal = new ZamowienieProxy(Zamowienie, Faktura);
                }
                return retVal;
            }
            // The serializer writes only properties it can also set; a value read back is not applied.
            set { }
        }

        /// <summary>
        /// FaWaluta defaults to "PLN" only in the parameterless constructor. A wrapped entity keeps
        /// whatever currency it already has, including null.
        /// </summary>
        public string FaWaluta
        {
            get
            {
                return ((IFaktura) Faktura).FaWaluta;
            }
            set
            {
                ((IFaktura)Faktura).FaWaluta = value;
            }
        }

        /// <summary>
        /// The five Stawka properties share the decimal conversion of the amounts above, with
        /// argument 2, and are stored independently of those amounts.
        /// </summary>
        public decimal? Stawka1
        {
            get
            {
                return JPKHelper.ValueConverterGet(Faktura.Stawka1, 2);
            }
            set
            {
                Faktura.Stawka1 = JPKHelper.ValueConverterSet(value, 2);
            }
        }

        public decimal? Stawka2
        {
            get
            {
                return JPKHelper.ValueConverterGet(Faktura.Stawka2, 2);
            }
            set
            {
                Faktura.Stawka2 = JPKHelper.ValueConverterSet(value, 2);
            }
        }

        public decimal? Stawka3
        {
            get
            {
                return JPKHelper.ValueConverterGet(Faktura.Stawka3, 2);
            }
            set
            {
                Faktura.Stawka3 = JPKHelper.ValueConverterSet(value, 2);
            }
        }

        public decimal? Stawka4
        {
            get
            {
                return JPKHelper.ValueConverterGet(Faktura.Stawka4, 2);
            }
            set
            {
                Faktura.Stawka4 = JPKHelper.ValueConverterSet(value, 2);
            }
        }

        public decimal? Stawka5
        {
            get
            {
                return JPKHelper.ValueConverterGet(Faktura.Stawka5, 2);
            }
            set
            {
                Faktura.Stawka5 = JPKHelper.ValueConverterSet(value, 2);
            }
        }

        public string FaNumeryFakturZaliczkowych
        {
            get
            {
                return ((IFaktura) Faktura).FaNumeryFakturZaliczkowych;
            }
            set
            {
                ((IFaktura)Faktura).FaNumeryFakturZaliczkowych = value;
            }
        }

        public string FaWersjaJpkFa
        {
            get
            {
                return ((IFaktura) Faktura).FaWersjaJpkFa;
            }
            set
            {
                ((IFaktura)Faktura).FaWersjaJpkFa = value;
            }
        }
        /// <summary>
        /// FaKursWaluty is held as a string, so unlike the decimal amounts no JPKHelper conversion
        /// applies to it.
        /// </summary>
        public string FaKursWaluty
        {
            get { return ((IFaktura) Faktura).FaKursWaluty; }
            set { ((IFaktura) Faktura).FaKursWaluty = value; }
        }

        #endregion

        #region Implementacja IWyszukiwanie

        /// <summary>
        /// The search text is computed on each read and has no setter, so it is never stored. Its
        /// order is fixed by the array below.
        /// </summary>
        public string WyszukiwanieFraza
        {
            get
            {
                string[] daneDoWyszukania = { NrFaktury
                                              , NrFaKorygowanej
                                              , NrVATUENabywcy
                                              , NazwaNabywcy
                                              , NrVATUEPodatnika
                                              , NazwaSprzedawcy
                                              };
                if (daneDoWyszukania.Any())
                {
                    // Null and empty fields are dropped before the rest are joined with single
                    // spaces. Example: NrFaktury "FV/1", NazwaNabywcy "ABC" and the other four
                    // null give "FV/1 ABC". When all six are null or empty, the filtered array is
                    // empty and String.Join returns an empty string.
                    return String.Join(" ", daneDoWyszukania.Where(x => !String.IsNullOrEmpty(x)).ToArray());
                }
                return String.Empty;
            }
        }

        #endregion

        /// <summary>
        /// This list of row proxies is filled by WierszeProxyWypelnij, which runs only from the
        /// constructors. Unlike ZamowienieProxy below, it has no XmlIgnore.
        /// </summary>
        public List<FakturaWierszProxy> WierszeProxy { get; private set; }

        /// <summary>
        /// This order proxy is filled by ZamowienieProxyWypelnij and is null when the invoice had
        /// no order at construction. It is not written to XML, where ZamowienieSerializable is used
        /// instead.
        /// </summary>
        [XmlIgnore]
        public ZamowienieProxy ZamowienieProxy { get; private set; }
    }
}
