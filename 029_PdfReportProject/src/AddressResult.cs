/*
 * Holds a single address string and is the shared base of the working and residence address
 * results.
 */
using PdfReportProject.Interfaces;

namespace PdfReportProject
{
    public class AddressResult : IAddressResult
    {
        public string Address { get; set; }
    }
}
