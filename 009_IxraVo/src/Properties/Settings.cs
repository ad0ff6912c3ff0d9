using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;

namespace IxraVo.Properties
{
    /// <summary>
    /// The module's settings: the last zoom of the form viewer and the addresses of the e-declaration
    /// SOAP gateway and the JPK REST gateway; the program's configuration file overrides them
    /// (applicationSettings/IxraVo.Properties.Settings), a test sets them through the indexer.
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

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("1")]
        public double Zoom
        {
            get
            {
                return ((double)(this["Zoom"]));
            }
            set
            {
                this["Zoom"] = value;
            }
        }

        [ApplicationScopedSetting]
        [DebuggerNonUserCode]
        [SpecialSetting(SpecialSetting.WebServiceUrl)]
        [DefaultSettingValue("https://bramka.e-deklaracje.mf.gov.pl/uslugi/dokumenty")]
        public string IxraVo_eDedklaracjeWebService_GateService
        {
            get
            {
                return ((string)(this["IxraVo_eDedklaracjeWebService_GateService"]));
            }
        }

        [ApplicationScopedSetting]
        [DebuggerNonUserCode]
        [SpecialSetting(SpecialSetting.WebServiceUrl)]
        [DefaultSettingValue("https://e-dokumenty.mf.gov.pl")]
        public string IxraVo_JPK_GateService
        {
            get
            {
                return ((string)(this["IxraVo_JPK_GateService"]));
            }
        }
    }
}
