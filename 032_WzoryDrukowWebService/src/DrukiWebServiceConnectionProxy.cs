/*
 * Builds WCF clients for the NordazoDruki service from a single lazily created, process-wide
 * instance. Its constructor first resolves the endpoint address, then builds a BasicHttpBinding
 * from it. The address comes from an `app.config` embedded as a manifest resource, or else from
 * the `NordazoDrukiAddress` application setting. The address and binding live in static fields
 * that every `GetClient` call reads. When no address was resolved, clients fall back to the
 * generated client's parameterless constructor.
 */
using System;
using System.Linq;
using WzoryDrukowWebService.DrukiWebService;
using System.ServiceModel;
using System.IO;
using System.Xml;
using System.Reflection;

namespace WzoryDrukowWebService
{
    public class DrukiWebServiceConnectionProxy
    {
        private static EndpointAddress endpointAddress;

        private static BasicHttpBinding binding;

        private static object syncObject = new object();

        /// <summary>
        /// Declared volatile so a thread that skips the lock still sees a fully constructed
        /// instance.
        /// </summary>
        private static volatile DrukiWebServiceConnectionProxy instance;

        public static DrukiWebServiceConnectionProxy Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncObject)
                    {
                        // Second check inside the lock, so two threads that both saw null create
                        // only one instance.
                        if (instance == null)
                        {
                            instance = new DrukiWebServiceConnectionProxy();
                        }
                    }
                }
                return instance;
            }
        }

        private DrukiWebServiceConnectionProxy()
        {
            // Order matters: `SetBinding` reads `endpointAddress` to choose the security mode, so
            // the address must be set first.
            SetAddress();
            SetBinding();
        }

        private void SetAddress()
        {
            try
            {
                Stream caSetting = GetResourceContent("app.config");
                if (caSetting != null)
                {
                    // Parses the embedded XML and takes the first endpoint address; an empty
                    // result leaves the address unset.
                    string caSettingValue = GetAddresFromStream(caSetting);
                    if (!string.IsNullOrEmpty(caSettingValue))
                    {
                        endpointAddress = new EndpointAddress(caSettingValue);
                    }
                }
                // Without an embedded config the address comes from the setting.
                if (endpointAddress == null && !string.IsNullOrEmpty(Properties.Settings.Default.NordazoDrukiAddress))
                {
                    endpointAddress = new EndpointAddress(Properties.Settings.Default.NordazoDrukiAddress);
                }
            }
            catch
            {

            }
        }

        private void SetBinding()
        {
            try
            {
                binding = new BasicHttpBinding();
                // 65536000 bytes is 1000 × 65536, about 62.5 MiB, applied to both the buffer and
                // the received message limit.
                binding.MaxBufferSize = 65536000;
                binding.MaxReceivedMessageSize = 65536000;
                // Transport mode requires the address to use https; a plain http address (a
                // stand-in on this machine) is called without transport security.
                binding.Security.Mode = endpointAddress != null && endpointAddress.Uri.Scheme == Uri.UriSchemeHttp ? BasicHttpSecurityMode.None : BasicHttpSecurityMode.Transport;
            }
            catch
            {
                
            }
            
        }

        public NordazoDrukiPortTypeClient GetClient()
        {
            try
            {
                // An address means the binding built in the constructor is used; without one,
                // neither static field is passed on.
                if (endpointAddress != null)
                {
                    return new NordazoDrukiPortTypeClient(binding, endpointAddress);
                }
                else
                {
                    // The parameterless constructor takes its endpoint and binding from the
                    // application's own configuration.
                    return new NordazoDrukiPortTypeClient();
                }
            }
            catch
            {
                // Any exception while constructing falls back to the configuration-based client.
                return new NordazoDrukiPortTypeClient();
            }
            
        }

        private Stream GetResourceContent(string resourceName)
        {
            Stream result = null;
            try
            {
                var assembly = Assembly.GetExecutingAssembly();
                // Matches only the exact name "<assembly name>.app.config", for example
                // "WzoryDrukowWebService.app.config".
                var resourcePath = Assembly.GetExecutingAssembly().GetManifestResourceNames().FirstOrDefault(x => x.Equals(assembly.GetName().Name + "." + resourceName));
                if (resourcePath != null)
                    result = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourcePath);
            }
            catch
            {
                
            }
            return result;
        }

        private string GetAddresFromStream(Stream stream)
        {
            try
            {
                // A null XmlResolver keeps the load from fetching external DTDs or entities.
                XmlDocument doc = new XmlDocument() { XmlResolver = null };
                doc.Load(stream);
                stream.Flush();
                stream.Position = 0;
                // Searches every `endpoint` element in the document regardless of nesting; the
                // first one carrying an `address` attribute wins.
                var element = doc.GetElementsByTagName("endpoint");
                foreach(var el in element)
                {
                    foreach(XmlAttribute attribute in ((XmlNode)el).Attributes)
                    {
                        if(attribute.Name == "address")
                        {
                            return attribute.Value;
                        }
                    }
                }
            }
            catch
            {

            }
            // Empty means a parse failure or no endpoint with an address, and the caller treats
            // both the same way.
            return string.Empty;
        }

    }
}
