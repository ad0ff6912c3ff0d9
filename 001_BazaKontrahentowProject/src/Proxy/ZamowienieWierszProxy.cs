/*
 * Forwards each IZamowienieWiersz member to one wrapped ZamowienieWiersz entity, so an order row
 * can be passed by reference across AppDomains and serialized to XML without exposing the entity
 * itself. Text fields pass straight through, and decimal fields go through JPKHelper's converter
 * pair.
 */
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;
using BazaKontrahentowProject.Interfaces;
using System;
using System.Xml.Serialization;

namespace BazaKontrahentowProject.Proxy
{
    public class ZamowienieWierszProxy : MarshalByRefObject, IZamowienieWiersz
    {
        [XmlIgnore]
        public ZamowienieWiersz ZamowienieWiersz { get; private set; }

        /// <summary>
        /// Creates an empty entity, so a proxy built without arguments still has a target for its
        /// setters.
        /// </summary>
        public ZamowienieWierszProxy()
        {
            ZamowienieWiersz = new ZamowienieWiersz();
        }

        /// <summary>
        /// ZamowienieProxy uses this constructor to wrap each existing row of an order.
        /// </summary>
        public ZamowienieWierszProxy(ZamowienieWiersz zamowienieWiersz)
        {
            ZamowienieWiersz = zamowienieWiersz;
        }

        public string ZamNazwaTowaruUslugi { get => ((IZamowienieWiersz)ZamowienieWiersz).ZamNazwaTowaruUslugi; set => ((IZamowienieWiersz)ZamowienieWiersz).ZamNazwaTowaruUslugi = value; }
        public string ZamMiaraTowarow { get => ((IZamowienieWiersz)ZamowienieWiersz).ZamMiaraTowarow; set => ((IZamowienieWiersz)ZamowienieWiersz).ZamMiaraTowarow = value; }
        /// <summary>
        /// Quantity is the only field here that passes argument 6 to the converters, while the
        /// price, net value and tax amount below pass 2.
        /// </summary>
        public decimal? ZamIloscTowarow { get => JPKHelper.ValueConverterGet(ZamowienieWiersz.ZamIloscTowarow, 6); set => ZamowienieWiersz.ZamIloscTowarow = JPKHelper.ValueConverterSet(value, 6); }
        public decimal? ZamCenaJednostkowaNetto { get => JPKHelper.ValueConverterGet(ZamowienieWiersz.ZamCenaJednostkowaNetto, 2); set => ZamowienieWiersz.ZamCenaJednostkowaNetto = JPKHelper.ValueConverterSet(value, 2); }
        public decimal? ZamWartoscSprzedazyNetto { get => JPKHelper.ValueConverterGet(ZamowienieWiersz.ZamWartoscSprzedazyNetto, 2); set => ZamowienieWiersz.ZamWartoscSprzedazyNetto = JPKHelper.ValueConverterSet(value, 2); }
        public decimal? ZamKwotaPodatku { get => JPKHelper.ValueConverterGet(ZamowienieWiersz.ZamKwotaPodatku, 2); set => ZamowienieWiersz.ZamKwotaPodatku = JPKHelper.ValueConverterSet(value, 2); }
        public string ZamStawkaPodatku { get => ((IZamowienieWiersz)ZamowienieWiersz).ZamStawkaPodatku; set => ((IZamowienieWiersz)ZamowienieWiersz).ZamStawkaPodatku = value; }
    }
}
