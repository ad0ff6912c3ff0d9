using System;
using System.Collections.ObjectModel;
using System.Linq;
using BazaKontrahentowProject;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;
using BazaKontrahentowProject.Proxy;
using BraneTor.Tests.Database;
using KonfiguracjaUzytkownikaProjekt.Entities;
using KonfiguracjaUzytkownikaProjekt.Enums;
using Xunit;

namespace BraneTor.Tests.Screens
{
    /// <summary>
    /// What the JPK generation windows (OknoGenerujJPKFA, OknoGenerujJPKPKPiR, OknoGenerujJPKEWP) ask 001's database for a
    /// period: whether it holds records of that period (none: the window says so and builds nothing), the records listed for
    /// the statement, and the statement saved with them. Handing the statement to the opened form (005's OtwartyDruk fill
    /// through DostawcaDrukow's proxies) waits for the form engine.
    /// </summary>
    public class JpkGenerationTests : DatabaseTestBase
    {
        /// <summary>
        /// Every filter and statement period in these tests is built from this month.
        /// </summary>
        private static readonly DateTime Marzec = new DateTime(2024, 3, 1);

        [Fact]
        public void JpkFaTakesTheMonthsInvoicesByPaymentDateOrIssueDateWhenUnpaid()
        {
            // FV/1 is issued in February and paid in March, FV/2 is issued in March and unpaid,
            // and FV/3 is issued in March but paid in April. Only the first two belong to March.
            Assert.True(FakturaHelper.FakturaNowa(new Faktura { NrFaktury = "FV/1", DataWystawienia = new DateTime(2024, 2, 20), DataOtrzymaniaZaplaty = new DateTime(2024, 3, 5) }));
            Assert.True(FakturaHelper.FakturaNowa(new Faktura { NrFaktury = "FV/2", DataWystawienia = new DateTime(2024, 3, 10) }));
            Assert.True(FakturaHelper.FakturaNowa(new Faktura { NrFaktury = "FV/3", DataWystawienia = new DateTime(2024, 3, 12), DataOtrzymaniaZaplaty = new DateTime(2024, 4, 2) }));
            // The filter covers one whole month as start plus one month minus one day, so
            // 2024-03-01 gives 2024-03-31.
            Func<DateTime, FakturaFiltr> miesiac = od => new FakturaFiltr { DataSprzedazyFiltrWlaczony = true, DataRodzajFiltra = DataRodzajFiltra.POMIEDZY, DateStart = od, DateEnd = od.AddMonths(1).AddDays(-1) };

            bool istnieja;
            ObservableCollection<FakturaProxy> wybrane;
            using (var session = NHibernateSessionManager.Instance.GetSession())
            {
                // May holds no invoices, so the check succeeds with istnieja false. Success of the
                // query and existence of records are reported separately.
                Assert.True(FakturaHelper.CheckIfInvoiceExist(session, miesiac(new DateTime(2024, 5, 1)), true, out istnieja).Success);
                Assert.False(istnieja);
                Assert.True(FakturaHelper.CheckIfInvoiceExist(session, miesiac(Marzec), true, out istnieja).Success);
                Assert.True(istnieja);
                // The invoices are read and wrapped in proxies while the session is still open.
                wybrane = new ObservableCollection<FakturaProxy>(FakturaHelper.Lista(session, true, miesiac(Marzec)).Select(f => new FakturaProxy(f)));
            }

            var jpk = new ZestawienieJPKFA { DataWytworzeniaJPK = DateTime.Now, DataOd = Marzec, DataDo = new DateTime(2024, 3, 31), DomyslnyKodWaluty = "PLN" };
            // The statement is read back in a new session, so the asserts see what was stored and
            // not the objects held in memory.
            Assert.True(ZestawienieJPKFAHelper.ZestawienieNowe(jpk, wybrane));

            using (var session = NHibernateSessionManager.Instance.GetSession())
            {
                var zapisane = session.Get<ZestawienieJPKFA>(jpk.Id);
                // Sorted because the order of the stored collection is not part of what is
                // checked.
                Assert.Equal(new[] { "FV/1", "FV/2" }, zapisane.Faktury.Select(f => f.NrFaktury).OrderBy(n => n).ToArray());
                Assert.Equal(Marzec, new ZestawienieJPKFAProxy(zapisane).DataOd);
            }
        }

        [Fact]
        public void JpkPkpirTakesTheBooksWithEntriesInTheMonth()
        {
            // Three one-day books: two in March and one in April. Only the March ones may be
            // taken.
            foreach (var dzien in new[] { new DateTime(2024, 3, 4), new DateTime(2024, 3, 28), new DateTime(2024, 4, 9) })
            {
                var ksiega = new PKPiR { DataOd = dzien, DataDo = dzien, ImieNazwiskoFirma = "Firma" };
                // The row is attached only through its PKPiR property. The read-back later expects
                // exactly one row per book.
                new PKPiRWiersz { LP = "1", DataZdarzeniaGosp = dzien, OpisZdarzeniaGospodarczego = "Sprzedaż " + dzien.Day, PrzychodSprzedaneTowaryUslugi = 100 }.PKPiR = ksiega;
                Assert.True(PKPiRHelper.PKPiRNowe(ksiega));
            }
            Func<DateTime, PKPiRFiltr> miesiac = od => new PKPiRFiltr { DataFiltrWlaczony = true, DataRodzajFiltra = DataRodzajFiltra.POMIEDZY, DateStart = od, DateEnd = od.AddMonths(1).AddDays(-1) };

            bool istnieja;
            var jpk = new JPK_PKPiR { DataWytworzeniaJPK = DateTime.Now, DataOd = Marzec, DataDo = new DateTime(2024, 3, 31) };
            using (var session = NHibernateSessionManager.Instance.GetSession())
            {
                Assert.True(PKPiRHelper.CheckIfPKPiRExist(session, miesiac(new DateTime(2024, 5, 1)), out istnieja).Success);
                Assert.False(istnieja);
                Assert.True(PKPiRHelper.CheckIfPKPiRExist(session, miesiac(Marzec), out istnieja).Success);
                Assert.True(istnieja);
                foreach (var ksiega in PKPiRHelper.Lista(session, miesiac(Marzec)))
                    jpk.PKPiRLista.Add(ksiega);
            }
            // Unlike PKPiRNowe, this save returns a status rather than a bool.
            Assert.True(JpkPkpirHelper.JPK_PKPiRNowe(jpk).Success);

            // "Sprzedaż 28" comes before "Sprzedaż 4" because the ordering is by string, not by
            // day.
            using (var session = NHibernateSessionManager.Instance.GetSession())
                Assert.Equal(new[] { "Sprzedaż 28", "Sprzedaż 4" }, session.Get<JPK_PKPiR>(jpk.Id).PKPiRLista.Select(k => k.PKPiRWiersze.Single().OpisZdarzeniaGospodarczego).OrderBy(o => o).ToArray());
        }

