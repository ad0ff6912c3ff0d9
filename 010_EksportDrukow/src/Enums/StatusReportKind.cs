namespace EksportDrukow.Enums
{
  /// <summary>
  /// The white-list report that the contractor window prints: the subject's VAT status, or its bank
  /// account's status.
  /// </summary>
  public enum StatusReportKind
  {
    Subject,
    SubjectAccount
  }
}
