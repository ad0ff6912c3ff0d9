/*
 * Tests of the PDF status reports. Each test builds report data, has
 * PdfGenerator.CreatePdfFileStatusReport write it into a temporary folder, then reads the file
 * back with PdfSharp and checks the page widths and the strings shown on each page. Generate
 * asserts that generation succeeded and turns each page into a PageText holding the rounded width
 * and the strings that Strings collects from the page's content tree. The constructor creates the
 * folder and Dispose deletes it with every PDF in it. Because xUnit makes one instance per test,
 * each test gets a folder of its own.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CyvoLin.Properties;
using DateTimeServiceStub;
using EksportDrukow;
using PdfReportProject;
using PdfReportProject.Interfaces;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Content;
using PdfSharp.Pdf.Content.Objects;
using PdfSharp.Pdf.IO;
using Xunit;

namespace BraneTor.Tests.PdfReports
{
    /// <summary>
    /// This class joins the other classes in the CurrentDateTimeServerApi collection, so they do
    /// not run in parallel. One test here writes that shared setting in Settings.Default.
    /// </summary>
    [Collection("CurrentDateTimeServerApi")]
    public class PdfReportTests : IDisposable
    {
        /// <summary>
        /// Compared whole against single extracted strings, so the footer must be drawn as one text
        /// operand with exactly this content.
        /// </summary>
        private const string Footer = "Wygenerowano w programie DRUKI Nordazo Wydawnictwa Podatkowego Nordazo - www.BraneTor.pl";
        /// <summary>
        /// Gets a random name for each test instance, so PDFs from different tests never collide.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public PdfReportTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // Deletes recursively, removing the folder together with every PDF the test wrote.
            Directory.Delete(folder, true);
        }

        [Fact]
        public void VatStatusReport_OnePortraitPageWithTheSubjectsRows()
        {
            // As MainViewModel.GetStatusReport builds it after a subject search.
            var data = new DataForGeneratingVatStatusReport(
                new IdentyficationData("Firma Testowa Sp. z o.o.", "5260250274", "012345678", "0000123456", "ul. Prosta 1, 00-001 Warszawa", null),
                "12345678901234567890123456", "Czynny",
                new RegistrationData(new DateTime(2010, 5, 3), null, null, null, null, null, null),
                new ReportInfo(new DateTime(2024, 3, 5), new DateTime(2024, 3, 5, 10, 11, 12), "abc-123"));

            // Generate fails the test before returning if the generator reports no success.
            var pages = Generate("vat.pdf", new ReportWhiteListVatStatus(data));

            var page = Assert.Single(pages);
            // 595 points is the width of an A4 portrait page. Generate rounds the width, so 595.28
            // compares as 595.
            Assert.Equal(595, page.Width);
            Assert.Contains("Firma Testowa Sp. z o.o.", page.Texts);
            Assert.Contains("5260250274", page.Texts);
            Assert.Contains("ul. Prosta 1, 00-001 Warszawa", page.Texts);
            Assert.Contains("03.05.2010", page.Texts);
            Assert.Contains("05.03.2024", page.Texts);
            Assert.Contains("05.03.2024 10:11:12", page.Texts);
            Assert.Contains("abc-123", page.Texts);
            // The denial, removal and restoration dates and their bases are missing: six cells of "-".
            Assert.Equal(6, page.Texts.Count(t => t == "-"));
            Assert.Contains(Footer, page.Texts);
        }

        [Fact]
        public void AccountReport_AsTheContractorWindowBuildsIt_WithoutRegistrationData()
        {
            // As OknoKontrahent builds it: no addresses and no registration data.
            var data = new DataForGeneratingVatStatusReport(
                new IdentyficationData("Jan Kowalski", "5260250274", null, null, null, null),
                "61109010140000071219812874", "Rachunek przypisany do podmiotu", null,
                new ReportInfo(new DateTime(2024, 3, 5), null, "xyz"));

            // Uses the same data type as the VAT report but a different report class, which here
            // accepts null registration data.
            var pages = Generate("account.pdf", new ReportWhiteListAccountSignedToSubject(data));

            var page = Assert.Single(pages);
            Assert.Equal(595, page.Width);
            Assert.Contains("61109010140000071219812874", page.Texts);
            Assert.Contains("Rachunek przypisany do podmiotu", page.Texts);
            Assert.Contains("05.03.2024", page.Texts);
            // No REGON and no query date.
            Assert.Equal(2, page.Texts.Count(t => t == "-"));
        }

        [Fact]
        public void AccountsStatusReport_LandscapeRowsRunOverPagesEachWithFooter()
        {
            // Builds 40 rows. For example, i = 2 gives NIP "5260250272", account "...2002" and
            // date 03.03.2024 (2 % 28 + 1 = 3), with flag false because 2 % 3 is not 1. Odd i
            // gives a null date and every third i a null flag.
            var rows = Enumerable.Range(1, 40)
                .Select(i => new DataForGeneratingAccountsStatusReport("Podmiot " + i, "526025027" + i % 10, "6110901014000007121981" + (2000 + i), i % 2 == 0 ? new DateTime(2024, 3, i % 28 + 1) : (DateTime?)null, "Status " + i, i % 3 == 0 ? (bool?)null : i % 3 == 1))
                .ToList();

            List<PageText> pages;
            using (var timeService = new DateTimeService())
            {
                // The report takes its time from the date/time service that the program's config names.
                Settings.Default["CurrentDateTimeServerApi"] = timeService.Address;
                pages = Generate("accounts.pdf", new ReportAccountsStatus(rows));
            }

            // More than one page shows the 40 rows overflow onto further pages.
            Assert.True(pages.Count > 1);
            // 842 points is the width of an A4 landscape page.
            Assert.All(pages, p => Assert.Equal(842, p.Width));
            Assert.All(pages, p => Assert.Contains(Footer, p.Texts));
            var texts = pages.SelectMany(p => p.Texts).ToList();
            Assert.Contains(texts, t => t.StartsWith("Data wygenerowania raportu: " + DateTime.Now.ToString("dd.MM.yyyy")));
            Assert.Contains("Podmiot 40", texts);
            // This is the account of row 40: 2000 + 40 gives the suffix 2040.
            Assert.Contains("61109010140000071219812040", texts);
            // Rows 2 and 30 both give the 3rd (30 % 28 + 1 = 3).
            Assert.Contains("03.03.2024", texts);
            Assert.Contains("Status 39", texts);
            // The odd rows have no query date.
            Assert.Equal(20, texts.Count(t => t == "-"));
        }

        [Fact]
        public void ReportMissingItsRequiredData_FailsWithoutWritingAFile()
        {
            var identity = new IdentyficationData("Jan Kowalski", "5260250274", null, null, null, null);
            // Passes null for the query date and the third value.
            var info = new ReportInfo(DateTime.Today, null, null);
            var noRegistration = new DataForGeneratingVatStatusReport(identity, null, "Czynny", null, info);
            var noReportInfo = new DataForGeneratingVatStatusReport(identity, null, "Czynny", null, null);
            string path = Path.Combine(folder, "none.pdf");

            // Each case is missing something different: no report at all, a VAT report without
            // registration data, and an account report without report info. All three must give
            // the same refusal details.
            foreach (IReportWhiteList report in new IReportWhiteList[] { null, new ReportWhiteListVatStatus(noRegistration), new ReportWhiteListAccountSignedToSubject(noReportInfo) })
            {
                var status = new PdfGenerator().CreatePdfFileStatusReport(path, report);

                Assert.False(status.Success);
                Assert.Equal("Brak parametrów do wygenerowania raportu", status.Details);
            }
            // None of the refused attempts created the file.
            Assert.False(File.Exists(path));
        }

        [Fact]
        public void FileThatCannotBeSaved_GivesAFailedStatusWithDetails()
        {
            var data = new DataForGeneratingVatStatusReport(
                new IdentyficationData("Jan Kowalski", "5260250274", null, null, null, null), null, "Czynny", null,
                new ReportInfo(DateTime.Today, null, null));

            // The "missing" subfolder is never created, so saving fails. The status then carries a
            // general message, with the error text in Details.
            var status = new PdfGenerator().CreatePdfFileStatusReport(Path.Combine(folder, "missing", "a.pdf"), new ReportWhiteListAccountSignedToSubject(data));

            Assert.False(status.Success);
            Assert.Equal("Podczas generowania raportu wystąpił błąd.", status.Message);
            Assert.False(string.IsNullOrEmpty(status.Details));
        }

        [Fact]
        public void Address_WorkingWinsOverResidence_EachRowLabelledByItsKind_AndNoneGivesNoAddress()
        {
            // When both addresses are given, the working address is returned.
            Assert.IsType<WorkingAddressResult>(new IdentyficationData(null, null, null, null, "siedziba", "zamieszkanie").GetAddress());
            // An empty working address counts as absent, so the residence address is used.
            var residence = new IdentyficationData(null, null, null, null, "", "zamieszkanie").GetAddress();
            Assert.IsType<ResidenceAddressResult>(residence);
            Assert.Equal("zamieszkanie", residence.Address);
            // The register's workingAddress is the place of business or home of a natural person,
            // its residenceAddress the seat of any other subject.
            Assert.StartsWith("Adres stałego miejsca prowadzenia działalności", new IdentyficationData(null, null, null, null, "ul. Prosta 1, 00-001 Warszawa", null).GetAddress().Description);
            Assert.StartsWith("Adres siedziby", residence.Description);
            // With no address of either kind, GetAddress returns null.
            Assert.Null(new IdentyficationData(null, null, null, null, "", null).GetAddress());
        }

        private List<PageText> Generate(string name, IReportWhiteList report)
        {
            string path = Path.Combine(folder, name);
            var status = new PdfGenerator().CreatePdfFileStatusReport(path, report);
            // Status.Details is the assertion message, so a failed generation shows its reason.
            Assert.True(status.Success, status.Details);
            // ToList runs the query inside the using. A lazy query would read the pages after the
            // document was disposed.
            using (PdfDocument document = PdfReader.Open(path, PdfDocumentOpenMode.ReadOnly))
            {
                return document.Pages.Cast<PdfPage>()
                    .Select(p => new PageText { Width = Math.Round(p.Width.Point), Texts = Strings(ContentReader.ReadContent(p)).ToList() })
                    .ToList();
            }
        }

        // The strings the page shows; text outside the single-byte encoding is written as glyph
        // numbers and not read back here.
        private static IEnumerable<string> Strings(CObject content)
        {
            // Collects strings recursively. A CString gives its value, an operator gives the
            // strings of its operands, and a sequence gives those of each member. Numbers, names
            // and other objects give nothing. Text split across operands therefore comes back as
            // separate pieces.
            switch (content)
            {
                case CString text:
                    return new[] { text.Value };
                case COperator op:
                    return Strings(op.Operands);
                case CSequence sequence:
                    return sequence.SelectMany(Strings);
                default:
                    return Enumerable.Empty<string>();
            }
        }

        /// <summary>
        /// Holds what the assertions need from one page: its rounded width in points and its
        /// strings in content order.
        /// </summary>
        private class PageText
        {
            public double Width { get; set; }

            public List<string> Texts { get; set; }
        }
    }
}
