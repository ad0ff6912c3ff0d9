/*
 * Wraps a JPK_PKPiR entity as a MarshalByRefObject implementing IJPK_PKPiR, IJPK and
 * IWyszukiwanie, with header properties passing through to the entity and no scalar state of its
 * own. Each constructor sets the entity and then builds three proxy lists in turn, wrapping the
 * items of PKPiRSpisyZNatury, PKPiRLista and PKPiRWierszLista in PKPiRSpisZNaturyProxy, PKPiRProxy
 * and PKPiRWierszProxy. Those lists are snapshots taken at construction and are not kept in step
 * with the entity's collections afterwards. Five decimal properties go through JPKHelper with 2,
 * and WyszukiwanieFraza builds a search string from NIP and PelnaNazwa.
 */
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;
using BazaKontrahentowProject.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace BazaKontrahentowProject.Proxy
{
    public class JPK_PKPiRProxy : MarshalByRefObject, IJPK_PKPiR, IJPK, IWyszukiwanie
    {
        /// <summary>
        /// The only proxy list with a public setter, so callers may replace it whole. A replacement
        /// list is not pushed into JPK_PKPiR.PKPiRSpisyZNatury; the constructors build it from that
        /// set only once.
        /// </summary>
        public List<PKPiRSpisZNaturyProxy> SpisyZNaturyProxy { get; set; }

        /// <summary>
        /// Filled from PKPiRLista at construction. Changes to this list object do not reach the
        /// entity's collection, and the private setter only prevents the list from being swapped.
        /// </summary>
        public List<PKPiRProxy> PKPiRListaProxy { get; private set; }

        public List<PKPiRWierszProxy> PKPiRWierszListaProxy { get; private set; }

        /// <summary>
        /// Kept out of XML so the entity is not serialized beside the properties that already
        /// expose its data.
        /// </summary>
        [XmlIgnore]
        public JPK_PKPiR JPK_PKPiR { get; private set; }

        /// <summary>
        /// XmlSerializer needs this constructor; the new entity must exist before the fill calls,
        /// since each one reads one of its collections.
        /// </summary>
        public JPK_PKPiRProxy()
        {
            JPK_PKPiR = new JPK_PKPiR();
            SpisyZNaturyProxyWypelnij();
            PKPiRListaProxyWypelnij();
            PKPiRWierszListaProxyWypelnij();
        }

        /// <summary>
        /// Keeps the given entity. A null entity, or a null PKPiRSpisyZNatury, PKPiRLista or
        /// PKPiRWierszLista, makes the matching fill call throw NullReferenceException, so the
        /// constructor fails instead of returning.
        /// </summary>
        public JPK_PKPiRProxy(JPK_PKPiR jpkKPiR)
        {
            JPK_PKPiR = jpkKPiR;
            SpisyZNaturyProxyWypelnij();
            PKPiRListaProxyWypelnij();
            PKPiRWierszListaProxyWypelnij();
        }

        /// <summary>
        /// Enumerates the entity's PKPiRSpisyZNatury set, so the list order follows that set's
        /// enumeration order, which an ISet does not have to keep stable.
        /// </summary>
        private void SpisyZNaturyProxyWypelnij()
        {
            SpisyZNaturyProxy = new List<PKPiRSpisZNaturyProxy>();
            foreach (var e in JPK_PKPiR.PKPiRSpisyZNatury)
            {
                SpisyZNaturyProxy.Add(new PKPiRSpisZNaturyProxy(e));
            }
        }

        private void PKPiRListaProxyWypelnij()
        {
            PKPiRListaProxy = new List<PKPiRProxy>();
            foreach (var e in JPK_PKPiR.PKPiRLista)
            {
                PKPiRListaProxy.Add(new PKPiRProxy(e));
            }
        }

        /// <summary>
        /// The last of the three fills. Like the others, it starts a new list, so an empty entity
        /// collection gives an empty list rather than null.
        /// </summary>
        private void PKPiRWierszListaProxyWypelnij()
        {
            PKPiRWierszListaProxy = new List<PKPiRWierszProxy>();
            foreach (var e in JPK_PKPiR.PKPiRWierszLista)
            {
                PKPiRWierszListaProxy.Add(new PKPiRWierszProxy(e));
            }
        }

        public int CelZlozenia
        {
            get
            {
                return ((IJPK)JPK_PKPiR).CelZlozenia;
            }
            set
            {
                ((IJPK)JPK_PKPiR).CelZlozenia = value;
            }
        }

        public DateTime? DataDo
        {
            get
            {
                return ((IJPK)JPK_PKPiR).DataDo;
            }
            set
            {
                ((IJPK)JPK_PKPiR).DataDo = value;
            }
        }

        public DateTime? DataOd
        {
            get
            {
                return ((IJPK)JPK_PKPiR).DataOd;
            }
            set
            {
                ((IJPK)JPK_PKPiR).DataOd = value;
            }
        }

        public DateTime? DataWytworzeniaJPK
        {
            get
            {
                return ((IJPK)JPK_PKPiR).DataWytworzeniaJPK;
            }
            set
            {
                ((IJPK)JPK_PKPiR).DataWytworzeniaJPK = value;
            }
        }

        /// <summary>
        /// Read and written only through JPKHelper with 2, the same as the other four decimal
        /// properties of this class.
        /// </summary>
        public decimal? Dochod
        {
            get
            {
                return JPKHelper.ValueConverterGet(JPK_PKPiR.Dochod, 2);
            }
            set
            {
                JPK_PKPiR.Dochod = JPKHelper.ValueConverterSet(value, 2);
            }
        }

        public string DomyslnyKodWaluty
        {
            get
            {
                return ((IJPK)JPK_PKPiR).DomyslnyKodWaluty;
            }
            set
            {
                ((IJPK)JPK_PKPiR).DomyslnyKodWaluty = value;
            }
        }

        public string Gmina
        {
            get
            {
                return ((IJPK)JPK_PKPiR).Gmina;
            }
            set
            {
                ((IJPK)JPK_PKPiR).Gmina = value;
            }
        }

        /// <summary>
        /// Id, LiczbaWierszy, PKPiRSpisyZNatury and Wyslane go through the IJPK_PKPiR view of the
        /// entity, while the other pass-through properties use IJPK.
        /// </summary>
        public int Id
        {
            get
            {
                return ((IJPK_PKPiR)JPK_PKPiR).Id;
            }
            set
            {
                ((IJPK_PKPiR)JPK_PKPiR).Id = value;
            }
        }

        public string KodFormularza
        {
            get
            {
                return ((IJPK)JPK_PKPiR).KodFormularza;
            }
            set
            {
                ((IJPK)JPK_PKPiR).KodFormularza = value;
            }
        }

        public string KodKraju
        {
            get
            {
                return ((IJPK)JPK_PKPiR).KodKraju;
            }
            set
            {
                ((IJPK)JPK_PKPiR).KodKraju = value;
            }
        }

        public string KodPocztowy
        {
            get
            {
                return ((IJPK)JPK_PKPiR).KodPocztowy;
            }
            set
            {
                ((IJPK)JPK_PKPiR).KodPocztowy = value;
            }
        }

        public string KodUrzedu
        {
            get
            {
                return ((IJPK)JPK_PKPiR).KodUrzedu;
            }
            set
            {
                ((IJPK)JPK_PKPiR).KodUrzedu = value;
            }
        }

        public decimal? KosztyUzyskaniaPrzychodu
        {
            get
            {
                return JPKHelper.ValueConverterGet(JPK_PKPiR.KosztyUzyskaniaPrzychodu, 2);
            }
            set
            {
                JPK_PKPiR.KosztyUzyskaniaPrzychodu = JPKHelper.ValueConverterSet(value, 2);
            }
        }

        public int LiczbaWierszy
        {
            get
            {
                return ((IJPK_PKPiR)JPK_PKPiR).LiczbaWierszy;
            }
            set
            {
                ((IJPK_PKPiR)JPK_PKPiR).LiczbaWierszy = value;
            }
        }

        public string Miejscowosc
        {
            get
            {
                return ((IJPK)JPK_PKPiR).Miejscowosc;
            }
            set
            {
                ((IJPK)JPK_PKPiR).Miejscowosc = value;
            }
        }

        public string NIP
        {
            get
            {
                return ((IJPK)JPK_PKPiR).NIP;
            }
            set
            {
                ((IJPK)JPK_PKPiR).NIP = value;
            }
        }

        public string NrDomu
        {
            get
            {
                return ((IJPK)JPK_PKPiR).NrDomu;
            }
            set
            {
                ((IJPK)JPK_PKPiR).NrDomu = value;
            }
        }

        public string NrLokalu
        {
            get
            {
                return ((IJPK)JPK_PKPiR).NrLokalu;
            }
            set
            {
                ((IJPK)JPK_PKPiR).NrLokalu = value;
            }
        }

        public string PelnaNazwa
        {
            get
            {
                return ((IJPK)JPK_PKPiR).PelnaNazwa;
            }
            set
            {
                ((IJPK)JPK_PKPiR).PelnaNazwa = value;
            }
        }

        public string Poczta
        {
            get
            {
                return ((IJPK)JPK_PKPiR).Poczta;
            }
            set
            {
                ((IJPK)JPK_PKPiR).Poczta = value;
            }
        }

        public string Powiat
        {
            get
            {
                return ((IJPK)JPK_PKPiR).Powiat;
            }
            set
            {
                ((IJPK)JPK_PKPiR).Powiat = value;
            }
        }

        public string Regon
        {
            get
            {
                return ((IJPK)JPK_PKPiR).Regon;
            }
            set
            {
                ((IJPK)JPK_PKPiR).Regon = value;
            }
        }

        public decimal? SumaPrzychodow
        {
            get
            {
                return JPKHelper.ValueConverterGet(JPK_PKPiR.SumaPrzychodow, 2);
            }
            set
            {
                JPK_PKPiR.SumaPrzychodow = JPKHelper.ValueConverterSet(value, 2);
            }
        }

        public string Ulica
        {
            get
            {
                return ((IJPK)JPK_PKPiR).Ulica;
            }
            set
            {
                ((IJPK)JPK_PKPiR).Ulica = value;
            }
        }

        public int WariantFormularza
        {
            get
            {
                return ((IJPK)JPK_PKPiR).WariantFormularza;
            }
            set
            {
                ((IJPK)JPK_PKPiR).WariantFormularza = value;
            }
        }

        public decimal? WartoscSpisuZNatNaKoniecRokuPod
        {
            get
            {
                return JPKHelper.ValueConverterGet(JPK_PKPiR.WartoscSpisuZNatNaKoniecRokuPod, 2);
            }
            set
            {
                JPK_PKPiR.WartoscSpisuZNatNaKoniecRokuPod = JPKHelper.ValueConverterSet(value, 2);
            }
        }

        public decimal? WartoscSpisuZNatNaPoczatekRokuPod
        {
            get
            {
                return JPKHelper.ValueConverterGet(JPK_PKPiR.WartoscSpisuZNatNaPoczatekRokuPod, 2);
            }
            set
            {
                JPK_PKPiR.WartoscSpisuZNatNaPoczatekRokuPod = JPKHelper.ValueConverterSet(value, 2);
            }
        }

        public string Wojewodztwo
        {
            get
            {
                return ((IJPK)JPK_PKPiR).Wojewodztwo;
            }
            set
            {
                ((IJPK)JPK_PKPiR).Wojewodztwo = value;
            }
        }

        /// <summary>
        /// Ignored by XmlSerializer; the getter hands out the entity's own set. Assigning a new set
        /// replaces the entity's set but leaves SpisyZNaturyProxy built from the old one.
        /// </summary>
        [XmlIgnore]
        public ISet<PKPiRSpisZNatury> PKPiRSpisyZNatury
        {
            get
            {
                return ((IJPK_PKPiR)JPK_PKPiR).PKPiRSpisyZNatury;
            }
            set
            {
                ((IJPK_PKPiR)JPK_PKPiR).PKPiRSpisyZNatury = value;
            }
        }

        public bool Wyslane
        {
            get
            {
                return ((IJPK_PKPiR)JPK_PKPiR).Wyslane;
            }
            set
            {
                ((IJPK_PKPiR)JPK_PKPiR).Wyslane = value;
            }
        }
        /// <summary>
        /// Uses the same rule as JPK_EWPProxy: NIP and PelnaNazwa are filtered for null or empty
        /// and joined by one space, so a value of only spaces is kept. For example, an empty NIP
        /// with PelnaNazwa "Firma" gives "Firma".
        /// </summary>
        public string WyszukiwanieFraza
        {
            get
            {
                var tablica = new object[] { NIP, PelnaNazwa };
                if (tablica.Any())
                {
                    var tmp = tablica.Where(x => !string.IsNullOrEmpty((string)x));
                    return string.Join(" ", tmp.ToArray());
                }

                return string.Empty;
            }
        }
    }
}
