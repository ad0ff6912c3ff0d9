// Stand-in for the KAS e-financial-statement REST API (init, upload, finish, status with UPO): HttpListener on 127.0.0.1, answering from its own records.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Newtonsoft.Json;

namespace KasApiStub
{
    /// <summary>
    /// POST /api/fs/UploadFsInitRequest (InitRequest XML) opens a filing and names the file to upload;
    /// PUT /api/fs/uploadFsUPO/{referenceNumber}/{uniqueid} stores the encrypted file after checking its
    /// size and hashes (and, with the service's private key, decrypts it and checks the package too);
    /// POST /api/fs/UploadFsFinishRequest (FinishRequest XML) closes the filing;
    /// GET /api/fs/byRefNr/{referenceNumber} gives its status and, once closed, the UPO made from the records.
    /// Errors come back as {"Code":..,"Message":..,"Details":..} with a 4xx status.
    /// </summary>
    public sealed class KasApiService : IDisposable
    {
        private static readonly XNamespace Ns = "http://types.svc.gtw.espr.apps.akmf.pl/2018/07/31/0001";

        private sealed class Filing
        {
            public string ReferenceNumber;
            public string FileId;
            public string PackageName;
            public XElement PackageHash;
            public string FileName;
            public XElement FileHash;
            public byte[] Key;
            public byte[] Iv;
            public byte[] Uploaded;
            public DateTime? Finished;
        }

        private sealed class Refusal : Exception
        {
            public readonly int Status;

            public Refusal(int status, string message) : base(message)
            {
                Status = status;
            }
        }

        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, Filing> filings = new Dictionary<string, Filing>();
        private readonly X509Certificate2 serviceCertificate;

        public string Address { get; }

        /// <param name="port">0 takes a free port.</param>
        /// <param name="serviceCertificate">The service's certificate with its private key, to unwrap the AES key; without it the package inside the encrypted file is not checked.</param>
        public KasApiService(int port = 0, X509Certificate2 serviceCertificate = null)
        {
            this.serviceCertificate = serviceCertificate;
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Address = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Address);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                int status = 200;
                object reply;
                try
                {
                    lock (filings)
                    {
                        reply = Handle(context.Request);
                    }
                }
                catch (Refusal refusal)
                {
                    status = refusal.Status;
                    reply = new { Code = refusal.Status, Message = refusal.Message };
                }
                catch (Exception ex) when (ex is System.Xml.XmlException || ex is FormatException || ex is CryptographicException)
                {
                    status = 400;
                    reply = new { Code = 400, Message = "Malformed request", Details = ex.Message };
                }
                byte[] body = Encoding.UTF8.GetBytes(reply == null ? string.Empty : JsonConvert.SerializeObject(reply));
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        private object Handle(HttpListenerRequest request)
        {
            string[] path = request.Url.AbsolutePath.Trim('/').Split('/');
            byte[] body;
            using (var bytes = new MemoryStream())
            {
                request.InputStream.CopyTo(bytes);
                body = bytes.ToArray();
            }
            string operation = path.Length >= 3 && path[0] == "api" && path[1] == "fs" ? path[2] : string.Empty;

            if (request.HttpMethod == "POST" && operation == "UploadFsInitRequest" && path.Length == 3)
            {
                return Init(XDocument.Parse(Encoding.UTF8.GetString(body)).Root);
            }
            if (request.HttpMethod == "PUT" && operation == "uploadFsUPO" && path.Length == 5)
            {
                Upload(Find(path[3]), path[4], body);
                return null;
            }
            if (request.HttpMethod == "POST" && operation == "UploadFsFinishRequest" && path.Length == 3)
            {
                return Finish(XDocument.Parse(Encoding.UTF8.GetString(body)).Root);
            }
            if (request.HttpMethod == "GET" && operation == "byRefNr" && path.Length == 4)
            {
                return State(Find(path[3]));
            }
            throw new Refusal(404, "No such operation: " + request.HttpMethod + " " + request.Url.AbsolutePath);
        }

        private object Init(XElement initRequest)
        {
            XElement package = Required(initRequest, "PackageSignature");
            XElement fileSignature = Required(Required(package, "FileSignatureList"), "FileSignature");
            XElement encryption = Required(initRequest, "Encryption");
            var filing = new Filing
            {
                ReferenceNumber = Guid.NewGuid().ToString("N"),
                FileId = Guid.NewGuid().ToString("N"),
                PackageName = Text(package, "Package"),
                PackageHash = Required(package, "FileHash"),
                FileName = Text(fileSignature, "FileName"),
                FileHash = Required(fileSignature, "FileHash"),
                Iv = Convert.FromBase64String(Text(encryption, "EncryptionInitializationVector"))
            };
            byte[] wrappedKey = Convert.FromBase64String(Text(encryption, "EncryptionKey"));
            if (serviceCertificate != null)
            {
                filing.Key = serviceCertificate.GetRSAPrivateKey().Decrypt(wrappedKey, RSAEncryptionPadding.Pkcs1);
            }
            filings[filing.ReferenceNumber] = filing;
            return new
            {
                filing.ReferenceNumber,
                Timestamp = Timestamp(DateTime.UtcNow),
                PackageSignature = new
                {
                    filing.PackageName,
                    FileSignatureList = new
                    {
                        FileSignature = new
                        {
                            filing.FileName,
                            URL = Address + "api/fs/uploadFsUPO/" + filing.ReferenceNumber + "/" + filing.FileId,
                            Method = "PUT",
                            HeaderEntry = new[]
                            {
                                new { Key = "SessionToken", Value = filing.ReferenceNumber },
                                new { Key = "DocumentReferenceNumber", Value = filing.FileId }
                            }
                        }
                    }
                }
            };
        }

