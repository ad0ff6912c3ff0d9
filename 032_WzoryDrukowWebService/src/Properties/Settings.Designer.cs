using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;

namespace WzoryDrukowWebService.Properties
{
    /// <summary>
    /// The forms service address, used when no embedded app.config names one; the program's
    /// configuration file overrides it (applicationSettings/WzoryDrukowWebService.Properties.Settings).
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
        [DefaultSettingValue("https://ws.vendor.example/soap/NordazoDruki")]
        public string NordazoDrukiAddress
        {
            get
            {
                return ((string)(this["NordazoDrukiAddress"]));
            }
        }
    }
}
