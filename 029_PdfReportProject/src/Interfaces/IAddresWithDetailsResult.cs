/*
 * Adds a read-only description to the settable address of an address result.
 */
namespace PdfReportProject.Interfaces
{
    public interface IAddresWithDetailsResult : IAddressResult
    {
        string Description { get; }
    }
}
