/*
 * One key/value header pair; InitResponse matches Key with a case-sensitive, culture-aware
 * string.Compare.
 */
namespace ElectronicFinancialStatements.KasApi.ApiFiles.InitResponse
{
  public class HeaderEntry
  {
    private string key;
    private string value;

    public string Key
    {
      get => this.key;
      set => this.key = value;
    }

    public string Value
    {
      get => this.value;
      set => this.value = value;
    }
  }
}
