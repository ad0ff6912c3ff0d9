using System;
using Microsoft.Win32;
using Nordazo.WindowsRegistryHandler;
using Xunit;

namespace BraneTor.Tests.SmallParts
{
    public class ObslugaRejestruTests : IDisposable
    {
        /// <summary>
        /// A new subkey under the current user for each instance. Passing false to DeleteSubKeyTree
        /// avoids an exception when the key was never created.
        /// </summary>
        private readonly string _sciezka = @"Software\BraneTorTests\" + Guid.NewGuid().ToString("N");

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(_sciezka, false);
        }

        [Fact]
        public void RegistryValueWrittenAndReadBack()
        {
            var rejestr = new ObslugaRejestru();
            var sciezka = new SciezkaLokalizacja(Registry.CurrentUser, _sciezka);

            rejestr.WriteValue(new KluczLokalizacja(sciezka, "Wartosc"), "abc");

            Assert.Equal("abc", rejestr.ReadValue(new KluczLokalizacja(sciezka, "Wartosc")));
            Assert.True(rejestr.SciezkaIstnieje(sciezka));
            // Value names are matched without regard to case: written as "Wartosc", found as
            // "WARTOSC".
            Assert.True(rejestr.WartoscIstnieje(sciezka, "WARTOSC"));
            Assert.Equal(1, rejestr.SciezkaLiczbaWartosci(sciezka));
            Assert.False(rejestr.SciezkaJestPusta(sciezka));
        }

        [Fact]
        public void MissingKeyReadsAsNullAndEmpty()
        {
            var rejestr = new ObslugaRejestru();
            var sciezka = new SciezkaLokalizacja(Registry.CurrentUser, _sciezka + @"\Brak");

            // A subkey that was never created reads as null instead of throwing. It counts as
            // empty with zero values.
            Assert.Null(rejestr.ReadValue(new KluczLokalizacja(sciezka, "Wartosc")));
            Assert.False(rejestr.SciezkaIstnieje(sciezka));
            Assert.False(rejestr.WartoscIstnieje(sciezka, "Wartosc"));
            Assert.True(rejestr.SciezkaJestPusta(sciezka));
            Assert.Equal(0, rejestr.SciezkaLiczbaWartosci(sciezka));
        }
    }
}
