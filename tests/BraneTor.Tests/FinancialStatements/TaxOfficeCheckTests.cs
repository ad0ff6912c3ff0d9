using System;
using Nordazo.InternetConnection;
using UsApiManager.Entities;
using UsApiManager.Enums;
using UsApiStub;
using Xunit;

namespace BraneTor.Tests.FinancialStatements
{
    /// <summary>
    /// 011 AddressForUS.CheckUsApi (a WPF control) step by step: the connection check at the manager's FullAddress, the
    /// office's data, then the branch its answer takes.
    /// </summary>
    public class TaxOfficeCheckTests
    {
        [Fact]
        public void UnknownOffice_PassesTheConnectionCheck_AndReachesTheFailedAnswerBranch()
        {
            using (var service = new UsApiService())
            {
                service.Offices["1471"] = "https://esp.example/us1471";
                var usApiManager = new UsApiManager.UsApiManager(new Uri(service.Address).AbsoluteUri, "9999");

                var status = ConnectionChecker.Instance.CheckConnection(usApiManager.FullAddress);
                Assert.True(status.Success, status.Message);
                Assert.True(usApiManager.GetDataFromUS(out Response response).Success);
                Assert.NotNull(response);
                Assert.False(response.Status);
                Assert.NotEqual(StatusCode._204.ToString(), response.Code);
                Assert.Equal("_404", response.Code);
                Assert.Contains("9999", response.Message);
            }
        }
    }
}
