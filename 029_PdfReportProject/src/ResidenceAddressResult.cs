using PdfReportProject.Interfaces;

namespace PdfReportProject
{
    /// <summary>
    /// The address description used when only the residence address is known.
    /// </summary>
    public class ResidenceAddressResult : AddressResult, IAddresWithDetailsResult
    {
        public string Description => "Adres stałego miejsca prowadzenia działalności albo adres miejsca zamieszkania w odniesieniu do osoby fizycznej:";
    }
}
