using System;
using System.IO;
using BraneTor.Tests.FormsWebService;
using ElectronicFinancialStatements.Helpers;
using WzoryDrukowUstawienia;
using Xunit;

namespace BraneTor.Tests.FinancialStatements
{
    public class KasRulesTests
    {
        [Fact]
        public void StatementFileOverTheKasLimit_IsRefused()
        {
            string path = Path.GetTempFileName();
            try
            {
                long limit = ElectronicFinancialStatementSettings.KasApiFinancialStatementMaxFileSizeInMB * 1024L * 1024L;
                var validator = new FinancialStatementFileSizeValidatorForKas();
                using (var file = File.OpenWrite(path)) file.SetLength(limit);
                Assert.True(validator.CheckFinancialStatementXmlFileMaxSize(path).Success);
                using (var file = File.OpenWrite(path)) file.SetLength(limit + 1);
                Assert.False(validator.CheckFinancialStatementXmlFileMaxSize(path).Success);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void KrsSignatureFilterPermission_IsReadFromTheFormsService()
        {
            var catalogue = FormsServiceStandIn.Service.Catalogue;
            Assert.True(new KrsSignaturesConfigurationChecker().AllowSignaturesWithXmlDsigFilter2);
            catalogue.AllowXmlDsigFilter2ForKrs = false;
            try
            {
                Assert.False(new KrsSignaturesConfigurationChecker().AllowSignaturesWithXmlDsigFilter2);
            }
            finally
            {
                catalogue.AllowXmlDsigFilter2ForKrs = true;
            }
        }
    }
}
