/*
 * Exposes an EWPWiersz entity through the IEWPWiersz interface by wrapping one instance and
 * forwarding every property read and write to it. Deriving from MarshalByRefObject lets callers in
 * another application domain reach the wrapper by reference. The amount properties pass through
 * JPKHelper converters, while the rest forward unchanged.
 */
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;
using BazaKontrahentowProject.Interfaces;
using System;
using System.Xml.Serialization;

namespace BazaKontrahentowProject.Proxy
{
  public class EWPWierszProxy : MarshalByRefObject, IEWPWiersz
  {
    /// <summary>
    /// Creates a fresh EWPWiersz, so a proxy built this way always has a non-null wrapped entity.
    /// </summary>
    public EWPWierszProxy()
    {
      EWPWiersz = new EWPWiersz();
    }

    /// <summary>
    /// Keeps the given instance itself, so writes through the proxy change the caller's object.
    /// Passing null makes every property accessor throw NullReferenceException.
    /// </summary>
    public EWPWierszProxy(EWPWiersz ewpWiersz)
    {
      EWPWiersz = ewpWiersz;
    }

    public int Id
    {
      get
      {
        // The cast routes each access through the IEWPWiersz implementation of EWPWiersz, which
        // also reaches members that EWPWiersz implements explicitly.
        return ((IEWPWiersz)EWPWiersz).Id;
      }
      set
      {
        ((IEWPWiersz)EWPWiersz).Id = value;
      }
    }

    public string LP
    {
      get
      {
        return ((IEWPWiersz)EWPWiersz).LP;
      }
      set
      {
        ((IEWPWiersz)EWPWiersz).LP = value;
      }
    }

    public string NrDowoduKsiegowego
    {
      get
      {
        return ((IEWPWiersz)EWPWiersz).NrDowoduKsiegowego;
      }
      set
      {
        ((IEWPWiersz)EWPWiersz).NrDowoduKsiegowego = value;
      }
    }

    public DateTime? DataUzyskaniaPrzychodu
    {
      get
      {
        return ((IEWPWiersz)EWPWiersz).DataUzyskaniaPrzychodu;
      }
      set
      {
        ((IEWPWiersz)EWPWiersz).DataUzyskaniaPrzychodu = value;
      }
    }

    public DateTime? DataWpisu
    {
      get
      {
        return ((IEWPWiersz)EWPWiersz).DataWpisu;
      }
      set
      {
        ((IEWPWiersz)EWPWiersz).DataWpisu = value;
      }
    }

    /// <summary>
    /// Left out of XML serialization, so the parent EWP is not written when the proxy is
    /// serialized.
    /// </summary>
    [XmlIgnore]
    public EWP EWP
    {
      get
      {
        return ((IEWPWiersz)EWPWiersz).EWP;
      }
      set
      {
        ((IEWPWiersz)EWPWiersz).EWP = value;
      }
    }

    /// <summary>
    /// Only the constructors assign this, so the wrapped entity is fixed for the proxy's lifetime.
    /// It is also kept out of XML, so only the flattened properties are serialized.
    /// </summary>
    [XmlIgnore]
    public EWPWiersz EWPWiersz { get; private set; }

    /// <summary>
    /// Unlike the plain properties, each amount goes through JPKHelper.ValueConverterGet on read
    /// and ValueConverterSet on write, both called with the argument 2.
    /// </summary>
    public decimal? KwotaPrzychodu20 { get { return JPKHelper.ValueConverterGet(EWPWiersz.KwotaPrzychodu20, 2); } set { EWPWiersz.KwotaPrzychodu20 = JPKHelper.ValueConverterSet(value, 2); } }

    public decimal? KwotaPrzychodu17 { get { return JPKHelper.ValueConverterGet(EWPWiersz.KwotaPrzychodu17, 2); } set { EWPWiersz.KwotaPrzychodu17 = JPKHelper.ValueConverterSet(value, 2); } }

    public decimal? KwotaPrzychodu15 { get { return JPKHelper.ValueConverterGet(EWPWiersz.KwotaPrzychodu15, 2); } set { EWPWiersz.KwotaPrzychodu15 = JPKHelper.ValueConverterSet(value, 2); } }

    public decimal? KwotaPrzychodu12_5 { get { return JPKHelper.ValueConverterGet(EWPWiersz.KwotaPrzychodu12_5, 2); } set { EWPWiersz.KwotaPrzychodu12_5 = JPKHelper.ValueConverterSet(value, 2); } }

    public decimal? KwotaPrzychodu10 { get { return JPKHelper.ValueConverterGet(EWPWiersz.KwotaPrzychodu10, 2); } set { EWPWiersz.KwotaPrzychodu10 = JPKHelper.ValueConverterSet(value, 2); } }

    public decimal? KwotaPrzychodu8_5 { get { return JPKHelper.ValueConverterGet(EWPWiersz.KwotaPrzychodu8_5, 2); } set { EWPWiersz.KwotaPrzychodu8_5 = JPKHelper.ValueConverterSet(value, 2); } }

    public decimal? KwotaPrzychodu5_5 { get { return JPKHelper.ValueConverterGet(EWPWiersz.KwotaPrzychodu5_5, 2); } set { EWPWiersz.KwotaPrzychodu5_5 = JPKHelper.ValueConverterSet(value, 2); } }

    public decimal? KwotaPrzychodu3 { get { return JPKHelper.ValueConverterGet(EWPWiersz.KwotaPrzychodu3, 2); } set { EWPWiersz.KwotaPrzychodu3 = JPKHelper.ValueConverterSet(value, 2); } }

    /// <summary>
    /// The total follows the same conversion as the per-rate amounts. Setting it does not recompute
    /// or check it against them.
    /// </summary>
    public decimal? OgolemPrzychody { get { return JPKHelper.ValueConverterGet(EWPWiersz.OgolemPrzychody, 2); } set { EWPWiersz.OgolemPrzychody = JPKHelper.ValueConverterSet(value, 2); } }

    public DateTime? Uwagi
    {
      get
      {
        return ((IEWPWiersz)EWPWiersz).Uwagi;
      }
      set
      {
        ((IEWPWiersz)EWPWiersz).Uwagi = value;
      }
    }

    /// <summary>
    /// Forwards to the entity unchanged, like Uwagi above it.
    /// </summary>
    public string UwagiTekst
    {
      get
      {
        return ((IEWPWiersz)EWPWiersz).UwagiTekst;
      }
      set
      {
        ((IEWPWiersz)EWPWiersz).UwagiTekst = value;
      }
    }
  }
}
