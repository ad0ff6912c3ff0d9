using System;
using System.Linq;
using System.Threading;
using System.Windows.Threading;
using ApplicationUpdateChecker;
using ApplicationUpdateChecker.Entities;
using ApplicationUpdateChecker.Interfaces;
using TalreTra;
using TalreTra.Enums;
using Xunit;

namespace BraneTor.Tests.Screens
{
    /// <summary>
    /// What the activation and update windows call: the vendor-account login (TalreTra) against the refusing licence-service
    /// stand-in, and the update check with the address the program's hidden getters give.
    /// </summary>
    public class ActivationWindowTests
    {
        [Fact]
        public void VendorAccountLoginIsRefusedAndLeavesWindowOnLoginStep()
        {
            using (var usluga = new ActivationServiceStub.ActivationServiceStub())
            {
                TalreTra.Properties.Settings.Default["LogowanieAddress"] = usluga.Address;

                var status = new AccountManager(ApplicationKind.DRUKI).Login("jan@firma.example", "haslo");

                // OknoAktywacjaAplikacji.Login: neither success, nor an account to complete, nor accounts to point to, so the
                // service's message is shown and the window stays on the login step.
                Assert.False(status.Status.Success);
                Assert.False(status.AccountNeddsToBeUpdated);
                Assert.Empty(status.Accounts);
                Assert.Contains("Odmowa logowania: konto 'jan@firma.example'", status.Status.Message);
                Assert.Equal(new[] { "Login" }, usluga.Requests.ToArray());
                Assert.Equal(string.Empty, new AccountManager(ApplicationKind.DRUKI).AutoLoginLinkGet(7, AutoLoginLinkKind.LICENSES));
            }
        }

        [Fact]
        public void UpdateCheckWithPlaceholderAddressReportsItCouldNotAsk()
        {
            var okno = new OknoAktualizacji();

            new AktualizacjaAplikacji(okno, UstawieniaProgram.GetApplicationAddress(), UstawieniaProgram.GetVersionInfoAddress()).SprawdzDostepnaWersje();

            Assert.True(okno.Zakonczono.Wait(TimeSpan.FromSeconds(30)));
            Assert.True(okno.NaWatkuOkna);
            Assert.True(okno.Wynik.JestBlad);
            Assert.StartsWith("Nie udało się sprawdzić dostępnej wersji programu", okno.Wynik.Blad);
            Assert.Null(okno.Wynik.NumerWersji);
        }

        private sealed class OknoAktualizacji : IAktualizacjaCheckWindow
        {
            public OknoAktualizacji()
            {
                var gotowy = new ManualResetEventSlim();
                // A frame of its own: under Mono, Dispatcher.Run shares one frame between the threads that run it.
                new Thread(() => { Dispatcher = Dispatcher.CurrentDispatcher; gotowy.Set(); Dispatcher.PushFrame(new DispatcherFrame()); }) { IsBackground = true }.Start();
                gotowy.Wait();
            }

            public Dispatcher Dispatcher { get; private set; }

            public ManualResetEventSlim Zakonczono { get; } = new ManualResetEventSlim();

            public AktualizacjaInfo Wynik { get; private set; }

            public bool NaWatkuOkna { get; private set; }

            public void OnCheckForUpdateFinished(AktualizacjaInfo versionInfo)
            {
                Wynik = versionInfo;
                NaWatkuOkna = Dispatcher.CheckAccess();
                Zakonczono.Set();
            }
        }
    }
}
