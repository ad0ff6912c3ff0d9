using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Export;
using BraneTor.Tests.Database;
using Xunit;

namespace BraneTor.Tests.Program
{
    public class ContractorExportTests : DatabaseTestBase
    {
        [Fact]
        public void ContractorsAreWrittenToTheSheetOneRowEachAndACancelledExportStops()
        {
            Assert.True(Kontrahent.SubjectSave(new Kontrahent { Nazwa = "Firma A", Nip = "525-000-00-01" }).Success);
            // A contractor without a NIP is still exported.
            Assert.True(Kontrahent.SubjectSave(new Kontrahent { Nazwa = "Firma B" }).Success);
            var plik = System.IO.Path.Combine(Folder, "eksport.xls");

            var worker = new BackgroundWorker { WorkerReportsProgress = true };
            Assert.True(EksportBazyPodmiotow.EksportujDoXls(plik, worker));

            // The file is SpreadsheetML XML despite its .xls name, so it is read as XML.
            XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";
            var wiersze = XDocument.Load(plik).Descendants(ss + "Row").Select(r => r.Elements(ss + "Cell").Select(c => c.Value).ToList()).ToList();
            // One header row plus one row per contractor.
            Assert.Equal(3, wiersze.Count);
            // The column is found by its header text, so column order does not matter; the sort
            // below makes row order not matter either.
            int nazwa = wiersze[0].IndexOf("Nazwa");
            Assert.Equal(new[] { "Firma A", "Firma B" }, wiersze.Skip(1).Select(w => w[nazwa]).OrderBy(n => n));

            var przerwany = new BackgroundWorker { WorkerSupportsCancellation = true };
            // CancelAsync needs WorkerSupportsCancellation, or it throws; here cancellation is
            // requested before the export starts.
            przerwany.CancelAsync();
            Assert.False(EksportBazyPodmiotow.EksportujDoXls(System.IO.Path.Combine(Folder, "przerwany.xls"), przerwany));
        }
    }
}
