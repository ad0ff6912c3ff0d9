/*
 * Wraps a single FileSignature, linking PackageSignature to one file's header entries.
 */
namespace ElectronicFinancialStatements.KasApi.ApiFiles.InitResponse
{
  public class FileSignatureList
  {
    private FileSignature fileSignature;

    public FileSignature FileSignature
    {
      get => this.fileSignature;
      set => this.fileSignature = value;
    }
  }
}
