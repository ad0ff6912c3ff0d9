using System.IO;
using IxraVo.Klasy;
using Xunit;

namespace BraneTor.Tests.EDeklaracje
{
    public class XmlValidationTests
    {
        private const string Schema =
            "<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\" targetNamespace=\"http://crd.gov.pl/wzor/test/\" xmlns=\"http://crd.gov.pl/wzor/test/\" elementFormDefault=\"qualified\">" +
            "<xs:element name=\"Deklaracja\"><xs:complexType><xs:sequence><xs:element name=\"NIP\" type=\"xs:string\"/><xs:element name=\"Kwota\" type=\"xs:decimal\"/></xs:sequence></xs:complexType></xs:element></xs:schema>";

        [Fact]
        public void DeclarationIsValidatedAgainstItsSchemaAndAnInvalidOneRefused()
        {
            string xsd = Path.Combine(Path.GetTempPath(), "ixravo-test-" + System.Guid.NewGuid().ToString("N") + ".xsd");
            File.WriteAllText(xsd, Schema);
            try
            {
                var poprawna = Xml.ValidXML("<Deklaracja xmlns=\"http://crd.gov.pl/wzor/test/\"><NIP>5260250274</NIP><Kwota>12.50</Kwota></Deklaracja>", xsd, null);
                var bledna = Xml.ValidXML("<Deklaracja xmlns=\"http://crd.gov.pl/wzor/test/\"><NIP>5260250274</NIP><Kwota>dwanaście</Kwota></Deklaracja>", xsd, "http://crd.gov.pl/wzor/test/");

                Assert.True(poprawna.Status);
                Assert.Equal(0, poprawna.Type);
                Assert.False(bledna.Status);
                Assert.Equal(1, bledna.Type);
                Assert.Contains("Kwota", bledna.Message);
            }
            finally
            {
                File.Delete(xsd);
            }
        }
    }
}
