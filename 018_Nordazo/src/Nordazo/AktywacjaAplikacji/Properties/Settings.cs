namespace Nordazo.AktywacjaAplikacji.Properties
{
    /// <summary>
    /// Address of the activation service (AppReg), read when no embedded endPointAdress resource
    /// is present; app.config or a caller may point it elsewhere.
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
        [System.Configuration.DefaultSettingValue("https://ws.vendor.example/soap/AppReg")]
        public string AppRegAddress
        {
            get { return (string)this["AppRegAddress"]; }
        }
    }
}
