namespace ConfigurableProxy.Enums
{
    /// <summary>
    /// How the program reaches the internet: directly, through the system's proxy settings, by
    /// auto-detection, by a proxy configuration script, or through a proxy given by hand.
    /// </summary>
    public enum ConfigType
    {
        NoProxy,
        SystemSettings,
        AutomaticBrowserSettings,
        AutomaticProxyConfigurationScript,
        DirectProxy,
    }
}
