/*
 * Extends PotwierdzenieUpo with plain auto-properties and declares IEdeklaracjeUpo, so one object
 * carries both the base data and these extra fields wherever that interface is expected. No
 * property validates or derives anything, so every value, including the dates kept as text, reads
 * back exactly as it was assigned.
 */
namespace DostawcaDrukowProject.Potwierdzenie
{
  public class PotwierdzenieCustom6 : PotwierdzenieUpo, DostawcaDrukowProject.Calculations.Interfaces.IEdeklaracjeUpo
  {
    public string NIP1
    {
      get;
      set;
    }

    public string PESEL1
    {
      get;
      set;
    }

    public string NumerIdentyfikacyjny
    {
      get;
      set;
    }

    public string NIP2
    {
      get;
      set;
    }

    public string PESEL2
    {
      get;
      set;
    }

    public string NazwaUrzeduSkarbowego
    {
      get;
      set;
    }

    public string DataWygenerowaniaDokumentuTekst
    {
      get;
      set;
    }

    public string DataWplynieciaTekst
    {
      get;
      set;
    }

    public string RokCD
    {
      get;
      set;
    }

    public string MiesiacCD
    {
      get;
      set;
    }

    public string RokCE
    {
      get;
      set;
    }

    public string MiesiacCE
    {
      get;
      set;
    }

    public string KwartalCD
    {
      get;
      set;
    }

    /// <summary>
    /// Unlike the other properties here, this is a signed byte rather than text, so only whole
    /// numbers from -128 to 127 can be stored.
    /// </summary>
    public sbyte CelZlozenia
    {
      get;
      set;
    }

    public string OkresInny
    {
      get;
      set;
    }

  }
}
