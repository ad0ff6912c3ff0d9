namespace WzoryDrukowDrukowanie.Tools
{
    /// <summary>
    /// Converts the units of printing: millimetres, device-independent units (1/96 inch) and the hundredths of an
    /// inch in which System.Drawing.Printing gives paper sizes.
    /// </summary>
    public static class UnitConverter
    {
        private const double MmNaCal = 25.4;

        private const double DiuNaCal = 96.0;

        public static double MmToDiu(double mm) => mm * DiuNaCal / MmNaCal;

        /// <summary>
        /// A length in hundredths of an inch (PaperSize.Width, PaperSize.Height) in millimetres.
        /// </summary>
        public static double InchToMm(double setneCala) => setneCala * MmNaCal / 100.0;
    }
}
