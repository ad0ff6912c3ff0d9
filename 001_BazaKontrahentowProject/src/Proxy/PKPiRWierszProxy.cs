/*
 * Exposes one PKPiRWiersz entity through IPKPiRWiersz for remoting and XML serialization, and
 * keeps no state of its own because every property forwards to the wrapped entity. Text, date and
 * id members go through the entity's IPKPiRWiersz implementation. Every decimal amount is read
 * with JPKHelper.ValueConverterGet and written with ValueConverterSet, both with argument 2, so
 * the entity stores whatever ValueConverterSet returns. The parent PKPiR and the entity object are
 * left out of XML.
 */
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;
using BazaKontrahentowProject.Interfaces;
using System;
using System.Xml.Serialization;

namespace BazaKontrahentowProject.Proxy
{
    public class PKPiRWierszProxy : MarshalByRefObject, IPKPiRWiersz
    {
        /// <summary>
        /// Stores the given entity as the forwarding target without a null check, so a null
        /// argument only shows up as a NullReferenceException on the first property access.
        /// </summary>
        public PKPiRWierszProxy(PKPiRWiersz pkpirWiersz)
        {
            this.PKPiRWiersz = pkpirWiersz;
        }

        /// <summary>
        /// Starts with a fresh entity, so a proxy created without arguments, as XmlSerializer does,
        /// can receive property values.
        /// </summary>
        public PKPiRWierszProxy()
        {
            this.PKPiRWiersz = new PKPiRWiersz();
        }

        [XmlIgnore]
        public PKPiRWiersz PKPiRWiersz { get; private set; }
        /// <summary>
        /// The cast sends access through the entity's IPKPiRWiersz members, which works whether the
        /// entity implements them implicitly or explicitly.
        /// </summary>
        public int Id { get => ((IPKPiRWiersz)PKPiRWiersz).Id; set => ((IPKPiRWiersz)PKPiRWiersz).Id = value; }
        public string LP { get => ((IPKPiRWiersz)PKPiRWiersz).LP; set => ((IPKPiRWiersz)PKPiRWiersz).LP = value; }
        public DateTime? DataZdarzeniaGosp { get => ((IPKPiRWiersz)PKPiRWiersz).DataZdarzeniaGosp; set => ((IPKPiRWiersz)PKPiRWiersz).DataZdarzeniaGosp = value; }
        public string NrDowoduKsiegowego { get => ((IPKPiRWiersz)PKPiRWiersz).NrDowoduKsiegowego; set => ((IPKPiRWiersz)PKPiRWiersz).NrDowoduKsiegowego = value; }
        public string KontrahentImieINazwiskoFirma { get => ((IPKPiRWiersz)PKPiRWiersz).KontrahentImieINazwiskoFirma; set => ((IPKPiRWiersz)PKPiRWiersz).KontrahentImieINazwiskoFirma = value; }
        public string KontrahentAdres { get => ((IPKPiRWiersz)PKPiRWiersz).KontrahentAdres; set => ((IPKPiRWiersz)PKPiRWiersz).KontrahentAdres = value; }
        public string OpisZdarzeniaGospodarczego { get => ((IPKPiRWiersz)PKPiRWiersz).OpisZdarzeniaGospodarczego; set => ((IPKPiRWiersz)PKPiRWiersz).OpisZdarzeniaGospodarczego = value; }
        /// <summary>
        /// Amount columns skip the interface: the getter returns ValueConverterGet of the stored
        /// value and the setter stores ValueConverterSet of the incoming one. The same pattern
        /// repeats for each decimal column below, including KosztyBadRozwWartosc.
        /// </summary>
        public decimal? PrzychodSprzedaneTowaryUslugi { get => JPKHelper.ValueConverterGet(PKPiRWiersz.PrzychodSprzedaneTowaryUslugi, 2); set => PKPiRWiersz.PrzychodSprzedaneTowaryUslugi = JPKHelper.ValueConverterSet(value, 2); }
        public decimal? PrzychodPozostale { get => JPKHelper.ValueConverterGet(PKPiRWiersz.PrzychodPozostale, 2); set => PKPiRWiersz.PrzychodPozostale = JPKHelper.ValueConverterSet(value, 2); }
        public decimal? PrzychodRazem { get => JPKHelper.ValueConverterGet(PKPiRWiersz.PrzychodRazem, 2); set => PKPiRWiersz.PrzychodRazem = JPKHelper.ValueConverterSet(value, 2); }
        public decimal? ZakupTowarow { get => JPKHelper.ValueConverterGet(PKPiRWiersz.ZakupTowarow, 2); set => PKPiRWiersz.ZakupTowarow = JPKHelper.ValueConverterSet(value, 2); }
        public decimal? KosztyUboczneZakupu { get => JPKHelper.ValueConverterGet(PKPiRWiersz.KosztyUboczneZakupu, 2); set => PKPiRWiersz.KosztyUboczneZakupu = JPKHelper.ValueConverterSet(value, 2); }
        public decimal? WydatkiGotowkaINatura { get => JPKHelper.ValueConverterGet(PKPiRWiersz.WydatkiGotowkaINatura, 2); set => PKPiRWiersz.WydatkiGotowkaINatura = JPKHelper.ValueConverterSet(value, 2); }
        public decimal? WydatkiPozostale { get => JPKHelper.ValueConverterGet(PKPiRWiersz.WydatkiPozostale, 2); set => PKPiRWiersz.WydatkiPozostale = JPKHelper.ValueConverterSet(value, 2); }
        public decimal? WydatkiRazem { get => JPKHelper.ValueConverterGet(PKPiRWiersz.WydatkiRazem, 2); set => PKPiRWiersz.WydatkiRazem = JPKHelper.ValueConverterSet(value, 2); }
        public decimal? WydatkiPoleWolne { get => JPKHelper.ValueConverterGet(PKPiRWiersz.WydatkiPoleWolne, 2); set => PKPiRWiersz.WydatkiPoleWolne = JPKHelper.ValueConverterSet(value, 2); }
        public string Uwagi { get => ((IPKPiRWiersz)PKPiRWiersz).Uwagi; set => ((IPKPiRWiersz)PKPiRWiersz).Uwagi = value; }
        /// <summary>
        /// Excluded from XML, so serializing a row does not pull in its parent book, though the
        /// reference stays readable and writable through the proxy.
        /// </summary>
        [XmlIgnore]
        public PKPiR PKPiR { get => ((IPKPiRWiersz)PKPiRWiersz).PKPiR; set => ((IPKPiRWiersz)PKPiRWiersz).PKPiR = value; }
        public string KosztyBadRozwOpis { get => ((IPKPiRWiersz)PKPiRWiersz).KosztyBadRozwOpis; set => ((IPKPiRWiersz)PKPiRWiersz).KosztyBadRozwOpis = value; }
        public decimal? KosztyBadRozwWartosc { get => JPKHelper.ValueConverterGet(PKPiRWiersz.KosztyBadRozwWartosc, 2); set => PKPiRWiersz.KosztyBadRozwWartosc = JPKHelper.ValueConverterSet(value, 2); }
    }
}
