using System.IO;
using DrukProject.ExternalAttachments.Entities;
using DrukProject.ExternalAttachments.Enums;
using DrukProject.Tools;
using WzoryDrukowUstawienia.Entities;
using Xunit;

namespace BraneTor.Tests.Druk
{
    public class FileNamesValidatorTests
    {
        /// <summary>
        /// JPG has no name pattern, so JPG names are checked only by extension.
        /// </summary>
        private static readonly AvailableFormat[] Formaty =
        {
            new AvailableFormat(AvailableFormats.PDF, "[A-Za-z0-9_]+\\.pdf"),
            new AvailableFormat(AvailableFormats.JPG, null)
        };

        private static readonly AttachmentFileNamePattern[] Wzorce =
        {
            new AttachmentFileNamePattern("[A-Za-z0-9_]+\\.pdf", "tylko litery, cyfry i podkreślenia")
        };

        [Fact]
        public void AttachmentNameIsCheckedAgainstFormatAndPattern()
        {
            Assert.True(FileNamesValidator.CheckFileName("sprawozdanie_2024.pdf", ".pdf", Formaty, Wzorce).Success);
            // This name has a space and a Polish letter, and it passes only because JPG has no
            // pattern. ".jpeg" counts as JPG.
            Assert.True(FileNamesValidator.CheckFileName("zdjęcie 1.jpeg", ".jpeg", Formaty, Wzorce).Success);

            var zlyWzorzec = FileNamesValidator.CheckFileName("sprawozdanie 2024.pdf", ".pdf", Formaty, Wzorce);
            Assert.False(zlyWzorzec.Success);
            Assert.Contains("tylko litery, cyfry i podkreślenia", zlyWzorzec.Message);

            var zleRozszerzenie = FileNamesValidator.CheckFileName("dane.xlsx", ".xlsx", Formaty, Wzorce);
            Assert.False(zleRozszerzenie.Success);
            // The message lists every allowed extension, and JPG brings both .jpg and .jpeg.
            Assert.Contains(".pdf, .jpg, .jpeg", zleRozszerzenie.Message);
        }

        [Fact]
        public void DialogFilterPairsEachDescriptionWithItsPattern()
        {
            // The combined entry comes first, then one description|pattern pair for each format in
            // array order.
            Assert.Equal("Pliki (*.pdf;*.jpg;*.jpeg)|*.pdf;*.jpg;*.jpeg|Pliki PDF(PDF)(*.pdf)|*.pdf|Pliki graficzne (JPG)(*.jpg;*.jpeg)|*.jpg;*.jpeg",
                AvailableFormat.GenerateFileNameFilter(Formaty, true));
        }

        [Fact]
        public void InvalidAttachmentNameGetsANormalizedProposal()
        {
            var formaty = new[] { new AvailableFormat(AvailableFormats.PDF, "[A-Za-z0-9_ .]{1,60}") };
            var wzorce = new[] { new AttachmentFileNamePattern("[A-Za-z0-9_ .]{1,60}", "bez polskich znaków") };
            var plik = new FileInfo(Path.Combine(Path.GetTempPath(), "Zażółć gęślą#jaźń.pdf"));

            var wynik = ElectronicFinancialStatementFileNameValidator.ValidateAttachmentFileName(plik, formaty, wzorce);

            Assert.True(wynik.Status.Success, wynik.Status.Message);
            // Success here means validation ran, even though the name fails the pattern. The
            // proposal maps Polish letters to ASCII, turns '#' into a space and keeps the
            // directory.
            Assert.Equal(Path.Combine(plik.Directory.FullName, "Zazolc gesla jazn.pdf"), wynik.SuggestedFileNameAfterValidation);
        }
    }
}
