using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Threading;
using Microsoft.Win32;
using Nordazo.AktywacjaAplikacji;
using Nordazo.AktywacjaAplikacji.AktywacjaWebService;
using Nordazo.AktywacjaAplikacji.Enums;
using Xunit;

namespace BraneTor.Tests.Activation
{
    /// <summary>
    /// The activation as 006 drives it, against the refusing stand-in of the activation service.
    /// The activation data live in HKLM\SOFTWARE\Nordazo\Update: under Mono the test process gets a
    /// file-backed machine registry of its own (MONO_REGISTRY_PATH, set before HKLM is first read);
    /// each test starts from that key empty, as the installer leaves it, and puts back what was there.
    /// </summary>
    public class AktywacjaAplikacjiTests : IDisposable
    {
        private const string Sciezka = @"SOFTWARE\Nordazo\Update";
        private const int IdAplikacji = 1;
        private static readonly ActivationServiceStub.ActivationServiceStub Usluga = UruchomUsluge();
        private readonly Dictionary<string, Tuple<object, RegistryValueKind>> kopia = new Dictionary<string, Tuple<object, RegistryValueKind>>();
        private readonly bool byloNordazo = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Nordazo") != null;

        static AktywacjaAplikacjiTests()
        {
            // Explicit, so that the stand-in and the registry path are set up before the first test.
        }

        public AktywacjaAplikacjiTests()
        {
            using (var klucz = Registry.LocalMachine.OpenSubKey(Sciezka))
                if (klucz != null)
                    foreach (var nazwa in klucz.GetValueNames())
                        kopia[nazwa] = Tuple.Create(klucz.GetValue(nazwa), klucz.GetValueKind(nazwa));
            Registry.LocalMachine.DeleteSubKeyTree(Sciezka, false);
            Registry.LocalMachine.CreateSubKey(Sciezka).Close();
        }

        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(byloNordazo ? Sciezka : @"SOFTWARE\Nordazo", false);
            if (kopia.Count == 0)
                return;
            using (var klucz = Registry.LocalMachine.CreateSubKey(Sciezka))
                foreach (var wartosc in kopia)
                    klucz.SetValue(wartosc.Key, wartosc.Value.Item1, wartosc.Value.Item2);
        }

        private static ActivationServiceStub.ActivationServiceStub UruchomUsluge()
        {
            if (Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") == null)
            {
                // Mono writes the registry out again at exit, so earlier runs' folders go here.
                foreach (var stary in Directory.GetDirectories(Path.GetTempPath(), "BraneTorTests_registry_*"))
                    try
                    {
                        if (Directory.GetLastWriteTimeUtc(stary) < DateTime.UtcNow.AddHours(-1))
                            Directory.Delete(stary, true);
                    }
                    catch (IOException)
                    {
                        // Swept at the same time by another run.
                    }
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "BraneTorTests_registry_" + Guid.NewGuid().ToString("N")));
            }


            var usluga = new ActivationServiceStub.ActivationServiceStub();
            Nordazo.AktywacjaAplikacji.Properties.Settings.Default["AppRegAddress"] = usluga.Address;
            return usluga;
        }

        private static int LiczbaWartosci()
        {
            using (var klucz = Registry.LocalMachine.OpenSubKey(Sciezka))
                return klucz == null ? 0 : klucz.ValueCount;
        }

        [Fact]
        public void FreshMachineReadsAsNotActivated()
        {
            var aktywacja = new AktywacjaAplikacji(IdAplikacji);

            var info = aktywacja.OdczytajAktywacjaInfo(true);

            Assert.Equal(StanAktywacji.NIEAKTYWNA, info.StanAktywacji);
            Assert.False(info.AplikacjaJestKomercyjnaAktywna);
            Assert.False(info.AplikacjaJestNiekomercyjnaAktywna);
            Assert.False(aktywacja.RejestrKatalogAktwacjiIstniejeNiepusty());
        }

        [Fact]
        public void CommercialActivationIsRefusedAndLeavesNothingActive()
        {
            var aktywacja = new AktywacjaAplikacji(IdAplikacji);
            var dane = new AktywacjaAplikacjiInfo { Imie = "Jan", Nazwisko = "Kowalski", Email = "jan@firma.example", Uzytkownik = "jan", Haslo = "haslo" };

            var status = aktywacja.Aktywuj(RodzajAktywacji.KOMERCYJNA, dane, out bool powodzenie, 7);

            Assert.False(powodzenie);
            Assert.False(status.Success);
            Assert.Contains("Odmowa aktywacji: klucz " + dane.Klucz, status.Message);
            Assert.Contains("AplikacjaAktywacja", Usluga.Requests);
            Assert.Equal(0, LiczbaWartosci());
            Assert.False(aktywacja.OdczytajAktywacjaInfo(true).AplikacjaJestKomercyjnaAktywna);
        }

        [Fact]
        public void NonCommercialRegistrationIsRefusedAndLeavesNothingActive()
        {
            var aktywacja = new AktywacjaAplikacji(IdAplikacji);
            var dane = new AktywacjaAplikacjiInfo { Email = string.Empty, Imie = string.Empty, Nazwisko = string.Empty };

            var status = aktywacja.Aktywuj(RodzajAktywacji.DARMOWA, dane, out bool powodzenie);

            Assert.False(powodzenie);
            Assert.False(status.Success);
            Assert.Contains("Odmowa rejestracji", status.Message);
            Assert.Contains("AplikacjaRejestracja", Usluga.Requests);
            Assert.Equal(0, LiczbaWartosci());
            Assert.False(aktywacja.OdczytajAktywacjaInfo(true).AplikacjaJestNiekomercyjnaAktywna);
        }

        [Fact]
        public void OnlineCheckReportsRefusalToItsWatcher()
        {
            var obserwator = new Obserwator();

            new AktywacjaAplikacji(IdAplikacji).SprawdzPrawidlowoscAktywacjiOnLine(obserwator);

            Assert.True(obserwator.Zakonczono.Wait(TimeSpan.FromSeconds(60)));
            Assert.True(obserwator.NaWatkuObserwatora);
            Assert.False(obserwator.Wynik.Status);
            Assert.Contains("nie jest aktywna", obserwator.Wynik.TrescKomunikatu);
        }

        [Fact]
        public void ReleasingLicenceNeverActivatedIsHandled()
        {
            var aktywacja = new AktywacjaAplikacji(IdAplikacji);

            Assert.True(aktywacja.DeaktywacjaAplikacji(true));

            Assert.Contains("AplikacjaDeaktywacja", Usluga.Requests);
            Assert.Equal(0, LiczbaWartosci());
            Assert.Equal(StanAktywacji.NIEAKTYWNA, aktywacja.OdczytajAktywacjaInfo(true).StanAktywacji);
        }

        private sealed class Obserwator : IActivationProcessWatcher
        {
            public Obserwator()
            {
                var gotowy = new ManualResetEventSlim();
                new Thread(() => { Dispatcher = Dispatcher.CurrentDispatcher; gotowy.Set(); Dispatcher.Run(); }) { IsBackground = true }.Start();
                gotowy.Wait();
            }

            public Dispatcher Dispatcher { get; private set; }

            public ManualResetEventSlim Zakonczono { get; } = new ManualResetEventSlim();

            public KomunikatAktywacja Wynik { get; private set; }

            public bool NaWatkuObserwatora { get; private set; }

            public void OnCheckActivationFinished(KomunikatAktywacja status)
            {
                Wynik = status;
                NaWatkuObserwatora = Dispatcher.CheckAccess();
                Zakonczono.Set();
            }
        }
    }
}
