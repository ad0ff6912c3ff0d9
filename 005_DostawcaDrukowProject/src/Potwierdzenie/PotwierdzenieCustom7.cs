/*
 * Adds to PotwierdzenieV7.Potwierdzenie the same text properties as PotwierdzenieCustom6, without
 * CelZlozenia, and declares IEdeklaracjeUpo. Values are stored unchecked.
 */
namespace DostawcaDrukowProject.Potwierdzenie
{
  public class PotwierdzenieCustom7 : PotwierdzenieV7.Potwierdzenie, DostawcaDrukowProject.Calculations.Interfaces.IEdeklaracjeUpo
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

    /// <summary>
    /// Held as a string, so no date parsing or format check happens when it is set; an unparseable
    /// value is kept as given.
    /// </summary>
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

    public string OkresInny
    {
      get;
      set;
    }

    /// <summary>
    /// Does nothing itself; the base class's parameterless constructor runs first, and every added
    /// property starts as null until assigned.
    /// </summary>
    public PotwierdzenieCustom7()
    {
    }

  }
}
