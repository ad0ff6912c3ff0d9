// Stand-in for the MF VAT white-list REST API (search and check endpoints) and its flat-file server: HttpListener on 127.0.0.1 answering from its own register.
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace WhiteListApiStub
{
    /// <summary>
    /// Answers GET /api/search/{nip|regon|bank-account}/{value}?date=yyyy-MM-dd,
    /// /api/check/{nip|regon}/{value}/bank-account/{account}?date=yyyy-MM-dd and /pliki/yyyyMMdd.7z
    /// (the day's flat file and its .sha512sum, packed as zip, which the program's extractor opens
    /// whatever the name says). Any other path under the root answers 200 for a connection check.
    /// </summary>
    public sealed class WhiteListApi : IDisposable
    {
        public const int FlatFileTransformations = 5000;

        private readonly HttpListener listener = new HttpListener();
        private int requestCounter;

        /// <summary>Base address for the WykazPodatnikowVatSerwerApi setting, no trailing slash.</summary>
        public string Address { get; }

        /// <summary>Base address of the flat files, no trailing slash.</summary>
        public string FlatFilesAddress => Address + "/pliki";

        public WhiteListApi(int port = 0)
        {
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
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            int code = 200;
            byte[] body;
            string type = "application/json";
            try
            {
                string[] path = context.Request.Url.AbsolutePath.Trim('/').Split('/');
                if (path[0] == "pliki" && path.Length == 2)
                {
                    body = FlatFileArchive(path[1], out code);
                    type = "application/octet-stream";
                }
                else if (path[0] == "api")
                {
                    object answer = Api(path, context.Request.QueryString["date"], out code);
                    body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
                }
                else
                {
                    body = Encoding.UTF8.GetBytes("{}");
                }
            }
            catch (Exception ex)
            {
                code = 500;
                body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(Error("WL-500", ex.Message)));
            }
            context.Response.StatusCode = code;
            context.Response.ContentType = type;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        private static object Error(string code, string message)
        {
            return new { code, message };
        }

        private object Api(string[] path, string dateText, out int code)
        {
            code = 400;
            DateTime date;
            if (string.IsNullOrEmpty(dateText))
            {
                return Error("WL-DATE-MISSING", "Brak parametru 'date'.");
            }
            if (!DateTime.TryParseExact(dateText, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                return Error("WL-DATE-FORMAT", "Parametr 'date' musi mieć postać RRRR-MM-DD.");
            }
            if (date > DateTime.Today)
            {
                return Error("WL-DATE-FUTURE", "Data nie może być z przyszłości.");
            }

            bool search = path.Length == 4 && path[1] == "search";
            bool check = path.Length == 6 && path[1] == "check" && path[4] == "bank-account";
            if (!search && !check)
            {
                code = 404;
                return Error("WL-NOT-FOUND", "Nieznany adres.");
            }
            string kind = path[2];
            string value = path[3];
            string badValue = kind == "nip" ? (Register.NipIsValid(value) ? null : "NIP")
                : kind == "regon" ? (Register.RegonIsValid(value) ? null : "REGON")
                : kind == "bank-account" && search ? (Register.AccountIsValid(value) ? null : "numer rachunku")
                : "rodzaj identyfikatora";
            if (check && badValue == null && !Register.AccountIsValid(path[5]))
            {
                badValue = "numer rachunku";
            }
            if (badValue != null)
            {
                return Error("WL-INVALID", "Nieprawidłowy " + badValue + ".");
            }

            code = 200;
            string requestId = "stub-" + Interlocked.Increment(ref requestCounter) + "-" + date.ToString("yyyyMMdd");
            var onDate = Register.Subjects.Where(s => s.StatusOn(date) != null).ToList();
            if (kind == "bank-account")
            {
                var subjects = onDate.Where(s => s.HasAccount(value)).Select(s => Subject(s, date)).ToList();
                return new { result = new { subjects, requestId } };
            }
            var found = onDate.FirstOrDefault(s => kind == "nip" ? s.Nip == value : s.Regon == value);
            if (search)
            {
                return new { result = new { subject = found == null ? null : Subject(found, date), requestId } };
            }
            string accountAssigned = found != null && found.HasAccount(path[5]) ? "TAK" : "NIE";
            return new { result = new { accountAssigned, requestId } };
        }

        private static object Subject(RegisteredSubject s, DateTime date)
        {
            bool removed = s.RemovalDate.HasValue && date >= s.RemovalDate.Value;
            return new
            {
                name = s.Name,
                nip = s.Nip,
                statusVat = s.StatusOn(date),
                regon = s.Regon,
                pesel = (string)null,
                krs = s.Krs,
                residenceAddress = s.ResidenceAddress,
                workingAddress = s.WorkingAddress,
                representatives = new object[0],
                authorizedClerks = new object[0],
                partners = new object[0],
                registrationLegalDate = s.RegistrationDate.ToString("yyyy-MM-dd"),
                registrationDenialBasis = (string)null,
                registrationDenialDate = (string)null,
                restorationBasis = (string)null,
                restorationDate = (string)null,
                removalBasis = removed ? s.RemovalBasis : null,
                removalDate = removed ? s.RemovalDate.Value.ToString("yyyy-MM-dd") : null,
                accountNumbers = s.Accounts,
                hasVirtualAccounts = s.VirtualAccountMask != null,
            };
        }

        /// <summary>
        /// The flat file of a day: a header, the SHA-512 digests (iterated FlatFileTransformations
        /// times) of date + NIP + account of every active and exempt subject, and the masks of
        /// virtual accounts, whose digest is taken over the mask itself.
        /// </summary>
        public static string FlatFile(DateTime date)
        {
            string day = date.ToString("yyyyMMdd");
            var onDate = Register.Subjects.Where(s => s.StatusOn(date) == "Czynny" || s.StatusOn(date) == "Zwolniony").ToList();
            var text = new StringBuilder();
            text.Append("{\n\"naglowek\": {\n\"dataGenerowaniaDanych\": \"" + day + "\",\n");
            text.Append("\"liczbaTransformacji\": \"" + FlatFileTransformations + "\"\n},\n");
            foreach (string status in new[] { "Czynny", "Zwolniony" })
            {
                text.Append(status == "Czynny" ? "\"skrotyPodatnikowCzynnych\": [\n" : "\"skrotyPodatnikowZwolnionych\": [\n");
                var digests = onDate.Where(s => s.StatusOn(date) == status)
                    .SelectMany(s => s.Accounts.Concat(s.VirtualAccountMask == null ? new string[0] : new[] { s.VirtualAccountMask })
                        .Select(a => Digest(day + s.Nip + a)))
                    .OrderBy(d => d, StringComparer.Ordinal);
                text.Append(string.Join(",\n", digests.Select(d => "\"" + d + "\"")) + "\n],\n");
            }
            var masks = onDate.Where(s => s.VirtualAccountMask != null).Select(s => "\"" + s.VirtualAccountMask + "\"");
            text.Append("\"maski\": [\n" + string.Join(",\n", masks) + "\n]\n}\n");
            return text.ToString();
        }

        private static string Digest(string text)
        {
            using (SHA512 sha = SHA512.Create())
            {
                for (int i = 0; i < FlatFileTransformations; i++)
                {
                    text = string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
                }
            }
            return text;
        }

        private static byte[] FlatFileArchive(string name, out int code)
        {
            DateTime date;
            if (!name.EndsWith(".7z") ||
                !DateTime.TryParseExact(name.Substring(0, name.Length - 3), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ||
                date > DateTime.Today)
            {
                code = 404;
                return new byte[0];
            }
            code = 200;
            string day = date.ToString("yyyyMMdd");
            byte[] flatFile = Encoding.UTF8.GetBytes(FlatFile(date));
            string checksum;
            using (SHA512 sha = SHA512.Create())
            {
                checksum = string.Concat(sha.ComputeHash(flatFile).Select(b => b.ToString("x2")));
            }
            using (var memory = new MemoryStream())
            {
                using (var zip = new ZipArchive(memory, ZipArchiveMode.Create, true))
                {
                    using (Stream entry = zip.CreateEntry(day + ".json").Open())
                    {
                        entry.Write(flatFile, 0, flatFile.Length);
                    }
                    using (var entry = new StreamWriter(zip.CreateEntry(day + ".json.sha512sum").Open()))
                    {
                        entry.Write(checksum + "  " + day + ".json\n");
                    }
                }
                return memory.ToArray();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }

        /// <summary>
        /// Manual run: WhiteListApiStub.exe [port]; prints the addresses for the settings.
        /// </summary>
        public static void Main(string[] args)
        {
            using (var api = new WhiteListApi(args.Length > 0 ? int.Parse(args[0]) : 0))
            {
                Console.WriteLine("WykazPodatnikowVatSerwerApi: " + api.Address);
                Console.WriteLine("PlikPlaskiSerwer: " + api.FlatFilesAddress);
                Console.WriteLine("Enter stops the service.");
                Console.ReadLine();
            }
        }
    }
}
