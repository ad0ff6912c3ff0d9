// Stand-in for the tax offices' e-service API read by 082 UsApiManager: HttpListener on 127.0.0.1 answering from its own register of offices.
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace UsApiStub
{
    /// <summary>
    /// GET /{officeKey}: 200 with {"EspLink":...} for an office in the register, 204 for a known
    /// dictionary key the register holds no data for (an empty link), 404 for any other key.
    /// GET / (the service's own address, the caller's connection check): 200 with the register's keys.
    /// </summary>
    public sealed class UsApiService : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();

        /// <summary>
        /// The register: office key to the address of its e-service page (empty: no data).
        /// </summary>
        public ConcurrentDictionary<string, string> Offices { get; } = new ConcurrentDictionary<string, string>();

        public string Address { get; }

        public UsApiService(int port = 0)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Address = "http://127.0.0.1:" + port + "/api/";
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
                string key = Uri.UnescapeDataString(context.Request.Url.AbsolutePath.Substring("/api/".Length));
                string body = string.Empty;
                if (context.Request.HttpMethod != "GET")
                {
                    context.Response.StatusCode = 405;
                }
                else if (key.Length == 0)
                {
                    context.Response.ContentType = "application/json";
                    body = JsonConvert.SerializeObject(Offices.Keys);
                }
                else if (!Offices.TryGetValue(key, out string link))
                {
                    context.Response.StatusCode = 404;
                    body = "Nieznany urząd: " + key;
                }
                else if (string.IsNullOrEmpty(link))
                {
                    context.Response.StatusCode = 204;
                }
                else
                {
                    context.Response.ContentType = "application/json";
                    body = JsonConvert.SerializeObject(new { EspLink = link });
                }
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }

        /// <summary>
        /// Manual run: UsApiStub.exe [port [key=link ...]]; prints the address for the UsApiAddress setting.
        /// </summary>
        public static void Main(string[] args)
        {
            using (var service = new UsApiService(args.Length > 0 ? int.Parse(args[0]) : 0))
            {
                for (int i = 1; i < args.Length; i++)
                {
                    string[] pair = args[i].Split(new[] { '=' }, 2);
                    service.Offices[pair[0]] = pair.Length > 1 ? pair[1] : string.Empty;
                }
                Console.WriteLine(service.Address);
                Console.WriteLine("Enter stops the service.");
                Console.ReadLine();
            }
        }
    }
}
