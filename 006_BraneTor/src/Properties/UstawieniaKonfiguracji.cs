namespace BraneTor.Properties
{
    /// <summary>
    /// The forms' folder settings that the settings window reads (their settings file is not in the sources).
    /// </summary>
    public sealed class WzoryDrukow : System.Configuration.ApplicationSettingsBase
    {
        public static WzoryDrukow Default { get; } = (WzoryDrukow)Synchronized(new WzoryDrukow());

        /// <summary>
        /// The subfolder in which a chosen folder is checked for temporary files.
        /// </summary>
        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.DefaultSettingValue("Tymczasowe")]
        public string NazwaFolderuTymczasowego => (string)this["NazwaFolderuTymczasowego"];
    }

    /// <summary>
    /// General settings that the settings window reads (their settings file is not in the sources).
    /// </summary>
    public sealed class UstawieniaGeneralne : System.Configuration.ApplicationSettingsBase
    {
        public static UstawieniaGeneralne Default { get; } = (UstawieniaGeneralne)Synchronized(new UstawieniaGeneralne());

        /// <summary>
        /// The number of files above which copying a folder is said to take long.
        /// </summary>
        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.DefaultSettingValue("1000")]
        public int WandalImportu => (int)this["WandalImportu"];
    }
}
