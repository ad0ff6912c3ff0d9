/*
 * Exposes, read-only, the data object a report implementation draws its content from.
 */
namespace PdfReportProject.Interfaces
{
    public interface IReportWhiteListBase
    {
        DataForGeneratingVatStatusReport DataForGeneratingVatStatusReport { get; }
    }
}
