using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using System.Xml.Serialization;
using ElectronicFinancialStatements.KasApi.ApiFiles;
using ElectronicFinancialStatements.KasApi.ApiFiles.InitRequest;
using ElectronicFinancialStatements.KasApi.ApiStatusCodes;
using ElectronicFinancialStatements.KasApi.Client;
using ElectronicFinancialStatements.KasApi.Configuration;
using ElectronicFinancialStatements.Properties;
using KasApiStub;
using Xunit;
using Finish = ElectronicFinancialStatements.KasApi.ApiFiles.FinishRequest;

namespace BraneTor.Tests.FinancialStatements
{
    /// <summary>
    /// KasApiAddress is a process-wide setting, so the tests that set it share this collection.
    /// </summary>
    [Collection("KasApiAddress")]
    public class KasApiClientTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own service, which Dispose shuts down.
        /// </summary>
        private readonly KasApiService service = new KasApiService();
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly KasApiClient client;

        public KasApiClientTests()
        {
            Directory.CreateDirectory(folder);
            // The address is set before ConfigCreator.Get builds the client's configuration.
            Settings.Default["KasApiAddress"] = service.Address;
            client = new KasApiClient(ConfigCreator.Get(false));
        }

        public void Dispose()
        {
            service.Dispose();
            Directory.Delete(folder, true);
        }

        [Fact]
        public void Package_IsInitiatedUploadedFinished_AndUpoComes()
        {
            byte[] encrypted = Encoding.UTF8.GetBytes("encrypted package " + Guid.NewGuid());
            string encryptedPath = Path.Combine(folder, "SprawozdanieFinansowe.zip.aes");
            File.WriteAllBytes(encryptedPath, encrypted);

            RequestResponse<ElectronicFinancialStatements.KasApi.ApiFiles.InitResponse.InitResponse> init = client.SendInitAsync(InitRequestXml(encrypted)).Result;
            Assert.True(init.Status, init.Message + init.ApiResponseAsJson());
            string reference = init.ApiResponse.ReferenceNumber;
            // The init answer carries the reference number again as the session token, and the
            // upload's file id as DocumentReferenceNumber.
            Assert.Equal(reference, init.ApiResponse.GetHederEntryValue("SessionToken"));
            string fileId = init.ApiResponse.GetHederEntryValue("DocumentReferenceNumber");

            // Code 100 means the session is open with nothing uploaded yet, and finishing is
            // refused until the file arrives.
            Assert.Equal(100, client.SendStatusAsync(reference).Result.ApiResponse.Code);
            Assert.False(client.SendFinishAsync(FinishRequestXml(reference)).Result.Status);

            RequestResponse<bool> put = client.PutFileAsync(encryptedPath, reference, fileId, CancellationToken.None).Result;
            Assert.True(put.Status && put.ApiResponse, put.Message + put.ApiResponseAsJson());

            var finish = client.SendFinishAsync(FinishRequestXml(reference)).Result;
            Assert.True(finish.Status, finish.ApiResponseAsJson());
            Assert.Equal(reference, finish.ApiResponse.ReferenceNumber);

            var status = client.SendStatusAsync(reference).Result;
            Assert.True(status.Status);
            Assert.True(new StatusCodeRepo().GetCode(status.ApiResponse.Code).IsFinalSuccess);
            // The UPO arrives as Base64-encoded XML naming the reference number and the encrypted
            // file declared in init.
            XElement upo = XElement.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(status.ApiResponse.Upo.Value)));
            Assert.Equal(reference, upo.Element("NumerReferencyjny").Value);
            Assert.Equal("SprawozdanieFinansowe.zip.aes", upo.Element("NazwaPliku").Value);
        }

        [Fact]
        public void UnknownReferenceNumber_AndChangedFile_AreRefused()
        {
            // For an unknown reference number ApiResponse is null and the HTTP code is found in
            // ApiException.
            var status = client.SendStatusAsync("0000").Result;
            Assert.False(status.Status);
            Assert.Null(status.ApiResponse);
            Assert.Equal(404, status.ApiException.Code);

            byte[] encrypted = Encoding.UTF8.GetBytes("encrypted package");
            var init = client.SendInitAsync(InitRequestXml(encrypted)).Result;
            string changed = Path.Combine(folder, "changed.aes");
            // The file has the same length with one letter changed, so only the hashes differ from
            // those declared in init, and the upload gets 400.
            File.WriteAllBytes(changed, Encoding.UTF8.GetBytes("encrypted packagE"));
            var put = client.PutFileAsync(changed, init.ApiResponse.ReferenceNumber, init.ApiResponse.GetHederEntryValue("DocumentReferenceNumber"), CancellationToken.None).Result;
            Assert.False(put.Status);
            Assert.False(put.ApiResponse);
            Assert.Equal(400, put.ApiException.Code);
        }

        private static string InitRequestXml(byte[] encrypted)
        {
            // FileSize is a decimal string, and both hashes are Base64; for example, the
            // three-byte package content gives FileSize "3".
            FileHashType Hash(byte[] content) => new FileHashType
            {
                FileSize = content.Length.ToString(),
                HashMD5 = new FileHashTypeHashMD5 { Value = Convert.ToBase64String(MD5.Create().ComputeHash(content)) },
                HashSHA = new FileHashTypeHashSHA { Value = Convert.ToBase64String(SHA256.Create().ComputeHash(content)) }
            };
            var request = new InitRequest
            {
                PackageSignature = new PackageSignatureType
                {
                    Package = new PackageSignatureTypePackage { Value = "SprawozdanieFinansowe.zip" },
                    FileHash = Hash(new byte[] { 1, 2, 3 }),
                    FileSignatureList = new PackageSignatureTypeFileSignatureList
                    {
                        FileSignature = new FileSignatureType { FileName = "SprawozdanieFinansowe.zip.aes", FileHash = Hash(encrypted) }
                    }
                },
                Encryption = new EncryptionType
                {
                    EncryptionKey = new EncryptionTypeEncryptionKey { Value = Convert.ToBase64String(new byte[256]) },
                    EncryptionInitializationVector = new EncryptionTypeEncryptionInitializationVector { Value = Convert.ToBase64String(new byte[16]) },
                    EncryptionAlgorithm = new EncryptionAlgorithmType()
                }
            };
            return Serialize(request);
        }

        private static string FinishRequestXml(string reference)
        {
            // Finish names the same package and encrypted file as init, under the session's
            // reference number.
            return Serialize(new Finish.FinishRequest
            {
                ReferenceNumber = reference,
                PackageSignature = new Finish.PackageSignatureType
                {
                    PackageName = "SprawozdanieFinansowe.zip",
                    FileSignatureList = new Finish.PackageSignatureTypeFileSignatureList { FileSignature = new Finish.FileSignatureType { FileName = "SprawozdanieFinansowe.zip.aes" } }
                }
            });
        }

        private static string Serialize(object request)
        {
            var text = new StringWriter();
            // Serializing by the runtime type lets Init and Finish each get their own root
            // element; StringWriter makes the declaration say utf-16.
            new XmlSerializer(request.GetType()).Serialize(text, request);
            return text.ToString();
        }
    }
}
