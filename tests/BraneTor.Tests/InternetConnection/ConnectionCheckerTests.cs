using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Nordazo.InternetConnection;
using Nordazo.InternetConnection.Interfaces;
using Xunit;

namespace BraneTor.Tests.InternetConnection
{
    public class ConnectionCheckerTests
    {
        /// <summary>
        /// Records the addresses the checker reports. Reports may come from other threads, hence
        /// the locks.
        /// </summary>
        private class Obserwator : IInternetConnectionStatusObserver
        {
            public readonly List<Uri> Dzialajace = new List<Uri>();
            public readonly List<Uri> Bledne = new List<Uri>();

            public void ConnectionErrorHasOccurred(Uri address) { lock (this) Bledne.Add(address); }

            public void ConnectionWorksOK(Uri address) { lock (this) Dzialajace.Add(address); }
        }

        [Fact]
        public async Task ReachableAndUnreachableAddressesAreReportedToObserver()
        {
            var obserwator = new Obserwator();
            // This port was free a moment ago and nothing listens on it, so connecting fails.
            string nieosiagalny = "http://127.0.0.1:" + LocalHttpServer.FreePort() + "/";
            // The checker is a shared instance. Unsubscribing in finally keeps this observer out
            // of other tests.
            ConnectionChecker.Instance.Subscribe(obserwator);
            try
            {
                using (var serwer = new LocalHttpServer(new Dictionary<string, byte[]> { ["/"] = Encoding.UTF8.GetBytes("ok") }))
                {
                    var dostepny = await ConnectionChecker.Instance.CheckConnectionAsync(serwer.Address);
                    // Both the async and the sync form of the check report to observers.
                    var niedostepny = ConnectionChecker.Instance.CheckConnection(nieosiagalny);

                    Assert.True(dostepny.Success, dostepny.Message);
                    Assert.False(niedostepny.Success);
                    Assert.NotEmpty(niedostepny.Message);
                    Assert.Contains(new Uri(serwer.Address), obserwator.Dzialajace);
                    Assert.Contains(new Uri(nieosiagalny), obserwator.Bledne);
                    // An address that failed must never also be reported as working.
                    Assert.DoesNotContain(new Uri(nieosiagalny), obserwator.Dzialajace);
                }
            }
            finally
            {
                ConnectionChecker.Instance.UnSubscribe(obserwator);
            }
        }
    }
}
