using System;
using System.IO;
using BraneTor.Tests.FormsWebService;
using ElectronicFinancialStatements;
using ElectronicFinancialStatements.Helpers;
using Nordazo.XmlTools.Signatures;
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
                // The setting is in MB and the check works in bytes; for example, 5 MB is
                // 5,242,880 bytes. Exactly the limit passes and one byte more fails.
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
            // The catalogue is shared, so every change is undone in finally to keep the default
            // "allowed" for the other tests.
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

        [Fact]
        public void KrsRefusesSignaturesWithXPathFilter2_WhenTheFormsServiceForbidsThem()
        {
            // This is a minimal signature with one reference transform, where {0} is the
            // transform's algorithm URI.
            const string signature = "<ds:Signature xmlns:ds=\"http://www.w3.org/2000/09/xmldsig#\"><ds:SignedInfo><ds:Reference URI=\"\"><ds:Transforms><ds:Transform Algorithm=\"{0}\"/></ds:Transforms></ds:Reference></ds:SignedInfo></ds:Signature>";
            var catalogue = FormsServiceStandIn.Service.Catalogue;
            catalogue.AllowXmlDsigFilter2ForKrs = false;
            try
            {
                // The null arguments are never used by the signature check called here.
                var krs = new FinancialStatementAdvancedGeneratorForKrs(null, null, null, new XmlSignaturesManager(), new KrsSignaturesConfigurationChecker());
                Assert.False(krs.CheckIfSignaturesContainsReferenceTransformWithUnhandledAlgorithm(new[] { string.Format(signature, "http://www.w3.org/2002/06/xmldsig-filter2") }).Success);
                // Only the filter2 algorithm is blocked by this setting, and other transforms
                // still pass.
                Assert.True(krs.CheckIfSignaturesContainsReferenceTransformWithUnhandledAlgorithm(new[] { string.Format(signature, "http://www.w3.org/2002/07/decrypt#XML") }).Success);
            }
            finally
            {
                catalogue.AllowXmlDsigFilter2ForKrs = true;
            }
        }
    }
}
