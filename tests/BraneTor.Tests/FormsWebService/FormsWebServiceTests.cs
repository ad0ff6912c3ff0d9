using System.Linq;
using System.Net;
using System.Text;
using WzoryDrukowWebService;
using WzoryDrukowWebService.DrukiWebService;
using Xunit;

namespace BraneTor.Tests.FormsWebService
{
    public class FormsWebServiceTests
    {
        public FormsWebServiceTests()
        {
            // Fails the whole class up front if the service the client talks to cannot be
            // obtained.
            Assert.NotNull(FormsServiceStandIn.Service);
        }

        [Fact]
        public void PackageFormsAreAnsweredWithTheNewestFileOfTheirVersionAndTheirAttachmentsChecked()
        {
            using (var client = DrukiWebServiceConnectionProxy.Instance.GetClient())
            {
                // Each entry carries its own Guid so answers can be matched back to what was sent.
                var package = new IdDrukIdWersja
                {
                    IdDruk = 101, IdWersja = 20, Guid = "a1",
                    Zalaczniki = new[] { new IdDrukIdWersja { IdDruk = 102, IdWersja = 5, Guid = "a2" }, new IdDrukIdWersja { IdDruk = 201, IdWersja = 28, Guid = "a3" } }
                };

                // There is one answer per top-level form, and its attachments are answered inside
                // it in the order sent.
                DrukiPaczkaInfo result = client.DrukiNajnowszaWersjaPliku(new[] { package });

                Assert.True(result.Status);
                DrukPaczkaInfo form = result.ListaDrukow.Single();
                Assert.Equal("a1", form.Guid);
                Assert.True(form.Status);
                Assert.False(form.NieIstnieje);
                // Version 20 is not current. The answer keeps the requested version 20 and gives
                // its newest file, 3, with a link to that file.
                Assert.False(form.Aktualny);
                Assert.Equal(20, form.DrukPaczka.IdWersja);
                Assert.Equal(3, form.DrukPaczka.IdWersjaPlik);
                Assert.EndsWith("/files/vat7_20.dzip", form.DrukPaczka.LinkDoPliku);
                Assert.Equal(new[] { "a2", "a3" }, form.Zalaczniki.Select(z => z.Guid));
                // An attachment can be current on its own while its main form is not.
                Assert.True(form.Zalaczniki[0].Aktualny);
                Assert.False(form.Zalaczniki[0].NieJestZalacznikiem);
                // Form 201 is answered inside the batch but flagged as not being an attachment of
                // 101.
                Assert.True(form.Zalaczniki[1].NieJestZalacznikiem);
            }
        }

        [Fact]
        public void FormInformationAndDownloadLinkAreFoundAndTheLinkServesTheFile()
        {
            using (var client = DrukiWebServiceConnectionProxy.Instance.GetClient())
            {
                InformacjeODruku information = client.PobierzInformacjeODruku(new IdDrukIdWersja { IdDruk = 101, IdWersja = 21 });
                // With idDruk null, the form is found by its kind and document version alone.
                DrukPaczkaInfo document = client.PobierzDrukInfo(new PobierzDrukInput { idDruk = null, rodzajDruku = 2, wersjaDokumentu = "4" });

                Assert.True(information.Status);
                Assert.Contains("VAT-7 (21)", information.InformacjeODrukuHTML);
                Assert.True(document.Status);
                Assert.False(document.NieIstnieje);
                Assert.Equal(302, document.DrukPaczka.IdDruk);
                Assert.Equal("JPK_FA(4)", document.DrukPaczka.NazwaSkrocona);
                // The returned link must actually serve the file's content, not just be well
                // formed.
                using (var web = new WebClient())
                    Assert.Contains("JPK_FA(4)", Encoding.UTF8.GetString(web.DownloadData(document.DrukPaczka.LinkDoPliku)));
            }
        }

        [Fact]
        public void RelatedFormsOfAFormAreListedAndOnlyThoseAreFound()
        {
            using (var client = DrukiWebServiceConnectionProxy.Instance.GetClient())
            {
                // Version 21 is current, and its related forms come inside the package.
                DrukPaczkaInfo form = client.DrukNajnowszaWersjaPliku(new IdDrukIdWersja { IdDruk = 101, IdWersja = 21 }, false);
                GetRelatedFormInformationOutParams related = client.GetRelatedFormInformation(101, 103, 3);
                // Asking about a form that is not related to 101 fails with a message naming it
                // and no form.
                GetRelatedFormInformationOutParams notRelated = client.GetRelatedFormInformation(101, 202, 19);

                Assert.True(form.Aktualny);
                Assert.Equal(new[] { 102, 103 }, form.DrukPaczka.DrukiPowiazane.Select(d => d.IdDruk));
                Assert.True(related.Success);
                Assert.Equal("ORD-ZU", related.RelatedForm.NazwaSkrocona);
                Assert.Equal(99, related.RelatedForm.IleRazy);
                Assert.True(related.RelatedForm.PozwolNaImportZDysku);
                Assert.False(notRelated.Success);
                Assert.Contains("202", notRelated.Message);
                Assert.Null(notRelated.RelatedForm);
            }
        }

