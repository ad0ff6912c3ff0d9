using PdfReportProject.Interfaces;

namespace PdfReportProject
{
    /// <summary>
    /// The address description used whenever a working address is present.
    /// </summary>
    public class WorkingAddressResult : AddressResult, IAddresWithDetailsResult
    {
        public string Description => "Adres siedziby – w przypadku podmiotu niebędącego osobą fizyczną:";
    }
}
