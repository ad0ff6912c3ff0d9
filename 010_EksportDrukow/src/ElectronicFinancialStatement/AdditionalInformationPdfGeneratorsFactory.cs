/*
 * Picks the generator for additional-information PDFs: a financial statement gets one built on the
 * supplied converter, and anything else gets a generator that produces nothing.
 */
namespace EksportDrukow.ElectronicFinancialStatement
{
  using Nordazo.PdfConverter;

  public class AdditionalInformationPdfGeneratorsFactory
  {

  public IAdditionalInformationPdfGenerator GetGenerator(bool isFinancialStatement, PdfConverter pdfConverter)
  {
    if (isFinancialStatement)
    {
      return new FinancialStatementPdfGenerator(pdfConverter);
    }
    else
    {
      return new EmptyAdditionalInformationPdfGenerator();
    }
  }
  }

}