        [Fact]
        public void JpkFileInformationIsFoundForItsHeaderOnly()
        {
            using (var client = DrukiWebServiceConnectionProxy.Instance.GetClient())
            {
                // The call goes through the port-type interface, whose request and response wrap
                // the parameters.
                NordazoDrukiPortType service = client;
                JpkFileInformationOutParams found = service.GetJpkFileInformation(new GetJpkFileInformationRequest
                {
                    JpkFileInformationInParams = new JpkFileInformationInParams { KodFormularza = "JPK_VAT", KodSystemowy = "JPK_V7M (2)", WariantFormularza = "2", WersjaSchemy = "1-0E" }
                }).JpkFileInformationOutParams;
                // Same form code and schema, but with a system code and variant that no file
                // matches.
                JpkFileInformationOutParams notFound = service.GetJpkFileInformation(new GetJpkFileInformationRequest
                {
                    JpkFileInformationInParams = new JpkFileInformationInParams { KodFormularza = "JPK_VAT", KodSystemowy = "JPK_V7M (3)", WariantFormularza = "3", WersjaSchemy = "1-0E" }
                }).JpkFileInformationOutParams;

                Assert.True(found.Success);
                JpkFileInformation file = ((JpkFileInformation[])found.Files).Single();
                Assert.Equal("JPK_V7M(2)", file.FormName);
                Assert.EndsWith("/files/jpk_v7m_2.dzip", file.FilePath);
                Assert.False(notFound.Success);
                Assert.Contains("JPK_V7M (3)", notFound.Message);
                // Files may be null on a miss, and the check treats null as empty.
                Assert.Empty(notFound.Files ?? new JpkFileInformation[0]);
            }
        }

        [Fact]
        public void FinancialStatementFileInformationIsFoundForItsHeaderAndColumnsOnly()
        {
            using (var client = DrukiWebServiceConnectionProxy.Instance.GetClient())
            {
                NordazoDrukiPortType service = client;
                // The column count is part of the match.
                var header = new FinancialStatementFileInformationInParams { KodSprawozdania = "SprFinJednostkaInnaWZlotych", KodSystemowy = "SFJINZ (1)", WariantSprawozdania = "1", WersjaSchemy = "1-0", LiczbaKolumn = 2 };
                FinancialStatementFileInformationOutParams found = service.GetFinancialStatementFileInformation(
                    new GetFinancialStatementFileInformationRequest { financialStatementFileInformationInParams = header }).financialStatementFileInformationOutParams;
                // Only LiczbaKolumn changes on the reused header, so the miss comes from the
                // column count alone.
                header.LiczbaKolumn = 3;
                FinancialStatementFileInformationOutParams notFound = service.GetFinancialStatementFileInformation(
                    new GetFinancialStatementFileInformationRequest { financialStatementFileInformationInParams = header }).financialStatementFileInformationOutParams;

                Assert.True(found.Success);
                // There is one file per calculations unit, in the order 1 then 2.
                Assert.Equal(new[] { 1, 2 }, found.Files.Select(f => f.CalculationsUnit));
                Assert.Equal(new[] { "sfjinz_1_zl.dzip", "sfjinz_1_tys.dzip" }, found.Files.Select(f => f.FileName));
                Assert.False(notFound.Success);
                Assert.False(string.IsNullOrEmpty(notFound.Message));
            }
        }

        [Fact]
        public void UnknownFormIsAnsweredAsNonExistentWithoutAPackage()
        {
            using (var client = DrukiWebServiceConnectionProxy.Instance.GetClient())
            {
                // An unknown form is still a successful call: NieIstnieje is set, no package is
                // given, and the Guid is echoed back.
                DrukPaczkaInfo unknown = client.DrukNajnowszaWersjaPliku(new IdDrukIdWersja { IdDruk = 999, IdWersja = 1, Guid = "u1" }, false);

                Assert.True(unknown.Status);
                Assert.True(unknown.NieIstnieje);
                Assert.False(unknown.Aktualny);
                Assert.Equal("u1", unknown.Guid);
                Assert.Null(unknown.DrukPaczka);
                Assert.Contains("999", unknown.Komunikat);
            }
        }
    }
}
