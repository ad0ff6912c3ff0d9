using ConfigurableProxy.Enums;

namespace ConfigurableProxy.Entities
{
    /// <summary>
    /// The user's proxy settings, kept in the user configuration (XML).
    /// </summary>
    public class ProxyConfig
    {
        public ConfigType ConfigType { get; set; } = ConfigType.SystemSettings;

        /// <summary>
        /// The proxy for http addresses, and the one for https addresses (DirectProxy).
        /// </summary>
        public ProxyAddress HTTPAddress { get; set; } = new ProxyAddress();

        public ProxyAddress SSLAddress { get; set; } = new ProxyAddress();

        public bool UseHTTPAdressAsDefault { get; set; }

        /// <summary>
        /// Addresses that bypass the proxy, separated by ';' (wildcards '*' allowed).
        /// </summary>
        public string ExcludePatterns { get; set; } = string.Empty;

        /// <summary>
        /// The address of the proxy configuration script (AutomaticProxyConfigurationScript).
        /// </summary>
        public string AutoConfigUrl { get; set; } = string.Empty;

        /// <summary>
        /// The proxy's login; null means the Windows user's own credentials.
        /// </summary>
        public ProxyCredentials Credentials { get; set; }
    }

    public class ProxyAddress
    {
        public string Address { get; set; } = string.Empty;

        public int Port { get; set; }
    }

    public class ProxyCredentials
    {
        public string UserName { get; set; }

        public string Password { get; set; }

        public string Domain { get; set; }
    }
}
