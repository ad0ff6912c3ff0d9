using System;
using System.IO;
using System.Xml.Serialization;
using IxraVo.JPK.Classes;
using IxraVo.JPK.Entities;
using IxraVo.JPK.Entities.InitUpload;
using JpkGateStub;
using NORDAZO.JPK;
using Xunit;

namespace BraneTor.Tests.EDeklaracje
{
    /// <summary>
    /// Shares the IxraVo settings collection, because the JPK gate address is overwritten.
    /// </summary>
    [Collection("IxraVo.Properties.Settings")]
    public class JpkUploadTests
    {
        /// <summary>
        /// Azurite's blob store, started by .ci/run (AZURITE_BLOB, default 127.0.0.1:10000).
        /// </summary>
        private static string BlobStore => "DefaultEndpointsProtocol=http;AccountName=devstoreaccount1;AccountKey=Eby8vdM02xNOcqFlqUwJPLlmEtlCDXJ1OUzFT50uSRZ6IFsuFq2UVErCz4I6tq/K1SZFPTOtr/KBHBeksoGMGw==;BlobEndpoint=http://"
            + (Environment.GetEnvironmentVariable("AZURITE_BLOB") ?? "127.0.0.1:10000") + "/devstoreaccount1;";

        [Fact]
        public void EncryptedJpkIsUploadedAndItsStatusRead()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ixravo-jpk-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            using (var bramka = new JpkGate(BlobStore))
            {
                IxraVo.Properties.Settings.Default["IxraVo_JPK_GateService"] = bramka.Address;
                string jpk = Path.Combine(folder, "JPK_VAT.xml");
                File.WriteAllText(jpk, "<JPK xmlns=\"http://jpk.mf.gov.pl/wzor/2022/02/17/02171/\"><Naglowek/></JPK>");
                // The archive becomes "JPK_VAT.xml.zip". Its encrypted form is declared as
                // "JPK_VAT.xml.zip.aes" in InitUpload.
                Compress.CompressFile(jpk, jpk + ".zip");
                var szyfrowanie = new Encryption();
                byte[] dane = szyfrowanie.EncryptAes(File.ReadAllBytes(jpk + ".zip"));
                // InitUpload must be on disk before sending, because it is read from DocumentPath
                // by file name.
                ZapiszInitUpload(Path.Combine(folder, "InitUpload.xml"), szyfrowanie, jpk, dane);
                var narzedzia = new JpkDocumentToolsForSending { DocumentPath = folder };

                ProcessedResponse init = narzedzia.InitUploadProcessResponse(narzedzia.SendDocumentInitUpload("InitUpload.xml"));
                // These are direct casts, so a reply that is not OK throws before the asserts run.
                var sesja = (InitUploadResponseOK)init.Response;
                var azure = narzedzia.SendToAzureServer(sesja, dane);
                ProcessedResponse koniec = narzedzia.FinishUploadProcessResponse(narzedzia.SendDocumentFinishUpload(sesja));
                ProcessedResponse odpowiedz = narzedzia.StatusProcessResponse(narzedzia.SendDocumentGetStatus(sesja.ReferenceNumber));
                var status = (StatusResponseOK)odpowiedz.Response;
                // An unknown reference still parses as StatusResponseOK, and it carries code 404.
                var nieznany = (StatusResponseOK)narzedzia.StatusProcessResponse(narzedzia.SendDocumentGetStatus("0123456789abcdef")).Response;

                Assert.True(init.Status.Success);
                Assert.True(azure.Success, azure.Details);
                Assert.True(koniec.Status.Success);
                Assert.True(odpowiedz.Status.Success);
                Assert.Equal(200, status.GetCode());
                Assert.Contains(sesja.ReferenceNumber, status.Upo);
                Assert.Equal(404, nieznany.GetCode());
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public void StatusOfAnEmptyReplyIsNoSuccess()
        {
            Assert.False(new JpkDocumentToolsForSending().StatusProcessResponse(string.Empty).Status.Success);
        }

        /// <summary>
        /// Writes the InitUpload request for a single encrypted part. The document hash and length
        /// come from the plain XML, while the part's hash and length come from the encrypted bytes.
        /// </summary>
        private static void ZapiszInitUpload(string sciezka, Encryption szyfrowanie, string jpk, byte[] dane)
        {
            var dokument = new ArrayOfDocumentTypeDocument
            {
                FormCode = new DocumentTypeFormCode { systemCode = "JPK_V7M (2)", schemaVersion = "1-0E", Value = "JPK_VAT" },
                FileName = Path.GetFileName(jpk),
                ContentLength = new FileInfo(jpk).Length,
                HashValue = new DocumentTypeHashValue { Value = Convert.ToBase64String(szyfrowanie.GenerateSHA256Key(jpk)) },
                FileSignatureList = new DocumentTypeFileSignatureList { filesNumber = 1 }
            };
            // OrdinalNumber 1 and the single part agree with filesNumber = 1.
            var czesc = new FileSignatureType { OrdinalNumber = 1, FileName = "JPK_VAT.xml.zip.aes", ContentLength = dane.Length };
            czesc.HashValue.Value = szyfrowanie.GetHashFromBytes(dane);
            dokument.FileSignatureList.FileSignature.Add(czesc);
            var initUpload = new InitUploadType
            {
                EncryptionKey = new InitUploadTypeEncryptionKey { Value = Convert.ToBase64String(szyfrowanie.Aes.Key) },
                DocumentList = new ArrayOfDocumentType { Document = dokument }
            };
            using (var plik = File.Create(sciezka))
                new XmlSerializer(typeof(InitUploadType)).Serialize(plik, initUpload);
        }
    }
}
