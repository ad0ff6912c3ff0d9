/*
 * Exposes the financial statements service's application-scoped settings as read-only properties,
 * each read by name through the ApplicationSettingsBase indexer and cast to its type.
 * ConfigCreator and FSAddresses read them through Default, and KasApiTestServer decides which
 * address and certificate pair they use.
 */
using System.Configuration;

namespace ElectronicFinancialStatements.Properties
{
    /// <summary>
    /// Settings of the financial statements service (applicationSettings/ElectronicFinancialStatements.Properties.Settings
    /// in the program's config): the addresses of the production and test servers and their certificates (Base64 DER).
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the single instance so that reads from several threads go through a
        /// thread-safe wrapper.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [ApplicationScopedSetting]
        [SpecialSetting(SpecialSetting.WebServiceUrl)]
        [DefaultSettingValue("https://e-sprawozdania.example/api/")]
        public string KasApiAddress => (string)this["KasApiAddress"];

        [ApplicationScopedSetting]
        [SpecialSetting(SpecialSetting.WebServiceUrl)]
        [DefaultSettingValue("https://test-e-sprawozdania.example/api/")]
        public string KasApiTestAddress => (string)this["KasApiTestAddress"];

        /// <summary>
        /// ConfigCreator decodes this text with Convert.FromBase64String, which throws on text that
        /// is not Base64.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("")]
        public string KasApiCertificate => (string)this["KasApiCertificate"];

        [ApplicationScopedSetting]
        [DefaultSettingValue("")]
        public string KasApiTestCertificate => (string)this["KasApiTestCertificate"];

        /// <summary>
        /// The "False" default is converted to bool, so with no config entry FSAddresses picks the
        /// production server.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("False")]
        public bool KasApiTestServer => (bool)this["KasApiTestServer"];
    }
}
