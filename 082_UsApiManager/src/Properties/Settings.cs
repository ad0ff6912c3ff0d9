using System.Configuration;

namespace UsApiManager.Properties
{
    /// <summary>
    /// The address of the tax offices' e-service API (applicationSettings/UsApiManager.Properties.Settings).
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [ApplicationScopedSetting]
        [SpecialSetting(SpecialSetting.WebServiceUrl)]
        [DefaultSettingValue("https://us-api.example/api/")]
        public string UsApiAddress => (string)this["UsApiAddress"];
    }
}
