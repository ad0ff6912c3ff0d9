/*
 * Declares one address string that callers may both read and set.
 */
namespace PdfReportProject.Interfaces
{
    public interface IAddressResult
    {
        string Address { get; set; }
    }
}
