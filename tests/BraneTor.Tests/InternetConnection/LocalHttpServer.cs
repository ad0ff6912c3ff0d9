using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace BraneTor.Tests.InternetConnection
{
    /// <summary>
    /// Test helper: serves the given bytes under their paths on 127.0.0.1, 404 for any other path.
    /// </summary>
    public sealed class LocalHttpServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly IDictionary<string, byte[]> files;

        public string Address { get; }

        public LocalHttpServer(IDictionary<string, byte[]> files)
        {
            this.files = files;
            // The port is probed before Start, so another process could take it in between and
            // make Start throw.
            Address = "http://127.0.0.1:" + FreePort() + "/";
            listener.Prefixes.Add(Address);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public static int FreePort()
        {
            // Binding to port 0 lets the system pick a free port, which is released again before
            // returning.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private void Serve()
        {
            // GetContext throws once Dispose closes the listener, and the empty catch then ends
            // the thread quietly.
            try
            {
                while (true)
                {
                    var context = listener.GetContext();
                    if (files.TryGetValue(context.Request.Url.AbsolutePath, out var body))
                    {
                        // Content length is set before writing, so an empty body goes out with
                        // length 0.
                        context.Response.ContentLength64 = body.Length;
                        context.Response.OutputStream.Write(body, 0, body.Length);
                    }
                    else
                    {
                        // Any path not in the dictionary gets a 404 with no body.
                        context.Response.StatusCode = 404;
                    }
                    // Each response is closed, otherwise the client would keep waiting for it.
                    context.Response.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