        [Fact]
        public void JpkPkpirIsSavedWithTheStockTakesAddedToItsNewSet()
        {
            var jpk = new JPK_PKPiR { DataWytworzeniaJPK = DateTime.Now, DataOd = Marzec, DataDo = new DateTime(2024, 3, 31) };
            // The stock take is added to the collection of a statement that has not been saved
            // yet, and must be stored together with it.
            jpk.PKPiRSpisyZNatury.Add(new PKPiRSpisZNatury { LP = "1", DataSpisuZNatWCiaguRokuPod = Marzec });
            var status = JpkPkpirHelper.JPK_PKPiRNowe(jpk);
            // On failure, Details is shown as the assertion message.
            Assert.True(status.Success, status.Details);

            using (var session = NHibernateSessionManager.Instance.GetSession())
                Assert.Equal("1", session.Get<JPK_PKPiR>(jpk.Id).PKPiRSpisyZNatury.Single().LP);
        }

        [Fact]
        public void JpkPkpirIsWrittenAsXmlWithItsStockTakes()
        {
            // No dates or books are set. Only the stock take's LP has to reach the XML written
            // through the proxy.
            var jpk = new JPK_PKPiR { KodFormularza = "JPK_PKPIR" };
            jpk.PKPiRSpisyZNatury.Add(new PKPiRSpisZNatury { LP = "7" });
            var xml = new System.IO.StringWriter();
            new System.Xml.Serialization.XmlSerializer(typeof(JPK_PKPiRProxy)).Serialize(xml, new JPK_PKPiRProxy(jpk));
            Assert.Contains("<LP>7</LP>", xml.ToString());
        }

        [Fact]
        public void InvoiceIsWrittenAsXmlWithItsOrder()
        {
            var faktura = new Faktura { NrFaktury = "FV/1" };
            // The order is built with its invoice and also assigned to it, so both sides of the
            // link are set.
            faktura.Zamowienie = new Zamowienie(faktura) { ZamNrFaktury = "ZAM/1" };
            var xml = new System.IO.StringWriter();
            new System.Xml.Serialization.XmlSerializer(typeof(FakturaProxy)).Serialize(xml, new FakturaProxy(faktura));
            Assert.Contains("<ZamNrFaktury>ZAM/1</ZamNrFaktury>", xml.ToString());
        }

        [Fact]
        public void JpkEwpTakesTheRecordsWithEntriesInTheMonth()
        {
            // 1 and 31 March are the month's edges, and 29 February lies just before it. The
            // filter must include both edges and leave out the leap day.
            foreach (var dzien in new[] { new DateTime(2024, 3, 1), new DateTime(2024, 3, 31), new DateTime(2024, 2, 29) })
            {
                var ewidencja = new EWP { DataOd = dzien, DataDo = dzien, ImieNazwiskoFirma = "Firma" };
                // The income amount carries the day number, so the read-back shows which records
                // came through.
                new EWPWiersz { LP = "1", DataWpisu = dzien, KwotaPrzychodu17 = dzien.Day }.EWP = ewidencja;
                Assert.True(EWPHelper.EWPNowe(ewidencja));
            }
            Func<DateTime, EWPFiltr> miesiac = od => new EWPFiltr { DataFiltrWlaczony = true, DataRodzajFiltra = DataRodzajFiltra.POMIEDZY, DateStart = od, DateEnd = od.AddMonths(1).AddDays(-1) };

            bool istnieja;
            var jpk = new JPK_EWP { DataWytworzeniaJPK = DateTime.Now, DataOd = Marzec, DataDo = new DateTime(2024, 3, 31) };
            using (var session = NHibernateSessionManager.Instance.GetSession())
            {
                Assert.True(EWPHelper.CheckIfEWPExist(session, miesiac(new DateTime(2024, 5, 1)), out istnieja).Success);
                Assert.False(istnieja);
                Assert.True(EWPHelper.CheckIfEWPExist(session, miesiac(Marzec), out istnieja).Success);
                Assert.True(istnieja);
                foreach (var ewidencja in EWPHelper.Lista(session, miesiac(Marzec)))
                    jpk.EWPLista.Add(ewidencja);
            }
            Assert.True(JpkEwpHelper.JPK_EWPNowe(jpk).Success);

            using (var session = NHibernateSessionManager.Instance.GetSession())
                Assert.Equal(new[] { 1m, 31m }, session.Get<JPK_EWP>(jpk.Id).EWPLista.Select(e => e.EWPWiersze.Single().KwotaPrzychodu17.Value).OrderBy(k => k).ToArray());
        }
    }
}
