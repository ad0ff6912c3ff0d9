/*
 * Wraps a PKPiR entity as a bindable, remotable and XML-serializable view. Most properties forward
 * straight to the wrapped entity through the IPKPiR interface, while the monetary fields go
 * through the JPKHelper converters with argument 2 on both read and write. Each constructor first
 * sets the wrapped entity and then builds the WierszeProxy list of row proxies from its rows,
 * once. The serializable rows property builds a fresh set of row proxies from the entity's current
 * rows on every read. Only UseInJPKPKPiR raises PropertyChanged, and its value lives on the proxy
 * itself rather than on the entity.
 */
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;
using BazaKontrahentowProject.Interfaces;

using Iesi.Collections.Generic;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace BazaKontrahentowProject.Proxy
{
    /// <summary>
    /// Deriving from MarshalByRefObject lets instances be used by reference across application
    /// domain boundaries; IWyszukiwanie is served by WyszukiwanieFraza.
    /// </summary>
    public class PKPiRProxy : MarshalByRefObject, IPKPiR, IWyszukiwanie, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The null-conditional call makes this a no-op when nothing is subscribed; in this class
        /// only the UseInJPKPKPiR setter calls it, so bindings are not told when forwarded entity
        /// values change.
        /// </summary>
        public void NotifyPropertyChanged(string nazwaWlasciwosci)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nazwaWlasciwosci));
        }

        /// <summary>
        /// Kept out of XML because rows are written through PKPiRWierszeSerializable; this list is
        /// a snapshot taken at construction and is not refilled when PKPiRWiersze is later
        /// replaced.
        /// </summary>
        [XmlIgnore]
        // lista
        public List<PKPiRWierszProxy> WierszeProxy { get; private set; }

        /// <summary>
        /// The entity itself is excluded from XML; its scalar values reach the output through the
        /// forwarding properties below.
        /// </summary>
        [XmlIgnore]
        public PKPiR PKPiR { get; private set; }

        #region Konstruktor
        /// <summary>
        /// A public parameterless constructor is what XmlSerializer needs to create instances; it
        /// wraps a new, empty entity.
        /// </summary>
        public PKPiRProxy()
        {
            PKPiR = new PKPiR();
            WierszeProxyWypelnij();
        }
        /// <summary>
        /// pkpir must not be null, nor may its PKPiRWiersze be null, because WierszeProxyWypelnij
        /// enumerates that set right away.
        /// </summary>
        public PKPiRProxy(PKPiR pkpir)
        {
            PKPiR = pkpir;
            WierszeProxyWypelnij();
        }

        /// <summary>
        /// Requires PKPiR to be set first; the proxies follow the set's enumeration order, and each
        /// one wraps the same row object that the entity holds.
        /// </summary>
        private void WierszeProxyWypelnij()
        {
            // przepisanie wierszy
            WierszeProxy = new List<PKPiRWierszProxy>();
            foreach (PKPiRWiersz w in PKPiR.PKPiRWiersze)
            {
                WierszeProxy.Add(new PKPiRWierszProxy(w));
            }
        }
        #endregion

        // metody przepisane z IPKPiR
        #region DataDo
        public DateTime? DataDo
        {
            get
            {
                // The cast reaches the entity's IPKPiR implementation; the same pattern is used
                // for every plain forwarding property.
                return ((IPKPiR)PKPiR).DataDo;
            }

            set
            {
                ((IPKPiR)PKPiR).DataDo = value;
            }
        }
        #endregion

        #region DataOd
        public DateTime? DataOd
        {
            get
            {
                return ((IPKPiR)PKPiR).DataOd;
            }

            set
            {
                ((IPKPiR)PKPiR).DataOd = value;
            }
        }
        #endregion

        #region Id
        public int Id
        {
            get
            {
                return ((IPKPiR)PKPiR).Id;
            }

            set
            {
                ((IPKPiR)PKPiR).Id = value;
            }
        }
        #endregion

        #region LiczbaWierszy
        public int LiczbaWierszy
        {
            get
            {
                return ((IPKPiR)PKPiR).LiczbaWierszy;
            }

            set
            {
                ((IPKPiR)PKPiR).LiczbaWierszy = value;
            }
        }
        #endregion

        #region PKPiRWiersze
        [XmlIgnore]
        public ISet<PKPiRWiersz> PKPiRWiersze
        {
            get
            {
                return ((IPKPiR)PKPiR).PKPiRWiersze;
            }

            set
            {
                ((IPKPiR)PKPiR).PKPiRWiersze = value;
            }
        }
        #endregion

        #region SumaPrzychodow
        /// <summary>
        /// Amounts are read with ValueConverterGet and stored with ValueConverterSet, both given 2,
        /// so the two directions stay symmetric; the other decimal fields below follow the same
        /// pattern.
        /// </summary>
        public decimal? SumaPrzychodow
        {
            get
            {
                return JPKHelper.ValueConverterGet(PKPiR.SumaPrzychodow, 2);
            }

            set
            {
                PKPiR.SumaPrzychodow = JPKHelper.ValueConverterSet(value, 2);
            }
        }
        #endregion

        #region JPK_PKPiRLista
        [XmlIgnore]
        public ISet<JPK_PKPiR> JPK_PKPiRLista
        {
            get
            {
                return ((IPKPiR)PKPiR).JPK_PKPiRLista;
            }

            set
            {
                ((IPKPiR)PKPiR).JPK_PKPiRLista = value;
            }
        }
        #endregion

        #region SumaWydatkow
        public decimal? SumaWydatkow
        {
            get
            {
                return JPKHelper.ValueConverterGet(PKPiR.SumaWydatkow, 2);
            }

            set
            {
                PKPiR.SumaWydatkow = JPKHelper.ValueConverterSet(value, 2);
            }
        }
        #endregion

        public string ImieNazwiskoFirma
        {
            get
            {
                return ((IPKPiR)PKPiR).ImieNazwiskoFirma;
            }

            set
            {
                ((IPKPiR)PKPiR).ImieNazwiskoFirma = value;
            }
        }
        public decimal? WartoscSprzedanychTowarowIUslug
        {
            get
            {
                return JPKHelper.ValueConverterGet(PKPiR.WartoscSprzedanychTowarowIUslug, 2);
            }

            set
            {
                PKPiR.WartoscSprzedanychTowarowIUslug = JPKHelper.ValueConverterSet(value, 2);
            }
        }
        public decimal? PozostalePrzychody
        {
            get
            {
                return JPKHelper.ValueConverterGet(PKPiR.PozostalePrzychody, 2);
            }

            set
            {
                PKPiR.PozostalePrzychody = JPKHelper.ValueConverterSet(value, 2);
            }
        }
        public decimal? ZakupWgCenZakupu
        {
            get
            {
                return JPKHelper.ValueConverterGet(PKPiR.ZakupWgCenZakupu, 2);
            }

            set
            {
                PKPiR.ZakupWgCenZakupu = JPKHelper.ValueConverterSet(value, 2);
            }
        }
        public decimal? KosztyUboczneZakupu
        {
            get
            {
                return JPKHelper.ValueConverterGet(PKPiR.KosztyUboczneZakupu, 2);
            }

            set
            {
                PKPiR.KosztyUboczneZakupu = JPKHelper.ValueConverterSet(value, 2);
            }
        }
        public decimal? WynagrodzeniaWGotowceINaturze
        {
            get
            {
                return JPKHelper.ValueConverterGet(PKPiR.WynagrodzeniaWGotowceINaturze, 2);
            }

            set
            {
                PKPiR.WynagrodzeniaWGotowceINaturze = JPKHelper.ValueConverterSet(value, 2);
            }
        }
        public decimal? PozostaleWydatki
        {
            get
            {
                return JPKHelper.ValueConverterGet(PKPiR.PozostaleWydatki, 2);
            }

            set
            {
                PKPiR.PozostaleWydatki = JPKHelper.ValueConverterSet(value, 2);
            }
        }

        public decimal? WydatkiPoleWolne
        {
            get
            {
                return JPKHelper.ValueConverterGet(PKPiR.WydatkiPoleWolne, 2);
            }

            set
            {
                PKPiR.WydatkiPoleWolne = JPKHelper.ValueConverterSet(value, 2);
            }
        }

        public decimal? KosztyBadRoz
        {
            get
            {
                return JPKHelper.ValueConverterGet(PKPiR.KosztyBadRoz, 2);
            }

            set
            {
                PKPiR.KosztyBadRoz = JPKHelper.ValueConverterSet(value, 2);
            }
        }

        /// <summary>
        /// Held only on the proxy and defaulting to false, so it is not stored on the entity and
        /// starts again at false whenever a new proxy wraps the same entity.
        /// </summary>
        private bool useInJPKPKPiR;

        public bool UseInJPKPKPiR
        {
            get
            {
                return useInJPKPKPiR;
            }

            // Notifies on every assignment, even when the value has not changed.
            set
            {
                useInJPKPKPiR = value;
                NotifyPropertyChanged("UseInJPKPKPiR");
            }
        }

        /// <summary>
        /// Builds the search text from the name field alone; null or empty entries are filtered out
        /// before joining, so a missing name yields an empty string rather than null.
        /// </summary>
        public string WyszukiwanieFraza
        {
            get
            {
                List<string> wyszukiwane = new List<string>{ImieNazwiskoFirma};
                if (wyszukiwane.Any())
                {
	                return string.Join(" ", wyszukiwane.Where(x => !string.IsNullOrEmpty(x)).ToArray());
                }
	            return string.Empty;
            }
        }

        // do serializacji
        [XmlElement("PKPiRWiersze")]
        public ObservableSet<PKPiRWierszProxy> PKPiRWierszeSerializable
        {
            get
            {
                ObservableSet<PKPiRWierszProxy> wiersze = new ObservableSet<PKPiRWierszProxy>();

                // Throws if PKPiRWiersze is null, so the entity must always have a row set, even
                // an empty one.
                foreach (var item in PKPiRWiersze)
                {
                    PKPiRWierszProxy wiersz = new PKPiRWierszProxy(item);
                    wiersze.Add(wiersz);
                }

                return wiersze;
            }
        }
    }
}
