using ZnakiDiaktryczneProject;
using Xunit;

namespace BraneTor.Tests.SmallParts
{
    public class ZnakiDiaktryczneTests
    {
        [Fact]
        public void PolishDiacriticsAreReplacedWithBaseLetters()
        {
            // Lower and upper case letters are both mapped, while digits, spaces and punctuation
            // pass through unchanged.
            Assert.Equal("Zazolc gesla jazn, LODZ 12!", ZnakiDiaktryczne.Zamien("Zażółć gęślą jaźń, ŁÓDŹ 12!"));
        }
    }
}
