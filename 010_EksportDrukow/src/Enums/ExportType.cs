namespace EksportDrukow.Enums
{
  /// <summary>
  /// What an export writes: the package's forms, or the UPO of a sent document.
  /// </summary>
  public enum ExportType
  {
    ExportPdf,
    ExportUpoPdf
  }
}
