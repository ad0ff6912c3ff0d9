using System;
using System.IO;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Enums;
using BraneTor.Tests.VatStatus;
using CheckingVatStatus;
using CheckingVatStatus.Enums;
using DateTimeServiceStub;
using EksportDrukow;
using PdfReportProject;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

namespace BraneTor.Tests.Contractors
{
    /// <summary>
    /// The VAT-status and bank-account checks of the contractor editor (OknoKontrahent .7/.8): the check that
    /// WindowCheckingVatStatus runs against the white-list stand-in, its result put on the contractor the editor
    /// shows, and the report the editor's print buttons build from it.
    /// </summary>
    [Collection("CurrentDateTimeServerApi")]
    public class WhiteListCheckTests : IDisposable
    {
        /// <summary>
        /// A random folder for each test instance holds the printed PDFs. Dispose deletes it
        /// together with its contents.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly DateTimeService timeService = new DateTimeService();

        /// <summary>
        /// This class writes CurrentDateTimeServerApi, and so do DateTimeProviderTests. Sharing the
        /// same collection keeps those tests from running at once.
        /// </summary>
        public WhiteListCheckTests()
        {
            Assert.NotNull(WhiteListStandIn.Api);
            global::CyvoLin.Properties.Settings.Default["CurrentDateTimeServerApi"] = timeService.Address;
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            timeService.Dispose();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Writes the report under the given name and returns the page count read back with
        /// PdfSharp. Both reports here are expected to fit on one page.
        /// </summary>
        private int Drukuj(string nazwa, PdfReportProject.Interfaces.IReportWhiteList raport)
        {
            string sciezka = Path.Combine(folder, nazwa);
            var status = new PdfGenerator().CreatePdfFileStatusReport(sciezka, raport);
            Assert.True(status.Success, status.Message + " " + status.Details);
            using (PdfDocument dokument = PdfReader.Open(sciezka, PdfDocumentOpenMode.ReadOnly))
                return dokument.PageCount;
        }

        [Fact]
        public void VatStatusAndAccountChecksFillTheContractorAndTheirReportsArePrinted()
        {
            var kontrahent = new Kontrahent { Nazwa = "Przykładowa spółka", Nip = "5260181596" };

            var vat = CheckingVatStatus.VatStatus.CheckSubjectVatStatus(kontrahent.Nip, null, VatStatusApiMethod.SEARCH_BY_NIP, false, ProductServerAddressManager.Instance);
            Assert.True(vat.Status.Success, vat.Status.Message + " " + vat.Status.Details);
            kontrahent.KontrahentStatusVat = new KontrahentStatusVat(kontrahent);
            kontrahent.KontrahentStatusVat.FillDataWithResult(vat);
            // The KRS comes from the result only when the contractor has none, so an entered KRS
            // is kept.
            if (string.IsNullOrEmpty(kontrahent.Krs))
                kontrahent.Krs = vat.ResultKrs;
            Assert.Equal(VatStatusKind.PODMIOT_VAT_CZYNNY, kontrahent.KontrahentStatusVat.StatusPodatnikaVat);
            Assert.Equal("0000123456", kontrahent.Krs);
            Assert.Equal("UL. DŁUGA 1, 00-001 WARSZAWA", kontrahent.KontrahentStatusVat.WorkingAddress);
            Assert.Equal(new DateTime(2015, 3, 1), kontrahent.KontrahentStatusVat.RegistrationDate);
            Assert.False(string.IsNullOrEmpty(kontrahent.KontrahentStatusVat.IdentyfikatorZapytaniaStatusVat));

            var s = kontrahent.KontrahentStatusVat;
            Assert.Equal(1, Drukuj("status.pdf", new ReportWhiteListVatStatus(new DataForGeneratingVatStatusReport(
                new IdentyficationData(kontrahent.NazwaPelnaKontrahenta, kontrahent.Nip, kontrahent.Regon, kontrahent.Krs, s.WorkingAddress, s.ResidenceAddress),
                kontrahent.BankAccountNumber, s.StatusPodatnikaVat.ToString(),
                new RegistrationData(s.RegistrationDate, s.RegistrationDenialDate, s.RegistrationDenialBasis, s.RemovalDate, s.RemovalBasis, s.RestorationDate, s.RestorationBasis),
                new ReportInfo(s.DataRaportuStatusuPodatnikaVat, s.DataWywolaniaZapytaniaRaportuStatusuPodatnikaVat, s.IdentyfikatorZapytaniaStatusVat)))));

            // An account not assigned to the NIP still gives a successful status. Its result is
            // only checked and is never put on the contractor.
            var obce = CheckingVatStatus.VatStatus.CheckSubjectAccountStatus(kontrahent.Nip, "27114020043423667127684268", null, VatStatusApiMethod.CHECK_BANK_ACCOUNT_BY_NIP, false, ProductServerAddressManager.Instance);
            Assert.True(obce.Status.Success, obce.Status.Message + " " + obce.Status.Details);
            Assert.Equal(AccountStatusKind.RACHUNEK_NIE_JEST_PRZYPISANY_DO_PODATNIKA, obce.AccountStatusKind);

            // Only this second account, which is assigned to the NIP, is stored on the contractor,
            // both as its account status and as its bank account number.
            var konto = CheckingVatStatus.VatStatus.CheckSubjectAccountStatus(kontrahent.Nip, "95102010261049746507529170", null, VatStatusApiMethod.CHECK_BANK_ACCOUNT_BY_NIP, false, ProductServerAddressManager.Instance);
            Assert.True(konto.Status.Success, konto.Status.Message + " " + konto.Status.Details);
            kontrahent.KontrahentStatusKonta = new KontrahentStatusKonta(kontrahent);
            kontrahent.KontrahentStatusKonta.FillDataWithResult(konto);
            kontrahent.BankAccountNumber = konto.AccountNumber;
            Assert.Equal(AccountStatusKind.RACHUNEK_PRZYPISANY_DO_PODATNIKA, kontrahent.KontrahentStatusKonta.StatusKontaPodatnikaVat);
            Assert.Equal("95102010261049746507529170", kontrahent.BankAccountNumber);

            var k = kontrahent.KontrahentStatusKonta;
            // The account report passes no working or residence address and no registration data,
            // only the identification, the account and the query info.
            Assert.Equal(1, Drukuj("konto.pdf", new ReportWhiteListAccountSignedToSubject(new DataForGeneratingVatStatusReport(
                new IdentyficationData(kontrahent.NazwaPelnaKontrahenta, kontrahent.Nip, kontrahent.Regon, kontrahent.Krs, null, null),
                kontrahent.BankAccountNumber, k.StatusKontaPodatnikaVat.ToString(), null,
                new ReportInfo(k.DataRaportuStatusuKontaPodatnikaVat, k.DataWywolaniaZapytaniaRaportuStatusuKontaPodatnikaVat, k.IdentyfikatorZapytaniaPrzypisaneKonto)))));
        }
    }
}
