using System.Printing;
using System.Windows;
using WzoryDrukowDrukowanie.Entities.PrintSettings;

namespace WzoryDrukowDrukowanie.Tools
{
    /// <summary>
    /// Reads the printable area and orientation of the paper from the printer's capabilities and ticket.
    /// </summary>
    public static class PrintSettingsProvider
    {
        /// <summary>
        /// A4 in device-independent units, for a ticket that names no paper.
        /// </summary>
        private static readonly Size RozmiarA4 = new Size(793.7, 1122.5);

        public static PrintSettings Get(PrintCapabilities printCapabilities, PrintTicket printTicket)
        {
            PageOrientation orientacja = printTicket?.PageOrientation ?? PageOrientation.Portrait;
            PageImageableArea obszar = printCapabilities?.PageImageableArea;

            Point poczatek = new Point();
            Size rozmiar = RozmiarA4;
            if (obszar != null)
            {
                poczatek = new Point(obszar.OriginWidth, obszar.OriginHeight);
                rozmiar = new Size(obszar.ExtentWidth, obszar.ExtentHeight);
            }
            else if (printTicket?.PageMediaSize?.Width != null && printTicket.PageMediaSize.Height != null)
            {
                rozmiar = new Size(printTicket.PageMediaSize.Width.Value, printTicket.PageMediaSize.Height.Value);
            }

            // The area is turned with the paper when the ticket lays it landscape and the printer gives it upright.
            bool poziomo = orientacja == PageOrientation.Landscape || orientacja == PageOrientation.ReverseLandscape;
            if (poziomo && rozmiar.Height > rozmiar.Width)
            {
                poczatek = new Point(poczatek.Y, poczatek.X);
                rozmiar = new Size(rozmiar.Height, rozmiar.Width);
            }

            return new PrintSettings
            {
                ImageableAreaOrigin = poczatek,
                ImageableAreaSize = rozmiar,
                PageOrientation = orientacja,
            };
        }
    }
}
