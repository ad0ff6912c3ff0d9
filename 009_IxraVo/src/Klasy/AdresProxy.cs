/*
 * Turns the configured gate service address setting into a Uri.
 */
using System;

namespace IxraVo.Klasy
{
    public abstract class AdresProxy
    {
        public static Uri GetWebServicesAddresses()
        {
            return new Uri(Properties.Settings.Default.IxraVo_eDedklaracjeWebService_GateService);
        }
    }
}
