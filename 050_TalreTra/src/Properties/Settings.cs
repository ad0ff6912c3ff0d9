// TalreTra (the maker's vendor-account client; not in the sources): the address of the vendor-account login service.
namespace TalreTra.Properties
{
    /// <summary>
    /// The login service belongs to the licence service; app.config or a caller may point it elsewhere.
    /// </summary>
    public sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.SpecialSetting(System.Configuration.SpecialSetting.WebServiceUrl)]
        [System.Configuration.DefaultSettingValue("https://ws.vendor.example/soap/Logowanie")]
        public string LogowanieAddress
        {
            get { return (string)this["LogowanieAddress"]; }
        }
    }
}
