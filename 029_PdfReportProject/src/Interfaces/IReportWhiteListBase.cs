using Aspose.Pdf;
using Nordazo.DateTimeProvider;
using NordazoStatusOperacji;
using PdfReportProject.MetaData;

namespace PdfReportProject.Interfaces
{
    /// <summary>
    /// Gives the data source for building a VAT status report.
    /// </summary>
    public interface IReportWhiteListBase
    {
        DataForGeneratingVatStatusReport DataForGeneratingVatStatusReport { get; }
    }
}
