using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using EDeklaracjeGateStub;
using IxraVo.eDeklaracjeWebService;
using IxraVo.Klasy;
using Xunit;

namespace BraneTor.Tests.EDeklaracje
{
    [Collection("IxraVo.Properties.Settings")]
    public class EDeklaracjeGateTests
    {
        private const string Deklaracja =
            "<Deklaracja xmlns=\"http://crd.gov.pl/wzor/2023/01/01/1/\"><Naglowek><KodFormularza kodSystemowy=\"PIT-11 (29)\">PIT-11</KodFormularza></Naglowek><Podmiot1><NIP>5260250274</NIP></Podmiot1></Deklaracja>";

        [Fact]
        public void SignedDeclarationIsSentAndItsUpoFetchedByReferenceNumber()
        {
            using (var bramka = new EDeklaracjeGate())
            {
                IxraVo.Properties.Settings.Default["IxraVo_eDedklaracjeWebService_GateService"] = bramka.Address;
                var service = new GateService();

                var wyslano = new SendDocumentResponse(service.sendDocument(new sendDocument { document = Podpisz(Deklaracja) }));

                Assert.Equal(102, wyslano.Status);
                Assert.False(string.IsNullOrEmpty(wyslano.RefId));
                requestUPOResponse upo = service.requestUPO(new requestUPO { refId = wyslano.RefId });
                Assert.Equal(200, upo.status);
                var potwierdzenie = new XmlDocument();
                potwierdzenie.LoadXml(upo.upo);
                Assert.Equal(wyslano.RefId, potwierdzenie.DocumentElement["NumerReferencyjny"].InnerText);
                Assert.Equal("PIT-11", potwierdzenie.DocumentElement["KodFormularza"].InnerText);
            }
        }

        [Fact]
        public void UnknownReferenceNumberAndUnsignedDocumentHaveNoUpo()
        {
            using (var bramka = new EDeklaracjeGate())
            {
                IxraVo.Properties.Settings.Default["IxraVo_eDedklaracjeWebService_GateService"] = bramka.Address;
                var service = new GateService();

                requestUPOResponse nieznany = service.requestUPO(new requestUPO { refId = "0123456789abcdef0123456789abcdef" });
                var wyslano = service.sendDocument(new sendDocument { document = Encoding.UTF8.GetBytes(Deklaracja) });
                requestUPOResponse bezPodpisu = service.requestUPO(new requestUPO { refId = wyslano.refId });

                Assert.Equal(300, nieznany.status);
                Assert.Null(nieznany.upo);
                Assert.Equal(413, bezPodpisu.status);
                Assert.Null(bezPodpisu.upo);
            }
        }

        internal static byte[] Podpisz(string xml)
        {
            var certyfikat = new X509Certificate2(Path.Combine(SourceFolder(), "..", "XmlTools", "signer.pfx"), "", X509KeyStorageFlags.Exportable);
            var dokument = new XmlDocument { PreserveWhitespace = true };
            dokument.LoadXml(xml);
            var podpis = new SignedXml(dokument) { SigningKey = certyfikat.PrivateKey };
            var referencja = new Reference("");
            referencja.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            podpis.AddReference(referencja);
            podpis.KeyInfo = new KeyInfo();
            podpis.KeyInfo.AddClause(new KeyInfoX509Data(certyfikat));
            podpis.ComputeSignature();
            dokument.DocumentElement.AppendChild(dokument.ImportNode(podpis.GetXml(), true));
            return Encoding.UTF8.GetBytes(dokument.OuterXml);
        }

        private static string SourceFolder([CallerFilePath] string sourcePath = "") => Path.GetDirectoryName(sourcePath);
    }
}
