using System;
using ElectronicFinancialStatements.Properties;

namespace ElectronicFinancialStatements.KasApi.Configuration
{
    /// <summary>
    /// Builds the service configuration of the production or the test server from the settings.
    /// </summary>
    public static class ConfigCreator
    {
        public static Configuration Get(bool testServer)
        {
            Settings settings = Settings.Default;
            return new Configuration
            {
                ApiAddress = testServer ? settings.KasApiTestAddress : settings.KasApiAddress,
                CertificateBytes = Convert.FromBase64String(testServer ? settings.KasApiTestCertificate : settings.KasApiCertificate)
            };
        }
    }

    /// <summary>
    /// The choice between the production and the test server of the service.
    /// </summary>
    public static class FSAddresses
    {
        public static bool TestServer => Settings.Default.KasApiTestServer;

        /// <summary>
        /// The address of the chosen server (006 registers it with the proxy).
        /// </summary>
        public static Uri GetApiAddress() => new Uri(TestServer ? Settings.Default.KasApiTestAddress : Settings.Default.KasApiAddress);
    }
}
