/*
 * Wraps an EWP entity so it can be bound to views, searched and serialized to XML. Most properties
 * pass straight through to the wrapped entity via the IEWP interface, while the revenue sums go
 * through the JPKHelper converter pair. Each constructor takes a new or given EWP and then builds
 * a list of row proxies from the entity's rows as they are at that moment. The UseInJPK_EWP flag
 * exists only in the proxy and raises PropertyChanged; XML output gets the rows from a freshly
 * built set of row proxies.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;
using BazaKontrahentowProject.Interfaces;
using Iesi.Collections.Generic;

namespace BazaKontrahentowProject.Proxy
{
    public class EWPProxy : MarshalByRefObject, IEWP, IWyszukiwanie, INotifyPropertyChanged
    {
        /// <summary>
        /// Selection state held only by the proxy and never written into EWP, so it is lost when a
        /// new proxy is built over the same entity.
        /// </summary>
        bool useInJPKEWP;
        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged(string nazwaWlasciwosci)
        {
            // The event is raised only when at least one handler is subscribed.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(nazwaWlasciwosci));
        }

        /// <summary>
        /// Snapshot filled only by the constructors, so rows added later or replaced through the
        /// EWPWiersze setter do not show up here.
        /// </summary>
        [XmlIgnore]
        public List<EWPWierszProxy> WierszeProxy { get; private set; }

        [XmlIgnore]
        public EWP EWP { get; private set; }

        public EWPProxy()
        {
            EWP = new EWP();
            WierszeProxyWypelnij();
        }

        public EWPProxy(EWP ewp)
        {
            EWP = ewp;
            WierszeProxyWypelnij();
        }

        /// <summary>
        /// Creates one EWPWierszProxy per row of EWP.EWPWiersze, replacing any earlier list.
        /// </summary>
        private void WierszeProxyWypelnij()
        {
            WierszeProxy = new List<EWPWierszProxy>();
            foreach (var w in EWP.EWPWiersze)
            {
                WierszeProxy.Add(new EWPWierszProxy(w));
            }
        }

        public int Id
        {
            // The cast makes every access go through the IEWP members of the entity.
            get { return ((IEWP)EWP).Id; }
            set { ((IEWP)EWP).Id = value; }
        }

		public string ImieNazwiskoFirma
        {
            get { return ((IEWP)EWP).ImieNazwiskoFirma; }
            set { ((IEWP)EWP).ImieNazwiskoFirma = value; }
        }

		public DateTime? DataOd
        {
            get { return ((IEWP)EWP).DataOd; }
            set { ((IEWP)EWP).DataOd = value; }
        }

		public DateTime? DataDo
        {
            get { return ((IEWP)EWP).DataDo; }
            set { ((IEWP)EWP).DataDo = value; }
        }

		public decimal? SumaPrzychodow20
        {
            // Reads and writes both use the JPKHelper converters with the same argument 2; every
            // SumaPrzychodow property and RazemPrzychody follows this pattern.
            get { return JPKHelper.ValueConverterGet(EWP.SumaPrzychodow20, 2); }
            set { EWP.SumaPrzychodow20 = JPKHelper.ValueConverterSet(value, 2); }
        }

		public decimal? SumaPrzychodow17
        {
            get { return JPKHelper.ValueConverterGet(EWP.SumaPrzychodow17, 2); }
            set { EWP.SumaPrzychodow17 = JPKHelper.ValueConverterSet(value, 2); }
        }

		public decimal? SumaPrzychodow12_5
        {
            get { return JPKHelper.ValueConverterGet(EWP.SumaPrzychodow12_5, 2); }
            set { EWP.SumaPrzychodow12_5 = JPKHelper.ValueConverterSet(value, 2); }
        }

		public decimal? SumaPrzychodow15
        {
            get { return JPKHelper.ValueConverterGet(EWP.SumaPrzychodow15, 2); }
            set { EWP.SumaPrzychodow15 = JPKHelper.ValueConverterSet(value, 2); }
        }

		public decimal? SumaPrzychodow10
        {
            get { return JPKHelper.ValueConverterGet(EWP.SumaPrzychodow10, 2); }
            set { EWP.SumaPrzychodow10 = JPKHelper.ValueConverterSet(value, 2); }
        }

		public decimal? SumaPrzychodow8_5
        {
            get { return JPKHelper.ValueConverterGet(EWP.SumaPrzychodow8_5, 2); }
            set { EWP.SumaPrzychodow8_5 = JPKHelper.ValueConverterSet(value, 2); }
        }

		public decimal? SumaPrzychodow5_5
        {
            get { return JPKHelper.ValueConverterGet(EWP.SumaPrzychodow5_5, 2); }
            set { EWP.SumaPrzychodow5_5 = JPKHelper.ValueConverterSet(value, 2); }
        }

		public decimal? SumaPrzychodow3
        {
            get { return JPKHelper.ValueConverterGet(EWP.SumaPrzychodow3, 2); }
            set { EWP.SumaPrzychodow3 = JPKHelper.ValueConverterSet(value, 2); }
        }

		public decimal? RazemPrzychody
        {
            // The total is stored exactly as it is set and is not worked out from the separate
            // sums here.
            get { return JPKHelper.ValueConverterGet(EWP.RazemPrzychody, 2); }
            set { EWP.RazemPrzychody = JPKHelper.ValueConverterSet(value, 2); }
        }

		public int LiczbaWierszy
        {
            get { return ((IEWP)EWP).LiczbaWierszy; }
            set { ((IEWP)EWP).LiczbaWierszy = value; }
        }

        /// <summary>
        /// Left out of XML; the event fires on every assignment, even when the value does not
        /// change.
        /// </summary>
        [XmlIgnore]
        public bool UseInJPK_EWP
        {
            get { return useInJPKEWP; }
            set
            {
                useInJPKEWP = value;
                NotifyPropertyChanged("UseInJPK_EWP");
            }
        }

        [XmlIgnore]
        public System.Collections.Generic.ISet<EWPWiersz> EWPWiersze
        {
            get { return ((IEWP)EWP).EWPWiersze; }
            set { ((IEWP)EWP).EWPWiersze = value; }
        }

        /// <summary>
        /// Has no setter and builds a new set on every read, so its row proxies are different
        /// objects from those in WierszeProxy.
        /// </summary>
        [XmlElement("EWPWiersze")]
        public ObservableSet<EWPWierszProxy> PKPiRWierszeSerializable
        {
            get
            {
                var tmp = new ObservableSet<EWPWierszProxy>();
                // Reads the entity's current rows, so unlike WierszeProxy this view follows
                // changes made after construction.
                foreach (var p in EWPWiersze)
                {
                    var pkpir = new EWPWierszProxy(p);
                    tmp.Add(pkpir);
                }
                return tmp;
            }
        }

        public string WyszukiwanieFraza
        {
            get
            {
                var tmp = new[]
                {
                    ImieNazwiskoFirma,
                };

                // The array always holds one element, so Any() is true and the join always runs; a
                // null or empty name is filtered out, which leaves an empty string.
                return tmp.Any() ? String.Join(" ", tmp.Where(x => !String.IsNullOrEmpty(x)).ToArray()) : String.Empty;
            }
        }
    }
}
