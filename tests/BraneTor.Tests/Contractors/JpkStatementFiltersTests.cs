using System;
using System.Linq;
using BazaKontrahentowProject;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;
using BraneTor.Tests.Database;
using KonfiguracjaUzytkownikaProjekt.Entities;
using KonfiguracjaUzytkownikaProjekt.Enums;
using Xunit;

namespace BraneTor.Tests.Contractors
{
    /// <summary>
    /// The filters of 001's JPK lists, on the file database. The invoice list window (OknoZestawienieFaktur, WPF) applies the
    /// seller's NIP to its grid on opening; Mono loads no WPF window, so what runs here is the generation window's check
    /// of that seller's invoices before the list opens.
    /// </summary>
    public class JpkStatementFiltersTests : DatabaseTestBase
    {
        [Fact]
        public void JpkFaOfOneSeller_FindsOnlyThatSellersInvoices_BesideAnotherSellersInTheSameMonth()
        {
            // One invoice for the first seller and three for another seller, all in May 2024, so
            // the NIP filter has to separate sellers within the same month.
            Assert.True(FakturaHelper.FakturaNowa(new Faktura { NrFaktury = "A/1", DataWystawienia = new DateTime(2024, 5, 6), NrVATUEPodatnika = "6761120502" }));
            for (int i = 1; i <= 3; i++)
                Assert.True(FakturaHelper.FakturaNowa(new Faktura { NrFaktury = "B/" + i, DataWystawienia = new DateTime(2024, 5, 10 + i), NrVATUEPodatnika = "8392104772" }));
            // The date range covers the whole of May, so only the NIP can tell the invoices apart.
            Func<string, FakturaFiltr> sprzedawca = nip => new FakturaFiltr { DataFiltrWlaczony = true, DataRodzajFiltra = DataRodzajFiltra.POMIEDZY, DateStart = new DateTime(2024, 5, 1), DateEnd = new DateTime(2024, 5, 31), NrIdentyfikacyjnyPodatnikaFiltrWlaczony = true, NrIdentyfikacyjnyPodatnika = nip };

            using (var session = NHibernateSessionManager.Instance.GetSession())
            {
                bool istnieja;
                Assert.True(FakturaHelper.CheckIfInvoiceExist(session, sprzedawca("6761120502"), true, out istnieja).Success);
                Assert.True(istnieja);
                // A NIP with no invoices still returns a successful status. Only the out flag is
                // false.
                Assert.True(FakturaHelper.CheckIfInvoiceExist(session, sprzedawca("5250000001"), true, out istnieja).Success);
                Assert.False(istnieja);
            }
        }

        [Fact]
        public void JpkPkpirThisMonth_LeavesOutTheSameMonthAYearEarlier()
        {
            // This statement is created now and the next one exactly a year earlier.
            // OBECNY_MIESIAC has to compare the year as well as the month.
            Assert.True(JpkPkpirHelper.JPK_PKPiRNowe(new JPK_PKPiR { KodFormularza = "JPK_PKPIR", DataWytworzeniaJPK = DateTime.Now }).Success);
            Assert.True(JpkPkpirHelper.JPK_PKPiRNowe(new JPK_PKPiR { KodFormularza = "JPK_PKPIR", DataWytworzeniaJPK = DateTime.Now.AddYears(-1) }).Success);

            using (var session = NHibernateSessionManager.Instance.GetSession())
            {
                var obecnyMiesiac = new JPK_PKPiRFiltr { DataFiltrWlaczony = true, DataRodzajFiltra = DataRodzajFiltra.OBECNY_MIESIAC };
                // Single fails if the statement from a year earlier also passed the filter.
                Assert.Equal(DateTime.Now.Year, JpkPkpirHelper.Lista(session, obecnyMiesiac).Single().DataWytworzeniaJPK.Value.Year);
            }
        }
    }
}
