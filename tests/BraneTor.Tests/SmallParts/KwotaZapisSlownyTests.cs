using KwotaZapisSlownyProject;
using Xunit;

namespace BraneTor.Tests.SmallParts
{
    public class KwotaZapisSlownyTests
    {
        [Fact]
        public void AmountInWordsWithZlotyAndGrosze()
        {
            var kwota = new KwotaZapisSlowny();

            Assert.Equal("jeden tysiąc dwieście trzydzieści cztery złote 56/100", kwota.SlowniezWaluta(1234.56m));
            // Slownie leaves out the currency name. Grosze always take two digits, so 5 becomes
            // "05/100".
            Assert.Equal("dwanaście tysięcy pięćset 05/100", kwota.Slownie(12500.05m));
        }

        [Fact]
        public void ZeroGroszeAndTruncatedFractionAndCurrencyForms()
        {
            var kwota = new KwotaZapisSlowny();

            Assert.Equal("zero złotych 00/100", kwota.SlowniezWaluta(0m));
            // 1.349 gives 34 grosze because the fraction is cut off, not rounded to 35.
            Assert.Equal("jeden złoty 34/100", kwota.SlowniezWaluta(1.349m));
            // The noun follows Polish number forms: 1 takes "złoty", 22 takes "złote", 0 and 15
            // take "złotych".
            Assert.Equal("piętnaście złotych 00/100", kwota.SlowniezWaluta(15m));
            Assert.Equal("dwadzieścia dwa złote 00/100", kwota.SlowniezWaluta(22m));
        }

        [Fact]
        public void NegativeAmountKeepsMinusAndPositiveGrosze()
        {
            // For -2.5 the minus stays on the main part only, and the grosze read as a positive
            // 50.
            var elementy = new KwotaZapisSlowny().GenerujElementy(-2.5m);

            Assert.Equal("minus dwa", elementy.GlownaCzescWaluty);
            Assert.Equal("złote", elementy.NazwaWalutyGlownaCzesc);
            Assert.Equal("50/100", elementy.UlamkowaCzescWalutySkrot);
            Assert.Equal("groszy", elementy.NazwaWalutyUlamkowaCzesc);
        }

        [Fact]
        public void NegativeGroszeOnlyKeepsMinus()
        {
            // Even with zero złoty, a negative amount keeps "minus".
            Assert.Equal("minus zero złotych 50/100", new KwotaZapisSlowny().SlowniezWaluta(-0.5m));
        }
    }
}
