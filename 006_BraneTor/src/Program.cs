/*
 * Builds one list of web-service URIs from the executable's configuration and several service
 * modules, then passes it to the shared ProxyHelper instance. Module addresses are added only when
 * non-null and not already present. If the two guarded lookups throw, their address is dropped and
 * setup continues. The proxy is initialized from proxyConfig before the list is registered.
 */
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
        /// proxy from proxyConfig and enables authentication for every collected address.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DoInicjalizujProxy(ProxyConfig proxyConfig)
        {
            List<Uri> adresy = ProxyHelper.GetWebServicesAddresses(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None));
            // A null result from the config lookup becomes an empty list, so the later Add and
            // Contains calls never run on null.
            if (adresy == null) { adresy = new List<Uri>(); }
            // This address is added with no duplicate check, and an unparsable string throws here,
            // which aborts the whole method.
            adresy.Add(new Uri(UstawieniaProgram.vk9OvTp8u()));
            Uri adresEDeklaracji = IxraVo.Klasy.AdresProxy.GetWebServicesAddresses();
            // Uri equality compares by value, so an address already taken from config is not added
            // twice.
            if ((adresEDeklaracji != null) && (!adresy.Contains(adresEDeklaracji))) { adresy.Add(adresEDeklaracji); }
            Uri adresJpk = IxraVo.Klasy.AdresProxyJPK.GetApiAdres();
            if ((adresJpk != null) && (!adresy.Contains(adresJpk))) { adresy.Add(adresJpk); }
            // adresy proxy
            Uri adresWykazuPodatnikow = CheckingVatStatus.AddressProxy.GetWykazPodatnikowApiAddress();
            if ((adresWykazuPodatnikow != null) && (!adresy.Contains(adresWykazuPodatnikow))) { adresy.Add(adresWykazuPodatnikow); }
            Uri adresDatyICzasu = CheckingVatStatus.AddressProxy.GetCurrentDateTimeServicesAddresses();
            if ((adresDatyICzasu != null) && (!adresy.Contains(adresDatyICzasu))) { adresy.Add(adresDatyICzasu); }
            try
            {
                Uri adresKas = ElectronicFinancialStatements.KasApi.Configuration.FSAddresses.GetApiAddress();
                if ((adresKas != null) && (!adresy.Contains(adresKas)))
                {
                    string adresKasSerwera = adresKas.GetLeftPart(UriPartial.Authority);
                    if (!string.IsNullOrEmpty(adresKasSerwera)) { adresy.Add(new Uri(adresKasSerwera)); }
                }
            }
            catch { }
            try
            {
                Uri adresDruki = WzoryDrukowWebService.DrukiWebServiceConnectionProxy.Instance.GetClient().Endpoint.Address.Uri;
                if ((adresDruki != null) && (!adresy.Contains(adresDruki))) { adresy.Add(adresDruki); }
            }
            catch { }
            ProxyHelper.Instance.InitializeProxy(proxyConfig);
            ProxyHelper.Instance.SetupAddressesAuthentication(adresy);
        }
    }
}
