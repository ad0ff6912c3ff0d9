namespace BraneTor.Properties
{
    /// <summary>
    /// The program's settings: its id at the activation service, the GUS gateway address (a config may
    /// point it elsewhere) and the values the windows remember between runs.
    /// </summary>
    public sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the single shared instance, so property reads and writes from several
        /// threads are serialized.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Application-scoped settings are read-only at run time. The value comes from the config
        /// file, or the default 1 when none is given there.
        /// </summary>
        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.DefaultSettingValue("1")]
        public int IdAplikacja
        {
            get { return (int)this["IdAplikacja"]; }
        }

        /// <summary>
        /// Marked as a web service address. A config value replaces the default URL without a
        /// rebuild.
        /// </summary>
        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.SpecialSetting(System.Configuration.SpecialSetting.WebServiceUrl)]
        [System.Configuration.DefaultSettingValue("https://gus.vendor.example/api/")]
        public string GUS_GateService
        {
            get { return (string)this["GUS_GateService"]; }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.SpecialSetting(System.Configuration.SpecialSetting.WebServiceUrl)]
        [System.Configuration.DefaultSettingValue("https://ws.vendor.example/soap/NordazoDrukiSlowniki")]
        public string NordazoDrukiSlownikiAddress
        {
            get { return (string)this["NordazoDrukiSlownikiAddress"]; }
        }

        /// <summary>
        /// User-scoped settings are writable, but a value lasts between runs only after Save is
        /// called. It is 0 until then.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("0")]
        public int IdOstatnioWybranyKontrahent
        {
            get { return (int)this["IdOstatnioWybranyKontrahent"]; }
            set { this["IdOstatnioWybranyKontrahent"] = value; }
        }

        /// <summary>
        /// Stored as a factor, so the default 1 means no zoom.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("1")]
        public double Zoom
        {
            get { return (double)this["Zoom"]; }
            set { this["Zoom"] = value; }
        }
    }
}
