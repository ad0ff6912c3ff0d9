namespace EksportDrukow.Signatures
{
  using System.Collections.Generic;
  using Nordazo.XmlTools.Signatures;

  /// <summary>
  /// The signatures read from one signed XML document, handed to an export.
  /// </summary>
  public class DocumentSignatures
  {
    public DocumentKind DocumentKind { get; set; }
    public IEnumerable<XmlSignatureProperties> Signatures { get; set; }
  }
}
