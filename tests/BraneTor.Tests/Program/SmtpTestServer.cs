using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace BraneTor.Tests.Program
{
    /// <summary>
    /// Debian's aiosmtpd on a free port of 127.0.0.1, writing what it receives to a mailbox folder.
    /// </summary>
    internal sealed class SmtpTestServer : IDisposable
    {
        private readonly Process _serwer;

        public SmtpTestServer(string katalog)
        {
            Mailbox = Path.Combine(katalog, "mbox");
            // Port already holds its value here because property initializers run before the
            // constructor body. -n stops aiosmtpd from trying to drop root rights, and the Mailbox
            // handler takes the mailbox path as its argument.
            _serwer = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                $"-m aiosmtpd -n -l 127.0.0.1:{Port} -c aiosmtpd.handlers.Mailbox {Mailbox}")
            { UseShellExecute = false });
            // Waits up to 100 × 100 ms, about 10 s, for the server to accept connections; if it
            // never does, the constructor still returns and the test fails when sending.
            for (int i = 0; i < 100; i++)
            {
                try { using (new TcpClient("127.0.0.1", Port)) break; }
                catch (SocketException) { Thread.Sleep(100); }
            }
        }

        /// <summary>
        /// The operating system picks a free port for port 0, and the listener is stopped again so
        /// aiosmtpd can bind it.
        /// </summary>
        public int Port { get; } = WolnyPort();

        public string Mailbox { get; }

        /// <summary>The files of the messages received so far.</summary>
        public string[] Wiadomosci() =>
            Directory.Exists(Mailbox) ? Directory.GetFiles(Mailbox, "*", SearchOption.AllDirectories) : new string[0];

        public static int WolnyPort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            // Kill throws if the process has already exited; the error is swallowed so Dispose
            // never throws.
            try { _serwer.Kill(); } catch { }
        }
    }
}
