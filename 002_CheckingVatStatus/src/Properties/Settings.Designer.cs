using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;

namespace CheckingVatStatus.Properties
{
    /// <summary>
    /// Addresses of the VAT white-list API, of its flat files and of the date/time service; the program's configuration
    /// file overrides them (applicationSettings/CheckingVatStatus.Properties.Settings).
    /// </summary>
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.4.0.0")]
    public sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)SettingsBase.Synchronized(new Settings());

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [DebuggerNonUserCode]
        [SpecialSetting(SpecialSetting.WebServiceUrl)]
        [ApplicationScopedSetting]
        [DefaultSettingValue("https://wl-api.mf.gov.pl")]
        public string WykazPodatnikowVatSerwerApi
        {
            get
            {
                return ((string)(this["WykazPodatnikowVatSerwerApi"]));
            }
        }

        [DebuggerNonUserCode]
        [SpecialSetting(SpecialSetting.WebServiceUrl)]
        [ApplicationScopedSetting]
        [DefaultSettingValue("https://plikplaski.mf.gov.pl/pliki")]
        public string PlikPlaskiSerwer
        {
            get
            {
                return ((string)(this["PlikPlaskiSerwer"]));
            }
        }

        [DebuggerNonUserCode]
        [SpecialSetting(SpecialSetting.WebServiceUrl)]
        [ApplicationScopedSetting]
        [DefaultSettingValue("https://ws.timeservice.example/time/api.php")]
        public string CurrentDateTimeServerApi
        {
            get
            {
                return ((string)(this["CurrentDateTimeServerApi"]));
            }
        }
    }
}
