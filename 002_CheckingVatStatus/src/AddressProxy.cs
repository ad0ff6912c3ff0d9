/*
 * Builds Uri objects from two configured addresses in application settings: the taxpayer register
 * API and a current date-time service.
 */
namespace CheckingVatStatus
{
    using System;


    public static class AddressProxy
    {
        public static Uri GetWykazPodatnikowApiAddress()
        {
            return new Uri(Properties.Settings.Default.WykazPodatnikowVatSerwerApi);
        }


        public static Uri GetCurrentDateTimeServicesAddresses()
        {
            return new Uri(Properties.Settings.Default.CurrentDateTimeServerApi);
        }
    }
}
