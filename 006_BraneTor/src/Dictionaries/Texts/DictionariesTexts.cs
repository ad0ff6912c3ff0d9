
/*
 * Supplies fixed Polish user-facing strings as static read-only properties.
 */
namespace BraneTor.Dictionaries.Texts
{
  public static class DictionariesTexts
  {
    public static string CzyZapisacZmiany { get { return "Czy zapisać zmiany?"; } }
    public static string ZapisDanych { get { return "Zapis danych"; } }
  }
}
