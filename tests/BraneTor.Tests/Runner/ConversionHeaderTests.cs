using System.Collections.Generic;
using System.IO;
using System.Linq;
using BraneTor.Tests.FormsWebService;
using DrukProject.ElectronicFinancialStatements.Enums;
using PelraVia.FinancialStatement.Tools.FileDownloader;
using PelraVia.FinancialStatement.Tools.FilesInformationGetter;
using PelraVia.FinancialStatement.Tools.XmlParser;
using PelraVia.FinancialStatement.XmlStructure;
using PelraVia.General.Tools.FileDownloader;
using PelraVia.General.Tools.FilesInformationGetter;
using PelraVia.Jpk.Tools.FilesInformationGetter;
using WzoryDrukowWebService;
using Xunit;

namespace BraneTor.Tests.Runner
{
    /// <summary>
    /// The caller's first steps (003 ConversionManagers): the XML header read, then the template
    /// files for it asked of the forms service stand-in.
    /// </summary>
    public class ConversionHeaderTests
    {
        /// <summary>
        /// {0} takes extra amount elements: KwotaA and KwotaB give two columns, and adding KwotaB1
        /// gives three.
        /// </summary>
        private const string Statement = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><JednostkaInna><Naglowek><OkresOd>2024-01-01</OkresOd>"
            + "<KodSprawozdania kodSystemowy=\"SFJINZ (1)\" wersjaSchemy=\"1-0\">SprFinJednostkaInnaWZlotych</KodSprawozdania>"
            + "<WariantSprawozdania>1</WariantSprawozdania></Naglowek><Bilans><Aktywa><KwotaA>10</KwotaA><KwotaB>9</KwotaB>{0}</Aktywa></Bilans></JednostkaInna>";

        private static Sprawozdanie Parse(string xml)
        {
            // The parser loads from a path, so the XML goes to a temp file that is deleted even
            // when parsing throws.
            string path = Path.GetTempFileName();
            try
            {
                File.WriteAllText(path, xml);
                var parser = new FinancialStatementXmlParser();
                parser.LoadXml(path);
                return parser.GetStatementInfo();
            }
            finally
            {
                File.Delete(path);
            }
        }

        private static FinancialStatementOnlineFilesInfo LookUp(Sprawozdanie statement)
        {
            using (var client = DrukiWebServiceConnectionProxy.Instance.GetClient())
            {
                // The four header values and the column count together select the template.
                return new FinancialStatementFilesInformationGetter(client).GetFilesInformation(new FinancialStatementParams
                {
                    KodFormularza = statement.Naglowek.KodFormularza, KodSystemowy = statement.Naglowek.KodSystemowy,
                    WariantFormularza = statement.Naglowek.WariantFormularza, WersjaSchemy = statement.Naglowek.WersjaSchemy, LiczbaKolumn = statement.LiczbaKolumn
                });
            }
        }

        public ConversionHeaderTests()
        {
            // Fails every test here early if FormsServiceStandIn.Service is not set up.
            Assert.NotNull(FormsServiceStandIn.Service);
        }

        [Fact]
        public void FinancialStatementHeaderIsReadAndItsTemplateFilesFoundForItsColumns()
        {
            Sprawozdanie twoColumns = Parse(string.Format(Statement, ""));
            Sprawozdanie threeColumns = Parse(string.Format(Statement, "<KwotaB1>8</KwotaB1>"));

            Assert.Equal("SprFinJednostkaInnaWZlotych", twoColumns.Naglowek.KodFormularza);
            Assert.Equal("SFJINZ (1)", twoColumns.Naglowek.KodSystemowy);
            Assert.Equal("1-0", twoColumns.Naglowek.WersjaSchemy);
            Assert.Equal("1", twoColumns.Naglowek.WariantFormularza);
            Assert.Equal(2, twoColumns.LiczbaKolumn);
            Assert.Equal(3, threeColumns.LiczbaKolumn);
            // A document without Naglowek parses to null, not to an exception.
            Assert.Null(Parse("<JednostkaInna><Bilans /></JednostkaInna>"));

            FinancialStatementOnlineFilesInfo found = LookUp(twoColumns);
            FinancialStatementOnlineFilesInfo notFound = LookUp(threeColumns);

            Assert.True(found.Success);
            // Two files, in this order: złotówki, then tysiące.
            Assert.Equal(new List<TypeOfCalculationsUnit> { TypeOfCalculationsUnit.ZLOTOWKI, TypeOfCalculationsUnit.TYSIACE }, found.Files.Select(f => f.CalculationsUnit).ToList());
            Assert.EndsWith("/files/sfjinz_1_zl.dzip", found.Files[0].FilePath);
            // With three columns no template matches: Success is false, the message names the form
            // code, and Files is null, not empty.
            Assert.False(notFound.Success);
            Assert.Contains("SprFinJednostkaInnaWZlotych", notFound.Message);
            Assert.Null(notFound.Files);
        }

        [Fact]
        public void JpkTemplateFileIsFoundForItsHeaderOnly()
        {
            using (var client = DrukiWebServiceConnectionProxy.Instance.GetClient())
            {
                var getter = new JpkFilesInformationGetter(client);
                OnlineFilesInfo found = getter.GetFilesInformation(new DeclarationParams { KodFormularza = "JPK_FA", KodSystemowy = "JPK_FA (4)", WariantFormularza = "4", WersjaSchemy = "1-0" });
                // Only system code "JPK_FA (4)" is served, so variant 3 is not found.
                OnlineFilesInfo notFound = getter.GetFilesInformation(new DeclarationParams { KodFormularza = "JPK_FA", KodSystemowy = "JPK_FA (3)", WariantFormularza = "3", WersjaSchemy = "1-0" });

                Assert.True(found.Success);
                Assert.Equal("JPK_FA(4)", found.Files.Single().FormName);
                Assert.EndsWith("/files/jpk_fa_4.dzip", found.Files.Single().FilePath);
                Assert.False(notFound.Success);
                Assert.Null(notFound.Files);
            }
        }
    }
}
