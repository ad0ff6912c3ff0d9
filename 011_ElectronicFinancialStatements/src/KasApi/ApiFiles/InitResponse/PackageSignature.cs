/*
 * Names a signed package and holds its FileSignatureList; a null list makes InitResponse header
 * lookups return null.
 */
namespace ElectronicFinancialStatements.KasApi.ApiFiles.InitResponse
{
  public class PackageSignature
  {
    private string packageName;
    private FileSignatureList fileSignatureList;

    public string PackageName
    {
      get => this.packageName;
      set => this.packageName = value;
    }

    public FileSignatureList FileSignatureList
    {
      get => this.fileSignatureList;
      set => this.fileSignatureList = value;
    }
  }
}
