using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;
using BraneTor.Tests.Database;
using Xunit;

namespace BraneTor.Tests.Screens
{
    /// <summary>
    /// The import window (OknoImportowanieDokumentow) reads the invoice out of each package through the form engine, which
    /// does not load under Mono; before it offers the invoice for import it asks 001 whether the list already holds it.
    /// </summary>
    public class JpkImportTests : DatabaseTestBase
    {
        [Fact]
        public void AnInvoiceAlreadyInTheListIsFoundBySellersNipNumberAndVersion()
        {
            Assert.True(FakturaHelper.FakturaNowa(new Faktura { NrVATUEPodatnika = "5260250274", NrFaktury = "FV/7", FaWersjaJpkFa = "2019-01-25" }));

            Assert.True(FakturaHelper.CheckIfInvoiceExist("5260250274", "FV/7", "2019-01-25", out bool istnieje).Success);
            Assert.True(istnieje);
            Assert.True(FakturaHelper.CheckIfInvoiceExist("5260250274", "FV/7", "2021-03-01", out istnieje).Success);
            Assert.False(istnieje);
            Assert.True(FakturaHelper.CheckIfInvoiceExist("7680002466", "FV/7", "2019-01-25", out istnieje).Success);
            Assert.False(istnieje);
        }
    }
}
