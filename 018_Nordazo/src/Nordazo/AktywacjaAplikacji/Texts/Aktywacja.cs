namespace Nordazo.AktywacjaAplikacji.Texts
{
    /// <summary>
    /// Labels of the accepted activation kind in the activation information window.
    /// </summary>
    public abstract class Aktywacja
    {
        public static string ZaakceptowanaLicencja => "Zaakceptowana licencja";
        public static string ZaakceptowanyNumerKlucza => "Zaakceptowany numer klucza";
        public static string ZaakceptowanyNumerDemo => "Zaakceptowany numer wersji demonstracyjnej";
    }
}
