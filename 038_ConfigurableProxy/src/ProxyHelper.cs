using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel.Configuration;
using System.Text.RegularExpressions;
using ConfigurableProxy.Entities;
using ConfigurableProxy.Enums;

namespace ConfigurableProxy
{
    /// <summary>
    /// Sets the program-wide proxy (WebRequest.DefaultWebProxy) from the user's ProxyConfig, gives the
    /// proxy the credentials for the addresses the program calls, and checks that a proxy answers.
    /// </summary>
    public class ProxyHelper
    {
        private static readonly ProxyHelper instance = new ProxyHelper();

        private readonly CredentialCache credentials = new CredentialCache();
        private ProxyConfig config = new ProxyConfig();
        private IWebProxy proxy = WebRequest.DefaultWebProxy;

        public static ProxyHelper Instance => instance;

        /// <summary>
        /// The endpoint addresses of the WCF clients in the program's configuration.
        /// </summary>
        public static List<Uri> GetWebServicesAddresses(Configuration configuration)
        {
            var group = ServiceModelSectionGroup.GetSectionGroup(configuration);
            if (group == null || group.Client == null)
            {
                return new List<Uri>();
            }

            return group.Client.Endpoints.Cast<ChannelEndpointElement>()
                .Where(e => e.Address != null)
                .Select(e => e.Address)
                .Distinct()
                .ToList();
        }

        public void InitializeProxy(ProxyConfig proxyConfig)
        {
            config = proxyConfig ?? new ProxyConfig();
            switch (config.ConfigType)
            {
                case ConfigType.NoProxy:
                    proxy = new WebProxy();
                    break;
                case ConfigType.DirectProxy:
                    proxy = new ManualProxy(config);
                    break;
                default:
                    // The system settings cover auto-detection and the configuration script as set
                    // for the user's browser.
                    proxy = WebRequest.GetSystemWebProxy();
                    break;
            }

            proxy.Credentials = credentials;
            WebRequest.DefaultWebProxy = proxy;
        }

        public void SetupAddressesAuthentication(IEnumerable<Uri> addresses)
        {
            foreach (var address in addresses)
            {
                SetupAddressAuthentication(address);
            }
        }

        /// <summary>
        /// Gives the proxy that the address goes through the configured login (else the user's own).
        /// </summary>
        public void SetupAddressAuthentication(Uri address)
        {
            if (proxy == null || proxy.IsBypassed(address))
            {
                return;
            }

            var proxyUri = proxy.GetProxy(address);
            if (proxyUri == null || proxyUri == address)
            {
                return;
            }

            var prefix = new Uri(proxyUri.GetLeftPart(UriPartial.Authority));
            var login = config.Credentials == null
                ? CredentialCache.DefaultNetworkCredentials
                : new NetworkCredential(config.Credentials.UserName, config.Credentials.Password, config.Credentials.Domain);
            foreach (var scheme in new[] { "Basic", "Digest", "NTLM", "Negotiate" })
            {
                if (credentials.GetCredential(prefix, scheme) == null)
                {
                    credentials.Add(prefix, scheme, login);
                }
            }
        }

        /// <summary>
        /// True when the address needs no proxy or its proxy accepts a connection.
        /// </summary>
        public bool CheckConnectionThroughProxy(Uri address)
        {
            if (proxy == null || proxy.IsBypassed(address))
            {
                return true;
            }

            var proxyUri = proxy.GetProxy(address);
            if (proxyUri == null || proxyUri == address)
            {
                return true;
            }

            try
            {
                using (var client = new TcpClient())
                {
                    return client.ConnectAsync(proxyUri.Host, proxyUri.Port).Wait(5000) && client.Connected;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The proxy given by hand: one for http, one for https, and the addresses that bypass both.
        /// </summary>
        private class ManualProxy : IWebProxy
        {
            private readonly Uri httpProxy;
            private readonly Uri sslProxy;
            private readonly List<Regex> bypass;

            public ManualProxy(ProxyConfig config)
            {
                httpProxy = ToUri(config.HTTPAddress);
                sslProxy = config.UseHTTPAdressAsDefault ? httpProxy : ToUri(config.SSLAddress);
                bypass = (config.ExcludePatterns ?? string.Empty)
                    .Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(p => new Regex("^" + Regex.Escape(p.Trim()).Replace(@"\*", ".*") + "$", RegexOptions.IgnoreCase))
                    .ToList();
            }

            public ICredentials Credentials { get; set; }

            public Uri GetProxy(Uri destination)
            {
                var chosen = destination.Scheme == Uri.UriSchemeHttps ? sslProxy : httpProxy;
                return chosen == null || IsBypassed(destination) ? destination : chosen;
            }

            public bool IsBypassed(Uri host)
            {
                var chosen = host.Scheme == Uri.UriSchemeHttps ? sslProxy : httpProxy;
                return chosen == null || bypass.Any(r => r.IsMatch(host.Host) || r.IsMatch(host.Authority));
            }

            private static Uri ToUri(ProxyAddress address)
            {
                if (address == null || string.IsNullOrWhiteSpace(address.Address))
                {
                    return null;
                }

                var text = address.Address.Contains("://") ? address.Address : "http://" + address.Address;
                var builder = new UriBuilder(text);
                if (address.Port > 0)
                {
                    builder.Port = address.Port;
                }

                return builder.Uri;
            }
        }
    }
}
