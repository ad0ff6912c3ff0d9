using System.Drawing.Printing;
using System.Printing;

namespace WzoryDrukowDrukowanie.Entities.PrintSettings
{
    /// <summary>
    /// The printer chosen for a print job with its settings, ticket and capabilities, kept for the next print.
    /// </summary>
    public class PrintJobPrinterSettings
    {
        public PrinterSettings PrinterSettings { get; set; }

        public PrintTicket PrintTicket { get; set; }

        public PrintCapabilities PrintCapabilities { get; set; }
    }
}
