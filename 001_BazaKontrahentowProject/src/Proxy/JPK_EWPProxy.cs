/*
 * Presents a JPK_EWP entity through IJPK_EWP, IJPK and IWyszukiwanie as a MarshalByRefObject,
 * forwarding its properties to the wrapped entity so the proxy keeps no scalar fields of its own.
 * Construction takes or creates the entity first and then builds two proxy lists, wrapping each
 * item of EWPLista in an EWPProxy and each item of EWPWierszLista in an EWPWierszProxy. Those
 * lists are built once, so later changes to the entity's collections do not show in them.
 * SumaPrzychodow goes through JPKHelper with 2, and WyszukiwanieFraza joins NIP and PelnaNazwa
 * into one search string.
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
    public class JPK_EWPProxy : MarshalByRefObject, IJPK_EWP, IJPK, IWyszukiwanie
    {
        /// <summary>
        /// XmlSerializer needs this constructor; the entity must be assigned before the two fill
        /// calls, because both iterate its collections.
        /// </summary>
        public JPK_EWPProxy()
        {
            JPK_EWP = new JPK_EWP();
            EWPListaProxyWypelnij();
            EWPWierszListaProxyWypelnij();
        }

        /// <summary>
        /// Wraps an existing entity; if jpkEWP or either of its EWPLista or EWPWierszLista
        /// collections is null, the fill calls throw NullReferenceException here.
        /// </summary>
        public JPK_EWPProxy(JPK_EWP jpkEWP)
        {
            JPK_EWP = jpkEWP;
            EWPListaProxyWypelnij();
            EWPWierszListaProxyWypelnij();
        }

        /// <summary>
        /// Creates a new list each time it runs, so a second call would drop the earlier EWPProxy
        /// objects; items keep the order in which the entity's collection enumerates them.
        /// </summary>
        private void EWPListaProxyWypelnij()
        {
            EWPListaProxy = new List<EWPProxy>();
            foreach (var e in JPK_EWP.EWPLista)
            {
                EWPListaProxy.Add(new EWPProxy(e));
            }
        }

        /// <summary>
        /// Follows the same pattern as EWPListaProxyWypelnij for the row collection; an empty
        /// EWPWierszLista gives an empty list, not null.
        /// </summary>
        private void EWPWierszListaProxyWypelnij()
        {
            EWPWierszListaProxy = new List<EWPWierszProxy>();
            foreach (var e in JPK_EWP.EWPWierszLista)
            {
                EWPWierszListaProxy.Add(new EWPWierszProxy(e));
            }
        }

        /// <summary>
        /// This list object is separate from JPK_EWP.EWPLista: adding or removing proxies here does
        /// not change the entity's collection. The private setter only stops the list from being
        /// replaced.
        /// </summary>
        public List<EWPProxy> EWPListaProxy { get; private set; }

        public List<EWPWierszProxy> EWPWierszListaProxy { get; private set; }
        public int CelZlozenia
        {
            get
            {
                // Header fields like this one are read and written through the IJPK view of the
                // entity; Id, LiczbaWierszy and Wyslane use IJPK_EWP instead.
                return ((IJPK)JPK_EWP).CelZlozenia;
            }
            set
            {
                ((IJPK)JPK_EWP).CelZlozenia = value;
            }
        }

        public DateTime? DataDo
        {
            get
            {
                return ((IJPK)JPK_EWP).DataDo;
            }
            set
            {
                ((IJPK)JPK_EWP).DataDo = value;
            }
        }

        public DateTime? DataOd
        {
            get
            {
                return ((IJPK)JPK_EWP).DataOd;
            }
            set
            {
                ((IJPK)JPK_EWP).DataOd = value;
            }
        }

        public DateTime? DataWytworzeniaJPK
        {
            get
            {
                return ((IJPK)JPK_EWP).DataWytworzeniaJPK;
            }
            set
            {
                ((IJPK)JPK_EWP).DataWytworzeniaJPK = value;
            }
        }

        public string DomyslnyKodWaluty
        {
            get
            {
                return ((IJPK)JPK_EWP).DomyslnyKodWaluty;
            }
            set
            {
                ((IJPK)JPK_EWP).DomyslnyKodWaluty = value;
            }
        }

        public string Gmina
        {
            get
            {
                return ((IJPK)JPK_EWP).Gmina;
            }
            set
            {
                ((IJPK)JPK_EWP).Gmina = value;
            }
        }

        public int Id
        {
            get
            {
                return ((IJPK_EWP)JPK_EWP).Id;
            }
            set
            {
                ((IJPK_EWP)JPK_EWP).Id = value;
            }
        }

        /// <summary>
        /// Excluded from XML so only the proxy's own properties and lists are serialized, not the
        /// entity a second time.
        /// </summary>
        [XmlIgnore]
        public JPK_EWP JPK_EWP { get; private set; }

        public string KodFormularza
        {
            get
            {
                return ((IJPK)JPK_EWP).KodFormularza;
            }
            set
            {
                ((IJPK)JPK_EWP).KodFormularza = value;
            }
        }

        public string KodKraju
        {
            get
            {
                return ((IJPK)JPK_EWP).KodKraju;
            }
            set
            {
                ((IJPK)JPK_EWP).KodKraju = value;
            }
        }

        public string KodPocztowy
        {
            get
            {
                return ((IJPK)JPK_EWP).KodPocztowy;
            }
            set
            {
                ((IJPK)JPK_EWP).KodPocztowy = value;
            }
        }

        public string KodUrzedu
        {
            get
            {
                return ((IJPK)JPK_EWP).KodUrzedu;
            }
            set
            {
                ((IJPK)JPK_EWP).KodUrzedu = value;
            }
        }

        public int LiczbaWierszy
        {
            get
            {
                return ((IJPK_EWP)JPK_EWP).LiczbaWierszy;
            }
            set
            {
                ((IJPK_EWP)JPK_EWP).LiczbaWierszy = value;
            }
        }

        public string Miejscowosc
        {
            get
            {
                return ((IJPK)JPK_EWP).Miejscowosc;
            }
            set
            {
                ((IJPK)JPK_EWP).Miejscowosc = value;
            }
        }

        public string NIP
        {
            get
            {
                return ((IJPK)JPK_EWP).NIP;
            }
            set
            {
                ((IJPK)JPK_EWP).NIP = value;
            }
        }

        public string NrDomu
        {
            get
            {
                return ((IJPK)JPK_EWP).NrDomu;
            }
            set
            {
                ((IJPK)JPK_EWP).NrDomu = value;
            }
        }

        public string NrLokalu
        {
            get
            {
                return ((IJPK)JPK_EWP).NrLokalu;
            }
            set
            {
                ((IJPK)JPK_EWP).NrLokalu = value;
            }
        }

        public string PelnaNazwa
        {
            get
            {
                return ((IJPK)JPK_EWP).PelnaNazwa;
            }
            set
            {
                ((IJPK)JPK_EWP).PelnaNazwa = value;
            }
        }

        public string Poczta
        {
            get
            {
                return ((IJPK)JPK_EWP).Poczta;
            }
            set
            {
                ((IJPK)JPK_EWP).Poczta = value;
            }
        }

        public string Powiat
        {
            get
            {
                return ((IJPK)JPK_EWP).Powiat;
            }
            set
            {
                ((IJPK)JPK_EWP).Powiat = value;
            }
        }

        public string Regon
        {
            get
            {
                return ((IJPK)JPK_EWP).Regon;
            }
            set
            {
                ((IJPK)JPK_EWP).Regon = value;
            }
        }

        /// <summary>
        /// Stored on the entity but read and written only through JPKHelper with 2 in both
        /// directions, like the decimal properties of FakturaWierszProxy.
        /// </summary>
        public decimal? SumaPrzychodow
        {
            get
            {
                return JPKHelper.ValueConverterGet(JPK_EWP.SumaPrzychodow, 2);
            }
            set
            {
                JPK_EWP.SumaPrzychodow = JPKHelper.ValueConverterSet(value, 2);
            }
        }

        public string Ulica
        {
            get
            {
                return ((IJPK)JPK_EWP).Ulica;
            }
            set
            {
                ((IJPK)JPK_EWP).Ulica = value;
            }
        }

        public int WariantFormularza
        {
            get
            {
                return ((IJPK)JPK_EWP).WariantFormularza;
            }
            set
            {
                ((IJPK)JPK_EWP).WariantFormularza = value;
            }
        }

        public string Wojewodztwo
        {
            get
            {
                return ((IJPK)JPK_EWP).Wojewodztwo;
            }
            set
            {
                ((IJPK)JPK_EWP).Wojewodztwo = value;
            }
        }

        public bool Wyslane
        {
            get
            {
                return ((IJPK_EWP)JPK_EWP).Wyslane;
            }
            set
            {
                ((IJPK_EWP)JPK_EWP).Wyslane = value;
            }
        }

        /// <summary>
        /// Search text is built on each read from NIP and PelnaNazwa: null or empty values are
        /// dropped and the rest are joined by one space. For example, NIP "1234567890" with a null
        /// PelnaNazwa gives "1234567890", and two empty values give an empty string. Because the
        /// property has no setter, XmlSerializer does not write it.
        /// </summary>
        public string WyszukiwanieFraza
        {
            get
            {
                var tablica = new object[] { NIP, PelnaNazwa };
                if (tablica.Any())
                {
                    // The cast to string always succeeds because both entries come from string
                    // properties; whitespace-only values pass this filter and stay in the result.
                    var tmp = tablica.Where(x => !string.IsNullOrEmpty((string)x));
                    return string.Join(" ", tmp.ToArray());
                }

                return string.Empty;
            }
        }
    }
}
