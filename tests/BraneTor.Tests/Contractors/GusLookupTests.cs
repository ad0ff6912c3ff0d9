using BraneTor.Podmioty;
using GUSApiManager;
using GUSApiManager.Entities;
using GUSApiManager.Enums;
using GusApiStub;
using Nordazo.InternetConnection;
using Xunit;

namespace BraneTor.Tests.Contractors
{
    /// <summary>
    /// The GUS lookup as WindowGetDataFromGUS runs it (address from the setting, connection check, query with the
    /// licence key), against the gateway's stand-in, which refuses every key.
    /// </summary>
    public class GusLookupTests
    {
        [Fact]
        public void LookupIsRefusedForWantOfALicenceAndTheCallersTakeItAsAFailure()
        {
            using (var gateway = new GusGateway())
            {
                Properties.Settings.Default["GUS_GateService"] = gateway.Address;
                var gusApi = GUSApi.GUSApiUsingLicenseKey(AdresProxyGUS.GetWebServicesAddress().AbsoluteUri, "5260181596", SearchByEnum.Nip, ApplicationUsingGUSApi.BraneTor, "KLUCZ-NIEAKTYWNY");

                Assert.True(ConnectionChecker.Instance.CheckConnection(gusApi.FullAddress).Success);
                Response response;
                var status = gusApi.GetDataFromGUS(out response);

                // The call itself succeeds. The refusal comes back only inside the response, as a
                // false Status and the Forbidden code, and that is what callers have to read as a
                // failure.
                Assert.True(status.Success, status.Message + " " + status.Details);
                Assert.False(response.Status);
                Assert.Equal(StatusCode.Forbidden.ToString("D"), response.Code);
                Assert.NotEqual(StatusCode.OK.ToString("D"), response.Code);
                Assert.Empty(response.Data);
                Assert.Equal("5260181596", response.SearchValue);
                // Exactly one query reached the gateway, and it carries the licence key and the
                // application name exactly as they were passed in.
                var query = Assert.Single(gateway.Queries);
                Assert.Equal("KLUCZ-NIEAKTYWNY", (string)query["LicenseKey"]);
                Assert.Equal("BraneTor", (string)query["Application"]);
            }
        }
    }
}
