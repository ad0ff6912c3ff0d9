namespace EksportDrukow.Signatures
{
  /// <summary>
  /// The signed document whose signatures an export lists: the financial statement, or the last
  /// declaration sent with it.
  /// </summary>
  public enum DocumentKind
  {
    Finstat,
    LastDeclaration
  }
}
