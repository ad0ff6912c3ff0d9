/*
 * Residence address returned when no working address exists; Description is its row label.
 */
using PdfReportProject.Interfaces;

namespace PdfReportProject
{
    public class ResidenceAddressResult : AddressResult, IAddresWithDetailsResult
    {
        public string Description => "Adres siedziby – w przypadku podmiotu niebędącego osobą fizyczną:";
    }
}
