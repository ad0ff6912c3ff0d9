/*
 * Wraps a PKPiRSpisZNatury entity behind IPKPiRSpisZNatury as a MarshalByRefObject, so code in
 * another AppDomain reaches it by reference. Every property reads and writes straight through to
 * the wrapped entity, and the decimal value also passes through JPKHelper's converter pair.
 */
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Interfaces;
using System;

namespace BazaKontrahentowProject.Proxy
{
    public class PKPiRSpisZNaturyProxy : MarshalByRefObject, IPKPiRSpisZNatury
    {
        /// <summary>
        /// Creates an empty entity, so a proxy built without arguments, as XmlSerializer does, has
        /// a target to forward to.
        /// </summary>
        public PKPiRSpisZNaturyProxy()
        {
            this.PKPiRSpisZNatury = new PKPiRSpisZNatury();
        }

        public PKPiRSpisZNaturyProxy(PKPiRSpisZNatury pkpirSpisZNatury)
        {
            this.PKPiRSpisZNatury = pkpirSpisZNatury;
        }

        /// <summary>
        /// XmlIgnore keeps the entity itself out of XML output, so only the forwarded properties
        /// are serialized.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public PKPiRSpisZNatury PKPiRSpisZNatury { get; private set; }
        public DateTime? DataSpisuZNatWCiaguRokuPod { get => ((IPKPiRSpisZNatury)PKPiRSpisZNatury).DataSpisuZNatWCiaguRokuPod; set => ((IPKPiRSpisZNatury)PKPiRSpisZNatury).DataSpisuZNatWCiaguRokuPod = value; }
        public int Id { get => ((IPKPiRSpisZNatury)PKPiRSpisZNatury).Id; set => ((IPKPiRSpisZNatury)PKPiRSpisZNatury).Id = value; }
        /// <summary>
        /// Bypasses the interface and runs the value through JPKHelper's getter and setter
        /// converters with argument 2, in both directions.
        /// </summary>
        public decimal? WartoscSpisuZNatWCiaguRokuPod { get => Entities.Helpers.JPKHelper.ValueConverterGet(PKPiRSpisZNatury.WartoscSpisuZNatWCiaguRokuPod, 2); set => PKPiRSpisZNatury.WartoscSpisuZNatWCiaguRokuPod = Entities.Helpers.JPKHelper.ValueConverterSet(value, 2); }
        public string LP { get => ((IPKPiRSpisZNatury)PKPiRSpisZNatury).LP; set => ((IPKPiRSpisZNatury)PKPiRSpisZNatury).LP = value; }
    }
}
