using System;

namespace BraneTor.Podmioty
{
    /// <summary>
    /// Klasa służąca do sprawdzenia adresu proxy dla GUS
    /// </summary>
    public abstract class AdresProxyGUS
    {
        /// <summary>
        /// Metoda pobierająca aktualnie ustawiony adres
        /// </summary>
        /// <returns>Adres</returns>
        public static Uri GetWebServicesAddress()
        {
            // The setting is read on every call, so a changed address takes effect at once. The
            // Uri constructor throws if the value is empty or not a valid absolute address.
            return new Uri(Properties.Settings.Default.GUS_GateService);
        }
    }
}
