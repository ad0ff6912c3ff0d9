using System;
using BazaKontrahentowProject;
using BazaKontrahentowProject.Entities;
using BraneTor.Tests.Database;
using IxraVo.Klasy;
using Xunit;

namespace BraneTor.Tests.EDeklaracje
{
    public class DocumentListTests : DatabaseTestBase
    {
        [Fact]
        public void DocumentsAreFilteredByYearAndArchiveSortedAndPaged()
        {
            // Midnight on 1 January of the current year. Adding hours keeps the date in this year,
            // while AddYears(-1) moves it into the previous year.
            var tenRok = new DateTime(DateTime.Now.Year, 1, 1);
            using (var session = NHibernateSessionManager.Instance.GetSession())
            using (var transaction = session.BeginTransaction())
            {
                session.Save(new Dokument { Uid = "a", DeklaracjaNazwa = "PIT-11", DataUtworzenia = tenRok.AddHours(1) });
                session.Save(new Dokument { Uid = "b", DeklaracjaNazwa = "VAT-7", DataUtworzenia = tenRok.AddHours(2) });
                session.Save(new Dokument { Uid = "c", DeklaracjaNazwa = "CIT-8", DataUtworzenia = tenRok.AddHours(3), Archiwalny = true });
                session.Save(new Dokument { Uid = "d", DeklaracjaNazwa = "VAT-UE", DataUtworzenia = tenRok.AddYears(-1) });
                transaction.Commit();
            }
            // CompareYear matches on the year only.
            var biezacyRok = new CreationDateFilterItem { Date = tenRok, CompareYear = true };

            var strona = KolekcjaDane.PobierzDokumenty(0, 1, "DeklaracjaNazwa", false, out int razem, biezacyRok, 0, null, 1);
            var wszystkie = KolekcjaDane.PobierzDokumenty(2, 10, "DeklaracjaNazwa", true, out int razemBezFiltra, null, 0, null, 1);

            // The year filter leaves 2 of the three current-year rows. Without a filter, all four
            // rows count.
            Assert.Equal(2, razem);
            Assert.Equal("VAT-7", Assert.Single(strona).DeklaracjaNazwa);
            Assert.Equal(4, razemBezFiltra);
            // Sorted ascending the order is CIT-8, PIT-11, VAT-7, VAT-UE, and starting at 2 gives
            // the last two.
            Assert.Equal(new[] { "VAT-7", "VAT-UE" }, new[] { wszystkie[0].DeklaracjaNazwa, wszystkie[1].DeklaracjaNazwa });
        }
    }
}
