/*
 * Top level of the init response: a reference number, a timestamp and a package signature that
 * leads through FileSignatureList and FileSignature to the header entries GetHederEntryValue
 * searches.
 */
using System.Collections.Generic;
using System.Linq;

namespace ElectronicFinancialStatements.KasApi.ApiFiles.InitResponse
{
  public class InitResponse
  {
    private string referenceNumber;
    private long timestamp;
    private PackageSignature packageSignature;

    public string ReferenceNumber
    {
      get => this.referenceNumber;
      set => this.referenceNumber = value;
    }

    public long Timestamp
    {
      get => this.timestamp;
      set => this.timestamp = value;
    }

    public PackageSignature PackageSignature
    {
      get => this.packageSignature;
      set => this.packageSignature = value;
    }

    /// <summary>
    /// Walks the chain step by step and returns null as soon as any link is null.
    /// </summary>
    public string GetHederEntryValue(string keyName)
    {
      FileSignatureList fileSignatureList = this.PackageSignature?.FileSignatureList;
      if (fileSignatureList == null)
        return null;
      FileSignature fileSignature = fileSignatureList.FileSignature;
      if (fileSignature == null)
        return null;
      List<HeaderEntry> headerEntry = fileSignature.HeaderEntry;
      if (headerEntry == null)
        return null;
      // The first matching entry wins: for entries with keys "a" and "b" and keyName "b", it
      // yields b's Value. If nothing matches, it yields null.
      return headerEntry.Where<HeaderEntry>(x => string.Compare(x.Key, keyName) == 0).Select<HeaderEntry, string>(x => x.Value).FirstOrDefault<string>();
    }
  }
}
