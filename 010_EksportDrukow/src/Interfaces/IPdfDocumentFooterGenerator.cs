/*
 * Contract for adding the given footer text to an Aspose.Pdf Document.
 */
namespace EksportDrukow.Interfaces
{
  using Aspose.Pdf;

  public interface IPdfDocumentFooterGenerator
  {
    void PdfDocumentAddFooter(Document document, string footerText);
  }
}
