using WzoryDrukowDrukowanie;
using Xunit;

namespace BraneTor.Tests.Printing
{
    /// <summary>
    /// The footer of the printed pages (DrukowanieStopka.DrukStopkaTresc, as the print and export commands call it):
    /// the licence decides, and the settings change only what an active commercial licence prints.
    /// </summary>
    public class DrukowanieStopkaTests
    {
        private const string Produkt = "BraneTor";

        [Fact]
        public void LicenceDecidesFooterAndOnlyCommercialCopyCanSwitchItOff()
        {
            string darmowa = DrukowanieStopka.DrukStopkaTresc(true, false, true, false, Produkt);
            string komercyjna = DrukowanieStopka.DrukStopkaTresc(true, false, false, true, Produkt);

            Assert.Contains(Produkt, darmowa);
            Assert.Contains(Produkt, komercyjna);
            Assert.NotEqual(darmowa, komercyjna);
            Assert.Equal(string.Empty, DrukowanieStopka.DrukStopkaTresc(true, true, false, true, Produkt));
            Assert.Equal(string.Empty, DrukowanieStopka.DrukStopkaTresc(false, false, false, true, Produkt));

            // Switched off, or with no program information, a copy without an active commercial licence prints the same.
            Assert.Equal(darmowa, DrukowanieStopka.DrukStopkaTresc(false, true, true, false, Produkt));
            string bezLicencji = DrukowanieStopka.DrukStopkaTresc(true, false, false, false, Produkt);
            Assert.Contains(Produkt, bezLicencji);
            Assert.Equal(bezLicencji, DrukowanieStopka.DrukStopkaTresc(false, true, false, false, Produkt));
        }
    }
}
