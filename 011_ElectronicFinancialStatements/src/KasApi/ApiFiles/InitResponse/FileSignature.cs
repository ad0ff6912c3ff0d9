/*
 * Plain holder for one signed file: file name, URL, method and a list of key/value header entries,
 * with no checks on any value.
 */
using System.Collections.Generic;

namespace ElectronicFinancialStatements.KasApi.ApiFiles.InitResponse
{
  public class FileSignature
  {
    private string fileName;
    private string url;
    private string method;
    private List<HeaderEntry> headerEntries;

    public string FileName
    {
      get => this.fileName;
      set => this.fileName = value;
    }

    public string URL
    {
      get => this.url;
      set => this.url = value;
    }

    public string Method
    {
      get => this.method;
      set => this.method = value;
    }

    /// <summary>
    /// May be null; InitResponse header lookups then return null.
    /// </summary>
    public List<HeaderEntry> HeaderEntry
    {
      get => this.headerEntries;
      set => this.headerEntries = value;
    }
  }
}
