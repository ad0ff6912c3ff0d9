// Stand-in for the JPK REST gateway: HttpListener on 127.0.0.1; init-upload hands out upload addresses on a blob store (Azurite), finish-upload checks the uploaded parts, status answers from its own records.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace JpkGateStub
{
    /// <summary>
    /// POST /jpk/init-upload takes the InitUpload XML: each file part (FileSignature) gets a blob in a
    /// container of its own session and a write-only address (SAS) to put it to; the session starts
    /// with status 100. POST /jpk/finish-upload ({ReferenceNumber, AzureBlobNameList}) reads each blob
    /// back and checks its length and MD5 against the InitUpload; it answers "Process finished" and
    /// status 200 with a receipt (UPO), or 400 with the errors and a 4xx status. GET /jpk/status/{ref}
    /// answers the session's status; an unknown reference number gets 400.
    /// </summary>
    public sealed class JpkGate : IDisposable
    {
        private static readonly XNamespace Mf = "http://e-dokumenty.mf.gov.pl";

        private readonly HttpListener listener = new HttpListener();
        private readonly CloudBlobClient blobs;
        private readonly ConcurrentDictionary<string, Sesja> sesje = new ConcurrentDictionary<string, Sesja>();

        public string Address { get; }

        private sealed class Czesc
        {
            public string BlobName;
            public string FileName;
            public long ContentLength;
            public string Md5;
        }

        private sealed class Sesja
        {
            public string DocumentName;
            public string DocumentHash;
            public List<Czesc> Czesci = new List<Czesc>();
            public int Code = 100;
            public string Description = "Rozpoczęto sesję przesyłania plików";
            public string Details;
            public string Upo;
            public DateTime Timestamp = DateTime.Now;
        }

        /// <param name="blobConnectionString">the blob store the parts go to, e.g. Azurite's account</param>
        public JpkGate(string blobConnectionString, int port = 0)
        {
            blobs = CloudStorageAccount.Parse(blobConnectionString).CreateCloudBlobClient();
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Address = "http://127.0.0.1:" + port;
            listener.Prefixes.Add(Address + "/");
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
                try
                {
                    string body;
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                        body = reader.ReadToEnd();
                    string path = context.Request.Url.AbsolutePath.TrimEnd('/');
                    if (context.Request.HttpMethod == "POST" && path == "/jpk/init-upload")
                        InitUpload(context, body);
                    else if (context.Request.HttpMethod == "POST" && path == "/jpk/finish-upload")
                        FinishUpload(context, body);
                    else if (context.Request.HttpMethod == "GET" && path.StartsWith("/jpk/status/"))
                        Status(context, path.Substring("/jpk/status/".Length));
                    else
                        Json(context, 404, new { Message = "Nieznany adres: " + path });
                }
                catch (Exception ex)
                {
                    Json(context, 500, new { Message = ex.Message });
                }
            }
        }

        /// <summary>
        /// Only the EncryptionKey and the presence of file parts are checked here. No signature on
        /// the InitUpload is verified, unlike the gateway, which refuses an unsigned document.
        /// </summary>
        private void InitUpload(HttpListenerContext context, string body)
        {
            XElement initUpload;
            try
            {
                initUpload = XDocument.Parse(body).Root;
            }
            catch (System.Xml.XmlException ex)
            {
                Json(context, 400, new { Code = "400", Message = "Nieprawidłowy dokument InitUpload", Errors = new[] { ex.Message } });
                return;
            }
            XElement dokument = initUpload.Element(Mf + "DocumentList")?.Element(Mf + "Document");
            var bledy = new List<string>();
            if (string.IsNullOrWhiteSpace((string)initUpload.Element(Mf + "EncryptionKey")))
                bledy.Add("Brak klucza szyfrującego (EncryptionKey)");
            if (dokument == null || !dokument.Descendants(Mf + "FileSignature").Any())
                bledy.Add("Brak dokumentu lub jego części (DocumentList/Document/FileSignatureList)");
            if (bledy.Count > 0)
            {
                Json(context, 400, new { Code = "400", Message = "Nieprawidłowy dokument InitUpload", Errors = bledy });
                return;
            }

            string referenceNumber = Guid.NewGuid().ToString("N");
            var sesja = new Sesja { DocumentName = (string)dokument.Element(Mf + "FileName"), DocumentHash = (string)dokument.Element(Mf + "HashValue") };
            CloudBlobContainer kontener = blobs.GetContainerReference(referenceNumber);
            kontener.CreateIfNotExists();
            var doWyslania = new List<object>();
            foreach (XElement podpis in dokument.Descendants(Mf + "FileSignature"))
            {
                var czesc = new Czesc
                {
                    BlobName = Guid.NewGuid().ToString("N"),
                    FileName = (string)podpis.Element(Mf + "FileName"),
                    ContentLength = (long?)podpis.Element(Mf + "ContentLength") ?? -1,
                    Md5 = (string)podpis.Element(Mf + "HashValue")
                };
                sesja.Czesci.Add(czesc);
                string sas = kontener.GetBlockBlobReference(czesc.BlobName).GetSharedAccessSignature(new SharedAccessBlobPolicy
                {
                    Permissions = SharedAccessBlobPermissions.Write | SharedAccessBlobPermissions.Create,
                    SharedAccessExpiryTime = DateTimeOffset.UtcNow.AddHours(1)
                });
                doWyslania.Add(new
                {
                    czesc.BlobName,
                    czesc.FileName,
                    Url = kontener.GetBlockBlobReference(czesc.BlobName).Uri + sas,
                    Method = "PUT",
                    HeaderList = new[] { new { Key = "x-ms-blob-type", Value = "BlockBlob" }, new { Key = "Content-MD5", Value = czesc.Md5 } }
                });
            }
            sesje[referenceNumber] = sesja;
            Json(context, 200, new { ReferenceNumber = referenceNumber, TimeoutInSec = 900, RequestToUploadFileList = doWyslania });
        }

        private void FinishUpload(HttpListenerContext context, string body)
        {
            JObject zadanie = JObject.Parse(body);
            string referenceNumber = (string)zadanie["ReferenceNumber"];
            if (referenceNumber == null || !sesje.TryGetValue(referenceNumber, out Sesja sesja))
            {
                Json(context, 400, new { Message = "Brak sesji o numerze referencyjnym " + referenceNumber, Errors = new string[0] });
                return;
            }
            var nazwy = (zadanie["AzureBlobNameList"] as JArray)?.Select(t => (string)t).ToList() ?? new List<string>();
            var bledy = new List<string>();
            foreach (Czesc czesc in sesja.Czesci)
            {
                if (!nazwy.Contains(czesc.BlobName))
                {
                    bledy.Add("Nie zgłoszono części " + czesc.FileName);
                    continue;
                }
                CloudBlockBlob blob = blobs.GetContainerReference(referenceNumber).GetBlockBlobReference(czesc.BlobName);
                if (!blob.Exists())
                {
                    bledy.Add("Nie przesłano części " + czesc.FileName);
                    continue;
                }
                byte[] tresc;
                using (var ms = new MemoryStream())
                {
                    blob.DownloadToStream(ms);
                    tresc = ms.ToArray();
                }
                string md5;
                using (MD5 skrot = MD5.Create())
                    md5 = Convert.ToBase64String(skrot.ComputeHash(tresc));
                if (tresc.LongLength != czesc.ContentLength)
                    bledy.Add("Część " + czesc.FileName + " ma " + tresc.LongLength + " bajtów zamiast " + czesc.ContentLength);
                else if (md5 != czesc.Md5)
                    bledy.Add("Skrót MD5 części " + czesc.FileName + " jest niezgodny z deklarowanym");
            }
            // The stub never decrypts or validates the uploaded document; it checks only the
            // length and MD5 of each part.
            sesja.Timestamp = DateTime.Now;
            if (bledy.Count > 0)
            {
                sesja.Code = 409;
                sesja.Description = "Przesłane części dokumentu są niekompletne lub uszkodzone";
                sesja.Details = string.Join("; ", bledy);
                Json(context, 400, new { Message = sesja.Description, Errors = bledy });
                return;
            }
            // The session jumps straight to 200 with a receipt. The gateway instead processes the
            // document first and reports interim codes while it does.
            sesja.Code = 200;
            sesja.Description = "Przetwarzanie dokumentu zakończone poprawnie, pobierz UPO";
            // This receipt is plain, unsigned XML built from the session's records, unlike the
            // gateway's, which is signed.
            sesja.Upo = new XElement("Potwierdzenie",
                new XElement("NazwaPodmiotuPrzyjmujacego", "Bramka JPK (stand-in)"),
                new XElement("NumerReferencyjny", referenceNumber),
                new XElement("NazwaPlikuJPK", sesja.DocumentName),
                new XElement("SkrotDokumentu", sesja.DocumentHash),
                new XElement("DataPrzeslania", sesja.Timestamp.ToString("yyyy-MM-ddTHH:mm:ss"))).ToString();
            Tekst(context, 200, "Process finished");
        }

        private void Status(HttpListenerContext context, string referenceNumber)
        {
            if (!sesje.TryGetValue(referenceNumber, out Sesja sesja))
            {
                Json(context, 400, new { Code = "404", Message = "Brak sesji o numerze referencyjnym " + referenceNumber, Errors = new string[0] });
                return;
            }
            Json(context, 200, new { Code = sesja.Code.ToString(), sesja.Description, sesja.Details, sesja.Upo, sesja.Timestamp });
        }

        private static void Json(HttpListenerContext context, int kod, object tresc)
        {
            context.Response.ContentType = "application/json; charset=utf-8";
            Wyslij(context, kod, JsonConvert.SerializeObject(tresc));
        }

        private static void Tekst(HttpListenerContext context, int kod, string tresc)
        {
            context.Response.ContentType = "text/plain; charset=utf-8";
            Wyslij(context, kod, tresc);
        }

        private static void Wyslij(HttpListenerContext context, int kod, string tresc)
        {
            byte[] body = Encoding.UTF8.GetBytes(tresc);
            context.Response.StatusCode = kod;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        public void Dispose()
        {
            listener.Close();
        }

        /// <summary>
        /// Manual run: JpkGateStub.exe "blob connection string" [port]; prints the address for the
        /// setting IxraVo_JPK_GateService.
        /// </summary>
        public static void Main(string[] args)
        {
            using (var gate = new JpkGate(args[0], args.Length > 1 ? int.Parse(args[1]) : 0))
            {
                Console.WriteLine(gate.Address);
                Console.WriteLine("Enter stops the service.");
                Console.ReadLine();
            }
        }
    }
}
