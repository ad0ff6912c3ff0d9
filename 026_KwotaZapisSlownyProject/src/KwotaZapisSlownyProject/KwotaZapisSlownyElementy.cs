/*
 * Holds the parts GenerujElementy builds for one amount: the whole and fractional numbers in
 * words, the short xx/100 form, the currency names in matching forms, and the currency code.
 */
namespace KwotaZapisSlownyProject
{
  public class KwotaZapisSlownyElementy
  {
    public string GlownaCzescWaluty { get; set; }
    public string UlamkowaCzescWaluty { get; set; }
    public string UlamkowaCzescWalutySkrot { get; set; }
    public string NazwaWalutyGlownaCzesc { get; set; }
    public string NazwaWalutyUlamkowaCzesc { get; set; }
    public string NazwaWalutyGlownaCzescSkrot { get; set; }
    /// <summary>
    /// Every part starts empty, so a part that is never set reads as an empty string, not null.
    /// </summary>
    public KwotaZapisSlownyElementy()
    {
      GlownaCzescWaluty = string.Empty;
      UlamkowaCzescWaluty = string.Empty;
      UlamkowaCzescWalutySkrot = string.Empty;
      NazwaWalutyGlownaCzesc = string.Empty;
      NazwaWalutyUlamkowaCzesc = string.Empty;
      NazwaWalutyGlownaCzescSkrot = string.Empty;
    }
  }
}
