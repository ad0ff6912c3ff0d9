/*
 * Working address, preferred over the residence address whenever it is non-empty; Description is
 * its row label.
 */
using PdfReportProject.Interfaces;

namespace PdfReportProject
{
    public class WorkingAddressResult : AddressResult, IAddresWithDetailsResult
    {
        public string Description => "Adres stałego miejsca prowadzenia działalności albo adres miejsca zamieszkania w odniesieniu do osoby fizycznej:";
    }
}
