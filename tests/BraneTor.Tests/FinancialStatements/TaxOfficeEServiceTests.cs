using UsApiStub;
using Xunit;

namespace BraneTor.Tests.FinancialStatements
{
    public class TaxOfficeEServiceTests
    {
        [Fact]
        public void OfficeData_GivesItsEServicePage_OrNoData_OrAnError()
        {
            using (var service = new UsApiService())
            {
                service.Offices["1471"] = "https://esp.example/us1471";
                // An office mapped to an empty link is answered as 204 with Status false, yet the
                // call itself still succeeds.
                service.Offices["0202"] = string.Empty;

                var manager = new UsApiManager.UsApiManager(service.Address, "1471");
                Assert.True(manager.GetDataFromUS(out UsApiManager.Entities.Response response).Success);
                Assert.True(response.Status);
                Assert.Equal(UsApiManager.Enums.StatusCode._200.ToString(), response.Code);
                Assert.Equal("https://esp.example/us1471", response.EspLink);

                Assert.True(new UsApiManager.UsApiManager(service.Address, "0202").GetDataFromUS(out response).Success);
                Assert.False(response.Status);
                Assert.Equal(UsApiManager.Enums.StatusCode._204.ToString(), response.Code);

                // An unknown office code gives a 404 whose message names the code. Only a failed
                // connection, as below after disposal, makes Success false.
                Assert.True(new UsApiManager.UsApiManager(service.Address, "9999").GetDataFromUS(out response).Success);
                Assert.False(response.Status);
                Assert.Equal("_404", response.Code);
                Assert.Contains("9999", response.Message);
            }
            Assert.False(new UsApiManager.UsApiManager("http://127.0.0.1:1/api/", "1471").GetDataFromUS(out _).Success);
        }
    }
}
