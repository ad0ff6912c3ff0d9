using System.Printing;
using System.Windows;

namespace WzoryDrukowDrukowanie.Entities.PrintSettings
{
    /// <summary>
    /// The printable area of the chosen printer's paper (device-independent units, 1/96 inch) and its orientation.
    /// </summary>
    public class PrintSettings
    {
        public Point ImageableAreaOrigin { get; set; }

        public Size ImageableAreaSize { get; set; }

        public PageOrientation PageOrientation { get; set; }
    }
}
