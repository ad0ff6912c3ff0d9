using System;
using BraneTor.Tests.InternetConnection;
using CyvoLin;
using CyvoLin.Properties;
using DateTimeServiceStub;
using Xunit;

namespace BraneTor.Tests.CyvoLin
{
    /// <summary>
    /// Shares a collection with WhiteListCheckTests because both write the CurrentDateTimeServerApi
    /// setting.
    /// </summary>
    [Collection("CurrentDateTimeServerApi")]
    public class DateTimeProviderTests
    {
        [Fact]
        public void TimeIsReadFromServer()
        {
            using (var serwis = new DateTimeService())
            {
                Settings.Default["CurrentDateTimeServerApi"] = serwis.Address;
                var przed = DateTime.Now;

                var wynik = DateTimeProvider.GetCurrentDateTimeFromServerOrLocalSystem();

                Assert.True(wynik.StatusGettingDateFromServer.Success, wynik.StatusGettingDateFromServer.Message);
                // A second either side of the local clock is allowed around the server's answer.
                Assert.InRange(wynik.CurrentDateTime.Value, przed.AddSeconds(-1), DateTime.Now.AddSeconds(1));
            }
        }

        [Fact]
        public void LocalTimeWhenServerIsDown()
        {
            // A free port has nothing listening on it, so the request to the time server fails.
            Settings.Default["CurrentDateTimeServerApi"] = "http://127.0.0.1:" + LocalHttpServer.FreePort() + "/time/api.php";
            var przed = DateTime.Now;

            var wynik = DateTimeProvider.GetCurrentDateTimeFromServerOrLocalSystem();

            Assert.False(wynik.StatusGettingDateFromServer.Success);
            // The fallback reads the local clock, so its value lies strictly between the two local
            // readings.
            Assert.InRange(wynik.CurrentDateTime.Value, przed, DateTime.Now);
        }
    }
}
