using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

namespace BraneTor.Tests.PdfConverter
{
    public class PdfConverterTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own random folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        // As 010 FormsExporterFactory builds it: the licence resource is missing, so the PDF library runs unlicensed.
        private readonly Nordazo.PdfConverter.PdfConverter converter = new Nordazo.PdfConverter.PdfConverter("BraneTor.Tests.Aspose.Pdf.lic", true);

        public PdfConverterTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void GlueDocuments_AppendsThePagesOfTheSecond()
        {
            string first = CreatePdf("first.pdf", 300);
            string second = CreatePdf("second.pdf", 400, 500);

            converter.GlueDocuments(first, second);
            // A missing second file leaves the first unchanged and does not throw.
            converter.GlueDocuments(first, Path.Combine(folder, "missing.pdf"));

            using (PdfDocument joined = PdfReader.Open(first, PdfDocumentOpenMode.Import))
            {
                // Widths identify the pages: 300 from the first file, then 400 and 500 appended in
                // order.
                Assert.Equal(new[] { 300.0, 400.0, 500.0 }, joined.Pages.Cast<PdfPage>().Select(p => Math.Round(p.Width.Point)));
            }
        }

        [Fact]
        public void ProtectDocument_OpensWithoutPasswordButIsLockedWithRandomOwnerPassword()
        {
            string one = CreatePdf("one.pdf", 300);
            string two = CreatePdf("two.pdf", 300);

            converter.ProtectDocument(one);
            // Two identical files are protected so that their owner keys can be compared.
            converter.ProtectDocument(two);

            using (PdfDocument opened = PdfReader.Open(one, PdfDocumentOpenMode.Import))
            {
                Assert.Equal(1, opened.PageCount);
                Assert.False(opened.SecuritySettings.PermitModifyDocument);
                // The document opens with no user password. Printing is allowed and modifying is
                // not.
                Assert.True(opened.SecuritySettings.PermitPrint);
            }
            // Different owner keys for identical input mean the owner password differs on each
            // call.
            Assert.NotEqual(OwnerKey(one), OwnerKey(two));
        }

        [Fact]
        public void DocumentInfo_IsWrittenAndReadBack()
        {
            string path = CreatePdf("info.pdf", 300);

            // As PdfConverter.Convert sets it on the converted document before saving.
            using (var document = new Aspose.Pdf.Document(path))
            {
                new Aspose.Pdf.DocumentInfo(document) { Author = "Nordazo", Subject = "CIT-8", Title = "Zeznanie" };
                document.Save(path);
            }

            using (PdfDocument saved = PdfReader.Open(path, PdfDocumentOpenMode.ReadOnly))
            {
                Assert.Equal("Nordazo", saved.Info.Author);
                Assert.Equal("CIT-8", saved.Info.Subject);
                Assert.Equal("Zeznanie", saved.Info.Title);
            }
        }

        private string CreatePdf(string name, params double[] pageWidths)
        {
            string path = Path.Combine(folder, name);
            using (var document = new PdfDocument())
            {
                foreach (double width in pageWidths)
                {
                    PdfPage page = document.AddPage();
                    page.Width = XUnit.FromPoint(width);
                    // The height is fixed, so the widths alone tell the pages apart.
                    page.Height = XUnit.FromPoint(400);
                }
                document.Save(path);
            }
            return path;
        }

        private static string OwnerKey(string path)
        {
            // ISO-8859-1 maps every byte to one char, so binary content survives into the string
            // for the regex.
            string content = Encoding.GetEncoding("ISO-8859-1").GetString(File.ReadAllBytes(path));
            Assert.Contains("/Encrypt", content);
            // /O is the owner entry of the encryption dictionary, written as a hex string or a
            // literal string with escapes.
            return Regex.Match(content, @"/O\s*(<[0-9A-Fa-f]+>|\((\\.|[^\\)])*\))").Value;
        }
    }
}
