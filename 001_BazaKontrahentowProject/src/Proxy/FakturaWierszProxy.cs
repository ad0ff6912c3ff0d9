/*
 * Wraps a FakturaWiersz entity in a MarshalByRefObject that implements IFakturaWiersz, so callers
 * in another application domain use it by reference while every property reads and writes the one
 * wrapped entity. The text properties, Id and Faktura pass straight through the IFakturaWiersz
 * view of the entity. The decimal properties instead go through JPKHelper.ValueConverterGet and
 * ValueConverterSet in both directions, passing 6 for IloscTowarow and 2 for the rest. XmlIgnore
 * keeps the entity and its Faktura link out of XML output.
 */
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;
using BazaKontrahentowProject.Interfaces;
using System;
using System.Xml.Serialization;

namespace BazaKontrahentowProject.Proxy
{
    public class FakturaWierszProxy : MarshalByRefObject, IFakturaWiersz
    {
        /// <summary>
        /// Held for the proxy's whole life; the private setter means only the constructors choose
        /// it, and XmlIgnore stops XmlSerializer from writing the entity itself next to the proxied
        /// properties.
        /// </summary>
        [XmlIgnore]
        public FakturaWiersz FakturaWiersz { get; private set; }

        /// <summary>
        /// XmlSerializer needs a parameterless constructor; this one starts from a new
        /// FakturaWiersz so every property has an entity to write into.
        /// </summary>
        public FakturaWierszProxy()
        {
            FakturaWiersz = new FakturaWiersz();
        }

        /// <summary>
        /// Stores the given entity without checks; a null argument is kept as is, and the first
        /// property access then throws NullReferenceException.
        /// </summary>
        public FakturaWierszProxy(FakturaWiersz fakturaWiersz)
        {
            FakturaWiersz = fakturaWiersz;
        }

        public string NrFaktury
        {
            get
            {
                // The cast routes the read through the entity's IFakturaWiersz implementation,
                // which also reaches explicitly implemented members; the setter below uses the
                // same cast.
                return ((IFakturaWiersz)FakturaWiersz).NrFaktury;
            }
            set
            {
                ((IFakturaWiersz)FakturaWiersz).NrFaktury = value;
            }
        }

        public string NazwaTowaruUslugi
        {
            get
            {
                return ((IFakturaWiersz)FakturaWiersz).NazwaTowaruUslugi;
            }
            set
            {
                ((IFakturaWiersz)FakturaWiersz).NazwaTowaruUslugi = value;
            }
        }

        public string MiaraTowarow
        {
            get
            {
                return ((IFakturaWiersz)FakturaWiersz).MiaraTowarow;
            }
            set
            {
                ((IFakturaWiersz)FakturaWiersz).MiaraTowarow = value;
            }
        }

        public decimal? IloscTowarow
        {
            get
            {
                // Unlike the text properties, this uses the entity member directly and passes 6 to
                // the helper in both directions, while every other decimal property below passes
                // 2.
                return JPKHelper.ValueConverterGet(FakturaWiersz.IloscTowarow, 6);
            }
            set
            {
                FakturaWiersz.IloscTowarow = JPKHelper.ValueConverterSet(value, 6);
            }
        }

        public decimal? CenaJednostkowaNetto
        {
            get
            {
                return JPKHelper.ValueConverterGet(FakturaWiersz.CenaJednostkowaNetto, 2);
            }
            set
            {
                FakturaWiersz.CenaJednostkowaNetto = JPKHelper.ValueConverterSet(value, 2);
            }
        }

        public decimal? CenaJednostkowaBrutto
        {
            get
            {
                return JPKHelper.ValueConverterGet(FakturaWiersz.CenaJednostkowaBrutto, 2);
            }
            set
            {
                FakturaWiersz.CenaJednostkowaBrutto = JPKHelper.ValueConverterSet(value, 2);
            }
        }

        public decimal? KwotaZnizek
        {
            get
            {
                return JPKHelper.ValueConverterGet(FakturaWiersz.KwotaZnizek, 2);
            }
            set
            {
                FakturaWiersz.KwotaZnizek = JPKHelper.ValueConverterSet(value, 2);
            }
        }

        public decimal? WartoscSprzedazyNetto
        {
            get
            {
                return JPKHelper.ValueConverterGet(FakturaWiersz.WartoscSprzedazyNetto, 2);
            }
            set
            {
                FakturaWiersz.WartoscSprzedazyNetto = JPKHelper.ValueConverterSet(value, 2);
            }
        }

        public decimal? WartoscSprzedazyBrutto
        {
            get
            {
                return JPKHelper.ValueConverterGet(FakturaWiersz.WartoscSprzedazyBrutto, 2);
            }
            set
            {
                FakturaWiersz.WartoscSprzedazyBrutto = JPKHelper.ValueConverterSet(value, 2);
            }
        }
        public string StawkaPodatku
        {
            get
            {
                return ((IFakturaWiersz)FakturaWiersz).StawkaPodatku;
            }
            set
            {
                ((IFakturaWiersz)FakturaWiersz).StawkaPodatku = value;
            }
        }

        /// <summary>
        /// Ignored by XmlSerializer, so the linked Faktura is not written when this row is
        /// serialized.
        /// </summary>
        [XmlIgnore]
        public Faktura Faktura
        {
            get
            {
                return ((IFakturaWiersz)FakturaWiersz).Faktura;
            }
            set
            {
                ((IFakturaWiersz)FakturaWiersz).Faktura = value;
            }
        }

        public int Id
        {
            get
            {
                return ((IFakturaWiersz)FakturaWiersz).Id;
            }
            set
            {
                ((IFakturaWiersz)FakturaWiersz).Id = value;
            }
        }
    }
}
