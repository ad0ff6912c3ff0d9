// Stand-in for the date/time web service read by CyvoLin.DateTimeProvider: HttpListener on 127.0.0.1 answering with this machine's current time.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace DateTimeServiceStub
{
    /// <summary>
    /// Answers every GET with {"Status":true,"Response":{"Date":...}} carrying the local time when asked.
    /// </summary>
    public sealed class DateTimeService : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();

        public string Address { get; }

        public DateTimeService(int port = 0)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Address = "http://127.0.0.1:" + port + "/time/api.php";
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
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
                string json = JsonConvert.SerializeObject(new { Status = true, Response = new { Date = DateTime.Now } });
                byte[] body = Encoding.UTF8.GetBytes(json);
                context.Response.ContentType = "application/json";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }

        /// <summary>
        /// Manual run: DateTimeServiceStub.exe [port]; prints the address for the CurrentDateTimeServerApi setting.
        /// </summary>
        public static void Main(string[] args)
        {
            using (var service = new DateTimeService(args.Length > 0 ? int.Parse(args[0]) : 0))
            {
                Console.WriteLine(service.Address);
                Console.WriteLine("Enter stops the service.");
                Console.ReadLine();
            }
        }
    }
}
