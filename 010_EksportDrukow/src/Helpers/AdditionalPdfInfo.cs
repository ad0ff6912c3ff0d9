/*
 * Immutable pair of a generated PDF's path and whether that file should be removed, with both
 * values fixed at construction.
 */
namespace EksportDrukow.Helpers
{

  public class AdditionalPdfInfo
  {

  public AdditionalPdfInfo(string filePath, bool shouldBeRemoved)
  {
    this.FilePath = filePath;
    this.ShouldBeRemoved = shouldBeRemoved;
  }
  public bool ShouldBeRemoved { get; private set; }
  public string FilePath { get; private set; }
  }

}
