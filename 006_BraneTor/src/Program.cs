using ConfigurableProxy;
using ConfigurableProxy.Entities;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Runtime.CompilerServices;

namespace BraneTor
{
    /// <summary>
    /// Konfiguracja proxy dla adresów usług sieciowych programu
    /// </summary>
    internal abstract class KonfiguracjaProxy
    {
        /// <summary>
        /// Collects the service addresses from config and from each module, then initializes the
        /// proxy from e and enables authentication for every collected address.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DoInicjalizujProxy(ProxyConfig e)
        {
            List<Uri> i = ProxyHelper.GetWebServicesAddresses(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None));
            // A null list from the config is replaced with an empty one so the module addresses
            // can still be added.
            if (i == null) { i = new List<Uri>(); }
            i.Add(new Uri(UstawieniaProgram.vk9OvTp8u()));
            Uri o = IxraVo.Klasy.AdresProxy.GetWebServicesAddresses();
            // Each module address is added only when present and not already listed, so the list
            // has no duplicates.
            if ((o != null) && (!i.Contains(o))) { i.Add(o); }
            Uri p = IxraVo.Klasy.AdresProxyJPK.GetApiAdres();
            if ((p != null) && (!i.Contains(p))) { i.Add(p); }
            // adresy proxy
            Uri by = CheckingVatStatus.AddressProxy.GetWykazPodatnikowApiAddress();
            if ((by != null) && (!i.Contains(by))) { i.Add(by); }
            Uri s = CheckingVatStatus.AddressProxy.GetCurrentDateTimeServicesAddresses();
            if ((s != null) && (!i.Contains(s))) { i.Add(s); }
            try
            {
                Uri y = ElectronicFinancialStatements.KasApi.Configuration.FSAddresses.GetApiAddress();
                if ((y != null) && (!i.Contains(y)))
                {
                    string z = y.GetLeftPart(UriPartial.Authority);
                    if (!string.IsNullOrEmpty(z)) { i.Add(new Uri(z)); }
                }
            }
            catch { }
            // Any failure reading the forms service client endpoint is swallowed, so the remaining
            // addresses are still registered.
            try
            {
                Uri a = WzoryDrukowWebService.DrukiWebServiceConnectionProxy.Instance.GetClient().Endpoint.Address.Uri;
                if ((a != null) && (!i.Contains(a))) { i.Add(a); }
            }
            catch { }
            // The proxy is initialized before address authentication is set up.
            ProxyHelper.Instance.InitializeProxy(e);
            ProxyHelper.Instance.SetupAddressesAuthentication(i);
        }
    }
}