        private void Upload(Filing filing, string fileId, byte[] content)
        {
            if (fileId != filing.FileId)
            {
                throw new Refusal(404, "Unknown file " + fileId + " of filing " + filing.ReferenceNumber);
            }
            if (filing.Finished != null)
            {
                throw new Refusal(409, "Filing " + filing.ReferenceNumber + " is already finished");
            }
            CheckHash(filing.FileName, content, filing.FileHash);
            if (filing.Key != null)
            {
                CheckHash(filing.PackageName, Decrypt(content, filing.Key, filing.Iv), filing.PackageHash);
            }
            filing.Uploaded = content;
        }

        private object Finish(XElement finishRequest)
        {
            Filing filing = Find(Text(finishRequest, "ReferenceNumber"));
            XElement package = Required(finishRequest, "PackageSignature");
            string fileName = Text(Required(Required(package, "FileSignatureList"), "FileSignature"), "FileName");
            if (Text(package, "PackageName") != filing.PackageName || fileName != filing.FileName)
            {
                throw new Refusal(400, "The finish request names other files than the init request");
            }
            if (filing.Uploaded == null)
            {
                throw new Refusal(400, "The file " + filing.FileName + " was not uploaded");
            }
            filing.Finished = filing.Finished ?? DateTime.UtcNow;
            return new { filing.ReferenceNumber, Timestamp = Timestamp(filing.Finished.Value) };
        }

        private object State(Filing filing)
        {
            if (filing.Finished == null)
            {
                return new { filing.ReferenceNumber, Code = 100, Details = "Awaiting the file and the finish request", Timestamp = Timestamp(DateTime.UtcNow) };
            }
            var upo = new XElement("Potwierdzenie",
                new XElement("NumerReferencyjny", filing.ReferenceNumber),
                new XElement("NazwaPaczki", filing.PackageName),
                new XElement("NazwaPliku", filing.FileName),
                new XElement("SkrotPlikuSHA256", Convert.ToBase64String(SHA256.Create().ComputeHash(filing.Uploaded))),
                new XElement("DataWplyniecia", filing.Finished.Value.ToString("yyyy-MM-ddTHH:mm:ssZ")));
            return new
            {
                filing.ReferenceNumber,
                Code = 200,
                Details = "Przetwarzanie poprawne",
                Timestamp = Timestamp(filing.Finished.Value),
                UPO = new { encoding = "Base64", value = Convert.ToBase64String(Encoding.UTF8.GetBytes(upo.ToString(SaveOptions.DisableFormatting))) }
            };
        }

        private Filing Find(string referenceNumber)
        {
            if (referenceNumber == null || !filings.TryGetValue(referenceNumber, out Filing filing))
            {
                throw new Refusal(404, "Unknown reference number " + referenceNumber);
            }
            return filing;
        }

        /// <summary>Size, then each hash given (MD5, SHA-256), in the encoding the request names.</summary>
        private static void CheckHash(string name, byte[] content, XElement fileHash)
        {
            if (Text(fileHash, "FileSize") != content.Length.ToString())
            {
                throw new Refusal(400, name + ": size " + content.Length + " differs from the declared " + Text(fileHash, "FileSize"));
            }
            foreach (XElement hash in fileHash.Elements().Where(e => e.Name.LocalName.StartsWith("Hash")))
            {
                byte[] digest = (hash.Name.LocalName == "HashMD5" ? (HashAlgorithm)MD5.Create() : SHA256.Create()).ComputeHash(content);
                string expected = (string)hash.Attribute("encoding") == "Base64" ? Convert.ToBase64String(digest) : BitConverter.ToString(digest).Replace("-", string.Empty);
                if (!string.Equals(expected, hash.Value.Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    throw new Refusal(400, name + ": " + hash.Name.LocalName + " does not match the content");
                }
            }
        }

        private static byte[] Decrypt(byte[] content, byte[] key, byte[] iv)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                using (ICryptoTransform decryptor = aes.CreateDecryptor(key, iv))
                {
                    return decryptor.TransformFinalBlock(content, 0, content.Length);
                }
            }
        }

        private static XElement Required(XElement parent, string name)
        {
            return parent.Element(Ns + name) ?? throw new Refusal(400, "Missing element " + name);
        }

        private static string Text(XElement parent, string name) => Required(parent, name).Value.Trim();

        private static long Timestamp(DateTime utc) => (long)(utc - new DateTime(1970, 1, 1)).TotalMilliseconds;

        public void Dispose()
        {
            listener.Close();
        }

        /// <summary>
        /// Manual run: KasApiStub.exe [port [service.pfx [password]]]; prints the address for the KasApiAddress setting.
        /// </summary>
        public static void Main(string[] args)
        {
            X509Certificate2 certificate = args.Length > 1 ? new X509Certificate2(args[1], args.Length > 2 ? args[2] : null) : null;
            using (var service = new KasApiService(args.Length > 0 ? int.Parse(args[0]) : 0, certificate))
            {
                Console.WriteLine(service.Address);
                Console.WriteLine("Enter stops the service.");
                Console.ReadLine();
            }
        }
    }
}
