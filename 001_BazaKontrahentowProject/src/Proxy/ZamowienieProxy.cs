/*
 * Wraps a Zamowienie entity and its Faktura behind IZamowienie and presents its rows as
 * ZamowienieWierszProxy objects. The constructors assign Zamowienie first, then set Faktura
 * through it, then build WierszeProxy from the entity's rows. WierszeProxy is filled once, while
 * ZamowienieWierszeSerializable builds a new set on each read for XML. Both wrap the same row
 * entities, so field edits reach the entity either way.
 */
using Iesi.Collections.Generic;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;
using BazaKontrahentowProject.Interfaces;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BazaKontrahentowProject.Proxy
{
    public class ZamowienieProxy : MarshalByRefObject, IZamowienie
    {
        /// <summary>
        /// Leaves Zamowienie and WierszeProxy null, so the forwarding members need an instance made
        /// by one of the other constructors.
        /// </summary>
        public ZamowienieProxy()
        {
        }

        public ZamowienieProxy(Faktura faktura)
        {
            // Zamowienie must be set before the next line, because the Faktura setter writes into
            // Zamowienie.
            Zamowienie = new Zamowienie(faktura);
            Faktura = faktura;
            WierszeProxyWypelnij();
        }

        public ZamowienieProxy(Zamowienie zamowienie, Faktura faktura)
        {
            Zamowienie = zamowienie;
            Faktura = faktura;
            WierszeProxyWypelnij();
        }

        [XmlIgnore]
        public Zamowienie Zamowienie { get; private set; }

        [XmlIgnore]
        public Faktura Faktura { get => ((IZamowienie)Zamowienie).Faktura; set => ((IZamowienie)Zamowienie).Faktura = value; }
        public string ZamNrFaktury { get => ((IZamowienie)Zamowienie).ZamNrFaktury; set => ((IZamowienie)Zamowienie).ZamNrFaktury = value; }
        public decimal? ZamWartosc { get => JPKHelper.ValueConverterGet(Zamowienie.ZamWartosc, 2); set => Zamowienie.ZamWartosc = JPKHelper.ValueConverterSet(value, 2); }
        [XmlIgnore]
        public ISet<ZamowienieWiersz> ZamowienieWiersze { get => ((IZamowienie)Zamowienie).ZamowienieWiersze; set => ((IZamowienie)Zamowienie).ZamowienieWiersze = value; }
        [XmlElement("ZamowienieWiersze")]
        public ObservableSet<ZamowienieWierszProxy> ZamowienieWierszeSerializable
        {
            get
            {
                // Builds a new set of new wrappers on each read, so adding or removing items in
                // the returned set does not change ZamowienieWiersze.
                ObservableSet<ZamowienieWierszProxy> zamowieniaWierszeProxy = new ObservableSet<ZamowienieWierszProxy>();
                foreach (ZamowienieWiersz zw in ZamowienieWiersze)
                {
                    ZamowienieWierszProxy zwp = new ZamowienieWierszProxy(zw);
                    zamowieniaWierszeProxy.Add(zwp);
                }
                return zamowieniaWierszeProxy;
            }
        }

        [XmlIgnore]
        public List<ZamowienieWierszProxy> WierszeProxy { get; private set; }

        private void WierszeProxyWypelnij()
        {
            // Takes a snapshot of the rows at call time, so rows added to
            // Zamowienie.ZamowienieWiersze later are missing until this runs again.
            WierszeProxy = new List<ZamowienieWierszProxy>();
            foreach (ZamowienieWiersz zw in Zamowienie.ZamowienieWiersze)
            {
                WierszeProxy.Add(new ZamowienieWierszProxy(zw));
            }
        }
    }
}
